/*
 * Hosts the parking dialog, where a null parking means a new one and any other value is edited.
 * CloseWindow from ParkingViewModel sets DialogResult from its State and so ends a modal dialog,
 * and the handler is removed in OnClosed.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for ParkingWindow.xaml
    /// </summary>
    public partial class ParkingWindow : Window
    {
        /// <summary>
        /// The setter is private, so callers can read the view model but only the constructor can
        /// replace it.
        /// </summary>
        public ParkingViewModel ViewModel { get; private set; }

        public ParkingWindow(Parking parking)
        {
            InitializeComponent();
            if (parking != null)
                ViewModel = new ParkingViewModel(parking, BusyIndicator);
            else
                ViewModel = new ParkingViewModel(null, BusyIndicator);
            // The event is wired before the window is shown, so the view model can close it from
            // any command.
            ViewModel.CloseWindow += ViewModel_CloseWindow;
            DataContext = ViewModel;
        }

        private void ViewModel_CloseWindow(object sender, DialogEventArgs e)
        {
            DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            ViewModel.CloseWindow -= ViewModel_CloseWindow;
        }
    }
}
