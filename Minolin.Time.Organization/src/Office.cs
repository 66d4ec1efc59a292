/*
 * Holds an office's ID, name and description plus the ZoneID that links it to a zone.
 */
namespace Minolin.Time.Organization
{
    public class Office
    {
        public int OfficeID { get; set; }

        public string OfficeName { get; set; }

        public int ZoneID { get; set; }

        public string Description { get; set; }
    }
}
