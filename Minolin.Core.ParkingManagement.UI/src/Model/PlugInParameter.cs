/*
 * A parameter that a device type's plug-in takes, with an optional default value that
 * DeviceParameter copies when a parameter is built from it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class PlugInParameter : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _DeviceTypeID;

    [ObservableProperty]
    private string _Key;

    [ObservableProperty]
    private string? _Description;

    [ObservableProperty]
    private string? _DefaultValue;
}
