/*
 * Encrypts and decrypts strings, byte arrays and JSON-serialized objects with TripleDES in ECB
 * mode with PKCS7 padding. Each encryption uses a fresh random 16-byte key and appends that key to
 * the ciphertext. The byte overloads hold the core logic: the string overloads wrap them with
 * UTF-8 and Base64, and the generic ones add JavaScriptSerializer JSON on top. One shared provider
 * instance is created on first use, and its Key is overwritten on every call. Failures are logged
 * to LogTime.txt in the temp folder and rethrown as a plain Exception with a fixed message.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Minolin.Time.Installer
{
    public class TripleDESCrypto
    {
        /// <summary>
        /// Created on the first Encrypt or Decrypt and kept for the life of the process.
        /// </summary>
        private static TripleDESCrypto DESCrypto;
        private TripleDESCryptoServiceProvider prvTripleDESCrypto;

        private TripleDESCrypto()
        {
            prvTripleDESCrypto = new TripleDESCryptoServiceProvider();
            // The mode and padding set here persist; the key set here is replaced before every
            // use.
            prvTripleDESCrypto.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
            prvTripleDESCrypto.Mode = CipherMode.ECB;
            prvTripleDESCrypto.Padding = PaddingMode.PKCS7;
        }

        /// <summary>
        /// Returns 16 bytes from the cryptographic random generator, a length TripleDES accepts as
        /// a two-part key.
        /// </summary>
        public static byte[] GenerateKey()
        {
            var result = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(result);
            }
            return result;
        }

        /// <summary>
        /// Decodes the Base64 text, decrypts it through the byte overload and reads the result as
        /// UTF-8.
        /// </summary>
        public static string Decrypt(string Data)
        {
            string result = null;
            try
            {
                byte[] byData = Convert.FromBase64String(Data);
                var bst = Decrypt(byData);
                if (bst != null)
                {
                    result = UTF8Encoding.UTF8.GetString(bst);
                }
            }
            catch(Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\ndecrypt string to string\r\n");
                throw new Exception("cann't decrypt string to string");
            }
            return result;
        }

        /// <summary>
        /// The output grows by padding plus the 16-byte key: 5 UTF-8 bytes pad to 8, plus 16 gives
        /// 24 bytes, which is 32 Base64 characters.
        /// </summary>
        public static string Encrypt(string Data)
        {
            string result = null;
            try
            {
                byte[] data = UTF8Encoding.UTF8.GetBytes(Data);
                byte[] bst = Encrypt(data);
                result = Convert.ToBase64String(bst);
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\nencrypt string to string\r\n");
                throw new Exception("cann't encrypt string to string");
            }
            return result;
        }

        /// <summary>
        /// Expects ciphertext followed by its 16-byte key. The last 16 bytes become the key and the
        /// rest is decrypted, so input shorter than that fails and is rethrown.
        /// </summary>
        private static byte[] Decrypt(byte[] Data)
        {
            try
            {
                if (DESCrypto == null)
                {
                    DESCrypto = new TripleDESCrypto();
                }
                DESCrypto.prvTripleDESCrypto.Key = Data.Reverse().Take(16).Reverse().ToArray();
                ICryptoTransform decryptor = DESCrypto.prvTripleDESCrypto.CreateDecryptor();
                var bst = Data.Take(Data.Length - 16).ToArray();
                byte[] result = decryptor.TransformFinalBlock(bst, 0, bst.Length);
                return result;
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\ndecrypt byte to byte\r\n");
                throw new Exception("cann't decrypt byte to byte");
            }
        }

        /// <summary>
        /// The result is laid out as ciphertext then key. For example, a 10-byte input pads to 16
        /// ciphertext bytes, giving a 32-byte result.
        /// </summary>
        public static byte[] Encrypt(byte[] Data)
        {
            try
            {
                if (DESCrypto == null)
                {
                    DESCrypto = new TripleDESCrypto();
                }
                DESCrypto.prvTripleDESCrypto.Key = TripleDESCrypto.GenerateKey();
                ICryptoTransform encryptor = DESCrypto.prvTripleDESCrypto.CreateEncryptor();
                byte[] bst = encryptor.TransformFinalBlock(Data, 0, Data.Length);
                var result = new byte[bst.Length + DESCrypto.prvTripleDESCrypto.Key.Length];
                Array.ConstrainedCopy(bst, 0, result, 0, bst.Length);
                Array.ConstrainedCopy(DESCrypto.prvTripleDESCrypto.Key, 0, result, bst.Length, DESCrypto.prvTripleDESCrypto.Key.Length);
                return result;
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\nencrypt byte to byte\r\n");
                throw new Exception("cann't encrypt byte to byte");
            }
        }

        /// <summary>
        /// Serializes the object to JSON and returns it encrypted as Base64 text.
        /// </summary>
        public static string Encrypt<T>(T ob) where T : class
        {
            try
            {
                var fs = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(ob);
                return Encrypt(fs);
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\nencrypt class to string\r\n");
                throw new Exception("cann't encrypt class to string");
            }
        }

        /// <summary>
        /// Reverses the generic Encrypt: it decrypts to JSON and deserializes that JSON as T.
        /// </summary>
        public static T Decrypt<T>(string ob) where T : class
        {
            try
            {
                var fs = Decrypt(ob);
                return new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(fs, typeof(T)) as T;
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\ndecrypt string to class\r\n");
                throw new Exception("cann't decrypt string to class");
            }
        }
    }
}
