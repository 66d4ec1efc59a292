/*
 * Child window that loads its XAML content in the constructor and declares click handlers for
 * reset, OK and cancel buttons.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Device
{
    public partial class DevicesTreeWindow : ChildWindow
    {
        public DevicesTreeWindow()
        {
            this.InitializeComponent();
        }

        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
