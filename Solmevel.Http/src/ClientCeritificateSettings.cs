namespace Solmevel.Http {
    /// <summary>
    /// represents client certificate settings for Http.Sys internal implementation
    /// </summary>
    public class ClientCeritificateSettings {
        /// <summary>
        /// Plain flags carry no validation here; revocation settings stay null unless assigned.
        /// </summary>
        public bool MapToUserAccount { get; set; }
        public bool CheckUsage { get; set; }
        public RecovationCeckSettings RevocationCheck { get; set; }

    }
}
