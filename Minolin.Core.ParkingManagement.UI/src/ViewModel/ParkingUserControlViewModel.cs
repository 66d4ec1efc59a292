/*
 * View model for the parkings tab, created with the window's busy indicator; the constructor
 * starts the first load without awaiting it. Loads ask for floors as well, and each successful
 * load also becomes Global.Parkings, so other screens read the same collection. Add and edit
 * reload the list after a saved dialog; delete removes the item locally once the service agrees.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel;

/// <summary>
/// The parkings tab: lists parkings with their floors (GET Parking), adds and edits them in
/// ParkingWindow, removes them (DELETE Parking).
/// </summary>
public partial class ParkingUserControlViewModel : ObservableObject
{
    private readonly string _Path = "Parking";

    [ObservableProperty]
    private ObservableCollection<Parking>? _Parkings;

    [ObservableProperty]
    private Parking? _SelectedParking;

    public BusyIndicator BusyIndicator { get; }

    public ParkingUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetParkings();
    }

    [RelayCommand]
    private async Task GetParkings()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Parking>>(_Path + "?hasFloors=true");
        BusyIndicator.Hide();
        // A successful but empty response leaves both lists as they were and shows nothing; only a
        // failed call shows its message.
        if (r.IsSuccess && r.Value != null)
            Global.Parkings = Parkings = r.Value;
        else if (!r.IsSuccess)
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddParking()
    {
        if (new ParkingWindow(null!).ShowDialog() == true)
            await GetParkings();
    }

    [RelayCommand]
    private async Task EditParking()
    {
        if (SelectedParking == null)
            MessageBox.Show("ابتدا یک پارکینگ را انتخاب کنید");
        else if (new ParkingWindow(SelectedParking).ShowDialog() == true)
            await GetParkings();
    }

    [RelayCommand]
    private async Task DeleteParking()
    {
        if (SelectedParking == null)
        {
            MessageBox.Show("ابتدا یک پارکینگ را انتخاب کنید");
            return;
        }
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // Parking 5 is sent as DELETE Parking?parkingID=5.
        var r = await Global.DeleteAsync<long>(_Path + "?parkingID", SelectedParking.ID);
        // After a load, Parkings and Global.Parkings are one collection, so this removal shows in
        // both without another request.
        if (r.IsSuccess)
            Parkings?.Remove(SelectedParking);
        else
            MessageBox.Show(r.Message);
    }
}
