/*
 * View model for the reserves tab, created with the window's busy indicator; the constructor
 * starts the first load without awaiting it. There is no edit command. A reserve is booked in
 * ReserveWindow, after which the list is fetched again. Removal follows a confirmation, and the
 * reserve leaves the local list only when the service succeeds.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;

/// <summary>
/// The reserves tab: lists reserves (GET Reserve), books one in ReserveWindow, removes them (DELETE Reserve).
/// </summary>
public partial class ReserveUserControlViewModel : ObservableObject
{
    private readonly string _Path = "Reserve";

    [ObservableProperty]
    private ObservableCollection<Reserve>? _Reserves;

    [ObservableProperty]
    private Reserve? _SelectedReserve;

    public BusyIndicator BusyIndicator { get; }

    public ReserveUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetReserves();
    }

    [RelayCommand]
    private async Task GetReserves()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Reserve>>(_Path);
        BusyIndicator.Hide();
        if (r.IsSuccess)
            Reserves = r.Value;
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddReserve()
    {
        // ReserveWindow opens with no reserve given; only a true dialog result triggers the
        // reload.
        if (new ReserveWindow(null).ShowDialog() == true)
            await GetReserves();
    }


    [RelayCommand]
    private async Task DeleteReserve()
    {
        if (SelectedReserve == null)
        {
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
            return;
        }
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // Reserve 3 is sent as DELETE Reserve?reserveID=3, built by DeleteAsync adding "=" and the
        // ID.
        var r = await Global.DeleteAsync<long>(_Path + "?reserveID", SelectedReserve.ID);
        if (r.IsSuccess)
            Reserves?.Remove(SelectedReserve);
        else
            MessageBox.Show(r.Message);
    }
}
