/*
 * Code-behind for a report window that builds a CreditReportWindowViewModel around the XAML's
 * BusyIndicator element and makes it the DataContext for all bindings.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class CreditReportWindow : Window
{
    public CreditReportWindowViewModel ViewModel { get; set; }

    public CreditReportWindow()
    {
        InitializeComponent();

        ViewModel = new CreditReportWindowViewModel(BusyIndicator);
        DataContext = ViewModel;
    }
}
