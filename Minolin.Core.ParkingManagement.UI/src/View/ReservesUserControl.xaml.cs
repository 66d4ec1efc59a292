/*
 * Hosts the reservation list by creating a ReserveUserControlViewModel around this control's busy
 * indicator and binding it. InitializeComponent runs first, so the indicator element exists.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for ReservesUserControl.xaml
    /// </summary>
    public partial class ReservesUserControl : UserControl
    {
        public ReserveUserControlViewModel ViewModel { get; set; }
        public ReservesUserControl()
        {
            InitializeComponent();

            ViewModel = new ReserveUserControlViewModel(BusyIndicator);
            DataContext = ViewModel;
        }
    }
}
