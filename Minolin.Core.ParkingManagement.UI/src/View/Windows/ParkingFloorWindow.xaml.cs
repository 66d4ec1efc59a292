/*
 * Code-behind for the parking floor window, which accepts a floor or null. It creates the view
 * model from the floor, the window itself and its busy indicator. It then turns the view model's
 * CloseWindow event into the window's dialog result and detaches that handler after the window has
 * closed.
 */
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View.UserControls;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    /// <summary>
    /// Interaction logic for ParkingFloorWindow.xaml
    /// </summary>
    public partial class ParkingFloorWindow : Window
    {
        public ParkingFloorWindowViewModel ViewModel { get; set; }
        public ParkingFloorWindow(ParkingFloor floor)
        {
            InitializeComponent();

            if (floor == null)
            {
                ViewModel = new ParkingFloorWindowViewModel(null, this, BusyIndicator);
            }
            else
            {
                ViewModel = new ParkingFloorWindowViewModel(floor, this, BusyIndicator);
            }

            // The handler is attached before the window is shown, so a close request from the view
            // model always sets the dialog result.
            ViewModel.CloseWindow += ViewModel_CloseWindow;
            this.DataContext = ViewModel;
        }

        private void ViewModel_CloseWindow(object? sender, Classes.DialogEventArgs e)
        {
            // A true or false state from the view model ends the ShowDialog call with that result.
            this.DialogResult = e.State;
        }
        protected override void OnClosed(EventArgs e)
        {
            // Removing the handler after closing means the view model's event no longer refers to
            // this window.
            ViewModel.CloseWindow -= ViewModel_CloseWindow;
        }
    }
}
