/*
 * Announcement data with its target IDs and body text, as passed to add and edit.
 */
namespace Minolin.Time.Organization
{
    using System.Collections.Generic;

    public class Announcement : AnnouncementInfo
    {
        public List<int> Targets { get; set; }

        public string Content { get; set; }
    }
}
