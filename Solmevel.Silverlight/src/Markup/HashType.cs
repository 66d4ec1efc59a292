namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Defines public HASH types.
    /// </summary>
    public enum HashType
    {
        /// <summary>
        /// SHA1
        /// </summary>
        SHA1 = 0,
        /// <summary>
        /// SHA256
        /// </summary>
        SHA256 = 1,
        /// <summary>
        /// HMAC with SHA1
        /// </summary>
        HMACSHA1 = 2,
        /// <summary>
        /// HMAC with SHA256
        /// </summary>
        HMACSHA256 = 3,
        /// <summary>
        /// MD5
        /// </summary>
        MD5 = 4
    }
}
