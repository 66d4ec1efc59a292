/*
 * A reserve booked for a customer, with its place number, optional start and end times, tariff,
 * payment type and price; each field becomes a notifying property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class Reserve : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long? _TariffID;

    [ObservableProperty]
    private byte _PaymentTypeID;

    [ObservableProperty]
    private string _PlaceNumber;

    [ObservableProperty]
    private DateTime? _Start;

    [ObservableProperty]
    private DateTime? _End;

    [ObservableProperty]
    private long _CustomerID;

    [ObservableProperty]
    private int? _Price;
}
