namespace Minolin.DeviceConsole.PlugIn.ZK
{
    /// <summary>
    /// The category IDs of the ZK template kinds, the numbers the ZK categories of the other plug-ins use.
    /// </summary>
    public static class DeviceType
    {
        public const int BiometricFace = 5;
        public const int BiometricFinger = 8;
    }
}
