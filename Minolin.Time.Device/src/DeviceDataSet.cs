/*
 * Maps the device and card tables of a SQL Server database into typed ADO.NET tables and gives one
 * adapter class per query shape that reads, counts, inserts, updates and deletes those rows. Each
 * table class declares its columns by name and type, and its row class reads and writes them by
 * the same names, so every adapter query must return exactly those column names. Adapters build
 * SQL text from shared fragments plus a WHERE tail and pass values as name/value pairs, never
 * spliced into the text. Access scoping comes from the two zone subqueries, which the device and
 * zone-count adapters embed with the caller's id bound to @ActorID. Card validity on a date is the
 * same inclusive AssignDate/ExpireDate window wherever it appears.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Minolin.Time.Device
{
    /// <summary>
    /// Holds the typed table and row classes that the DeviceDataSetTableAdapters namespace fills;
    /// the set itself adds no members of its own.
    /// </summary>
    public class DeviceDataSet : DataSet
    {
        /// <summary>
        /// Columns of the Device table as GetDevices and its siblings select them, in the same
        /// order as DeviceTableAdapter's Select constant.
        /// </summary>
        public class DeviceDataTable : TypedTable<DeviceRow>
        {
            /// <summary>
            /// The base constructor takes the table name followed by alternating column name and
            /// column type; a column added to a query needs a pair here and a property on the row.
            /// </summary>
            public DeviceDataTable()
                : base("Device", "DeviceID", typeof(int), "DeviceName", typeof(string), "DeviceTypeID", typeof(int), "ZoneID", typeof(int), "DeviceStatus", typeof(bool), "LastTrafficUpdate", typeof(DateTime))
            {
            }
        }

        /// <summary>
        /// Each property passes its column name to Get/Set, so a typo in a name string compiles but
        /// fails only when the column is looked up.
        /// </summary>
        public class DeviceRow : TypedRow
        {
            public DeviceRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public string DeviceName { get { return Get<string>("DeviceName"); } set { Set("DeviceName", value); } }
            public int DeviceTypeID { get { return Get<int>("DeviceTypeID"); } set { Set("DeviceTypeID", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public bool DeviceStatus { get { return Get<bool>("DeviceStatus"); } set { Set("DeviceStatus", value); } }
            public DateTime LastTrafficUpdate { get { return Get<DateTime>("LastTrafficUpdate"); } set { Set("LastTrafficUpdate", value); } }
            /// <summary>
            /// LastTrafficUpdate is the only column here with a null check, and InsertDevice never
            /// sets it, so a newly added device can hold NULL until UpdateLastTrafficUpdate runs;
            /// check this before reading the DateTime property.
            /// </summary>
            public bool IsLastTrafficUpdateNull() { return IsNull("LastTrafficUpdate"); }
        }

        /// <summary>
        /// Serves two queries with the same column set: stored values of one device, and the
        /// parameter list of a device type with ParameterValue forced to NULL.
        /// </summary>
        public class DeviceParameterInfoDataTable : TypedTable<DeviceParameterInfoRow>
        {
            public DeviceParameterInfoDataTable()
                : base("DeviceParameterInfo", "ParameterID", typeof(int), "ParameterName", typeof(string), "ParameterValue", typeof(string), "Description", typeof(string))
            {
            }
        }

        public class DeviceParameterInfoRow : TypedRow
        {
            public DeviceParameterInfoRow(DataRowBuilder builder) : base(builder) { }
            public int ParameterID { get { return Get<int>("ParameterID"); } set { Set("ParameterID", value); } }
            public string ParameterName { get { return Get<string>("ParameterName"); } set { Set("ParameterName", value); } }
            public string ParameterValue { get { return Get<string>("ParameterValue"); } set { Set("ParameterValue", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            /// <summary>
            /// True for rows from GetDeviceParametersByDeviceTypeID, whose query selects NULL AS
            /// ParameterValue for every row.
            /// </summary>
            public bool IsParameterValueNull() { return IsNull("ParameterValue"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
        }

        /// <summary>
        /// One row per stored parameter of each device in a zone, so a device with three parameters
        /// gives three rows; callers group by DeviceID.
        /// </summary>
        public class DeviceParametersDataTable : TypedTable<DeviceParametersRow>
        {
            public DeviceParametersDataTable()
                : base("DeviceParameters", "DeviceID", typeof(int), "ParameterName", typeof(string), "ParameterValue", typeof(string))
            {
            }
        }

        public class DeviceParametersRow : TypedRow
        {
            public DeviceParametersRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public string ParameterName { get { return Get<string>("ParameterName"); } set { Set("ParameterName", value); } }
            public string ParameterValue { get { return Get<string>("ParameterValue"); } set { Set("ParameterValue", value); } }
            public bool IsParameterValueNull() { return IsNull("ParameterValue"); }
        }

        /// <summary>
        /// Device columns joined with the name of their type, as GetDeviceInfoByZoneID returns
        /// them.
        /// </summary>
        public class DeviceInfoDataTable : TypedTable<DeviceInfoRow>
        {
            public DeviceInfoDataTable()
                : base("DeviceInfo", "DeviceID", typeof(int), "DeviceTypeID", typeof(int), "DeviceName", typeof(string), "DeviceStatus", typeof(bool), "DeviceTypeName", typeof(string))
            {
            }
        }

        public class DeviceInfoRow : TypedRow
        {
            public DeviceInfoRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public int DeviceTypeID { get { return Get<int>("DeviceTypeID"); } set { Set("DeviceTypeID", value); } }
            public string DeviceName { get { return Get<string>("DeviceName"); } set { Set("DeviceName", value); } }
            public bool DeviceStatus { get { return Get<bool>("DeviceStatus"); } set { Set("DeviceStatus", value); } }
            public string DeviceTypeName { get { return Get<string>("DeviceTypeName"); } set { Set("DeviceTypeName", value); } }
        }

        /// <summary>
        /// Pairs a device id with the PlugInKeyword column of its type; only GetDeviceSimpleInfo
        /// fills it.
        /// </summary>
        public class DeviceSimpleInfoDataTable : TypedTable<DeviceSimpleInfoRow>
        {
            public DeviceSimpleInfoDataTable()
                : base("DeviceSimpleInfo", "DeviceID", typeof(int), "PlugInKeyword", typeof(string))
            {
            }
        }

        public class DeviceSimpleInfoRow : TypedRow
        {
            public DeviceSimpleInfoRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public string PlugInKeyword { get { return Get<string>("PlugInKeyword"); } set { Set("PlugInKeyword", value); } }
        }

        /// <summary>
        /// Id, name and zone of the devices in the zones reached through Zones.OfOffices.
        /// </summary>
        public class DeviceMonitorInfoDataTable : TypedTable<DeviceMonitorInfoRow>
        {
            public DeviceMonitorInfoDataTable()
                : base("DeviceMonitorInfo", "DeviceID", typeof(int), "DeviceName", typeof(string), "ZoneID", typeof(int))
            {
            }
        }

        public class DeviceMonitorInfoRow : TypedRow
        {
            public DeviceMonitorInfoRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public string DeviceName { get { return Get<string>("DeviceName"); } set { Set("DeviceName", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
        }

        /// <summary>
        /// DeviceName with the organization of the device's zone, looked up for a single device id.
        /// </summary>
        public class DeviceTrafficDataTable : TypedTable<DeviceTrafficRow>
        {
            public DeviceTrafficDataTable()
                : base("DeviceTraffic", "DeviceName", typeof(string), "OrganizationID", typeof(byte), "ZoneID", typeof(int))
            {
            }
        }

        public class DeviceTrafficRow : TypedRow
        {
            public DeviceTrafficRow(DataRowBuilder builder) : base(builder) { }
            public string DeviceName { get { return Get<string>("DeviceName"); } set { Set("DeviceName", value); } }
            /// <summary>
            /// OrganizationID is a byte here and in every card table, so organization ids are kept
            /// to the range 0 to 255 throughout this code.
            /// </summary>
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            /// <summary>
            /// OrganizationID comes from the Zone row joined to the device, and a NULL there
            /// surfaces through this check.
            /// </summary>
            public bool IsOrganizationIDNull() { return IsNull("OrganizationID"); }
        }

        /// <summary>
        /// Lookup of DeviceTypeID to DeviceTypeName, filled unfiltered by GetDevicesType.
        /// </summary>
        public class DeviceTypeDataTable : TypedTable<DeviceTypeRow>
        {
            public DeviceTypeDataTable()
                : base("DeviceType", "DeviceTypeID", typeof(int), "DeviceTypeName", typeof(string))
            {
            }
        }

        public class DeviceTypeRow : TypedRow
        {
            public DeviceTypeRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceTypeID { get { return Get<int>("DeviceTypeID"); } set { Set("DeviceTypeID", value); } }
            public string DeviceTypeName { get { return Get<string>("DeviceTypeName"); } set { Set("DeviceTypeName", value); } }
        }

        /// <summary>
        /// User columns as DeviceUserTableAdapter returns them, with WorkGroupID computed for a
        /// date and ZoneID taken from the user's office.
        /// </summary>
        public class DeviceUserDataTable : TypedTable<DeviceUserRow>
        {
            public DeviceUserDataTable()
                : base("DeviceUser", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "WorkGroupID", typeof(int), "OfficeID", typeof(int), "ZoneID", typeof(int), "AuthenticationTypeID", typeof(byte), "ThumbImage", typeof(byte[]), "IsDeviceAdmin", typeof(bool), "DevicePassword", typeof(byte[]))
            {
            }
        }

        /// <summary>
        /// ThumbImage and DevicePassword are raw byte arrays copied from binary columns; this row
        /// does not interpret them.
        /// </summary>
        public class DeviceUserRow : TypedRow
        {
            public DeviceUserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public byte AuthenticationTypeID { get { return Get<byte>("AuthenticationTypeID"); } set { Set("AuthenticationTypeID", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public bool IsDeviceAdmin { get { return Get<bool>("IsDeviceAdmin"); } set { Set("IsDeviceAdmin", value); } }
            public byte[] DevicePassword { get { return Get<byte[]>("DevicePassword"); } set { Set("DevicePassword", value); } }
            /// <summary>
            /// WorkGroupID is NULL when the user has no UserWorkGroup period covering the query
            /// date, because the scalar subquery then yields no row.
            /// </summary>
            public bool IsWorkGroupIDNull() { return IsNull("WorkGroupID"); }
            public bool IsOfficeIDNull() { return IsNull("OfficeID"); }
            /// <summary>
            /// ZoneID is NULL when the user has no office or the office id matches no Office row,
            /// since the query reaches Office through a LEFT JOIN.
            /// </summary>
            public bool IsZoneIDNull() { return IsNull("ZoneID"); }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
            public bool IsIsDeviceAdminNull() { return IsNull("IsDeviceAdmin"); }
            public bool IsDevicePasswordNull() { return IsNull("DevicePassword"); }
        }

        /// <summary>
        /// Start, end and expiry of one employment period; the adapter's TOP 1 gives at most one
        /// row per query.
        /// </summary>
        public class EmploymentHistoryDataTable : TypedTable<EmploymentHistoryRow>
        {
            public EmploymentHistoryDataTable()
                : base("EmploymentHistory", "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ExpireDate", typeof(DateTime))
            {
            }
        }

        public class EmploymentHistoryRow : TypedRow
        {
            public EmploymentHistoryRow(DataRowBuilder builder) : base(builder) { }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            /// <summary>
            /// ExpireDate is the only column here with a null check; EndDate has none and is read
            /// directly.
            /// </summary>
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }

        /// <summary>
        /// Only the stored template bytes; FingerIndex is written on insert but not read back into
        /// this table.
        /// </summary>
        public class FingerPrintDataTable : TypedTable<FingerPrintRow>
        {
            public FingerPrintDataTable()
                : base("FingerPrint", "Data", typeof(byte[]))
            {
            }
        }

        public class FingerPrintRow : TypedRow
        {
            public FingerPrintRow(DataRowBuilder builder) : base(builder) { }
            public byte[] Data { get { return Get<byte[]>("Data"); } set { Set("Data", value); } }
        }

        /// <summary>
        /// A slimmer user projection than DeviceUserDataTable, with no date-dependent or binary
        /// columns.
        /// </summary>
        public class UserDataTable : TypedTable<UserRow>
        {
            public UserDataTable()
                : base("User", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "OfficeID", typeof(int), "IsDeviceAdmin", typeof(bool))
            {
            }
        }

        /// <summary>
        /// OfficeID and IsDeviceAdmin carry null checks; check them before reading the value-type
        /// properties.
        /// </summary>
        public class UserRow : TypedRow
        {
            public UserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public bool IsDeviceAdmin { get { return Get<bool>("IsDeviceAdmin"); } set { Set("IsDeviceAdmin", value); } }
            public bool IsOfficeIDNull() { return IsNull("OfficeID"); }
            public bool IsIsDeviceAdminNull() { return IsNull("IsDeviceAdmin"); }
        }

        /// <summary>
        /// Only card serials, as GetUserCards lists them; distinct from CardDataSet.CardDataTable,
        /// which has the full card columns.
        /// </summary>
        public class CardDataTable : TypedTable<CardRow>
        {
            public CardDataTable()
                : base("Card", "CardSerial", typeof(string))
            {
            }
        }

        public class CardRow : TypedRow
        {
            public CardRow(DataRowBuilder builder) : base(builder) { }
            public string CardSerial { get { return Get<string>("CardSerial"); } set { Set("CardSerial", value); } }
        }

        /// <summary>
        /// Per-zone device totals filled by ZoneDeviceUsedCountTableAdapter; the Count column name
        /// is bracketed in its SQL.
        /// </summary>
        public class ZoneDeviceUsedCountDataTable : TypedTable<ZoneDeviceUsedCountRow>
        {
            public ZoneDeviceUsedCountDataTable()
                : base("ZoneDeviceUsedCount", "ZoneID", typeof(int), "Count", typeof(int))
            {
            }
        }

        public class ZoneDeviceUsedCountRow : TypedRow
        {
            public ZoneDeviceUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            /// <summary>
            /// Count is the COUNT(*) of Device rows in the zone, so it is at least 1 for any zone
            /// that appears at all.
            /// </summary>
            public int Count { get { return Get<int>("Count"); } set { Set("Count", value); } }
        }
    }

    /// <summary>
    /// Typed tables for card management, filled by the CardDataSetTableAdapters namespace; its
    /// CardDataTable and CardRow share names with DeviceDataSet's but have many more columns.
    /// </summary>
    public class CardDataSet : DataSet
    {
        /// <summary>
        /// Card columns plus the user holding the card on the query date, matching the Select
        /// constant of CardDataSetTableAdapters.CardTableAdapter.
        /// </summary>
        public class CardDataTable : TypedTable<CardRow>
        {
            public CardDataTable()
                : base("Card", "CardID", typeof(int), "CardSerial", typeof(string), "CardLabel", typeof(string), "CardTypeID", typeof(byte), "CardStatusID", typeof(byte), "OrganizationID", typeof(byte), "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string))
            {
            }
        }

        /// <summary>
        /// The user columns come from LEFT JOINs, so a card without an assignment valid on the date
        /// still has a row with NULL in all four of them.
        /// </summary>
        public class CardRow : TypedRow
        {
            public CardRow(DataRowBuilder builder) : base(builder) { }
            public int CardID { get { return Get<int>("CardID"); } set { Set("CardID", value); } }
            public string CardSerial { get { return Get<string>("CardSerial"); } set { Set("CardSerial", value); } }
            public string CardLabel { get { return Get<string>("CardLabel"); } set { Set("CardLabel", value); } }
            public byte CardTypeID { get { return Get<byte>("CardTypeID"); } set { Set("CardTypeID", value); } }
            public byte CardStatusID { get { return Get<byte>("CardStatusID"); } set { Set("CardStatusID", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            /// <summary>
            /// Test this before reading UserID; true means nobody holds the card on the date passed
            /// to the query.
            /// </summary>
            public bool IsUserIDNull() { return IsNull("UserID"); }
            public bool IsPersonelCodeNull() { return IsNull("PersonelCode"); }
            public bool IsFirstNameNull() { return IsNull("FirstName"); }
            public bool IsLastNameNull() { return IsNull("LastName"); }
        }

        /// <summary>
        /// One row per assignment of a card, with the holder's details, ordered oldest AssignDate
        /// first by GetCardAssigns.
        /// </summary>
        public class CardAssignDataTable : TypedTable<CardAssignRow>
        {
            public CardAssignDataTable()
                : base("CardAssign", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "OfficeID", typeof(int), "AssignDate", typeof(DateTime), "ExpireDate", typeof(DateTime))
            {
            }
        }

        public class CardAssignRow : TypedRow
        {
            public CardAssignRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public DateTime AssignDate { get { return Get<DateTime>("AssignDate"); } set { Set("AssignDate", value); } }
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            /// <summary>
            /// A NULL ExpireDate marks an open assignment, which UpdateExpireDate closes and
            /// UpdateUserCardExpireDateToNULL recreates.
            /// </summary>
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }

        /// <summary>
        /// Card id, label and organization for cards offered by GetFreeCards.
        /// </summary>
        public class CardInfoDataTable : TypedTable<CardInfoRow>
        {
            public CardInfoDataTable()
                : base("CardInfo", "CardID", typeof(int), "CardLabel", typeof(string), "OrganizationID", typeof(byte))
            {
            }
        }

        public class CardInfoRow : TypedRow
        {
            public CardInfoRow(DataRowBuilder builder) : base(builder) { }
            public int CardID { get { return Get<int>("CardID"); } set { Set("CardID", value); } }
            public string CardLabel { get { return Get<string>("CardLabel"); } set { Set("CardLabel", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
        }

        /// <summary>
        /// One row per CardStatusID present in the Card table with the number of cards carrying it.
        /// </summary>
        public class CardStatusDataTable : TypedTable<CardStatusRow>
        {
            public CardStatusDataTable()
                : base("CardStatus", "CardStatusID", typeof(byte), "StatusCount", typeof(int))
            {
            }
        }

        public class CardStatusRow : TypedRow
        {
            public CardStatusRow(DataRowBuilder builder) : base(builder) { }
            public byte CardStatusID { get { return Get<byte>("CardStatusID"); } set { Set("CardStatusID", value); } }
            public int StatusCount { get { return Get<int>("StatusCount"); } set { Set("StatusCount", value); } }
            public bool IsStatusCountNull() { return IsNull("StatusCount"); }
        }

        /// <summary>
        /// Card columns returned by the advanced searches, without organization or holder.
        /// </summary>
        public class SearchCardDataTable : TypedTable<SearchCardRow>
        {
            public SearchCardDataTable()
                : base("SearchCard", "CardID", typeof(int), "CardSerial", typeof(string), "CardLabel", typeof(string), "CardTypeID", typeof(byte), "CardStatusID", typeof(byte))
            {
            }
        }

        public class SearchCardRow : TypedRow
        {
            public SearchCardRow(DataRowBuilder builder) : base(builder) { }
            public int CardID { get { return Get<int>("CardID"); } set { Set("CardID", value); } }
            public string CardSerial { get { return Get<string>("CardSerial"); } set { Set("CardSerial", value); } }
            public string CardLabel { get { return Get<string>("CardLabel"); } set { Set("CardLabel", value); } }
            public byte CardTypeID { get { return Get<byte>("CardTypeID"); } set { Set("CardTypeID", value); } }
            public byte CardStatusID { get { return Get<byte>("CardStatusID"); } set { Set("CardStatusID", value); } }
        }
    }
}

namespace Minolin.Time.Device.DeviceDataSetTableAdapters
{
    /// <summary>
    /// The zones an actor sees: those of the offices they belong to or operate (roles 1 to 3) or
    /// those of the organizations they operate (role 4).
    /// </summary>
    internal static class Zones
    {
        public const string OfOffices = "SELECT f.ZoneID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID"
            + " UNION SELECT f.ZoneID FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID WHERE u.UserID = @ActorID";
        /// <summary>
        /// Every zone whose organization is linked to the actor through OperatorOrganization,
        /// regardless of offices.
        /// </summary>
        public const string OfOrganizations = "SELECT z.ZoneID FROM Zone z JOIN OperatorOrganization o ON o.OrganizationID = z.OrganizationID WHERE o.UserID = @ActorID";
    }

    /// <summary>
    /// Device reads share one SELECT and vary only the tail passed to Get; writes go through Scalar
    /// or Execute with named parameters.
    /// </summary>
    public class DeviceTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Has no WHERE of its own, so each tail passed to Get begins with its own leading space
        /// and either WHERE or a JOIN.
        /// </summary>
        private const string Select = "SELECT d.DeviceID, d.DeviceName, d.DeviceTypeID, d.ZoneID, d.DeviceStatus, d.LastTrafficUpdate FROM Device d";

        private DeviceDataSet.DeviceDataTable Get(string where, params object[] args)
        {
            return Fill(new DeviceDataSet.DeviceDataTable(), Select + where, args);
        }

        /// <summary>
        /// An empty tail returns every device with no zone or organization filter.
        /// </summary>
        public DeviceDataSet.DeviceDataTable GetDevices() { return Get(""); }

        public DeviceDataSet.DeviceDataTable GetDevice(int deviceID) { return Get(" WHERE d.DeviceID = @ID", "@ID", deviceID); }

        /// <summary>
        /// Zone match only; devices of other zones in the same organization are left out.
        /// </summary>
        public DeviceDataSet.DeviceDataTable GetDevicesByZoneID(int zoneID) { return Get(" WHERE d.ZoneID = @ZoneID", "@ZoneID", zoneID); }

        public DeviceDataSet.DeviceDataTable GetDevicesByOrganizationID(byte organizationID)
        {
            // The JOIN must precede WHERE, which is why this tail starts with the join instead of
            // a condition.
            return Get(" JOIN Zone z ON z.ZoneID = d.ZoneID WHERE z.OrganizationID = @OrganizationID", "@OrganizationID", organizationID);
        }

        public DeviceDataSet.DeviceDataTable GetAuthorizedDevicesByNonRoleID4(int actorID)
        {
            return Get(" WHERE d.ZoneID IN (" + Zones.OfOffices + ")", "@ActorID", actorID);
        }

        /// <summary>
        /// Limits devices to the zones of the organizations the actor operates, per
        /// Zones.OfOrganizations.
        /// </summary>
        public DeviceDataSet.DeviceDataTable GetAuthorizedDevicesByRoleID4(int actorID)
        {
            return Get(" WHERE d.ZoneID IN (" + Zones.OfOrganizations + ")", "@ActorID", actorID);
        }

        public DeviceDataSet.DeviceDataTable GetDevicesByDeviceTypeIDAndRoleID4(int? deviceTypeID, int actorID)
        {
            return Get(" WHERE (@TypeID IS NULL OR d.DeviceTypeID = @TypeID) AND d.ZoneID IN (" + Zones.OfOrganizations + ")", "@TypeID", deviceTypeID, "@ActorID", actorID);
        }

        /// <summary>
        /// Same optional type filter with no zone restriction at all: a null type returns every
        /// device.
        /// </summary>
        public DeviceDataSet.DeviceDataTable GetDevicesByDeviceTypeIDAndRoleID5(int? deviceTypeID)
        {
            return Get(" WHERE (@TypeID IS NULL OR d.DeviceTypeID = @TypeID)", "@TypeID", deviceTypeID);
        }

        /// <summary>
        /// Names are compared only within the given zone, so the same name in two zones counts 0; a
        /// result of 0 means the name is free.
        /// </summary>
        public int? CheckDeviceNameDuplicateForAdd(string deviceName, int zoneID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Device WHERE DeviceName = @Name AND ZoneID = @ZoneID", "@Name", deviceName, "@ZoneID", zoneID);
        }

        /// <summary>
        /// The zone compared is the one currently stored for the device, and the device itself is
        /// excluded; for example, renaming device 12 to a name only device 12 already has counts 0.
        /// </summary>
        public int? CheckDeviceNameDuplicateForEdit(int deviceID, string deviceName)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Device WHERE DeviceName = @Name AND DeviceID <> @ID AND ZoneID = (SELECT ZoneID FROM Device WHERE DeviceID = @ID)", "@Name", deviceName, "@ID", deviceID);
        }

        /// <summary>
        /// How many other devices hold the value for the parameter (an IP address is unique).
        /// </summary>
        public int? CheckParameterDuplicate(string parameterValue, int? deviceID, int parameterID)
        {
            // A null deviceID makes the last condition true for every row, so on add all devices
            // count; on edit the device's own row is skipped.
            return Scalar<int?>("SELECT COUNT(*) FROM DeviceParameter WHERE ParameterID = @ParameterID AND ParameterValue = @Value AND (@DeviceID IS NULL OR DeviceID <> @DeviceID)",
                "@ParameterID", parameterID, "@Value", parameterValue, "@DeviceID", deviceID);
        }

        /// <summary>
        /// Links the device through Zone to an organization and the user through Office to the same
        /// organization; a count above 0 means they share one.
        /// </summary>
        public object CheckDeviceUserSameOrganization(int deviceID, int userID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Device d JOIN Zone z ON z.ZoneID = d.ZoneID JOIN Office f ON f.OrganizationID = z.OrganizationID JOIN [User] u ON u.OfficeID = f.OfficeID WHERE d.DeviceID = @DeviceID AND u.UserID = @UserID",
                "@DeviceID", deviceID, "@UserID", userID);
        }

        public object InsertDevice(int deviceTypeID, string deviceName, int zoneID)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the id read back is the identity
            // generated by this insert; DeviceStatus and LastTrafficUpdate are left for the
            // database to supply.
            return Scalar<int>("INSERT INTO Device (DeviceTypeID, DeviceName, ZoneID) VALUES (@TypeID, @Name, @ZoneID); SELECT CAST(SCOPE_IDENTITY() AS int)", "@TypeID", deviceTypeID, "@Name", deviceName, "@ZoneID", zoneID);
        }

        /// <summary>
        /// Changes type, name and zone only; status and last traffic time keep their stored values.
        /// </summary>
        public int UpdateDevice(int deviceTypeID, string deviceName, int zoneID, int deviceID)
        {
            return Execute("UPDATE Device SET DeviceTypeID = @TypeID, DeviceName = @Name, ZoneID = @ZoneID WHERE DeviceID = @ID", "@TypeID", deviceTypeID, "@Name", deviceName, "@ZoneID", zoneID, "@ID", deviceID);
        }

        public int UpdateDeviceStatus(bool deviceStatus, int deviceID)
        {
            return Execute("UPDATE Device SET DeviceStatus = @Status WHERE DeviceID = @ID", "@Status", deviceStatus, "@ID", deviceID);
        }

        /// <summary>
        /// Stores the time given by the caller for the device; the LastTrafficUpdate column is
        /// written only by this method.
        /// </summary>
        public int UpdateLastTrafficUpdate(DateTime lastTrafficUpdate, int deviceID)
        {
            return Execute("UPDATE Device SET LastTrafficUpdate = @Date WHERE DeviceID = @ID", "@Date", lastTrafficUpdate, "@ID", deviceID);
        }

        public int Delete(int deviceID)
        {
            // DeviceParameter rows are deleted before the Device row in one batch sharing @ID, so
            // no parameter is left referring to the removed device id.
            return Execute("DELETE FROM DeviceParameter WHERE DeviceID = @ID; DELETE FROM Device WHERE DeviceID = @ID", "@ID", deviceID);
        }
    }

    /// <summary>
    /// Reads and writes parameter values per device; both reads fill the same table type with
    /// aligned columns.
    /// </summary>
    public class DeviceParameterInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Only parameters stored for the device appear, because the query starts from
        /// DeviceParameter and inner-joins Parameter.
        /// </summary>
        public DeviceDataSet.DeviceParameterInfoDataTable GetDeviceParameterInfo(int deviceID)
        {
            return Fill(new DeviceDataSet.DeviceParameterInfoDataTable(), "SELECT p.ParameterID, p.ParameterName, dp.ParameterValue, p.Description FROM DeviceParameter dp JOIN Parameter p ON p.ParameterID = dp.ParameterID WHERE dp.DeviceID = @ID", "@ID", deviceID);
        }

        public DeviceDataSet.DeviceParameterInfoDataTable GetDeviceParametersByDeviceTypeID(int deviceTypeID)
        {
            // Selects NULL AS ParameterValue so the list of a type's parameters fits
            // DeviceParameterInfoDataTable, giving an empty value for each parameter to be filled
            // in.
            return Fill(new DeviceDataSet.DeviceParameterInfoDataTable(), "SELECT ParameterID, ParameterName, NULL AS ParameterValue, Description FROM Parameter WHERE DeviceTypeID = @TypeID", "@TypeID", deviceTypeID);
        }

        /// <summary>
        /// Adds one value; CheckParameterDuplicate gives the count of other devices holding the
        /// same value for a parameter.
        /// </summary>
        public int InsertDeviceParameter(int deviceID, int parameterID, string parameterValue)
        {
            return Execute("INSERT INTO DeviceParameter (DeviceID, ParameterID, ParameterValue) VALUES (@DeviceID, @ParameterID, @Value)", "@DeviceID", deviceID, "@ParameterID", parameterID, "@Value", parameterValue);
        }

        /// <summary>
        /// Matches on both device and parameter id, so only that one pair's value changes.
        /// </summary>
        public int UpdateParameterValue(string parameterValue, int deviceID, int parameterID)
        {
            return Execute("UPDATE DeviceParameter SET ParameterValue = @Value WHERE DeviceID = @DeviceID AND ParameterID = @ParameterID", "@Value", parameterValue, "@DeviceID", deviceID, "@ParameterID", parameterID);
        }
    }

    public class DeviceParametersTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Three-way join: parameter names come from Parameter, values from DeviceParameter, and
        /// the zone filter from Device.
        /// </summary>
        public DeviceDataSet.DeviceParametersDataTable GetDeviceParameters(int zoneID)
        {
            return Fill(new DeviceDataSet.DeviceParametersDataTable(), "SELECT dp.DeviceID, p.ParameterName, dp.ParameterValue FROM DeviceParameter dp JOIN Parameter p ON p.ParameterID = dp.ParameterID JOIN Device d ON d.DeviceID = dp.DeviceID WHERE d.ZoneID = @ZoneID", "@ZoneID", zoneID);
        }
    }

    public class DeviceInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Inner join on DeviceType, so a device whose type id has no DeviceType row is left out.
        /// </summary>
        public DeviceDataSet.DeviceInfoDataTable GetDeviceInfoByZoneID(int zoneID)
        {
            return Fill(new DeviceDataSet.DeviceInfoDataTable(), "SELECT d.DeviceID, d.DeviceTypeID, d.DeviceName, d.DeviceStatus, t.DeviceTypeName FROM Device d JOIN DeviceType t ON t.DeviceTypeID = d.DeviceTypeID WHERE d.ZoneID = @ZoneID", "@ZoneID", zoneID);
        }
    }

    public class DeviceSimpleInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The enabled devices with the plug-in that drives their type.
        /// </summary>
        public DeviceDataSet.DeviceSimpleInfoDataTable GetDeviceSimpleInfo()
        {
            // Inner join on DeviceType, so a device whose type has no row there is not listed even
            // when its status passes.
            return Fill(new DeviceDataSet.DeviceSimpleInfoDataTable(), "SELECT d.DeviceID, t.PlugInKeyword FROM Device d JOIN DeviceType t ON t.DeviceTypeID = d.DeviceTypeID WHERE d.DeviceStatus = 1");
        }
    }

    public class DeviceMonitorInfoTableAdapter : TableAdapterBase
    {
        public DeviceDataSet.DeviceMonitorInfoDataTable GetDeviceMonitorInfo(int userID)
        {
            return Fill(new DeviceDataSet.DeviceMonitorInfoDataTable(), "SELECT d.DeviceID, d.DeviceName, d.ZoneID FROM Device d WHERE d.ZoneID IN (" + Zones.OfOffices + ")", "@ActorID", userID);
        }
    }

    public class DeviceTrafficTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns at most one row, since DeviceID identifies the device and each device joins one
        /// zone.
        /// </summary>
        public DeviceDataSet.DeviceTrafficDataTable GetDeviceTraffic(int deviceID)
        {
            return Fill(new DeviceDataSet.DeviceTrafficDataTable(), "SELECT d.DeviceName, z.OrganizationID, d.ZoneID FROM Device d JOIN Zone z ON z.ZoneID = d.ZoneID WHERE d.DeviceID = @ID", "@ID", deviceID);
        }
    }

    public class DeviceTypeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Returns every device type, unsorted, for lookups.
        /// </summary>
        public DeviceDataSet.DeviceTypeDataTable GetDevicesType()
        {
            return Fill(new DeviceDataSet.DeviceTypeDataTable(), "SELECT DeviceTypeID, DeviceTypeName FROM DeviceType");
        }
    }

    /// <summary>
    /// Users as the terminals get them, with their work group on the date and their office's zone.
    /// </summary>
    public class DeviceUserTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName,"
            + " (SELECT TOP 1 uw.WorkGroupID FROM UserWorkGroup uw WHERE uw.UserID = u.UserID AND uw.StartDate <= @Date AND (uw.EndDate IS NULL OR uw.EndDate >= @Date) ORDER BY uw.StartDate DESC) AS WorkGroupID,"
            + " u.OfficeID, f.ZoneID, u.AuthenticationTypeID, u.ThumbImage, u.IsDeviceAdmin, u.DevicePassword FROM [User] u LEFT JOIN Office f ON f.OfficeID = u.OfficeID WHERE u.IsDeleted = 0";

        private DeviceDataSet.DeviceUserDataTable Get(string where, params object[] args)
        {
            // Wrapping Select as derived table x lets tails filter on the computed WorkGroupID,
            // which SQL does not allow by alias in the same SELECT's WHERE; @Date must always be
            // passed because the inner query uses it.
            return Fill(new DeviceDataSet.DeviceUserDataTable(), "SELECT * FROM (" + Select + ") x" + where, args);
        }

        public DeviceDataSet.DeviceUserDataTable GetUsersByOfficeID(DateTime date, int officeID)
        {
            // @Date is still required here: it sets WorkGroupID even though the tail filters only
            // on office.
            return Get(" WHERE x.OfficeID = @OfficeID", "@Date", date, "@OfficeID", officeID);
        }

        public DeviceDataSet.DeviceUserDataTable GetUsersByFilter(DateTime date, int? workGroupID, int? officeID)
        {
            // Each null filter drops out through its IS NULL test; both null returns all undeleted
            // users.
            return Get(" WHERE (@WorkGroupID IS NULL OR x.WorkGroupID = @WorkGroupID) AND (@OfficeID IS NULL OR x.OfficeID = @OfficeID)", "@Date", date, "@WorkGroupID", workGroupID, "@OfficeID", officeID);
        }

        public DeviceDataSet.DeviceUserDataTable GetUserByPersonelCode(DateTime date, string personelCode)
        {
            return Get(" WHERE x.PersonelCode = @PersonelCode", "@Date", date, "@PersonelCode", personelCode);
        }

        public DeviceDataSet.DeviceUserDataTable GetUserByCardSerial(DateTime date, string cardSerial)
        {
            // Selects users holding the card on the date, using the same inclusive validity window
            // as CardAssign; a card held by nobody then gives an empty table.
            return Get(" WHERE x.UserID IN (SELECT a.UserID FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE c.CardSerial = @CardSerial AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date))", "@Date", date, "@CardSerial", cardSerial);
        }

        public DeviceDataSet.DeviceUserDataTable GetUserByOrganizationID(DateTime date, int userID, byte organizationID)
        {
            // Returns the user only when the user's office belongs to the organization; otherwise
            // the table is empty.
            return Get(" WHERE x.UserID = @UserID AND x.OfficeID IN (SELECT OfficeID FROM Office WHERE OrganizationID = @OrganizationID)", "@Date", date, "@UserID", userID, "@OrganizationID", organizationID);
        }
    }

    /// <summary>
    /// Employment periods of a user found by PersonelCode; the shared Select has TOP 1, so the
    /// appended ORDER BY decides which row.
    /// </summary>
    public class EmploymentHistoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Ends inside its WHERE clause, so appended tails start with AND or ORDER BY.
        /// </summary>
        private const string Select = "SELECT TOP 1 h.StartDate, h.EndDate, h.ExpireDate FROM EmploymentHistory h JOIN [User] u ON u.UserID = h.UserID WHERE u.PersonelCode = @PersonelCode";

        public DeviceDataSet.EmploymentHistoryDataTable GetLastEmploymentHistoryByPersonelCode(string personelCode, DateTime date)
        {
            // Newest StartDate on or before the date; a period starting after the date is ignored
            // even if it is the latest.
            return Fill(new DeviceDataSet.EmploymentHistoryDataTable(), Select + " AND h.StartDate <= @Date ORDER BY h.StartDate DESC", "@PersonelCode", personelCode, "@Date", date);
        }

        public DeviceDataSet.EmploymentHistoryDataTable GetFirstEmploymentHistoryByPersonelCode(string personelCode)
        {
            // Oldest period by StartDate, with no date limit.
            return Fill(new DeviceDataSet.EmploymentHistoryDataTable(), Select + " ORDER BY h.StartDate", "@PersonelCode", personelCode);
        }
    }

    /// <summary>
    /// Fingerprint templates per user; reads return only the Data bytes.
    /// </summary>
    public class FingerPrintTableAdapter : TableAdapterBase
    {
        public DeviceDataSet.FingerPrintDataTable GetUserFingerPrints(int userID)
        {
            return Fill(new DeviceDataSet.FingerPrintDataTable(), "SELECT Data FROM FingerPrint WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Removes every stored template of the user in one statement.
        /// </summary>
        public int DeleteUserFingerPrints(int userID)
        {
            return Execute("DELETE FROM FingerPrint WHERE UserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// FingerIndex is stored alongside the template but GetUserFingerPrints does not return it.
        /// </summary>
        public int InsertUserFingerPrint(int userID, byte[] data, byte fingerIndex)
        {
            return Execute("INSERT INTO FingerPrint (UserID, Data, FingerIndex) VALUES (@UserID, @Data, @FingerIndex)", "@UserID", userID, "@Data", data, "@FingerIndex", fingerIndex);
        }
    }

    /// <summary>
    /// User reads and the write of device-side settings; the reads skip users marked deleted.
    /// </summary>
    public class UserTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, u.OfficeID, u.IsDeviceAdmin FROM [User] u";

        public DeviceDataSet.UserDataTable GetUserByPersonelCode(string personelCode)
        {
            return Fill(new DeviceDataSet.UserDataTable(), Select + " WHERE u.PersonelCode = @PersonelCode AND u.IsDeleted = 0", "@PersonelCode", personelCode);
        }

        /// <summary>
        /// Inner joins on CardAssign and Card, so one row comes back per assignment of that serial
        /// valid on the date.
        /// </summary>
        public DeviceDataSet.UserDataTable GetUserByCardSerial(DateTime date, string cardSerial)
        {
            return Fill(new DeviceDataSet.UserDataTable(), Select + " JOIN CardAssign a ON a.UserID = u.UserID JOIN Card c ON c.CardID = a.CardID"
                + " WHERE c.CardSerial = @CardSerial AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date) AND u.IsDeleted = 0", "@CardSerial", cardSerial, "@Date", date);
        }

        /// <summary>
        /// Yields the user's id, or no row when no undeleted user has that code.
        /// </summary>
        public int? GetUserIDByPersonelCode(string personelCode)
        {
            return Scalar<int?>("SELECT UserID FROM [User] WHERE PersonelCode = @PersonelCode AND IsDeleted = 0", "@PersonelCode", personelCode);
        }

        public int UpdateUserDeviceSettings(byte[] thumbImage, byte[] devicePassword, bool isDeviceAdmin, int authenticationTypeID, int userID)
        {
            // Null arrays become SqlBinary.Null so the parameter carries a typed binary NULL; the
            // cast to object is needed because ?? requires both operands to share a type.
            return Execute("UPDATE [User] SET ThumbImage = @ThumbImage, DevicePassword = @Password, IsDeviceAdmin = @IsDeviceAdmin, AuthenticationTypeID = @AuthenticationTypeID WHERE UserID = @UserID",
                "@ThumbImage", (object)thumbImage ?? SqlBinary.Null, "@Password", (object)devicePassword ?? SqlBinary.Null, "@IsDeviceAdmin", isDeviceAdmin, "@AuthenticationTypeID", authenticationTypeID, "@UserID", userID);
        }
    }

    public class CardTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Serials of the cards the user holds on the date, using the inclusive
        /// AssignDate/ExpireDate window.
        /// </summary>
        public DeviceDataSet.CardDataTable GetUserCards(int userID, DateTime date)
        {
            return Fill(new DeviceDataSet.CardDataTable(), "SELECT c.CardSerial FROM Card c JOIN CardAssign a ON a.CardID = c.CardID WHERE a.UserID = @UserID AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date)",
                "@UserID", userID, "@Date", date);
        }
    }

    public class ZoneDeviceUsedCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// GROUP BY runs over Device rows, so a zone with no device gets no row and no zero count.
        /// </summary>
        private const string Select = "SELECT d.ZoneID, COUNT(*) AS [Count] FROM Device d";

        public int FillZoneDeviceUsedCount(DeviceDataSet.ZoneDeviceUsedCountDataTable table)
        {
            // Fills the caller's table and returns the Count of what Fill hands back, which other
            // methods here return as the filled table.
            return Fill(table, Select + " GROUP BY d.ZoneID").Count;
        }

        public int FillZoneDeviceUsedCountByRole3(DeviceDataSet.ZoneDeviceUsedCountDataTable table, int actorID)
        {
            // Same grouping limited to the zones from Zones.OfOffices for the actor.
            return Fill(table, Select + " WHERE d.ZoneID IN (" + Zones.OfOffices + ") GROUP BY d.ZoneID", "@ActorID", actorID).Count;
        }

        public int FillZoneDeviceUsedCountByRole4(DeviceDataSet.ZoneDeviceUsedCountDataTable table, int actorID)
        {
            // Same grouping limited to the zones of the organizations the actor operates.
            return Fill(table, Select + " WHERE d.ZoneID IN (" + Zones.OfOrganizations + ") GROUP BY d.ZoneID", "@ActorID", actorID).Count;
        }
    }
}

namespace Minolin.Time.Device.CardDataSetTableAdapters
{
    public class CardTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Cards with the user they are assigned to on @Date, if any.
        /// </summary>
        private const string Select = "SELECT c.CardID, c.CardSerial, c.CardLabel, c.CardTypeID, c.CardStatusID, c.OrganizationID, u.UserID, u.PersonelCode, u.FirstName, u.LastName FROM Card c"
            + " LEFT JOIN CardAssign a ON a.CardID = c.CardID AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date) LEFT JOIN [User] u ON u.UserID = a.UserID";

        public CardDataSet.CardDataTable GetCards(byte cardStatusID, DateTime date)
        {
            // Any card with the status, in any organization.
            return Fill(new CardDataSet.CardDataTable(), Select + " WHERE c.CardStatusID = @StatusID", "@StatusID", cardStatusID, "@Date", date);
        }

        public CardDataSet.CardDataTable GetCardsByNotRoleID4(byte cardStatusID, int actorID, DateTime date)
        {
            // Only organizations of offices the actor is linked to through OperatorOffice; the
            // actor's own office, which Zones.OfOffices also takes in, is not used here.
            return Fill(new CardDataSet.CardDataTable(), Select + " WHERE c.CardStatusID = @StatusID AND c.OrganizationID IN (SELECT f.OrganizationID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID)",
                "@StatusID", cardStatusID, "@ActorID", actorID, "@Date", date);
        }

        public int? GetCardDuplicate(string cardSerial, byte organizationID, int? cardID)
        {
            // Serials need only be distinct within one organization; pass cardID as null on add,
            // or as the edited card's id so it does not count itself.
            return Scalar<int?>("SELECT COUNT(*) FROM Card WHERE CardSerial = @Serial AND OrganizationID = @OrganizationID AND (@ID IS NULL OR CardID <> @ID)", "@Serial", cardSerial, "@OrganizationID", organizationID, "@ID", cardID);
        }

        public object InsertCard(string cardSerial, byte cardTypeID, byte cardStatusID, string cardLabel, byte organizationID)
        {
            // Insert and SCOPE_IDENTITY share one batch, so the returned int is the new CardID.
            return Scalar<int>("INSERT INTO Card (CardSerial, CardTypeID, CardStatusID, CardLabel, OrganizationID) VALUES (@Serial, @TypeID, @StatusID, @Label, @OrganizationID); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Serial", cardSerial, "@TypeID", cardTypeID, "@StatusID", cardStatusID, "@Label", cardLabel, "@OrganizationID", organizationID);
        }

        public int UpdateCard(string cardSerial, byte cardTypeID, string cardLabel, byte cardStatusID, int cardID)
        {
            // OrganizationID is not in the SET list, so a card keeps the organization it was
            // inserted with.
            return Execute("UPDATE Card SET CardSerial = @Serial, CardTypeID = @TypeID, CardLabel = @Label, CardStatusID = @StatusID WHERE CardID = @ID",
                "@Serial", cardSerial, "@TypeID", cardTypeID, "@Label", cardLabel, "@StatusID", cardStatusID, "@ID", cardID);
        }

        public int UpdateCardStatus(byte cardStatusID, int cardID)
        {
            // Changes only the status; assignments and other columns stay as stored.
            return Execute("UPDATE Card SET CardStatusID = @StatusID WHERE CardID = @ID", "@StatusID", cardStatusID, "@ID", cardID);
        }

        /// <summary>
        /// Deletes only the Card row, with no statement for CardAssign rows of that card.
        /// </summary>
        public int DeleteCard(int cardID)
        {
            return Execute("DELETE FROM Card WHERE CardID = @ID", "@ID", cardID);
        }
    }

    /// <summary>
    /// Creates, lists and ends assignments of cards to users, using an inclusive validity window on
    /// dates.
    /// </summary>
    public class CardAssignTableAdapter : TableAdapterBase
    {
        private const string Valid = " AND AssignDate <= @Date AND (ExpireDate IS NULL OR ExpireDate >= @Date)";

        public CardDataSet.CardAssignDataTable GetCardAssigns(int cardID)
        {
            // Full history of the card, expired assignments included, oldest first.
            return Fill(new CardDataSet.CardAssignDataTable(), "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, u.OfficeID, a.AssignDate, a.ExpireDate FROM CardAssign a JOIN [User] u ON u.UserID = a.UserID WHERE a.CardID = @CardID ORDER BY a.AssignDate",
                "@CardID", cardID);
        }

        public object GetUserCountValidCards(int userID, DateTime date, int? cardID)
        {
            // Counts the user's assignments valid on the date, leaving out the given card; with
            // cardID null every card counts.
            return Scalar<int>("SELECT COUNT(*) FROM CardAssign WHERE UserID = @UserID AND (@CardID IS NULL OR CardID <> @CardID)" + Valid, "@UserID", userID, "@CardID", cardID, "@Date", date);
        }

        public int InsertCardAssign(int cardID, int userID, DateTime assignDate, DateTime? expireDate)
        {
            // A null expireDate is stored as NULL, which makes the assignment open.
            return Execute("INSERT INTO CardAssign (CardID, UserID, AssignDate, ExpireDate) VALUES (@CardID, @UserID, @AssignDate, @ExpireDate)", "@CardID", cardID, "@UserID", userID, "@AssignDate", assignDate, "@ExpireDate", expireDate);
        }

        /// <summary>
        /// Ends the card's open assignment on the date.
        /// </summary>
        public int UpdateExpireDate(DateTime expireDate, int cardID)
        {
            // Only rows with ExpireDate NULL change, so expired assignments keep their dates; with
            // no open assignment nothing is updated.
            return Execute("UPDATE CardAssign SET ExpireDate = @ExpireDate WHERE CardID = @CardID AND ExpireDate IS NULL", "@ExpireDate", expireDate, "@CardID", cardID);
        }

        /// <summary>
        /// Reopens the user's assignment of the card that is valid on the date.
        /// </summary>
        public int UpdateUserCardExpireDateToNULL(int cardID, int userID, DateTime date)
        {
            // The Valid tail restricts the update to the assignment in force on the date, so one
            // that ended before the date is left expired.
            return Execute("UPDATE CardAssign SET ExpireDate = NULL WHERE CardID = @CardID AND UserID = @UserID" + Valid, "@CardID", cardID, "@UserID", userID, "@Date", date);
        }
    }

    public class CardInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The organization's active cards that nobody holds on the date, or that the user holds.
        /// </summary>
        public CardDataSet.CardInfoDataTable GetFreeCards(byte organizationID, DateTime date, int? userID)
        {
            // The NOT EXISTS excludes cards with an assignment valid on the date held by someone
            // else; with @UserID null any valid assignment excludes the card, so a card held by
            // user 8 is offered only when 8 is passed.
            return Fill(new CardDataSet.CardInfoDataTable(), "SELECT c.CardID, c.CardLabel, c.OrganizationID FROM Card c WHERE c.OrganizationID = @OrganizationID AND c.CardStatusID = 1"
                + " AND NOT EXISTS (SELECT 1 FROM CardAssign a WHERE a.CardID = c.CardID AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date) AND (@UserID IS NULL OR a.UserID <> @UserID))",
                "@OrganizationID", organizationID, "@Date", date, "@UserID", userID);
        }
    }

    public class CardStatusTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Statuses with no cards are absent, because grouping works only over existing Card rows.
        /// </summary>
        public CardDataSet.CardStatusDataTable GetCardStatuses()
        {
            return Fill(new CardDataSet.CardStatusDataTable(), "SELECT CardStatusID, COUNT(*) AS StatusCount FROM Card GROUP BY CardStatusID");
        }

        /// <summary>
        /// Counts only cards in organizations of offices the actor is linked to through
        /// OperatorOffice.
        /// </summary>
        public CardDataSet.CardStatusDataTable GetCardStatusesByNotRoleID4(int actorID)
        {
            return Fill(new CardDataSet.CardStatusDataTable(), "SELECT CardStatusID, COUNT(*) AS StatusCount FROM Card WHERE OrganizationID IN (SELECT f.OrganizationID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID) GROUP BY CardStatusID",
                "@ActorID", actorID);
        }
    }

    public class SearchCardTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Always limited to one organization; a null status or type drops its filter through the
        /// IS NULL test.
        /// </summary>
        private const string Select = "SELECT c.CardID, c.CardSerial, c.CardLabel, c.CardTypeID, c.CardStatusID FROM Card c WHERE c.OrganizationID = @OrganizationID"
            + " AND (@StatusID IS NULL OR c.CardStatusID = @StatusID) AND (@TypeID IS NULL OR c.CardTypeID = @TypeID)";

        public CardDataSet.SearchCardDataTable GetAdvancedSearchByCard(string cardSerial, string cardLabel, byte? cardStatusID, byte? cardTypeID, byte organizationID)
        {
            // LIKE with % on both sides matches the text anywhere in the serial or label, and % or
            // _ typed by the user act as wildcards; a null serial or label drops that filter.
            return Fill(new CardDataSet.SearchCardDataTable(), Select + " AND (@Serial IS NULL OR c.CardSerial LIKE '%' + @Serial + '%') AND (@Label IS NULL OR c.CardLabel LIKE '%' + @Label + '%')",
                "@Serial", cardSerial, "@Label", cardLabel, "@StatusID", cardStatusID, "@TypeID", cardTypeID, "@OrganizationID", organizationID);
        }

        public CardDataSet.SearchCardDataTable GetAdvancedSearchByPersonelCode(byte? cardStatusID, byte? cardTypeID, string personelCode, byte organizationID)
        {
            // Matches any user who ever held the card, with no date window; a null code matches
            // nothing, since concatenating NULL gives NULL.
            return Fill(new CardDataSet.SearchCardDataTable(), Select + " AND EXISTS (SELECT 1 FROM CardAssign a JOIN [User] u ON u.UserID = a.UserID WHERE a.CardID = c.CardID AND u.PersonelCode LIKE '%' + @PersonelCode + '%')",
                "@PersonelCode", personelCode, "@StatusID", cardStatusID, "@TypeID", cardTypeID, "@OrganizationID", organizationID);
        }
    }
}
