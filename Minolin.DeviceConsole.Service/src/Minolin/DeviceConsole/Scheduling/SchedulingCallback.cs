namespace Minolin.DeviceConsole.Scheduling
{
    /// <summary>Raised when a group's time schedule is due.</summary>
    public delegate void SchedulingCallback(int groupID);
}
