/*
 * Maps the request, refer, punch and user tables of a SQL Server database onto typed DataTables,
 * and holds the SQL that fills or changes them. Each table class gives its base a table name
 * followed by column name/type pairs. Each row class reads and writes those columns by name
 * through Get, Set and IsNull. The adapters derive from TableAdapterBase and pass SQL text, then
 * alternating parameter names and values, to Fill, Scalar or Execute; Fill writes into a new typed
 * table of the matching kind. Several adapters splice RequestSql's fragments together, so each
 * fragment's trailing "WHERE " or " AND " and the parameters it names (@Today, @Date, @End) bind
 * every caller. Database names differ from typed names: Request.UserID is the requester, and
 * LawTypeID and LawSubTypeID are read as RequestTypeID and RequestSubTypeID.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Request
{
    /// <summary>
    /// Hand-written typed DataSet: only the tables, columns and queries the code uses.
    /// </summary>
    public partial class RequestDataSet : DataSet
    {
        /// <summary>
        /// Request rows as RequestTableAdapter.GetData selects them. RequesterID, RequestTypeID,
        /// RequestSubTypeID and RequestVerifyDate are aliases of the UserID, LawTypeID,
        /// LawSubTypeID and VerifyDate columns, so renaming a column here means renaming its alias
        /// in that SELECT as well.
        /// </summary>
        public class RequestDataTable : TypedTable<RequestRow>
        {
            /// <summary>
            /// The base gets the table name followed by name/type pairs. Each name is the key the
            /// row properties pass to Get, Set and IsNull, and it must equal the column alias the
            /// filling query returns.
            /// </summary>
            public RequestDataTable()
                : base("Request", "RequestID", typeof(int), "RequesterID", typeof(int), "RequestDate", typeof(DateTime), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ObjectID", typeof(long), "Comments", typeof(string), "Month", typeof(byte), "Duration", typeof(int), "ConcurrencyData", typeof(byte[]), "TargetID", typeof(int), "VerifierID", typeof(int), "RequestVerifyDate", typeof(DateTime))
            {
            }
        }

        /// <summary>
        /// Typed access to one Request row by column name. A property with an Is...Null partner has
        /// a column the database may leave empty, and a caller uses the partner to tell empty from
        /// a value before using the typed property.
        /// </summary>
        public class RequestRow : TypedRow
        {
            public RequestRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public int RequesterID { get { return Get<int>("RequesterID"); } set { Set("RequesterID", value); } }
            public DateTime RequestDate { get { return Get<DateTime>("RequestDate"); } set { Set("RequestDate", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            /// <summary>
            /// For requests with LawTypeID 1, RequestSql.Data joins this value to
            /// Traffic.TrafficID, so there it holds a punch's ID; the queries here give it no other
            /// reading.
            /// </summary>
            public long ObjectID { get { return Get<long>("ObjectID"); } set { Set("ObjectID", value); } }
            public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
            public byte Month { get { return Get<byte>("Month"); } set { Set("Month", value); } }
            public int Duration { get { return Get<int>("Duration"); } set { Set("Duration", value); } }
            /// <summary>
            /// HasConcurrency compares a kept copy of this value with the one stored for the
            /// request.
            /// </summary>
            public byte[] ConcurrencyData { get { return Get<byte[]>("ConcurrencyData"); } set { Set("ConcurrencyData", value); } }
            public int TargetID { get { return Get<int>("TargetID"); } set { Set("TargetID", value); } }
            /// <summary>
            /// Set directly by UpdateRequestStatus or UpdateVerifierByUserID, or from the newest
            /// refer's referrer by UpdateVerifier; RequestSql.Data turns it into VerifierFullName.
            /// </summary>
            public int VerifierID { get { return Get<int>("VerifierID"); } set { Set("VerifierID", value); } }
            public DateTime RequestVerifyDate { get { return Get<DateTime>("RequestVerifyDate"); } set { Set("RequestVerifyDate", value); } }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
            public bool IsObjectIDNull() { return IsNull("ObjectID"); }
            public bool IsCommentsNull() { return IsNull("Comments"); }
            public bool IsMonthNull() { return IsNull("Month"); }
            public bool IsDurationNull() { return IsNull("Duration"); }
            public bool IsConcurrencyDataNull() { return IsNull("ConcurrencyData"); }
            public bool IsTargetIDNull() { return IsNull("TargetID"); }
            public bool IsVerifierIDNull() { return IsNull("VerifierID"); }
            public bool IsRequestVerifyDateNull() { return IsNull("RequestVerifyDate"); }
        }

        /// <summary>
        /// The users a request is about. GetRequestDetail returns them ordered by UserID, so the
        /// first row is the same user that RequestSql.FirstTarget and GetFirstTargetID take as the
        /// request's target.
        /// </summary>
        public class RequestUserDetailDataTable : TypedTable<RequestUserDetailRow>
        {
            public RequestUserDetailDataTable()
                : base("RequestUserDetail", "UserID", typeof(int), "Selected", typeof(bool))
            {
            }
        }

        public class RequestUserDetailRow : TypedRow
        {
            public RequestUserDetailRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            /// <summary>
            /// InOutUserTableAdapter and GetParentRequestID only count detail rows with Selected =
            /// 1; UpdateUserDetail changes the flag for one user.
            /// </summary>
            public bool Selected { get { return Get<bool>("Selected"); } set { Set("Selected", value); } }
        }

        /// <summary>
        /// Filled through RequestDataTableAdapter from RequestSql.Data, which also yields
        /// RequesterFullName. This table declares no such column, while RequestData2 declares it in
        /// place of VerifierID.
        /// </summary>
        public class RequestDataDataTable : TypedTable<RequestDataRow>
        {
            public RequestDataDataTable()
                : base("RequestData", "RequestID", typeof(int), "ConcurrencyData", typeof(byte[]), "Comments", typeof(string), "Duration", typeof(int), "EndDate", typeof(DateTime), "StartDate", typeof(DateTime), "Month", typeof(byte), "ObjectID", typeof(long), "RequestDate", typeof(DateTime), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "TrafficDate", typeof(DateTime), "TrafficeTypeID", typeof(byte), "Office", typeof(string), "TransportServiceName", typeof(string), "WorkGroupName", typeof(string), "FullName", typeof(string), "PersonelCode", typeof(string), "IsGroup", typeof(bool), "VerifierFullName", typeof(string), "Status", typeof(bool), "RequestVerifyDate", typeof(DateTime), "RequestVerifyDescription", typeof(string), "VerifierID", typeof(int))
            {
            }
        }

        /// <summary>
        /// FullName, PersonelCode, Office, TransportServiceName and WorkGroupName describe the
        /// request's first target, not the user who made it; VerifierFullName comes from
        /// VerifierID.
        /// </summary>
        public class RequestDataRow : TypedRow
        {
            public RequestDataRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public byte[] ConcurrencyData { get { return Get<byte[]>("ConcurrencyData"); } set { Set("ConcurrencyData", value); } }
            public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
            public int Duration { get { return Get<int>("Duration"); } set { Set("Duration", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public byte Month { get { return Get<byte>("Month"); } set { Set("Month", value); } }
            public long ObjectID { get { return Get<long>("ObjectID"); } set { Set("ObjectID", value); } }
            public DateTime RequestDate { get { return Get<DateTime>("RequestDate"); } set { Set("RequestDate", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            /// <summary>
            /// Date of the punch that ObjectID names. The LEFT JOIN only matches when LawTypeID is
            /// 1, so for other requests this column is empty and IsTrafficDateNull is true.
            /// </summary>
            public DateTime TrafficDate { get { return Get<DateTime>("TrafficDate"); } set { Set("TrafficDate", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
            public string Office { get { return Get<string>("Office"); } set { Set("Office", value); } }
            public string TransportServiceName { get { return Get<string>("TransportServiceName"); } set { Set("TransportServiceName", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public string FullName { get { return Get<string>("FullName"); } set { Set("FullName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public bool IsGroup { get { return Get<bool>("IsGroup"); } set { Set("IsGroup", value); } }
            public string VerifierFullName { get { return Get<string>("VerifierFullName"); } set { Set("VerifierFullName", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            public DateTime RequestVerifyDate { get { return Get<DateTime>("RequestVerifyDate"); } set { Set("RequestVerifyDate", value); } }
            public string RequestVerifyDescription { get { return Get<string>("RequestVerifyDescription"); } set { Set("RequestVerifyDescription", value); } }
            public int VerifierID { get { return Get<int>("VerifierID"); } set { Set("VerifierID", value); } }
            public bool IsConcurrencyDataNull() { return IsNull("ConcurrencyData"); }
            public bool IsCommentsNull() { return IsNull("Comments"); }
            public bool IsDurationNull() { return IsNull("Duration"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsMonthNull() { return IsNull("Month"); }
            public bool IsObjectIDNull() { return IsNull("ObjectID"); }
            public bool IsTrafficDateNull() { return IsNull("TrafficDate"); }
            public bool IsTrafficeTypeIDNull() { return IsNull("TrafficeTypeID"); }
            public bool IsOfficeNull() { return IsNull("Office"); }
            public bool IsTransportServiceNameNull() { return IsNull("TransportServiceName"); }
            public bool IsWorkGroupNameNull() { return IsNull("WorkGroupName"); }
            public bool IsVerifierFullNameNull() { return IsNull("VerifierFullName"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public bool IsRequestVerifyDateNull() { return IsNull("RequestVerifyDate"); }
            public bool IsRequestVerifyDescriptionNull() { return IsNull("RequestVerifyDescription"); }
            public bool IsVerifierIDNull() { return IsNull("VerifierID"); }
        }

        /// <summary>
        /// Detail of a single request, from RequestData2TableAdapter.GetRequestData. It has
        /// RequestData's columns, except that RequesterFullName, the maker's name built from the ru
        /// join, takes the place of VerifierID.
        /// </summary>
        public class RequestData2DataTable : TypedTable<RequestData2Row>
        {
            public RequestData2DataTable()
                : base("RequestData2", "RequestID", typeof(int), "ConcurrencyData", typeof(byte[]), "Comments", typeof(string), "Duration", typeof(int), "EndDate", typeof(DateTime), "StartDate", typeof(DateTime), "Month", typeof(byte), "ObjectID", typeof(long), "RequestDate", typeof(DateTime), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "TrafficDate", typeof(DateTime), "TrafficeTypeID", typeof(byte), "Office", typeof(string), "TransportServiceName", typeof(string), "WorkGroupName", typeof(string), "FullName", typeof(string), "PersonelCode", typeof(string), "IsGroup", typeof(bool), "VerifierFullName", typeof(string), "Status", typeof(bool), "RequestVerifyDate", typeof(DateTime), "RequestVerifyDescription", typeof(string), "RequesterFullName", typeof(string))
            {
            }
        }

        public class RequestData2Row : TypedRow
        {
            public RequestData2Row(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public byte[] ConcurrencyData { get { return Get<byte[]>("ConcurrencyData"); } set { Set("ConcurrencyData", value); } }
            public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
            public int Duration { get { return Get<int>("Duration"); } set { Set("Duration", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public byte Month { get { return Get<byte>("Month"); } set { Set("Month", value); } }
            public long ObjectID { get { return Get<long>("ObjectID"); } set { Set("ObjectID", value); } }
            public DateTime RequestDate { get { return Get<DateTime>("RequestDate"); } set { Set("RequestDate", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public DateTime TrafficDate { get { return Get<DateTime>("TrafficDate"); } set { Set("TrafficDate", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
            public string Office { get { return Get<string>("Office"); } set { Set("Office", value); } }
            public string TransportServiceName { get { return Get<string>("TransportServiceName"); } set { Set("TransportServiceName", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public string FullName { get { return Get<string>("FullName"); } set { Set("FullName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public bool IsGroup { get { return Get<bool>("IsGroup"); } set { Set("IsGroup", value); } }
            public string VerifierFullName { get { return Get<string>("VerifierFullName"); } set { Set("VerifierFullName", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            public DateTime RequestVerifyDate { get { return Get<DateTime>("RequestVerifyDate"); } set { Set("RequestVerifyDate", value); } }
            public string RequestVerifyDescription { get { return Get<string>("RequestVerifyDescription"); } set { Set("RequestVerifyDescription", value); } }
            public string RequesterFullName { get { return Get<string>("RequesterFullName"); } set { Set("RequesterFullName", value); } }
            public bool IsConcurrencyDataNull() { return IsNull("ConcurrencyData"); }
            public bool IsCommentsNull() { return IsNull("Comments"); }
            public bool IsDurationNull() { return IsNull("Duration"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsMonthNull() { return IsNull("Month"); }
            public bool IsObjectIDNull() { return IsNull("ObjectID"); }
            public bool IsTrafficDateNull() { return IsNull("TrafficDate"); }
            public bool IsTrafficeTypeIDNull() { return IsNull("TrafficeTypeID"); }
            public bool IsOfficeNull() { return IsNull("Office"); }
            public bool IsTransportServiceNameNull() { return IsNull("TransportServiceName"); }
            public bool IsWorkGroupNameNull() { return IsNull("WorkGroupName"); }
            public bool IsVerifierFullNameNull() { return IsNull("VerifierFullName"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public bool IsRequestVerifyDateNull() { return IsNull("RequestVerifyDate"); }
            public bool IsRequestVerifyDescriptionNull() { return IsNull("RequestVerifyDescription"); }
            public bool IsRequesterFullNameNull() { return IsNull("RequesterFullName"); }
        }

        /// <summary>
        /// Cartable rows built from RequestSql.List. Target and Requester are the first target's
        /// and the maker's names joined with N' '. By default in SQL Server, + with a NULL part
        /// yields NULL, so a missing first or last name empties the value. Target is also empty for
        /// a request with no detail rows, which IsTargetNull reports.
        /// </summary>
        public class RequestListDataTable : TypedTable<RequestListRow>
        {
            public RequestListDataTable()
                : base("RequestList", "RequestID", typeof(int), "RequestDate", typeof(DateTime), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "IsGroup", typeof(bool), "Target", typeof(string), "Requester", typeof(string), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ConcurrencyData", typeof(byte[]))
            {
            }
        }

        public class RequestListRow : TypedRow
        {
            public RequestListRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public DateTime RequestDate { get { return Get<DateTime>("RequestDate"); } set { Set("RequestDate", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public bool IsGroup { get { return Get<bool>("IsGroup"); } set { Set("IsGroup", value); } }
            public string Target { get { return Get<string>("Target"); } set { Set("Target", value); } }
            public string Requester { get { return Get<string>("Requester"); } set { Set("Requester", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            /// <summary>
            /// Kept in the list so the row's token can go to HasConcurrency without reading the
            /// request again.
            /// </summary>
            public byte[] ConcurrencyData { get { return Get<byte[]>("ConcurrencyData"); } set { Set("ConcurrencyData", value); } }
            public bool IsTargetNull() { return IsNull("Target"); }
            public bool IsRequesterNull() { return IsNull("Requester"); }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// Short request form from RequestDataInfoTableAdapter; FullName and PersonelCode are the
        /// first target's.
        /// </summary>
        public class RequestDataInfoDataTable : TypedTable<RequestDataInfoRow>
        {
            public RequestDataInfoDataTable()
                : base("RequestDataInfo", "RequestID", typeof(int), "RequestDate", typeof(DateTime), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "FullName", typeof(string), "PersonelCode", typeof(string))
            {
            }
        }

        public class RequestDataInfoRow : TypedRow
        {
            public RequestDataInfoRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public DateTime RequestDate { get { return Get<DateTime>("RequestDate"); } set { Set("RequestDate", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public string FullName { get { return Get<string>("FullName"); } set { Set("FullName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// One-column table of request IDs, which RequestIDTableAdapter.GetData fills ordered by
        /// StartDate.
        /// </summary>
        public class RequestIDDataTable : TypedTable<RequestIDRow>
        {
            public RequestIDDataTable()
                : base("RequestID", "RequestID", typeof(int))
            {
            }
        }

        public class RequestIDRow : TypedRow
        {
            public RequestIDRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
        }

        /// <summary>
        /// One-column table reused for several ID lists; GetChildPositions writes position IDs into
        /// this same UserID column.
        /// </summary>
        public class UserIDDataTable : TypedTable<UserIDRow>
        {
            public UserIDDataTable()
                : base("UserID", "UserID", typeof(int))
            {
            }
        }

        public class UserIDRow : TypedRow
        {
            public UserIDRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
        }

        /// <summary>
        /// Users with the work group they hold on a date, filled from RequestSql.UserInfo.
        /// WorkGroupID comes from a temporary group when one covers that date, and from the regular
        /// group otherwise.
        /// </summary>
        public class RequestUserInfoDataTable : TypedTable<RequestUserInfoRow>
        {
            public RequestUserInfoDataTable()
                : base("RequestUserInfo", "UserID", typeof(int), "PersonelCode", typeof(string), "WorkGroupID", typeof(int), "OfficeID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string), "ExpireDate", typeof(DateTime), "Selected", typeof(bool))
            {
            }
        }

        public class RequestUserInfoRow : TypedRow
        {
            public RequestUserInfoRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            /// <summary>
            /// Filled only from a temporary group. The regular-group branch of the query selects
            /// NULL here, so IsExpireDateNull tells which kind of group WorkGroupID came from.
            /// </summary>
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            /// <summary>
            /// The detail row's own flag when users are read by request; the office, work group and
            /// transport service reads set it to 1 on every row.
            /// </summary>
            public bool Selected { get { return Get<bool>("Selected"); } set { Set("Selected", value); } }
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }

        /// <summary>
        /// A request's refers, oldest first as GetReferData orders them; RefereeName is the user
        /// who received each one.
        /// </summary>
        public class ReferDataDataTable : TypedTable<ReferDataRow>
        {
            public ReferDataDataTable()
                : base("ReferData", "RefereeName", typeof(string), "Message", typeof(string), "ReferDateTime", typeof(DateTime))
            {
            }
        }

        public class ReferDataRow : TypedRow
        {
            public ReferDataRow(DataRowBuilder builder) : base(builder) { }
            public string RefereeName { get { return Get<string>("RefereeName"); } set { Set("RefereeName", value); } }
            public string Message { get { return Get<string>("Message"); } set { Set("Message", value); } }
            public DateTime ReferDateTime { get { return Get<DateTime>("ReferDateTime"); } set { Set("ReferDateTime", value); } }
            public bool IsMessageNull() { return IsNull("Message"); }
        }

        /// <summary>
        /// Every detail user of a request, with their office, the work group active on the given
        /// date, their Selected flag and their thumbnail.
        /// </summary>
        public class RequestTargetDataDataTable : TypedTable<RequestTargetDataRow>
        {
            public RequestTargetDataDataTable()
                : base("RequestTargetData", "UserID", typeof(int), "FullName", typeof(string), "PersonelCode", typeof(string), "Office", typeof(string), "WorkGroupName", typeof(string), "Selected", typeof(bool), "ThumbImage", typeof(byte[]))
            {
            }
        }

        public class RequestTargetDataRow : TypedRow
        {
            public RequestTargetDataRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string FullName { get { return Get<string>("FullName"); } set { Set("FullName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string Office { get { return Get<string>("Office"); } set { Set("Office", value); } }
            public string WorkGroupName { get { return Get<string>("WorkGroupName"); } set { Set("WorkGroupName", value); } }
            public bool Selected { get { return Get<bool>("Selected"); } set { Set("Selected", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
        }

        /// <summary>
        /// One row per selected user per running vacation or mission request, so a user with two
        /// such requests in the window appears twice.
        /// </summary>
        public class InOutUserDataTable : TypedTable<InOutUserRow>
        {
            public InOutUserDataTable()
                : base("InOutUser", "UserID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string), "OfficeID", typeof(int), "RequestSubTypeID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ThumbImage", typeof(byte[]))
            {
            }
        }

        public class InOutUserRow : TypedRow
        {
            public InOutUserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
        }

        /// <summary>
        /// Requests a user is a target of, as GetUserRequestInfos reads them ordered by StartDate;
        /// Status is empty while the request is pending.
        /// </summary>
        public class RequestInfoDataTable : TypedTable<RequestInfoRow>
        {
            public RequestInfoDataTable()
                : base("RequestInfo", "RequestID", typeof(int), "RequesterID", typeof(int), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "Status", typeof(bool))
            {
            }
        }

        public class RequestInfoRow : TypedRow
        {
            public RequestInfoRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public int RequesterID { get { return Get<int>("RequesterID"); } set { Set("RequesterID", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            public bool IsRequestSubTypeIDNull() { return IsNull("RequestSubTypeID"); }
            public bool IsStartDateNull() { return IsNull("StartDate"); }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
            public bool IsStatusNull() { return IsNull("Status"); }
        }

        /// <summary>
        /// Users with their position name, filled by ParentsTableAdapter.
        /// </summary>
        public class ParentsDataTable : TypedTable<ParentsRow>
        {
            public ParentsDataTable()
                : base("Parents", "UserID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string), "PositionName", typeof(string))
            {
            }
        }

        public class ParentsRow : TypedRow
        {
            public ParentsRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public string PositionName { get { return Get<string>("PositionName"); } set { Set("PositionName", value); } }
        }

        /// <summary>
        /// What AuthorizedCount counts depends on the filling method. GetUsers counts pending
        /// requests waiting for the user, GetUserUnderRequests counts pending requests made from
        /// the positions right under theirs, and GetUserUnderReferedRequests counts the distinct
        /// pending requests they referred on.
        /// </summary>
        public class UserUnderRequestCountDataTable : TypedTable<UserUnderRequestCountRow>
        {
            public UserUnderRequestCountDataTable()
                : base("UserUnderRequestCount", "UserID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string), "PositionID", typeof(int), "AuthorizedCount", typeof(int))
            {
            }
        }

        public class UserUnderRequestCountRow : TypedRow
        {
            public UserUnderRequestCountRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public int AuthorizedCount { get { return Get<int>("AuthorizedCount"); } set { Set("AuthorizedCount", value); } }
            public bool IsAuthorizedCountNull() { return IsNull("AuthorizedCount"); }
        }

        /// <summary>
        /// Pending requests; the name and code columns belong to the user who made the request, not
        /// to its target.
        /// </summary>
        public class UserUnderRequestDataTable : TypedTable<UserUnderRequestRow>
        {
            public UserUnderRequestDataTable()
                : base("UserUnderRequest", "RequestID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "FirstName", typeof(string), "LastName", typeof(string), "PersonelCode", typeof(string), "RequestTypeID", typeof(byte), "RequestSubTypeID", typeof(int))
            {
            }
        }

        public class UserUnderRequestRow : TypedRow
        {
            public UserUnderRequestRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public byte RequestTypeID { get { return Get<byte>("RequestTypeID"); } set { Set("RequestTypeID", value); } }
            public int RequestSubTypeID { get { return Get<int>("RequestSubTypeID"); } set { Set("RequestSubTypeID", value); } }
            public bool IsEndDateNull() { return IsNull("EndDate"); }
        }

        /// <summary>
        /// A user's live punches in a time range, from GetTrafficByUserID; TrafficeTypeID is the
        /// Traffic.TrafficTypeID column renamed.
        /// </summary>
        public class TrafficDataTable : TypedTable<TrafficRow>
        {
            public TrafficDataTable()
                : base("Traffic", "TrafficID", typeof(long), "Date", typeof(DateTime), "TrafficeTypeID", typeof(byte))
            {
            }
        }

        public class TrafficRow : TypedRow
        {
            public TrafficRow(DataRowBuilder builder) : base(builder) { }
            public long TrafficID { get { return Get<long>("TrafficID"); } set { Set("TrafficID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
        }
    }
}

namespace Minolin.Time.Request.RequestDataSetTableAdapters
{
    /// <summary>
    /// The SQL the request lists share: a request with its requester (ru) and its first target (tu).
    /// </summary>
    internal static class RequestSql
    {
        /// <summary>
        /// ru is an inner join, so a request whose maker has no [User] row drops out of every list
        /// built on this fragment. The OUTER APPLY takes the lowest UserID among the request's
        /// detail rows as its target: users 12, 7 and 30 give 7. Because it is an OUTER APPLY
        /// followed by a LEFT JOIN on tu, a request with no detail rows stays in the list with
        /// every tu column NULL.
        /// </summary>
        public const string FirstTarget = " JOIN [User] ru ON ru.UserID = r.UserID OUTER APPLY (SELECT TOP 1 d.UserID FROM RequestUserDetail d WHERE d.RequestID = r.RequestID ORDER BY d.UserID) ft LEFT JOIN [User] tu ON tu.UserID = ft.UserID";

        public const string Data = "SELECT r.RequestID, r.ConcurrencyData, r.Comments, r.Duration, r.EndDate, r.StartDate, r.[Month], r.ObjectID, r.RequestDate, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID, t.[Date] AS TrafficDate, t.TrafficTypeID AS TrafficeTypeID, o.OfficeName AS Office, ts.TransportServiceName, wg.WorkGroupName, tu.FirstName + N' ' + tu.LastName AS FullName, tu.PersonelCode, r.IsGroup, vu.FirstName + N' ' + vu.LastName AS VerifierFullName, r.Status, r.VerifyDate AS RequestVerifyDate, r.VerifyDescription AS RequestVerifyDescription, r.VerifierID, ru.FirstName + N' ' + ru.LastName AS RequesterFullName FROM Request r" + FirstTarget
            + " LEFT JOIN Office o ON o.OfficeID = tu.OfficeID LEFT JOIN TransportService ts ON ts.TransportServiceID = tu.TransportServiceID LEFT JOIN [User] vu ON vu.UserID = r.VerifierID LEFT JOIN Traffic t ON r.LawTypeID = 1 AND t.TrafficID = r.ObjectID"
            + " OUTER APPLY (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = tu.UserID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate >= @Today) ORDER BY uw.StartDate DESC) wg WHERE ";

        public const string Filters = " AND (@SubType IS NULL OR r.LawSubTypeID = @SubType) AND (@RequesterCode IS NULL OR ru.PersonelCode = @RequesterCode) AND (@TargetCode IS NULL OR EXISTS (SELECT 1 FROM RequestUserDetail d2 JOIN [User] u2 ON u2.UserID = d2.UserID WHERE d2.RequestID = r.RequestID AND u2.PersonelCode = @TargetCode)) AND (@OfficeID IS NULL OR tu.OfficeID = @OfficeID) AND (@WorkGroupID IS NULL OR EXISTS (SELECT 1 FROM UserWorkGroup uw2 WHERE uw2.UserID = tu.UserID AND uw2.WorkGroupID = @WorkGroupID AND uw2.StartDate <= @Today AND (uw2.EndDate IS NULL OR uw2.EndDate >= @Today)))";

        public const string Dates = " AND (@Start IS NULL OR r.StartDate >= @Start) AND (@End IS NULL OR r.StartDate < @End)";

        public const string IsTarget = "EXISTS (SELECT 1 FROM RequestUserDetail dt WHERE dt.RequestID = r.RequestID AND dt.UserID = @UserID)";

        /// <summary>
        /// Also ends in "WHERE "; the list adapter appends one of its status conditions and an
        /// ORDER BY.
        /// </summary>
        public const string List = "SELECT r.RequestID, r.RequestDate, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID, r.IsGroup, tu.FirstName + N' ' + tu.LastName AS Target, ru.FirstName + N' ' + ru.LastName AS Requester, r.StartDate, r.EndDate, r.ConcurrencyData FROM Request r" + FirstTarget + " WHERE ";

        /// <summary>
        /// Carries none of FirstTarget's joins. A condition shared between List and Count may
        /// therefore name only r and its own subqueries; one that names ru or tu would work for
        /// List but fail here.
        /// </summary>
        public const string Count = "SELECT COUNT(*) FROM Request r WHERE ";

        public const string Info = "SELECT r.RequestID, r.RequestDate, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID, r.StartDate, r.EndDate, tu.FirstName + N' ' + tu.LastName AS FullName, tu.PersonelCode FROM Request r" + FirstTarget
            + " WHERE (@SubType IS NULL OR r.LawSubTypeID = @SubType) AND (@TypeID IS NULL OR r.LawTypeID = @TypeID) AND (@TargetCode IS NULL OR tu.PersonelCode = @TargetCode)" + Dates + " AND ";

        /// <summary>
        /// A user's work group on @Date: a temporary one (with its ExpireDate) before the regular one.
        /// </summary>
        public const string UserInfo = "SELECT u.UserID, u.PersonelCode, wg.WorkGroupID, u.OfficeID, u.FirstName, u.LastName, wg.ExpireDate, {0} AS Selected FROM [User] u{1} OUTER APPLY (SELECT TOP 1 x.WorkGroupID, x.ExpireDate FROM (SELECT t.WorkGroupID, t.ExpireDate, 0 AS o FROM UserTemporaryWorkGroup t WHERE t.UserID = u.UserID AND t.StartDate <= @Date AND t.EndDate >= @Date UNION ALL SELECT w.WorkGroupID, NULL, 1 FROM UserWorkGroup w WHERE w.UserID = u.UserID AND w.StartDate <= @Date AND (w.EndDate IS NULL OR w.EndDate >= @Date)) x ORDER BY x.o) wg WHERE u.IsDeleted = 0 AND ";

        public const string Employed = " AND EXISTS (SELECT 1 FROM EmploymentHistory e WHERE e.UserID = u.UserID AND e.StartDate <= @End AND e.EndDate >= @Date)";
    }

    public class RequestTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Fills a new table with the row of that ID, if any, renaming columns to the typed names
        /// described on RequestDataTable.
        /// </summary>
        public RequestDataSet.RequestDataTable GetData(int requestID)
        {
            return Fill(new RequestDataSet.RequestDataTable(), "SELECT RequestID, UserID AS RequesterID, RequestDate, LawTypeID AS RequestTypeID, LawSubTypeID AS RequestSubTypeID, StartDate, EndDate, ObjectID, Comments, [Month], Duration, ConcurrencyData, TargetID, VerifierID, VerifyDate AS RequestVerifyDate FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        /// <summary>
        /// The attachment is read on its own here and in RequestDataTableAdapter; GetData does not
        /// select it.
        /// </summary>
        public byte[] GetRequestAttachment(int requestID)
        {
            return Scalar<byte[]>("SELECT Attachment FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public int? InsertRequest(int requesterID, DateTime requestDate, byte requestTypeID, DateTime? startDate, DateTime? endDate, int requestSubTypeID, long? objectID, string comments, byte? month, int? duration, bool isGroup, int? targetID, byte[] attachment)
        {
            // Both statements run in one batch. SCOPE_IDENTITY returns the identity this INSERT
            // generated in the same scope, cast to int, so the result is the new RequestID. The
            // CAST on @Attachment stores the value as varbinary(max) whatever length the parameter
            // is sent with. Status, VerifierID and IsRefered are not set here.
            return Scalar<int?>("INSERT INTO Request (UserID, RequestDate, LawTypeID, StartDate, EndDate, LawSubTypeID, ObjectID, Comments, [Month], Duration, IsGroup, TargetID, Attachment) VALUES (@RequesterID, @RequestDate, @RequestTypeID, @StartDate, @EndDate, @RequestSubTypeID, @ObjectID, @Comments, @Month, @Duration, @IsGroup, @TargetID, CAST(@Attachment AS varbinary(max))); SELECT CAST(SCOPE_IDENTITY() AS int)", "@RequesterID", requesterID, "@RequestDate", requestDate, "@RequestTypeID", requestTypeID, "@StartDate", startDate, "@EndDate", endDate, "@RequestSubTypeID", requestSubTypeID, "@ObjectID", objectID, "@Comments", comments, "@Month", month, "@Duration", duration, "@IsGroup", isGroup, "@TargetID", targetID, "@Attachment", attachment);
        }

        public int UpdateRequest(DateTime requestDate, DateTime? startDate, DateTime? endDate, long? objectID, string comments, byte? month, int? duration, int? targetID, byte[] attachment, int requestID)
        {
            // Rewrites every listed column from the arguments, the attachment included, so a
            // caller that wants to keep the attachment passes the stored one back (see
            // GetRequestAttachment). Requester, type, sub type, group flag, status and refers are
            // not touched.
            return Execute("UPDATE Request SET RequestDate = @RequestDate, StartDate = @StartDate, EndDate = @EndDate, ObjectID = @ObjectID, Comments = @Comments, [Month] = @Month, Duration = @Duration, TargetID = @TargetID, Attachment = CAST(@Attachment AS varbinary(max)) WHERE RequestID = @RequestID", "@RequestDate", requestDate, "@StartDate", startDate, "@EndDate", endDate, "@ObjectID", objectID, "@Comments", comments, "@Month", month, "@Duration", duration, "@TargetID", targetID, "@Attachment", attachment, "@RequestID", requestID);
        }

        public int UpdateRequestStatus(bool? status, DateTime? verifyDate, string message, int? verifierID, int requestID)
        {
            // Writes the verification result. All four values are replaced together, so a caller
            // that changes one must pass the date, message and verifier it wants kept as well.
            return Execute("UPDATE Request SET Status = @Status, VerifyDate = @VerifyDate, VerifyDescription = @Message, VerifierID = @VerifierID WHERE RequestID = @RequestID", "@Status", status, "@VerifyDate", verifyDate, "@Message", message, "@VerifierID", verifierID, "@RequestID", requestID);
        }

        /// <summary>
        /// Gives the request back to the user who made its last remaining refer (none: no verifier).
        /// </summary>
        public int UpdateVerifier(int requestID)
        {
            // The subquery takes the newest refer by RequestReferID. With no refers left it
            // returns no row, the scalar subquery becomes NULL, and VerifierID is cleared.
            return Execute("UPDATE Request SET VerifierID = (SELECT TOP 1 ReferrerID FROM RequestRefer WHERE RequestID = @RequestID ORDER BY RequestReferID DESC) WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public int UpdateVerifierByUserID(int userID, int requestID)
        {
            // Sets the verifier directly, without looking at the request's refers.
            return Execute("UPDATE Request SET VerifierID = @UserID WHERE RequestID = @RequestID", "@UserID", userID, "@RequestID", requestID);
        }

        public int UpdateLastRefer(bool isRefered, int requestID)
        {
            // IsRefered is what separates GetRequestsStatus3 (0) from GetRequestsStatus4 (1).
            // ReferTo does not change it, so this call is what moves a request between those two
            // lists.
            return Execute("UPDATE Request SET IsRefered = @IsRefered WHERE RequestID = @RequestID", "@IsRefered", isRefered, "@RequestID", requestID);
        }

        /// <summary>
        /// Records a refer and makes its receiver the user the request waits for.
        /// </summary>
        public int ReferTo(int requestID, int referToID, DateTime referDateTime, string message, int referrerID)
        {
            // The refer row is inserted before TargetID changes, so RequestRefer keeps who sent
            // the request on (ReferrerID), and DeleteLastRefer can later hand the request back to
            // that user. Example: when A refers request 40 to B, a row with ReferrerID A and
            // RefereeID B is added and TargetID becomes B.
            return Execute("INSERT INTO RequestRefer (RequestID, ReferrerID, RefereeID, ReferDateTime, Message) VALUES (@RequestID, @ReferrerID, @ReferToID, @ReferDateTime, @Message); UPDATE Request SET TargetID = @ReferToID WHERE RequestID = @RequestID", "@RequestID", requestID, "@ReferrerID", referrerID, "@ReferToID", referToID, "@ReferDateTime", referDateTime, "@Message", message);
        }

        /// <summary>
        /// Drops the last refer and gives the request back to the user who made it; 0 when there was none.
        /// </summary>
        public int DeleteLastRefer(int requestID)
        {
            // Order matters: the UPDATE reads the newest refer before the DELETE removes it. With
            // refers 5 (A to B) and 9 (B to C), TargetID becomes B, then refer 9 is deleted and
            // refer 5 is the newest again. When there are no refers, the EXISTS guard leaves
            // TargetID as it is, where the subquery alone would set it to NULL. IsRefered is left
            // for the caller to set.
            return Execute("UPDATE Request SET TargetID = (SELECT TOP 1 ReferrerID FROM RequestRefer WHERE RequestID = @RequestID ORDER BY RequestReferID DESC) WHERE RequestID = @RequestID AND EXISTS (SELECT 1 FROM RequestRefer WHERE RequestID = @RequestID); DELETE FROM RequestRefer WHERE RequestReferID = (SELECT MAX(RequestReferID) FROM RequestRefer WHERE RequestID = @RequestID)", "@RequestID", requestID);
        }

        public int DeleteRequestRefers(int requestID)
        {
            // Removes every refer and clears IsRefered, but leaves TargetID and VerifierID where
            // the refers put them.
            return Execute("DELETE FROM RequestRefer WHERE RequestID = @RequestID; UPDATE Request SET IsRefered = 0 WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public int UpdateRequestTargetID(int? targetID, int requestID)
        {
            // Sets TargetID without recording a refer, so a later DeleteLastRefer hands the
            // request back according to the refers alone.
            return Execute("UPDATE Request SET TargetID = @TargetID WHERE RequestID = @RequestID", "@TargetID", targetID, "@RequestID", requestID);
        }

        public int UpdateUserDetail(bool selected, int requestID, int userID)
        {
            // Changes only an existing detail row; a user with no detail row for the request is
            // not added.
            return Execute("UPDATE RequestUserDetail SET Selected = @Selected WHERE RequestID = @RequestID AND UserID = @UserID", "@Selected", selected, "@RequestID", requestID, "@UserID", userID);
        }

        /// <summary>
        /// 0 when the stored concurrency token still equals the one given.
        /// </summary>
        public int? HasConcurrency(int requestID, byte[] concurrencyData)
        {
            // Counts 1 when the request exists and its stored token differs from the one given, or
            // when no token is given; counts 0 when they match. A request ID that no longer exists
            // also gives 0, since no row is counted. The given bytes are cast to binary(8) before
            // the comparison.
            return Scalar<int?>("SELECT COUNT(*) FROM Request WHERE RequestID = @RequestID AND (@ConcurrencyData IS NULL OR ConcurrencyData <> CAST(@ConcurrencyData AS binary(8)))", "@RequestID", requestID, "@ConcurrencyData", concurrencyData);
        }

        public byte[] GetConcurrencyData(int requestID)
        {
            return Scalar<byte[]>("SELECT ConcurrencyData FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public bool? GetRequestStatus(int requestID)
        {
            return Scalar<bool?>("SELECT Status FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public DateTime? GetRequestStartDate(int requestID)
        {
            return Scalar<DateTime?>("SELECT StartDate FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public byte? GetMonthByRequestID(int requestID)
        {
            return Scalar<byte?>("SELECT [Month] FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public int? GetFirstTargetID(int requestID)
        {
            // MIN over the detail rows picks the same user as RequestSql.FirstTarget's TOP 1 ORDER
            // BY UserID; with no detail rows, MIN yields NULL.
            return Scalar<int?>("SELECT MIN(UserID) FROM RequestUserDetail WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public DateTime? GetTrafficDateByTrafficID(long trafficID)
        {
            return Scalar<DateTime?>("SELECT [Date] FROM Traffic WHERE TrafficID = @TrafficID", "@TrafficID", trafficID);
        }

        public int Delete(int requestID)
        {
            // Removes only the Request row. Detail rows, refers and the punches tied to the
            // request have their own deletes: DeleteRequestDetailByRequestID, DeleteRequestRefers
            // and DeleteTrafficByRequestID.
            return Execute("DELETE FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }
    }

    /// <summary>
    /// Writes and reads the RequestUserDetail rows that tie a request to its users.
    /// </summary>
    public class RequestUserDetailTableAdapter : TableAdapterBase
    {
        public int Insert(int requestID, int userID, bool selected)
        {
            return Execute("INSERT INTO RequestUserDetail (RequestID, UserID, Selected) VALUES (@RequestID, @UserID, @Selected)", "@RequestID", requestID, "@UserID", userID, "@Selected", selected);
        }

        public RequestDataSet.RequestUserDetailDataTable GetRequestDetail(int requestID)
        {
            // Ordered by UserID, so the first row is the request's first target as the list
            // queries define it.
            return Fill(new RequestDataSet.RequestUserDetailDataTable(), "SELECT UserID, Selected FROM RequestUserDetail WHERE RequestID = @RequestID ORDER BY UserID", "@RequestID", requestID);
        }

        public int DeleteRequestDetailByRequestID(int requestID)
        {
            return Execute("DELETE FROM RequestUserDetail WHERE RequestID = @RequestID", "@RequestID", requestID);
        }
    }

    /// <summary>
    /// Reads and writes punches in Traffic, whose rows can be flagged IsDeleted instead of being
    /// removed.
    /// </summary>
    public class TrafficTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// How many live punches the user has at exactly that time.
        /// </summary>
        public int? GetTrafficByDateAndUser(DateTime date, int userID)
        {
            // Compares [Date] for exact equality, time of day included, so a punch one second
            // apart is not counted.
            return Scalar<int?>("SELECT COUNT(*) FROM Traffic WHERE UserID = @UserID AND [Date] = @Date AND IsDeleted = 0", "@Date", date, "@UserID", userID);
        }

        public int InsertTraffic(int userID, DateTime date, byte trafficTypeID, int? requestID, byte[] image)
        {
            // RequestID ties the punch to the request that created it, which
            // DeleteTrafficByRequestID relies on.
            return Execute("INSERT INTO Traffic (UserID, [Date], TrafficTypeID, RequestID, Image) VALUES (@UserID, @Date, @TrafficTypeID, @RequestID, CAST(@Image AS varbinary(max)))", "@UserID", userID, "@Date", date, "@TrafficTypeID", trafficTypeID, "@RequestID", requestID, "@Image", image);
        }

        public int SetDeletedTraffic(bool isDeleted, long? trafficID)
        {
            // Soft delete: the row stays and only its IsDeleted flag changes. It drops out of
            // GetTrafficByDateAndUser and GetTrafficByUserID, but RequestSql.Data's Traffic join
            // does not test the flag and still finds it.
            return Execute("UPDATE Traffic SET IsDeleted = @IsDeleted WHERE TrafficID = @TrafficID", "@IsDeleted", isDeleted, "@TrafficID", trafficID);
        }

        public int DeleteTrafficByRequestID(int? requestID)
        {
            // Hard delete of every punch tied to the request, whether flagged deleted or not.
            return Execute("DELETE FROM Traffic WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public RequestDataSet.TrafficDataTable GetTrafficByUserID(int userID, DateTime end, DateTime start)
        {
            // Live punches only, oldest first, in a half-open range: a punch exactly at @Start is
            // included and one exactly at @End is not. The parameter order is end before start.
            return Fill(new RequestDataSet.TrafficDataTable(), "SELECT TrafficID, [Date], TrafficTypeID AS TrafficeTypeID FROM Traffic WHERE UserID = @UserID AND IsDeleted = 0 AND [Date] >= @Start AND [Date] < @End ORDER BY [Date]", "@UserID", userID, "@End", end, "@Start", start);
        }
    }

    /// <summary>
    /// Single-value lookups on users, positions and delegation options.
    /// </summary>
    public class UserTableAdapter : TableAdapterBase
    {
        public bool? IsAutoRefer(int userID)
        {
            // Reads the flag from the user's DelegateOption row, the same table
            // UserIDTableAdapter.GetData reads delegations from.
            return Scalar<bool?>("SELECT IsAutoRefer FROM DelegateOption WHERE UserID = @UserID", "@UserID", userID);
        }

        public int? GetPositionID(int userID)
        {
            return Scalar<int?>("SELECT PositionID FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// One step up the position tree. Called after GetPositionID and before GetUserID, it finds
        /// the user one level above a given user.
        /// </summary>
        public int? GetParentID(int positionID)
        {
            return Scalar<int?>("SELECT ParentID FROM Position WHERE PositionID = @PositionID", "@PositionID", positionID);
        }

        public int? GetUserID(int positionID)
        {
            // When several live users hold the position, the lowest UserID is taken.
            return Scalar<int?>("SELECT TOP 1 UserID FROM [User] WHERE PositionID = @PositionID AND IsDeleted = 0 ORDER BY UserID", "@PositionID", positionID);
        }
    }

    /// <summary>
    /// ID lists read into UserIDDataTable.
    /// </summary>
    public class UserIDTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The users who delegated their cartable to this user.
        /// </summary>
        public RequestDataSet.UserIDDataTable GetData(int userID)
        {
            return Fill(new RequestDataSet.UserIDDataTable(), "SELECT UserID FROM DelegateOption WHERE DelegatedUserID = @UserID", "@UserID", userID);
        }

        public RequestDataSet.UserIDDataTable GetChildUserIDs(int positionID)
        {
            // Users whose position sits directly under the given one, one level only; deleted
            // users are left out.
            return Fill(new RequestDataSet.UserIDDataTable(), "SELECT u.UserID FROM [User] u JOIN Position p ON p.PositionID = u.PositionID WHERE p.ParentID = @PositionID AND u.IsDeleted = 0", "@PositionID", positionID);
        }

        /// <summary>
        /// The child positions, in the UserID column.
        /// </summary>
        public RequestDataSet.UserIDDataTable GetChildPositions(int positionID)
        {
            // Position IDs arrive under the UserID column name, so a reader must treat these
            // values as positions, not users.
            return Fill(new RequestDataSet.UserIDDataTable(), "SELECT PositionID AS UserID FROM Position WHERE ParentID = @PositionID", "@PositionID", positionID);
        }
    }

    /// <summary>
    /// Cartable lists and their counts. Each condition below is used twice: once with
    /// RequestSql.List for the rows and once with RequestSql.Count for the number. A list and its
    /// count therefore agree when both get the same arguments.
    /// </summary>
    public class RequestListTableAdapter : TableAdapterBase
    {
        public bool ClearBeforeFill { get; set; }

        private const string Status1 = "r.UserID = @UserID AND r.Status IS NULL AND r.RequestDate >= @Start";
        private const string Status2Role2 = "EXISTS (SELECT 1 FROM RequestUserDetail d JOIN UserWorkGroup uw ON uw.UserID = d.UserID JOIN OperatorWorkGroup ow ON ow.WorkGroupID = uw.WorkGroupID WHERE d.RequestID = r.RequestID AND ow.UserID = @UserID) AND r.RequestDate >= @Start AND r.RequestDate <= @Today";
        private const string Status2Role3 = "EXISTS (SELECT 1 FROM RequestUserDetail d JOIN [User] u ON u.UserID = d.UserID JOIN OperatorOffice oo ON oo.OfficeID = u.OfficeID WHERE d.RequestID = r.RequestID AND oo.UserID = @UserID) AND r.RequestDate >= @Start";
        private const string Status2Role4 = "EXISTS (SELECT 1 FROM RequestUserDetail d JOIN [User] u ON u.UserID = d.UserID JOIN Office o ON o.OfficeID = u.OfficeID JOIN OperatorOrganization oo ON oo.OrganizationID = o.OrganizationID WHERE d.RequestID = r.RequestID AND oo.UserID = @UserID) AND r.RequestDate >= @Start";
        private const string Status2Role5 = "@UserID IS NOT NULL AND r.RequestDate >= @Start";
        /// <summary>
        /// Pending requests waiting for the user that reached them without a refer. Status4 is the
        /// referred half, and ByTarget is both halves together.
        /// </summary>
        private const string Status3 = "r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 0 AND r.RequestDate >= @Start";
        private const string ByTarget = "r.TargetID = @UserID AND r.Status IS NULL AND r.RequestDate >= @Start";
        private const string Status4 = "r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 1 AND r.RequestDate >= @Start";
        private const string Status5ReferedTo = "EXISTS (SELECT 1 FROM RequestRefer f WHERE f.RequestID = r.RequestID AND f.ReferrerID = @UserID) AND r.RequestDate >= @Start";
        /// <summary>
        /// Requests the user is a target of but did not make.
        /// </summary>
        private const string Status6TargetIsMe = RequestSql.IsTarget + " AND r.UserID <> @UserID AND r.RequestDate >= @Start";
        /// <summary>
        /// Requests the user approved, filtered on VerifyDate rather than RequestDate; Status8 is
        /// the rejected counterpart.
        /// </summary>
        private const string Status7 = "r.VerifierID = @UserID AND r.Status = 1 AND r.VerifyDate >= @Start";
        private const string Status8 = "r.VerifierID = @UserID AND r.Status = 0 AND r.VerifyDate >= @Start";

        private RequestDataSet.RequestListDataTable List(string condition, int userID, object start, DateTime? today = null)
        {
            return Fill(new RequestDataSet.RequestListDataTable(), RequestSql.List + condition + " ORDER BY r.RequestDate DESC", "@UserID", userID, "@Start", start, "@Today", today);
        }

        /// <summary>
        /// Same condition and parameters as List, without the ORDER BY; see RequestSql.Count for
        /// which tables the condition may name.
        /// </summary>
        private int? Count(string condition, int userID, object start, DateTime? today = null)
        {
            return Scalar<int?>(RequestSql.Count + condition, "@UserID", userID, "@Start", start, "@Today", today);
        }

        /// <summary>
        /// start is bound exactly as given; the other lists take a DateTime.
        /// </summary>
        public RequestDataSet.RequestListDataTable GetRequestsStatus1(int userID, object start) { return List(Status1, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus2Role2(int userID, DateTime start, DateTime today) { return List(Status2Role2, userID, start, today); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus2Role3(int userID, DateTime start) { return List(Status2Role3, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus2Role4(int userID, DateTime start) { return List(Status2Role4, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus2Role5(int userID, DateTime start) { return List(Status2Role5, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus3(int userID, DateTime start) { return List(Status3, userID, start); }
        /// <summary>
        /// Takes start before userID, unlike its neighbours; List still receives them in its own
        /// order.
        /// </summary>
        public RequestDataSet.RequestListDataTable GetRequestsByTarget(DateTime start, int userID) { return List(ByTarget, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus4(int userID, DateTime start) { return List(Status4, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus5ReferedTo(int userID, DateTime start) { return List(Status5ReferedTo, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus6TargetIsMe(int userID, DateTime start) { return List(Status6TargetIsMe, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus7(int userID, DateTime start) { return List(Status7, userID, start); }
        public RequestDataSet.RequestListDataTable GetRequestsStatus8(int userID, DateTime start) { return List(Status8, userID, start); }

        public int? GetCountStatus1(int userID, object start) { return Count(Status1, userID, start); }
        public int? GetCountStatus2Role2(int userID, DateTime start, DateTime today) { return Count(Status2Role2, userID, start, today); }
        public int? GetCountStatus2Role3(int userID, DateTime start) { return Count(Status2Role3, userID, start); }
        public int? GetCountStatus2Role4(int userID, DateTime start) { return Count(Status2Role4, userID, start); }
        public int? GetCountStatus2Role5(int userID, DateTime start) { return Count(Status2Role5, userID, start); }
        public int? GetCountStatus3(int userID, DateTime start) { return Count(Status3, userID, start); }
        public int? GetCountByTarget(DateTime start, int userID) { return Count(ByTarget, userID, start); }
        public int? GetCountStatus4(int userID, DateTime start) { return Count(Status4, userID, start); }
        public int? GetCountStatus5ReferedTo(int userID, DateTime start) { return Count(Status5ReferedTo, userID, start); }
        public int? GetCountStatus6TargetIsMe(int userID, DateTime start) { return Count(Status6TargetIsMe, userID, start); }
        public int? GetCountStatus7(int userID, DateTime start) { return Count(Status7, userID, start); }
        public int? GetCountStatus8(int userID, DateTime start) { return Count(Status8, userID, start); }

        /// <summary>
        /// The name of the user a pending request waits for.
        /// </summary>
        public string GetInCartableCategory1(int requestID)
        {
            // Inner join on TargetID: a decided request, one with no TargetID, or one whose target
            // has no [User] row yields no name.
            return Scalar<string>("SELECT u.FirstName + N' ' + u.LastName FROM Request r JOIN [User] u ON u.UserID = r.TargetID WHERE r.RequestID = @RequestID AND r.Status IS NULL", "@RequestID", requestID);
        }

        /// <summary>
        /// Returns exactly what GetInCartableCategory1 returns for the same request.
        /// </summary>
        public string GetInCartableCategory6(int requestID)
        {
            return GetInCartableCategory1(requestID);
        }
    }

    /// <summary>
    /// Filtered request lists with full detail, each built as RequestSql.Data plus a condition.
    /// </summary>
    public class RequestDataTableAdapter : TableAdapterBase
    {
        private RequestDataSet.RequestDataDataTable Data(string condition, params object[] args)
        {
            return Fill(new RequestDataSet.RequestDataDataTable(), RequestSql.Data + condition + " ORDER BY r.RequestDate DESC", args);
        }

        /// <summary>
        /// Pending requests waiting for the user that were not referred to them.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData3(int? subType, int userID, string requesterCode, string targetCode, int? workGroupID, int? officeID, DateTime today)
        {
            // Example: subType 12 with every other filter null returns the user's unreferred
            // pending requests of sub type 12. A workGroupID also limits them to requests whose
            // first target is in that group on today.
            return Data("r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 0" + RequestSql.Filters, "@SubType", subType, "@UserID", userID, "@RequesterCode", requesterCode, "@TargetCode", targetCode, "@WorkGroupID", workGroupID, "@OfficeID", officeID, "@Today", today);
        }

        /// <summary>
        /// Pending requests referred to the user.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData4(int userID, int? subType)
        {
            // Binds @Today from DateTime.Today, the local date of the machine running this code,
            // for the work-group names.
            return Data("r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 1 AND (@SubType IS NULL OR r.LawSubTypeID = @SubType)", "@UserID", userID, "@SubType", subType, "@Today", DateTime.Today);
        }

        public RequestDataSet.RequestDataDataTable GetDataByTarget(int? subType, int userID)
        {
            return Data("r.TargetID = @UserID AND r.Status IS NULL AND (@SubType IS NULL OR r.LawSubTypeID = @SubType)", "@UserID", userID, "@SubType", subType, "@Today", DateTime.Today);
        }

        /// <summary>
        /// The user's own requests: all of them (status null), the approved or the rejected ones.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData5or7or8(bool? status, string targetCode, string requesterCode, int? workGroupID, int? officeID, int? subType, DateTime? start, DateTime? end, int userID, DateTime today)
        {
            // A null status lists all the user's requests, pending ones included. True or false
            // keeps only approved or rejected ones, since r.Status = @Status never matches a
            // pending NULL.
            return Data("r.UserID = @UserID AND (@Status IS NULL OR r.Status = @Status)" + RequestSql.Filters + RequestSql.Dates, "@Status", status, "@TargetCode", targetCode, "@RequesterCode", requesterCode, "@WorkGroupID", workGroupID, "@OfficeID", officeID, "@SubType", subType, "@Start", start, "@End", end, "@UserID", userID, "@Today", today);
        }

        /// <summary>
        /// As GetData5or7or8 for the requests the user is a target of.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData5Or7Or8ByTarget(bool? status, string targetCode, string requesterCode, int? workGroupID, int? officeID, int? subType, DateTime? start, DateTime? end, int userID, DateTime today)
        {
            // Same filters, but the user must be among the request's detail users instead of its
            // maker.
            return Data(RequestSql.IsTarget + " AND (@Status IS NULL OR r.Status = @Status)" + RequestSql.Filters + RequestSql.Dates, "@Status", status, "@TargetCode", targetCode, "@RequesterCode", requesterCode, "@WorkGroupID", workGroupID, "@OfficeID", officeID, "@SubType", subType, "@Start", start, "@End", end, "@UserID", userID, "@Today", today);
        }

        /// <summary>
        /// The user's leaves (isPermission) or missions.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData10or11(int? subType, bool isPermission, int userID, DateTime? start, DateTime? end, string requesterCode, int? workGroupID, int? officeID, string targetCode, DateTime today)
        {
            // isPermission true keeps LawTypeID 3 and 7, false keeps 2 and 8, the same split
            // InOutUserTableAdapter uses; requests of any other type never appear. Status is not
            // tested, so pending and rejected requests are listed too.
            return Data(RequestSql.IsTarget + " AND ((@IsPermission = 1 AND r.LawTypeID IN (3, 7)) OR (@IsPermission = 0 AND r.LawTypeID IN (2, 8)))" + RequestSql.Filters + RequestSql.Dates, "@SubType", subType, "@IsPermission", isPermission, "@UserID", userID, "@Start", start, "@End", end, "@RequesterCode", requesterCode, "@WorkGroupID", workGroupID, "@OfficeID", officeID, "@TargetCode", targetCode, "@Today", today);
        }

        /// <summary>
        /// The group requests the user made.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData12(int userID, int? subType, DateTime? start, DateTime? end, string requesterCode)
        {
            // Only the sub type, the maker's code and the date window filter here; there are no
            // office or work-group filters.
            return Data("r.UserID = @UserID AND r.IsGroup = 1 AND (@SubType IS NULL OR r.LawSubTypeID = @SubType) AND (@RequesterCode IS NULL OR ru.PersonelCode = @RequesterCode)" + RequestSql.Dates, "@UserID", userID, "@SubType", subType, "@Start", start, "@End", end, "@RequesterCode", requesterCode, "@Today", DateTime.Today);
        }

        /// <summary>
        /// Pending requests for a target user, waiting for the given user when one is given.
        /// </summary>
        public RequestDataSet.RequestDataDataTable GetData33(int? subType, int? userID, int targetUserID)
        {
            // With userID null, lists a target's pending requests whoever they wait for; with a
            // value, only those whose TargetID is that user.
            return Data("EXISTS (SELECT 1 FROM RequestUserDetail dt WHERE dt.RequestID = r.RequestID AND dt.UserID = @TargetUserID) AND r.Status IS NULL AND (@UserID IS NULL OR r.TargetID = @UserID) AND (@SubType IS NULL OR r.LawSubTypeID = @SubType)", "@SubType", subType, "@UserID", userID, "@TargetUserID", targetUserID, "@Today", DateTime.Today);
        }

        public int? CheckHasAttachment(int requestID)
        {
            // 1 when an attachment is stored and 0 when not, so a list can show the flag without
            // reading the attachment bytes.
            return Scalar<int?>("SELECT CASE WHEN Attachment IS NULL THEN 0 ELSE 1 END FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public byte[] GetRequestAttachment(int requestID)
        {
            return Scalar<byte[]>("SELECT Attachment FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }
    }

    public class RequestData2TableAdapter : TableAdapterBase
    {
        public RequestDataSet.RequestData2DataTable GetRequestData(int requestID)
        {
            // No ORDER BY, since the condition selects one RequestID. @Today still has to be bound
            // for the work-group lookup.
            return Fill(new RequestDataSet.RequestData2DataTable(), RequestSql.Data + "r.RequestID = @RequestID", "@RequestID", requestID, "@Today", DateTime.Today);
        }
    }

    /// <summary>
    /// Short request lists for a user's cartable, built on RequestSql.Info.
    /// </summary>
    public class RequestDataInfoTableAdapter : TableAdapterBase
    {
        private RequestDataSet.RequestDataInfoDataTable Info(string condition, int? subType, int userID, string personnelCode, byte? typeID, DateTime? start, DateTime? end)
        {
            // @TargetCode receives the personnelCode argument and is matched against the first
            // target only; @TypeID narrows LawTypeID when given.
            return Fill(new RequestDataSet.RequestDataInfoDataTable(), RequestSql.Info + condition + " ORDER BY r.RequestDate DESC", "@SubType", subType, "@UserID", userID, "@TargetCode", personnelCode, "@TypeID", typeID, "@Start", start, "@End", end);
        }

        public RequestDataSet.RequestDataInfoDataTable GetData3(int? subType, int userID, string personnelCode, byte? typeID, DateTime? start, DateTime? end)
        {
            return Info("r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 0", subType, userID, personnelCode, typeID, start, end);
        }

        public RequestDataSet.RequestDataInfoDataTable GetData4(int? subType, int userID, string personnelCode, byte? typeID, DateTime? start, DateTime? end)
        {
            return Info("r.TargetID = @UserID AND r.Status IS NULL AND r.IsRefered = 1", subType, userID, personnelCode, typeID, start, end);
        }

        public RequestDataSet.RequestDataInfoDataTable GetDataByTarget(int? subType, int userID, string personnelCode, byte? typeID, DateTime? start, DateTime? end)
        {
            return Info("r.TargetID = @UserID AND r.Status IS NULL", subType, userID, personnelCode, typeID, start, end);
        }
    }

    public class ReferDataTableAdapter : TableAdapterBase
    {
        public RequestDataSet.ReferDataDataTable GetReferData(int requestID)
        {
            // Refers are ordered by RequestReferID, the same key DeleteLastRefer and
            // UpdateVerifier use to find the newest one, so the last row here is the refer those
            // methods act on.
            return Fill(new RequestDataSet.ReferDataDataTable(), "SELECT u.FirstName + N' ' + u.LastName AS RefereeName, f.Message, f.ReferDateTime FROM RequestRefer f JOIN [User] u ON u.UserID = f.RefereeID WHERE f.RequestID = @RequestID ORDER BY f.RequestReferID", "@RequestID", requestID);
        }
    }

    public class RequestTargetDataTableAdapter : TableAdapterBase
    {
        public RequestDataSet.RequestTargetDataDataTable GetRequestTargetData(int requestID, DateTime date)
        {
            // Lists every detail user, selected or not, ordered by UserID so the first row is the
            // first target. A user with no work group on @Date gets an empty WorkGroupName.
            return Fill(new RequestDataSet.RequestTargetDataDataTable(), "SELECT u.UserID, u.FirstName + N' ' + u.LastName AS FullName, u.PersonelCode, o.OfficeName AS Office, wg.WorkGroupName, d.Selected, u.ThumbImage FROM RequestUserDetail d JOIN [User] u ON u.UserID = d.UserID LEFT JOIN Office o ON o.OfficeID = u.OfficeID OUTER APPLY (SELECT TOP 1 w.WorkGroupName FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = u.UserID AND uw.StartDate <= @Date AND (uw.EndDate IS NULL OR uw.EndDate >= @Date) ORDER BY uw.StartDate DESC) wg WHERE d.RequestID = @RequestID ORDER BY u.UserID", "@RequestID", requestID, "@Date", date);
        }
    }

    /// <summary>
    /// Users with their work group on a date, built from RequestSql.UserInfo with one condition per
    /// method.
    /// </summary>
    public class RequestUserInfoTableAdapter : TableAdapterBase
    {
        public RequestDataSet.RequestUserInfoDataTable GetRequestUserInfosByRequestID(int requestID, DateTime date)
        {
            // {0} becomes the Selected expression and {1} an extra join. string.Format would treat
            // any other brace in RequestSql.UserInfo as a placeholder, so literal braces added
            // there must be doubled. Here the join keeps only the request's detail users and uses
            // their own Selected flag.
            return Fill(new RequestDataSet.RequestUserInfoDataTable(), string.Format(RequestSql.UserInfo, "d.Selected", " JOIN RequestUserDetail d ON d.UserID = u.UserID") + "d.RequestID = @RequestID", "@RequestID", requestID, "@Date", date);
        }

        public RequestDataSet.RequestUserInfoDataTable GetRequestUserInfosByOfficeID(int officeID, DateTime start, DateTime end)
        {
            // Live users of the office whose employment overlaps start through end; the work-group
            // columns are as on start, which is bound as @Date.
            return Fill(new RequestDataSet.RequestUserInfoDataTable(), string.Format(RequestSql.UserInfo, "CAST(1 AS bit)", "") + "u.OfficeID = @OfficeID" + RequestSql.Employed, "@OfficeID", officeID, "@Date", start, "@End", end);
        }

        public RequestDataSet.RequestUserInfoDataTable GetRequestUserInfosByWorkGroupID(int workGroupID, DateTime start)
        {
            // Filters on wg.WorkGroupID, the group the OUTER APPLY picked for start, so a user in
            // a temporary group that day is matched by that group, not the regular one. start is
            // bound as both @Date and @End, so employment must cover that single day.
            return Fill(new RequestDataSet.RequestUserInfoDataTable(), string.Format(RequestSql.UserInfo, "CAST(1 AS bit)", "") + "wg.WorkGroupID = @WorkGroupID" + RequestSql.Employed, "@WorkGroupID", workGroupID, "@Date", start, "@End", start);
        }

        public RequestDataSet.RequestUserInfoDataTable GetRequestUserInfoByTransportServiceID(int? transportServiceID, DateTime start, DateTime end)
        {
            // Under SQL Server's default ANSI_NULLS setting, u.TransportServiceID = NULL is never
            // true, so a null transportServiceID returns no users.
            return Fill(new RequestDataSet.RequestUserInfoDataTable(), string.Format(RequestSql.UserInfo, "CAST(1 AS bit)", "") + "u.TransportServiceID = @TransportServiceID" + RequestSql.Employed, "@TransportServiceID", transportServiceID, "@Date", start, "@End", end);
        }
    }

    /// <summary>
    /// Who is away on vacation or mission in a time window, limited to users in the same
    /// organization as the actor.
    /// </summary>
    public class InOutUserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Accepted vacations (types 3, 7) or missions (2, 8) running in [from, to) of the users in the
        /// actor's organization.
        /// </summary>
        private const string Running = " FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 JOIN [User] u ON u.UserID = d.UserID WHERE r.Status = 1 AND r.StartDate < @To AND r.EndDate > @From AND EXISTS (SELECT 1 FROM [User] a JOIN Office ao ON ao.OfficeID = a.OfficeID JOIN Office uo ON uo.OfficeID = u.OfficeID WHERE a.UserID = @ActorID AND ao.OrganizationID = uo.OrganizationID)";

        /// <summary>
        /// A request counts when it overlaps [from, to): it starts before to and ends after from.
        /// With a window from one midnight to the next, a mission ending at 10:00 that day counts,
        /// one ending exactly at the first midnight does not. A request with no EndDate never
        /// matches, because a comparison with NULL is not true. Only selected detail users of
        /// approved requests count, and DISTINCT counts a user with two missions once.
        /// </summary>
        public int? GetInMissionCount(DateTime from, DateTime to, int actorID)
        {
            return Scalar<int?>("SELECT COUNT(DISTINCT u.UserID)" + Running + " AND r.LawTypeID IN (2, 8)", "@From", from, "@To", to, "@ActorID", actorID);
        }

        public int? GetInVacationCount(DateTime from, DateTime to, int actorID)
        {
            // Same window rules as GetInMissionCount, for vacation types 3 and 7.
            return Scalar<int?>("SELECT COUNT(DISTINCT u.UserID)" + Running + " AND r.LawTypeID IN (3, 7)", "@From", from, "@To", to, "@ActorID", actorID);
        }

        public RequestDataSet.InOutUserDataTable GetUsersInVacationMission(DateTime from, DateTime to, int actorID)
        {
            // Lists both kinds together with no DISTINCT, one row per user per request, so there
            // can be more rows than the two counts' users added together.
            return Fill(new RequestDataSet.InOutUserDataTable(), "SELECT u.UserID, u.FirstName, u.LastName, u.OfficeID, r.LawSubTypeID AS RequestSubTypeID, r.StartDate, r.EndDate, u.ThumbImage" + Running + " AND r.LawTypeID IN (2, 3, 7, 8)", "@From", from, "@To", to, "@ActorID", actorID);
        }
    }

    /// <summary>
    /// Requests a user is a target of, in a date window.
    /// </summary>
    public class RequestInfoTableAdapter : TableAdapterBase
    {
        public RequestDataSet.RequestInfoDataTable GetUserRequestInfos(int userID, DateTime? start, DateTime? end)
        {
            // Keeps requests whose StartDate falls in [start, end), either bound open when null,
            // earliest first.
            return Fill(new RequestDataSet.RequestInfoDataTable(), "SELECT r.RequestID, r.UserID AS RequesterID, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID, r.StartDate, r.EndDate, r.Status FROM Request r WHERE " + RequestSql.IsTarget + RequestSql.Dates + " ORDER BY r.StartDate", "@UserID", userID, "@Start", start, "@End", end);
        }
    }

    /// <summary>
    /// Users found through the position tree.
    /// </summary>
    public class ParentsTableAdapter : TableAdapterBase
    {
        public RequestDataSet.ParentsDataTable GetOneLevelParents(int userID)
        {
            // Users holding the parent position of the given user's position. A user with no
            // position, or one at the top of the tree, gets no rows, since the subquery then
            // yields NULL.
            return Fill(new RequestDataSet.ParentsDataTable(), "SELECT u.UserID, u.FirstName, u.LastName, p.PositionName FROM [User] u JOIN Position p ON p.PositionID = u.PositionID WHERE u.IsDeleted = 0 AND u.PositionID = (SELECT cp.ParentID FROM [User] c JOIN Position cp ON cp.PositionID = c.PositionID WHERE c.UserID = @UserID)", "@UserID", userID);
        }

        /// <summary>
        /// Every user holding a position that has positions under it.
        /// </summary>
        public RequestDataSet.ParentsDataTable GetParents()
        {
            // Deleted users are left out; whether anyone holds the child positions is not checked.
            return Fill(new RequestDataSet.ParentsDataTable(), "SELECT u.UserID, u.FirstName, u.LastName, p.PositionName FROM [User] u JOIN Position p ON p.PositionID = u.PositionID WHERE u.IsDeleted = 0 AND EXISTS (SELECT 1 FROM Position c WHERE c.ParentID = p.PositionID)");
        }
    }

    /// <summary>
    /// Per-user counts of pending requests, filled into UserUnderRequestCountDataTable.
    /// </summary>
    public class UserUnderRequestCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Users with a position and the pending requests waiting for them.
        /// </summary>
        public RequestDataSet.UserUnderRequestCountDataTable GetUsers()
        {
            // Every live user with a position, including those with nothing waiting, whose
            // correlated count is 0.
            return Fill(new RequestDataSet.UserUnderRequestCountDataTable(), "SELECT u.UserID, u.FirstName, u.LastName, u.PositionID, (SELECT COUNT(*) FROM Request r WHERE r.TargetID = u.UserID AND r.Status IS NULL) AS AuthorizedCount FROM [User] u WHERE u.PositionID IS NOT NULL AND u.IsDeleted = 0");
        }

        /// <summary>
        /// Per user, the pending requests of the users in the positions right under theirs.
        /// </summary>
        public RequestDataSet.UserUnderRequestCountDataTable GetUserUnderRequests()
        {
            // Counts by the maker's position: a pending request whose maker's parent position is
            // held by two users counts once for each of them. Users with nothing pending under
            // them do not appear at all, unlike in GetUsers.
            return Fill(new RequestDataSet.UserUnderRequestCountDataTable(), "SELECT pu.UserID, pu.FirstName, pu.LastName, pu.PositionID, COUNT(*) AS AuthorizedCount FROM Request r JOIN [User] ru ON ru.UserID = r.UserID JOIN Position p ON p.PositionID = ru.PositionID JOIN [User] pu ON pu.PositionID = p.ParentID WHERE r.Status IS NULL GROUP BY pu.UserID, pu.FirstName, pu.LastName, pu.PositionID");
        }

        /// <summary>
        /// Per user, the pending requests they referred on.
        /// </summary>
        public RequestDataSet.UserUnderRequestCountDataTable GetUserUnderReferedRequests()
        {
            // COUNT(DISTINCT) counts a request once even if the user referred it twice; a referrer
            // with no position gets PositionID 0 instead of NULL.
            return Fill(new RequestDataSet.UserUnderRequestCountDataTable(), "SELECT u.UserID, u.FirstName, u.LastName, ISNULL(u.PositionID, 0) AS PositionID, COUNT(DISTINCT r.RequestID) AS AuthorizedCount FROM RequestRefer f JOIN Request r ON r.RequestID = f.RequestID JOIN [User] u ON u.UserID = f.ReferrerID WHERE r.Status IS NULL GROUP BY u.UserID, u.FirstName, u.LastName, u.PositionID");
        }
    }

    /// <summary>
    /// The pending requests behind UserUnderRequestCountTableAdapter's counts, for one user.
    /// </summary>
    public class UserUnderRequestTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Ends in " AND " for the caller's condition; the name and code columns are the maker's.
        /// </summary>
        private const string Select = "SELECT r.RequestID, r.StartDate, r.EndDate, ru.FirstName, ru.LastName, ru.PersonelCode, r.LawTypeID AS RequestTypeID, r.LawSubTypeID AS RequestSubTypeID FROM Request r JOIN [User] ru ON ru.UserID = r.UserID WHERE r.Status IS NULL AND ";

        public RequestDataSet.UserUnderRequestDataTable GetUserUnderRequests(int userID)
        {
            // Pending requests waiting for the user now, whether referred or not.
            return Fill(new RequestDataSet.UserUnderRequestDataTable(), Select + "r.TargetID = @UserID", "@UserID", userID);
        }

        public RequestDataSet.UserUnderRequestDataTable GetUserUnderReferedRequests(int userID)
        {
            // Pending requests the user has referred on, wherever they wait now.
            return Fill(new RequestDataSet.UserUnderRequestDataTable(), Select + "EXISTS (SELECT 1 FROM RequestRefer f WHERE f.RequestID = r.RequestID AND f.ReferrerID = @UserID)", "@UserID", userID);
        }
    }

    public class RequestIDTableAdapter : TableAdapterBase
    {
        public RequestDataSet.RequestIDDataTable GetData(DateTime end, DateTime start, int userID)
        {
            // Overlap with [start, end): StartDate before end and EndDate on or after start, where
            // an empty EndDate counts as still running. The parameter order is end, start, userID.
            return Fill(new RequestDataSet.RequestIDDataTable(), "SELECT r.RequestID FROM Request r WHERE " + RequestSql.IsTarget + " AND r.StartDate < @End AND (r.EndDate IS NULL OR r.EndDate >= @Start) ORDER BY r.StartDate", "@End", end, "@Start", start, "@UserID", userID);
        }
    }

    public class CommonQueriesTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// A live request of that sub type for the user that covers the date (the one a new
        /// request would continue).
        /// </summary>
        public int? GetParentRequestID(int requestSubTypeID, DateTime date, int userID)
        {
            // Days are compared after a CAST to date, so the time of day does not matter: a
            // request from day 3 16:00 to day 5 08:00 covers every date from day 3 to day 5.
            // Pending and approved requests count, rejected ones do not. TOP 1 has no ORDER BY, so
            // with several matches any one of them may come back.
            return Scalar<int?>("SELECT TOP 1 r.RequestID FROM Request r JOIN RequestUserDetail d ON d.RequestID = r.RequestID AND d.Selected = 1 WHERE d.UserID = @UserID AND r.LawSubTypeID = @RequestSubTypeID AND (r.Status IS NULL OR r.Status = 1) AND CAST(r.StartDate AS date) <= @Date AND CAST(r.EndDate AS date) >= @Date", "@RequestSubTypeID", requestSubTypeID, "@Date", date, "@UserID", userID);
        }

        public byte? GetMaritalStatus(int userID)
        {
            return Scalar<byte?>("SELECT MaritalStatusID FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public bool? GetGender(int userID)
        {
            return Scalar<bool?>("SELECT Gender FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public byte? GetLawUnitType(int lawID)
        {
            return Scalar<byte?>("SELECT UnitTypeID FROM Law WHERE LawID = @LawID", "@LawID", lawID);
        }

        /// <summary>
        /// Live requests of that sub type starting in the window (no bound where null).
        /// </summary>
        public int? GetOtherVacationCount(DateTime? to, DateTime? from, int requestSubTypeID)
        {
            // Not limited to one user: it counts pending and approved requests of that sub type by
            // everyone, with both bounds inclusive on StartDate. The parameter order is to before
            // from.
            return Scalar<int?>("SELECT COUNT(*) FROM Request WHERE LawSubTypeID = @RequestSubTypeID AND (Status IS NULL OR Status = 1) AND (@From IS NULL OR StartDate >= @From) AND (@To IS NULL OR StartDate <= @To)", "@To", to, "@From", from, "@RequestSubTypeID", requestSubTypeID);
        }

        /// <summary>
        /// Days of accepted daily missions (law 320) starting in the window; null when there are none.
        /// </summary>
        public int? GetTotalDailyMissionDays(DateTime from, DateTime to)
        {
            // DATEDIFF(day) counts midnights crossed, not time elapsed: day 1 09:00 to day 3 08:00
            // gives 2, and a mission that starts and ends on the same day gives 0. SUM over no
            // rows is NULL.
            return Scalar<int?>("SELECT SUM(DATEDIFF(day, StartDate, EndDate)) FROM Request WHERE LawSubTypeID = 320 AND Status = 1 AND StartDate >= @From AND StartDate <= @To", "@From", from, "@To", to);
        }
    }

    public class DailyOccuredItemsTableAdapter : TableAdapterBase
    {
    }
}
