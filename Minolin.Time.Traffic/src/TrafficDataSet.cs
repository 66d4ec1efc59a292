/*
 * Holds the typed tables and rows that traffic queries fill, and the table adapters that run the
 * parameterized SQL behind them through the framework's Fill and Scalar. TrafficTableAdapter
 * serves TrafficClass: the duplicate check by exact time, the insert that returns the new
 * TrafficID, and reads of a person's punches over a range. The other adapters read the people list
 * with leave balances, the presence panel and the processed days. Each query's column names and
 * aliases must match the names its table's constructor declares. Date ranges are half-open, start
 * included and end excluded, and a null filter parameter means "any".
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Minolin.Time.Traffic
{
    /// <summary>
    /// Each table pairs with a row class whose properties read and write their column by name, so a
    /// renamed column must change in the table's constructor, the row property and the SQL alias
    /// together.
    /// </summary>
    public class TrafficDataSet : DataSet
    {
        public class TrafficDataTable : TypedTable<TrafficRow>
        {
            /// <summary>
            /// The table name comes first, then column names each followed by its type; the
            /// TrafficeTypeID spelling matches the alias in TrafficTableAdapter's Select, not the
            /// Traffic table's own TrafficTypeID column.
            /// </summary>
            public TrafficDataTable()
                : base("Traffic", "TrafficID", typeof(long), "UserID", typeof(int), "PersonelCode", typeof(string), "DeviceID", typeof(int), "Date", typeof(DateTime), "TrafficeTypeID", typeof(byte))
            {
            }
        }

        public class TrafficRow : TypedRow
        {
            public TrafficRow(DataRowBuilder builder) : base(builder) { }
            public long TrafficID { get { return Get<long>("TrafficID"); } set { Set("TrafficID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            /// <summary>
            /// DeviceID can be NULL in the Traffic table, so callers test IsDeviceIDNull first;
            /// GetUserAllTraffics does this and turns a missing device into 0.
            /// </summary>
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
            public bool IsDeviceIDNull() { return IsNull("DeviceID"); }
        }

        public class TrafficUserDataTable : TypedTable<TrafficUserRow>
        {
            public TrafficUserDataTable()
                : base("TrafficUser", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "OfficeID", typeof(int),
                      "WorkGroupID", typeof(int), "PositionID", typeof(int), "ThumbImage", typeof(byte[]), "EmploymentStartDate", typeof(DateTime), "WorkYearStartDay", typeof(byte),
                      "RemainingVacation", typeof(int), "RemainingVacationToYearEnd", typeof(int), "TotalSpentSavedVacation", typeof(int), "HasInvalidProcess", typeof(bool))
            {
            }
        }

        public class TrafficUserRow : TypedRow
        {
            public TrafficUserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public DateTime EmploymentStartDate { get { return Get<DateTime>("EmploymentStartDate"); } set { Set("EmploymentStartDate", value); } }
            public byte WorkYearStartDay { get { return Get<byte>("WorkYearStartDay"); } set { Set("WorkYearStartDay", value); } }
            public int RemainingVacation { get { return Get<int>("RemainingVacation"); } set { Set("RemainingVacation", value); } }
            public int RemainingVacationToYearEnd { get { return Get<int>("RemainingVacationToYearEnd"); } set { Set("RemainingVacationToYearEnd", value); } }
            public int TotalSpentSavedVacation { get { return Get<int>("TotalSpentSavedVacation"); } set { Set("TotalSpentSavedVacation", value); } }
            public bool HasInvalidProcess { get { return Get<bool>("HasInvalidProcess"); } set { Set("HasInvalidProcess", value); } }
            public bool IsWorkGroupIDNull() { return IsNull("WorkGroupID"); }
            public bool IsPositionIDNull() { return IsNull("PositionID"); }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
            public bool IsEmploymentStartDateNull() { return IsNull("EmploymentStartDate"); }
            public bool IsRemainingVacationNull() { return IsNull("RemainingVacation"); }
        }

        public class TrafficPanelUserDataTable : TypedTable<TrafficPanelUserRow>
        {
            /// <summary>
            /// Count, First and Last come from one aggregate over the person's punches, so a person
            /// with none in the range still has a row: Count 0, First and Last NULL.
            /// </summary>
            public TrafficPanelUserDataTable()
                : base("TrafficPanelUser", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "OfficeName", typeof(string),
                      "WorkGroupName", typeof(string), "ThumbImage", typeof(byte[]), "Count", typeof(int), "First", typeof(DateTime), "Last", typeof(DateTime))
            {
            }
        }

        public class TrafficPanelUserRow : TypedRow
        {
            public TrafficPanelUserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public string OfficeName { get { return Get<string>("OfficeName"); } set { Set("OfficeName", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public int Count { get { return Get<int>("Count"); } set { Set("Count", value); } }
            public DateTime First { get { return Get<DateTime>("First"); } set { Set("First", value); } }
            public DateTime Last { get { return Get<DateTime>("Last"); } set { Set("Last", value); } }
            public bool IsWorkGroupNameNull() { return IsNull("WorkGroupName"); }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
            /// <summary>
            /// True exactly when the person had no punches in the range, because MIN over no rows
            /// is NULL; Last is NULL in the same rows, and only this check is provided.
            /// </summary>
            public bool IsFirstNull() { return IsNull("First"); }
        }

        public class UserDailyInfoDataTable : TypedTable<UserDailyInfoRow>
        {
            public UserDailyInfoDataTable()
                : base("UserDailyInfo", "Date", typeof(DateTime), "IsValid", typeof(bool), "DayStatus", typeof(byte), "DayStatusID", typeof(int))
            {
            }
        }

        public class UserDailyInfoRow : TypedRow
        {
            public UserDailyInfoRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public bool IsValid { get { return Get<bool>("IsValid"); } set { Set("IsValid", value); } }
            public byte DayStatus { get { return Get<byte>("DayStatus"); } set { Set("DayStatus", value); } }
            public int DayStatusID { get { return Get<int>("DayStatusID"); } set { Set("DayStatusID", value); } }
        }

        public class DailyOccuredItemsDataTable : TypedTable<DailyOccuredItemsRow>
        {
            public DailyOccuredItemsDataTable()
                : base("DailyOccuredItems", "Date", typeof(DateTime), "SubjectCode", typeof(int), "OccuredValue", typeof(int))
            {
            }
        }

        public class DailyOccuredItemsRow : TypedRow
        {
            public DailyOccuredItemsRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public int SubjectCode { get { return Get<int>("SubjectCode"); } set { Set("SubjectCode", value); } }
            public int OccuredValue { get { return Get<int>("OccuredValue"); } set { Set("OccuredValue", value); } }
        }
    }
}

namespace Minolin.Time.Traffic.TrafficDataSetTableAdapters
{
    /// <summary>
    /// Reads and writes punches; deleted punches are hidden from every read here, and TrafficClass
    /// methods pass a SqlTransaction through Connection and Transaction when they need one.
    /// </summary>
    public class TrafficTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Joins User so each row carries the personnel code that the import form shows. The range
        /// is half-open: Start 1 March 00:00 and End 1 April 00:00 take every punch in March,
        /// including one at 23:59 on the 31st, but none at midnight on 1 April. The alias
        /// TrafficeTypeID is needed to bind to the table's column.
        /// </summary>
        private const string Select = "SELECT t.TrafficID, t.UserID, u.PersonelCode, t.DeviceID, t.[Date], t.TrafficTypeID AS TrafficeTypeID FROM Traffic t JOIN [User] u ON u.UserID = t.UserID"
            + " WHERE t.IsDeleted = 0 AND t.UserID = @UserID AND t.[Date] >= @Start AND t.[Date] < @End";

        /// <summary>
        /// The user's punches from start (inclusive) to end (exclusive).
        /// </summary>
        public TrafficDataSet.TrafficDataTable GetTrafficByUserIDAndDateRange(int userID, DateTime start, DateTime end)
        {
            // Ordered by time so callers get the punches oldest first.
            return Fill(new TrafficDataSet.TrafficDataTable(), Select + " ORDER BY t.[Date]", "@UserID", userID, "@Start", start, "@End", end);
        }

        /// <summary>
        /// Matches the stored time exactly: with a punch at 08:00:00, a query for 08:00:30 counts
        /// 0. Deleted punches are not counted, so a time whose punch was deleted can be stored
        /// again. COUNT(*) always yields a number, and TrafficClass treats any count above 0 as a
        /// duplicate.
        /// </summary>
        public int? GetTrafficCount(int userID, DateTime date)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Traffic WHERE IsDeleted = 0 AND UserID = @UserID AND [Date] = @Date", "@UserID", userID, "@Date", date);
        }

        public long InsertTraffic(int userID, int? deviceID, DateTime date, byte trafficTypeID, short? trafficTypeCode, byte[] image)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the new TrafficID comes back in
            // the same call, and inserts made in other scopes, such as by a trigger, cannot be
            // returned instead. A null image is sent as SqlBinary.Null, a typed binary null, so
            // the column gets NULL.
            return Scalar<long>("INSERT INTO Traffic (UserID, DeviceID, [Date], TrafficTypeID, TrafficTypeCode, Image) VALUES (@UserID, @DeviceID, @Date, @TypeID, @TypeCode, @Image); SELECT CAST(SCOPE_IDENTITY() AS bigint)",
                "@UserID", userID, "@DeviceID", deviceID, "@Date", date, "@TypeID", trafficTypeID, "@TypeCode", trafficTypeCode, "@Image", (object)image ?? SqlBinary.Null);
        }
    }

    /// <summary>
    /// The people of an organization, optionally of one office, work group, position and personnel
    /// code, with their work group on @Date and the balances of their last processed day by then.
    /// The ByRoleID queries keep to the people the operator (@ActorID) manages.
    /// </summary>
    public class TrafficUserTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, u.OfficeID, uw.WorkGroupID, u.PositionID, u.ThumbImage,"
            + " (SELECT MIN(h.StartDate) FROM EmploymentHistory h WHERE h.UserID = u.UserID) AS EmploymentStartDate, o.WorkYearStartDay,"
            + " d.RemainingRightfulVacation AS RemainingVacation, d.RemainingVacationToYearEnd, d.TotalSpentSavedVacation,"
            + " CAST(CASE WHEN u.InvalidProcessDate <= @ProcessDate THEN 1 ELSE 0 END AS bit) AS HasInvalidProcess"
            + " FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID JOIN Organization o ON o.OrganizationID = f.OrganizationID"
            + " OUTER APPLY (SELECT TOP 1 w.WorkGroupID FROM UserWorkGroup w WHERE w.UserID = u.UserID AND w.StartDate <= @Date AND (w.EndDate IS NULL OR w.EndDate >= @Date) ORDER BY w.StartDate DESC) uw"
            + " OUTER APPLY (SELECT TOP 1 i.RemainingRightfulVacation, i.RemainingVacationToYearEnd, i.TotalSpentSavedVacation FROM UserDailyInfo i WHERE i.UserID = u.UserID AND i.[Date] <= @Date ORDER BY i.[Date] DESC) d";

        private const string Filter = " WHERE u.IsDeleted = 0 AND f.OrganizationID = @OrganizationID AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID)"
            + " AND (@WorkGroupID IS NULL OR uw.WorkGroupID = @WorkGroupID) AND (@PositionID IS NULL OR u.PositionID = @PositionID) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode)";

        private TrafficDataSet.TrafficUserDataTable GetTrafficUsers(string roleFilter, byte organizationID, int? officeID, int? workGroupID, int? positionID, string personelCode, DateTime date, DateTime processDate, int actorID)
        {
            return Fill(new TrafficDataSet.TrafficUserDataTable(), Select + Filter + roleFilter + " ORDER BY u.LastName, u.FirstName", "@OrganizationID", organizationID, "@OfficeID", officeID, "@WorkGroupID", workGroupID,
                "@PositionID", positionID, "@PersonelCode", personelCode, "@Date", date, "@ProcessDate", processDate, "@ActorID", actorID);
        }

        public TrafficDataSet.TrafficUserDataTable GetTrafficUsers(byte organizationID, int? officeID, int? workGroupID, int? positionID, string personelCode, DateTime date, DateTime processDate)
        {
            // No role condition, so @ActorID goes unused and 0 stands for it.
            return GetTrafficUsers("", organizationID, officeID, workGroupID, positionID, personelCode, date, processDate, 0);
        }

        public TrafficDataSet.TrafficUserDataTable GetTrafficUsersByRoleID2(byte organizationID, int? officeID, int? workGroupID, int? positionID, string personelCode, DateTime date, DateTime processDate, int actorID)
        {
            // Keeps people whose work group on @Date is one the operator is linked to in
            // OperatorWorkGroup; a person with no work group on @Date is never returned.
            return GetTrafficUsers(" AND uw.WorkGroupID IN (SELECT WorkGroupID FROM OperatorWorkGroup WHERE UserID = @ActorID)", organizationID, officeID, workGroupID, positionID, personelCode, date, processDate, actorID);
        }

        public TrafficDataSet.TrafficUserDataTable GetTrafficUsersByRoleID3(byte organizationID, int? officeID, int? workGroupID, int? positionID, string personelCode, DateTime date, DateTime processDate, int actorID)
        {
            // Keeps people of the offices the operator is linked to in OperatorOffice.
            return GetTrafficUsers(" AND u.OfficeID IN (SELECT OfficeID FROM OperatorOffice WHERE UserID = @ActorID)", organizationID, officeID, workGroupID, positionID, personelCode, date, processDate, actorID);
        }

        public TrafficDataSet.TrafficUserDataTable GetTrafficUsersByRoleID4(byte organizationID, int? officeID, int? workGroupID, int? positionID, string personelCode, DateTime date, DateTime processDate, int actorID)
        {
            // Filter already fixes the organization to @OrganizationID, so this returns that
            // organization's people when the operator is linked to it in OperatorOrganization and
            // an empty table when not.
            return GetTrafficUsers(" AND f.OrganizationID IN (SELECT OrganizationID FROM OperatorOrganization WHERE UserID = @ActorID)", organizationID, officeID, workGroupID, positionID, personelCode, date, processDate, actorID);
        }

        public TrafficDataSet.TrafficUserDataTable GetTrafficUser(int userID, DateTime date, DateTime processDate)
        {
            // Matches by UserID alone, without Filter's IsDeleted and organization conditions. The
            // balances and work group are still those on or before @Date.
            return Fill(new TrafficDataSet.TrafficUserDataTable(), Select + " WHERE u.UserID = @UserID", "@UserID", userID, "@Date", date, "@ProcessDate", processDate);
        }
    }

    /// <summary>
    /// The presence panel: the people of an organization (optionally of one office, work group and
    /// personnel code) with the count, first and last of their punches from @Start to @End.
    /// </summary>
    public class TrafficPanelUserTableAdapter : TableAdapterBase
    {
        public TrafficDataSet.TrafficPanelUserDataTable GetTrafficPanelUsers(byte organizationID, int? officeID, int? workGroupID, string personelCode, DateTime start, DateTime end)
        {
            // The work group is the one that covers @Start, and a person with none keeps a row
            // with a NULL WorkGroupName through the LEFT JOIN. CROSS APPLY over an aggregate with
            // no GROUP BY always returns one row, so everyone who matches the filters appears,
            // punches or not. Only punches that are not deleted and fall from @Start (inclusive)
            // to @End (exclusive) are counted.
            return Fill(new TrafficDataSet.TrafficPanelUserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, f.OfficeName, w.WorkGroupName, u.ThumbImage, t.[Count], t.[First], t.[Last]"
                + " FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID"
                + " OUTER APPLY (SELECT TOP 1 x.WorkGroupID FROM UserWorkGroup x WHERE x.UserID = u.UserID AND x.StartDate <= @Start AND (x.EndDate IS NULL OR x.EndDate >= @Start) ORDER BY x.StartDate DESC) uw"
                + " LEFT JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID"
                + " CROSS APPLY (SELECT COUNT(*) AS [Count], MIN(r.[Date]) AS [First], MAX(r.[Date]) AS [Last] FROM Traffic r WHERE r.UserID = u.UserID AND r.IsDeleted = 0 AND r.[Date] >= @Start AND r.[Date] < @End) t"
                + " WHERE u.IsDeleted = 0 AND f.OrganizationID = @OrganizationID AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@WorkGroupID IS NULL OR uw.WorkGroupID = @WorkGroupID)"
                + " AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) ORDER BY u.LastName, u.FirstName",
                "@OrganizationID", organizationID, "@OfficeID", officeID, "@WorkGroupID", workGroupID, "@PersonelCode", personelCode, "@Start", start, "@End", end);
        }
    }

    /// <summary>
    /// What the process stored for a person's days from @Start to @End (exclusive): the day rows
    /// and the minutes it booked under each subject code (a law ID or a process code).
    /// </summary>
    public class DayInfoTableAdapter : TableAdapterBase
    {
        public TrafficDataSet.UserDailyInfoDataTable GetUserDailyInfos(int userID, DateTime start, DateTime end)
        {
            // Ordered by date, one row per stored day, so callers can walk the month in order.
            return Fill(new TrafficDataSet.UserDailyInfoDataTable(), "SELECT [Date], IsValid, DayStatus, DayStatusID FROM UserDailyInfo WHERE UserID = @UserID AND [Date] >= @Start AND [Date] < @End ORDER BY [Date]",
                "@UserID", userID, "@Start", start, "@End", end);
        }

        public TrafficDataSet.DailyOccuredItemsDataTable GetDailyOccuredItems(int userID, DateTime start, DateTime end)
        {
            // No ORDER BY, so the order of the rows is not defined; callers that need it by date
            // or subject must sort or group it themselves.
            return Fill(new TrafficDataSet.DailyOccuredItemsDataTable(), "SELECT [Date], SubjectCode, OccuredValue FROM DailyOccuredItems WHERE UserID = @UserID AND [Date] >= @Start AND [Date] < @End",
                "@UserID", userID, "@Start", start, "@End", end);
        }
    }
}
