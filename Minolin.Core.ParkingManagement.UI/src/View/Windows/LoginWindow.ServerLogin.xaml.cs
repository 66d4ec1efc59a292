/*
 * Code-behind for a login window whose view model holds the logic. The window passes it the
 * PasswordBox and BusyIndicator controls, copies each password change into it, and turns its Close
 * event into a DialogResult.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class LoginWindow : Window
{
    public LoginWindowViewModel ViewModel { get; set; }
    public LoginWindow()
    {
        InitializeComponent();
        ViewModel = new LoginWindowViewModel(PasswordBox, BusyIndicator);
        DataContext = ViewModel;
        ViewModel.Close += ViewModel_Close;
        ViewModel.TriggerPasswordEvent();
    }
    private void ViewModel_Close(object? sender, DialogEventArgs e)
    {
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        ViewModel.Close -= ViewModel_Close;
    }
    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        // PasswordBox.Password cannot be data-bound, so this handler pushes each new value into
        // DBPassword; if DataContext is not a LoginWindowViewModel, the change is dropped.
        if (DataContext is LoginWindowViewModel viewmodel)
            viewmodel.DBPassword = ((PasswordBox)sender).Password;
    }
}
