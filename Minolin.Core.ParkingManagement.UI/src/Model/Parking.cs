/*
 * A parking with its capacity and free capacity; Doors and Floors stay null unless the service's
 * response includes them.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class Parking : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private string _Name;

    [ObservableProperty]
    private byte _Type;

    [ObservableProperty]
    private int _Capacity;

    [ObservableProperty]
    private int _FreeCapacity;

    [ObservableProperty]
    private List<ParkingDoor>? _Doors;

    [ObservableProperty]
    private List<ParkingFloor>? _Floors;
}
