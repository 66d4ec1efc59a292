/*
 * Observable customer record with contact details, tariff, credit and vehicles; the toolkit turns
 * each field into a property that raises PropertyChanged, and the copy constructor builds a second
 * instance holding the same values.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class Customer : ObservableObject
{
    public Customer() { }

    /// <summary>
    /// Copies each property one by one; Vehicles is a reference assignment, so the copy and the
    /// source share one vehicle list, and a vehicle added to or removed from either shows in both.
    /// </summary>
    public Customer(Customer customer)
    {
        ID = customer.ID;
        FirstName = customer.FirstName;
        LastName = customer.LastName;
        TariffID = customer.TariffID;
        Description = customer.Description;
        PlaceName = customer.PlaceName;
        UnitNumber = customer.UnitNumber;
        PhoneNumber = customer.PhoneNumber;
        NationalCode = customer.NationalCode;
        Credit = customer.Credit;
        VehicleCount = customer.VehicleCount;
        AllowedVehiclesCount = customer.AllowedVehiclesCount;
        Vehicles = customer.Vehicles;
    }

    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private string _FirstName;

    [ObservableProperty]
    private string _LastName;

    [ObservableProperty]
    private long? _TariffID;

    [ObservableProperty]
    private string? _Description;

    [ObservableProperty]
    private string? _PlaceName;

    [ObservableProperty]
    private int? _UnitNumber;

    [ObservableProperty]
    private string? _PhoneNumber;

    [ObservableProperty]
    private string? _NationalCode;

    [ObservableProperty]
    private int _Credit;

    [ObservableProperty]
    private int? _VehicleCount;

    [ObservableProperty]
    private int? _AllowedVehiclesCount;

    [ObservableProperty]
    private List<CustomerVehicle>? _Vehicles;
}
