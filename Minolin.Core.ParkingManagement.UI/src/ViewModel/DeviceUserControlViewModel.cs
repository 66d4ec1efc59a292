/*
 * View model for the devices tab, created with the window's busy indicator. The constructor starts
 * the first load without waiting for it. Each command either reloads the whole list after a dialog
 * reports a save, or removes the selected device locally once the service confirms the delete.
 * Failures come back from the service as a Result message and are shown in a message box.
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
/// The devices tab: lists devices (GET Device), adds and edits them in DeviceWindow, removes them (DELETE Device).
/// </summary>
public partial class DeviceUserControlViewModel : ObservableObject
{
    private readonly string _Path = "Device";

    [ObservableProperty]
    private ObservableCollection<Device>? _Devices;

    [ObservableProperty]
    private Device? _SelectedDevice;

    public BusyIndicator BusyIndicator { get; }

    public DeviceUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetDevices();
    }

    [RelayCommand]
    private async Task GetDevices()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Device>>(_Path);
        BusyIndicator.Hide();
        if (r.IsSuccess)
            Devices = r.Value;
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddDevice()
    {
        // A null device opens DeviceWindow for a new entry; the list is fetched again only when
        // the dialog returns true.
        if (new DeviceWindow(null!).ShowDialog() == true)
            await GetDevices();
    }

    [RelayCommand]
    private async Task EditDevice()
    {
        if (SelectedDevice == null)
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
        else if (new DeviceWindow(SelectedDevice).ShowDialog() == true)
            await GetDevices();
    }

    [RelayCommand]
    private async Task DeleteDevice()
    {
        if (SelectedDevice == null)
        {
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
            return;
        }
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // DeleteAsync appends "=" and the ID, so device 42 is sent as DELETE Device?deviceID=42;
        // the returned value is not used.
        var r = await Global.DeleteAsync<long>(_Path + "?deviceID", SelectedDevice.ID);
        if (r.IsSuccess)
            Devices?.Remove(SelectedDevice);
        else
            MessageBox.Show(r.Message);
    }
}
