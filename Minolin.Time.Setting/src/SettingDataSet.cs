/*
 * Typed tables and adapters over the Time database's Setting table and over the rows that a new
 * application start date reshapes. Each *DataTable passes its table name and column name/type
 * pairs to TypedTable, and each row exposes those columns through Get and Set. The adapters either
 * fill a fresh table or run one parameterized statement through TableAdapterBase, returning rows
 * affected or a scalar. The two shift adapters both alias their key as ID so that they can share
 * ShiftDataTable. LastWorkGroupProfileTableAdapter yields the StartDate that
 * DataTable1TableAdapter needs to reach one profile's law values. QueriesTableAdapter pairs
 * statements that drop rows ending before a date with statements that pull earlier starts up to
 * that date.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Setting
{
    public class SettingDataSet : DataSet
    {
        /// <summary>
        /// SettingValue holds the current value of a setting, and DefaultValue holds the value that
        /// ResetSettings and ResetSetting copy back into it.
        /// </summary>
        public class SettingDataTable : TypedTable<SettingRow>
        {
            public SettingDataTable()
                : base("Setting", "SettingName", typeof(string), "SettingValue", typeof(string), "DefaultValue", typeof(string))
            {
            }
        }

        public class SettingRow : TypedRow
        {
            public SettingRow(DataRowBuilder builder) : base(builder) { }
            public string SettingName { get { return Get<string>("SettingName"); } set { Set("SettingName", value); } }
            public string SettingValue { get { return Get<string>("SettingValue"); } set { Set("SettingValue", value); } }
            public string DefaultValue { get { return Get<string>("DefaultValue"); } set { Set("DefaultValue", value); } }
        }

        /// <summary>
        /// WorkGroupShiftTableAdapter and UserShiftTableAdapter both fill this table: each selects
        /// its own key as ID, plus the assignment's StartDate and Offset and the StartTime and
        /// Length of the joined Shift row.
        /// </summary>
        public class ShiftDataTable : TypedTable<ShiftRow>
        {
            public ShiftDataTable()
                : base("Shift", "ID", typeof(int), "StartDate", typeof(DateTime), "Offset", typeof(int), "StartTime", typeof(int), "Length", typeof(int))
            {
            }
        }

        /// <summary>
        /// A work-group or user shift assignment with its shift's start minute and length.
        /// </summary>
        public class ShiftRow : TypedRow
        {
            public ShiftRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// WorkGroupShiftID and UserShiftID read the same ID column, so the key they return
            /// depends on the adapter that filled the table; use each one only on rows from its own
            /// adapter.
            /// </summary>
            public int WorkGroupShiftID { get { return Get<int>("ID"); } }
            public int UserShiftID { get { return Get<int>("ID"); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } }
            /// <summary>
            /// ShiftClass.GetDutyDays places a day at position (Offset + days since StartDate) %
            /// cycle days, so a StartDate moved forward by d days keeps the same pattern only if
            /// Offset grows by d. Example: with a 7-day cycle and Offset 2, the day 10 days after
            /// the old start sits at (2+10)%7=5, and a new start on that day needs Offset 5.
            /// </summary>
            public int Offset { get { return Get<int>("Offset"); } }
            public int StartTime { get { return Get<int>("StartTime"); } }
            public int Length { get { return Get<int>("Length"); } }
        }

        /// <summary>
        /// Holds at most one row per work group: the StartDate of its latest profile that began
        /// before the queried date.
        /// </summary>
        public class LastWorkGroupProfileDataTable : TypedTable<LastWorkGroupProfileRow>
        {
            public LastWorkGroupProfileDataTable()
                : base("LastWorkGroupProfile", "WorkGroupID", typeof(int), "LastBefore", typeof(DateTime))
            {
            }
        }

        public class LastWorkGroupProfileRow : TypedRow
        {
            public LastWorkGroupProfileRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } }
            public DateTime LastBefore { get { return Get<DateTime>("LastBefore"); } }
        }

        /// <summary>
        /// Holds one row per law in a single work-group profile, with that law's stored value as a
        /// string.
        /// </summary>
        public class DataTable1DataTable : TypedTable<DataTable1Row>
        {
            public DataTable1DataTable()
                : base("DataTable1", "LawID", typeof(int), "Value", typeof(string))
            {
            }
        }

        public class DataTable1Row : TypedRow
        {
            public DataTable1Row(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } }
            public string Value { get { return Get<string>("Value"); } }
        }
    }
}

namespace Minolin.Time.Setting.SettingDataSetTableAdapters
{
    public class SettingTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// GetSettingByName appends its WHERE clause to this SELECT, so both reads return the same
        /// three columns.
        /// </summary>
        private const string Select = "SELECT SettingName, SettingValue, DefaultValue FROM Setting";

        public SettingDataSet.SettingDataTable GetSettings()
        {
            return Fill(new SettingDataSet.SettingDataTable(), Select);
        }

        public SettingDataSet.SettingDataTable GetSettingByName(string settingName)
        {
            return Fill(new SettingDataSet.SettingDataTable(), Select + " WHERE SettingName = @SettingName", "@SettingName", settingName);
        }

        /// <summary>
        /// Takes the value first and the name second, and returns the number of rows changed; 0
        /// means no setting has that name.
        /// </summary>
        public int UpdateSetting(string settingValue, string settingName)
        {
            return Execute("UPDATE Setting SET SettingValue = @SettingValue WHERE SettingName = @SettingName", "@SettingValue", settingValue, "@SettingName", settingName);
        }

        /// <summary>
        /// Has no WHERE clause, so it copies DefaultValue over SettingValue on every setting row.
        /// </summary>
        public int ResetSettings()
        {
            return Execute("UPDATE Setting SET SettingValue = DefaultValue");
        }

        public int ResetSetting(string settingName)
        {
            return Execute("UPDATE Setting SET SettingValue = DefaultValue WHERE SettingName = @SettingName", "@SettingName", settingName);
        }
    }

    public class WorkGroupShiftTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns only assignments that start strictly before date, so an assignment starting on
        /// the date itself is left out. Each row is joined to its Shift for StartTime and Length.
        /// </summary>
        public SettingDataSet.ShiftDataTable GetData(DateTime date)
        {
            return Fill(new SettingDataSet.ShiftDataTable(), "SELECT ws.WorkGroupShiftID AS ID, ws.StartDate, ws.Offset, s.StartTime, s.Length FROM WorkGroupShift ws JOIN Shift s ON s.ShiftID = ws.ShiftID WHERE ws.StartDate < @Date", "@Date", date);
        }

        /// <summary>
        /// Writes StartDate and Offset in one statement, keyed by WorkGroupShiftID, so the two can
        /// be kept consistent as the comment on ShiftRow.Offset describes. Returns 0 when the ID no
        /// longer exists.
        /// </summary>
        public int UpdateData(DateTime startDate, int offset, int workGroupShiftID)
        {
            return Execute("UPDATE WorkGroupShift SET StartDate = @StartDate, Offset = @Offset WHERE WorkGroupShiftID = @ID", "@StartDate", startDate, "@Offset", offset, "@ID", workGroupShiftID);
        }
    }

    public class UserShiftTableAdapter : TableAdapterBase
    {
        public SettingDataSet.ShiftDataTable GetData(DateTime date)
        {
            return Fill(new SettingDataSet.ShiftDataTable(), "SELECT us.UserShiftID AS ID, us.StartDate, us.Offset, s.StartTime, s.Length FROM UserShift us JOIN Shift s ON s.ShiftID = us.ShiftID WHERE us.StartDate < @Date", "@Date", date);
        }

        public int UpdateData(DateTime startDate, int offset, int userShiftID)
        {
            return Execute("UPDATE UserShift SET StartDate = @StartDate, Offset = @Offset WHERE UserShiftID = @ID", "@StartDate", startDate, "@Offset", offset, "@ID", userShiftID);
        }
    }

    public class LastWorkGroupProfileTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Per work group, the start of its last profile that began before the date.
        /// </summary>
        public SettingDataSet.LastWorkGroupProfileDataTable GetData(DateTime date)
        {
            // Example: profiles starting 1 Jan and 1 Mar, queried with 1 Apr, give LastBefore = 1
            // Mar. A group whose profiles all start on or after the date gets no row.
            return Fill(new SettingDataSet.LastWorkGroupProfileDataTable(), "SELECT WorkGroupID, MAX(StartDate) AS LastBefore FROM WorkGroupProfile WHERE StartDate < @Date GROUP BY WorkGroupID", "@Date", date);
        }
    }

    public class DataTable1TableAdapter : TableAdapterBase
    {
        /// <summary>
        /// This shared FROM/WHERE pins one profile by its work group and its exact StartDate;
        /// LastBefore from LastWorkGroupProfileTableAdapter fits here. GetData and UpdateQuery both
        /// append to it.
        /// </summary>
        private const string Profile = " FROM WorkGroupProfileDetail d JOIN WorkGroupProfile p ON p.WorkGroupProfileID = d.WorkGroupProfileID WHERE p.WorkGroupID = @WorkGroupID AND p.StartDate = @StartDate";

        /// <summary>
        /// The law values of the work group's profile that starts on the date.
        /// </summary>
        public SettingDataSet.DataTable1DataTable GetData(int workGroupID, DateTime startDate)
        {
            return Fill(new SettingDataSet.DataTable1DataTable(), "SELECT d.LawID, d.Value" + Profile, "@WorkGroupID", workGroupID, "@StartDate", startDate);
        }

        public int UpdateQuery(string value, int lawID, int workGroupID, DateTime startDate)
        {
            // UPDATE d targets the detail alias from Profile, so only that law's detail row in
            // that one profile changes. The result is 0 when the profile or the law is absent.
            return Execute("UPDATE d SET Value = @Value" + Profile + " AND d.LawID = @LawID", "@Value", value, "@LawID", lawID, "@WorkGroupID", workGroupID, "@StartDate", startDate);
        }
    }

    /// <summary>
    /// The statements that rebase the database on a new application start date and that widen or
    /// narrow the personnel codes.
    /// </summary>
    public class QueriesTableAdapter : TableAdapterBase
    {
        public int? GetCalendarID(int year)
        {
            // Returns null when no calendar has that year. When several calendars share the year,
            // TOP 1 without ORDER BY returns one of them.
            return Scalar<int?>("SELECT TOP 1 CalendarID FROM Calendar WHERE [Year] = @Year", "@Year", year);
        }

        public object InsertCalendar(string name, int year)
        {
            // Inserts the calendar with Weekends 0 and OrganizationID 0. SCOPE_IDENTITY in the
            // same batch reads back the new CalendarID, which is returned boxed as object.
            return Scalar<int>("INSERT INTO Calendar (CalendarName, [Year], Weekends, OrganizationID) VALUES (@Name, @Year, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", name, "@Year", year);
        }

        public int DeleteWorkGroupsCalendarLessThanApplicationStartDate(DateTime date)
        {
            return Execute("DELETE FROM WorkGroupCalendar WHERE EndDate < @Date", "@Date", date);
        }

        public int UpdateWorkGroupCalendarStartDate(DateTime date, int calendarID)
        {
            // Only rows that started before the date change, and they are also pointed at
            // calendarID. Once rows ending before the date have been deleted, every remaining row
            // spans the date and now starts on it.
            return Execute("UPDATE WorkGroupCalendar SET StartDate = @Date, CalendarID = @CalendarID WHERE StartDate < @Date", "@Date", date, "@CalendarID", calendarID);
        }

        public int DeleteEmploymentHistoryLessThanApplicationStartDate(DateTime date)
        {
            return Execute("DELETE FROM EmploymentHistory WHERE EndDate < @Date", "@Date", date);
        }

        /// <summary>
        /// Gives every user that has no employment history one from start to end.
        /// </summary>
        public int InsertEmploymentHistory(DateTime startDate, DateTime endDate)
        {
            // The NOT EXISTS filter skips any user who already has a history row, so running this
            // again adds nothing for those users.
            return Execute("INSERT INTO EmploymentHistory (UserID, StartDate, EndDate) SELECT u.UserID, @StartDate, @EndDate FROM [User] u"
                + " WHERE NOT EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID)", "@StartDate", startDate, "@EndDate", endDate);
        }

        public int UpdateEmploymentHistoryDate(DateTime date)
        {
            // Together with DeleteEmploymentHistoryLessThanApplicationStartDate, this leaves every
            // remaining history row starting no earlier than date.
            return Execute("UPDATE EmploymentHistory SET StartDate = @Date WHERE StartDate < @Date", "@Date", date);
        }

        public DateTime? GetWorkGroupProfileMinStartDate(int workGroupID)
        {
            // Returns null when the work group has no profiles at all. This value is the
            // firstStartDate that DeleteWorkGroupProfileLessThanDate keeps.
            return Scalar<DateTime?>("SELECT MIN(StartDate) FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID", "@WorkGroupID", workGroupID);
        }

        /// <summary>
        /// Deletes the work group's profiles that began before the date, except its first one.
        /// </summary>
        public int DeleteWorkGroupProfileLessThanDate(DateTime date, int workGroupID, DateTime firstStartDate)
        {
            // Example with profiles on 1 Jan, 1 Mar and 1 Jun, date 1 May and first 1 Jan: only 1
            // Mar is deleted. UpdateWorkGroupProfileStartDate then moves 1 Jan to 1 May, which
            // leaves 1 May and 1 Jun.
            return Execute("DELETE FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate < @Date AND StartDate <> @FirstStartDate",
                "@WorkGroupID", workGroupID, "@Date", date, "@FirstStartDate", firstStartDate);
        }

        public int UpdateWorkGroupProfileStartDate(DateTime date, int workGroupID)
        {
            return Execute("UPDATE WorkGroupProfile SET StartDate = @Date WHERE WorkGroupID = @WorkGroupID AND StartDate < @Date", "@Date", date, "@WorkGroupID", workGroupID);
        }

        public int DeleteWorkGroupsShiftLessThanApplicationStartDate(DateTime date)
        {
            return Execute("DELETE FROM WorkGroupShift WHERE EndDate < @Date", "@Date", date);
        }

        public int DeleteUsersShiftLessThanApplicationStartDate(DateTime date)
        {
            return Execute("DELETE FROM UserShift WHERE EndDate < @Date", "@Date", date);
        }

        public int UpdateUsersProfileLessThanApplicationStartDate(DateTime date)
        {
            return Execute("UPDATE UserProfile SET StartDate = @Date WHERE StartDate < @Date", "@Date", date);
        }

        public int DeleteUsersWorkGroupsLessThanApplicationStartDate(DateTime date)
        {
            return Execute("DELETE FROM UserWorkGroup WHERE EndDate < @Date", "@Date", date);
        }

        public int UpdateUsersWorkGroupStartDate(DateTime date)
        {
            return Execute("UPDATE UserWorkGroup SET StartDate = @Date WHERE StartDate < @Date", "@Date", date);
        }

        /// <summary>
        /// Each of these four statements empties its whole table without a filter and returns the
        /// number of rows removed.
        /// </summary>
        public int DeleteDailyOccuredItems() { return Execute("DELETE FROM DailyOccuredItems"); }

        public int DeleteUsersDailyInfos() { return Execute("DELETE FROM UserDailyInfo"); }

        public int DeleteUsersMonthlyInfos() { return Execute("DELETE FROM UserMonthlyInfo"); }

        public int DeleteUsersYearlyInfos() { return Execute("DELETE FROM UserYearlyInfo"); }

        /// <summary>
        /// Marks every user's processed data invalid from the start of their employment, so that the
        /// next process run rebuilds it.
        /// </summary>
        public int InvalidProcess()
        {
            // Example: a user whose earliest history row starts 21 Mar gets InvalidProcessDate 21
            // Mar. A user with no history row gets today's date through the ISNULL fallback.
            return Execute("UPDATE u SET InvalidProcessDate = ISNULL((SELECT MIN(h.StartDate) FROM EmploymentHistory h WHERE h.UserID = u.UserID), CAST(GETDATE() AS date)) FROM [User] u");
        }

        public int FillPersonelCodesByZero(int length)
        {
            // The code is left-padded with length zeros and then cut to its last length
            // characters. Example: '123' with length 6 becomes '000000123', then '000123'.
            return Execute("UPDATE [User] SET PersonelCode = RIGHT(REPLICATE('0', @Length) + PersonelCode, @Length)", "@Length", length);
        }

        public int? GetCountNoneZeroStartedPersonelCode(int count)
        {
            // Counts the codes whose first count characters are not all zeros. Example: count 2
            // counts '120045' but not '000123'.
            return Scalar<int?>("SELECT COUNT(*) FROM [User] WHERE LEFT(PersonelCode, @Count) <> REPLICATE('0', @Count)", "@Count", count);
        }

        public int RemovePersonelCodeZero(int length)
        {
            // RIGHT keeps the last length characters, so '000123' with length 3 becomes '123'. A
            // zero count from GetCountNoneZeroStartedPersonelCode for the dropped width shows that
            // only zeros are cut.
            return Execute("UPDATE [User] SET PersonelCode = RIGHT(PersonelCode, @Length)", "@Length", length);
        }
    }
}
