/*
 * Hosts the password-change dialog for the given user. The ChangePasswordWindowViewModel gets the
 * NewPassword and RepeatedNewPassword controls themselves and the busy indicator, and it becomes
 * the DataContext. The window closes when the view model raises CloseWindow.
 */
using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class ChangePassword : Window
{
    #region Public Property(ies)

    public ChangePasswordWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public ChangePassword(User user)
    {
        InitializeComponent();

        ViewModel = new ChangePasswordWindowViewModel(user, NewPassword, RepeatedNewPassword, BusyIndicator);

        DataContext = ViewModel;

        ViewModel.CloseWindow += ViewModel_CloseWindow;
    }

    #endregion Constructor(s)

    #region Method(s)

    #region Event(s)

    #region UI(s)

    private void ViewModel_CloseWindow(object sender, DialogEventArgs e)
    {
        // Closes a window opened with ShowDialog and makes ShowDialog return e.State.
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        ViewModel.CloseWindow -= ViewModel_CloseWindow;
    }

    #endregion UI(s)

    #endregion Event(s)

    #endregion Method(s)
}
