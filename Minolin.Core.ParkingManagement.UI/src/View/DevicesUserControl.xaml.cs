/*
 * Hosts the device list by creating a DeviceUserControlViewModel around the busy indicator, once
 * the XAML has been loaded. The view model becomes the data context and is kept only in a private
 * field.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for DevicesUserControl.xaml
    /// </summary>
    public partial class DevicesUserControl : UserControl
    {
        private DeviceUserControlViewModel viewModel;

        public DevicesUserControl()
        {
            InitializeComponent();

            viewModel = new DeviceUserControlViewModel(BusyIndicator);
            DataContext = viewModel;
        }
    }
}
