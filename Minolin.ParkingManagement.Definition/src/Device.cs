namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// A device at a door; TypeID is the ID of its DeviceType, IsLocal marks a device the operator
/// station drives itself.
/// </summary>
public record Device(long ID, long DoorID, long TypeID, string Name, bool IsLocal, List<DeviceParameter>? Parameters);

/// <summary>
/// A device kind offered by a plug-in: PluginKey is the plug-in's key, TypeID its contract's type
/// (1 camera, 2 card reader, 3 POS, 4 printer, 5 relay, 6 display).
/// </summary>
public record DeviceType(long ID, string Name, string PluginKey, byte TypeID);

/// <summary>
/// A setting a plug-in declares for its devices, with its default value.
/// </summary>
public record PlugInParameter(long ID, long DeviceTypeID, string Key, string? Description, string? DefaultValue);
