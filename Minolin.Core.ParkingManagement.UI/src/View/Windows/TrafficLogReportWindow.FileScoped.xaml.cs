/*
 * Code-behind that creates a TrafficLogReportWindowViewModel around the XAML's BusyIndicator
 * element and sets it as the window's DataContext.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class TrafficLogReportWindow : Window
{
    public TrafficLogReportWindowViewModel ViewModel { get; set; }
    public TrafficLogReportWindow()
    {
        InitializeComponent();

        ViewModel = new TrafficLogReportWindowViewModel(BusyIndicator);
        DataContext = ViewModel;
    }
}
