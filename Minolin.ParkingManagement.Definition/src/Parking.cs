namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// A car park; Type 0 and 2 admit visitors without a customer record. Doors and Floors are filled
/// by the service after the row is read.
/// </summary>
public record Parking(long ID, string Name, byte Type, int Capacity, int FreeCapacity, List<ParkingDoor>? Doors, List<ParkingFloor>? Floors);

/// <summary>
/// An entry (Type 0) or exit (Type 1) gate of a car park.
/// </summary>
public record ParkingDoor(long ID, long ParkingID, string Name, byte Type);

public record ParkingFloor(long ID, long ParkingID, string Name, List<ParkingPlace>? Places);

public record ParkingPlace(long ID, long FloorID, string Name);
