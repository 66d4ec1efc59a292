/*
 * Code-behind for a dialog built around one parking floor. The view model receives the floor, the
 * window itself and the BusyIndicator, and its CloseWindow event sets DialogResult, which in WPF
 * ends a window opened with ShowDialog.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class ParkingFloorWindow : Window
{
    public ParkingFloorWindowViewModel ViewModel { get; set; }
    public ParkingFloorWindow(ParkingFloor floor)
    {
        InitializeComponent();


        // A null floor is passed to the view model as null.
        if (floor is null)
            ViewModel = new ParkingFloorWindowViewModel(null, this, BusyIndicator);
        else
            ViewModel = new ParkingFloorWindowViewModel(floor, this, BusyIndicator);

        ViewModel.CloseWindow += ViewModel_CloseWindow;
        DataContext = ViewModel;
    }

    private void ViewModel_CloseWindow(object? sender, DialogEventArgs e)
    {
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        ViewModel.CloseWindow -= ViewModel_CloseWindow;
    }
}
