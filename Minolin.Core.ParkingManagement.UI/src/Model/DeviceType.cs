/*
 * Bindable device type row, as loaded into Global.DeviceTypes. TypeID holds one of
 * Device.DeviceType's byte values.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class DeviceType : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private string _Name;

    [ObservableProperty]
    private string _PluginKey;

    [ObservableProperty]
    private byte _TypeID;
}
