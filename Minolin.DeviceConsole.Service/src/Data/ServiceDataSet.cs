// Hand-written ServiceDataSet (the designer-generated typed DataSet is not in the source): the
// tables and rows the service reads. A column's type is its property's type; Is<Column>Null()
// stands beside each column that may hold NULL.
using System;
using System.Data;

namespace Minolin.DeviceConsole.Service
{
    public partial class ServiceDataSet : DataSet
    {
        /// <summary>
        /// Each table class here except EmployeeLogTableDataTable has an empty body and inherits
        /// everything from TypedTable&lt;TRow&gt;; the type argument is what binds a table to its
        /// row class, so changing a row class means changing that argument too.
        /// </summary>
        public class AccessGroupDataTable : TypedTable<AccessGroupRow> { }

        public partial class AccessGroupRow : TypedRow
        {
            /// <summary>
            /// Every row constructor passes the DataRowBuilder straight to the TypedRow base
            /// constructor and does nothing else here.
            /// </summary>
            public AccessGroupRow(DataRowBuilder builder) : base(builder) { }
            public int AccessGroupID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// ParentID is typed int? here, so a missing parent is expressed by the property type
            /// itself, unlike AccessesRow and GroupRow, where ParentID is a plain int paired with
            /// an IsParentIDNull check.
            /// </summary>
            public int? ParentID { get => F<int?>(); set => S(value); }
        }

        public class AccessTemplateDataTable : TypedTable<AccessTemplateRow> { }

        public partial class AccessTemplateRow : TypedRow
        {
            public AccessTemplateRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// Timestamp is a byte array, and == on arrays compares references, so two Timestamp
            /// values read from different rows match only when compared element by element, for
            /// example with SequenceEqual.
            /// </summary>
            public byte[] Timestamp { get => F<byte[]>(); set => S(value); }
        }

        public class AccessesDataTable : TypedTable<AccessesRow> { }

        public partial class AccessesRow : TypedRow
        {
            public AccessesRow(DataRowBuilder builder) : base(builder) { }
            public int AccessID { get => F<int>(); set => S(value); }
            public bool IsGranted { get => F<bool>(); set => S(value); }
            public int ParentID { get => F<int>(); set => S(value); }
            /// <summary>
            /// An int property has no null value, so IsParentIDNull is how a caller tells a NULL
            /// ParentID from a stored number; the column name is a string literal, so renaming the
            /// ParentID property leaves this check on the old name.
            /// </summary>
            public bool IsParentIDNull() => IsNull("ParentID");
        }

        public class ApplicationDataTable : TypedTable<ApplicationRow> { }

        public partial class ApplicationRow : TypedRow
        {
            public ApplicationRow(DataRowBuilder builder) : base(builder) { }
            public string Address { get => F<string>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public bool HttpApi { get => F<bool>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            /// <summary>
            /// Only Description has a null check in this row; Address, HttpApi, ID and Status have
            /// none, so readers of those columns do no null test.
            /// </summary>
            public bool IsDescriptionNull() => IsNull("Description");
        }

        public class CategoryDataTable : TypedTable<CategoryRow> { }

        public partial class CategoryRow : TypedRow
        {
            public CategoryRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
        }

        public class DeviceDataTable : TypedTable<DeviceRow> { }

        public partial class DeviceRow : TypedRow
        {
            public DeviceRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceCustomID { get => F<int>(); set => S(value); }
            public int DeviceTypeID { get => F<int>(); set => S(value); }
            public bool DownloadTraffics { get => F<bool>(); set => S(value); }
            public int GroupID { get => F<int>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            /// <summary>
            /// DateTime is a value type and cannot be null, so the connect and disconnect times
            /// depend on IsLastTimeConnectedNull and IsLastTimeDisconnectNull to report a NULL
            /// column.
            /// </summary>
            public DateTime LastTimeConnected { get => F<DateTime>(); set => S(value); }
            public DateTime LastTimeDisconnect { get => F<DateTime>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public bool RealTimeTraffic { get => F<bool>(); set => S(value); }
            public string Serial { get => F<string>(); set => S(value); }
            public bool Status { get => F<bool>(); set => S(value); }
            public string TimeZone { get => F<string>(); set => S(value); }
            public bool UpdatedDeviceTimePeriodically { get => F<bool>(); set => S(value); }
            /// <summary>
            /// Six columns of DeviceRow can be NULL; the rest, including ID, Name, DeviceTypeID and
            /// the bool flags, have no check.
            /// </summary>
            public bool IsDeviceCustomIDNull() => IsNull("DeviceCustomID");
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsLastTimeConnectedNull() => IsNull("LastTimeConnected");
            public bool IsLastTimeDisconnectNull() => IsNull("LastTimeDisconnect");
            public bool IsSerialNull() => IsNull("Serial");
            public bool IsTimeZoneNull() => IsNull("TimeZone");
        }

        public class DeviceAdminDataTable : TypedTable<DeviceAdminRow> { }

        public partial class DeviceAdminRow : TypedRow
        {
            public DeviceAdminRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get => F<int>(); set => S(value); }
        }

        public class DeviceApplicationDataTable : TypedTable<DeviceApplicationRow> { }

        public partial class DeviceApplicationRow : TypedRow
        {
            public DeviceApplicationRow(DataRowBuilder builder) : base(builder) { }
            public int ApplicationID { get => F<int>(); set => S(value); }
            public int DeviceID { get => F<int>(); set => S(value); }
        }

        public class DeviceEmployeeDataTable : TypedTable<DeviceEmployeeRow> { }

        public partial class DeviceEmployeeRow : TypedRow
        {
            public DeviceEmployeeRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get => F<int>(); set => S(value); }
        }

        public class DeviceEmployeeExtraDataTable : TypedTable<DeviceEmployeeExtraRow> { }

        public partial class DeviceEmployeeExtraRow : TypedRow
        {
            public DeviceEmployeeExtraRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Code is a long, as are the other Code and EmployeeCode columns in this set; copying
            /// one into an int can lose the value, since for example 3000000000 is larger than
            /// int.MaxValue, 2147483647.
            /// </summary>
            public long Code { get => F<long>(); set => S(value); }
            public int EmployeeID { get => F<int>(); set => S(value); }
            public string FullName { get => F<string>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            /// <summary>
            /// IsChanged is an ordinary bool column, not a null check like IsFullNameNull; the same
            /// holds for IsGranted, IsActive, IsAdmin, IsLocked, IsTransferred and IsValid in other
            /// rows.
            /// </summary>
            public bool IsChanged { get => F<bool>(); set => S(value); }
            public int DeviceID { get => F<int>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public bool IsFullNameNull() => IsNull("FullName");
            /// <summary>
            /// ID and DeviceID can both be NULL in this row, unlike any other ID column in this
            /// set, so a caller must test IsIDNull before using ID as a key.
            /// </summary>
            public bool IsIDNull() => IsNull("ID");
            public bool IsDeviceIDNull() => IsNull("DeviceID");
            public byte[] Picture { get => F<byte[]>(); set => S(value); }
            public bool IsPictureNull() => IsNull("Picture");
        }

        public class DeviceEmployeeSuccessFullLogDataTable : TypedTable<DeviceEmployeeSuccessFullLogRow> { }

        public partial class DeviceEmployeeSuccessFullLogRow : TypedRow
        {
            public DeviceEmployeeSuccessFullLogRow(DataRowBuilder builder) : base(builder) { }
            public long Code { get => F<long>(); set => S(value); }
            public int DeviceID { get => F<int>(); set => S(value); }
            public string DeviceName { get => F<string>(); set => S(value); }
            public string DeviceType { get => F<string>(); set => S(value); }
            public string FullName { get => F<string>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public bool Inclusive { get => F<bool>(); set => S(value); }
            /// <summary>
            /// This row carries three dates, LogDate, CheckDateTime and TrafficDate, none with a
            /// null check, and two long code columns, Code and EmployeeCode, also without checks.
            /// </summary>
            public DateTime LogDate { get => F<DateTime>(); set => S(value); }
            public int State { get => F<int>(); set => S(value); }
            public long EmployeeCode { get => F<long>(); set => S(value); }
            public DateTime CheckDateTime { get => F<DateTime>(); set => S(value); }
            public DateTime TrafficDate { get => F<DateTime>(); set => S(value); }
            public int TrafficTypeID { get => F<int>(); set => S(value); }
            public int TrafficTypeCustomCode { get => F<int>(); set => S(value); }
            public byte[] FaceShot { get => F<byte[]>(); set => S(value); }
            public bool IsDeviceIDNull() => IsNull("DeviceID");
            public bool IsFaceShotNull() => IsNull("FaceShot");
            public bool IsDeviceNameNull() => IsNull("DeviceName");
            public bool IsDeviceTypeNull() => IsNull("DeviceType");
            public bool IsFullNameNull() => IsNull("FullName");
        }

        public class DeviceEmployeeFailLogDataTable : TypedTable<DeviceEmployeeFailLogRow> { }

        public partial class DeviceEmployeeFailLogRow : TypedRow
        {
            public DeviceEmployeeFailLogRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get => F<int>(); set => S(value); }
            /// <summary>
            /// EmployeeID is int? and this row has no Is&lt;Column&gt;Null methods at all, so a
            /// missing employee is expressed only through the nullable type; FaceShot here has no
            /// null check, unlike the FaceShot of DeviceEmployeeSuccessFullLogRow.
            /// </summary>
            public int? EmployeeID { get => F<int?>(); set => S(value); }
            public DateTime CheckDateTime { get => F<DateTime>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public int TrafficTypeID { get => F<int>(); set => S(value); }
            public byte[] FaceShot { get => F<byte[]>(); set => S(value); }
        }

        public class DeviceEmployeeDifferencesDataTable : TypedTable<DeviceEmployeeDifferencesRow> { }

        public partial class DeviceEmployeeDifferencesRow : TypedRow
        {
            public DeviceEmployeeDifferencesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// DatabaseEmployee and DeviceEmployee each have a null check, so a row can lack either
            /// value; code comparing the two must test IsDatabaseEmployeeNull and
            /// IsDeviceEmployeeNull first, because the long properties have no null value, while
            /// the two ID columns have no check.
            /// </summary>
            public int DatabaseEmloyeeID { get => F<int>(); set => S(value); }
            public long DatabaseEmployee { get => F<long>(); set => S(value); }
            public int DeviceEmployeeID { get => F<int>(); set => S(value); }
            public long DeviceEmployee { get => F<long>(); set => S(value); }
            public string FullName { get => F<string>(); set => S(value); }
            public byte[] Picture { get => F<byte[]>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public bool Inclusive { get => F<bool>(); set => S(value); }
            public string PersonalMessage { get => F<string>(); set => S(value); }
            public string ExtraInfo { get => F<string>(); set => S(value); }
            public bool IsDatabaseEmployeeNull() => IsNull("DatabaseEmployee");
            public bool IsDeviceEmployeeNull() => IsNull("DeviceEmployee");
            public bool IsFullNameNull() => IsNull("FullName");
            public bool IsPictureNull() => IsNull("Picture");
            /// <summary>
            /// IdentificationType can be NULL here, whereas the IdentificationType columns of every
            /// other row in this set have no check.
            /// </summary>
            public bool IsIdentificationTypeNull() => IsNull("IdentificationType");
            public bool IsPersonalMessageNull() => IsNull("PersonalMessage");
            public bool IsExtraInfoNull() => IsNull("ExtraInfo");
        }

        public class DeviceExtraDataTable : TypedTable<DeviceExtraRow> { }

        public partial class DeviceExtraRow : TypedRow
        {
            public DeviceExtraRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceCustomID { get => F<int>(); set => S(value); }
            public int DeviceTypeID { get => F<int>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public string PlugInKey { get => F<string>(); set => S(value); }
            public bool RealTimeTraffic { get => F<bool>(); set => S(value); }
            public bool UpdatedDeviceTimePeriodically { get => F<bool>(); set => S(value); }
            /// <summary>
            /// DeviceExtraRow repeats several DeviceRow columns and adds PlugInKey; as in
            /// DeviceRow, DeviceCustomID is an int with its own null check rather than int?, the
            /// form GeneralUserAccessRow uses for DeviceDeviceCustomID.
            /// </summary>
            public bool IsDeviceCustomIDNull() => IsNull("DeviceCustomID");
        }

        public class DeviceParameterDataTable : TypedTable<DeviceParameterRow> { }

        public partial class DeviceParameterRow : TypedRow
        {
            public DeviceParameterRow(DataRowBuilder builder) : base(builder) { }
            public int ParameterID { get => F<int>(); set => S(value); }
            public string Value { get => F<string>(); set => S(value); }
        }

        public class DeviceParameterExtraDataTable : TypedTable<DeviceParameterExtraRow> { }

        public partial class DeviceParameterExtraRow : TypedRow
        {
            public DeviceParameterExtraRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get => F<int>(); set => S(value); }
            public string Key { get => F<string>(); set => S(value); }
            /// <summary>
            /// Parameters for a device are held as Key and Value string pairs per DeviceID, with no
            /// null check on either string.
            /// </summary>
            public string Value { get => F<string>(); set => S(value); }
        }

        public class DeviceTypeDataTable : TypedTable<DeviceTypeRow> { }

        public partial class DeviceTypeRow : TypedRow
        {
            public DeviceTypeRow(DataRowBuilder builder) : base(builder) { }
            public string Description { get => F<string>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public string PlugInKey { get => F<string>(); set => S(value); }
        }

        public class EmployeeDataTable : TypedTable<EmployeeRow> { }

        public partial class EmployeeRow : TypedRow
        {
            public EmployeeRow(DataRowBuilder builder) : base(builder) { }
            public int AccessGroupID { get => F<int>(); set => S(value); }
            /// <summary>
            /// CardID is an int with a null check while Code, a long, has none, so Code is one of
            /// the columns every employee row carries.
            /// </summary>
            public int CardID { get => F<int>(); set => S(value); }
            public long Code { get => F<long>(); set => S(value); }
            public string ExtraInfo { get => F<string>(); set => S(value); }
            public string FullName { get => F<string>(); set => S(value); }
            public int GroupID { get => F<int>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public bool Inclusive { get => F<bool>(); set => S(value); }
            public bool IsActive { get => F<bool>(); set => S(value); }
            public bool IsAdmin { get => F<bool>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// Password can be NULL on EmployeeRow, while the Password column of
            /// EmployeeExtraInfoRow has no null check.
            /// </summary>
            public byte[] Password { get => F<byte[]>(); set => S(value); }
            public string PersonalMessage { get => F<string>(); set => S(value); }
            public byte[] Picture { get => F<byte[]>(); set => S(value); }
            public byte[] Timestamp { get => F<byte[]>(); set => S(value); }
            public bool IsCardIDNull() => IsNull("CardID");
            public bool IsExtraInfoNull() => IsNull("ExtraInfo");
            public bool IsFullNameNull() => IsNull("FullName");
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsPasswordNull() => IsNull("Password");
            public bool IsPersonalMessageNull() => IsNull("PersonalMessage");
            public bool IsPictureNull() => IsNull("Picture");
            /// <summary>
            /// Timestamp can be NULL for employees, and UserRow has the same check, but
            /// AccessTemplateRow's Timestamp has none; comparing two Timestamp arrays still needs
            /// an element-by-element test.
            /// </summary>
            public bool IsTimestampNull() => IsNull("Timestamp");
        }

        public class EmployeeExtraInfoDataTable : TypedTable<EmployeeExtraInfoRow> { }

        public partial class EmployeeExtraInfoRow : TypedRow
        {
            public EmployeeExtraInfoRow(DataRowBuilder builder) : base(builder) { }
            public string Email { get => F<string>(); set => S(value); }
            public int EmployeeID { get => F<int>(); set => S(value); }
            public int FailCount { get => F<int>(); set => S(value); }
            public bool Gender { get => F<bool>(); set => S(value); }
            public bool IsLocked { get => F<bool>(); set => S(value); }
            /// <summary>
            /// LastFailDate and LastLockoutDate are DateTime and cannot hold null, so their null
            /// checks below are the only way to see that the column is NULL.
            /// </summary>
            public DateTime LastFailDate { get => F<DateTime>(); set => S(value); }
            public DateTime LastLockoutDate { get => F<DateTime>(); set => S(value); }
            public byte[] Password { get => F<byte[]>(); set => S(value); }
            public string PersonnelCode { get => F<string>(); set => S(value); }
            public byte[] ThumbImage { get => F<byte[]>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            public bool IsEmailNull() => IsNull("Email");
            public bool IsLastFailDateNull() => IsNull("LastFailDate");
            public bool IsLastLockoutDateNull() => IsNull("LastLockoutDate");
            public bool IsThumbImageNull() => IsNull("ThumbImage");
        }

        public class EmployeeGroupDataTable : TypedTable<EmployeeGroupRow> { }

        public partial class EmployeeGroupRow : TypedRow
        {
            public EmployeeGroupRow(DataRowBuilder builder) : base(builder) { }
            public int GroupID { get => F<int>(); set => S(value); }
        }

        /// <summary>
        /// The only table class here with members of its own: a typed way to create and add
        /// EmployeeLogTableRow objects without a cast at each call site.
        /// </summary>
        public class EmployeeLogTableDataTable : TypedTable<EmployeeLogTableRow>
        {
            /// <summary>
            /// NewRow builds a row with this table's columns that is not yet in Rows; the cast
            /// throws InvalidCastException if the table produces rows of another type, so the row
            /// class and the table's type argument must stay in step.
            /// </summary>
            public EmployeeLogTableRow NewEmployeeLogTableRow() => (EmployeeLogTableRow)this.NewRow();
            /// <summary>
            /// Until this call the row from NewEmployeeLogTableRow is detached from the table;
            /// DataRowCollection.Add throws ArgumentException if the same row is added again.
            /// </summary>
            public void AddEmployeeLogTableRow(EmployeeLogTableRow row) => this.Rows.Add(row);
        }

        public partial class EmployeeLogTableRow : TypedRow
        {
            public EmployeeLogTableRow(DataRowBuilder builder) : base(builder) { }
            public DateTime CheckDateTime { get => F<DateTime>(); set => S(value); }
            public int DeviceID { get => F<int>(); set => S(value); }
            /// <summary>
            /// EmployeeCode, DeviceID and FaceShot have Set…Null methods but no null checks; for
            /// EmployeeCode and DeviceID, whose properties are long and int, those setters are the
            /// only way shown to store NULL.
            /// </summary>
            public long EmployeeCode { get => F<long>(); set => S(value); }
            public byte[] FaceShot { get => F<byte[]>(); set => S(value); }
            public int IdentificationType { get => F<int>(); set => S(value); }
            public bool IsTransferred { get => F<bool>(); set => S(value); }
            public bool IsValid { get => F<bool>(); set => S(value); }
            public DateTime ReceiveDate { get => F<DateTime>(); set => S(value); }
            public int TrafficTypeCustomCode { get => F<int>(); set => S(value); }
            public int TrafficTypeID { get => F<int>(); set => S(value); }
            /// <summary>
            /// Writes DBNull.Value through the row indexer by column name, the ADO.NET form of a
            /// database NULL; assigning null through the long property would not compile.
            /// </summary>
            public void SetEmployeeCodeNull() => this["EmployeeCode"] = DBNull.Value;
            public void SetFaceShotNull() => this["FaceShot"] = DBNull.Value;
            public void SetDeviceIDNull() => this["DeviceID"] = DBNull.Value;
        }

        public class EmployeeSettingDataTable : TypedTable<EmployeeSettingRow> { }

        public partial class EmployeeSettingRow : TypedRow
        {
            public EmployeeSettingRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Order and RowOrder are two separate int columns, neither with a null check.
            /// </summary>
            public int Order { get => F<int>(); set => S(value); }
            public int RowOrder { get => F<int>(); set => S(value); }
            public string UniqueDeviceType { get => F<string>(); set => S(value); }
        }

        public class GeneralUserAccessDataTable : TypedTable<GeneralUserAccessRow> { }

        public partial class GeneralUserAccessRow : TypedRow
        {
            public GeneralUserAccessRow(DataRowBuilder builder) : base(builder) { }
            public int DeviceID { get => F<int>(); set => S(value); }
            public string DeviceName { get => F<string>(); set => S(value); }
            /// <summary>
            /// DeviceDeviceCustomID is int?, so this row expresses a missing custom ID through the
            /// nullable type rather than a check method.
            /// </summary>
            public int? DeviceDeviceCustomID { get => F<int?>(); set => S(value); }
        }

        public class GroupDataTable : TypedTable<GroupRow> { }

        public partial class GroupRow : TypedRow
        {
            public GroupRow(DataRowBuilder builder) : base(builder) { }
            public int GroupID { get => F<int>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            /// <summary>
            /// As in AccessesRow, ParentID is a plain int with IsParentIDNull beside it; a NULL
            /// parent must be found through that check, not by comparing ParentID with a value such
            /// as 0.
            /// </summary>
            public int ParentID { get => F<int>(); set => S(value); }
            public string SchedulingData { get => F<string>(); set => S(value); }
            public bool IsGroupIDNull() => IsNull("GroupID");
            public bool IsParentIDNull() => IsNull("ParentID");
            public bool IsSchedulingDataNull() => IsNull("SchedulingData");
        }

        public class GroupAccessDataTable : TypedTable<GroupAccessRow> { }

        public partial class GroupAccessRow : TypedRow
        {
            public GroupAccessRow(DataRowBuilder builder) : base(builder) { }
            public int GroupID { get => F<int>(); set => S(value); }
        }

        public class GroupExDataTable : TypedTable<GroupExRow> { }

        public partial class GroupExRow : TypedRow
        {
            public GroupExRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// GroupExRow carries the GroupRow columns except GroupID, plus HaveAccess and
            /// PublicMessage; its ParentID and SchedulingData have the same null checks as
            /// GroupRow's.
            /// </summary>
            public bool HaveAccess { get => F<bool>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
            public int ParentID { get => F<int>(); set => S(value); }
            public string PublicMessage { get => F<string>(); set => S(value); }
            public string SchedulingData { get => F<string>(); set => S(value); }
            public bool IsParentIDNull() => IsNull("ParentID");
            public bool IsPublicMessageNull() => IsNull("PublicMessage");
            public bool IsSchedulingDataNull() => IsNull("SchedulingData");
        }

        public class IdentificationInfoDataTable : TypedTable<IdentificationInfoRow> { }

        public partial class IdentificationInfoRow : TypedRow
        {
            public IdentificationInfoRow(DataRowBuilder builder) : base(builder) { }
            public byte[] Data { get => F<byte[]>(); set => S(value); }
            public int EmployeeID { get => F<int>(); set => S(value); }
            /// <summary>
            /// IdentificationInfoRow pairs an employee, a category and an identification type with
            /// a byte-array Data column, and IdentificationInfoExtraRow carries only the category
            /// and type pair; neither has null checks.
            /// </summary>
            public int IdentificationInfoTypeID { get => F<int>(); set => S(value); }
            public int CategoryID { get => F<int>(); set => S(value); }
        }

        public class IdentificationInfoExtraDataTable : TypedTable<IdentificationInfoExtraRow> { }

        public partial class IdentificationInfoExtraRow : TypedRow
        {
            public IdentificationInfoExtraRow(DataRowBuilder builder) : base(builder) { }
            public int CategoryID { get => F<int>(); set => S(value); }
            public int IdentificationInfoTypeID { get => F<int>(); set => S(value); }
        }

        public class LogDataTable : TypedTable<LogRow> { }

        public partial class LogRow : TypedRow
        {
            public LogRow(DataRowBuilder builder) : base(builder) { }
            public int ActionID { get => F<int>(); set => S(value); }
            public string ComputerName { get => F<string>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public int EntityID { get => F<int>(); set => S(value); }
            public string IPAddress { get => F<string>(); set => S(value); }
            public DateTime LogDate { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// No LogRow column has a null check, so each of the seven, including Description and
            /// IPAddress, is read without a null test.
            /// </summary>
            public int UserID { get => F<int>(); set => S(value); }
        }

        public class PlugInParameterDataTable : TypedTable<PlugInParameterRow> { }

        public partial class PlugInParameterRow : TypedRow
        {
            public PlugInParameterRow(DataRowBuilder builder) : base(builder) { }
            public string DefaultValue { get => F<string>(); set => S(value); }
            public string Description { get => F<string>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public string Key { get => F<string>(); set => S(value); }
            public bool IsDefaultValueNull() => IsNull("DefaultValue");
        }

        public class SelectempolyeeByParentIDDataTable : TypedTable<SelectempolyeeByParentIDRow> { }

        public partial class SelectempolyeeByParentIDRow : TypedRow
        {
            public SelectempolyeeByParentIDRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Code is a long here as in EmployeeRow, while EntityID is an int; neither has a null
            /// check.
            /// </summary>
            public long Code { get => F<long>(); set => S(value); }
            public int EntityID { get => F<int>(); set => S(value); }
            public string Name { get => F<string>(); set => S(value); }
        }

        public class SettingsDataTable : TypedTable<SettingsRow> { }

        public partial class SettingsRow : TypedRow
        {
            public SettingsRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get => F<string>(); set => S(value); }
            public string Value { get => F<string>(); set => S(value); }
        }

        public class TypeMappingDataTable : TypedTable<TypeMappingRow> { }

        public partial class TypeMappingRow : TypedRow
        {
            public TypeMappingRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// CustomeTrafficTypeCode and TrafficTypeCode are ints, but TrafficTypeID is a byte
            /// here while the TrafficTypeID columns of the log rows are int; copying one across
            /// needs an explicit cast, and in the default unchecked context (byte)300 gives 44.
            /// </summary>
            public int CustomeTrafficTypeCode { get => F<int>(); set => S(value); }
            public int TrafficTypeCode { get => F<int>(); set => S(value); }
            public byte TrafficTypeID { get => F<byte>(); set => S(value); }
            public bool IsTrafficTypeCodeNull() => IsNull("TrafficTypeCode");
            /// <summary>
            /// Both TrafficTypeCode and TrafficTypeID can be NULL, so either may be missing from a
            /// mapping row; CustomeTrafficTypeCode has no check.
            /// </summary>
            public bool IsTrafficTypeIDNull() => IsNull("TrafficTypeID");
        }

        public class UserDataTable : TypedTable<UserRow> { }

        public partial class UserRow : TypedRow
        {
            public UserRow(DataRowBuilder builder) : base(builder) { }
            public int AccessTemplateID { get => F<int>(); set => S(value); }
            public string FirstName { get => F<string>(); set => S(value); }
            public bool HasNullAccess { get => F<bool>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public bool IsActive { get => F<bool>(); set => S(value); }
            public bool IsLocked { get => F<bool>(); set => S(value); }
            public string LastName { get => F<string>(); set => S(value); }
            public byte[] Timestamp { get => F<byte[]>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            /// <summary>
            /// Only Timestamp can be NULL in UserRow; AccessTemplateID, UserName and the bool
            /// columns have no check.
            /// </summary>
            public bool IsTimestampNull() => IsNull("Timestamp");
        }

        public class UserExtraDataTable : TypedTable<UserExtraRow> { }

        public partial class UserExtraRow : TypedRow
        {
            public UserExtraRow(DataRowBuilder builder) : base(builder) { }
            public int FailCount { get => F<int>(); set => S(value); }
            public bool HasNullAccess { get => F<bool>(); set => S(value); }
            public int ID { get => F<int>(); set => S(value); }
            public bool IsActive { get => F<bool>(); set => S(value); }
            public bool IsLocked { get => F<bool>(); set => S(value); }
            public DateTime LastFailDate { get => F<DateTime>(); set => S(value); }
            /// <summary>
            /// LastLockoutDate has no null check here while LastFailDate does, unlike
            /// EmployeeExtraInfoRow where both dates have one; code moved between the two rows must
            /// not assume the same check exists.
            /// </summary>
            public DateTime LastLockoutDate { get => F<DateTime>(); set => S(value); }
            public byte[] Token { get => F<byte[]>(); set => S(value); }
            public byte[] TokenHit { get => F<byte[]>(); set => S(value); }
            public string UserName { get => F<string>(); set => S(value); }
            public bool IsLastFailDateNull() => IsNull("LastFailDate");
            public bool IsTokenNull() => IsNull("Token");
            /// <summary>
            /// Token and TokenHit are byte arrays with their own null checks; like Timestamp, they
            /// compare by reference with ==.
            /// </summary>
            public bool IsTokenHitNull() => IsNull("TokenHit");
        }

    }
}
