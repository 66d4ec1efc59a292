/*
 * Hosts the customer list by creating a CustomerUserControlViewModel around this control's busy
 * indicator and making it the data context. This happens after InitializeComponent, so the
 * BusyIndicator element already exists.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for CustomersUserControl.xaml
    /// </summary>
    public partial class CustomersUserControl : UserControl
    {
        public CustomerUserControlViewModel ViewModel { get; set; }

        public CustomersUserControl()
        {
            InitializeComponent();

            ViewModel = new CustomerUserControlViewModel(BusyIndicator);
            DataContext = ViewModel;
        }
    }
}
