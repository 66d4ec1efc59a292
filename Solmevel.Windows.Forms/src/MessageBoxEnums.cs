namespace Solmevel.Windows.Forms
{
    public enum MessageBoxFaButtons
    {
        None,
        AbortRetryIgnore,
        OK,
        OKCancel,
        RetryCancel,
        YesNo,
        YesNoCancel
    }

    public enum MessageBoxFaIcon
    {
        None,
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        Question,
        Stop,
        Warning
    }

    /// <summary>
    /// A button of a message box by position: the default button, and the caption clicked in a box with custom captions.
    /// </summary>
    public enum MessageBoxCustomButton
    {
        Button1,
        Button2,
        Button3
    }
}
