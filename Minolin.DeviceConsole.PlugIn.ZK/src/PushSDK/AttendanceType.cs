/*
 * Punch kinds; AttendanceData.Type parses these by name or numeric value.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public enum AttendanceType
    {
        ClockIn, ClockOut, BreakOut, BreakIn, OTin, OTout, MealStart, MealEnd
    }
}
