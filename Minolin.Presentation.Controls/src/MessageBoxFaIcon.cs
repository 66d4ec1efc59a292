namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// Icon a message box can show. Values run 0 to 8 in declaration order, and Error's explicit 2
    /// is the value it would get anyway. Inserting a member before Asterisk would make Asterisk 2
    /// as well, so two members would share a value.
    /// </summary>
    public enum MessageBoxFaIcon
    {
        /// <summary>
        ///     The message box contains no symbols.
        /// </summary>
        None,
        /// <summary>
        ///     The message box contains an asterisk symbol.
        /// </summary>
        Asterisk,
        /// <summary>
        ///     The message box contains a symbol consisting of a white X in a circle with a red background.
        /// </summary>
        Error = 2,
        /// <summary>
        ///     The message box contains an exclamation symbol.
        /// </summary>
        Exclamation,
        /// <summary>
        ///     The message box contains a hand symbol.
        /// </summary>
        Hand,
        /// <summary>
        ///     The message box contains a symbol consisting of a lowercase letter i in a circle.
        /// </summary>
        Information,
        /// <summary>
        ///     The message box contains a symbol consisting of a question mark in a circle. The question mark message icon
        ///     is no longer recommended because it does not clearly represent a specific type of message and because the 
        ///     phrasing of a message as a question could apply to any message type. In addition, users can confuse the 
        ///     message symbol question mark with Help information. Therefore, do not use this question mark message symbol
        ///     in your message boxes. The system continues to support its inclusion only for backward compatibility.
        /// </summary>
        Question,
        /// <summary>
        ///     The message box contains a stop symbol.
        /// </summary>
        Stop,
        /// <summary>
        ///     The message box contains a symbol consisting of an exclamation point in a triangle with a yellow background.
        /// </summary>
        Warning
    };
}
