/*
 * Code-behind for the credit report window. After the XAML loads, it creates the view model, hands
 * it the window's BusyIndicator element and makes it the binding source.
 */
using Minolin.Core.ParkingManagement.UI.View.UserControls;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    /// <summary>
    /// Interaction logic for CreditReportWindow.xaml
    /// </summary>
    public partial class CreditReportWindow : Window
    {
        public CreditReportWindowViewModel ViewModel { get; set; }
        public CreditReportWindow()
        {
            InitializeComponent();
            // InitializeComponent must run first, because BusyIndicator is only assigned once the
            // XAML has loaded.
            ViewModel = new CreditReportWindowViewModel(BusyIndicator);
            this.DataContext = ViewModel;
        }
    }
}
