namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Values are not contiguous and several numbers share meaning with VerifyMode, so casts
    /// between the two enums line up only for the shared values.
    /// </summary>
    public enum IdentificationMode
    {
        /// <summary>
        /// فقط اثر انگشت
        /// </summary>
        Fingerprint = 1,
        /// <summary>
        /// فقط کارت
        /// </summary>
        Card = 3,
        /// <summary>
        /// رمز عبور + انگشت
        /// </summary>
        FingerAndPassword = 4,
        /// <summary>
        /// کارت + انگشت
        /// </summary>
        CardAndFinger = 5,
        /// <summary>
        /// فقط چهره
        /// </summary>
        Face = 8,
        /// <summary>
        /// چهره + رمز عبور
        /// </summary>
        FaceAndPassword = 9,
        /// <summary>
        /// کارت + چهره
        /// </summary>
        FaceAndCard = 10,
        /// <summary>
        /// کارت + رمز عبور
        /// </summary>
        CardAndPassword = 11,
        /// <summary>
        /// چهره + اثر انگشت
        /// </summary>
        FaceAndFingerprint = 12,
        /// <summary>
        /// چهره + رمز عبور یا کارت
        /// </summary>
        FaceAndPasswordOrCard = 14,
        /// <summary>
        /// کارت یا رمز عبور
        /// </summary>
        CardOrPassword = 16,
        /// <summary>
        /// فقط رمز عبور
        /// </summary>
        OnlyPassword,
        /// <summary>
        /// رمز عبور یا الگو
        /// </summary>
        PasswordOrTemplate,
        /// <summary>
        /// رمز عبور + الگو
        /// </summary>
        PasswordAndTemplate,
        /// <summary>
        /// فقط الگو
        /// </summary>
        Template,
        /// <summary>
        /// الگو یا رمز عبور
        /// </summary>
        TemplateOrPassword,
        /// <summary>
        /// الگو + کارت یا رمز عبور
        /// </summary>
        TemplateAndCardOrPassword,
        /// <summary>
        /// کارت + پین
        /// </summary>
        CardAndPIN
    }
}
