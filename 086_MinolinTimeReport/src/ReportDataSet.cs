using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Report
{
    /// <summary>
    /// Hand-written typed DataSet: only the tables, columns and queries the code uses.
    /// </summary>
    public partial class ReportDataSet : DataSet
    {
        public class DailyOccuredItemsDataTable : TypedTable<DailyOccuredItemsRow>
        {
            public DailyOccuredItemsDataTable()
                : base("DailyOccuredItems", "InfoID", typeof(int), "SpecialTimeID", typeof(int), "HolidayTypeID", typeof(byte), "Length", typeof(int), "Coefficient", typeof(double))
            {
            }
        }

        public class DailyOccuredItemsRow : TypedRow
        {
            public DailyOccuredItemsRow(DataRowBuilder builder) : base(builder) { }
            public int InfoID { get { return Get<int>("InfoID"); } set { Set("InfoID", value); } }
            public int SpecialTimeID { get { return Get<int>("SpecialTimeID"); } set { Set("SpecialTimeID", value); } }
            public byte HolidayTypeID { get { return Get<byte>("HolidayTypeID"); } set { Set("HolidayTypeID", value); } }
            public int Length { get { return Get<int>("Length"); } set { Set("Length", value); } }
            public double Coefficient { get { return Get<double>("Coefficient"); } set { Set("Coefficient", value); } }
            public bool IsSpecialTimeIDNull() { return IsNull("SpecialTimeID"); }
            public bool IsHolidayTypeIDNull() { return IsNull("HolidayTypeID"); }
        }

        public class ReportTemplateDetailDataTable : TypedTable<ReportTemplateDetailRow>
        {
            public ReportTemplateDetailDataTable()
                : base("ReportTemplateDetail", "Sequence", typeof(int), "ColumnName", typeof(string), "OutputID", typeof(int), "IsExport", typeof(bool), "WithoutZeroValue", typeof(bool))
            {
            }
        }

        public class ReportTemplateDetailRow : TypedRow
        {
            public ReportTemplateDetailRow(DataRowBuilder builder) : base(builder) { }
            public int Sequence { get { return Get<int>("Sequence"); } set { Set("Sequence", value); } }
            public string ColumnName { get { return Get<string>("ColumnName"); } set { Set("ColumnName", value); } }
            public int OutputID { get { return Get<int>("OutputID"); } set { Set("OutputID", value); } }
            public bool IsExport { get { return Get<bool>("IsExport"); } set { Set("IsExport", value); } }
            public bool WithoutZeroValue { get { return Get<bool>("WithoutZeroValue"); } set { Set("WithoutZeroValue", value); } }
            public bool IsOutputIDNull() { return IsNull("OutputID"); }
        }

        public class UserDataTable : TypedTable<UserRow>
        {
            public UserDataTable()
                : base("User", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "CardLabel", typeof(string), "WorkGroupName", typeof(string), "OfficeName", typeof(string))
            {
            }
        }

        public class UserRow : TypedRow
        {
            public UserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public string CardLabel { get { return Get<string>("CardLabel"); } set { Set("CardLabel", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public string OfficeName { get { return Get<string>("OfficeName"); } set { Set("OfficeName", value); } }
            public bool IsCardLabelNull() { return IsNull("CardLabel"); }
            public bool IsWorkGroupNameNull() { return IsNull("WorkGroupName"); }
            public bool IsOfficeNameNull() { return IsNull("OfficeName"); }
        }

        public class UserDailyInfoDataTable : TypedTable<UserDailyInfoRow>
        {
            public UserDailyInfoDataTable()
                : base("UserDailyInfo", "Date", typeof(DateTime), "DayStatus", typeof(byte), "DayStatusID", typeof(int), "IsValid", typeof(bool), "IsMiddle", typeof(bool), "TotalLack", typeof(int), "TotalLackCoef", typeof(double), "TotalVacation", typeof(int))
            {
            }
        }

        public class UserDailyInfoRow : TypedRow
        {
            public UserDailyInfoRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte DayStatus { get { return Get<byte>("DayStatus"); } set { Set("DayStatus", value); } }
            public int DayStatusID { get { return Get<int>("DayStatusID"); } set { Set("DayStatusID", value); } }
            public bool IsValid { get { return Get<bool>("IsValid"); } set { Set("IsValid", value); } }
            public bool IsMiddle { get { return Get<bool>("IsMiddle"); } set { Set("IsMiddle", value); } }
            public int TotalLack { get { return Get<int>("TotalLack"); } set { Set("TotalLack", value); } }
            public double TotalLackCoef { get { return Get<double>("TotalLackCoef"); } set { Set("TotalLackCoef", value); } }
            public int TotalVacation { get { return Get<int>("TotalVacation"); } set { Set("TotalVacation", value); } }
        }

    }
}

namespace Minolin.Time.Report.ReportDataSetTableAdapters
{
    public class UserTableAdapter : TableAdapterBase
    {
        public ReportDataSet.UserDataTable GetUsers(byte? dayType, int? positionID, int? officeID, int? zoneID, string personelCode, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@PositionID IS NULL OR u.PositionID = @PositionID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) ORDER BY u.PersonelCode", "@DayType", dayType, "@PositionID", positionID, "@OfficeID", officeID, "@ZoneID", zoneID, "@PersonelCode", personelCode, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

        public ReportDataSet.UserDataTable GetUsersByRoleID2(byte? dayType, int? positionID, int? officeID, int? zoneID, string personelCode, int actorID, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@PositionID IS NULL OR u.PositionID = @PositionID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) AND EXISTS (SELECT 1 FROM UserWorkGroup uw JOIN OperatorWorkGroup ow ON ow.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND ow.UserID = @ActorID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate > @Today)) ORDER BY u.PersonelCode", "@DayType", dayType, "@PositionID", positionID, "@OfficeID", officeID, "@ZoneID", zoneID, "@PersonelCode", personelCode, "@ActorID", actorID, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

        public ReportDataSet.UserDataTable GetUsersByRoleID3(byte? dayType, int? positionID, int? officeID, int? zoneID, string personelCode, int actorID, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@PositionID IS NULL OR u.PositionID = @PositionID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) AND EXISTS (SELECT 1 FROM OperatorOffice oo WHERE oo.OfficeID = u.OfficeID AND oo.UserID = @ActorID) ORDER BY u.PersonelCode", "@DayType", dayType, "@PositionID", positionID, "@OfficeID", officeID, "@ZoneID", zoneID, "@PersonelCode", personelCode, "@ActorID", actorID, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

    }

    public class UserDailyInfoTableAdapter : TableAdapterBase
    {
        public ReportDataSet.UserDailyInfoDataTable GetUserDailyInfos(DateTime? fromDate, DateTime? toDate, int userID)
        {
            return Fill(new ReportDataSet.UserDailyInfoDataTable(), "SELECT [Date], DayStatus, DayStatusID, IsValid, IsMiddle, Lack AS TotalLack, IncompleteTrafficLackCoef AS TotalLackCoef, TotalRightfulVacation AS TotalVacation FROM UserDailyInfo WHERE UserID = @UserID AND (@FromDate IS NULL OR [Date] >= @FromDate) AND (@ToDate IS NULL OR [Date] <= @ToDate) ORDER BY [Date]", "@FromDate", fromDate, "@ToDate", toDate, "@UserID", userID);
        }

    }

    public class DailyOccuredItemsTableAdapter : TableAdapterBase
    {
        public ReportDataSet.DailyOccuredItemsDataTable GetUserOccuredInfos(DateTime? fromDate, DateTime? toDate, int userID)
        {
            return Fill(new ReportDataSet.DailyOccuredItemsDataTable(), "SELECT SubjectCode AS InfoID, SpecialTimeID, HolidayTypeID, OccuredValue AS Length, Coefficient FROM DailyOccuredItems WHERE UserID = @UserID AND (@FromDate IS NULL OR [Date] >= @FromDate) AND (@ToDate IS NULL OR [Date] < DATEADD(day, 1, @ToDate))", "@FromDate", fromDate, "@ToDate", toDate, "@UserID", userID);
        }

    }

    public class UserMonthlyInfoTableAdapter : TableAdapterBase
    {
    }

    public class TrafficDateTableAdapter : TableAdapterBase
    {
    }

}
