using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// The window the main menu's employee scheduling item opens. Its roster sheet is not part of
    /// this code; the window opens empty.
    /// </summary>
    public class IrregularEmployeeWindow : ChildWindow
    {
    }
}
