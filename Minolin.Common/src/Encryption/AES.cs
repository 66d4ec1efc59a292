/*
 * Encrypts and decrypts whole byte arrays with AES through in-memory streams, using the default
 * mode and padding of Aes.Create. The Encrypt overload with out parameters takes a new random key
 * and IV, then passes them to the keyed Encrypt. The caller must keep that key and IV, because
 * Decrypt needs the same pair. All three methods reject null or empty data.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Minolin.Common.Encryption {
    public class AES {
        public static byte[] Encrypt(byte[] data, out byte[] key, out byte[] iv) {
            // Empty data also throws ArgumentNullException rather than ArgumentException.
            if (data == null || data.Length == 0) {
                throw new ArgumentNullException("data");
            }
            byte[] encryptedParts;
            using (Aes aesAlg = Aes.Create()) {
                // Reading Key and IV from a new Aes instance yields randomly generated values.
                key = aesAlg.Key;
                iv = aesAlg.IV;
                encryptedParts = Encrypt(data, key, iv);
            }
            return encryptedParts;
        }
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv) {
            if (data == null || data.Length == 0) {
                throw new ArgumentNullException("data");
            }
            byte[] encryptedParts;
            using (Aes aesAlg = Aes.Create()) {
                // Setting Key or IV with an invalid length throws. AES needs a 16, 24 or 32-byte
                // key and a 16-byte IV.
                aesAlg.Key = key;
                aesAlg.IV = iv;
                using (ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV)) {
                    using (var memoryStream = new MemoryStream()) {
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                            cryptoStream.Write(data, 0, data.Length);
                            // FlushFinalBlock pads and writes the last block before ToArray reads
                            // it. With the default PKCS7 padding, 20 input bytes become 32 output
                            // bytes.
                            cryptoStream.FlushFinalBlock();
                            encryptedParts = memoryStream.ToArray();
                        }
                    }
                }
            }
            return encryptedParts;
        }

        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv) {
            if (data == null || data.Length == 0) {
                throw new ArgumentNullException("data");
            }
            byte[] decryptedText;
            using (Aes aesAlg = Aes.Create()) {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV)) {
                    using (var memoryStream = new MemoryStream(data)) {
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                            using (var outputStream = new MemoryStream()) {
                                // Padding is removed while reading. A wrong key or IV, or altered
                                // data, can throw CryptographicException, and this method does not
                                // catch it.
                                cryptoStream.CopyTo(outputStream);
                                decryptedText = outputStream.ToArray();
                            }
                        }
                    }
                }
            }
            return decryptedText;
        }
    }
}
