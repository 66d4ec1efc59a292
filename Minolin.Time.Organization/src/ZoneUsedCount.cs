/*
 * Pairs a ZoneID with separate device and employee usage counts.
 */
namespace Minolin.Time.Organization
{
    public class ZoneUsedCount
    {
        public int ZoneID { get; set; }
        public int DeviceUsedCount { get; set; }
        public int EmployeeUsedCount { get; set; }
    }
}
