/*
 * Code-behind for a user settings dialog whose view model is created without any controls. Its
 * Close event sets DialogResult, and the subscription is removed once the window has closed.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class UserSettingsWindow : Window
{
    public UserSettingsWindowViewModel ViewModel { get; set; }
    public UserSettingsWindow()
    {
        InitializeComponent();

        ViewModel = new UserSettingsWindowViewModel();
        DataContext = ViewModel;
        ViewModel.Close += ViewModel_Close;
    }
    private void ViewModel_Close(object? sender, DialogEventArgs e)
    {
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        // Removing the handler drops the view model's reference back to this window.
        ViewModel.Close -= ViewModel_Close;
    }
}
