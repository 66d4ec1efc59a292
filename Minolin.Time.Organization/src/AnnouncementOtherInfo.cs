/*
 * Body text and target IDs of one announcement, as returned by GetAnnouncementOtherInfo.
 */
namespace Minolin.Time.Organization
{
    using System.Collections.Generic;

    public class AnnouncementOtherInfo
    {
        public List<int> Targets { get; set; }

        public string Content { get; set; }
    }
}
