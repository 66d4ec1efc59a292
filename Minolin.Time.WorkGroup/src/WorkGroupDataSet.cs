/*
 * Defines typed ADO.NET tables and rows for calendars, calendar days, work groups, work group
 * profiles and their law values, calendar assignments, user counts and temporary memberships,
 * together with the table adapters that read and write them through parameterized SQL. Each
 * adapter method builds a SQL string and hands it, with alternating parameter names and values, to
 * the inherited Fill, Scalar or Execute, returning a new typed table, a single value or an
 * affected-row count. Many queries work out what is in force on a date by taking the latest row
 * whose StartDate is on or before it. The role 2, 3 and 4 list queries share the WHERE fragments
 * in RoleFilter, which need the WorkGroup table aliased as w and an @ActorID value supplied.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.WorkGroup
{
    /// <summary>
    /// Holds the nested table and row types for calendars and their days; the adapters below create
    /// these tables directly with new, not through an instance of this set.
    /// </summary>
    public class CalendarDataSet : DataSet
    {
        public class CalendarDataTable : TypedTable<CalendarRow>
        {
            /// <summary>
            /// The base constructor takes the table name followed by alternating column names and
            /// types; these names must stay identical to the SELECT columns and aliases and to the
            /// strings the row properties pass to Get and Set.
            /// </summary>
            public CalendarDataTable()
                : base("Calendar", "CalendarID", typeof(int), "CalendarName", typeof(string), "Year", typeof(int), "Weekends", typeof(byte), "OrganizationID", typeof(byte), "Count", typeof(int))
            {
            }
        }

        /// <summary>
        /// Each property reads and writes its column by name through the inherited Get and Set, so
        /// renaming a column means changing the table constructor, these strings and the adapter
        /// SQL together.
        /// </summary>
        public class CalendarRow : TypedRow
        {
            public CalendarRow(DataRowBuilder builder) : base(builder) { }
            public int CalendarID { get { return Get<int>("CalendarID"); } set { Set("CalendarID", value); } }
            public string CalendarName { get { return Get<string>("CalendarName"); } set { Set("CalendarName", value); } }
            public int Year { get { return Get<int>("Year"); } set { Set("Year", value); } }
            public byte Weekends { get { return Get<byte>("Weekends"); } set { Set("Weekends", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            /// <summary>
            /// In rows filled by CalendarTableAdapter this comes from a COUNT subquery, which
            /// yields 0 rather than null for a calendar that no work group uses.
            /// </summary>
            public int Count { get { return Get<int>("Count"); } set { Set("Count", value); } }
            public bool IsCountNull() { return IsNull("Count"); }
        }

        public class CalendarDayDataTable : TypedTable<CalendarDayRow>
        {
            /// <summary>
            /// Rows are read and deleted only by CalendarID; there is no per-day key column, so the
            /// adapter cannot address a single day.
            /// </summary>
            public CalendarDayDataTable()
                : base("CalendarDay", "CalendarID", typeof(int), "HolidayTypeID", typeof(byte), "Date", typeof(DateTime))
            {
            }
        }

        public class CalendarDayRow : TypedRow
        {
            public CalendarDayRow(DataRowBuilder builder) : base(builder) { }
            public int CalendarID { get { return Get<int>("CalendarID"); } set { Set("CalendarID", value); } }
            public byte HolidayTypeID { get { return Get<byte>("HolidayTypeID"); } set { Set("HolidayTypeID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
        }
    }

    /// <summary>
    /// Holds the typed tables for work groups and the dated data attached to them: profiles,
    /// profile law values, calendar assignments, user counts and temporary memberships.
    /// </summary>
    public class WorkGroupDataSet : DataSet
    {
        public class WorkGroupDataTable : TypedTable<WorkGroupRow>
        {
            public WorkGroupDataTable()
                : base("WorkGroup", "WorkGroupID", typeof(int), "WorkGroupName", typeof(string), "Description", typeof(string), "Status", typeof(bool), "OrganizationID", typeof(byte), "ShiftTypeID", typeof(byte), "CalendarID", typeof(int), "CalendarStartDate", typeof(DateTime), "ProfileStartDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupRow : TypedRow
        {
            public WorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            /// <summary>
            /// Written by InsertWorkGroup and UpdateWorkGroupStatus; UpdateWorkGroup leaves it
            /// untouched.
            /// </summary>
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public byte ShiftTypeID { get { return Get<byte>("ShiftTypeID"); } set { Set("ShiftTypeID", value); } }
            /// <summary>
            /// Null when no calendar assignment of the group starts on or before the query date,
            /// which IsCalendarIDNull reports; CalendarStartDate is null in the same case because
            /// both come from the same lookup.
            /// </summary>
            public int CalendarID { get { return Get<int>("CalendarID"); } set { Set("CalendarID", value); } }
            public DateTime CalendarStartDate { get { return Get<DateTime>("CalendarStartDate"); } set { Set("CalendarStartDate", value); } }
            public DateTime ProfileStartDate { get { return Get<DateTime>("ProfileStartDate"); } set { Set("ProfileStartDate", value); } }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public bool IsCalendarIDNull() { return IsNull("CalendarID"); }
            public bool IsCalendarStartDateNull() { return IsNull("CalendarStartDate"); }
        }

        public class WorkGroupUserCountDataTable : TypedTable<WorkGroupUserCountRow>
        {
            /// <summary>
            /// One row per work group with the number of memberships active on the query date; the
            /// COUNT subquery gives 0, not null, for a group with none.
            /// </summary>
            public WorkGroupUserCountDataTable()
                : base("WorkGroupUserCount", "WorkGroupID", typeof(int), "UserCount", typeof(int))
            {
            }
        }

        public class WorkGroupUserCountRow : TypedRow
        {
            public WorkGroupUserCountRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public int UserCount { get { return Get<int>("UserCount"); } set { Set("UserCount", value); } }
            public bool IsUserCountNull() { return IsNull("UserCount"); }
        }

        public class WorkGroupInfoDataTable : TypedTable<WorkGroupInfoRow>
        {
            /// <summary>
            /// A two-column id and name projection of WorkGroup, filled for one organization.
            /// </summary>
            public WorkGroupInfoDataTable()
                : base("WorkGroupInfo", "WorkGroupID", typeof(int), "WorkGroupName", typeof(string))
            {
            }
        }

        public class WorkGroupInfoRow : TypedRow
        {
            public WorkGroupInfoRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
        }

        public class WorkGroupProfileDataTable : TypedTable<WorkGroupProfileRow>
        {
            /// <summary>
            /// Each profile dates a set of law values for a group; the profile in force on a date
            /// is the one with the latest StartDate on or before it.
            /// </summary>
            public WorkGroupProfileDataTable()
                : base("WorkGroupProfile", "WorkGroupProfileID", typeof(int), "WorkGroupID", typeof(int), "StartDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupProfileRow : TypedRow
        {
            public WorkGroupProfileRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupProfileID { get { return Get<int>("WorkGroupProfileID"); } set { Set("WorkGroupProfileID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
        }

        public class WorkGroupProfileDetailDataTable : TypedTable<WorkGroupProfileDetailRow>
        {
            /// <summary>
            /// Detail rows carry no profile ID; the query copies the StartDate of the joined
            /// profile onto every row, so all rows of one fill share a single StartDate.
            /// </summary>
            public WorkGroupProfileDetailDataTable()
                : base("WorkGroupProfileDetail", "LawID", typeof(int), "Value", typeof(string), "StartDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupProfileDetailRow : TypedRow
        {
            public WorkGroupProfileDetailRow(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
        }

        public class WorkGroupCalendarDataTable : TypedTable<WorkGroupCalendarRow>
        {
            /// <summary>
            /// An assignment has a StartDate and an optional EndDate; the queries treat a null
            /// EndDate as open-ended.
            /// </summary>
            public WorkGroupCalendarDataTable()
                : base("WorkGroupCalendar", "WorkGroupCalendarID", typeof(int), "WorkGroupID", typeof(int), "CalendarID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupCalendarRow : TypedRow
        {
            public WorkGroupCalendarRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupCalendarID { get { return Get<int>("WorkGroupCalendarID"); } set { Set("WorkGroupCalendarID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public int CalendarID { get { return Get<int>("CalendarID"); } set { Set("CalendarID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        public class UserTemporaryWorkGroupDataTable : TypedTable<UserTemporaryWorkGroupRow>
        {
            /// <summary>
            /// EndDate is set at insert, while ExpireDate stays null until
            /// DeleteUserTemporaryWorkGroupExpireDate stamps it.
            /// </summary>
            public UserTemporaryWorkGroupDataTable()
                : base("UserTemporaryWorkGroup", "TemporaryGroupID", typeof(int), "UserID", typeof(int), "WorkGroupID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ExpireDate", typeof(DateTime))
            {
            }
        }

        public class UserTemporaryWorkGroupRow : TypedRow
        {
            public UserTemporaryWorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int TemporaryGroupID { get { return Get<int>("TemporaryGroupID"); } set { Set("TemporaryGroupID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }
    }
}

namespace Minolin.Time.WorkGroup.CalendarDataSetTableAdapters
{
    public class CalendarTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Count is the number of distinct work groups assigned to the calendar: one group assigned
        /// twice and another once gives 2. The text ends after FROM with no WHERE, so callers
        /// append their own filter beginning with WHERE.
        /// </summary>
        private const string Select = "SELECT c.CalendarID, c.CalendarName, c.[Year], c.Weekends, c.OrganizationID,"
            + " (SELECT COUNT(DISTINCT wc.WorkGroupID) FROM WorkGroupCalendar wc WHERE wc.CalendarID = c.CalendarID) AS [Count] FROM Calendar c";

        /// <summary>
        /// The organizations an operator of work groups (role 2) or offices (role 3) works in.
        /// </summary>
        private const string ActorOrganizations = "SELECT w.OrganizationID FROM OperatorWorkGroup o JOIN WorkGroup w ON w.WorkGroupID = o.WorkGroupID WHERE o.UserID = @ActorID"
            + " UNION SELECT f.OrganizationID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID";

        public CalendarDataSet.CalendarDataTable GetCalendars()
        {
            // Returns every calendar with no organization or actor filter.
            return Fill(new CalendarDataSet.CalendarDataTable(), Select);
        }

        public CalendarDataSet.CalendarDataTable GetAuthorizedCalendar(int actorID)
        {
            // Rows with OrganizationID 0 are returned for every actor, plus those in organizations
            // reached through the work groups or offices the actor operates; the one @ActorID
            // binding serves both halves of the UNION.
            return Fill(new CalendarDataSet.CalendarDataTable(), Select + " WHERE c.OrganizationID = 0 OR c.OrganizationID IN (" + ActorOrganizations + ")", "@ActorID", actorID);
        }

        public CalendarDataSet.CalendarDataTable GetAuthorizedCalendarByRoleID4(int actorID)
        {
            // Same shape as GetAuthorizedCalendar, but organizations come straight from the
            // actor's OperatorOrganization rows.
            return Fill(new CalendarDataSet.CalendarDataTable(), Select + " WHERE c.OrganizationID = 0 OR c.OrganizationID IN (SELECT OrganizationID FROM OperatorOrganization WHERE UserID = @ActorID)", "@ActorID", actorID);
        }

        public CalendarDataSet.CalendarDataTable GetCalendarByCalendarID(int calendarID)
        {
            // Yields one row for an existing ID and an empty table for an unknown one.
            return Fill(new CalendarDataSet.CalendarDataTable(), Select + " WHERE c.CalendarID = @CalendarID", "@CalendarID", calendarID);
        }

        public int? GetCalendarDuplicate(string calendarName, int? calendarID, byte organizationID, int year)
        {
            // Counts other calendars with the same name, organization and year. Pass null
            // calendarID when inserting so every match counts; pass the edited calendar's ID when
            // updating so it is excluded from the count. Example: a calendar with ID 7 renamed to
            // its own name with calendarID 7 gives 0, while the same name passed with null gives
            // 1.
            return Scalar<int?>("SELECT COUNT(*) FROM Calendar WHERE CalendarName = @Name AND OrganizationID = @OrganizationID AND [Year] = @Year AND (@ID IS NULL OR CalendarID <> @ID)",
                "@Name", calendarName, "@OrganizationID", organizationID, "@Year", year, "@ID", calendarID);
        }

        public int? GetCalendarYear(int calendarID)
        {
            // The nullable result type leaves room for an unknown calendarID, for which the query
            // returns no row.
            return Scalar<int?>("SELECT [Year] FROM Calendar WHERE CalendarID = @CalendarID", "@CalendarID", calendarID);
        }

        public object InsertCalendar(string calendarName, int year, byte weekends, byte organizationID)
        {
            // Both statements run in one command, so SCOPE_IDENTITY returns the ID generated by
            // this insert; the result comes back boxed as object.
            return Scalar<int>("INSERT INTO Calendar (CalendarName, [Year], Weekends, OrganizationID) VALUES (@Name, @Year, @Weekends, @OrganizationID); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", calendarName, "@Year", year, "@Weekends", weekends, "@OrganizationID", organizationID);
        }

        public int UpdateCalendar(string calendarName, int year, byte weekends, byte organizationID, int calendarID)
        {
            // Overwrites all four editable fields, so callers must pass the current values of any
            // they are not changing.
            return Execute("UPDATE Calendar SET CalendarName = @Name, [Year] = @Year, Weekends = @Weekends, OrganizationID = @OrganizationID WHERE CalendarID = @ID",
                "@Name", calendarName, "@Year", year, "@Weekends", weekends, "@OrganizationID", organizationID, "@ID", calendarID);
        }

        public int DeleteCalendar(int calendarID)
        {
            // Only the Calendar row is removed; CalendarDay and WorkGroupCalendar rows carrying
            // this ID are left to other calls such as CalendarDayTableAdapter.DeleteCalendarDay.
            return Execute("DELETE FROM Calendar WHERE CalendarID = @ID", "@ID", calendarID);
        }
    }

    public class CalendarDayTableAdapter : TableAdapterBase
    {
        public CalendarDataSet.CalendarDayDataTable GetCalendarDaysByCalendarID(int calendarID)
        {
            // No ORDER BY, so days come back in whatever order the database returns them.
            return Fill(new CalendarDataSet.CalendarDayDataTable(), "SELECT CalendarID, HolidayTypeID, [Date] FROM CalendarDay WHERE CalendarID = @ID", "@ID", calendarID);
        }

        public int InsertCalendarDay(int calendarID, byte holidayTypeID, DateTime date)
        {
            // Returns the affected-row count, not a generated key.
            return Execute("INSERT INTO CalendarDay (CalendarID, HolidayTypeID, [Date]) VALUES (@ID, @HolidayTypeID, @Date)", "@ID", calendarID, "@HolidayTypeID", holidayTypeID, "@Date", date);
        }

        public int DeleteCalendarDay(int calendarID)
        {
            // Removes every day of the calendar at once, not a single date.
            return Execute("DELETE FROM CalendarDay WHERE CalendarID = @ID", "@ID", calendarID);
        }
    }
}

namespace Minolin.Time.WorkGroup.WorkGroupDataSetTableAdapters
{
    /// <summary>
    /// The role filters of the work-group lists: groups an actor operates (role 2), groups in the
    /// organizations of the offices an actor operates (3), groups in the organizations an actor
    /// operates (4).
    /// </summary>
    internal static class RoleFilter
    {
        /// <summary>
        /// Each fragment starts with a space and WHERE, so it can only be appended to a query with
        /// no WHERE of its own, and any further condition must follow it with AND. The alias w has
        /// to refer to the WorkGroup table.
        /// </summary>
        public const string Role2 = " WHERE w.WorkGroupID IN (SELECT WorkGroupID FROM OperatorWorkGroup WHERE UserID = @ActorID)";
        public const string Role3 = " WHERE w.OrganizationID IN (SELECT f.OrganizationID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID)";
        public const string Role4 = " WHERE w.OrganizationID IN (SELECT OrganizationID FROM OperatorOrganization WHERE UserID = @ActorID)";
    }

    public class WorkGroupTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT w.WorkGroupID, w.WorkGroupName, w.Description, w.Status, w.OrganizationID, w.ShiftTypeID,"
            + " (SELECT TOP 1 wc.CalendarID FROM WorkGroupCalendar wc WHERE wc.WorkGroupID = w.WorkGroupID AND wc.StartDate <= @Date ORDER BY wc.StartDate DESC) AS CalendarID,"
            + " (SELECT TOP 1 wc.StartDate FROM WorkGroupCalendar wc WHERE wc.WorkGroupID = w.WorkGroupID AND wc.StartDate <= @Date ORDER BY wc.StartDate DESC) AS CalendarStartDate,"
            + " ISNULL((SELECT MAX(p.StartDate) FROM WorkGroupProfile p WHERE p.WorkGroupID = w.WorkGroupID AND p.StartDate <= @Date), (SELECT MIN(p.StartDate) FROM WorkGroupProfile p WHERE p.WorkGroupID = w.WorkGroupID)) AS ProfileStartDate"
            + " FROM WorkGroup w";

        /// <summary>
        /// Kept for the callers that set it; every query here fills a new table.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;

        public WorkGroupDataSet.WorkGroupDataTable GetWorkGroups(DateTime date)
        {
            // Returns every work group regardless of Status; @Date feeds the derived calendar and
            // profile columns.
            return Fill(new WorkGroupDataSet.WorkGroupDataTable(), Select, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupDataTable GetWorkGroupsByRoleID2(int actorID, DateTime date)
        {
            // Both parameters are needed: @ActorID for the role filter and @Date for the
            // subqueries in Select.
            return Fill(new WorkGroupDataSet.WorkGroupDataTable(), Select + RoleFilter.Role2, "@ActorID", actorID, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupDataTable GetWorkGroupsByRoleID3(int actorID, DateTime date)
        {
            return Fill(new WorkGroupDataSet.WorkGroupDataTable(), Select + RoleFilter.Role3, "@ActorID", actorID, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupDataTable GetWorkGroupsByRoleID4(int actorID, DateTime date)
        {
            return Fill(new WorkGroupDataSet.WorkGroupDataTable(), Select + RoleFilter.Role4, "@ActorID", actorID, "@Date", date);
        }

        public int? GetWorkGroupDuplicate(string workGroupName, byte organizationID, int? workGroupID)
        {
            // Same duplicate rule as calendars without the year: null workGroupID counts all
            // matches for an insert, while the group's own ID excludes it during an update.
            return Scalar<int?>("SELECT COUNT(*) FROM WorkGroup WHERE WorkGroupName = @Name AND OrganizationID = @OrganizationID AND (@ID IS NULL OR WorkGroupID <> @ID)",
                "@Name", workGroupName, "@OrganizationID", organizationID, "@ID", workGroupID);
        }

        public object InsertWorkGroup(string workGroupName, string description, bool status, byte organizationID, byte shiftTypeID)
        {
            // SCOPE_IDENTITY in the same batch returns the new WorkGroupID, boxed as object.
            return Scalar<int>("INSERT INTO WorkGroup (WorkGroupName, Description, Status, OrganizationID, ShiftTypeID) VALUES (@Name, @Description, @Status, @OrganizationID, @ShiftTypeID); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", workGroupName, "@Description", description, "@Status", status, "@OrganizationID", organizationID, "@ShiftTypeID", shiftTypeID);
        }

        public int UpdateWorkGroup(string workGroupName, string description, byte organizationID, byte shiftTypeID, int workGroupID)
        {
            // Status is not among the updated columns; UpdateWorkGroupStatus changes it.
            return Execute("UPDATE WorkGroup SET WorkGroupName = @Name, Description = @Description, OrganizationID = @OrganizationID, ShiftTypeID = @ShiftTypeID WHERE WorkGroupID = @ID",
                "@Name", workGroupName, "@Description", description, "@OrganizationID", organizationID, "@ShiftTypeID", shiftTypeID, "@ID", workGroupID);
        }

        public int UpdateWorkGroupStatus(bool status, int workGroupID)
        {
            return Execute("UPDATE WorkGroup SET Status = @Status WHERE WorkGroupID = @ID", "@Status", status, "@ID", workGroupID);
        }

        /// <summary>
        /// The members and operators the work group has.
        /// </summary>
        public int? GetWorkGroupUserRoleCount(int workGroupID)
        {
            // Counts rows without looking at dates, so ended memberships count as well, and a
            // person who is both a member and an operator is counted twice.
            return Scalar<int?>("SELECT (SELECT COUNT(*) FROM UserWorkGroup WHERE WorkGroupID = @ID) + (SELECT COUNT(*) FROM OperatorWorkGroup WHERE WorkGroupID = @ID)", "@ID", workGroupID);
        }

        public int DeleteWorkGroup(int workGroupID)
        {
            // Only the WorkGroup row is removed; profiles, calendar assignments and memberships
            // are not touched by this statement.
            return Execute("DELETE FROM WorkGroup WHERE WorkGroupID = @ID", "@ID", workGroupID);
        }

        public int DeleteAnnouncementTarget(int workGroupID)
        {
            // Deletes only the targets belonging to announcements of type 2 whose TargetID equals
            // the work group ID; targets of announcements of other types with the same TargetID
            // stay.
            return Execute("DELETE t FROM AnnouncementTarget t JOIN Announcement a ON a.AnnouncementID = t.AnnouncementID WHERE a.AnnouncementType = 2 AND t.TargetID = @ID", "@ID", workGroupID);
        }

        /// <summary>
        /// Removes the targeted announcements that no target is left for.
        /// </summary>
        public int DeleteUnusedAnnouncements()
        {
            // Applies to every announcement in the table, not just those of one work group, and
            // leaves type 5 announcements even without targets. Running it after
            // DeleteAnnouncementTarget removes the announcements that call left with no target.
            return Execute("DELETE a FROM Announcement a WHERE a.AnnouncementType <> 5 AND NOT EXISTS (SELECT 1 FROM AnnouncementTarget t WHERE t.AnnouncementID = a.AnnouncementID)");
        }
    }

    public class WorkGroupUserCountTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT w.WorkGroupID, (SELECT COUNT(*) FROM UserWorkGroup uw WHERE uw.WorkGroupID = w.WorkGroupID AND uw.StartDate <= @Date AND (uw.EndDate IS NULL OR uw.EndDate >= @Date)) AS UserCount FROM WorkGroup w";

        public WorkGroupDataSet.WorkGroupUserCountDataTable GetWorkGroupUserCount(DateTime date)
        {
            return Fill(new WorkGroupDataSet.WorkGroupUserCountDataTable(), Select, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupUserCountDataTable GetWorkGroupUserCountByRoleID2(int actorID, DateTime date)
        {
            // RoleFilter applies here because Select aliases WorkGroup as w and has no WHERE of
            // its own.
            return Fill(new WorkGroupDataSet.WorkGroupUserCountDataTable(), Select + RoleFilter.Role2, "@ActorID", actorID, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupUserCountDataTable GetWorkGroupUserCountByRoleID3(int actorID, DateTime date)
        {
            return Fill(new WorkGroupDataSet.WorkGroupUserCountDataTable(), Select + RoleFilter.Role3, "@ActorID", actorID, "@Date", date);
        }

        public WorkGroupDataSet.WorkGroupUserCountDataTable GetWorkGroupUserCountByRoleID4(int actorID, DateTime date)
        {
            return Fill(new WorkGroupDataSet.WorkGroupUserCountDataTable(), Select + RoleFilter.Role4, "@ActorID", actorID, "@Date", date);
        }
    }

    public class WorkGroupInfoTableAdapter : TableAdapterBase
    {
        public WorkGroupDataSet.WorkGroupInfoDataTable GetOrganizationWorkGroups(byte organizationID)
        {
            // Returns all groups of the organization regardless of Status, in no set order.
            return Fill(new WorkGroupDataSet.WorkGroupInfoDataTable(), "SELECT WorkGroupID, WorkGroupName FROM WorkGroup WHERE OrganizationID = @OrganizationID", "@OrganizationID", organizationID);
        }
    }

    public class WorkGroupProfileTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT WorkGroupProfileID, WorkGroupID, StartDate FROM WorkGroupProfile";

        public WorkGroupDataSet.WorkGroupProfileDataTable GetWorkGroupProfiles(int workGroupID)
        {
            // Every profile of the group in no set order, not just the one in force.
            return Fill(new WorkGroupDataSet.WorkGroupProfileDataTable(), Select + " WHERE WorkGroupID = @WorkGroupID", "@WorkGroupID", workGroupID);
        }

        public WorkGroupDataSet.WorkGroupProfileDataTable GetLastWorkGroupProfileByDate(int workGroupID, DateTime date)
        {
            // Returns at most one row, the profile in force on the date, and an empty table when
            // all profiles start later.
            return Fill(new WorkGroupDataSet.WorkGroupProfileDataTable(), "SELECT TOP 1 WorkGroupProfileID, WorkGroupID, StartDate FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Date ORDER BY StartDate DESC",
                "@WorkGroupID", workGroupID, "@Date", date);
        }

        public int? GetWorkGroupIDByProfileID(int workGroupProfileID)
        {
            // Finds the owning group of a profile; the nullable type leaves room for an unknown
            // profile ID.
            return Scalar<int?>("SELECT WorkGroupID FROM WorkGroupProfile WHERE WorkGroupProfileID = @ID", "@ID", workGroupProfileID);
        }

        public object InsertWorkGroupProfile(DateTime startDate, int workGroupID)
        {
            // Parameters come in the order start date, then group, matching the column list of the
            // INSERT.
            return Scalar<int>("INSERT INTO WorkGroupProfile (StartDate, WorkGroupID) VALUES (@StartDate, @WorkGroupID); SELECT CAST(SCOPE_IDENTITY() AS int)", "@StartDate", startDate, "@WorkGroupID", workGroupID);
        }

        public int UpdateWorkGroupProfileStartDate(DateTime startDate, int workGroupProfileID)
        {
            // Moving a start date can change which profile counts as in force for dates between
            // the old and new value, and the WorkGroup Select's ProfileStartDate follows it.
            return Execute("UPDATE WorkGroupProfile SET StartDate = @StartDate WHERE WorkGroupProfileID = @ID", "@StartDate", startDate, "@ID", workGroupProfileID);
        }

        public int DeleteWorkGroupProfile(int workGroupProfileID)
        {
            // Only the profile row is deleted; its WorkGroupProfileDetail rows are not removed by
            // this statement.
            return Execute("DELETE FROM WorkGroupProfile WHERE WorkGroupProfileID = @ID", "@ID", workGroupProfileID);
        }
    }

    public class WorkGroupProfileDetailTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The law values of the profile in force on the date.
        /// </summary>
        public WorkGroupDataSet.WorkGroupProfileDetailDataTable GetWorkGroupProfileDetailsByStartDate(int workGroupID, DateTime date)
        {
            // The subquery chooses the profile in force using the same latest-start rule as
            // GetLastWorkGroupProfileByDate; when none has started by the date it yields null, the
            // equality matches nothing, and the table comes back empty.
            return Fill(new WorkGroupDataSet.WorkGroupProfileDetailDataTable(), "SELECT d.LawID, d.Value, p.StartDate FROM WorkGroupProfileDetail d JOIN WorkGroupProfile p ON p.WorkGroupProfileID = d.WorkGroupProfileID"
                + " WHERE p.WorkGroupProfileID = (SELECT TOP 1 WorkGroupProfileID FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Date ORDER BY StartDate DESC)",
                "@WorkGroupID", workGroupID, "@Date", date);
        }

        public int InsertProfileDetail(int lawID, string value, int workGroupProfileID)
        {
            // Adds one law value to an existing profile and returns the affected-row count.
            return Execute("INSERT INTO WorkGroupProfileDetail (LawID, Value, WorkGroupProfileID) VALUES (@LawID, @Value, @ProfileID)", "@LawID", lawID, "@Value", value, "@ProfileID", workGroupProfileID);
        }

        public int UpdateWorkGroupProfileDetail(string value, int lawID, int workGroupProfileID)
        {
            // Rows are found by law and profile together; when that profile has no row for the
            // law, 0 rows are affected and nothing is inserted.
            return Execute("UPDATE WorkGroupProfileDetail SET Value = @Value WHERE LawID = @LawID AND WorkGroupProfileID = @ProfileID", "@Value", value, "@LawID", lawID, "@ProfileID", workGroupProfileID);
        }
    }

    public class WorkGroupCalendarTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT WorkGroupCalendarID, WorkGroupID, CalendarID, StartDate, EndDate FROM WorkGroupCalendar";

        public WorkGroupDataSet.WorkGroupCalendarDataTable GetWorkGroupCalendars(int workGroupID, DateTime date)
        {
            // Keeps assignments that are open-ended or end on or after the date, ordered by start.
            // Example: with date day 15, an assignment ending on day 14 is dropped and one ending
            // on day 15 is kept.
            return Fill(new WorkGroupDataSet.WorkGroupCalendarDataTable(), Select + " WHERE WorkGroupID = @WorkGroupID AND (EndDate IS NULL OR EndDate >= @Date) ORDER BY StartDate",
                "@WorkGroupID", workGroupID, "@Date", date);
        }

        /// <summary>
        /// The work group's calendars that overlap [fromDate, toDate).
        /// </summary>
        public WorkGroupDataSet.WorkGroupCalendarDataTable GetWorkGroupCalendarsInYear(int workGroupID, DateTime toDate, DateTime fromDate)
        {
            // Overlap test with toDate exclusive and fromDate inclusive; note that toDate comes
            // before fromDate in the signature. For a whole year, pass the first day of the
            // following year as toDate and the first day of the year as fromDate.
            return Fill(new WorkGroupDataSet.WorkGroupCalendarDataTable(), Select + " WHERE WorkGroupID = @WorkGroupID AND StartDate < @ToDate AND (EndDate IS NULL OR EndDate >= @FromDate)",
                "@WorkGroupID", workGroupID, "@ToDate", toDate, "@FromDate", fromDate);
        }

        public DateTime? GetMinimumWorkGroupCalendarStartDate(int workGroupID)
        {
            // MIN returns SQL NULL when the group has no assignments, which the nullable result
            // carries.
            return Scalar<DateTime?>("SELECT MIN(StartDate) FROM WorkGroupCalendar WHERE WorkGroupID = @WorkGroupID", "@WorkGroupID", workGroupID);
        }

        public int InsertWorkGroupCalendar(int calendarID, int workGroupID, DateTime? startDate, DateTime? endDate)
        {
            // Returns the affected-row count, not the new WorkGroupCalendarID; a null endDate
            // stores an open-ended assignment.
            return Execute("INSERT INTO WorkGroupCalendar (CalendarID, WorkGroupID, StartDate, EndDate) VALUES (@CalendarID, @WorkGroupID, @StartDate, @EndDate)",
                "@CalendarID", calendarID, "@WorkGroupID", workGroupID, "@StartDate", startDate, "@EndDate", endDate);
        }

        public int UpdateWorkGroupCalendar(int calendarID, DateTime startDate, DateTime? endDate, int workGroupCalendarID)
        {
            // Addresses one assignment by its ID and rewrites calendar, start and end together.
            return Execute("UPDATE WorkGroupCalendar SET CalendarID = @CalendarID, StartDate = @StartDate, EndDate = @EndDate WHERE WorkGroupCalendarID = @ID",
                "@CalendarID", calendarID, "@StartDate", startDate, "@EndDate", endDate, "@ID", workGroupCalendarID);
        }

        /// <summary>
        /// Ends the work group's calendar that started on startDate.
        /// </summary>
        public int UpdateWorkGroupCalendarEndDate(DateTime? endDate, int calendarID, int workGroupID, DateTime startDate)
        {
            // Finds the assignment by calendar, group and start date instead of its ID, so every
            // row matching all three is changed; passing a null endDate makes it open-ended again.
            return Execute("UPDATE WorkGroupCalendar SET EndDate = @EndDate WHERE CalendarID = @CalendarID AND WorkGroupID = @WorkGroupID AND StartDate = @StartDate",
                "@EndDate", endDate, "@CalendarID", calendarID, "@WorkGroupID", workGroupID, "@StartDate", startDate);
        }

        /// <summary>
        /// Moves the start of the calendar that began at oldStartDate back to startDate.
        /// </summary>
        public int UpdateWorkGroupCalendarStartDate(DateTime startDate, int workGroupID, DateTime oldStartDate)
        {
            // Matches any assignment of the group that starts at oldStartDate, whichever calendar
            // it holds.
            return Execute("UPDATE WorkGroupCalendar SET StartDate = @StartDate WHERE WorkGroupID = @WorkGroupID AND StartDate = @OldStartDate",
                "@StartDate", startDate, "@WorkGroupID", workGroupID, "@OldStartDate", oldStartDate);
        }

        /// <summary>
        /// Gives the calendar that ended at oldEndDate the new end.
        /// </summary>
        public int UpdateWorkGroupCalendarEndDateWithoutCalendar(DateTime? endDate, DateTime? oldEndDate, int workGroupID)
        {
            // Matches by group and end date alone, whichever calendar the assignment holds.
            return Execute("UPDATE WorkGroupCalendar SET EndDate = @EndDate WHERE WorkGroupID = @WorkGroupID AND EndDate = @OldEndDate",
                "@EndDate", endDate, "@WorkGroupID", workGroupID, "@OldEndDate", oldEndDate);
        }

        public int DeleteWorkGroupCalendar(int calendarID, int workGroupID, DateTime startDate)
        {
            // Uses the same calendar, group and start key as UpdateWorkGroupCalendarEndDate,
            // removing every row that matches.
            return Execute("DELETE FROM WorkGroupCalendar WHERE CalendarID = @CalendarID AND WorkGroupID = @WorkGroupID AND StartDate = @StartDate",
                "@CalendarID", calendarID, "@WorkGroupID", workGroupID, "@StartDate", startDate);
        }
    }

    public class UserTemporaryWorkGroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The join on WorkGroup as w lets RoleFilter limit temporary memberships by the groups the
        /// actor may see.
        /// </summary>
        private const string Select = "SELECT t.TemporaryGroupID, t.UserID, t.WorkGroupID, t.StartDate, t.EndDate, t.ExpireDate FROM UserTemporaryWorkGroup t JOIN WorkGroup w ON w.WorkGroupID = t.WorkGroupID";

        public WorkGroupDataSet.UserTemporaryWorkGroupDataTable GetUserWorkGroupTemporaryByRoleID2(int actorID, int userID)
        {
            // RoleFilter supplies the WHERE, so the user condition is appended with AND.
            return Fill(new WorkGroupDataSet.UserTemporaryWorkGroupDataTable(), Select + RoleFilter.Role2 + " AND t.UserID = @UserID", "@ActorID", actorID, "@UserID", userID);
        }

        public WorkGroupDataSet.UserTemporaryWorkGroupDataTable GetUserWorkGroupTemporaryByRoleID3(int actorID, int userID)
        {
            return Fill(new WorkGroupDataSet.UserTemporaryWorkGroupDataTable(), Select + RoleFilter.Role3 + " AND t.UserID = @UserID", "@ActorID", actorID, "@UserID", userID);
        }

        public WorkGroupDataSet.UserTemporaryWorkGroupDataTable GetUserWorkGroupTemporaryByRoleID4(int actorID, int userID)
        {
            return Fill(new WorkGroupDataSet.UserTemporaryWorkGroupDataTable(), Select + RoleFilter.Role4 + " AND t.UserID = @UserID", "@ActorID", actorID, "@UserID", userID);
        }

        public WorkGroupDataSet.UserTemporaryWorkGroupDataTable GetUserWorkGroupTemporaryByRoleID5(int userID)
        {
            // Role 5 uses no actor filter and returns all temporary memberships of the user.
            return Fill(new WorkGroupDataSet.UserTemporaryWorkGroupDataTable(), Select + " WHERE t.UserID = @UserID", "@UserID", userID);
        }

        public object InsertUserTemporaryWorkGroup(int userID, int workGroupID, DateTime startDate, DateTime endDate)
        {
            // ExpireDate is not set here and stays null; the new TemporaryGroupID is returned
            // boxed as object.
            return Scalar<int>("INSERT INTO UserTemporaryWorkGroup (UserID, WorkGroupID, StartDate, EndDate) VALUES (@UserID, @WorkGroupID, @StartDate, @EndDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@UserID", userID, "@WorkGroupID", workGroupID, "@StartDate", startDate, "@EndDate", endDate);
        }

        /// <summary>
        /// Ends the temporary membership today; the days it already covered stay.
        /// </summary>
        public int DeleteUserTemporaryWorkGroupExpireDate(int temporaryGroupID)
        {
            // Uses the database server's current date with the time part cut off by the cast, not
            // the client's clock, and leaves StartDate and EndDate as they were.
            return Execute("UPDATE UserTemporaryWorkGroup SET ExpireDate = CAST(GETDATE() AS date) WHERE TemporaryGroupID = @ID", "@ID", temporaryGroupID);
        }
    }
}
