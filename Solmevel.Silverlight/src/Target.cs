/*
 * Declares four Target values; with no explicit numbers they run 0 to 3.
 */
using System.Windows;

namespace Solmevel.Silverlight
{
    public enum Target
    {
        Blank,
        Self,
        Top,
        NewWindow
    }
}
