namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// The untyped base lets replies with different result types be kept together and matched by
    /// their Request command alone.
    /// </summary>
    internal interface IResultCommand
    {
        /// <summary>
        /// دستور
        /// </summary>
        WelnebexCMD Request { get; }
    }
    /// <summary>
    /// کلاسی که شامل نتیجه هر دستوری است که به سخت افزار ارسال می شود
    /// </summary>
    internal interface IResultCommand<T> : IResultCommand
    {
        /// <summary>
        /// دستوری که توسط سخت افزار شناسایی نشده
        /// </summary>
        T Result { get; }
    }
}
