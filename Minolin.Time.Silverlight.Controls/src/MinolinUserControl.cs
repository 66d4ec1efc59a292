/*
 * Base user control for ISolmevelUserControl, offering an empty virtual OnClosing hook for
 * subclasses.
 */
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    public class MinolinUserControl : UserControl ,ISolmevelUserControl
    {
        public virtual void OnClosing()
        { }
    }
}
