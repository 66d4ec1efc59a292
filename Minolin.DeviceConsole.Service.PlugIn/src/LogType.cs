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

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        First = 4,
        Last = 5,
        Authentication = 6,
        Card = 7,
        Check = 8,
        Custom = 9,
        Finger = 10,
        Snapshot = 11,
        SuccessFull = 12,
        Both = All,
        NewEvent = New,
        NewLog = New,
        Real = New,
        Reported = Old,
    }
}
