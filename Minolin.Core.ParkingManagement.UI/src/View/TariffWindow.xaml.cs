/*
 * Hosts the tariff dialog. It passes the given tariff (null for a new one), the tariffs collection
 * and the busy indicator to a TariffWindowViewModel and binds that as DataContext. The collection
 * is a reference, so the view model works on the caller's instance rather than a copy. The window
 * closes when the view model raises CloseWindow.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;

namespace Minolin.Core.ParkingManagement.UI.View;

public partial class TariffWindow : Window
{
    #region Public Property(ies)

    public TariffWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public TariffWindow(Tariff? tariff, ObservableCollection<Tariff> tariffs)
    {
        InitializeComponent();

        if (tariff != null)
        {
            ViewModel = new TariffWindowViewModel(tariff, tariffs, BusyIndicator);
        }
        else
        {
            ViewModel = new TariffWindowViewModel(null, tariffs, BusyIndicator);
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
        // Setting DialogResult closes a window shown with ShowDialog and gives e.State back to the
        // caller.
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        // Unsubscribes so the view model keeps no reference to this window after it closes.
        ViewModel.CloseWindow -= ViewModel_CloseWindow;
    }

    #endregion UI(s)

    #endregion Event(s)

    #endregion Method(s)
}
