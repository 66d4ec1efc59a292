/*
 * Provides static encryption helpers. The byte[] pair shares one TripleDESCryptoServiceProvider in
 * ECB mode with PKCS7 padding, which is created on first use. Encrypt sets a fresh random 16-byte
 * key on each call and appends that key after the ciphertext, and Decrypt reads the key back from
 * the last 16 bytes. The string and generic overloads wrap this with UTF-8, JSON and Base64, and
 * turn any failure into null or default. A separate pair runs single DES with a key and IV
 * supplied by the caller, and that pair throws on failure.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// 3DES Encrypt
    /// </summary>
    internal class TripleDESCrypto
    {
        /// <summary>
        /// Created on first use by either byte[] method and reused after that, with its Key
        /// replaced on every call.
        /// </summary>
        static TripleDESCrypto tripleDESCrypto;

        /// <summary>
        /// Triple DES encryption service provide
        /// </summary>
        TripleDESCryptoServiceProvider prvTripleDESCrypto;
        TripleDESCrypto()
        {
            prvTripleDESCrypto = new TripleDESCryptoServiceProvider();

            // This starting key never reaches the cipher, because both byte[] methods assign Key
            // before they create a transform.
            prvTripleDESCrypto.Key = new byte[]
            {
                0x1, 0x2 ,0x3 ,0x4, 0x5 ,0x6 ,0x7 ,0x8 ,0x9 ,0xa ,0xb ,0xc ,0xd ,0xe ,0xf ,0x10
            };


            // Define method as Electronic Code Book (ECB) 

            prvTripleDESCrypto.Mode = CipherMode.ECB;

            prvTripleDESCrypto.Padding = PaddingMode.PKCS7;
        }

        /// <summary>
        /// I Decrypt Base64 string data
        /// </summary>
        /// <param name="Data">Base64 string for decrypt</param>
        /// <returns>original string data</returns>
        public static string Decrypt(string Data)
        {
            string s = null;
            try
            {
                // Invalid Base64 or a failed decryption leaves s null instead of throwing.
                var bytes = Convert.FromBase64String(Data);
                var da = Decrypt(bytes);
                if (da != null)
                    s = Encoding.UTF8.GetString(da);
            }
            catch { }
            return s;
        }


        public static string Encrypt(string Data)
        {
            string s = null;
            try
            {
                var bytes = Encoding.UTF8.GetBytes(Data);
                var da = Encrypt(bytes);
                // A null result from Encrypt(byte[]) makes ToBase64String throw inside the try, so
                // s stays null.
                s = Convert.ToBase64String(da);
            }
            catch { }
            return s;
        }
        /// <summary>
        /// 3DES Decrypt
        /// <para>Key bytes from 16 last bytes of Data, Data Length without 16 bytes of key</para>
        /// </summary>
        /// <param name="Data">3DES encrypted Data With Key</param>
        /// <returns>uncrypted bytes Data</returns>
        static byte[] Decrypt(byte[] Data)
        {

            try
            {
                if (tripleDESCrypto == null)
                    tripleDESCrypto = new TripleDESCrypto();
                // Example: for 40 input bytes the key is bytes 24 to 39 and the ciphertext is
                // bytes 0 to 23. Input shorter than 16 bytes yields a key of invalid size, which
                // throws, and the method returns null.
                tripleDESCrypto.prvTripleDESCrypto.Key = Data.Reverse().Take(16).Reverse().ToArray();
                var ss = tripleDESCrypto.prvTripleDESCrypto.CreateDecryptor();
                var newData = Data.Take(Data.Length - 16).ToArray();
                // The ciphertext length must be a multiple of 8, the 3DES block size, and the
                // PKCS7 padding is removed here.
                byte[] result = ss.TransformFinalBlock(newData, 0, newData.Length);
                return result;
            }
            catch
            {
                return null;
            }
        }


        public static byte[] Encrypt(byte[] Data)
        {

            try
            {
                if (tripleDESCrypto == null)
                    tripleDESCrypto = new TripleDESCrypto();
                tripleDESCrypto.prvTripleDESCrypto.Key = GenerateKey();
                var ss = tripleDESCrypto.prvTripleDESCrypto.CreateEncryptor();
                byte[] result = ss.TransformFinalBlock(Data, 0, Data.Length);
                // The output holds the ciphertext and then the 16 key bytes, so 5 input bytes give
                // 8 cipher bytes and a 24-byte result.
                var res = new byte[result.Length + tripleDESCrypto.prvTripleDESCrypto.Key.Length];
                Array.ConstrainedCopy(result, 0, res, 0, result.Length);
                Array.ConstrainedCopy(tripleDESCrypto.prvTripleDESCrypto.Key, 0, res, result.Length, tripleDESCrypto.prvTripleDESCrypto.Key.Length);
                return res;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 3DES encrypt
        /// </summary>
        /// <typeparam name="T">Object type that must be serializable</typeparam>
        /// <param name="ob">Object</param>
        /// <returns>Encrypted bytes as base64 of the data</returns>
        public static string Encrypt<T>(T ob)
            where T : class
        {
            try
            {
                // The object goes through JSON, then UTF-8, then the byte[] Encrypt, then Base64,
                // and any failure returns null.
                var json = JsonConvert.SerializeObject(ob);

                var crypted = Encrypt(Encoding.UTF8.GetBytes(json));
                if (crypted != null)
                    return System.Convert.ToBase64String(crypted);

            }
            catch
            {
            }
            return null;
        }

        public static T Decrypt<T>(string ob)
            where T : class
        {
            try
            {
                var bytes = Convert.FromBase64String(ob);
                var byt = Decrypt(bytes);
                T result = default(T);
                // A null array from Decrypt makes GetString throw, and the catch turns that into
                // default(T).
                result = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(byt));
                return result;
            }
            catch { }
            return default(T);
        }

        public static byte[] Encrypt(string value, byte[] key, byte[] iv)
        {
            byte[] bResult = null;

            // Null or empty input throws ArgumentNullException, and the message text is passed as
            // the parameter name.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");

            using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // DES here uses the provider's default CBC mode and PKCS7 padding with the
                    // given key and IV.
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(value);
                        }
                    }
                    // ToArray is read only after the CryptoStream has been disposed, which writes
                    // the final padded block; reading it any earlier would miss that block.
                    bResult = memoryStream.ToArray();
                }
            }

            return bResult;
        }

        public static string Decrypt(byte[] value, byte[] key, byte[] iv)
        {
            string sResult = null;

            if (value == null || value.Length == 0)
                throw new ArgumentNullException("The string which needs to be decrypted can not be null.");

            using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
            {
                using (MemoryStream memoryStream = new MemoryStream(value))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            // A wrong key, IV or data throws CryptographicException out of this
                            // method instead of returning null.
                            sResult = reader.ReadToEnd();
                        }
                    }
                }
            }
            return sResult;
        }

        public static byte[] GenerateKey()
        {
            // A 16-byte key selects two-key 3DES, and the bytes come from the system's
            // cryptographic random generator.
            var buffer = new byte[16];
            using (var sm = RandomNumberGenerator.Create())
                sm.GetBytes(buffer);
            return buffer;
        }
    }
}
