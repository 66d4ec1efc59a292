namespace Solmevel.Http {
    /// <summary>
    /// represents revocation information for a client certificate
    /// </summary>
    public class RecovationCeckSettings {
        /// <summary>
        /// Only the CRL timing values are held here; nothing in this class checks their ranges.
        /// </summary>
        public bool UseOnlyCachedCrl { get; set; }
        public uint? CrlCacheRefreshPeriode { get; set; }
        public uint CrlDownloadTimeout { get; set; }
    }
}
