/*
 * Holds a device name with optional organization and zone identifiers.
 */
namespace Minolin.Time.Device
{
    public class DeviceTraffic
    {
        public byte? OrganizationID { get; set; }
        public int? ZoneID { get; set; }
        public string DeviceName { get; set; }
    }
}
