/*
 * Code-behind for the traffic log report window. After the XAML loads, it creates the view model
 * with the window's BusyIndicator element and makes that view model the binding source.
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
    /// Interaction logic for TrafficLogReportWindow.xaml
    /// </summary>
    public partial class TrafficLogReportWindow : Window
    {
        public TrafficLogReportWindowViewModel ViewModel { get; set; }
        public TrafficLogReportWindow()
        {
            InitializeComponent();
            // BusyIndicator exists only after InitializeComponent, which is why the view model is
            // created after that call.
            ViewModel = new TrafficLogReportWindowViewModel(BusyIndicator);
            this.DataContext = ViewModel;

        }
    }
}
