/*
 * Code-behind for the financial report window. After the XAML loads, it creates the view model,
 * passes it the window's BusyIndicator element and sets it as the binding source.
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
    /// Interaction logic for FinancialReportWindow.xaml
    /// </summary>
    public partial class FinancialReportWindow : Window
    {
        public FinancialReportWindowViewModel ViewModel { get; set; }
        public FinancialReportWindow()
        {
            InitializeComponent();
            // InitializeComponent runs first because BusyIndicator is only assigned once the XAML
            // has loaded.
            ViewModel = new FinancialReportWindowViewModel(BusyIndicator);
            this.DataContext = ViewModel;
        }
    }
}
