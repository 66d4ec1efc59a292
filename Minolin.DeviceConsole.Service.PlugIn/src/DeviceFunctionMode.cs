/*
 * Fixed int values for the modes a device can work in.
 */
namespace Minolin.DeviceConsole.Service.PlugIn
{
    public enum DeviceFunctionMode : int
    {
        AccessControl = 0,
        Meal = 1,
        TimeAttendance = 2
    }
}
