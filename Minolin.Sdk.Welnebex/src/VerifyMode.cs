namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Numbers 3 to 14 match IdentificationMode values of the same meaning. Zero here accepts
    /// whichever method the terminal sees first, and has no IdentificationMode counterpart.
    /// </summary>
    public enum VerifyMode
    {
        /// <summary>
        /// از هر کدام که زودتر دید
        /// </summary>
        FingerOrFaceOrPasswordOrCard = 0,
        /// <summary>
        /// فقط کارت
        /// </summary>
        Card = 3,
        /// <summary>
        /// انگشت + رمز عبور
        /// </summary>
        FingerAndPassword = 4,
        /// <summary>
        /// کارت + انگشت
        /// </summary>
        CardAndFinger = 5,
        /// <summary>
        /// چهره + کد
        /// </summary>
        FaceAndPassword = 9,
        /// <summary>
        /// کارت + چهره
        /// </summary>
        FaceAndCard = 10,
        /// <summary>
        /// کارت + کد
        /// </summary>
        CardAndPassword = 11,
        /// <summary>
        /// چهره + انگشت
        /// </summary>
        FaceAndFinger = 12,
        /// <summary>
        /// چهره + کارت + یا چهره + رمز
        /// </summary>
        FaceAndCardOrFaceAndPassword = 14
    }
}
