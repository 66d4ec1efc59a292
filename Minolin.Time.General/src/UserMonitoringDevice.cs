/*
 * Plain record linking a device ID to a user ID and an IP address string.
 */
namespace Minolin.Time.General
{
    public class UserMonitoringDevice
    {
        public int DeviceID { get; set; }
        public int UserID { get; set; }
        public string IPAddress { get; set; }
    }
}
