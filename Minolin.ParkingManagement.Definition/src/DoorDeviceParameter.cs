/*
 * Immutable record holding a door parameter's key, default and current string values, and plugin
 * key.
 */
namespace Minolin.ParkingManagement.Definition;

public record DoorDeviceParameter(string Key, string DefaultValue, string ParameterValue, string PluginKey);
