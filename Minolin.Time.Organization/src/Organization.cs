/*
 * Holds an organization's settings: byte ID and name, an optional PositionID, work-year start day
 * and month, and ArchiveMonth.
 */
namespace Minolin.Time.Organization
{
    public class Organization
    {
        public byte OrganizationID { get; set; }

        public string OrganizationName { get; set; }

        public int? PositionID { get; set; }

        public byte WorkYearStartDay { get; set; }

        public byte WorkYearStartMonth { get; set; }

        public byte ArchiveMonth { get; set; }
    }
}
