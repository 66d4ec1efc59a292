/*
 * Declares the typed tables that the daily time-processing code reads, and the table adapters that
 * fill them with SQL or write results back. Each table constructor lists column names and types,
 * and each row class reads and writes those columns by name, so query columns must carry exactly
 * those names; several queries alias database columns for this reason. Every adapter builds a
 * fresh table per call except FillProcessedShift, which fills a table the caller owns. Date
 * windows treat start as inclusive and end as exclusive. Period tables use an overlap test:
 * StartDate before end, and EndDate either null or after start.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Process
{
    /// <summary>
    /// Hand-written typed DataSet: only the tables, columns and queries the code uses.
    /// </summary>
    public partial class ProcessDataSet : DataSet
    {
        /// <summary>
        /// Holds one row per stored day of a calendar, filled by
        /// CalendarDayTableAdapter.GetCalendarDay in date order.
        /// </summary>
        public class CalendarDayDataTable : TypedTable<CalendarDayRow>
        {
            public CalendarDayDataTable()
                : base("CalendarDay", "Date", typeof(DateTime), "HolidayTypeID", typeof(byte))
            {
            }
        }

        /// <summary>
        /// Get and Set address columns by string name, so a property name and its string must match
        /// a column declared in the table constructor.
        /// </summary>
        public class CalendarDayRow : TypedRow
        {
            public CalendarDayRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte HolidayTypeID { get { return Get<byte>("HolidayTypeID"); } set { Set("HolidayTypeID", value); } }
        }

        /// <summary>
        /// Holds balances taken from one UserDailyInfo row. Two of its column names differ from the
        /// database, and CustomerUserDailyInfoTableAdapter.GetData aliases them:
        /// RemainingRightfulVacation becomes RemainingVacation, and DailySpentIncentiveVacation
        /// becomes SpentIncentiveVacation.
        /// </summary>
        public class CustomerUserDailyInfoDataTable : TypedTable<CustomerUserDailyInfoRow>
        {
            public CustomerUserDailyInfoDataTable()
                : base("CustomerUserDailyInfo", "RemainingVacationToYearEnd", typeof(int), "RemainingVacation", typeof(int), "SpentIncentiveVacation", typeof(int), "RemainingIncentiveVacation", typeof(int), "TotalSpentSavedVacation", typeof(int), "RemainingMedicalVacation", typeof(int))
            {
            }
        }

        public class CustomerUserDailyInfoRow : TypedRow
        {
            public CustomerUserDailyInfoRow(DataRowBuilder builder) : base(builder) { }
            public int RemainingVacationToYearEnd { get { return Get<int>("RemainingVacationToYearEnd"); } set { Set("RemainingVacationToYearEnd", value); } }
            public int RemainingVacation { get { return Get<int>("RemainingVacation"); } set { Set("RemainingVacation", value); } }
            public int SpentIncentiveVacation { get { return Get<int>("SpentIncentiveVacation"); } set { Set("SpentIncentiveVacation", value); } }
            public int RemainingIncentiveVacation { get { return Get<int>("RemainingIncentiveVacation"); } set { Set("RemainingIncentiveVacation", value); } }
            public int TotalSpentSavedVacation { get { return Get<int>("TotalSpentSavedVacation"); } set { Set("TotalSpentSavedVacation", value); } }
            public int RemainingMedicalVacation { get { return Get<int>("RemainingMedicalVacation"); } set { Set("RemainingMedicalVacation", value); } }
        }

        /// <summary>
        /// Holds employment periods of a user, filled by
        /// EmploymentHistoryTableAdapter.GetEmploymentHistory.
        /// </summary>
        public class EmploymentHistoryDataTable : TypedTable<EmploymentHistoryRow>
        {
            public EmploymentHistoryDataTable()
                : base("EmploymentHistory", "EmploymentTypeID", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime))
            {
            }
        }

        public class EmploymentHistoryRow : TypedRow
        {
            public EmploymentHistoryRow(DataRowBuilder builder) : base(builder) { }
            public byte EmploymentTypeID { get { return Get<byte>("EmploymentTypeID"); } set { Set("EmploymentTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            /// <summary>
            /// Call this before reading EndDate. A null EndDate marks an open-ended period, and the
            /// adapter's overlap query treats it the same way.
            /// </summary>
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds the law values of one profile: a LawID, its setting stored as text in Value, and
        /// the law's ControlTypeID joined in from Law. All five LastLawProfileDetailTableAdapter
        /// queries fill this same shape, whether the values come from a user profile or a work
        /// group profile.
        /// </summary>
        public class LastLawProfileDetailDataTable : TypedTable<LastLawProfileDetailRow>
        {
            public LastLawProfileDetailDataTable()
                : base("LastLawProfileDetail", "LawID", typeof(int), "Value", typeof(string), "ControlTypeID", typeof(byte))
            {
            }
        }

        public class LastLawProfileDetailRow : TypedRow
        {
            public LastLawProfileDetailRow(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            public byte ControlTypeID { get { return Get<byte>("ControlTypeID"); } set { Set("ControlTypeID", value); } }
        }

        /// <summary>
        /// Holds laws under a parent group. Child is not a stored Law column: the mission queries
        /// fill it with 0 and the vacation queries with the law's ParentID.
        /// </summary>
        public class LawDataTable : TypedTable<LawRow>
        {
            public LawDataTable()
                : base("Law", "LawID", typeof(int), "LawName", typeof(string), "Caption", typeof(string), "Child", typeof(int))
            {
            }
        }

        public class LawRow : TypedRow
        {
            public LawRow(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public string LawName { get { return Get<string>("LawName"); } set { Set("LawName", value); } }
            public string Caption { get { return Get<string>("Caption"); } set { Set("Caption", value); } }
            public int Child { get { return Get<int>("Child"); } set { Set("Child", value); } }
            /// <summary>
            /// Caption may be null in Law, so check it before reading Caption.
            /// </summary>
            public bool IsCaptionNull() { return IsNull("Caption"); }
        }

        /// <summary>
        /// Holds a single-row summary of a user's processing span, built by
        /// ProcessDailyInfoTableAdapter.GetData from four separate subqueries.
        /// </summary>
        public class ProcessDailyInfoDataTable : TypedTable<ProcessDailyInfoRow>
        {
            public ProcessDailyInfoDataTable()
                : base("ProcessDailyInfo", "StartDate", typeof(DateTime), "FirstDate", typeof(DateTime), "Date", typeof(DateTime), "LastDate", typeof(DateTime))
            {
            }
        }

        public class ProcessDailyInfoRow : TypedRow
        {
            public ProcessDailyInfoRow(DataRowBuilder builder) : base(builder) { }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime FirstDate { get { return Get<DateTime>("FirstDate"); } set { Set("FirstDate", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public DateTime LastDate { get { return Get<DateTime>("LastDate"); } set { Set("LastDate", value); } }
            /// <summary>
            /// FirstDate is null when the user has no UserDailyInfo rows yet.
            /// </summary>
            public bool IsFirstDateNull() { return IsNull("FirstDate"); }
            /// <summary>
            /// Date holds the user's InvalidProcessDate, and it is null whenever that column is
            /// null.
            /// </summary>
            public bool IsDateNull() { return IsNull("Date"); }
        }

        /// <summary>
        /// Holds shift assignments of one user. It has the same columns and types as
        /// ProcessedWorkGroupShiftDataTable, but it is filled from UserShift.
        /// </summary>
        public class ProcessedUserShiftDataTable : TypedTable<ProcessedUserShiftRow>
        {
            public ProcessedUserShiftDataTable()
                : base("ProcessedUserShift", "ShiftID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "Offset", typeof(int), "IsTemporary", typeof(bool))
            {
            }
        }

        public class ProcessedUserShiftRow : TypedRow
        {
            public ProcessedUserShiftRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftID { get { return Get<int>("ShiftID"); } set { Set("ShiftID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public int Offset { get { return Get<int>("Offset"); } set { Set("Offset", value); } }
            public bool IsTemporary { get { return Get<bool>("IsTemporary"); } set { Set("IsTemporary", value); } }
            /// <summary>
            /// A null EndDate means the assignment has no end; the adapter's query keeps such rows
            /// for any window that starts after their StartDate.
            /// </summary>
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds shift assignments of a work group. FillProcessedShift fills this table into a
        /// caller-owned instance instead of returning a new one.
        /// </summary>
        public class ProcessedWorkGroupShiftDataTable : TypedTable<ProcessedWorkGroupShiftRow>
        {
            public ProcessedWorkGroupShiftDataTable()
                : base("ProcessedWorkGroupShift", "ShiftID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "Offset", typeof(int), "IsTemporary", typeof(bool))
            {
            }
        }

        public class ProcessedWorkGroupShiftRow : TypedRow
        {
            public ProcessedWorkGroupShiftRow(DataRowBuilder builder) : base(builder) { }
            public int ShiftID { get { return Get<int>("ShiftID"); } set { Set("ShiftID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public int Offset { get { return Get<int>("Offset"); } set { Set("Offset", value); } }
            public bool IsTemporary { get { return Get<bool>("IsTemporary"); } set { Set("IsTemporary", value); } }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds work group memberships of one user, permanent and temporary together. IsTemporary
        /// shows which source table a row came from, and ShiftTypeID comes from WorkGroup.
        /// </summary>
        public class ProcessedWorkGroupDataTable : TypedTable<ProcessedWorkGroupRow>
        {
            public ProcessedWorkGroupDataTable()
                : base("ProcessedWorkGroup", "WorkGroupID", typeof(int), "IsTemporary", typeof(bool), "ShiftTypeID", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime))
            {
            }
        }

        public class ProcessedWorkGroupRow : TypedRow
        {
            public ProcessedWorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public bool IsTemporary { get { return Get<bool>("IsTemporary"); } set { Set("IsTemporary", value); } }
            public byte ShiftTypeID { get { return Get<byte>("ShiftTypeID"); } set { Set("ShiftTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds requests on which a user is selected, one row per request. RequestVerifyDate falls
        /// back to the request date when the request has no verify date.
        /// </summary>
        public class RequestDataTable : TypedTable<RequestRow>
        {
            public RequestDataTable()
                : base("Request", "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "RequestSubTypeID", typeof(int), "RequestTypeID", typeof(byte), "RequestVerifyDate", typeof(DateTime), "RequestID", typeof(int))
            {
            }

            /// <summary>
            /// Builds a row with the five given values and attaches it to the table. RequestID is
            /// not assigned here, so it keeps whatever value a new row's column starts with until a
            /// caller sets it.
            /// </summary>
            public RequestRow AddRequestRow(DateTime startDate, DateTime endDate, int requestSubTypeID, byte requestTypeID, DateTime requestVerifyDate)
            {
                var row = NewTypedRow();
                row.StartDate = startDate;
                row.EndDate = endDate;
                row.RequestSubTypeID = requestSubTypeID;
                row.RequestTypeID = requestTypeID;
                row.RequestVerifyDate = requestVerifyDate;
                // The row is attached here, so callers get back a row that is already in the
                // table.
                Rows.Add(row);
                return row;
            }
        }

        /// <summary>
        /// RequestID is the only column that AddRequestRow leaves unset.
        /// </summary>
        public class RequestRow : TypedRow
        {
            public RequestRow(DataRowBuilder builder) : base(builder) { }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public DateTime RequestVerifyDate { get { return Get<DateTime>("RequestVerifyDate"); } set { Set("RequestVerifyDate", value); } }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
        }

        /// <summary>
        /// Holds the items of one shift, in StartTime order. StartTime and Length are plain
        /// integers, and their unit comes from the stored data.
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
        /// Holds the clock records of a user. Its column is spelled TrafficeTypeID, so GetTraffic
        /// aliases the database's TrafficTypeID to that spelling.
        /// </summary>
        public class TrafficDataTable : TypedTable<TrafficRow>
        {
            public TrafficDataTable()
                : base("Traffic", "TrafficID", typeof(int), "Date", typeof(DateTime), "TrafficeTypeID", typeof(byte))
            {
            }
        }

        public class TrafficRow : TypedRow
        {
            public TrafficRow(DataRowBuilder builder) : base(builder) { }
            public int TrafficID { get { return Get<int>("TrafficID"); } set { Set("TrafficID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
        }

        /// <summary>
        /// Holds the balances of one user on one day. Three columns are short rather than int.
        /// GetDataByDate aliases RemainingRightfulVacation, RemainingMiddleVacationCount and
        /// CumulativeMonthlyLack onto the names declared here.
        /// </summary>
        public class UserDailyInfoDataTable : TypedTable<UserDailyInfoRow>
        {
            public UserDailyInfoDataTable()
                : base("UserDailyInfo", "DayStatusID", typeof(int), "RemainingMedicalVacation", typeof(short), "TotalSpentSavedVacation", typeof(int), "RemainingVacation", typeof(int), "RemainingIncentiveVacation", typeof(int), "RemainingVacaionMiddle", typeof(short), "RemainingNormalOver", typeof(int), "RemainingWeekendOver", typeof(int), "RemainingOfficialOver", typeof(int), "RemainingAgreedOver", typeof(int), "RemainingDailyMission", typeof(short), "CumulativeLack", typeof(int))
            {
            }
        }

        public class UserDailyInfoRow : TypedRow
        {
            public UserDailyInfoRow(DataRowBuilder builder) : base(builder) { }
            public int DayStatusID { get { return Get<int>("DayStatusID"); } set { Set("DayStatusID", value); } }
            public short RemainingMedicalVacation { get { return Get<short>("RemainingMedicalVacation"); } set { Set("RemainingMedicalVacation", value); } }
            public int TotalSpentSavedVacation { get { return Get<int>("TotalSpentSavedVacation"); } set { Set("TotalSpentSavedVacation", value); } }
            public int RemainingVacation { get { return Get<int>("RemainingVacation"); } set { Set("RemainingVacation", value); } }
            public int RemainingIncentiveVacation { get { return Get<int>("RemainingIncentiveVacation"); } set { Set("RemainingIncentiveVacation", value); } }
            /// <summary>
            /// The property keeps the column's spelling RemainingVacaionMiddle, which GetDataByDate
            /// fills from RemainingMiddleVacationCount.
            /// </summary>
            public short RemainingVacaionMiddle { get { return Get<short>("RemainingVacaionMiddle"); } set { Set("RemainingVacaionMiddle", value); } }
            public int RemainingNormalOver { get { return Get<int>("RemainingNormalOver"); } set { Set("RemainingNormalOver", value); } }
            public int RemainingWeekendOver { get { return Get<int>("RemainingWeekendOver"); } set { Set("RemainingWeekendOver", value); } }
            public int RemainingOfficialOver { get { return Get<int>("RemainingOfficialOver"); } set { Set("RemainingOfficialOver", value); } }
            public int RemainingAgreedOver { get { return Get<int>("RemainingAgreedOver"); } set { Set("RemainingAgreedOver", value); } }
            public short RemainingDailyMission { get { return Get<short>("RemainingDailyMission"); } set { Set("RemainingDailyMission", value); } }
            public int CumulativeLack { get { return Get<int>("CumulativeLack"); } set { Set("CumulativeLack", value); } }
        }

        /// <summary>
        /// Holds profile periods for both kinds of profile. ProfileID holds either a UserProfileID
        /// or a WorkGroupProfileID, depending on which UserProfileTableAdapter method filled the
        /// table, and EndDate is computed rather than stored.
        /// </summary>
        public class UserWorkGroupProfileDataTable : TypedTable<UserWorkGroupProfileRow>
        {
            public UserWorkGroupProfileDataTable()
                : base("UserWorkGroupProfile", "ProfileID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime))
            {
            }
        }

        public class UserWorkGroupProfileRow : TypedRow
        {
            public UserWorkGroupProfileRow(DataRowBuilder builder) : base(builder) { }
            public int ProfileID { get { return Get<int>("ProfileID"); } set { Set("ProfileID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            /// <summary>
            /// A null EndDate marks the latest profile, because no later profile exists to close
            /// it.
            /// </summary>
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds calendars assigned to a work group over time. EndDate may be null for an
        /// assignment that is still open.
        /// </summary>
        public class WorkGroupCalendarDataTable : TypedTable<WorkGroupCalendarRow>
        {
            public WorkGroupCalendarDataTable()
                : base("WorkGroupCalendar", "CalendarID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupCalendarRow : TypedRow
        {
            public WorkGroupCalendarRow(DataRowBuilder builder) : base(builder) { }
            public int CalendarID { get { return Get<int>("CalendarID"); } set { Set("CalendarID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Holds the work items of a shift item, filled from either WorkItem or UserTempWorkItem in
        /// StartTime order.
        /// </summary>
        public class WorkItemDataTable : TypedTable<WorkItemRow>
        {
            public WorkItemDataTable()
                : base("WorkItem", "StartTime", typeof(int), "Length", typeof(int), "WorkTypeID", typeof(byte), "FirstValue", typeof(int))
            {
            }
        }

        public class WorkItemRow : TypedRow
        {
            public WorkItemRow(DataRowBuilder builder) : base(builder) { }
            public int StartTime { get { return Get<int>("StartTime"); } set { Set("StartTime", value); } }
            public int Length { get { return Get<int>("Length"); } set { Set("Length", value); } }
            public byte WorkTypeID { get { return Get<byte>("WorkTypeID"); } set { Set("WorkTypeID", value); } }
            public int FirstValue { get { return Get<int>("FirstValue"); } set { Set("FirstValue", value); } }
            /// <summary>
            /// FirstValue may be null, so check it before reading FirstValue.
            /// </summary>
            public bool IsFirstValueNull() { return IsNull("FirstValue"); }
        }

    }
}

namespace Minolin.Time.Process.ProcessDataSetTableAdapters
{
    public class CalendarDayTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the stored days of one calendar from start (inclusive) to end (exclusive), in
        /// date order. The arguments come end before start. With start at day D and end at D+7, the
        /// result holds at most the seven days D to D+6.
        /// </summary>
        public ProcessDataSet.CalendarDayDataTable GetCalendarDay(int? calendarID, DateTime end, DateTime start)
        {
            return Fill(new ProcessDataSet.CalendarDayDataTable(), "SELECT [Date], HolidayTypeID FROM CalendarDay WHERE CalendarID = @CalendarID AND [Date] >= @Start AND [Date] < @End ORDER BY [Date]", "@CalendarID", calendarID, "@End", end, "@Start", start);
        }

    }

    /// <summary>
    /// Groups single-value queries that share no table type. Each one returns a single scalar,
    /// typed nullable where SQL can produce NULL.
    /// </summary>
    public class CommonQueries : TableAdapterBase
    {
        /// <summary>
        /// Sums OccuredValue for one subject code from start onward, with no upper bound. SUM over
        /// zero rows gives NULL, so a null result means nothing was recorded, not a total of zero.
        /// </summary>
        public int? GetTotalDailyInfo(int userID, DateTime start, int subjectCode)
        {
            return Scalar<int?>("SELECT SUM(OccuredValue) FROM DailyOccuredItems WHERE UserID = @UserID AND [Date] >= @Start AND SubjectCode = @SubjectCode", "@UserID", userID, "@Start", start, "@SubjectCode", subjectCode);
        }

        /// <summary>
        /// Returns the year-to-date total of daily vacation: rows up to and including date whose
        /// calendar year equals date's year, for laws under the same four ParentID values that
        /// LawTableAdapter.GetDailyVacation lists. The two lists have to change together. For a
        /// date late in a year, the sum covers every day of that year up to the date.
        /// </summary>
        public int? GetTotalDailyVacation(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT SUM(d.OccuredValue) FROM DailyOccuredItems d JOIN Law l ON l.LawID = d.SubjectCode WHERE d.UserID = @UserID AND d.[Date] <= @Date AND l.ParentID IN (10, 50, 60, 80) AND YEAR(d.[Date]) = YEAR(@Date)", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Follows the same year-to-date rule as GetTotalDailyVacation, but over the ParentID set
        /// that LawTableAdapter.GetHourlyVacation uses. The result is null when nothing matched.
        /// </summary>
        public int? GetTotalHourlyVacation(int userID, DateTime date)
        {
            return Scalar<int?>("SELECT SUM(d.OccuredValue) FROM DailyOccuredItems d JOIN Law l ON l.LawID = d.SubjectCode WHERE d.UserID = @UserID AND d.[Date] <= @Date AND l.ParentID IN (30, 61, 70, 83) AND YEAR(d.[Date]) = YEAR(@Date)", "@UserID", userID, "@Date", date);
        }

        /// <summary>
        /// This is not a sum. It returns RemainingMedicalVacation from the latest UserDailyInfo row
        /// on or before date, or null when no such row exists.
        /// </summary>
        public int? GetTotalMedicalVacation(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT TOP 1 RemainingMedicalVacation FROM UserDailyInfo WHERE UserID = @UserID AND [Date] <= @Date ORDER BY [Date] DESC", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Reads the day part of the work-year start from the user's organization, reached through
        /// the user's office. The result is null when the user, office or organization row is
        /// missing, or when the value itself is null.
        /// </summary>
        public byte? GetWorkYearStartDay(int userID)
        {
            return Scalar<byte?>("SELECT o.WorkYearStartDay FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID JOIN Organization o ON o.OrganizationID = f.OrganizationID WHERE u.UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Returns the month counterpart of GetWorkYearStartDay, read through the same joins by a
        /// separate query.
        /// </summary>
        public byte? GetWorkYearStartMonth(int userID)
        {
            return Scalar<byte?>("SELECT o.WorkYearStartMonth FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID JOIN Organization o ON o.OrganizationID = f.OrganizationID WHERE u.UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Returns the setting's raw text, and the caller turns it into a flag. The setting name is
        /// fixed in the SQL literal.
        /// </summary>
        public string IsDualTerraficDetectionAllowed()
        {
            return Scalar<string>("SELECT SettingValue FROM Setting WHERE SettingName = 'IsDualTrafficDetectionAllowed'");
        }

        /// <summary>
        /// Returns the raw text of the MaxDualTrafficDuration setting, which the caller converts.
        /// </summary>
        public string MaxDualTerraficDurtion()
        {
            return Scalar<string>("SELECT SettingValue FROM Setting WHERE SettingName = 'MaxDualTrafficDuration'");
        }

        /// <summary>
        /// Returns the raw text of the DailyProcessType setting.
        /// </summary>
        public string DailyProcessType()
        {
            return Scalar<string>("SELECT SettingValue FROM Setting WHERE SettingName = 'DailyProcessType'");
        }

        /// <summary>
        /// Returns the user's UserStatusID from the User table.
        /// </summary>
        public byte? GetBodyStatusID(int userID)
        {
            return Scalar<byte?>("SELECT UserStatusID FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Returns the WorkGroupID of the latest UserWorkGroup row starting on or before date,
        /// chosen by StartDate alone. UserWorkGroupProfileTableAdapter.GetWorkGroupByDate runs the
        /// same query.
        /// </summary>
        public int? GetWorkGroupID(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT TOP 1 WorkGroupID FROM UserWorkGroup WHERE UserID = @UserID AND StartDate <= @Date ORDER BY StartDate DESC", "@Date", date, "@UserID", userID);
        }

    }

    public class CustomerUserDailyInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the newest UserDailyInfo row dated on or before the database server's current
        /// date, so rows already written for later days are skipped. The table is empty when the
        /// user has no such row.
        /// </summary>
        public ProcessDataSet.CustomerUserDailyInfoDataTable GetData(int userID)
        {
            return Fill(new ProcessDataSet.CustomerUserDailyInfoDataTable(), "SELECT TOP 1 RemainingVacationToYearEnd, RemainingRightfulVacation AS RemainingVacation, DailySpentIncentiveVacation AS SpentIncentiveVacation, RemainingIncentiveVacation, TotalSpentSavedVacation, RemainingMedicalVacation FROM UserDailyInfo WHERE UserID = @UserID AND [Date] <= CAST(GETDATE() AS date) ORDER BY [Date] DESC", "@UserID", userID);
        }

    }

    public class DailyOccuredItemsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes a user's items dated from start (inclusive) to end (exclusive). With start at
        /// day D and end at D+1, only day D's items are removed.
        /// </summary>
        public int DeleteData(DateTime start, DateTime end, int userID)
        {
            return Execute("DELETE FROM DailyOccuredItems WHERE UserID = @UserID AND [Date] >= @Start AND [Date] < @End", "@Start", start, "@End", end, "@UserID", userID);
        }

        /// <summary>
        /// Writes one item. coefficient and holidayTypeID are typed object while the other
        /// arguments are typed values, and all of them are passed through as named parameters.
        /// </summary>
        public int InsertData(int subjectCode, int specialTimeID, DateTime date, int occuredValue, object coefficient, int userID, object holidayTypeID)
        {
            return Execute("INSERT INTO DailyOccuredItems (SubjectCode, SpecialTimeID, [Date], OccuredValue, Coefficient, UserID, HolidayTypeID) VALUES (@SubjectCode, @SpecialTimeID, @Date, @OccuredValue, @Coefficient, @UserID, @HolidayTypeID)", "@SubjectCode", subjectCode, "@SpecialTimeID", specialTimeID, "@Date", date, "@OccuredValue", occuredValue, "@Coefficient", coefficient, "@UserID", userID, "@HolidayTypeID", holidayTypeID);
        }

    }

    public class EmploymentHistoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns employment periods that overlap the window: a period counts when it starts
        /// before end and is either open or ends after start. A period ending exactly at start is
        /// left out, because EndDate &gt; Start is false; one starting exactly at start is kept.
        /// </summary>
        public ProcessDataSet.EmploymentHistoryDataTable GetEmploymentHistory(DateTime end, DateTime start, int userID)
        {
            return Fill(new ProcessDataSet.EmploymentHistoryDataTable(), "SELECT EmploymentTypeID, StartDate, EndDate FROM EmploymentHistory WHERE UserID = @UserID AND StartDate < @End AND (EndDate IS NULL OR EndDate > @Start) ORDER BY StartDate", "@End", end, "@Start", start, "@UserID", userID);
        }

    }

    /// <summary>
    /// All of its queries return the same three columns. They differ in where the law values come
    /// from and in how the profile is chosen.
    /// </summary>
    public class LastLawProfileDetailTableAdapter : TableAdapterBase
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Returns the values of the work group's latest profile that starts on or before date.
        /// When no such profile exists, the subquery yields NULL, the equality matches nothing and
        /// the table is empty.
        /// </summary>
        public ProcessDataSet.LastLawProfileDetailDataTable GetLastLawProfile(int workGroupID, DateTime date)
        {
            return Fill(new ProcessDataSet.LastLawProfileDetailDataTable(), "SELECT d.LawID, d.Value, l.ControlTypeID FROM WorkGroupProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE d.WorkGroupProfileID = (SELECT TOP 1 WorkGroupProfileID FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Date ORDER BY StartDate DESC)", "@WorkGroupID", workGroupID, "@Date", date);
        }

        /// <summary>
        /// Prefers the user's own profile. The first branch returns the user's latest profile on or
        /// before date, and the second returns the work group's latest profile only when NOT EXISTS
        /// finds no user profile by that date, so the branches never both contribute. A user
        /// profile with no detail rows gives an empty table, not the group's values.
        /// </summary>
        public ProcessDataSet.LastLawProfileDetailDataTable GetLawProfileByDate(int workGroupID, DateTime date, int userID)
        {
            return Fill(new ProcessDataSet.LastLawProfileDetailDataTable(), "SELECT d.LawID, d.Value, l.ControlTypeID FROM UserProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE d.UserProfileID = (SELECT TOP 1 UserProfileID FROM UserProfile WHERE UserID = @UserID AND StartDate <= @Date ORDER BY StartDate DESC) UNION ALL SELECT d.LawID, d.Value, l.ControlTypeID FROM WorkGroupProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE NOT EXISTS (SELECT 1 FROM UserProfile WHERE UserID = @UserID AND StartDate <= @Date) AND d.WorkGroupProfileID = (SELECT TOP 1 WorkGroupProfileID FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Date ORDER BY StartDate DESC)", "@WorkGroupID", workGroupID, "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Runs the user branch of GetLawProfileByDate alone, with no fallback to the work group.
        /// </summary>
        public ProcessDataSet.LastLawProfileDetailDataTable GetUserProfileByDate(DateTime date, int userID)
        {
            return Fill(new ProcessDataSet.LastLawProfileDetailDataTable(), "SELECT d.LawID, d.Value, l.ControlTypeID FROM UserProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE d.UserProfileID = (SELECT TOP 1 UserProfileID FROM UserProfile WHERE UserID = @UserID AND StartDate <= @Date ORDER BY StartDate DESC)", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Returns the values of one UserProfileID, such as a ProfileID listed by
        /// UserProfileTableAdapter.GetUserProfile.
        /// </summary>
        public ProcessDataSet.LastLawProfileDetailDataTable GetLawProfileByUserProfileID(int profileID)
        {
            return Fill(new ProcessDataSet.LastLawProfileDetailDataTable(), "SELECT d.LawID, d.Value, l.ControlTypeID FROM UserProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE d.UserProfileID = @ProfileID", "@ProfileID", profileID);
        }

        /// <summary>
        /// Returns the values of one WorkGroupProfileID, such as a ProfileID listed by
        /// UserProfileTableAdapter.GetWorkGroupProfile.
        /// </summary>
        public ProcessDataSet.LastLawProfileDetailDataTable GetLawProfileByWorkGroupProfileID(int profileID)
        {
            return Fill(new ProcessDataSet.LastLawProfileDetailDataTable(), "SELECT d.LawID, d.Value, l.ControlTypeID FROM WorkGroupProfileDetail d JOIN Law l ON l.LawID = d.LawID WHERE d.WorkGroupProfileID = @ProfileID", "@ProfileID", profileID);
        }

    }

    public class UserWorkGroupProfileTableAdapter : TableAdapterBase
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Runs the same query as CommonQueries.GetWorkGroupID: the latest UserWorkGroup row
        /// starting on or before date, or null when the user has none.
        /// </summary>
        public int? GetWorkGroupByDate(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT TOP 1 WorkGroupID FROM UserWorkGroup WHERE UserID = @UserID AND StartDate <= @Date ORDER BY StartDate DESC", "@Date", date, "@UserID", userID);
        }

    }

    public class LawTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns laws under ParentID 320. A lawType of 0 switches off the type filter, so 0
        /// returns every such law and any other value returns only laws of that LawTypeID. Child is
        /// fixed at 0.
        /// </summary>
        public ProcessDataSet.LawDataTable GetDailyMission(byte lawType)
        {
            return Fill(new ProcessDataSet.LawDataTable(), "SELECT LawID, LawName, Caption, 0 AS Child FROM Law WHERE ParentID = 320 AND (@LawType = 0 OR LawTypeID = @LawType)", "@LawType", lawType);
        }

        /// <summary>
        /// Works like GetDailyMission, but under ParentID 300.
        /// </summary>
        public ProcessDataSet.LawDataTable GetHourlyMission(byte lawType)
        {
            return Fill(new ProcessDataSet.LawDataTable(), "SELECT LawID, LawName, Caption, 0 AS Child FROM Law WHERE ParentID = 300 AND (@LawType = 0 OR LawTypeID = @LawType)", "@LawType", lawType);
        }

        /// <summary>
        /// Returns laws under the same four ParentID values that
        /// CommonQueries.GetTotalDailyVacation sums over, with Child carrying each law's ParentID
        /// so rows can be told apart by parent. A lawType of 0 means all types.
        /// </summary>
        public ProcessDataSet.LawDataTable GetDailyVacation(byte lawType)
        {
            return Fill(new ProcessDataSet.LawDataTable(), "SELECT LawID, LawName, Caption, ParentID AS Child FROM Law WHERE ParentID IN (10, 50, 60, 80) AND (@LawType = 0 OR LawTypeID = @LawType)", "@LawType", lawType);
        }

        /// <summary>
        /// Returns the hourly counterpart of GetDailyVacation, over the ParentID set that
        /// CommonQueries.GetTotalHourlyVacation uses.
        /// </summary>
        public ProcessDataSet.LawDataTable GetHourlyVacation(byte lawType)
        {
            return Fill(new ProcessDataSet.LawDataTable(), "SELECT LawID, LawName, Caption, ParentID AS Child FROM Law WHERE ParentID IN (30, 61, 70, 83) AND (@LawType = 0 OR LawTypeID = @LawType)", "@LawType", lawType);
        }

    }

    public class ProcessDailyInfoTableAdapter : TableAdapterBase
    {
        public ProcessDataSet.ProcessDailyInfoDataTable GetData(int userID)
        {
            // A SELECT without FROM always produces exactly one row, even for an unknown user,
            // with each column from its own subquery. StartDate is the earliest employment start
            // and FirstDate the earliest daily-info date. LastDate is the latest daily-info date
            // or, through ISNULL, the server's current date, so LastDate is never null.
            return Fill(new ProcessDataSet.ProcessDailyInfoDataTable(), "SELECT (SELECT MIN(StartDate) FROM EmploymentHistory WHERE UserID = @UserID) AS StartDate, (SELECT MIN([Date]) FROM UserDailyInfo WHERE UserID = @UserID) AS FirstDate, (SELECT InvalidProcessDate FROM [User] WHERE UserID = @UserID) AS [Date], ISNULL((SELECT MAX([Date]) FROM UserDailyInfo WHERE UserID = @UserID), CAST(GETDATE() AS date)) AS LastDate", "@UserID", userID);
        }

    }

    public class ProcessedUserShiftTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns user shift assignments that overlap the window, using the same rule as the
        /// employment history query. The arguments come end before start.
        /// </summary>
        public ProcessDataSet.ProcessedUserShiftDataTable GetProcessedShifts(int userID, DateTime end, DateTime start)
        {
            return Fill(new ProcessDataSet.ProcessedUserShiftDataTable(), "SELECT ShiftID, StartDate, EndDate, Offset, IsTemporary FROM UserShift WHERE UserID = @UserID AND StartDate < @End AND (EndDate IS NULL OR EndDate > @Start) ORDER BY StartDate", "@UserID", userID, "@End", end, "@Start", start);
        }

    }

    public class ProcessedWorkGroupShiftTableAdapter : TableAdapterBase
    {
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Fills the caller's table instead of a new one. When ClearBeforeFill is false, rows
        /// already in the table are not removed, and the returned table.Count includes any rows
        /// that remain.
        /// </summary>
        public int FillProcessedShift(ProcessDataSet.ProcessedWorkGroupShiftDataTable table, DateTime start, DateTime end, int workGroupID)
        {
            // Clearing has to happen before Fill; clearing afterwards would throw away the rows
            // just read.
            if (ClearBeforeFill)
                table.Clear();
            Fill(table, "SELECT ShiftID, StartDate, EndDate, Offset, IsTemporary FROM WorkGroupShift WHERE WorkGroupID = @WorkGroupID AND StartDate < @End AND (EndDate IS NULL OR EndDate > @Start) ORDER BY StartDate", "@Start", start, "@End", end, "@WorkGroupID", workGroupID);
            return table.Count;
        }

    }

    public class ProcessedWorkGroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Merges permanent UserWorkGroup memberships and temporary UserTemporaryWorkGroup
        /// memberships that overlap the window, with IsTemporary 0 or 1 marking the source. Column
        /// names come from the first SELECT. ORDER BY sorts the combined rows, so a temporary row
        /// can fall between permanent ones, and their periods may overlap.
        /// </summary>
        public ProcessDataSet.ProcessedWorkGroupDataTable GetProcessedWorkGroup(DateTime start, DateTime end, int userID)
        {
            return Fill(new ProcessDataSet.ProcessedWorkGroupDataTable(), "SELECT uw.WorkGroupID, CAST(0 AS bit) AS IsTemporary, w.ShiftTypeID, uw.StartDate, uw.EndDate FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = @UserID AND uw.StartDate < @End AND (uw.EndDate IS NULL OR uw.EndDate > @Start) UNION ALL SELECT t.WorkGroupID, CAST(1 AS bit), w.ShiftTypeID, t.StartDate, t.EndDate FROM UserTemporaryWorkGroup t JOIN WorkGroup w ON w.WorkGroupID = t.WorkGroupID WHERE t.UserID = @UserID AND t.StartDate < @End AND (t.EndDate IS NULL OR t.EndDate > @Start) ORDER BY StartDate", "@Start", start, "@End", end, "@UserID", userID);
        }

    }

    public class RequestTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns approved requests (Status 1) on which the user is selected and which overlap the
        /// window: StartDate before end and EndDate after start. EndDate is compared directly, so a
        /// request with a null EndDate never matches.
        /// </summary>
        public ProcessDataSet.RequestDataTable GetRequest(int userID, DateTime end, DateTime start)
        {
            return Fill(new ProcessDataSet.RequestDataTable(), "SELECT r.StartDate, r.EndDate, r.LawSubTypeID AS RequestSubTypeID, r.LawTypeID AS RequestTypeID, ISNULL(r.VerifyDate, r.RequestDate) AS RequestVerifyDate, r.RequestID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.Status = 1 AND r.StartDate < @End AND r.EndDate > @Start ORDER BY r.StartDate", "@UserID", userID, "@End", end, "@Start", start);
        }

        /// <summary>
        /// Works like GetRequest, but also keeps requests with a null Status, plus the request
        /// whose id is requestID whatever its status. A null requestID makes that equality unknown,
        /// so only rows with Status 1 or a null Status come back.
        /// </summary>
        public ProcessDataSet.RequestDataTable GetDataWithNotProceeded(int userID, DateTime end, DateTime start, int? requestID)
        {
            return Fill(new ProcessDataSet.RequestDataTable(), "SELECT r.StartDate, r.EndDate, r.LawSubTypeID AS RequestSubTypeID, r.LawTypeID AS RequestTypeID, ISNULL(r.VerifyDate, r.RequestDate) AS RequestVerifyDate, r.RequestID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND (r.Status = 1 OR r.Status IS NULL OR r.RequestID = @RequestID) AND r.StartDate < @End AND r.EndDate > @Start ORDER BY r.StartDate", "@UserID", userID, "@End", end, "@Start", start, "@RequestID", requestID);
        }

        /// <summary>
        /// Returns requests of LawTypeID 1 and the given subtype whose Status is null or 1. They
        /// are picked by StartDate alone within start inclusive and end exclusive, not by overlap,
        /// and there is no ORDER BY.
        /// </summary>
        public ProcessDataSet.RequestDataTable GetNonRejectedTrafficRequests(int userID, int requestSubTypeID, DateTime end, DateTime start)
        {
            return Fill(new ProcessDataSet.RequestDataTable(), "SELECT r.StartDate, r.EndDate, r.LawSubTypeID AS RequestSubTypeID, r.LawTypeID AS RequestTypeID, ISNULL(r.VerifyDate, r.RequestDate) AS RequestVerifyDate, r.RequestID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.LawTypeID = 1 AND r.LawSubTypeID = @RequestSubTypeID AND (r.Status IS NULL OR r.Status = 1) AND r.StartDate >= @Start AND r.StartDate < @End", "@UserID", userID, "@RequestSubTypeID", requestSubTypeID, "@End", end, "@Start", start);
        }

        /// <summary>
        /// Returns every LawTypeID 1 request for the user that starts on or after date, with no
        /// status filter, no upper bound and no ordering.
        /// </summary>
        public ProcessDataSet.RequestDataTable GetTrafficRequests(int userID, DateTime date)
        {
            return Fill(new ProcessDataSet.RequestDataTable(), "SELECT r.StartDate, r.EndDate, r.LawSubTypeID AS RequestSubTypeID, r.LawTypeID AS RequestTypeID, ISNULL(r.VerifyDate, r.RequestDate) AS RequestVerifyDate, r.RequestID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.LawTypeID = 1 AND r.StartDate >= @Date", "@UserID", userID, "@Date", date);
        }

        /// <summary>
        /// Returns the LawTypeID of an approved type 2 or 3 request that covers date (StartDate on
        /// or before it, EndDate after it), or null when there is none. TOP 1 has no ORDER BY, so
        /// when several requests match, which one is returned is not fixed.
        /// </summary>
        public int? GetUserInVacationMission(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT TOP 1 r.LawTypeID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.Status = 1 AND r.LawTypeID IN (2, 3) AND r.StartDate <= @Date AND r.EndDate > @Date", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Sums Duration over approved requests of the subtype that start on or after start, with
        /// no upper bound. The result is null when none match.
        /// </summary>
        public int? GetTotalValue(int userID, int requestSubTypeID, DateTime start)
        {
            return Scalar<int?>("SELECT SUM(r.Duration) FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.LawSubTypeID = @RequestSubTypeID AND r.Status = 1 AND r.StartDate >= @Start", "@UserID", userID, "@RequestSubTypeID", requestSubTypeID, "@Start", start);
        }

    }

    public class ShiftItemTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the items of one shift in StartTime order.
        /// </summary>
        public ProcessDataSet.ShiftItemDataTable GetShiftItemsByShiftID(int shiftID)
        {
            return Fill(new ProcessDataSet.ShiftItemDataTable(), "SELECT ShiftItemID, StartTime, Length FROM ShiftItem WHERE ShiftID = @ShiftID ORDER BY StartTime", "@ShiftID", shiftID);
        }

    }

    /// <summary>
    /// Offers three lookups of work items by a shift item key, all in StartTime order.
    /// </summary>
    public class WorkItemTableAdapter : TableAdapterBase
    {
        public ProcessDataSet.WorkItemDataTable GetWorkItemByShiftItemID(int shiftItemID)
        {
            return Fill(new ProcessDataSet.WorkItemDataTable(), "SELECT StartTime, Length, WorkTypeID, FirstValue FROM WorkItem WHERE ShiftItemID = @ShiftItemID ORDER BY StartTime", "@ShiftItemID", shiftItemID);
        }

        public ProcessDataSet.WorkItemDataTable GetUserTempWorkItemByTempShiftItemID(int shiftItemID)
        {
            return Fill(new ProcessDataSet.WorkItemDataTable(), "SELECT StartTime, Length, WorkTypeID, FirstValue FROM UserTempWorkItem WHERE UserTempShiftItemID = @ShiftItemID ORDER BY StartTime", "@ShiftItemID", shiftItemID);
        }

        /// <summary>
        /// Reads the same WorkItem table by ShiftItemID as GetWorkItemByShiftItemID; only the user
        /// variant reads UserTempWorkItem by UserTempShiftItemID.
        /// </summary>
        public ProcessDataSet.WorkItemDataTable GetWorkGroupWorkItemByTempShiftItemID(int shiftItemID)
        {
            return Fill(new ProcessDataSet.WorkItemDataTable(), "SELECT StartTime, Length, WorkTypeID, FirstValue FROM WorkItem WHERE ShiftItemID = @ShiftItemID ORDER BY StartTime", "@ShiftItemID", shiftItemID);
        }

    }

    public class TrafficTableAdapter : TableAdapterBase
    {
        public ProcessDataSet.TrafficDataTable GetTraffic(DateTime end, DateTime start, int userID)
        {
            // Returns non-deleted records from start (inclusive) to end (exclusive), ordered by
            // date. TrafficID is cast to int to fit the table's int column, and TrafficTypeID is
            // aliased to the table's TrafficeTypeID spelling.
            return Fill(new ProcessDataSet.TrafficDataTable(), "SELECT CAST(TrafficID AS int) AS TrafficID, [Date], TrafficTypeID AS TrafficeTypeID FROM Traffic WHERE UserID = @UserID AND IsDeleted = 0 AND [Date] >= @Start AND [Date] < @End ORDER BY [Date]", "@End", end, "@Start", start, "@UserID", userID);
        }

    }

    public class UserDailyInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes every daily row of the user, with no date bound.
        /// </summary>
        public int DeleteDailyInfo(int userID)
        {
            return Execute("DELETE FROM UserDailyInfo WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Removes rows on or after date. Together with DeleteDataByStartDate at the same date, the
        /// two calls split a user's rows with no gap and no overlap.
        /// </summary>
        public int DeleteDataAfterDate(DateTime date, int userID)
        {
            return Execute("DELETE FROM UserDailyInfo WHERE UserID = @UserID AND [Date] >= @Date", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Removes rows strictly before date, so a row dated exactly on date stays.
        /// </summary>
        public int DeleteDataByStartDate(DateTime date, int userID)
        {
            return Execute("DELETE FROM UserDailyInfo WHERE UserID = @UserID AND [Date] < @Date", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Matches one exact date. The aliases map RemainingRightfulVacation,
        /// RemainingMiddleVacationCount and CumulativeMonthlyLack onto the table's column names.
        /// </summary>
        public ProcessDataSet.UserDailyInfoDataTable GetDataByDate(DateTime date, int userID)
        {
            return Fill(new ProcessDataSet.UserDailyInfoDataTable(), "SELECT DayStatusID, RemainingMedicalVacation, TotalSpentSavedVacation, RemainingRightfulVacation AS RemainingVacation, RemainingIncentiveVacation, RemainingMiddleVacationCount AS RemainingVacaionMiddle, RemainingNormalOver, RemainingWeekendOver, RemainingOfficialOver, RemainingAgreedOver, RemainingDailyMission, CumulativeMonthlyLack AS CumulativeLack FROM UserDailyInfo WHERE UserID = @UserID AND [Date] = @Date", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// Returns the earliest employment start, or null when the user has no employment history.
        /// </summary>
        public DateTime? GetEmploymentDate(int userID)
        {
            return Scalar<DateTime?>("SELECT MIN(StartDate) FROM EmploymentHistory WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// If any period has a null EndDate, COUNT(*) is greater than COUNT(EndDate), and the
        /// far-future literal stands for open employment; otherwise the result is the latest
        /// EndDate. For three periods with one open, 3 &gt; 2 gives the literal. With no rows, 0 is
        /// not greater than 0, MAX yields NULL, and the result is null.
        /// </summary>
        public DateTime? GetEmploymentEndDate(int userID)
        {
            return Scalar<DateTime?>("SELECT CASE WHEN COUNT(*) > COUNT(EndDate) THEN CAST('9999-12-31' AS datetime) ELSE MAX(EndDate) END FROM EmploymentHistory WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Returns the row count for that user and date. COUNT never yields NULL, so the value is 0
        /// or more.
        /// </summary>
        public int? IsDayExists(DateTime date, int userID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM UserDailyInfo WHERE UserID = @UserID AND [Date] = @Date", "@Date", date, "@UserID", userID);
        }

        /// <summary>
        /// The argument order follows the column list, with date first and userID fifth. UpdateData
        /// puts date and userID last, so calls to the two methods cannot share the same positional
        /// arguments.
        /// </summary>
        public int InsertData(object date, object month, object year, object week, object userID, object isValid, object dayStatus, object dayStatusID, object totalRightfulVacation, object lack, object incompleteTrafficLackCoef, object isMiddle, object remainingRightfulVacation, object remainingMiddleVacationCount, object spentSavedVacation, object totalSpentSavedVacation, object remainingVacationToYearEnd, object absenceEquiDeduction, object remainingMedicalVacation, object remainingNormalOver, object remainingOfficialOver, object remainingAgreedOver, object remainingDailyMission, object dailySpentIncentiveVacation, object remainingIncentiveVacation, object cumulativeMonthlyLack, object remainingMonthHourlyMission, object remainingWeekendOver)
        {
            return Execute("INSERT INTO UserDailyInfo ([Date], [Month], [Year], [Week], [UserID], [IsValid], [DayStatus], [DayStatusID], [TotalRightfulVacation], [Lack], [IncompleteTrafficLackCoef], [IsMiddle], [RemainingRightfulVacation], [RemainingMiddleVacationCount], [SpentSavedVacation], [TotalSpentSavedVacation], [RemainingVacationToYearEnd], [AbsenceEquiDeduction], [RemainingMedicalVacation], [RemainingNormalOver], [RemainingOfficialOver], [RemainingAgreedOver], [RemainingDailyMission], [DailySpentIncentiveVacation], [RemainingIncentiveVacation], [CumulativeMonthlyLack], [RemainingMonthHourlyMission], [RemainingWeekendOver]) VALUES (@Date, @Month, @Year, @Week, @UserID, @IsValid, @DayStatus, @DayStatusID, @TotalRightfulVacation, @Lack, @IncompleteTrafficLackCoef, @IsMiddle, @RemainingRightfulVacation, @RemainingMiddleVacationCount, @SpentSavedVacation, @TotalSpentSavedVacation, @RemainingVacationToYearEnd, @AbsenceEquiDeduction, @RemainingMedicalVacation, @RemainingNormalOver, @RemainingOfficialOver, @RemainingAgreedOver, @RemainingDailyMission, @DailySpentIncentiveVacation, @RemainingIncentiveVacation, @CumulativeMonthlyLack, @RemainingMonthHourlyMission, @RemainingWeekendOver)", "@Date", date, "@Month", month, "@Year", year, "@Week", week, "@UserID", userID, "@IsValid", isValid, "@DayStatus", dayStatus, "@DayStatusID", dayStatusID, "@TotalRightfulVacation", totalRightfulVacation, "@Lack", lack, "@IncompleteTrafficLackCoef", incompleteTrafficLackCoef, "@IsMiddle", isMiddle, "@RemainingRightfulVacation", remainingRightfulVacation, "@RemainingMiddleVacationCount", remainingMiddleVacationCount, "@SpentSavedVacation", spentSavedVacation, "@TotalSpentSavedVacation", totalSpentSavedVacation, "@RemainingVacationToYearEnd", remainingVacationToYearEnd, "@AbsenceEquiDeduction", absenceEquiDeduction, "@RemainingMedicalVacation", remainingMedicalVacation, "@RemainingNormalOver", remainingNormalOver, "@RemainingOfficialOver", remainingOfficialOver, "@RemainingAgreedOver", remainingAgreedOver, "@RemainingDailyMission", remainingDailyMission, "@DailySpentIncentiveVacation", dailySpentIncentiveVacation, "@RemainingIncentiveVacation", remainingIncentiveVacation, "@CumulativeMonthlyLack", cumulativeMonthlyLack, "@RemainingMonthHourlyMission", remainingMonthHourlyMission, "@RemainingWeekendOver", remainingWeekendOver);
        }

        /// <summary>
        /// Overwrites every value column of the row keyed by Date and UserID, and leaves those two
        /// key columns unchanged. If no row has that key, nothing is written.
        /// </summary>
        public int UpdateData(object month, object year, object week, object isValid, object dayStatus, object dayStatusID, object totalRightfulVacation, object lack, object incompleteTrafficLackCoef, object isMiddle, object remainingRightfulVacation, object remainingMiddleVacationCount, object spentSavedVacation, object totalSpentSavedVacation, object remainingVacationToYearEnd, object absenceEquiDeduction, object remainingMedicalVacation, object remainingNormalOver, object remainingOfficialOver, object remainingAgreedOver, object remainingDailyMission, object dailySpentIncentiveVacation, object remainingIncentiveVacation, object cumulativeMonthlyLack, object remainingMonthHourlyMission, object remainingWeekendOver, object date, object userID)
        {
            return Execute("UPDATE UserDailyInfo SET [Month] = @Month, [Year] = @Year, [Week] = @Week, [IsValid] = @IsValid, [DayStatus] = @DayStatus, [DayStatusID] = @DayStatusID, [TotalRightfulVacation] = @TotalRightfulVacation, [Lack] = @Lack, [IncompleteTrafficLackCoef] = @IncompleteTrafficLackCoef, [IsMiddle] = @IsMiddle, [RemainingRightfulVacation] = @RemainingRightfulVacation, [RemainingMiddleVacationCount] = @RemainingMiddleVacationCount, [SpentSavedVacation] = @SpentSavedVacation, [TotalSpentSavedVacation] = @TotalSpentSavedVacation, [RemainingVacationToYearEnd] = @RemainingVacationToYearEnd, [AbsenceEquiDeduction] = @AbsenceEquiDeduction, [RemainingMedicalVacation] = @RemainingMedicalVacation, [RemainingNormalOver] = @RemainingNormalOver, [RemainingOfficialOver] = @RemainingOfficialOver, [RemainingAgreedOver] = @RemainingAgreedOver, [RemainingDailyMission] = @RemainingDailyMission, [DailySpentIncentiveVacation] = @DailySpentIncentiveVacation, [RemainingIncentiveVacation] = @RemainingIncentiveVacation, [CumulativeMonthlyLack] = @CumulativeMonthlyLack, [RemainingMonthHourlyMission] = @RemainingMonthHourlyMission, [RemainingWeekendOver] = @RemainingWeekendOver WHERE [Date] = @Date AND UserID = @UserID", "@Month", month, "@Year", year, "@Week", week, "@IsValid", isValid, "@DayStatus", dayStatus, "@DayStatusID", dayStatusID, "@TotalRightfulVacation", totalRightfulVacation, "@Lack", lack, "@IncompleteTrafficLackCoef", incompleteTrafficLackCoef, "@IsMiddle", isMiddle, "@RemainingRightfulVacation", remainingRightfulVacation, "@RemainingMiddleVacationCount", remainingMiddleVacationCount, "@SpentSavedVacation", spentSavedVacation, "@TotalSpentSavedVacation", totalSpentSavedVacation, "@RemainingVacationToYearEnd", remainingVacationToYearEnd, "@AbsenceEquiDeduction", absenceEquiDeduction, "@RemainingMedicalVacation", remainingMedicalVacation, "@RemainingNormalOver", remainingNormalOver, "@RemainingOfficialOver", remainingOfficialOver, "@RemainingAgreedOver", remainingAgreedOver, "@RemainingDailyMission", remainingDailyMission, "@DailySpentIncentiveVacation", dailySpentIncentiveVacation, "@RemainingIncentiveVacation", remainingIncentiveVacation, "@CumulativeMonthlyLack", cumulativeMonthlyLack, "@RemainingMonthHourlyMission", remainingMonthHourlyMission, "@RemainingWeekendOver", remainingWeekendOver, "@Date", date, "@UserID", userID);
        }

    }

    public class UserMonthlyInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns the number of rows for the user, month and year. A result of 0 means UpdateData
        /// and UpdateRedeemableVacation would match nothing, and InsertData has to create the row.
        /// </summary>
        public int? IsMonthExists(int userID, object month, object year)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM UserMonthlyInfo WHERE UserID = @UserID AND [Month] = @Month AND [Year] = @Year", "@UserID", userID, "@Month", month, "@Year", year);
        }

        /// <summary>
        /// Changes only RedeemableVacation of an existing month row; every other column keeps its
        /// value.
        /// </summary>
        public int UpdateRedeemableVacation(int redeemableVacation, int userID, object month, object year)
        {
            return Execute("UPDATE UserMonthlyInfo SET RedeemableVacation = @RedeemableVacation WHERE UserID = @UserID AND [Month] = @Month AND [Year] = @Year", "@RedeemableVacation", redeemableVacation, "@UserID", userID, "@Month", month, "@Year", year);
        }

        /// <summary>
        /// Creates the month row. The key arguments come first here, while UpdateData takes them
        /// last.
        /// </summary>
        public int InsertData(object userID, object month, object year, object redeemableVacation, object totalIncentiveVacation, object totalPunitiveLack, object totalIncentiveOver, object totalRedeemedVacation, object punitiveLackCoef, object incentiveOverCoef)
        {
            return Execute("INSERT INTO UserMonthlyInfo (UserID, [Month], [Year], RedeemableVacation, TotalIncentiveVacation, TotalPunitiveLack, TotalIncentiveOver, TotalRedeemedVacation, PunitiveLackCoef, IncentiveOverCoef) VALUES (@UserID, @Month, @Year, @RedeemableVacation, @TotalIncentiveVacation, @TotalPunitiveLack, @TotalIncentiveOver, @TotalRedeemedVacation, @PunitiveLackCoef, @IncentiveOverCoef)", "@UserID", userID, "@Month", month, "@Year", year, "@RedeemableVacation", redeemableVacation, "@TotalIncentiveVacation", totalIncentiveVacation, "@TotalPunitiveLack", totalPunitiveLack, "@TotalIncentiveOver", totalIncentiveOver, "@TotalRedeemedVacation", totalRedeemedVacation, "@PunitiveLackCoef", punitiveLackCoef, "@IncentiveOverCoef", incentiveOverCoef);
        }

        /// <summary>
        /// Overwrites all seven value columns of the month row matched by UserID, Month and Year.
        /// </summary>
        public int UpdateData(object redeemableVacation, object totalIncentiveVacation, object totalPunitiveLack, object totalIncentiveOver, object totalRedeemedVacation, object punitiveLackCoef, object incentiveOverCoef, object userID, object month, object year)
        {
            return Execute("UPDATE UserMonthlyInfo SET RedeemableVacation = @RedeemableVacation, TotalIncentiveVacation = @TotalIncentiveVacation, TotalPunitiveLack = @TotalPunitiveLack, TotalIncentiveOver = @TotalIncentiveOver, TotalRedeemedVacation = @TotalRedeemedVacation, PunitiveLackCoef = @PunitiveLackCoef, IncentiveOverCoef = @IncentiveOverCoef WHERE UserID = @UserID AND [Month] = @Month AND [Year] = @Year", "@RedeemableVacation", redeemableVacation, "@TotalIncentiveVacation", totalIncentiveVacation, "@TotalPunitiveLack", totalPunitiveLack, "@TotalIncentiveOver", totalIncentiveOver, "@TotalRedeemedVacation", totalRedeemedVacation, "@PunitiveLackCoef", punitiveLackCoef, "@IncentiveOverCoef", incentiveOverCoef, "@UserID", userID, "@Month", month, "@Year", year);
        }

    }

    public class UserYearlyInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns SavedVacation of the year row, or null when there is no row or the value is
        /// null.
        /// </summary>
        public int? GetSavedVacation(int userID, short year)
        {
            return Scalar<int?>("SELECT SavedVacation FROM UserYearlyInfo WHERE UserID = @UserID AND [Year] = @Year", "@UserID", userID, "@Year", year);
        }

        /// <summary>
        /// Creates the year row without checking first; IsYearExists reports whether the row
        /// already exists.
        /// </summary>
        public int InsertData(int userID, short year, int savedVacation)
        {
            return Execute("INSERT INTO UserYearlyInfo (UserID, [Year], SavedVacation) VALUES (@UserID, @Year, @SavedVacation)", "@UserID", userID, "@Year", year, "@SavedVacation", savedVacation);
        }

        /// <summary>
        /// Returns the number of rows for the user and year, always 0 or more.
        /// </summary>
        public int? IsYearExists(int userID, short year)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM UserYearlyInfo WHERE UserID = @UserID AND [Year] = @Year", "@UserID", userID, "@Year", year);
        }

        /// <summary>
        /// Sets SavedVacation of an existing year row; if no row matches, nothing changes.
        /// </summary>
        public int UpdateData(int savedVacation, int userID, short year)
        {
            return Execute("UPDATE UserYearlyInfo SET SavedVacation = @SavedVacation WHERE UserID = @UserID AND [Year] = @Year", "@SavedVacation", savedVacation, "@UserID", userID, "@Year", year);
        }

    }

    public class UserProfileTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns profiles starting before end, each with EndDate computed as the StartDate of the
        /// next later profile. Profiles starting on days 1, 10 and 20 get ends 10, 20 and null.
        /// Profiles that ended before start are still returned.
        /// </summary>
        public ProcessDataSet.UserWorkGroupProfileDataTable GetUserProfile(int userID, DateTime end, DateTime start)
        {
            return Fill(new ProcessDataSet.UserWorkGroupProfileDataTable(), "SELECT p.UserProfileID AS ProfileID, p.StartDate, (SELECT MIN(n.StartDate) FROM UserProfile n WHERE n.UserID = p.UserID AND n.StartDate > p.StartDate) AS EndDate FROM UserProfile p WHERE p.UserID = @UserID AND p.StartDate < @End ORDER BY p.StartDate", "@UserID", userID, "@End", end, "@Start", start);
        }

        /// <summary>
        /// Works like GetUserProfile for a work group's profiles, with the same end computation.
        /// </summary>
        public ProcessDataSet.UserWorkGroupProfileDataTable GetWorkGroupProfile(int workGroupID, DateTime start, DateTime end)
        {
            return Fill(new ProcessDataSet.UserWorkGroupProfileDataTable(), "SELECT p.WorkGroupProfileID AS ProfileID, p.StartDate, (SELECT MIN(n.StartDate) FROM WorkGroupProfile n WHERE n.WorkGroupID = p.WorkGroupID AND n.StartDate > p.StartDate) AS EndDate FROM WorkGroupProfile p WHERE p.WorkGroupID = @WorkGroupID AND p.StartDate < @End ORDER BY p.StartDate", "@WorkGroupID", workGroupID, "@Start", start, "@End", end);
        }

    }

    /// <summary>
    /// Declares no queries beyond what TableAdapterBase provides.
    /// </summary>
    public class UserTempShiftTableAdapter : TableAdapterBase
    {
    }

    /// <summary>
    /// Declares no queries beyond what TableAdapterBase provides.
    /// </summary>
    public class WorkGroupTempShiftTableAdapter : TableAdapterBase
    {
    }

    public class WorkGroupCalendarTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns calendar assignments that overlap the window, by the same rule as the other
        /// period queries, in StartDate order.
        /// </summary>
        public ProcessDataSet.WorkGroupCalendarDataTable GetWorkGroupCalendar(int workGroupID, DateTime start, DateTime end)
        {
            return Fill(new ProcessDataSet.WorkGroupCalendarDataTable(), "SELECT CalendarID, StartDate, EndDate FROM WorkGroupCalendar WHERE WorkGroupID = @WorkGroupID AND StartDate < @End AND (EndDate IS NULL OR EndDate > @Start) ORDER BY StartDate", "@WorkGroupID", workGroupID, "@Start", start, "@End", end);
        }

    }

}
