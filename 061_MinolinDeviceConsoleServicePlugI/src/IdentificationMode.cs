namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Numbering starts at 1, so a default(IdentificationMode) of 0 matches no named member.
    /// </summary>
    public enum IdentificationMode
    {
        /// <summary>
        /// Each later member is one more than the one before it: Card is 2 and Password is 3.
        /// </summary>
        Unknown = 1,
        Card,
        Password,
        Fingerprint,
        Face,
        CardOrPassword,
        CardOrFingerprint,
        CardOrFace,
        CardAndPassword,
        CardAndFingerprint,
        CardAndFace,
        PasswordOrFingerprint,
        PasswordOrFace,
        PasswordAndFingerprint,
        PasswordAndFace,
        FingerprintOrFace,
        FingerprintAndFace,
        CardOrPasswordOrFingerprint,
        CardAndPasswordOrFingerprint,
        CardAndPasswordAndFingerprint,
        CardOrPasswordAndFingerprint,
        CardOrPasswordOrFace,
        CardOrPasswordAndFace,
        CardAndPasswordOrFace,
        CardAndPasswordAndFace,
        PasswordOrFingerprintOrFace,
        PasswordAndFingerprintAndFace,
        PasswordAndFingerprintOrFace,
        PasswordAndFaceOrFingerprint,
        CardOrFingerprintOrFace,
        CardAndFingerprintOrFace,
        CardAndFingerprintAndFace,
        CardAndFaceOrFingerprint,
        CardOrPasswordOrFingerprintOrFace,
        CardAndPasswordAndFingerprintAndFace,
        CardOrPasswordAndFingerprintAndFace,
        CardAndFingerprintOrCardAndPassword,
        CardAndFaceOrCardAndPassword,
        PasswordAndFingerprintOrPasswordAndCard,
        PasswordAndCardOrFingerprintOrFace,

        /// <summary>
        /// Iris members follow the combined modes, so appending anywhere except the end renumbers
        /// everything below the insertion point.
        /// </summary>
        Iris,
        IrisAndPassword,
        IrisAndCard,
        IrisAndFingerprint,
        IrisAndFingerprintAndPassword,
        IrisAndFingerprintAndCard,
        IrisAndPasswordAndCard,
        /// <summary>
        /// Misspelled member names are part of the public contract; renaming them breaks callers
        /// that parse names.
        /// </summary>
        IrisAndPasswordAndCardAndFinferptint,

        IrisOrPassword,
        IrisOrCard,
        IrisOrFingerprint,
        IrisOrFingerprintOrPassword,
        IrisOrFingerprintOrCard,
        IrisOrPasswordOrCard,
        IrisOrPasswordAndCardOrFinferptint,
        IrisOrFace,

        IrisAndPasswordOrFace,
        IrisAndCardOrFace,
        IrisAndFingerprintOrFace,
        IrisAndFingerprintAndPasswordOrFace,
        IrisAndFingerprintAndCardOrFace,
        IrisAndPasswordAndCardAndFinferptintOrFace,

        IrisOrPasswordAndFace,
        IrisOrCardAndFace,
        IrisOrFingerprintAndFace,
        IrisOrFingerprintAndPasswordAndFace,
        IrisOrFingerprintAndCardAndFace,
    }
}
