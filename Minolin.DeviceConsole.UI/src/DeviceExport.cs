/*
 * Holds one Device together with its DeviceStatus and DeviceInfo; only Device is set by the
 * constructor.
 */
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    public class DeviceExport
    {
        public DeviceExport(Device device)
        {
            Device = device;
        }
        public Device Device { get; set; }
        public DeviceStatus Connection { get; set; }
        public DeviceInfo Information { get; set; }
    }
}
