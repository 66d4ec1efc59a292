/*
 * Hosts the reservation dialog. It wraps the given reservation, or null for a new one, and the
 * busy indicator in a ReserveWindowViewModel and makes that the DataContext. The view model closes
 * the dialog through its Close event, and a customer picked in the search control is copied into
 * the view model's Customer.
 */
using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;

namespace Minolin.Core.ParkingManagement.UI.View;

public partial class ReserveWindow : Window
{
    #region Public Property(ies)

    public ReserveWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public ReserveWindow(Reserve? reserve)
    {
        // This must run first: it creates the named controls, and BusyIndicator would still be
        // null before it.
        InitializeComponent();

        if (reserve == null)
        {
            ViewModel = new ReserveWindowViewModel(null, BusyIndicator);
        }
        else
        {
            ViewModel = new ReserveWindowViewModel(reserve, BusyIndicator);
        }


        DataContext = ViewModel;

        ViewModel.Close += ViewModel_Close;
    }

    #endregion Constructor(s)

    #region Method(s)

    #region Event(s)

    #region UI(s)

    /// <summary>
    /// On a window opened with ShowDialog, setting DialogResult closes it and makes ShowDialog
    /// return e.State.
    /// </summary>
    private void ViewModel_Close(object sender, DialogEventArgs e)
    {
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        // Detaching the handler keeps the view model from holding a reference to this closed
        // window.
        ViewModel.Close -= ViewModel_Close;
    }

    private void SearchUserControl_CustomerChanged(object sender, CustomerEventArgs e)
    {
        ViewModel.Customer = e.Customer;
    }

    #endregion UI(s)

    #endregion Event(s)

    #endregion Method(s)
}
