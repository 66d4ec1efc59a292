/*
 * Positional record of a customer's identity, optional tariff and contact fields, credit,
 * allowance and vehicles.
 */
namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// Generated record equality compares Vehicles by list reference, not by contents.
/// </summary>
public record Customer(long ID, string FirstName, string LastName, long? TariffID, string? Description, string? PlaceName, int? UnitNumber, string? PhoneNumber, string? NationalCode, int Credit, int AllowedVehiclesCount, List<CustomerVehicle> Vehicles);
