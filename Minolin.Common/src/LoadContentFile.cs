/*
 * Hashes a file's bytes with MD5 and returns the hash as Base64 text. A missing file gives an
 * empty string, and any read or hash failure gives null.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Minolin.Common
{
    public static class LoadContentFile
    {

        private static readonly MD5 MD5 = MD5.Create();
        
        public static string GetFileContentHash(string fileName) {
            if(!File.Exists(fileName)) {
                return string.Empty;
            }
            string md5str = null;
            try {
                using (FileStream filestream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    byte[] Md5Hash = MD5.ComputeHash(filestream);
                    // The 16-byte MD5 digest encodes to a 24-character Base64 string.
                    md5str = Convert.ToBase64String(Md5Hash);
                }
            }
            catch {
                //Ignored
            }
            return md5str;
        }
    }
}
