namespace Solmevel
{
    /// <summary>
    /// Regular expression pieces that callers put together into their own patterns. None is
    /// anchored and each is one group, so they can be joined with "|" and quantifiers.
    /// </summary>
    public static class CommonRegex
    {
        /// <summary>
        /// A dotted IPv4 address, each part 0-255 without leading zeros.
        /// </summary>
        public const string GeneralIpV4Address = @"(?:(?:25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]?[0-9])\.){3}(?:25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]?[0-9])";

        /// <summary>
        /// A number from 0 to 65535 (a port), without leading zeros.
        /// </summary>
        public const string UShortNumber = @"(?:6553[0-5]|655[0-2][0-9]|65[0-4][0-9]{2}|6[0-4][0-9]{3}|[1-5][0-9]{4}|[1-9][0-9]{0,3}|0)";

        /// <summary>
        /// A NetBIOS computer or instance name: 1 to 15 letters, digits or the symbols NetBIOS
        /// allows, no dots.
        /// </summary>
        public const string NetBiosName = @"(?:[A-Za-z0-9_!@#$%^&'{}~\-]{1,15})";

        /// <summary>
        /// A host name: dot-separated labels of letters, digits and inner hyphens, each 1 to 63
        /// characters.
        /// </summary>
        public const string QualifiedInternetDomainName = @"(?:(?:[A-Za-z0-9](?:[A-Za-z0-9\-]{0,61}[A-Za-z0-9])?\.)*[A-Za-z0-9](?:[A-Za-z0-9\-]{0,61}[A-Za-z0-9])?)";
    }
}
