namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// One extra setting a device offers (IDevicePlugIn.ExtraSettings, keyed by name).
    /// </summary>
    public class ExtraSettingInfo
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public int? MinValue { get; set; }
        public int? MaxValue { get; set; }
        public SettingType Type { get; set; }
    }
}
