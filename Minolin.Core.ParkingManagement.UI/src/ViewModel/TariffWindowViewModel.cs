/*
 * Edit model behind the tariff dialog. The tariff is deep-cloned through a JSON round trip, so
 * edits stay on the copy until the service accepts them, and Cancel leaves the caller's tariff
 * untouched. Detail rows are edited in TariffDetails and written back to the tariff only in OK,
 * just before it is sent. CloseWindow reports the outcome to the window: true when saved, false
 * when cancelled.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel;

/// <summary>
/// Adds (POST Tariff) or edits (PUT Tariff) a tariff and its detail rows, on a copy of the tariff;
/// Tariffs offers the tariffs a tariff may refer to.
/// </summary>
public partial class TariffWindowViewModel : ObservableObject
{
    private readonly string _Path = "Tariff";

    public Tariff Tariff { get; private set; }
    public ObservableCollection<Tariff> Tariffs { get; }
    public ObservableCollection<TariffDetaile> TariffDetails { get; }
    public BusyIndicator BusyIndicator { get; }
    private readonly bool prvIsNew;

    [ObservableProperty]
    private TariffDetaile? _SelectedTariffDetail;

    public event EventHandler<DialogEventArgs>? CloseWindow;

    public TariffWindowViewModel(Tariff? tariff, ObservableCollection<Tariff> tariffs, BusyIndicator busyIndicator)
    {
        // A null tariff means a new one: OK then posts instead of putting, and adds the saved
        // tariff to Tariffs.
        prvIsNew = tariff == null;
        Tariff = tariff == null ? new Tariff() : Global.DeepClone(tariff);
        Tariffs = tariffs;
        TariffDetails = new ObservableCollection<TariffDetaile>(Tariff.TariffDetails ?? []);
        BusyIndicator = busyIndicator;
    }

    [RelayCommand]
    private void AddTariffDetail() => TariffDetails.Add(new TariffDetaile { TariffID = Tariff.ID });

    [RelayCommand]
    private void DeleteTariffDetail()
    {
        if (SelectedTariffDetail != null)
            TariffDetails.Remove(SelectedTariffDetail);
    }

    [RelayCommand]
    private async Task OK()
    {
        if (string.IsNullOrWhiteSpace(Tariff.Name))
        {
            MessageBox.Show("نام تعرفه را وارد کنید");
            return;
        }
        // Without this step, the row edits would be missing from the body sent to the service.
        Tariff.TariffDetails = TariffDetails.ToList();
        BusyIndicator.Show();
        Global.Result<long> r = prvIsNew ? await Global.PostAsync<long>(Tariff, _Path) : await Global.PutAsync<long>(Tariff, _Path);
        BusyIndicator.Hide();
        if (!r.IsSuccess)
        {
            MessageBox.Show(r.Message);
            return;
        }
        if (prvIsNew)
        {
            Tariff.ID = r.Value;
            Tariffs.Add(Tariff);
        }
        CloseWindow?.Invoke(this, new DialogEventArgs(true));
    }

    [RelayCommand]
    private void Cancel() => CloseWindow?.Invoke(this, new DialogEventArgs(false));
}
