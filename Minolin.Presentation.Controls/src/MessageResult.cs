/*
 * Result values, one for each kind of button that MessageBoxFaButtons offers, plus None.
 */
using System.Windows;
using System.Windows.Controls;
using Properties = Minolin.Presentation.Controls.Properties;

namespace Minolin.Presentation.Controls
{
    public enum MessageResult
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
