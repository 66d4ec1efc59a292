/*
 * Bindable copy of a stored device for the screens. The copy constructor takes the plain fields
 * one by one and rebuilds each parameter as a new DeviceParameter, so editing these parameters
 * does not change the stored device's parameter objects.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class Device : ObservableObject
{
    /// <summary>
    /// DeviceType.TypeID values: the type IDs of the plug-in contracts.
    /// </summary>
    public enum DeviceType : byte
    {
        Camera = 1,
        CardReader = 2,
        Pos = 3,
        Printer = 4,
        Relay = 5,
        Monitor = 6
    }

    public Device() { }

    public Device(Minolin.ParkingManagement.Definition.Device device)
    {
        ID = device.ID;
        DoorID = device.DoorID;
        TypeID = device.TypeID;
        Name = device.Name;
        IsLocal = device.IsLocal;
        // A device with no parameter list keeps Parameters null rather than an empty list.
        Parameters = device.Parameters?.Select(n => new DeviceParameter { DeviceID = n.DeviceID, ParameterID = n.ParameterID, ParameterValue = n.ParameterValue }).ToList();
    }

    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _DoorID;

    [ObservableProperty]
    private long _TypeID;

    [ObservableProperty]
    private string _Name;

    [ObservableProperty]
    private bool _IsLocal;

    /// <summary>
    /// The generated setter notifies only when the whole list is replaced, not when items are added
    /// or removed.
    /// </summary>
    [ObservableProperty]
    private List<DeviceParameter>? _Parameters;
}
