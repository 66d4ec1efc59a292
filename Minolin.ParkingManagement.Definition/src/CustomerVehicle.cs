/*
 * Positional record of one customer vehicle: plate, tag, card number and reserve flag.
 */
namespace Minolin.ParkingManagement.Definition;

public record CustomerVehicle(long ID, string VehiclePlate, string Tag, string CardNumber, bool NeedReserve);
