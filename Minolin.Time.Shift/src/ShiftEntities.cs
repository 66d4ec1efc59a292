using System;
using System.Collections.Generic;

namespace Minolin.Time.Shift
{
    /// <summary>
    /// A shift as the lists show it. Length is the number of rows of its grid (days, or weeks for
    /// the weekly mode), ShiftMode 1 is periodical and 0 weekly, IsUsed tells whether a user or a
    /// work group is assigned to it, WorkGroupIDs are the groups it is offered to.
    /// </summary>
    public class ShiftInfo
    {
        public int ShiftID { get; set; }
        public string ShiftName { get; set; }
        public byte Length { get; set; }
        public byte ShiftMode { get; set; }
        public byte OrganizationID { get; set; }
        public bool IsUsed { get; set; }
        public List<int> WorkGroupIDs { get; set; }
    }

    /// <summary>
    /// A shift with its items (work periods from the start of the cycle's first day).
    /// </summary>
    public class Shift : ShiftInfo
    {
        public List<ShiftItem> ShiftItems { get; set; }
    }

    /// <summary>
    /// A work period of a shift: StartTime from the start of the cycle, work items from the
    /// item's own start.
    /// </summary>
    public class ShiftItem
    {
        public TimeSpan StartTime { get; set; }
        public TimeSpan Length { get; set; }
        public List<WorkItem> WorkItems { get; set; }
    }

    public class WorkItem
    {
        public TimeSpan StartTime { get; set; }
        public TimeSpan Length { get; set; }
        public byte WorkTypeID { get; set; }
    }

    /// <summary>
    /// A shift assigned to a user from StartDate to EndDate, entered the cycle at Offset days.
    /// </summary>
    public class UserShift
    {
        public int UserShiftID { get; set; }
        public int? ShiftID { get; set; }
        public string ShiftName { get; set; }
        public int OrganizationID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int Offset { get; set; }
        public bool IsTemporary { get; set; }
    }

    /// <summary>
    /// A shift assigned to a work group from StartDate to EndDate, entered the cycle at Offset days.
    /// </summary>
    public class WorkGroupShift
    {
        public int WorkGroupShiftID { get; set; }
        public int? WorkGroupID { get; set; }
        public int? ShiftID { get; set; }
        public string ShiftName { get; set; }
        public int OrganizationID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int Offset { get; set; }
        public bool IsTemporary { get; set; }
    }

    /// <summary>
    /// The dates of a permanent assignment (UserShiftID or WorkGroupShiftID) in its owner's chain.
    /// </summary>
    public class ShiftPeriod
    {
        public int ID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// An assignment the client checks before it writes it.
    /// </summary>
    public class AssignShift
    {
        public int? ShiftID { get; set; }
        public string ShiftName { get; set; }
        public int OrganizationID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int Offset { get; set; }
        public bool IsTemporary { get; set; }
    }

    /// <summary>
    /// One day of an irregular (turn) roster of a user or a group: the turn is a law (085 matches
    /// it against its four turn codes).
    /// </summary>
    public class Irregular
    {
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public int LawID { get; set; }
        public bool? Status { get; set; }
    }

    /// <summary>
    /// One day of a group's or an employee's duty timeline (minutes of the day).
    /// </summary>
    public class TimeLine
    {
        public int ID { get; set; }
        public int GroupOrUserID { get; set; }
        public DateTime Date { get; set; }
        public short DutyStart { get; set; }
        public short DutyEnd { get; set; }
        public short? MiddelStart { get; set; }
        public short? MiddelEnd { get; set; }
        public bool? MiddelType { get; set; }
        public short? FirstOverDuration { get; set; }
        public short? LastOverDuration { get; set; }
    }

    /// <summary>
    /// A user's temporary shift item in minutes from the start of the changed range.
    /// </summary>
    public class TempShiftItem
    {
        public int Start { get; set; }
        public int Length { get; set; }
        public List<TempWorkItem> WorkItems { get; set; }
    }

    /// <summary>
    /// A work item of a temporary shift item, in minutes from the item's start.
    /// </summary>
    public class TempWorkItem
    {
        public int Start { get; set; }
        public int Length { get; set; }
        public byte WorkTypeID { get; set; }
    }
}
