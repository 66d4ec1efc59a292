/*
 * Encrypts and decrypts strings, byte arrays and binary-serialized objects with Triple DES in ECB
 * mode with PKCS7 padding, logging and returning null on failure. Each byte-level encryption draws
 * a fresh random 16-byte key and appends it after the ciphertext, and decryption takes the key
 * from the last 16 bytes and decrypts the rest. The string and object overloads layer UTF-8 or
 * BinaryFormatter plus Base64 over the byte methods. All calls share one lazily created provider
 * whose Key is set on every call.
 */
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Minolin.DeviceConsole.Service
{
    public class TripleDESCrypto
    {
        static TripleDESCrypto tripleDESCrypto;
        TripleDESCryptoServiceProvider prvTripleDESCrypto;
        private TripleDESCrypto()
        {
            prvTripleDESCrypto = new TripleDESCryptoServiceProvider();
            // Every Encrypt and Decrypt call replaces this key before any transform is created.
            prvTripleDESCrypto.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
            prvTripleDESCrypto.Mode = CipherMode.ECB;
            prvTripleDESCrypto.Padding = PaddingMode.PKCS7;
        }
        /// <summary>
        /// Fills 16 bytes from the system cryptographic generator, which is a two-key Triple DES
        /// key size.
        /// </summary>
        public static byte[] GenerateKey()
        {
            byte[] tmp = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(tmp);

            return tmp;
        }
        public static string Decrypt(string Data)
        {
            string ret = null;
            try
            {
                // Invalid Base64 throws here and ends in the catch, which returns null.
                var bData = System.Convert.FromBase64String(Data);
                var bRet = Decrypt(bData);
                if (bRet != null)
                    ret = Encoding.UTF8.GetString(bRet);
                    return ret;
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Decrypt String to string", ex, Solmevel.LoggingLevel.Error);
            }
            return ret;

        }
        public static string Encrypt(string Data)
        {
            string ret = null;
            try
            {
                byte[] bData = Encoding.UTF8.GetBytes(Data);
                var bRet = Encrypt(bData);
                // A null Data throws at GetBytes, and a null from the byte overload makes
                // ToBase64String throw, so either case is logged and returns null.
                ret = System.Convert.ToBase64String(bRet);
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Encrypt String to string", ex, Solmevel.LoggingLevel.Error);
            }
            return ret;

        }

        private static byte[] Decrypt(byte[] Data)
        {
            try
            {
                if (tripleDESCrypto == null)
                    tripleDESCrypto = new TripleDESCrypto();
                // Reverse, Take(16), Reverse yields the last 16 bytes in their original order,
                // which is the key appended by Encrypt. Input shorter than 16 bytes gives a key
                // the provider rejects, so the catch returns null.
                tripleDESCrypto.prvTripleDESCrypto.Key = Data.Reverse().Take(16).Reverse().ToArray();
                ICryptoTransform decrytor = tripleDESCrypto.prvTripleDESCrypto.CreateDecryptor();
                // Everything before the trailing key is ciphertext, so a 24-byte payload leaves
                // its first 8 bytes here.
                var dt = Data.Take(Data.Length - 16).ToArray();
                var reto = decrytor.TransformFinalBlock(dt, 0, dt.Length);
                return reto;
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Decrypt byte to byte", ex, Solmevel.LoggingLevel.Error);
            }
            return null;
        }
        public static byte[] Encrypt(byte[] Data)
        {
            try
            {

                if (tripleDESCrypto == null)
                    tripleDESCrypto = new TripleDESCrypto();
                // A new random key is drawn on each call, so encrypting the same data twice gives
                // different output.
                tripleDESCrypto.prvTripleDESCrypto.Key = GenerateKey();
                ICryptoTransform encrytor = tripleDESCrypto.prvTripleDESCrypto.CreateEncryptor();

                var dt = encrytor.TransformFinalBlock(Data, 0, Data.Length);
                // The output is ciphertext followed by the 16-byte key. For example, a 5-byte
                // input pads under PKCS7 to one 8-byte block, giving 8 + 16 = 24 bytes, or 32
                // Base64 characters in the string overloads.
                var rets = new byte[dt.Length + tripleDESCrypto.prvTripleDESCrypto.Key.Length];
                System.Array.ConstrainedCopy(dt, 0, rets, 0, dt.Length);
                System.Array.ConstrainedCopy(tripleDESCrypto.prvTripleDESCrypto.Key, 0, rets, dt.Length, tripleDESCrypto.prvTripleDESCrypto.Key.Length);
                return rets;
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Encrypt byte to byte", ex, Solmevel.LoggingLevel.Error);
            }
            return null;
        }
        public static string Encrypt<T>(T ob) where T : class
        {


            try
            {
                using (var st = new System.IO.MemoryStream())
                {
                    // The object graph must be serializable by BinaryFormatter, and a
                    // serialization failure is logged and yields null.
                    var tt = new BinaryFormatter();
                    tt.Serialize(st, ob);
                    var ret = Encrypt(st.ToArray());

                    if (ret != null)
                        return System.Convert.ToBase64String(ret);
                }
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Encrypt class to string", ex, Solmevel.LoggingLevel.Error);
            }

            return null;
        }
        public static T Decrypt<T>(string ob) where T : class
        {
            try
            {
                var bin = System.Convert.FromBase64String(ob);
                var tt = new BinaryFormatter();
                // A null result from the byte overload makes the MemoryStream constructor throw,
                // so a bad payload returns null instead of a default object. A payload holding
                // another type fails the cast below and is caught too.
                var dt = Decrypt(bin);
                T retser = null;
                using (var stream = new System.IO.MemoryStream(dt))
                {

                    retser = (T)tt.Deserialize(stream);

                }
                return retser;
            }
            catch (System.Exception ex)
            {

                Program.Logger.AddLog("Decrypt string to class", ex, Solmevel.LoggingLevel.Error);
            }
            return null;
        }
    }

    /// <summary>
    /// Holds two nullable dates, and the attribute lets the generic Encrypt and Decrypt overloads
    /// carry it through BinaryFormatter.
    /// </summary>
    [System.Serializable]
    public class ExpierDate
    {
        public System.DateTime? ActiveDate { get; set; }
        public System.DateTime? LastUpdate { get; set; }
    }
}
