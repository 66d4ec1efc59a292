namespace Minolin.DeviceConsole.UI.PlugIn
{
    /// <summary>
    /// Byte-backed; Succeed is zero, so an unassigned Result reads as success.
    /// </summary>
    public enum Result : byte
    {
        Succeed = 0,
        InternalError = 1,
        NotSupported = 2,
        DeviceNotConnected = 3,
        InvalidDeviceKey = 4,
    }
}
