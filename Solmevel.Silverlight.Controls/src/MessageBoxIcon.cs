/*
 * Icon kinds; WindowMessageBox passes the chosen one to its icon converter.
 */
namespace Solmevel.Silverlight.Controls
{
    public enum MessageBoxIcon
    {
        None,
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        Question,
        Stop,
        Warning,
        Success
    }
}
