using System;

namespace Minolin.Time.WorkGroup
{
    /// <summary>
    /// A work group's profile period: from its start to the next profile's start (no end for the
    /// newest).
    /// </summary>
    public class WorkGroupProfile
    {
        public int WorkGroupProfileID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// A calendar assigned to a work group from StartDate to EndDate (open when null).
    /// </summary>
    public class WorkGroupCalendar
    {
        public int WorkGroupCalendarID { get; set; }
        public int WorkGroupID { get; set; }
        public int CalendarID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// A user's temporary membership of another work group.
    /// </summary>
    public class UserTemporaryWorkGroup
    {
        public int UserTemporaryWorkGroupID { get; set; }
        public int UserID { get; set; }
        public int WorkGroupID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
