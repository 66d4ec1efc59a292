/*
 * Hosts the user dialog. It gives a UserWindowViewModel the user (null for a new one), the
 * Password and RepeatedPassword controls themselves and the busy indicator, and makes it the
 * DataContext. The window closes when the view model raises CloseWindow.
 */
using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;

namespace Minolin.Core.ParkingManagement.UI.View;

public partial class UserWindow : Window
{
    #region Public Property(ies)

    public UserWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public UserWindow(User? user)
    {
        InitializeComponent();

        if (user == null)
        {
            ViewModel = new UserWindowViewModel(null, Password, RepeatedPassword, BusyIndicator);
        }
        else
        {
            ViewModel = new UserWindowViewModel(user, Password, RepeatedPassword, BusyIndicator);
        }

        DataContext = ViewModel;

        ViewModel.CloseWindow += ViewModel_CloseWindow;
    }

    #endregion Constructor(s)

    #region Method(s)

    #region Event(s)

    #region UI(s)

    private void ViewModel_CloseWindow(object sender, DialogEventArgs e)
    {
        // Closes a window opened with ShowDialog, which then returns e.State.
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        // Unsubscribes so the view model holds no reference to this closed window.
        ViewModel.CloseWindow -= ViewModel_CloseWindow;
    }

    #endregion UI(s)

    #endregion Event(s)

    #endregion Method(s)
}
