/*
 * A vehicle tied to its customer by CustomerID, with its plate, tag, card number and reserve flag;
 * each field becomes a notifying property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class CustomerVehicle : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _CustomerID;

    [ObservableProperty]
    private string _VehiclePlate;

    [ObservableProperty]
    private string _Tag;

    [ObservableProperty]
    private string _CardNumber;

    [ObservableProperty]
    private bool _NeedReserve;
}
