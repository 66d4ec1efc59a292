/*
 * Immutable value record tying one parameter's string value to a device ID and parameter ID.
 */
namespace Minolin.ParkingManagement.Definition;

public record DeviceParameter(long DeviceID, long ParameterID, string ParameterValue);
