namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// The values skip 4 and jump to 31, so callers must compare by member, not by range.
    /// </summary>
    public enum Result : int
    {
        Succeed = 0,
        InternalError = 1,
        NotSupported = 2,
        ConnectionError = 3,
        NotConnected=5,
        DeviceFull = 6,
        AlreadyExists = 31
    }
}
