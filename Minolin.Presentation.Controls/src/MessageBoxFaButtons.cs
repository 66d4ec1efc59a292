namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// Button sets a message box can show. Values follow declaration order, 0 to 6; None is 0 and
    /// so the default.
    /// </summary>
    public enum MessageBoxFaButtons
    {
        /// <summary>
        ///     Indicates the message box contains no buttons.
        /// </summary>
        None,
        /// <summary>
        ///     Indicates the message box contains Abort, Retry, and Ignore buttons.
        /// </summary>
        AbortRetryIgnore,
        /// <summary>
        ///     Indicates the message box contains an OK button.
        /// </summary>
        OK,
        /// <summary>
        ///     Indicates the message box contains OK and Cancel buttons.
        /// </summary>
        OKCancel,
        /// <summary>
        ///     Indicates the message box contains Retry and Cancel buttons.
        /// </summary>
        RetryCancel,
        /// <summary>
        ///     Indicates the message box contains Yes and No buttons.
        /// </summary>
        YesNo,
        /// <summary>
        ///     Indicates the message box contains Yes, No, and Cancel buttons.
        /// </summary>
        YesNoCancel
    };
}
