namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Declared out of order; All is 1, New is 2 and Old is 3.
    /// </summary>
    public enum LogType
    {
        New = 2,
        Old = 3,
        All = 1,
    }
}
