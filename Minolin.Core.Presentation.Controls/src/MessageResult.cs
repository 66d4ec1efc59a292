namespace Minolin.Core.Presentation.Controls
{
    /// <summary>
    /// Specifies which message box button that a user clicks.
    /// </summary>
    public enum MessageResult
    {
        /// <summary>
        /// The message box returns no result. 
        /// </summary>
        None,
        /// <summary>
        /// The result value of the message box is OK.
        /// </summary>
        OK,
        /// <summary>
        /// The result value of the message box is Cancel. 
        /// </summary>
        Cancel,
        /// <summary>
        /// The result value of the message box is Abort.
        /// </summary>
        Abort,
        /// <summary>
        /// The result value of the message box is Retry
        /// </summary>
        Retry,
        /// <summary>
        /// The result value of the message box is Ignore
        /// </summary>
        Ignore,
        /// <summary>
        /// The result value of the message box is Yes
        /// </summary>
        Yes,
        /// <summary>
        /// The result value of the message box is No
        /// </summary>
        No
    }
}
