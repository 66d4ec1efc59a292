/*
 * Code-behind that creates a FinancialReportWindowViewModel, passes it the BusyIndicator element
 * from the XAML, and sets it as the DataContext so bindings resolve against it.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class FinancialReportWindow : Window
{
    public FinancialReportWindowViewModel ViewModel { get; set; }
    public FinancialReportWindow()
    {
        InitializeComponent();

        ViewModel = new FinancialReportWindowViewModel(BusyIndicator);
        DataContext = ViewModel;
    }
}
