namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Custom is 0; plug-ins list their device-specific custom types separately.
    /// </summary>
    public enum TrafficType : int
    {
        Custom = 0,
        General = 1,
        Enter = 2,
        Exit = 3,
        Mission = 4,
        Vacation = 5,
        ServiceDelay = 6,
        OrganizationDelay = 7
    }
}
