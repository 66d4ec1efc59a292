/*
 * Declares the typed tables the report code reads and the adapters that fill them with SQL. Each
 * table class passes its name and pairs of column name and type to TypedTable. Each row class
 * reads and writes those columns by name, with IsXNull checks for the columns that can be empty.
 * Each adapter method runs one parameterized statement through TableAdapterBase, passing the
 * parameters as name and value pairs. Fill loads the rows into a new typed table, Scalar returns
 * one value, and callers treat Execute's result as the number of rows affected. Column aliases in
 * the SQL map database columns to the typed names, so a query and its table must keep matching
 * column names.
 */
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
        /// <summary>
        /// A person's occurred items per day, as read by GetUserOccuredInfos, whose aliases give
        /// SubjectCode as InfoID and OccuredValue as Length.
        /// </summary>
        public class DailyOccuredItemsDataTable : TypedTable<DailyOccuredItemsRow>
        {
            public DailyOccuredItemsDataTable()
                : base("DailyOccuredItems", "InfoID", typeof(int), "SpecialTimeID", typeof(int), "HolidayTypeID", typeof(byte), "Length", typeof(int), "Coefficient", typeof(double), "Date", typeof(DateTime))
            {
            }
        }

        /// <summary>
        /// SpecialTimeID and HolidayTypeID are the only columns here with null checks.
        /// </summary>
        public class DailyOccuredItemsRow : TypedRow
        {
            public DailyOccuredItemsRow(DataRowBuilder builder) : base(builder) { }
            public int InfoID { get { return Get<int>("InfoID"); } set { Set("InfoID", value); } }
            public int SpecialTimeID { get { return Get<int>("SpecialTimeID"); } set { Set("SpecialTimeID", value); } }
            public byte HolidayTypeID { get { return Get<byte>("HolidayTypeID"); } set { Set("HolidayTypeID", value); } }
            public int Length { get { return Get<int>("Length"); } set { Set("Length", value); } }
            public double Coefficient { get { return Get<double>("Coefficient"); } set { Set("Coefficient", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public bool IsSpecialTimeIDNull() { return IsNull("SpecialTimeID"); }
            public bool IsHolidayTypeIDNull() { return IsNull("HolidayTypeID"); }
        }

        /// <summary>
        /// One row per template column, filled by GetReportTemplateDetails. ColumnName is the
        /// report output's field name, and Caption is its caption or else the output's name.
        /// OutputID is null when the column's report output row is missing.
        /// </summary>
        public class ReportTemplateDetailDataTable : TypedTable<ReportTemplateDetailRow>
        {
            /// <summary>
            /// Column names and order follow the select list of GetReportTemplateDetails.
            /// </summary>
            public ReportTemplateDetailDataTable()
                : base("ReportTemplateDetail", "Sequence", typeof(int), "ColumnName", typeof(string), "OutputID", typeof(int), "IsExport", typeof(bool), "WithoutZeroValue", typeof(bool),
                      "Caption", typeof(string), "Width", typeof(double), "Size", typeof(double), "Format", typeof(byte), "IsVerticalColumn", typeof(bool), "IsSorted", typeof(bool), "IsDescend", typeof(bool), "FieldWidth", typeof(byte))
            {
            }
        }

        public class ReportTemplateDetailRow : TypedRow
        {
            public ReportTemplateDetailRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Sequence is int here but byte in TemplateOutputRow, which is why GetReport casts it
            /// when it builds its layout.
            /// </summary>
            public int Sequence { get { return Get<int>("Sequence"); } set { Set("Sequence", value); } }
            public string ColumnName { get { return Get<string>("ColumnName"); } set { Set("ColumnName", value); } }
            public int OutputID { get { return Get<int>("OutputID"); } set { Set("OutputID", value); } }
            public bool IsExport { get { return Get<bool>("IsExport"); } set { Set("IsExport", value); } }
            public bool WithoutZeroValue { get { return Get<bool>("WithoutZeroValue"); } set { Set("WithoutZeroValue", value); } }
            public string Caption { get { return Get<string>("Caption"); } set { Set("Caption", value); } }
            public double Width { get { return Get<double>("Width"); } set { Set("Width", value); } }
            public double Size { get { return Get<double>("Size"); } set { Set("Size", value); } }
            /// <summary>
            /// Format comes from the report output and may be null; GetReport reads it only after
            /// IsFormatNull.
            /// </summary>
            public byte Format { get { return Get<byte>("Format"); } set { Set("Format", value); } }
            public bool IsVerticalColumn { get { return Get<bool>("IsVerticalColumn"); } set { Set("IsVerticalColumn", value); } }
            public bool IsSorted { get { return Get<bool>("IsSorted"); } set { Set("IsSorted", value); } }
            public bool IsDescend { get { return Get<bool>("IsDescend"); } set { Set("IsDescend", value); } }
            public byte FieldWidth { get { return Get<byte>("FieldWidth"); } set { Set("FieldWidth", value); } }
            /// <summary>
            /// GetReport and GetRequestTable skip the rows for which this returns true.
            /// </summary>
            public bool IsOutputIDNull() { return IsNull("OutputID"); }
            public bool IsCaptionNull() { return IsNull("Caption"); }
            public bool IsFormatNull() { return IsNull("Format"); }
            public bool IsFieldWidthNull() { return IsNull("FieldWidth"); }
        }

        /// <summary>
        /// Shared by the three role queries and by GetUsersByOrganizationID, which fills CardLabel
        /// and WorkGroupName with NULL.
        /// </summary>
        public class UserDataTable : TypedTable<UserRow>
        {
            /// <summary>
            /// Columns match the select lists of the user queries, including the two subquery
            /// results.
            /// </summary>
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
            /// <summary>
            /// CardLabel, WorkGroupName and OfficeName come from subqueries or a left join. They
            /// are null for a person with no current card, no started work group or no office.
            /// </summary>
            public bool IsCardLabelNull() { return IsNull("CardLabel"); }
            public bool IsWorkGroupNameNull() { return IsNull("WorkGroupName"); }
            public bool IsOfficeNameNull() { return IsNull("OfficeName"); }
        }

        /// <summary>
        /// A person's status and totals per day. The query aliases Lack, IncompleteTrafficLackCoef
        /// and TotalRightfulVacation to the Total names.
        /// </summary>
        public class UserDailyInfoDataTable : TypedTable<UserDailyInfoRow>
        {
            /// <summary>
            /// Columns match the aliases of GetUserDailyInfos.
            /// </summary>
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

        /// <summary>
        /// The dates and traffic types of a person's non-deleted traffic rows.
        /// </summary>
        public class TrafficDateDataTable : TypedTable<TrafficDateRow>
        {
            public TrafficDateDataTable()
                : base("TrafficDate", "Date", typeof(DateTime), "TrafficTypeID", typeof(byte))
            {
            }
        }

        public class TrafficDateRow : TypedRow
        {
            public TrafficDateRow(DataRowBuilder builder) : base(builder) { }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte TrafficTypeID { get { return Get<byte>("TrafficTypeID"); } set { Set("TrafficTypeID", value); } }
        }

        /// <summary>
        /// The reports, as ID and name.
        /// </summary>
        public class ReportDataTable : TypedTable<ReportRow>
        {
            public ReportDataTable()
                : base("Report", "ReportID", typeof(int), "ReportName", typeof(string))
            {
            }
        }

        public class ReportRow : TypedRow
        {
            public ReportRow(DataRowBuilder builder) : base(builder) { }
            public int ReportID { get { return Get<int>("ReportID"); } set { Set("ReportID", value); } }
            public string ReportName { get { return Get<string>("ReportName"); } set { Set("ReportName", value); } }
        }

        /// <summary>
        /// Count is not stored in the table; the adapter computes it as the number of the
        /// template's detail rows.
        /// </summary>
        public class ReportTemplateDataTable : TypedTable<ReportTemplateRow>
        {
            public ReportTemplateDataTable()
                : base("ReportTemplate", "ReportTemplateID", typeof(int), "ReportTemplateName", typeof(string), "ReportID", typeof(int), "UserID", typeof(int), "IsPortrait", typeof(bool), "ShowTrafficType", typeof(bool), "Count", typeof(int))
            {
            }
        }

        /// <summary>
        /// CopyInfo copies these fields into both the list model and the full template model.
        /// </summary>
        public class ReportTemplateRow : TypedRow
        {
            public ReportTemplateRow(DataRowBuilder builder) : base(builder) { }
            public int ReportTemplateID { get { return Get<int>("ReportTemplateID"); } set { Set("ReportTemplateID", value); } }
            public string ReportTemplateName { get { return Get<string>("ReportTemplateName"); } set { Set("ReportTemplateName", value); } }
            public int ReportID { get { return Get<int>("ReportID"); } set { Set("ReportID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public bool IsPortrait { get { return Get<bool>("IsPortrait"); } set { Set("IsPortrait", value); } }
            public bool ShowTrafficType { get { return Get<bool>("ShowTrafficType"); } set { Set("ShowTrafficType", value); } }
            public int Count { get { return Get<int>("Count"); } set { Set("Count", value); } }
        }

        /// <summary>
        /// Filled both by a template's saved columns and by the outputs a report offers. The second
        /// query casts its fixed layout values to these same types, so one table shape holds both.
        /// </summary>
        public class TemplateOutputDataTable : TypedTable<TemplateOutputRow>
        {
            public TemplateOutputDataTable()
                : base("TemplateOutput", "ReportOutputID", typeof(int), "OutputCaption", typeof(string), "OutputID", typeof(int), "Sequence", typeof(byte), "Width", typeof(double), "Size", typeof(double),
                      "Mandatory", typeof(bool), "IsSorted", typeof(bool), "IsDescend", typeof(bool), "IsVerticalColumn", typeof(bool), "FieldWidth", typeof(byte), "IsExport", typeof(bool), "WithoutZeroValue", typeof(bool), "OutputTypeID", typeof(int))
            {
            }
        }

        /// <summary>
        /// ToTemplateOutput maps each row, checking its IsXNull methods before reading the columns
        /// that can be empty.
        /// </summary>
        public class TemplateOutputRow : TypedRow
        {
            public TemplateOutputRow(DataRowBuilder builder) : base(builder) { }
            public int ReportOutputID { get { return Get<int>("ReportOutputID"); } set { Set("ReportOutputID", value); } }
            public string OutputCaption { get { return Get<string>("OutputCaption"); } set { Set("OutputCaption", value); } }
            public int OutputID { get { return Get<int>("OutputID"); } set { Set("OutputID", value); } }
            /// <summary>
            /// Sequence is a byte, so a template column's sequence lies between 0 and 255.
            /// </summary>
            public byte Sequence { get { return Get<byte>("Sequence"); } set { Set("Sequence", value); } }
            public double Width { get { return Get<double>("Width"); } set { Set("Width", value); } }
            public double Size { get { return Get<double>("Size"); } set { Set("Size", value); } }
            public bool Mandatory { get { return Get<bool>("Mandatory"); } set { Set("Mandatory", value); } }
            public bool IsSorted { get { return Get<bool>("IsSorted"); } set { Set("IsSorted", value); } }
            public bool IsDescend { get { return Get<bool>("IsDescend"); } set { Set("IsDescend", value); } }
            public bool IsVerticalColumn { get { return Get<bool>("IsVerticalColumn"); } set { Set("IsVerticalColumn", value); } }
            public byte FieldWidth { get { return Get<byte>("FieldWidth"); } set { Set("FieldWidth", value); } }
            public bool IsExport { get { return Get<bool>("IsExport"); } set { Set("IsExport", value); } }
            public bool WithoutZeroValue { get { return Get<bool>("WithoutZeroValue"); } set { Set("WithoutZeroValue", value); } }
            /// <summary>
            /// OutputTypeID holds the output's UnitTypeID.
            /// </summary>
            public int OutputTypeID { get { return Get<int>("OutputTypeID"); } set { Set("OutputTypeID", value); } }
            public bool IsReportOutputIDNull() { return IsNull("ReportOutputID"); }
            public bool IsOutputCaptionNull() { return IsNull("OutputCaption"); }
            public bool IsOutputIDNull() { return IsNull("OutputID"); }
            public bool IsFieldWidthNull() { return IsNull("FieldWidth"); }
            public bool IsOutputTypeIDNull() { return IsNull("OutputTypeID"); }
        }

        /// <summary>
        /// One row of export settings per template, keyed by the template's ID. Every setting
        /// column may be null.
        /// </summary>
        public class ExportTemplateDataTable : TypedTable<ExportTemplateRow>
        {
            public ExportTemplateDataTable()
                : base("ExportTemplate", "ExportTemplateID", typeof(int), "FieldSeparator", typeof(string), "RecordSeparator", typeof(string), "PaddingChar", typeof(string), "PaddingType", typeof(bool), "DateFormatTypeID", typeof(byte), "TimeFormatTypeID", typeof(byte))
            {
            }
        }

        /// <summary>
        /// GetExportTemplate checks each IsXNull method before reading, so empty columns become
        /// nulls.
        /// </summary>
        public class ExportTemplateRow : TypedRow
        {
            public ExportTemplateRow(DataRowBuilder builder) : base(builder) { }
            public int ExportTemplateID { get { return Get<int>("ExportTemplateID"); } set { Set("ExportTemplateID", value); } }
            public string FieldSeparator { get { return Get<string>("FieldSeparator"); } set { Set("FieldSeparator", value); } }
            public string RecordSeparator { get { return Get<string>("RecordSeparator"); } set { Set("RecordSeparator", value); } }
            public string PaddingChar { get { return Get<string>("PaddingChar"); } set { Set("PaddingChar", value); } }
            public bool PaddingType { get { return Get<bool>("PaddingType"); } set { Set("PaddingType", value); } }
            public byte DateFormatTypeID { get { return Get<byte>("DateFormatTypeID"); } set { Set("DateFormatTypeID", value); } }
            public byte TimeFormatTypeID { get { return Get<byte>("TimeFormatTypeID"); } set { Set("TimeFormatTypeID", value); } }
            public bool IsFieldSeparatorNull() { return IsNull("FieldSeparator"); }
            public bool IsRecordSeparatorNull() { return IsNull("RecordSeparator"); }
            public bool IsPaddingCharNull() { return IsNull("PaddingChar"); }
            public bool IsPaddingTypeNull() { return IsNull("PaddingType"); }
            public bool IsDateFormatTypeIDNull() { return IsNull("DateFormatTypeID"); }
            public bool IsTimeFormatTypeIDNull() { return IsNull("TimeFormatTypeID"); }
        }

    }
}

namespace Minolin.Time.Report.ReportDataSetTableAdapters
{
    /// <summary>
    /// The people a report covers, filtered in the order the report windows send their conditions
    /// (1 organization, 2 office, 4 zone, 3 work group).
    /// </summary>
    public class UserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Card label is taken from the newest card assignment not expired by today. Work group
        /// name comes from the latest work group started by today, with no end-date check, while
        /// the work group filter needs a membership running today. The office is left-joined, so a
        /// person without one passes only when no organization and no zone are asked for. A
        /// from-date keeps people with an employment period ending on or after it, or still open,
        /// and drops people with no employment history at all. Rows come ordered by personnel code.
        /// </summary>
        public ReportDataSet.UserDataTable GetUsers(byte? organizationID, int? officeID, int? zoneID, int? workGroupID, string personelCode, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@OrganizationID IS NULL OR o.OrganizationID = @OrganizationID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@WorkGroupID IS NULL OR EXISTS (SELECT 1 FROM UserWorkGroup uw WHERE uw.UserID = u.UserID AND uw.WorkGroupID = @WorkGroupID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate > @Today))) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) ORDER BY u.PersonelCode", "@OrganizationID", organizationID, "@OfficeID", officeID, "@ZoneID", zoneID, "@WorkGroupID", workGroupID, "@PersonelCode", personelCode, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

        /// <summary>
        /// The GetUsers query plus one more condition: today the person must be in a work group
        /// that OperatorWorkGroup links to the actor, counting from its start date up to before its
        /// end date.
        /// </summary>
        public ReportDataSet.UserDataTable GetUsersByRoleID2(byte? organizationID, int? officeID, int? zoneID, int? workGroupID, string personelCode, int actorID, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@OrganizationID IS NULL OR o.OrganizationID = @OrganizationID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@WorkGroupID IS NULL OR EXISTS (SELECT 1 FROM UserWorkGroup uw WHERE uw.UserID = u.UserID AND uw.WorkGroupID = @WorkGroupID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate > @Today))) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) AND EXISTS (SELECT 1 FROM UserWorkGroup uw JOIN OperatorWorkGroup ow ON ow.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND ow.UserID = @ActorID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate > @Today)) ORDER BY u.PersonelCode", "@OrganizationID", organizationID, "@OfficeID", officeID, "@ZoneID", zoneID, "@WorkGroupID", workGroupID, "@PersonelCode", personelCode, "@ActorID", actorID, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

        /// <summary>
        /// The GetUsers query plus one more condition: the person's office must be linked to the
        /// actor in OperatorOffice.
        /// </summary>
        public ReportDataSet.UserDataTable GetUsersByRoleID3(byte? organizationID, int? officeID, int? zoneID, int? workGroupID, string personelCode, int actorID, DateTime? fromDate, int? personelVersionID, DateTime today)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, (SELECT TOP 1 c.CardLabel FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Today) ORDER BY a.AssignDate DESC) AS CardLabel, (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Today ORDER BY uw.StartDate DESC) AS WorkGroupName, o.OfficeName FROM [User] u LEFT JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND (@OrganizationID IS NULL OR o.OrganizationID = @OrganizationID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID) AND (@ZoneID IS NULL OR o.ZoneID = @ZoneID) AND (@WorkGroupID IS NULL OR EXISTS (SELECT 1 FROM UserWorkGroup uw WHERE uw.UserID = u.UserID AND uw.WorkGroupID = @WorkGroupID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate > @Today))) AND (@PersonelCode IS NULL OR u.PersonelCode = @PersonelCode) AND (@FromDate IS NULL OR EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND (h.EndDate IS NULL OR h.EndDate >= @FromDate))) AND EXISTS (SELECT 1 FROM OperatorOffice oo WHERE oo.OfficeID = u.OfficeID AND oo.UserID = @ActorID) ORDER BY u.PersonelCode", "@OrganizationID", organizationID, "@OfficeID", officeID, "@ZoneID", zoneID, "@WorkGroupID", workGroupID, "@PersonelCode", personelCode, "@ActorID", actorID, "@FromDate", fromDate, "@PersonelVersionID", personelVersionID, "@Today", today);
        }

    }

    /// <summary>
    /// The request report (8): a row a request and person it is for; Status 1 pending, 2 referred,
    /// 3 approved, 4 rejected (the order of the RequestStatuses text).
    /// </summary>
    public class RequestReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The select runs in a derived table so that the filters can use the aliased names. Only
        /// request people marked Selected count. The registerer is the request's UserID and must
        /// exist, while the verifier is left-joined and stays null until set.
        /// </summary>
        public DataTable GetRequests(byte? organizationID, string requesterCode, string registererCode, string verifierCode, DateTime? fromStart, DateTime? toStart, int? requestTypeID, DateTime? fromRegister, DateTime? toRegister, int? status)
        {
            // Status maps a stored Status of 1 to 3 and 0 to 4; otherwise IsRefered 1 gives 2, and
            // any other case gives 1. Each to-date is compared with the next day, so a to-date D
            // keeps everything dated on D. A null parameter drops its filter. The organization
            // comes from the person's office, so that filter drops people without one. Rows come
            // by register date, then request ID.
            return Fill(new DataTable("Request"), "SELECT * FROM (SELECT r.RequestID, r.RequestDate, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID, r.StartDate, r.EndDate, r.Duration, r.Comments AS Description, u.UserID, u.PersonelCode, u.FirstName, u.LastName, o.OfficeName AS Office, o.OrganizationID, g.PersonelCode AS RegistererCode, g.FirstName + N' ' + g.LastName AS RegistererName, v.PersonelCode AS VerifierCode, v.FirstName + N' ' + v.LastName AS VerifierName, r.VerifyDate, r.VerifyDescription, CASE WHEN r.Status = 1 THEN 3 WHEN r.Status = 0 THEN 4 WHEN r.IsRefered = 1 THEN 2 ELSE 1 END AS Status FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 JOIN [User] u ON u.UserID = d.UserID LEFT JOIN Office o ON o.OfficeID = u.OfficeID JOIN [User] g ON g.UserID = r.UserID LEFT JOIN [User] v ON v.UserID = r.VerifierID) q WHERE (@OrganizationID IS NULL OR OrganizationID = @OrganizationID) AND (@RequesterCode IS NULL OR PersonelCode = @RequesterCode) AND (@RegistererCode IS NULL OR RegistererCode = @RegistererCode) AND (@VerifierCode IS NULL OR VerifierCode = @VerifierCode) AND (@FromStart IS NULL OR StartDate >= @FromStart) AND (@ToStart IS NULL OR StartDate < DATEADD(day, 1, @ToStart)) AND (@RequestTypeID IS NULL OR RequestTypeID = @RequestTypeID) AND (@FromRegister IS NULL OR RequestDate >= @FromRegister) AND (@ToRegister IS NULL OR RequestDate < DATEADD(day, 1, @ToRegister)) AND (@Status IS NULL OR Status = @Status) ORDER BY RequestDate, RequestID",
                "@OrganizationID", organizationID, "@RequesterCode", requesterCode, "@RegistererCode", registererCode, "@VerifierCode", verifierCode, "@FromStart", fromStart, "@ToStart", toStart,
                "@RequestTypeID", requestTypeID, "@FromRegister", fromRegister, "@ToRegister", toRegister, "@Status", status);
        }
    }

    /// <summary>
    /// The people of one organization who have an office in it, found through an inner join;
    /// CardLabel and WorkGroupName are left NULL.
    /// </summary>
    public class ReportUserTableAdapter : TableAdapterBase
    {
        public ReportDataSet.UserDataTable GetUsersByOrganizationID(byte organizationID)
        {
            return Fill(new ReportDataSet.UserDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, NULL AS CardLabel, NULL AS WorkGroupName, o.OfficeName FROM [User] u JOIN Office o ON o.OfficeID = u.OfficeID WHERE u.IsDeleted = 0 AND o.OrganizationID = @OrganizationID ORDER BY u.PersonelCode", "@OrganizationID", organizationID);
        }
    }

    public class UserDailyInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Both date bounds compare [Date] directly and are inclusive, and either may be null to
        /// leave that side open. Rows come in date order.
        /// </summary>
        public ReportDataSet.UserDailyInfoDataTable GetUserDailyInfos(DateTime? fromDate, DateTime? toDate, int userID)
        {
            return Fill(new ReportDataSet.UserDailyInfoDataTable(), "SELECT [Date], DayStatus, DayStatusID, IsValid, IsMiddle, Lack AS TotalLack, IncompleteTrafficLackCoef AS TotalLackCoef, TotalRightfulVacation AS TotalVacation FROM UserDailyInfo WHERE UserID = @UserID AND (@FromDate IS NULL OR [Date] >= @FromDate) AND (@ToDate IS NULL OR [Date] <= @ToDate) ORDER BY [Date]", "@FromDate", fromDate, "@ToDate", toDate, "@UserID", userID);
        }

    }

    public class DailyOccuredItemsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The to-date is widened to the next day, so items at any time on that day count. The
        /// query sets no row order.
        /// </summary>
        public ReportDataSet.DailyOccuredItemsDataTable GetUserOccuredInfos(DateTime? fromDate, DateTime? toDate, int userID)
        {
            return Fill(new ReportDataSet.DailyOccuredItemsDataTable(), "SELECT SubjectCode AS InfoID, SpecialTimeID, HolidayTypeID, OccuredValue AS Length, Coefficient, [Date] FROM DailyOccuredItems WHERE UserID = @UserID AND (@FromDate IS NULL OR [Date] >= @FromDate) AND (@ToDate IS NULL OR [Date] < DATEADD(day, 1, @ToDate))", "@FromDate", fromDate, "@ToDate", toDate, "@UserID", userID);
        }

    }

    public class UserMonthlyInfoTableAdapter : TableAdapterBase
    {
    }

    public class TrafficDateTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deleted traffic is left out. The to-date covers its whole day, and rows come in date
        /// order.
        /// </summary>
        public ReportDataSet.TrafficDateDataTable GetTrafficDates(DateTime? fromDate, DateTime? toDate, int userID)
        {
            return Fill(new ReportDataSet.TrafficDateDataTable(), "SELECT [Date], TrafficTypeID FROM Traffic WHERE UserID = @UserID AND IsDeleted = 0 AND (@FromDate IS NULL OR [Date] >= @FromDate) AND (@ToDate IS NULL OR [Date] < DATEADD(day, 1, @ToDate)) ORDER BY [Date]", "@FromDate", fromDate, "@ToDate", toDate, "@UserID", userID);
        }
    }

    public class ReportTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Ordered by ReportID.
        /// </summary>
        public ReportDataSet.ReportDataTable GetReports()
        {
            return Fill(new ReportDataSet.ReportDataTable(), "SELECT ReportID, ReportName FROM Report ORDER BY ReportID");
        }
    }

    public class ReportTemplateTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The select shared by every template query. Count is a subquery counting the template's
        /// detail rows, and each method appends its own WHERE and ORDER BY.
        /// </summary>
        private const string SelectTemplates = "SELECT t.ReportTemplateID, t.ReportTemplateName, t.ReportID, t.UserID, t.IsPortrait, t.ShowTrafficType, (SELECT COUNT(*) FROM ReportTemplateDetail d WHERE d.ReportTemplateID = t.ReportTemplateID) AS [Count] FROM ReportTemplate t";

        public ReportDataSet.ReportTemplateDataTable GetReportTemplates()
        {
            return Fill(new ReportDataSet.ReportTemplateDataTable(), SelectTemplates + " ORDER BY t.ReportTemplateName");
        }

        public ReportDataSet.ReportTemplateDataTable GetReportTemplatesByReportID(int reportID)
        {
            return Fill(new ReportDataSet.ReportTemplateDataTable(), SelectTemplates + " WHERE t.ReportID = @ReportID ORDER BY t.ReportTemplateName", "@ReportID", reportID);
        }

        public ReportDataSet.ReportTemplateDataTable GetReportTemplate(int reportTemplateID)
        {
            // Filtered by template ID; callers take the first row, or none.
            return Fill(new ReportDataSet.ReportTemplateDataTable(), SelectTemplates + " WHERE t.ReportTemplateID = @ReportTemplateID", "@ReportTemplateID", reportTemplateID);
        }

        public int InsertReportTemplate(string reportTemplateName, int reportID, int userID, bool isPortrait, bool showTrafficType)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so this returns the identity created
            // by this insert, as an int.
            return Scalar<int>("INSERT INTO ReportTemplate (ReportTemplateName, ReportID, UserID, IsPortrait, ShowTrafficType) VALUES (@Name, @ReportID, @UserID, @IsPortrait, @ShowTrafficType); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", reportTemplateName, "@ReportID", reportID, "@UserID", userID, "@IsPortrait", isPortrait, "@ShowTrafficType", showTrafficType);
        }

        public int UpdateReportTemplate(string reportTemplateName, bool isPortrait, bool showTrafficType, int reportTemplateID)
        {
            // Changes only the name and the layout, never ReportID or the owner. Callers read the
            // returned count, where 0 means there is no such template.
            return Execute("UPDATE ReportTemplate SET ReportTemplateName = @Name, IsPortrait = @IsPortrait, ShowTrafficType = @ShowTrafficType WHERE ReportTemplateID = @ReportTemplateID",
                "@Name", reportTemplateName, "@IsPortrait", isPortrait, "@ShowTrafficType", showTrafficType, "@ReportTemplateID", reportTemplateID);
        }

        public int DeleteReportTemplate(int reportTemplateID)
        {
            // Deletes only the template row. RemoveReportTemplate deletes the detail rows first
            // and needs a count of 1.
            return Execute("DELETE FROM ReportTemplate WHERE ReportTemplateID = @ReportTemplateID", "@ReportTemplateID", reportTemplateID);
        }

        public int GetReportTemplateDuplicate(string reportTemplateName, int reportID, int reportTemplateID)
        {
            // Counts the other templates of the same report that carry that name. Excluding the
            // given ID keeps an edited template from matching itself.
            return Scalar<int>("SELECT COUNT(*) FROM ReportTemplate WHERE ReportTemplateName = @Name AND ReportID = @ReportID AND ReportTemplateID <> @ReportTemplateID",
                "@Name", reportTemplateName, "@ReportID", reportID, "@ReportTemplateID", reportTemplateID);
        }
    }

    public class ReportTemplateDetailTableAdapter : TableAdapterBase
    {
        public ReportDataSet.ReportTemplateDetailDataTable GetReportTemplateDetails(int reportTemplateID)
        {
            // The left joins keep a detail whose report output is gone, with null field name,
            // output and caption. An empty report output caption falls back to the output's name
            // through NULLIF and COALESCE. Rows come ordered by Sequence.
            return Fill(new ReportDataSet.ReportTemplateDetailDataTable(), "SELECT d.Sequence, ro.FieldName AS ColumnName, ro.OutputID, d.IsExport, d.WithoutZeroValue, COALESCE(NULLIF(ro.Caption, N''), o.OutputName) AS Caption, d.Width, d.Size, ro.Format, d.IsVerticalColumn, d.IsSorted, d.IsDescend, d.FieldWidth FROM ReportTemplateDetail d LEFT JOIN ReportOutput ro ON ro.ReportOutputID = d.ReportOutputID LEFT JOIN [Output] o ON o.OutputID = ro.OutputID WHERE d.ReportTemplateID = @ReportTemplateID ORDER BY d.Sequence",
                "@ReportTemplateID", reportTemplateID);
        }

        public int InsertReportTemplateDetail(int reportTemplateID, int? reportOutputID, byte sequence, double width, double size, bool mandatory, bool isSorted, bool isDescend, bool isVerticalColumn, byte? fieldWidth, bool isExport, bool withoutZeroValue)
        {
            // Stores the column's layout and flags. Mandatory is not among
            // GetReportTemplateDetails' columns; GetTemplateOutputs reads it back.
            return Execute("INSERT INTO ReportTemplateDetail (ReportTemplateID, ReportOutputID, Sequence, Width, Size, Mandatory, IsSorted, IsDescend, IsVerticalColumn, FieldWidth, IsExport, WithoutZeroValue) VALUES (@ReportTemplateID, @ReportOutputID, @Sequence, @Width, @Size, @Mandatory, @IsSorted, @IsDescend, @IsVerticalColumn, @FieldWidth, @IsExport, @WithoutZeroValue)",
                "@ReportTemplateID", reportTemplateID, "@ReportOutputID", reportOutputID, "@Sequence", sequence, "@Width", width, "@Size", size, "@Mandatory", mandatory, "@IsSorted", isSorted,
                "@IsDescend", isDescend, "@IsVerticalColumn", isVerticalColumn, "@FieldWidth", fieldWidth, "@IsExport", isExport, "@WithoutZeroValue", withoutZeroValue);
        }

        public int DeleteReportTemplateDetails(int reportTemplateID)
        {
            // Removes all columns of the template.
            return Execute("DELETE FROM ReportTemplateDetail WHERE ReportTemplateID = @ReportTemplateID", "@ReportTemplateID", reportTemplateID);
        }
    }

    public class TemplateOutputTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Format slots: {0} is the report output ID column, {1} the layout columns, {2} the FROM
        /// source, which must expose the alias ro. The caption falls back to the output's name, as
        /// in the detail query.
        /// </summary>
        private const string SelectOutputs = "SELECT {0}, COALESCE(NULLIF(ro.Caption, N''), o.OutputName) AS OutputCaption, ro.OutputID, {1}, o.UnitTypeID AS OutputTypeID FROM {2} LEFT JOIN [Output] o ON o.OutputID = ro.OutputID";

        public ReportDataSet.TemplateOutputDataTable GetTemplateOutputs(int reportTemplateID)
        {
            // The saved columns of one template, in Sequence order, with their stored layout.
            return Fill(new ReportDataSet.TemplateOutputDataTable(), string.Format(SelectOutputs, "d.ReportOutputID",
                "d.Sequence, d.Width, d.Size, d.Mandatory, d.IsSorted, d.IsDescend, d.IsVerticalColumn, d.FieldWidth, d.IsExport, d.WithoutZeroValue",
                "ReportTemplateDetail d LEFT JOIN ReportOutput ro ON ro.ReportOutputID = d.ReportOutputID") + " WHERE d.ReportTemplateID = @ReportTemplateID ORDER BY d.Sequence", "@ReportTemplateID", reportTemplateID);
        }

        /// <summary>
        /// The visible outputs a report offers (ReportOutput.ReportTypeID holds the report ID).
        /// </summary>
        public ReportDataSet.TemplateOutputDataTable GetReportOutputs(int reportID)
        {
            // Offered outputs have no saved layout, so the query fills those columns with
            // constants. Width comes from the report output; sequence, size and flags are 0,
            // IsExport is 1 and FieldWidth is NULL.
            return Fill(new ReportDataSet.TemplateOutputDataTable(), string.Format(SelectOutputs, "ro.ReportOutputID",
                "CAST(0 AS tinyint) AS Sequence, CAST(ro.Width AS float) AS Width, CAST(0 AS float) AS Size, CAST(0 AS bit) AS Mandatory, CAST(0 AS bit) AS IsSorted, CAST(0 AS bit) AS IsDescend, CAST(0 AS bit) AS IsVerticalColumn, NULL AS FieldWidth, CAST(1 AS bit) AS IsExport, CAST(0 AS bit) AS WithoutZeroValue",
                "ReportOutput ro") + " WHERE ro.ReportTypeID = @ReportID AND ro.IsVisible = 1 ORDER BY ro.ReportOutputID", "@ReportID", reportID);
        }
    }

    public class ExportTemplateTableAdapter : TableAdapterBase
    {
        public ReportDataSet.ExportTemplateDataTable GetExportTemplate(int exportTemplateID)
        {
            // Filtered by the template's ID; GetExportTemplate takes the first row.
            return Fill(new ReportDataSet.ExportTemplateDataTable(), "SELECT ExportTemplateID, FieldSeparator, RecordSeparator, PaddingChar, PaddingType, DateFormatTypeID, TimeFormatTypeID FROM ExportTemplate WHERE ExportTemplateID = @ID", "@ID", exportTemplateID);
        }

        public int InsertExportTemplate(int exportTemplateID, string fieldSeparator, string recordSeparator, string paddingChar, bool? paddingType, byte? dateFormatTypeID, byte? timeFormatTypeID)
        {
            // The ID is supplied by the caller as the template's ID rather than generated, which
            // ties the settings to their template.
            return Execute("INSERT INTO ExportTemplate (ExportTemplateID, FieldSeparator, RecordSeparator, PaddingChar, PaddingType, DateFormatTypeID, TimeFormatTypeID) VALUES (@ID, @FieldSeparator, @RecordSeparator, @PaddingChar, @PaddingType, @DateFormatTypeID, @TimeFormatTypeID)",
                "@ID", exportTemplateID, "@FieldSeparator", fieldSeparator, "@RecordSeparator", recordSeparator, "@PaddingChar", paddingChar, "@PaddingType", paddingType, "@DateFormatTypeID", dateFormatTypeID, "@TimeFormatTypeID", timeFormatTypeID);
        }

        public int DeleteExportTemplate(int exportTemplateID)
        {
            // Removes the template's export settings; EditReportTemplate calls it before
            // SaveTemplate inserts the new ones.
            return Execute("DELETE FROM ExportTemplate WHERE ExportTemplateID = @ID", "@ID", exportTemplateID);
        }
    }

}
