/*
 * Converter for secret strings: the bound source holds a byte-array hash, the target only ever
 * shows a fixed mask, and text typed back is hashed with the algorithm chosen by HashType.
 * ComputeHash is public and static, so code outside bindings can hash a string the same way and
 * compare the bytes with a stored value.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Markup;

namespace Solmevel.Silverlight.Markup
{
    #region HashConverter

    /// <summary>
    /// Converter to hide string values by converting them to a crypt hash value.
    /// </summary>
    public class HashConverter : ConverterExtension<Byte[], String>
    {
        public static byte[] ComputeHash(string value, HashType hashType = HashType.SHA1)
        {
            HashAlgorithm hash = null;
            switch (hashType)
            {
                case HashType.SHA1:
                    hash = new SHA1Managed();


                    break;
                case HashType.SHA256:
                    hash = new SHA256Managed();
                    break;
                case HashType.HMACSHA1:
                    // The HMAC variants use a fixed empty key, so equal inputs give equal hashes.
                    hash = new HMACSHA1(new byte[0]);
                    break;
                case HashType.HMACSHA256:
                    hash = new HMACSHA256(new byte[0]);
                    break;
                case HashType.MD5:
                    hash = MD5.Create();
                    break;
            }
            // The text is encoded as UTF-8 before hashing, so a value computed elsewhere only
            // matches when it uses the same encoding and the same HashType.
            return hash.ComputeHash(Encoding.UTF8.GetBytes(value.ToString()));
        }
        /// <summary>
        /// Read on each ConvertBack, so changing it only affects hashes computed after the change.
        /// </summary>
        public HashType HashType { get; set; }

        protected override string Convert(byte[] value, object[] parameters, System.Globalization.CultureInfo culture)
        {
            // Any non-null hash becomes the same mask, so the target shows nothing of the stored
            // bytes or the original length.
            return value == null ? null : "*******************";
        }

        protected override byte[] ConvertBack(string value, object[] parameters, System.Globalization.CultureInfo culture)
        {
            // Empty text clears the source to null rather than storing the hash of an empty
            // string.
            if (String.IsNullOrEmpty(value))
            {
                return null;
            }

            return ComputeHash(value, HashType);
        }
    }

    #endregion
}
