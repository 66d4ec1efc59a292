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

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        Ok = Succeed,
        Success = Succeed,
        Successful = Succeed,
        Error = InternalError,
        NotOk = InternalError,
        Device = DeviceNotConnected,
        DeviceConnectionFailed = DeviceNotConnected,
        Error_DeviceNotAvailable = DeviceNotConnected,
    }
}
