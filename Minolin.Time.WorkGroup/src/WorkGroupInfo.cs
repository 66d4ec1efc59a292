/*
 * Holds a work group's stored settings: its ID and name, description, status, organization, shift
 * type, and start dates for calendar and profile.
 */
using System;
namespace Minolin.Time.WorkGroup
{
    public class WorkGroupInfo
    {
        public int WorkGroupID { get; set; }
        public string WorkGroupName { get; set; }
        /// <summary>
        /// Nullable like CalendarID, so a group may have no calendar, while ProfileStartDate always
        /// holds a value.
        /// </summary>
        public DateTime? CalendarStartDate { get; set; }
        public DateTime ProfileStartDate { get; set; }
        public int? CalendarID { get; set; }
        public string Description { get; set; }
        public byte OrganizationID { get; set; }
        public bool Status { get; set; }
        public byte ShiftTypeID { get; set; }
    }
}
