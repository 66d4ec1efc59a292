/*
 * Wraps the platform AES implementation to turn whole byte arrays into ciphertext and back. Both
 * Encrypt overloads stream the input through a CryptoStream into a MemoryStream. One creates a
 * fresh key and IV and hands them out, while the other takes them from the caller. Decrypt needs
 * that same key and IV and rebuilds the plaintext by reading block-sized chunks. No state survives
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Minolin.Core.Encryption
{
    public class AES
    {
        /// <summary>
        /// Aes.Create fills Key and IV with random values, so the caller must keep both outputs to
        /// be able to call Decrypt later.
        /// </summary>
        public static byte[] Encrypt(byte[] data, out byte[] key, out byte[] iv)
        {
            // Null and empty input both throw, and the exception message is only the parameter
            // name.
            if (data == null || data.Length == 0)
                throw new ArgumentException(nameof(data));

            byte[] dataEncrypted;

            using (var aes = Aes.Create())
            {
                key = aes.Key;
                iv = aes.IV;
                using (var encryptor = aes.CreateEncryptor(key, iv))
                {
                    using (MemoryStream memoryStream = new())
                    {
                        using (CryptoStream cryptoStream = new(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            // BinaryWriter.Write(byte[]) writes the raw bytes with no length
                            // prefix, so decryption yields exactly the input bytes.
                            using var binaryWriter = new BinaryWriter(cryptoStream);
                            binaryWriter.Write(data);
                        }

                        // ToArray runs after the CryptoStream is disposed, which flushes the final
                        // padded block; read any earlier, the last block would be missing.
                        dataEncrypted = memoryStream.ToArray();
                    }
                }
            }

            return dataEncrypted;
        }

        /// <summary>
        /// Same pipeline with a caller-supplied key and IV, so equal inputs always give equal
        /// ciphertext.
        /// </summary>
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            if (data == null || data.Length == 0)
                throw new ArgumentException(nameof(data));

            byte[] dataEncrypted;

            using (var aes = Aes.Create())
            {
                using (var encryptor = aes.CreateEncryptor(key, iv))
                {
                    using (MemoryStream memoryStream = new())
                    {
                        using (CryptoStream cryptoStream = new(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using var binaryWriter = new BinaryWriter(cryptoStream);
                            binaryWriter.Write(data);
                        }

                        dataEncrypted = memoryStream.ToArray();
                    }
                }
            }

            return dataEncrypted;
        }


        /// <summary>
        /// Key and IV must be the ones used for encryption, and data must be the whole ciphertext.
        /// </summary>
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            if (data == null || data.Length == 0)
                throw new ArgumentException(nameof(data));

            List<byte[]> lstData = new();
            byte[] dataDecrypted;

            using (var aes = Aes.Create())
            {
                aes.IV = iv;
                aes.Key = key;
                using (var decryptor = aes.CreateDecryptor(key, iv))
                {
                    using (MemoryStream memoryStream = new(data))
                    {
                        using (CryptoStream cryptoStream = new(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            using var binaryReader = new BinaryReader(cryptoStream);

                            int c = -1;
                            byte[] buffer;
                            // AES blocks are 128 bits, so each chunk is 16 bytes.
                            int blockSize = aes.BlockSize / 8;
                            while (true)
                            {
                                buffer = new byte[blockSize];
                                c = binaryReader.Read(buffer, 0, buffer.Length);
                                // The first short read ends the loop; full chunks go to the list,
                                // and the partial chunk stays in buffer with its length in c.
                                if (c < buffer.Length)
                                    break;

                                else
                                    lstData.Add(buffer);
                            }

                            // For plaintext shorter than one block, only the partial chunk is
                            // copied.
                            if (lstData.Count == 0)
                            {
                                dataDecrypted = new byte[c];
                                Buffer.BlockCopy(buffer, 0, dataDecrypted, 0, c);
                            }
                            else
                            {
                                // For example, 40 plaintext bytes read as 16, 16 and then 8, so
                                // two stored chunks plus c = 8 give 40 bytes; a 32-byte plaintext
                                // ends with c = 0, and the last copy is skipped.
                                dataDecrypted = new byte[lstData.Count * blockSize + c];
                                for (int i = 0; i < lstData.Count; i++)
                                    Buffer.BlockCopy(lstData[i], 0, dataDecrypted, blockSize * i, blockSize);

                                if (c > 0)
                                    Buffer.BlockCopy(buffer, 0, dataDecrypted, lstData.Count * blockSize, c);
                            }
                        }
                    }
                }
            }

            return dataDecrypted;
        }
    }
}
