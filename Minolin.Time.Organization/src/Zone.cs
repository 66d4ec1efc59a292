/*
 * Holds a zone's ID, name and description with a byte OrganizationID, and Office refers to it
 * through ZoneID.
 */
namespace Minolin.Time.Organization
{
    public class Zone
    {
        public int ZoneID { get; set; }

        public string ZoneName { get; set; }

        public byte OrganizationID { get; set; }

        public string Description { get; set; }
    }
}
