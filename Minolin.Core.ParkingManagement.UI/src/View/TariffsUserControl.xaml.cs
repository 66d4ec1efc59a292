/*
 * Hosts the tariff list by creating a TariffUserControlViewModel around this control's busy
 * indicator and binding it. InitializeComponent runs first, so the indicator element exists.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for TariffsUserControl.xaml
    /// </summary>
    public partial class TariffsUserControl : UserControl
    {
        public TariffUserControlViewModel ViewModel { get; set; }
        public TariffsUserControl()
        {
            InitializeComponent();

            ViewModel = new TariffUserControlViewModel(BusyIndicator);
            DataContext = ViewModel;
        }
    }
}
