/*
 * Two data holders for announcement lists: AnnouncementInfo, filled by GetAnnouncementInfoes with
 * an access flag, and CurrentAnnouncement, filled by GetCurrentAnnouncementInfoes with body text
 * and target name.
 */
namespace Minolin.Time.Organization
{
    using System;

    public class AnnouncementInfo
    {
        public int AnnouncementID { get; set; }

        public string AnnouncementTitle { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public byte AnnouncementType { get; set; }

        /// <summary>
        /// Copied from the HasAccess column of the role-specific query row.
        /// </summary>
        public bool HasAccess { get; set; }
    }

    public class CurrentAnnouncement
    {
        public int AnnouncementID { get; set; }

        public string AnnouncementTitle { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public byte AnnouncementType { get; set; }

        public string Content { get; set; }

        public string TargetName { get; set; }
    }
}
