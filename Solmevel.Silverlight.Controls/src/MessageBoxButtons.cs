/*
 * Button sets that WindowMessageBox can show, each mapped to one layout.
 */
namespace Solmevel.Silverlight.Controls
{
    public enum MessageBoxButtons
    {
        AbortRetryIgnore,
        OK,
        OKCancel,
        RetryCancel,
        YesNo,
        YesNoCancel
    }
}
