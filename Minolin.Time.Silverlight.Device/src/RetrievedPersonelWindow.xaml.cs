using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight.Device
{
    public partial class RetrievedPersonelWindow : ChildWindow
    {
        /// <summary>
        /// Child window type with a parameterless constructor and no setup of its own.
        /// </summary>
        public RetrievedPersonelWindow()
        {
        }
    }
}
