/*
 * Keeps the tariff list shown on the tab in step with the service. It loads on construction and
 * reloads after an add or edit dialog closes with true. A deleted tariff is dropped from the local
 * list instead of reloading. Edit and Delete need SelectedTariff set first.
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
/// The tariffs tab: lists tariffs with their details (GET Tariff), adds and edits them in TariffWindow, removes them (DELETE Tariff).
/// </summary>
public partial class TariffUserControlViewModel : ObservableObject
{
    private readonly string _Path = "Tariff";

    [ObservableProperty]
    private ObservableCollection<Tariff>? _Tariffs;

    [ObservableProperty]
    private Tariff? _SelectedTariff;

    public BusyIndicator BusyIndicator { get; }

    public TariffUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetTariffs();
    }

    [RelayCommand]
    private async Task GetTariffs()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Tariff>>(_Path);
        BusyIndicator.Hide();
        if (r.IsSuccess)
            Tariffs = r.Value;
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddTariff()
    {
        // The dialog also gets the current list, an empty one before the first load; a dialog that
        // returns false or null leaves the list unchanged.
        if (new TariffWindow(null, Tariffs ?? []).ShowDialog() == true)
            await GetTariffs();
    }

    [RelayCommand]
    private async Task EditTariff()
    {
        if (SelectedTariff == null)
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
        else if (new TariffWindow(SelectedTariff, Tariffs ?? []).ShowDialog() == true)
            await GetTariffs();
    }

    [RelayCommand]
    private async Task DeleteTariff()
    {
        if (SelectedTariff == null)
        {
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
            return;
        }
        // Only an explicit Yes in the warning box goes on to the service.
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // The ID is sent as the tariffID query value; on success the same object is removed, so
        // the grid updates without another GET.
        var r = await Global.DeleteAsync<long>(_Path + "?tariffID", SelectedTariff.ID);
        if (r.IsSuccess)
            Tariffs?.Remove(SelectedTariff);
        else
            MessageBox.Show(r.Message);
    }
}
