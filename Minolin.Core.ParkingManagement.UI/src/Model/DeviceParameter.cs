/*
 * One parameter value of a device, keyed by its plug-in parameter; each field becomes a notifying
 * property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class DeviceParameter : ObservableObject
{
    public DeviceParameter() { }

    /// <summary>
    /// A parameter of a device, starting from its plug-in parameter's default value.
    /// </summary>
    public DeviceParameter(long? deviceID, PlugInParameter parameter)
    {
        // deviceID may be null; the rest is copied from the plug-in parameter, so later edits to
        // ParameterValue leave that parameter's DefaultValue unchanged.
        DeviceID = deviceID;
        ParameterID = parameter.ID;
        Key = parameter.Key;
        Description = parameter.Description;
        ParameterValue = parameter.DefaultValue;
    }

    [ObservableProperty]
    private long? _DeviceID;

    [ObservableProperty]
    private long _ParameterID;

    [ObservableProperty]
    private string? _Key;

    [ObservableProperty]
    private string? _Description;

    [ObservableProperty]
    private string? _ParameterValue;
}
