/*
 * Hosts the device dialog, where a null device means a new one and any other value is edited. The
 * view model's CloseWindow event sets DialogResult from its State, and the handler is removed when
 * the window closes.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for DeviceWindow.xaml
    /// </summary>
    public partial class DeviceWindow : Window
    {
        public DeviceWindowViewModel ViewModel { get; set; }

        public DeviceWindow(Device device)
        {
            InitializeComponent();
            // Both branches give the view model the same value as the argument, so null reaches it
            // either way.
            if (device == null)
            {
                ViewModel = new DeviceWindowViewModel(null, BusyIndicator);
            }
            else
            {
                ViewModel = new DeviceWindowViewModel(device, BusyIndicator);
            }
            DataContext = ViewModel;

            ViewModel.CloseWindow += ViewModel_CloseWindow;
        }

        private void ViewModel_CloseWindow(object sender, DialogEventArgs e)
        {
            DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribing keeps the view model from calling back into a window that is already
            // closed.
            ViewModel.CloseWindow -= ViewModel_CloseWindow;
        }
    }
}
