/*
 * Names one local device, as listed by QueryDevices and passed into later calls.
 */
namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class LocalDeviceKey
    {
        public int DeviceID { get; set; }
        public string DeviceName { get; set; }
    }
}
