/*
 * Defines typed in-memory tables for shifts, shift items and their work items, shift assignments
 * to users and work groups, irregular day entries, daily time lines and plain date lists, and the
 * adapters that read and write them in a SQL database. Each table class passes its name and column
 * name/type pairs to TypedTable. Its matching row class reads and writes those same columns by
 * name through Get and Set. The adapters build SQL text and pass it, with alternating
 * parameter-name and value arguments, to the Fill, Scalar and Execute helpers of TableAdapterBase.
 * Reads hand a newly built typed table to Fill, and inserts use Scalar to return the new identity
 * from SCOPE_IDENTITY. Column aliases in the SELECT statements are what line database columns up
 * with the typed column names, so the two must change together.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Shift
{
    /// <summary>
    /// Container for the nested table and row types; it declares no members of its own, so nothing
    /// here adds these tables to a ShiftDataSet instance.
    /// </summary>
    public class ShiftDataSet : DataSet
    {
        /// <summary>
        /// After the table name the arguments run name, type, name, type; each name must match both
        /// the ShiftRow accessor and the alias in ShiftTableAdapter's Select, for example Length,
        /// which is filled from Shift.CycleRows.
        /// </summary>
        public class ShiftDataTable : TypedTable<ShiftRow>
        {
            public ShiftDataTable()
                : base("Shift", "ShiftID", typeof(int), "ShiftName", typeof(string), "Length", typeof(byte), "ShiftMode", typeof(byte), "OrganizationID", typeof(byte), "IsUsed", typeof(bool))
            {
            }
        }

        /// <summary>
        /// Length here is the shift's CycleRows value (aliased as Length), not the Length column
        /// that InsertShift writes; IsUsed is computed by the query and has no stored column.
        /// </summary>
        public class ShiftRow : TypedRow
        {
            public ShiftRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftID { get { return Get<int>("ShiftID"); } set { Set("ShiftID", value); } }
            public string ShiftName { get { return Get<string>("ShiftName"); } set { Set("ShiftName", value); } }
            public byte Length { get { return Get<byte>("Length"); } set { Set("Length", value); } }
            public byte ShiftMode { get { return Get<byte>("ShiftMode"); } set { Set("ShiftMode", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public bool IsUsed { get { return Get<bool>("IsUsed"); } set { Set("IsUsed", value); } }
        }

        /// <summary>
        /// Shift and work group ID pairs as read by GetShiftWorkGroups, which loads every link in
        /// the database without a filter.
        /// </summary>
        public class ShiftWorkGroupDataTable : TypedTable<ShiftWorkGroupRow>
        {
            public ShiftWorkGroupDataTable()
                : base("ShiftWorkGroup", "ShiftID", typeof(int), "WorkGroupID", typeof(int))
            {
            }
        }

        public class ShiftWorkGroupRow : TypedRow
        {
            public ShiftWorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftID { get { return Get<int>("ShiftID"); } set { Set("ShiftID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
        }

        /// <summary>
        /// ShiftItemID is the identity returned by InsertShiftItem and the key that
        /// WorkItemRow.ShiftItemID refers to.
        /// </summary>
        public class ShiftItemDataTable : TypedTable<ShiftItemRow>
        {
            public ShiftItemDataTable()
                : base("ShiftItem", "ShiftItemID", typeof(int), "StartTime", typeof(int), "Length", typeof(int))
            {
            }
        }

        public class ShiftItemRow : TypedRow
        {
            public ShiftItemRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftItemID { get { return Get<int>("ShiftItemID"); } set { Set("ShiftItemID", value); } }
            public int StartTime { get { return Get<int>("StartTime"); } set { Set("StartTime", value); } }
            public int Length { get { return Get<int>("Length"); } set { Set("Length", value); } }
        }

        /// <summary>
        /// The work item table carries ShiftItemID but no ID of its own, so a work item is
        /// identified only through its shift item and its StartTime.
        /// </summary>
        public class WorkItemDataTable : TypedTable<WorkItemRow>
        {
            public WorkItemDataTable()
                : base("WorkItem", "ShiftItemID", typeof(int), "StartTime", typeof(int), "Length", typeof(int), "WorkTypeID", typeof(byte))
            {
            }
        }

        public class WorkItemRow : TypedRow
        {
            public WorkItemRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftItemID { get { return Get<int>("ShiftItemID"); } set { Set("ShiftItemID", value); } }
            public int StartTime { get { return Get<int>("StartTime"); } set { Set("StartTime", value); } }
            public int Length { get { return Get<int>("Length"); } set { Set("Length", value); } }
            public byte WorkTypeID { get { return Get<byte>("WorkTypeID"); } set { Set("WorkTypeID", value); } }
        }

        /// <summary>A user's or a work group's shift assignment (ID is UserShiftID or WorkGroupShiftID).</summary>
        public class AssignedShiftDataTable : TypedTable<AssignedShiftRow>
        {
            /// <summary>
            /// Both GetUserShifts and GetWorkGroupShifts fill this one layout: OwnerID is the
            /// UserID or WorkGroupID alias, and ShiftName and OrganizationID come from the joined
            /// Shift row.
            /// </summary>
            public AssignedShiftDataTable()
                : base("AssignedShift", "ID", typeof(int), "OwnerID", typeof(int), "ShiftID", typeof(int), "ShiftName", typeof(string), "OrganizationID", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "Offset", typeof(int), "IsTemporary", typeof(bool))
            {
            }
        }

        public class AssignedShiftRow : TypedRow
        {
            public AssignedShiftRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public int OwnerID { get { return Get<int>("OwnerID"); } set { Set("OwnerID", value); } }
            public int ShiftID { get { return Get<int>("ShiftID"); } set { Set("ShiftID", value); } }
            public string ShiftName { get { return Get<string>("ShiftName"); } set { Set("ShiftName", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public int Offset { get { return Get<int>("Offset"); } set { Set("Offset", value); } }
            public bool IsTemporary { get { return Get<bool>("IsTemporary"); } set { Set("IsTemporary", value); } }
            /// <summary>
            /// EndDate can be null for an open-ended assignment, which the nullable endDate on the
            /// insert and update methods allows; test this before relying on the EndDate getter.
            /// </summary>
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        public class IrregularDataTable : TypedTable<IrregularRow>
        {
            /// <summary>
            /// Rows come from either IrregularEmployee or IrregularGroup. ID holds the owner's
            /// UserID or WorkGroupID, not a row key, so all rows from one GetIrregulars call share
            /// the same ID.
            /// </summary>
            public IrregularDataTable()
                : base("Irregular", "ID", typeof(int), "Date", typeof(DateTime), "LawID", typeof(int), "Status", typeof(bool))
            {
            }
        }

        public class IrregularRow : TypedRow
        {
            public IrregularRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            /// <summary>
            /// Status has a null check because SaveIrregular accepts a null status; Date and LawID
            /// have no such check here.
            /// </summary>
            public bool IsStatusNull() { return IsNull("Status"); }
        }

        public class TimeLineDataTable : TypedTable<TimeLineRow>
        {
            /// <summary>
            /// The column names keep the spelling Middel used by the database and by
            /// TimeLineTableAdapter's Select, and renaming either side breaks the mapping. IsGroup
            /// is not loaded, so a row alone does not tell whether GroupOrUserID is a group or a
            /// user; only the query that filled it does.
            /// </summary>
            public TimeLineDataTable()
                : base("TimeLine", "TimeLineID", typeof(int), "GroupOrUserID", typeof(int), "Date", typeof(DateTime), "DutyStart", typeof(short), "DutyEnd", typeof(short),
                       "MiddelStart", typeof(short), "MiddelEnd", typeof(short), "MiddelType", typeof(bool), "FirstOverDuration", typeof(short), "LastOverDuration", typeof(short))
            {
            }
        }

        public class TimeLineRow : TypedRow
        {
            public TimeLineRow(DataRowBuilder builder) : base(builder) { }
            public int TimeLineID { get { return Get<int>("TimeLineID"); } set { Set("TimeLineID", value); } }
            public int GroupOrUserID { get { return Get<int>("GroupOrUserID"); } set { Set("GroupOrUserID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public short DutyStart { get { return Get<short>("DutyStart"); } set { Set("DutyStart", value); } }
            public short DutyEnd { get { return Get<short>("DutyEnd"); } set { Set("DutyEnd", value); } }
            /// <summary>
            /// The middle and overtime columns may be null. These getters turn a null column into a
            /// null value and have no setters, unlike DutyStart and DutyEnd, which have setters and
            /// no null handling.
            /// </summary>
            public short? MiddelStart { get { return IsNull("MiddelStart") ? (short?)null : Get<short>("MiddelStart"); } }
            public short? MiddelEnd { get { return IsNull("MiddelEnd") ? (short?)null : Get<short>("MiddelEnd"); } }
            public bool? MiddelType { get { return IsNull("MiddelType") ? (bool?)null : Get<bool>("MiddelType"); } }
            public short? FirstOverDuration { get { return IsNull("FirstOverDuration") ? (short?)null : Get<short>("FirstOverDuration"); } }
            public short? LastOverDuration { get { return IsNull("LastOverDuration") ? (short?)null : Get<short>("LastOverDuration"); } }
        }

        public class DateDataTable : TypedTable<DateRow>
        {
            /// <summary>
            /// A single-column table used for holiday lists; both the table and its only column are
            /// named Date.
            /// </summary>
            public DateDataTable()
                : base("Date", "Date", typeof(DateTime))
            {
            }
        }

        public class DateRow : TypedRow
        {
            public DateRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
        }
    }
}

namespace Minolin.Time.Shift.ShiftDataSetTableAdapters
{
    /// <summary>
    /// Every read goes through the shared Select, so each ShiftRow carries the computed IsUsed
    /// flag.
    /// </summary>
    public class ShiftTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// IsUsed is 1 when at least one UserShift or WorkGroupShift row refers to the shift, else
        /// 0. The CAST to bit makes it map to the bool column. Links in ShiftWorkGroup do not count
        /// toward IsUsed.
        /// </summary>
        private const string Select = "SELECT s.ShiftID, s.Name AS ShiftName, s.CycleRows AS Length, s.ShiftMode, s.OrganizationID, CAST(CASE WHEN EXISTS (SELECT 1 FROM UserShift WHERE ShiftID = s.ShiftID) OR EXISTS (SELECT 1 FROM WorkGroupShift WHERE ShiftID = s.ShiftID) THEN 1 ELSE 0 END AS bit) AS IsUsed FROM Shift s";

        /// <summary>All shifts, or those of one organization.</summary>
        public ShiftDataSet.ShiftDataTable GetShifts(byte? organizationID)
        {
            // A null organizationID makes the first OR branch true for every row, so all shifts
            // come back. A value such as 3 returns only the shifts of organization 3. Rows are
            // ordered by name either way.
            return Fill(new ShiftDataSet.ShiftDataTable(), Select + " WHERE @OrganizationID IS NULL OR s.OrganizationID = @OrganizationID ORDER BY s.Name", "@OrganizationID", organizationID);
        }

        public ShiftDataSet.ShiftDataTable GetShift(int shiftID)
        {
            // The result holds one row, or none when no shift has that ID.
            return Fill(new ShiftDataSet.ShiftDataTable(), Select + " WHERE s.ShiftID = @ShiftID", "@ShiftID", shiftID);
        }

        public int InsertShift(string name, int startTime, int length, byte organizationID, byte shiftMode, byte rows)
        {
            // startTime and length go to their own columns and rows goes to CycleRows. The Select
            // reads back only CycleRows (as Length), so the StartTime and Length written here are
            // not visible through ShiftRow. Returns the new ShiftID.
            return Scalar<int>("INSERT INTO Shift (Name, StartTime, Length, OrganizationID, ShiftMode, CycleRows) VALUES (@Name, @StartTime, @Length, @OrganizationID, @ShiftMode, @CycleRows); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", name, "@StartTime", startTime, "@Length", length, "@OrganizationID", organizationID, "@ShiftMode", shiftMode, "@CycleRows", rows);
        }

        public int UpdateShift(int shiftID, string name, int startTime, int length, byte organizationID, byte shiftMode, byte rows)
        {
            // Overwrites every editable column of the one shift; its ID, items and work-group
            // links are left as they are.
            return Execute("UPDATE Shift SET Name = @Name, StartTime = @StartTime, Length = @Length, OrganizationID = @OrganizationID, ShiftMode = @ShiftMode, CycleRows = @CycleRows WHERE ShiftID = @ShiftID",
                "@Name", name, "@StartTime", startTime, "@Length", length, "@OrganizationID", organizationID, "@ShiftMode", shiftMode, "@CycleRows", rows, "@ShiftID", shiftID);
        }

        /// <summary>Removes the shift with its items, their work items and its work-group links.</summary>
        public int DeleteShift(int shiftID)
        {
            // The WorkItem delete must run first because it finds its rows through ShiftItem.
            // Deleting ShiftItem first would leave that subquery empty and the work items behind.
            // Items are removed before the Shift row itself.
            return Execute("DELETE FROM WorkItem WHERE ShiftItemID IN (SELECT ShiftItemID FROM ShiftItem WHERE ShiftID = @ShiftID); DELETE FROM ShiftItem WHERE ShiftID = @ShiftID; DELETE FROM Shift WHERE ShiftID = @ShiftID", "@ShiftID", shiftID);
        }

        public ShiftDataSet.ShiftWorkGroupDataTable GetShiftWorkGroups()
        {
            // There is no filter, so the table holds the pairs of every shift.
            return Fill(new ShiftDataSet.ShiftWorkGroupDataTable(), "SELECT ShiftID, WorkGroupID FROM ShiftWorkGroup");
        }

        public int DeleteShiftWorkGroups(int shiftID)
        {
            // Combined with InsertShiftWorkGroup this supports replacing a shift's whole link set:
            // delete first, then insert each pair.
            return Execute("DELETE FROM ShiftWorkGroup WHERE ShiftID = @ShiftID", "@ShiftID", shiftID);
        }

        public int InsertShiftWorkGroup(int shiftID, int workGroupID)
        {
            // Inserts one pair with no existence check, so calling it twice for the same pair
            // stores it twice unless the database refuses.
            return Execute("INSERT INTO ShiftWorkGroup (ShiftID, WorkGroupID) VALUES (@ShiftID, @WorkGroupID)", "@ShiftID", shiftID, "@WorkGroupID", workGroupID);
        }
    }

    /// <summary>The rows 085 reads of a shift: ShiftItem (minutes from the cycle start) and WorkItem (minutes from the item's start).</summary>
    public class ShiftItemTableAdapter : TableAdapterBase
    {
        public ShiftDataSet.ShiftItemDataTable GetShiftItems(int shiftID)
        {
            // Items come back earliest StartTime first.
            return Fill(new ShiftDataSet.ShiftItemDataTable(), "SELECT ShiftItemID, StartTime, Length FROM ShiftItem WHERE ShiftID = @ShiftID ORDER BY StartTime", "@ShiftID", shiftID);
        }

        public ShiftDataSet.WorkItemDataTable GetWorkItems(int shiftID)
        {
            // The join to ShiftItem only filters by shift, since WorkItem has no ShiftID. Ordering
            // uses the work item's own StartTime across the whole shift, so rows of different
            // shift items can interleave; ShiftItemID tells them apart.
            return Fill(new ShiftDataSet.WorkItemDataTable(), "SELECT w.ShiftItemID, w.StartTime, w.Length, w.WorkTypeID FROM WorkItem w JOIN ShiftItem i ON i.ShiftItemID = w.ShiftItemID WHERE i.ShiftID = @ShiftID ORDER BY w.StartTime", "@ShiftID", shiftID);
        }

        public int InsertShiftItem(int shiftID, int startTime, int length)
        {
            // Returns the new ShiftItemID, which InsertWorkItem needs, so a shift item must be
            // inserted before its work items.
            return Scalar<int>("INSERT INTO ShiftItem (ShiftID, StartTime, Length) VALUES (@ShiftID, @StartTime, @Length); SELECT CAST(SCOPE_IDENTITY() AS int)", "@ShiftID", shiftID, "@StartTime", startTime, "@Length", length);
        }

        public int InsertWorkItem(int shiftItemID, int startTime, int length, byte workTypeID)
        {
            return Execute("INSERT INTO WorkItem (ShiftItemID, StartTime, Length, WorkTypeID) VALUES (@ShiftItemID, @StartTime, @Length, @WorkTypeID)", "@ShiftItemID", shiftItemID, "@StartTime", startTime, "@Length", length, "@WorkTypeID", workTypeID);
        }

        public int DeleteShiftItems(int shiftID)
        {
            // Uses the same two-step order as DeleteShift but keeps the Shift row. This lets a
            // shift's items be cleared and inserted again while its ShiftID stays valid.
            return Execute("DELETE FROM WorkItem WHERE ShiftItemID IN (SELECT ShiftItemID FROM ShiftItem WHERE ShiftID = @ShiftID); DELETE FROM ShiftItem WHERE ShiftID = @ShiftID", "@ShiftID", shiftID);
        }

        /// <summary>A user's temporary shift item; its work items go to UserTempWorkItem.</summary>
        public int InsertUserTempShiftItem(int userID, DateTime startTime, int length)
        {
            // StartTime is a DateTime here rather than the int used by ShiftItem, and
            // DeleteUserTempShiftItems selects rows by it. The returned identity is the key
            // InsertUserTempWorkItem takes.
            return Scalar<int>("INSERT INTO UserTempShiftItem (UserID, StartTime, Length) VALUES (@UserID, @StartTime, @Length); SELECT CAST(SCOPE_IDENTITY() AS int)", "@UserID", userID, "@StartTime", startTime, "@Length", length);
        }

        public int InsertUserTempWorkItem(int userTempShiftItemID, int startTime, int length, byte workTypeID)
        {
            // The parameter named @ID fills UserTempShiftItemID, and StartTime stays an int here.
            return Execute("INSERT INTO UserTempWorkItem (UserTempShiftItemID, StartTime, Length, WorkTypeID) VALUES (@ID, @StartTime, @Length, @WorkTypeID)", "@ID", userTempShiftItemID, "@StartTime", startTime, "@Length", length, "@WorkTypeID", workTypeID);
        }

        public int DeleteUserTempShiftItems(int userID, DateTime start, DateTime end)
        {
            // The range is half-open, with start inclusive and end exclusive. With start at day 1
            // 00:00 and end at day 8 00:00, items starting on days 1 to 7 are removed and one
            // starting exactly at day 8 00:00 stays.
            return Execute("DELETE FROM UserTempShiftItem WHERE UserID = @UserID AND StartTime >= @Start AND StartTime < @End", "@UserID", userID, "@Start", start, "@End", end);
        }
    }

    /// <summary>UserShift and WorkGroupShift rows (the ones 085 reads as ProcessedUserShift/ProcessedWorkGroupShift).</summary>
    public class AssignedShiftTableAdapter : TableAdapterBase
    {
        public ShiftDataSet.AssignedShiftDataTable GetUserShifts(int userID)
        {
            // UserShift columns are aliased to the shared ID/OwnerID layout. The inner join to
            // Shift supplies name and organization, so an assignment with no matching Shift row is
            // not returned. Results are ordered oldest StartDate first.
            return Fill(new ShiftDataSet.AssignedShiftDataTable(), "SELECT a.UserShiftID AS ID, a.UserID AS OwnerID, a.ShiftID, s.Name AS ShiftName, s.OrganizationID, a.StartDate, a.EndDate, a.Offset, a.IsTemporary FROM UserShift a JOIN Shift s ON s.ShiftID = a.ShiftID WHERE a.UserID = @UserID ORDER BY a.StartDate", "@UserID", userID);
        }

        public ShiftDataSet.AssignedShiftDataTable GetWorkGroupShifts(int workGroupID)
        {
            // Mirrors GetUserShifts over WorkGroupShift, with the same aliases so both fill
            // AssignedShiftDataTable.
            return Fill(new ShiftDataSet.AssignedShiftDataTable(), "SELECT a.WorkGroupShiftID AS ID, a.WorkGroupID AS OwnerID, a.ShiftID, s.Name AS ShiftName, s.OrganizationID, a.StartDate, a.EndDate, a.Offset, a.IsTemporary FROM WorkGroupShift a JOIN Shift s ON s.ShiftID = a.ShiftID WHERE a.WorkGroupID = @WorkGroupID ORDER BY a.StartDate", "@WorkGroupID", workGroupID);
        }

        public int InsertUserShift(int userID, int shiftID, DateTime startDate, DateTime? endDate, int offset, bool isTemporary)
        {
            // The user is passed as @OwnerID so the parameter names match the work-group variant;
            // returns the new UserShiftID.
            return Scalar<int>("INSERT INTO UserShift (UserID, ShiftID, StartDate, EndDate, Offset, IsTemporary) VALUES (@OwnerID, @ShiftID, @StartDate, @EndDate, @Offset, @IsTemporary); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@OwnerID", userID, "@ShiftID", shiftID, "@StartDate", startDate, "@EndDate", endDate, "@Offset", offset, "@IsTemporary", isTemporary);
        }

        public int InsertWorkGroupShift(int workGroupID, int shiftID, DateTime startDate, DateTime? endDate, int offset, bool isTemporary)
        {
            return Scalar<int>("INSERT INTO WorkGroupShift (WorkGroupID, ShiftID, StartDate, EndDate, Offset, IsTemporary) VALUES (@OwnerID, @ShiftID, @StartDate, @EndDate, @Offset, @IsTemporary); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@OwnerID", workGroupID, "@ShiftID", shiftID, "@StartDate", startDate, "@EndDate", endDate, "@Offset", offset, "@IsTemporary", isTemporary);
        }

        public int UpdateUserShift(int userShiftID, int userID, int shiftID, DateTime startDate, DateTime? endDate, int offset, bool isTemporary)
        {
            // The WHERE tests UserID as well as UserShiftID, so an ID belonging to another user
            // updates nothing. The owner itself cannot be changed here.
            return Execute("UPDATE UserShift SET ShiftID = @ShiftID, StartDate = @StartDate, EndDate = @EndDate, Offset = @Offset, IsTemporary = @IsTemporary WHERE UserShiftID = @ID AND UserID = @OwnerID",
                "@ShiftID", shiftID, "@StartDate", startDate, "@EndDate", endDate, "@Offset", offset, "@IsTemporary", isTemporary, "@ID", userShiftID, "@OwnerID", userID);
        }

        public int UpdateWorkGroupShift(int workGroupShiftID, int workGroupID, int shiftID, DateTime startDate, DateTime? endDate, int offset, bool isTemporary)
        {
            // Applies the same owner check as UpdateUserShift, here against WorkGroupID.
            return Execute("UPDATE WorkGroupShift SET ShiftID = @ShiftID, StartDate = @StartDate, EndDate = @EndDate, Offset = @Offset, IsTemporary = @IsTemporary WHERE WorkGroupShiftID = @ID AND WorkGroupID = @OwnerID",
                "@ShiftID", shiftID, "@StartDate", startDate, "@EndDate", endDate, "@Offset", offset, "@IsTemporary", isTemporary, "@ID", workGroupShiftID, "@OwnerID", workGroupID);
        }

        public int DeleteUserShift(int userShiftID, int userID)
        {
            // Deletes only when the assignment belongs to the given user; a mismatched pair
            // deletes nothing.
            return Execute("DELETE FROM UserShift WHERE UserShiftID = @ID AND UserID = @OwnerID", "@ID", userShiftID, "@OwnerID", userID);
        }

        public int DeleteWorkGroupShift(int workGroupShiftID, int workGroupID)
        {
            // Applies the same owner check as DeleteUserShift, here against WorkGroupID.
            return Execute("DELETE FROM WorkGroupShift WHERE WorkGroupShiftID = @ID AND WorkGroupID = @OwnerID", "@ID", workGroupShiftID, "@OwnerID", workGroupID);
        }

        /// <summary>Moves a neighbouring assignment (of a work group when isGroup) in its owner's chain.</summary>
        public int UpdateDates(bool isGroup, int id, DateTime startDate, DateTime? endDate)
        {
            // Unlike the other updates this filters on the assignment ID alone, with no owner
            // check, and changes only the two dates; isGroup picks both the table and its key
            // column.
            return Execute(isGroup ? "UPDATE WorkGroupShift SET StartDate = @StartDate, EndDate = @EndDate WHERE WorkGroupShiftID = @ID"
                                   : "UPDATE UserShift SET StartDate = @StartDate, EndDate = @EndDate WHERE UserShiftID = @ID", "@StartDate", startDate, "@EndDate", endDate, "@ID", id);
        }

        /// <summary>The first day a user belongs to a work group (null when never).</summary>
        public DateTime? GetUserFirstWorkGroupDate(int userID)
        {
            // MIN over no matching rows yields SQL NULL, which covers the never-a-member case.
            return Scalar<DateTime?>("SELECT MIN(StartDate) FROM UserWorkGroup WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>How many shift types the user's work groups have between the dates.</summary>
        public int GetUserShiftTypeCount(int userID, DateTime start, DateTime end)
        {
            // A membership counts when it overlaps the range: it starts on or before end, and it
            // either has no end or ends after start. One that ends exactly on start fails EndDate
            // > @Start and is left out. DISTINCT counts a shift type once even when several groups
            // share it.
            return Scalar<int>("SELECT COUNT(DISTINCT w.ShiftTypeID) FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = @UserID AND uw.StartDate <= @End AND (uw.EndDate IS NULL OR uw.EndDate > @Start)",
                "@UserID", userID, "@Start", start, "@End", end);
        }

        /// <summary>The holidays of the calendars of the user's work groups between the dates.</summary>
        public ShiftDataSet.DateDataTable GetUserHolidays(int userID, DateTime start, DateTime end)
        {
            // A day is kept only when it lies in the requested range (both ends inclusive), inside
            // the user's membership, and inside the group's link to that calendar; both end dates
            // are exclusive. For example, a membership ending on day 10 yields holidays through
            // day 9. DISTINCT drops a day repeated by several groups or calendars.
            return Fill(new ShiftDataSet.DateDataTable(), "SELECT DISTINCT cd.[Date] FROM UserWorkGroup uw JOIN WorkGroupCalendar wc ON wc.WorkGroupID = uw.WorkGroupID JOIN CalendarDay cd ON cd.CalendarID = wc.CalendarID"
                + " WHERE uw.UserID = @UserID AND cd.[Date] >= @Start AND cd.[Date] <= @End AND cd.[Date] >= uw.StartDate AND (uw.EndDate IS NULL OR cd.[Date] < uw.EndDate) AND cd.[Date] >= wc.StartDate AND (wc.EndDate IS NULL OR cd.[Date] < wc.EndDate)",
                "@UserID", userID, "@Start", start, "@End", end);
        }

        /// <summary>The holidays of the work group's calendars between the dates.</summary>
        public ShiftDataSet.DateDataTable GetWorkGroupHolidays(int workGroupID, DateTime start, DateTime end)
        {
            // Applies the same rules as GetUserHolidays without the membership window, since the
            // work group is given directly.
            return Fill(new ShiftDataSet.DateDataTable(), "SELECT DISTINCT cd.[Date] FROM WorkGroupCalendar wc JOIN CalendarDay cd ON cd.CalendarID = wc.CalendarID"
                + " WHERE wc.WorkGroupID = @WorkGroupID AND cd.[Date] >= @Start AND cd.[Date] <= @End AND cd.[Date] >= wc.StartDate AND (wc.EndDate IS NULL OR cd.[Date] < wc.EndDate)",
                "@WorkGroupID", workGroupID, "@Start", start, "@End", end);
        }
    }

    /// <summary>
    /// Irregular rosters: IrregularEmployee (read by 085's IrregularEmployeeTableAdapter) and
    /// IrregularGroup. The table is chosen by the caller, the values go as parameters.
    /// </summary>
    public class IrregularTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Table and Owner must agree on isGroup: IrregularGroup pairs with WorkGroupID and
        /// IrregularEmployee with UserID. Only these fixed names are spliced into the SQL text.
        /// </summary>
        private static string Table(bool isGroup) { return isGroup ? "IrregularGroup" : "IrregularEmployee"; }

        private static string Owner(bool isGroup) { return isGroup ? "WorkGroupID" : "UserID"; }

        public ShiftDataSet.IrregularDataTable GetIrregulars(bool isGroup, int id, DateTime start, DateTime end)
        {
            // The owner column is aliased to ID to fit IrregularDataTable. The range includes both
            // start and end, and rows come in date order.
            return Fill(new ShiftDataSet.IrregularDataTable(), "SELECT " + Owner(isGroup) + " AS ID, [Date], LawID, Status FROM " + Table(isGroup) + " WHERE " + Owner(isGroup) + " = @ID AND [Date] >= @Start AND [Date] <= @End ORDER BY [Date]",
                "@ID", id, "@Start", start, "@End", end);
        }

        /// <summary>Writes one day, replacing the day's earlier turn.</summary>
        public int SaveIrregular(bool isGroup, int id, DateTime date, int lawID, bool? status)
        {
            // Runs the delete and then the insert in one batch, so this call leaves one row for
            // that owner and date.
            return Execute("DELETE FROM " + Table(isGroup) + " WHERE " + Owner(isGroup) + " = @ID AND [Date] = @Date; INSERT INTO " + Table(isGroup) + " (" + Owner(isGroup) + ", [Date], LawID, Status) VALUES (@ID, @Date, @LawID, @Status)",
                "@ID", id, "@Date", date, "@LawID", lawID, "@Status", status);
        }

        public int DeleteIrregulars(bool isGroup, int id, DateTime start, DateTime end)
        {
            // Inclusive on both ends like GetIrregulars, so the same arguments clear exactly the
            // rows that call returns.
            return Execute("DELETE FROM " + Table(isGroup) + " WHERE " + Owner(isGroup) + " = @ID AND [Date] >= @Start AND [Date] <= @End", "@ID", id, "@Start", start, "@End", end);
        }
    }

    /// <summary>
    /// Group and employee days share the one TimeLine table and are told apart by the IsGroup
    /// column that every method passes.
    /// </summary>
    public class TimeLineTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// IsGroup is filtered on but not selected, so each query built on this must add its own
        /// IsGroup condition.
        /// </summary>
        private const string Select = "SELECT t.TimeLineID, t.GroupOrUserID, t.[Date], t.DutyStart, t.DutyEnd, t.MiddelStart, t.MiddelEnd, t.MiddelType, t.FirstOverDuration, t.LastOverDuration FROM TimeLine t";

        /// <summary>A group's or an employee's days (all owners when id is null, open ends when a date is null).</summary>
        public ShiftDataSet.TimeLineDataTable GetTimeLines(bool isGroup, int? id, DateTime? start, DateTime? end)
        {
            // Each null argument switches its condition off. For example, isGroup false, id null,
            // a start and no end return every employee's days from start onward, ordered by date.
            return Fill(new ShiftDataSet.TimeLineDataTable(), Select + " WHERE t.IsGroup = @IsGroup AND (@ID IS NULL OR t.GroupOrUserID = @ID) AND (@Start IS NULL OR t.[Date] >= @Start) AND (@End IS NULL OR t.[Date] <= @End) ORDER BY t.[Date]",
                "@IsGroup", isGroup, "@ID", id, "@Start", start, "@End", end);
        }

        /// <summary>The days of the employees who belong to the work group on those days.</summary>
        public ShiftDataSet.TimeLineDataTable GetEmployeeTimeLinesByGroupID(int workGroupID, DateTime start, DateTime end)
        {
            // The join keeps a day only when the employee was in the group that day: membership
            // starts on or before it and ends after it or is open. An employee who joined
            // mid-range contributes only days from the join date.
            return Fill(new ShiftDataSet.TimeLineDataTable(), Select + " JOIN UserWorkGroup uw ON uw.UserID = t.GroupOrUserID AND uw.WorkGroupID = @WorkGroupID AND uw.StartDate <= t.[Date] AND (uw.EndDate IS NULL OR uw.EndDate > t.[Date])"
                + " WHERE t.IsGroup = 0 AND t.[Date] >= @Start AND t.[Date] <= @End ORDER BY t.[Date]", "@WorkGroupID", workGroupID, "@Start", start, "@End", end);
        }

        public int InsertTimeLine(bool isGroup, Minolin.Time.Shift.TimeLine t)
        {
            // t.Date.Date drops the time of day, so a value at 14:30 is stored as that day at
            // 00:00. Returns the new TimeLineID.
            return Scalar<int>("INSERT INTO TimeLine (IsGroup, GroupOrUserID, [Date], DutyStart, DutyEnd, MiddelStart, MiddelEnd, MiddelType, FirstOverDuration, LastOverDuration) VALUES (@IsGroup, @ID, @Date, @DutyStart, @DutyEnd, @MiddelStart, @MiddelEnd, @MiddelType, @FirstOverDuration, @LastOverDuration); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@IsGroup", isGroup, "@ID", t.GroupOrUserID, "@Date", t.Date.Date, "@DutyStart", t.DutyStart, "@DutyEnd", t.DutyEnd, "@MiddelStart", t.MiddelStart, "@MiddelEnd", t.MiddelEnd, "@MiddelType", t.MiddelType, "@FirstOverDuration", t.FirstOverDuration, "@LastOverDuration", t.LastOverDuration);
        }

        public int UpdateTimeLine(bool isGroup, Minolin.Time.Shift.TimeLine t)
        {
            // Matches on both TimeLineID and IsGroup, so a wrong isGroup updates nothing. IsGroup
            // itself never changes here, while owner and date may. The date is again cut to
            // midnight.
            return Execute("UPDATE TimeLine SET GroupOrUserID = @ID, [Date] = @Date, DutyStart = @DutyStart, DutyEnd = @DutyEnd, MiddelStart = @MiddelStart, MiddelEnd = @MiddelEnd, MiddelType = @MiddelType, FirstOverDuration = @FirstOverDuration, LastOverDuration = @LastOverDuration WHERE TimeLineID = @TimeLineID AND IsGroup = @IsGroup",
                "@ID", t.GroupOrUserID, "@Date", t.Date.Date, "@DutyStart", t.DutyStart, "@DutyEnd", t.DutyEnd, "@MiddelStart", t.MiddelStart, "@MiddelEnd", t.MiddelEnd, "@MiddelType", t.MiddelType, "@FirstOverDuration", t.FirstOverDuration, "@LastOverDuration", t.LastOverDuration, "@TimeLineID", t.ID, "@IsGroup", isGroup);
        }
    }
}
