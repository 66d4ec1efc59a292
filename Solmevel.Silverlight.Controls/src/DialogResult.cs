/*
 * Dialog outcomes; WindowMessageBox tags its buttons with these and reports one.
 */
namespace Solmevel.Silverlight.Controls
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }
}
