/*
 * Announcement count for one status byte, with -1 marking a failed lookup.
 */
namespace Minolin.Time.Organization
{
    public class AnnouncemtnStatus
    {
        public byte Status { get; set; }

        public int AnnoucementCount { get; set; }
    }
}
