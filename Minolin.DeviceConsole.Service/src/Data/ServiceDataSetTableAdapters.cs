// Hand-written table adapters of ServiceDataSet (the designer-generated ones are not in the
// source): only the queries the service calls, T-SQL for SQL Server, every value a parameter.
// The method names and argument orders follow the service's call sites; every query
// is written against the schema (Data/MinolinDeviceConsole.sql): settings, operators, method
// access and access templates, groups and the operators' groups, callbacks and applications,
// categories, device types, plug-in parameters and type mappings, devices and their parameters,
// extra settings and administrators, the device searches and pages (a negative group in a search
// means the group with its sub-groups), employees with their groups, devices, extra data and
// identification data, code changes, traffic logs (written in batches through the
// EmployeeLogTable table type) and their archive, traffic batches, and the audit log.
using System;
using DS = Minolin.DeviceConsole.Service.ServiceDataSet;

namespace Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters
{
    public partial class AccessGroupTableAdapter : TableAdapterBase
    {
        public DS.AccessGroupDataTable GetAccessGroupRowByIdAccessGroup(object AccessGroupID) => Fill<DS.AccessGroupDataTable>("SELECT AccessGroupID, Name, ParentID FROM [AccessGroup] WHERE AccessGroupID = @AccessGroupID", new { AccessGroupID });
    }

    public partial class AccessTemplateDetailTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Counts the accesses of the template that the user's own template lacks, so 0 means the
        /// user already holds every access in it. Example: the template holds accesses 1, 2 and 3
        /// and the user's template holds 1 and 2, so the NOT IN leaves access 3 and the count is 1.
        /// </summary>
        public int? CountNotGrantedTo(int AccessTemplateID, int UserID) => Scalar<int>("SELECT COUNT(*) FROM [AccessTemplateDetail] d WHERE d.AccessTemplateID = @AccessTemplateID AND d.AccessID NOT IN (SELECT o.AccessID FROM [AccessTemplateDetail] o JOIN [User] u ON u.AccessTemplateID = o.AccessTemplateID WHERE u.ID = @UserID)", new { AccessTemplateID, UserID });
        /// <summary>
        /// Removes every detail row of the template in one statement; a template without details
        /// matches no row and nothing changes.
        /// </summary>
        public int DeleteAccessTemplateDetails(int AccessTemplateID) => Execute("DELETE FROM [AccessTemplateDetail] WHERE AccessTemplateID = @AccessTemplateID", new { AccessTemplateID });
        /// <summary>
        /// Adds one access to the template with no duplicate check here, unlike
        /// DeviceEmployeeTableAdapter.Insert, so the same pair sent twice is written twice unless a
        /// key in the schema refuses it.
        /// </summary>
        public int Insert(object AccessID, object AccessTemplateID) => Execute("INSERT INTO [AccessTemplateDetail] (AccessID, AccessTemplateID) VALUES (@AccessID, @AccessTemplateID)", new { AccessID, AccessTemplateID });
    }

    public partial class AccessTemplateTableAdapter : TableAdapterBase
    {
        // Each filter is skipped when its value is NULL; Name matches a part.
        private const string Filter = "(@ID IS NULL OR ID = @ID) AND (@Name IS NULL OR Name LIKE N'%' + @Name + N'%')";
        /// <summary>
        /// SCOPE_IDENTITY reads the identity made by this INSERT in this scope, so rows that
        /// triggers add elsewhere do not change the ID returned; the cast turns its numeric result
        /// into int.
        /// </summary>
        public int? InsertAccessTemplate(string Name) => Scalar<int>("INSERT INTO [AccessTemplate] (Name) VALUES (@Name); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name });
        /// <summary>
        /// When Original_Timestamp is NULL the version check is skipped and the name is written
        /// unconditionally; otherwise a row whose Timestamp changed since it was read does not
        /// match and keeps its old name.
        /// </summary>
        public int UpdateAccessTemplate(string Name, int Original_ID, byte[] Original_Timestamp) => Execute("UPDATE [AccessTemplate] SET Name = @Name WHERE ID = @Original_ID AND (@Original_Timestamp IS NULL OR Timestamp = @Original_Timestamp)", new { Name, Original_ID, Original_Timestamp });
        /// <summary>
        /// Same guard as the update: a NULL Original_Timestamp deletes by ID alone, and a stale
        /// Timestamp matches no row, so nothing is deleted.
        /// </summary>
        public int DeleteAccessTemplate(int Original_ID, byte[] Original_Timestamp) => Execute("DELETE FROM [AccessTemplate] WHERE ID = @Original_ID AND (@Original_Timestamp IS NULL OR Timestamp = @Original_Timestamp)", new { Original_ID, Original_Timestamp });
        /// <summary>
        /// Returns every matching template ordered by Name, with no paging; the Timestamp column is
        /// read so it can later be handed back to the update and delete guards.
        /// </summary>
        public DS.AccessTemplateDataTable GetFilteredAccessTemplates(object ID, object Name) => Fill<DS.AccessTemplateDataTable>("SELECT ID, Name, Timestamp FROM [AccessTemplate] WHERE " + Filter + " ORDER BY Name", new { ID, Name });
        /// <summary>
        /// Uses the same Filter text as the list, so the count always equals the number of rows the
        /// list would return for the same ID and Name.
        /// </summary>
        public int? GetFilteredAccessTemplatesCount(object ID, object Name) => Scalar<int>("SELECT COUNT(*) FROM [AccessTemplate] WHERE " + Filter, new { ID, Name });
    }

    public partial class AccessesTableAdapter : TableAdapterBase
    {
        /// <summary>Every access, IsGranted when the template holds it.</summary>
        public DS.AccessesDataTable GetData(object AccessTemplateID) => Fill<DS.AccessesDataTable>("SELECT a.AccessID, a.ParentID, CAST(CASE WHEN d.AccessID IS NULL THEN 0 ELSE 1 END AS bit) AS IsGranted FROM [Accesses] a LEFT JOIN [AccessTemplateDetail] d ON d.AccessID = a.AccessID AND d.AccessTemplateID = @AccessTemplateID", new { AccessTemplateID });
        /// <summary>
        /// Reads the IsGranted column as stored in Accesses, unlike GetData, which ignores that
        /// column and computes IsGranted from one template's details.
        /// </summary>
        public DS.AccessesDataTable GetRawAccesses() => Fill<DS.AccessesDataTable>("SELECT AccessID, ParentID, IsGranted FROM [Accesses]");
    }

    public partial class ApplicationTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Writes all four columns by ID with no concurrency check, so the last writer wins; an
        /// unknown ID matches no row.
        /// </summary>
        public int UpdateApplication(string Description, string Address, bool Status, bool HttpApi, int ID) => Execute("UPDATE [Application] SET Description = @Description, Address = @Address, Status = @Status, HttpApi = @HttpApi WHERE ID = @ID", new { Description, Address, Status, HttpApi, ID });
        /// <summary>
        /// Changes only Status, leaving description, address and HttpApi as they are.
        /// </summary>
        public int UpdateApplicationStatus(bool Status, int ID) => Execute("UPDATE [Application] SET Status = @Status WHERE ID = @ID", new { Status, ID });
        /// <summary>
        /// Removes only the Application row; its DeviceApplication links are removed through
        /// DeleteApplicationDevices.
        /// </summary>
        public int DeleteApplication(int ID) => Execute("DELETE FROM [Application] WHERE ID = @ID", new { ID });
        /// <summary>
        /// SELECT * returns the columns in the table's own order, so the DataTable follows the
        /// schema rather than a fixed list.
        /// </summary>
        public DS.ApplicationDataTable GetApplications() => Fill<DS.ApplicationDataTable>("SELECT * FROM [Application]", null);
        /// <summary>Adds the application and returns its ID.</summary>
        public int? InsertApplication(object Description, object Address, object Status, object HttpApi) => Scalar<int>("INSERT INTO [Application] (Description, Address, Status, HttpApi) VALUES (@Description, @Address, @Status, @HttpApi); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Description, Address, Status, HttpApi });
    }

    public partial class BlacklistTableAdapter : TableAdapterBase
    {
    }

    public partial class CategoryDeviceTableAdapter : TableAdapterBase
    {
    }

    public partial class CategoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// SELECT * with no filter: every category, columns in the table's order.
        /// </summary>
        public DS.CategoryDataTable GetCategory() => Fill<DS.CategoryDataTable>("SELECT * FROM [Category]", null);
        /// <summary>
        /// The caller supplies the key (no identity is read back), and the value named Description
        /// is stored in the Name column.
        /// </summary>
        public int InsertCategory(object ID, object Description) => Execute("INSERT INTO [Category] (ID, Name) VALUES (@ID, @Description)", new { ID, Description });
        /// <summary>
        /// Returns 0 when no category has the ID, otherwise the number of rows with it; callers can
        /// test it before InsertCategory to tell an insert from an update.
        /// </summary>
        public int? IsCategoryExist(object ID) => Scalar<int>("SELECT COUNT(*) FROM [Category] WHERE ID = @ID", new { ID });
        /// <summary>
        /// Writes the Description value into Name for the ID; an unknown ID matches no row and
        /// nothing is added.
        /// </summary>
        public int UpdateCategory(object Description, object ID) => Execute("UPDATE [Category] SET Name = @Description WHERE ID = @ID", new { Description, ID });
    }

    public partial class CatoryDeviceTableAdapter : TableAdapterBase
    {
    }

    public partial class DeviceAdminTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Drops every administrator of the device at once, whichever employee holds the right.
        /// </summary>
        public int DeleteAdminDeviceByDeviceID(object DeviceID) => Execute("DELETE FROM [DeviceAdmin] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>Drops the employee's admin rights on devices outside the employee's groups.</summary>
        public int DeleteAdminEmployeeNotSameGroupByDevice(object EmployeeID) => Execute("DELETE da FROM [DeviceAdmin] da JOIN [Device] d ON d.ID = da.DeviceID WHERE da.EmployeeID = @EmployeeID AND (d.GroupID IS NULL OR d.GroupID NOT IN (SELECT eg.GroupID FROM [EmployeeGroup] eg WHERE eg.EmployeeID = @EmployeeID))", new { EmployeeID });
        /// <summary>
        /// Adds one administrator row with no duplicate check in the statement.
        /// </summary>
        public int Insert(object DeviceID, object EmployeeID) => Execute("INSERT INTO [DeviceAdmin] (DeviceID, EmployeeID) VALUES (@DeviceID, @EmployeeID)", new { DeviceID, EmployeeID });
        /// <summary>
        /// Removes all of the employee's device administrator rows, on every device.
        /// </summary>
        public int DeleteEmployeeDevices(object EmployeeID) => Execute("DELETE FROM [DeviceAdmin] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Removes the single device and employee pair; other devices of the employee stay.
        /// </summary>
        public int DeleteEmployeeDevice(object DeviceID, object EmployeeID) => Execute("DELETE FROM [DeviceAdmin] WHERE DeviceID = @DeviceID AND EmployeeID = @EmployeeID", new { DeviceID, EmployeeID });
        /// <summary>
        /// CAST(COUNT(*) AS bit) turns any non-zero count into 1, so a pair stored twice still
        /// yields true and no row yields false.
        /// </summary>
        public bool? IsDeviceAdmin(object DeviceID, object EmployeeID) => Scalar<bool>("SELECT CAST(COUNT(*) AS bit) FROM [DeviceAdmin] WHERE DeviceID = @DeviceID AND EmployeeID = @EmployeeID", new { DeviceID, EmployeeID });
        /// <summary>
        /// Counts the device's administrators; 0 means nobody administers it.
        /// </summary>
        public int? GetCountDeviceAdmin(object DeviceID) => Scalar<int>("SELECT COUNT(*) FROM [DeviceAdmin] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Fills only the DeviceID column of the employee's administrator rows; the other columns
        /// of the DataTable stay unset.
        /// </summary>
        public DS.DeviceAdminDataTable GetEmployeeDevices(object EmployeeID) => Fill<DS.DeviceAdminDataTable>("SELECT DeviceID FROM [DeviceAdmin] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Writes the connection settings of the device's DeviceExtraSetting row only when
        /// Timestamp equals the stored one; a NULL Timestamp never matches under equality, so it
        /// changes nothing.
        /// </summary>
        public int SetDeviceExtraConnectionData(object ConnectionString, object KeepAliveInterval, object LoginAttempts, object Priority, object RemoteHostIPWhiteList, object ReplyTimeout, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET ConnectionString = @ConnectionString, KeepAliveInterval = @KeepAliveInterval, LoginAttempts = @LoginAttempts, Priority = @Priority, RemoteHostIPWhiteList = @RemoteHostIPWhiteList, ReplyTimeout = @ReplyTimeout WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { ConnectionString, KeepAliveInterval, LoginAttempts, Priority, RemoteHostIPWhiteList, ReplyTimeout, DeviceID, Timestamp });
        /// <summary>
        /// Writes the download, upload and ping intervals plus the upload limit under the same
        /// DeviceID and Timestamp guard; a stale Timestamp leaves every column unchanged.
        /// </summary>
        public int SetDeviceExtraSync(object AutoDownloadIntervalConnectionError, object AutoDownloadIntervalNoConnection, object AutoDownloadIntervalSuccess, object AutoUploadIntervalConnectionError, object AutoUploadIntervalNoConnection, object AutoUploadIntervalSuccess, object AutoUploadLimit, object PingInterval, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET AutoDownloadIntervalConnectionError = @AutoDownloadIntervalConnectionError, AutoDownloadIntervalNoConnection = @AutoDownloadIntervalNoConnection, AutoDownloadIntervalSuccess = @AutoDownloadIntervalSuccess, AutoUploadIntervalConnectionError = @AutoUploadIntervalConnectionError, AutoUploadIntervalNoConnection = @AutoUploadIntervalNoConnection, AutoUploadIntervalSuccess = @AutoUploadIntervalSuccess, AutoUploadLimit = @AutoUploadLimit, PingInterval = @PingInterval WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { AutoDownloadIntervalConnectionError, AutoDownloadIntervalNoConnection, AutoDownloadIntervalSuccess, AutoUploadIntervalConnectionError, AutoUploadIntervalNoConnection, AutoUploadIntervalSuccess, AutoUploadLimit, PingInterval, DeviceID, Timestamp });
        /// <summary>
        /// Writes the attendance-file layouts, delete orders, timestamp type and fingerprint and
        /// palm limits under the same DeviceID and Timestamp guard as the other two setters.
        /// </summary>
        public int SetDeviceExtraTransferData(object AttFileHeaderLayout, object AttFileLineLayout, object DeleteGroupOrder, object DeleteOrder, object DeleteUserNotSameGroup, object DownloadTimestampType, object GroupIdentificationSupport, object MaxIdentificationFingerprintCount, object MaxIdentificationPalmCount, object MaxVerificationFingerprintCount, object MaxVerificationPalmCount, object UserDataLayout, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET AttFileHeaderLayout = @AttFileHeaderLayout, AttFileLineLayout = @AttFileLineLayout, DeleteGroupOrder = @DeleteGroupOrder, DeleteOrder = @DeleteOrder, DeleteUserNotSameGroup = @DeleteUserNotSameGroup, DownloadTimestampType = @DownloadTimestampType, GroupIdentificationSupport = @GroupIdentificationSupport, MaxIdentificationFingerprintCount = @MaxIdentificationFingerprintCount, MaxIdentificationPalmCount = @MaxIdentificationPalmCount, MaxVerificationFingerprintCount = @MaxVerificationFingerprintCount, MaxVerificationPalmCount = @MaxVerificationPalmCount, UserDataLayout = @UserDataLayout WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { AttFileHeaderLayout, AttFileLineLayout, DeleteGroupOrder, DeleteOrder, DeleteUserNotSameGroup, DownloadTimestampType, GroupIdentificationSupport, MaxIdentificationFingerprintCount, MaxIdentificationPalmCount, MaxVerificationFingerprintCount, MaxVerificationPalmCount, UserDataLayout, DeviceID, Timestamp });
    }

    public partial class DeviceApplicationTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Every device and application link, unfiltered by device status.
        /// </summary>
        public DS.DeviceApplicationDataTable GetDeviceApplications() => Fill<DS.DeviceApplicationDataTable>("SELECT ApplicationID, DeviceID FROM [DeviceApplication]");
        /// <summary>
        /// Removes every device link of the application.
        /// </summary>
        public int DeleteApplicationDevices(int ApplicationID) => Execute("DELETE FROM [DeviceApplication] WHERE ApplicationID = @ApplicationID", new { ApplicationID });
        /// <summary>
        /// Only links whose device has Status = 1; links to devices with another status or a NULL
        /// status are left out by the inner join.
        /// </summary>
        public DS.DeviceApplicationDataTable GetActiveDevicesApplications() => Fill<DS.DeviceApplicationDataTable>("SELECT da.ApplicationID, da.DeviceID FROM [DeviceApplication] da JOIN [Device] d ON d.ID = da.DeviceID WHERE d.Status = 1", null);
        /// <summary>
        /// Adds one link with no duplicate check.
        /// </summary>
        public int Insert(object ApplicationID, object DeviceID) => Execute("INSERT INTO [DeviceApplication] (ApplicationID, DeviceID) VALUES (@ApplicationID, @DeviceID)", new { ApplicationID, DeviceID });
    }

    public partial class DeviceEmployeeDifferencesTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// What the device is to change: the employees of its group it lacks (no DeviceEmployee), the ones it holds
        /// outside its group (no DatabaseEmployee) and the ones changed since they were sent (IsChanged).
        /// </summary>
        public DS.DeviceEmployeeDifferencesDataTable GetData(object DeviceID) => Fill<DS.DeviceEmployeeDifferencesDataTable>("SELECT s.ID AS DatabaseEmloyeeID, s.Code AS DatabaseEmployee, de.EmployeeID AS DeviceEmployeeID, x.Code AS DeviceEmployee, s.FullName, s.Picture, s.IdentificationType, s.Inclusive, s.PersonalMessage, s.ExtraInfo FROM (SELECT e.* FROM [Employee] e WHERE EXISTS (SELECT 1 FROM [EmployeeGroup] eg JOIN [Device] d ON d.GroupID = eg.GroupID WHERE eg.EmployeeID = e.ID AND d.ID = @DeviceID)) s FULL OUTER JOIN (SELECT EmployeeID, IsChanged FROM [DeviceEmployee] WHERE DeviceID = @DeviceID) de ON de.EmployeeID = s.ID LEFT JOIN [Employee] x ON x.ID = de.EmployeeID WHERE s.ID IS NULL OR de.EmployeeID IS NULL OR de.IsChanged = 1", new { DeviceID });
    }

    public partial class DeviceEmployeeExtraTableAdapter : TableAdapterBase
    {
        /// <summary>The employee of the code, with DeviceID when the device holds the employee.</summary>
        public DS.DeviceEmployeeExtraDataTable GetEmployeeByCode(object Code, object DeviceID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT de.DeviceID, e.ID, e.ID AS EmployeeID, e.Code, e.FullName, e.IdentificationType FROM [Employee] e LEFT JOIN [DeviceEmployee] de ON de.EmployeeID = e.ID AND de.DeviceID = @DeviceID WHERE e.Code = @Code", new { Code, DeviceID });
        /// <summary>The employees of the device's group with identification data of the category and type, the ones the device is to hold.</summary>
        public DS.DeviceEmployeeExtraDataTable GetCurrentDeviceEmployees(object DeviceID, object CategoryID, object IdentificationInfoTypeID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT DISTINCT e.ID, e.ID AS EmployeeID, e.Code, e.FullName, e.Picture, e.IdentificationType FROM [Employee] e JOIN [EmployeeGroup] eg ON eg.EmployeeID = e.ID JOIN [Device] d ON d.GroupID = eg.GroupID WHERE d.ID = @DeviceID AND EXISTS (SELECT 1 FROM [IdentificationInfo] i WHERE i.EmployeeID = e.ID AND i.CategoryID = @CategoryID AND i.IdentificationInfoTypeID = @IdentificationInfoTypeID)", new { DeviceID, CategoryID, IdentificationInfoTypeID });
        /// <summary>The employees the database records on the device.</summary>
        public DS.DeviceEmployeeExtraDataTable GetDeviceEmployeesWithoutGroup(object DeviceID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT de.DeviceID, e.ID, e.ID AS EmployeeID, e.Code, e.FullName FROM [DeviceEmployee] de JOIN [Employee] e ON e.ID = de.EmployeeID WHERE de.DeviceID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Reads the DeviceEmployeeExtra view, which, unlike GetDeviceEmployeesWithoutGroup, also
        /// returns IsChanged for each row.
        /// </summary>
        public DS.DeviceEmployeeExtraDataTable GetDeviceEmployees(object DeviceID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT DeviceID, ID, EmployeeID, Code, FullName, IsChanged FROM [DeviceEmployeeExtra] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>The employees of the device's group with identification data of the category and type that the device does not hold yet.</summary>
        public DS.DeviceEmployeeExtraDataTable GetGroupEmployees(object DeviceID, object CategoryID, object IdentificationInfoTypeID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT DISTINCT e.ID, e.ID AS EmployeeID, e.Code, e.FullName FROM [Employee] e JOIN [EmployeeGroup] eg ON eg.EmployeeID = e.ID JOIN [Device] d ON d.GroupID = eg.GroupID WHERE d.ID = @DeviceID AND EXISTS (SELECT 1 FROM [IdentificationInfo] i WHERE i.EmployeeID = e.ID AND i.CategoryID = @CategoryID AND i.IdentificationInfoTypeID = @IdentificationInfoTypeID) AND NOT EXISTS (SELECT 1 FROM [DeviceEmployee] de WHERE de.DeviceID = @DeviceID AND de.EmployeeID = e.ID)", new { DeviceID, CategoryID, IdentificationInfoTypeID });
    }

    public partial class DeviceEmployeeFailLogTableAdapter : TableAdapterBase
    {
        public int DeleteAccessibleDeviceEmployeeFailLog(object DeviceID, object From, object To, object UserID, object HasNullAccess) => Execute("DELETE l FROM [DeviceEmployeeFailLog] l WHERE " + DeviceEmployeeSuccessFullLogTableAdapter.Period + " AND " + DeviceEmployeeSuccessFullLogTableAdapter.Accessible, new { DeviceID, From, To, UserID, HasNullAccess });
        /// <summary>
        /// With no access check, DeviceID, From and To all NULL remove every failed-traffic row.
        /// </summary>
        public int DeleteAdminDeviceEmployeeFailLog(object DeviceID, object From, object To) => Execute("DELETE l FROM [DeviceEmployeeFailLog] l WHERE " + DeviceEmployeeSuccessFullLogTableAdapter.Period, new { DeviceID, From, To });
        /// <summary>Writes the batch (a table-valued parameter); with Check, rows already stored are skipped.</summary>
        // The failed traffic of the period (EmployeeID when the code is an employee's), a page newest first.
        private const string FailFilter = "(@DeviceID IS NULL OR l.DeviceID = @DeviceID) AND (@StartDate IS NULL OR l.CheckDateTime >= @StartDate) AND (@EndDate IS NULL OR l.CheckDateTime <= @EndDate)";
        /// <summary>
        /// The {0} slot appends an extra condition inside the inner WHERE before numbering, so
        /// access filtering happens before paging. EmployeeID comes from a LEFT JOIN on the code
        /// and is NULL when no employee has it. Ties on CheckDateTime fall back to ID DESC so pages
        /// never overlap; Start 20 and End 40 return rows 21 to 40.
        /// </summary>
        private const string FailPage = "SELECT DeviceID, EmployeeID, CheckDateTime, IdentificationType, TrafficTypeID, FaceShot FROM (SELECT l.DeviceID, e.ID AS EmployeeID, l.CheckDateTime, l.IdentificationType, l.TrafficTypeID, l.FaceShot, ROW_NUMBER() OVER (ORDER BY l.CheckDateTime DESC, l.ID DESC) AS RowNumber FROM [DeviceEmployeeFailLog] l LEFT JOIN [Employee] e ON e.Code = l.EmployeeCode WHERE " + FailFilter + "{0}) p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber";
        /// <summary>
        /// Counts with FailFilter alone, the same rows GetAdminDeviceEmployeeFailLog pages through.
        /// </summary>
        public int? GetAdminDeviceEmployeeFailLogCount(object DeviceID, object StartDate, object EndDate) => Scalar<int>("SELECT COUNT(*) FROM [DeviceEmployeeFailLog] l WHERE " + FailFilter, new { DeviceID, StartDate, EndDate });
        /// <summary>
        /// Formatting with an empty string leaves the slot blank, so the page covers every device.
        /// </summary>
        public DS.DeviceEmployeeFailLogDataTable GetAdminDeviceEmployeeFailLog(object DeviceID, object StartDate, object EndDate, object Start, object End) => Fill<DS.DeviceEmployeeFailLogDataTable>(string.Format(FailPage, ""), new { DeviceID, StartDate, EndDate, Start, End });
        /// <summary>
        /// Counts the same rows GetAccessibleDeviceEmployeeLog pages through: FailFilter plus the
        /// shared Accessible fragment on alias l.
        /// </summary>
        public int? GetAccessibleDeviceEmployeeFailLogCount(object DeviceID, object StartDate, object EndDate, object UserID, object HasNullAccess) => Scalar<int>("SELECT COUNT(*) FROM [DeviceEmployeeFailLog] l WHERE " + FailFilter + " AND " + DeviceEmployeeSuccessFullLogTableAdapter.Accessible, new { DeviceID, StartDate, EndDate, UserID, HasNullAccess });
        /// <summary>
        /// Puts Accessible into the slot, so rows outside the operator's groups are removed before
        /// numbering and page totals stay consistent with the count.
        /// </summary>
        public DS.DeviceEmployeeFailLogDataTable GetAccessibleDeviceEmployeeLog(object DeviceID, object StartDate, object EndDate, object UserID, object HasNullAccess, object Start, object End) => Fill<DS.DeviceEmployeeFailLogDataTable>(string.Format(FailPage, " AND " + DeviceEmployeeSuccessFullLogTableAdapter.Accessible), new { DeviceID, StartDate, EndDate, UserID, HasNullAccess, Start, End });
        /// <summary>
        /// Reuses the success-log batch insert with this table's name in both places of the
        /// template, so the duplicate check compares against failed-traffic rows only.
        /// </summary>
        public int InsertDeviceEmployeeFailLog(DS.EmployeeLogTableDataTable Logs, bool Check) => Execute(string.Format(DeviceEmployeeSuccessFullLogTableAdapter.InsertLogs, "DeviceEmployeeFailLog"), new { Logs, Check });
    }

    public partial class DeviceEmployeeSuccessFullLogTableAdapter : TableAdapterBase
    {
        internal const string LogColumns = "DeviceID, EmployeeCode, CheckDateTime, ReceiveDate, IdentificationType, TrafficTypeID, TrafficTypeCustomCode, FaceShot, IsValid, IsTransferred";
        internal const string InsertLogs = "INSERT INTO [{0}] (" + LogColumns + ") SELECT b.DeviceID, b.EmployeeCode, b.CheckDateTime, ISNULL(b.ReceiveDate, GETDATE()), b.IdentificationType, b.TrafficTypeID, b.TrafficTypeCustomCode, b.FaceShot, b.IsValid, b.IsTransferred FROM @Logs b WHERE @Check = 0 OR NOT EXISTS (SELECT 1 FROM [{0}] l WHERE l.DeviceID = b.DeviceID AND l.CheckDateTime = b.CheckDateTime AND (l.EmployeeCode = b.EmployeeCode OR (l.EmployeeCode IS NULL AND b.EmployeeCode IS NULL)))";
        // The filters of a log query on alias l; each one is skipped when its value is NULL.
        // A page of the traffic list, with the traffic's own columns; the WHERE clause follows.
        private const string LogPage = "SELECT ID, DeviceID, DeviceName, DeviceType, Code, IdentificationType, Inclusive, LogDate, State, FullName, Code AS EmployeeCode, LogDate AS CheckDateTime, LogDate AS TrafficDate, TrafficTypeID, TrafficTypeCustomCode, FaceShot FROM (SELECT l.ID, l.TrafficTypeID, l.TrafficTypeCustomCode, l.FaceShot, l.DeviceID, d.Name AS DeviceName, t.PlugInKey AS DeviceType, ISNULL(l.EmployeeCode, 0) AS Code, l.IdentificationType, ISNULL(e.Inclusive, 0) AS Inclusive, l.CheckDateTime AS LogDate, CASE WHEN l.IsValid = 1 THEN 0 ELSE 1 END AS State, e.FullName, ROW_NUMBER() OVER (ORDER BY l.CheckDateTime DESC, l.ID DESC) AS RowNumber FROM [DeviceEmployeeSuccessFullLog] l LEFT JOIN [Device] d ON d.ID = l.DeviceID LEFT JOIN [DeviceType] t ON t.ID = d.DeviceTypeID LEFT JOIN [Employee] e ON e.Code = l.EmployeeCode WHERE ";
        internal const string Period = "(@DeviceID IS NULL OR l.DeviceID = @DeviceID) AND (@From IS NULL OR l.CheckDateTime >= @From) AND (@To IS NULL OR l.CheckDateTime <= @To)";
        // The log's device is in one of the operator's groups, or in none when the operator has HasNullAccess.
        internal const string Accessible = "EXISTS (SELECT 1 FROM [Device] d WHERE d.ID = l.DeviceID AND ((d.GroupID IS NULL AND @HasNullAccess = 1) OR d.GroupID IN (SELECT ga.GroupID FROM [GroupAccess] ga WHERE ga.UserID = @UserID)))";
        private const string Filter = "(@DeviceID IS NULL OR l.DeviceID = @DeviceID) AND (@EmployeeCode IS NULL OR l.EmployeeCode = @EmployeeCode) AND (@StartDate IS NULL OR l.CheckDateTime >= @StartDate) AND (@EndDate IS NULL OR l.CheckDateTime <= @EndDate) AND (@OnlyNonTransferredTraffic = 0 OR l.IsTransferred = 0)";
        /// <summary>Moves the traffic older than the date to the archive table; returns the count moved.</summary>
        public int ArchiveTrafficLogs(DateTime BeforeDate) => Execute("DELETE FROM [DeviceEmployeeSuccessFullLog] OUTPUT DELETED.ID, DELETED.DeviceID, DELETED.EmployeeCode, DELETED.CheckDateTime, DELETED.ReceiveDate, DELETED.IdentificationType, DELETED.TrafficTypeID, DELETED.TrafficTypeCustomCode, DELETED.FaceShot, DELETED.IsValid, DELETED.IsTransferred INTO [DeviceEmployeeSuccessFullLogArchive] (ID, " + LogColumns + ") WHERE CheckDateTime < @BeforeDate", new { BeforeDate });
        /// <summary>OnlyTransferred limits the removal to traffic already transferred.</summary>
        public int DeleteAccessibleDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object From, object To, object OnlyTransferred, object UserID, object HasNullAccess) => Execute("DELETE l FROM [DeviceEmployeeSuccessFullLog] l WHERE " + Period + " AND (@EmployeeCode IS NULL OR l.EmployeeCode = @EmployeeCode) AND (@OnlyTransferred = 0 OR l.IsTransferred = 1) AND " + Accessible, new { DeviceID, EmployeeCode, From, To, OnlyTransferred, UserID, HasNullAccess });
        /// <summary>
        /// Removes rows by period, code and transfer state with no access check; OnlyTransferred =
        /// 1 limits the removal to rows with IsTransferred = 1.
        /// </summary>
        public int DeleteAdminDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object From, object To, object OnlyTransferred) => Execute("DELETE l FROM [DeviceEmployeeSuccessFullLog] l WHERE " + Period + " AND (@EmployeeCode IS NULL OR l.EmployeeCode = @EmployeeCode) AND (@OnlyTransferred = 0 OR l.IsTransferred = 1)", new { DeviceID, EmployeeCode, From, To, OnlyTransferred });
        /// <summary>The page of rows Start (exclusive) to End (inclusive), newest first.</summary>
        public DS.DeviceEmployeeSuccessFullLogDataTable GetAdminDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic, object Start, object End) => Fill<DS.DeviceEmployeeSuccessFullLogDataTable>(LogPage + Filter + ") p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber", new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic, Start, End });
        /// <summary>
        /// Counts with Filter alone, the same rows GetAdminDeviceEmployeeSuccessfullLog pages
        /// through.
        /// </summary>
        public int? GetAdminDeviceEmployeeSuccessfullLogCount(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic) => Scalar<int>("SELECT COUNT(*) FROM [DeviceEmployeeSuccessFullLog] l WHERE " + Filter, new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic });
        /// <summary>Writes the batch (a table-valued parameter); with Check, rows already stored are skipped.</summary>
        public int InsertDeviceEmployeeSuccessFullLog(DS.EmployeeLogTableDataTable Logs, bool? Check) => Execute(string.Format(InsertLogs, "DeviceEmployeeSuccessFullLog"), new { Logs, Check });
        /// <summary>
        /// LogPage joins device, type and employee with LEFT JOINs, so logs of unknown devices or
        /// codes still appear with NULL names; a NULL code shows as 0 and State is 0 for valid
        /// traffic and 1 otherwise. Accessible joins the inner WHERE before numbering, so pages
        /// cover only reached devices.
        /// </summary>
        public DS.DeviceEmployeeSuccessFullLogDataTable GetAccessibleDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic, object UserID, object HasNullAccess, object Start, object End) => Fill<DS.DeviceEmployeeSuccessFullLogDataTable>(LogPage + Filter + " AND " + Accessible + ") p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber", new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic, UserID, HasNullAccess, Start, End });
        /// <summary>
        /// Counts Filter plus Accessible, matching the rows of
        /// GetAccessibleDeviceEmployeeSuccessfullLog.
        /// </summary>
        public int? GetAccessibleDeviceEmployeeSuccessfullLogCount(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic, object UserID, object HasNullAccess) => Scalar<int>("SELECT COUNT(*) FROM [DeviceEmployeeSuccessFullLog] l WHERE " + Filter + " AND " + Accessible, new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic, UserID, HasNullAccess });
        /// <summary>The traffic of the period (before EndDate) to copy to the transfer templates' databases.</summary>
        public DS.DeviceEmployeeSuccessFullLogDataTable GetTrafficsForTransfer(object StartDate, object EndDate, object OnlyNonTransferredTraffic) => Fill<DS.DeviceEmployeeSuccessFullLogDataTable>("SELECT l.ID, l.DeviceID, ISNULL(l.EmployeeCode, 0) AS EmployeeCode, l.CheckDateTime, l.IdentificationType, l.TrafficTypeID, l.TrafficTypeCustomCode, l.FaceShot FROM [DeviceEmployeeSuccessFullLog] l WHERE (@StartDate IS NULL OR l.CheckDateTime >= @StartDate) AND (@EndDate IS NULL OR l.CheckDateTime < @EndDate) AND (@OnlyNonTransferredTraffic = 0 OR l.IsTransferred = 0) ORDER BY l.CheckDateTime", new { StartDate, EndDate, OnlyNonTransferredTraffic });
        /// <summary>
        /// Marks every row with that check time and code on any device; a NULL EmployeeCode matches
        /// nothing under equality, so rows without a code never change here.
        /// </summary>
        public int UpdateIsTransfer(object IsTransferred, object CheckDateTime, object EmployeeCode) => Execute("UPDATE [DeviceEmployeeSuccessFullLog] SET IsTransferred = @IsTransferred WHERE CheckDateTime = @CheckDateTime AND EmployeeCode = @EmployeeCode", new { IsTransferred, CheckDateTime, EmployeeCode });
    }

    public partial class DeviceEmployeeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes the one device and employee pair.
        /// </summary>
        public int DeleteDeviceEmployee(object DeviceID, object EmployeeID) => Execute("DELETE FROM [DeviceEmployee] WHERE DeviceID = @DeviceID AND EmployeeID = @EmployeeID", new { DeviceID, EmployeeID });
        /// <summary>
        /// Sets IsChanged for the pair only; UpdateAllDeviceEmployeeChanged in the employee adapter
        /// sets it for every device of the employee.
        /// </summary>
        public int UpdateDeviceEmployeeIsChange(object IsChanged, object DeviceID, object EmployeeID) => Execute("UPDATE [DeviceEmployee] SET IsChanged = @IsChanged WHERE DeviceID = @DeviceID AND EmployeeID = @EmployeeID", new { IsChanged, DeviceID, EmployeeID });
        /// <summary>
        /// Forgets every employee recorded on the device.
        /// </summary>
        public int DeleteDeviceEmployees(object DeviceID) => Execute("DELETE FROM [DeviceEmployee] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>
        /// The NOT EXISTS makes a repeated call a no-op: a pair already stored keeps its IsChanged,
        /// and no second row is written.
        /// </summary>
        public int Insert(object DeviceID, object EmployeeID, object IsChanged) => Execute("INSERT INTO [DeviceEmployee] (DeviceID, EmployeeID, IsChanged) SELECT @DeviceID, @EmployeeID, @IsChanged WHERE NOT EXISTS (SELECT 1 FROM [DeviceEmployee] WHERE DeviceID = @DeviceID AND EmployeeID = @EmployeeID)", new { DeviceID, EmployeeID, IsChanged });
        /// <summary>
        /// Fills only DeviceID: the devices on which the employee is recorded.
        /// </summary>
        public DS.DeviceEmployeeDataTable GetDevicesIDs(object EmployeeID) => Fill<DS.DeviceEmployeeDataTable>("SELECT DeviceID FROM [DeviceEmployee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
    }

    public partial class DeviceExtraTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Reads every row of the DeviceExtra view; this method adds no filter of its own.
        /// </summary>
        public DS.DeviceExtraDataTable GetActiveDevices() => Fill<DS.DeviceExtraDataTable>("SELECT ID, Name, DeviceTypeID, PlugInKey, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically FROM [DeviceExtra]");
        /// <summary>
        /// Text reads the first column of the first row; a device with no TimeZone gives a NULL
        /// value.
        /// </summary>
        public string GetDeviceTimeZone(object ID) => Text("SELECT TimeZone FROM [Device] WHERE ID = @ID", new { ID });
    }

    public partial class DeviceParameterExtraTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Gathers the stored parameter values of every device of the type, keyed by the plug-in
        /// parameter's Key; a device with no stored value for a key has no row for it.
        /// </summary>
        public DS.DeviceParameterExtraDataTable GetDeviceTypeParameters(int DeviceTypeID) => Fill<DS.DeviceParameterExtraDataTable>("SELECT dp.DeviceID, pp.[Key], dp.Value FROM [DeviceParameter] dp JOIN [PlugInParameter] pp ON pp.ID = dp.ParameterID JOIN [Device] d ON d.ID = dp.DeviceID WHERE d.DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// The same Key and Value shape as above but for one device, read through the
        /// DeviceParameterExtra view.
        /// </summary>
        public DS.DeviceParameterExtraDataTable GetDeviceParameters(object DeviceID) => Fill<DS.DeviceParameterExtraDataTable>("SELECT DeviceID, [Key], Value FROM [DeviceParameterExtra] WHERE DeviceID = @DeviceID", new { DeviceID });
    }

    public partial class DeviceParameterTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes the parameter's value from every device, used when a plug-in parameter itself
        /// goes away.
        /// </summary>
        public int DeleteByParameterID(object ParameterID) => Execute("DELETE FROM [DeviceParameter] WHERE ParameterID = @ParameterID", new { ParameterID });
        /// <summary>
        /// Removes all stored parameter values of the device.
        /// </summary>
        public int DeleteDeviceParameters(object DeviceID) => Execute("DELETE FROM [DeviceParameter] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Returns raw ParameterID and Value pairs, without the Key names the extra adapter joins
        /// in.
        /// </summary>
        public DS.DeviceParameterDataTable GetDeviceParameters(object DeviceID) => Fill<DS.DeviceParameterDataTable>("SELECT ParameterID, Value FROM [DeviceParameter] WHERE DeviceID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Adds one value with no duplicate check.
        /// </summary>
        public int Insert(object DeviceID, object ParameterID, object Value) => Execute("INSERT INTO [DeviceParameter] (DeviceID, ParameterID, Value) VALUES (@DeviceID, @ParameterID, @Value)", new { DeviceID, ParameterID, Value });
    }

    public partial class DeviceTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The outer SELECT lists these columns so the RowNumber helper column of the inner query
        /// never reaches the DataTable.
        /// </summary>
        private const string Columns = "ID, Serial, Name, DeviceTypeID, GroupID, Status, DownloadTraffics, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically, TimeZone, LastTimeConnected, LastTimeDisconnect";
        // A negative group in the console's filter means the group with its sub-groups: the tree from @GroupID.
        private const string Tree = "WITH Tree AS (SELECT ID FROM [Group] WHERE ID = @GroupID UNION ALL SELECT g.ID FROM [Group] g JOIN Tree t ON g.ParentID = t.ID) ";
        // The filters of the device search on alias d; each one is skipped when its value is NULL, Name matches a part.
        private const string Filter = "(@DeviceID IS NULL OR d.ID = @DeviceID) AND (@Name IS NULL OR d.Name LIKE N'%' + @Name + N'%') AND (@TypeID IS NULL OR d.DeviceTypeID = @TypeID)";
        /// <summary>
        /// Exact group only; NULL skips the test, and then devices in no group are included too.
        /// </summary>
        private const string InGroup = " AND (@GroupID IS NULL OR d.GroupID = @GroupID)";
        /// <summary>
        /// Needs the Tree CTE in front of the statement; a device with a NULL GroupID never
        /// satisfies IN, so it never appears in a sub-group search.
        /// </summary>
        private const string InTree = " AND d.GroupID IN (SELECT ID FROM Tree)";
        // The operator reaches the device's group, or a device in no group with HasNullAccess.
        private const string Reached = " AND (d.GroupID IN (SELECT ga.GroupID FROM [GroupAccess] ga WHERE ga.UserID = @UserID) OR (d.GroupID IS NULL AND @HasNullAccess = 1))";
        /// <summary>
        /// Unlike Reached there is no HasNullAccess branch, so devices in no group are never
        /// returned by the sub-group searches with access.
        /// </summary>
        private const string ReachedGroup = " AND d.GroupID IN (SELECT ga.GroupID FROM [GroupAccess] ga WHERE ga.UserID = @UserID)";
        /// <summary>
        /// The fragment becomes the inner WHERE; rows are numbered by Name then ID, so equal names
        /// keep a stable order across pages. Start 0 and End 25 return rows 1 to 25. Any Tree CTE
        /// must be placed before this text, because WITH has to open the statement.
        /// </summary>
        private static string Page(string from) => "SELECT " + Columns + " FROM (SELECT d.*, ROW_NUMBER() OVER (ORDER BY d.Name, d.ID) AS RowNumber FROM [Device] d WHERE " + from + ") p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber";
        // The original values match the row (NULL matching NULL).
        private const string SameOriginal = "ID = @Original_ID AND DeviceTypeID = @Original_TypeID AND Name = @Original_Name AND Status = @Original_Status AND (GroupID = @Original_GroupID OR (GroupID IS NULL AND @Original_GroupID IS NULL))";

        /// <summary>Adds the device unless its serial is already there: (new ID, 0), or (0, 1) for a duplicate.</summary>
        public Tuple<int, int> AddDevice(object DeviceSerial, object DeviceTypeID, object Name, object GroupID, object RealTimeTraffic, object DeviceCustomID)
        {
            // The serial check and the insert run in one batch: a known serial returns -1 with
            // nothing written, otherwise the device is stored with Status 1 and DownloadTraffics 0
            // and its new identity is returned.
            int? id = Scalar<int>("IF EXISTS (SELECT 1 FROM [Device] WHERE Serial = @DeviceSerial) SELECT -1 ELSE BEGIN INSERT INTO [Device] (Serial, DeviceTypeID, Name, GroupID, RealTimeTraffic, DeviceCustomID, Status, DownloadTraffics) VALUES (@DeviceSerial, @DeviceTypeID, @Name, @GroupID, @RealTimeTraffic, @DeviceCustomID, 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int) END", new { DeviceSerial, DeviceTypeID, Name, GroupID, RealTimeTraffic, DeviceCustomID });
            // Maps the -1 sentinel to (0, 1); any other value is the new ID, returned as (ID, 0).
            return id == -1 ? Tuple.Create(0, 1) : Tuple.Create(id.Value, 0);
        }
        /// <summary>
        /// The inner join finds nothing for a device in no group, so such a device counts as 0 here
        /// and is checked through CheckUserAccessToDeviceByNullGroup.
        /// </summary>
        public int? CheckUserAccessToDevice(object UserID, object DeviceID) => Scalar<int>("SELECT COUNT(*) FROM [Device] d JOIN [GroupAccess] ga ON ga.GroupID = d.GroupID WHERE d.ID = @DeviceID AND ga.UserID = @UserID", new { UserID, DeviceID });
        /// <summary>
        /// Returns 1 when the device exists and has no group, 0 when it has a group or does not
        /// exist.
        /// </summary>
        public int? CheckUserAccessToDeviceByNullGroup(object DeviceID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE ID = @DeviceID AND GroupID IS NULL", new { DeviceID });
        /// <summary>
        /// Deletes only when ID, type, name, status and group still match the values read, a NULL
        /// group matching a NULL original; after a concurrent change nothing is deleted.
        /// </summary>
        public int DeleteDevice(object Original_ID, object Original_TypeID, object Original_Name, object Original_Status, object Original_GroupID) => Execute("DELETE FROM [Device] WHERE " + SameOriginal, new { Original_ID, Original_TypeID, Original_Name, Original_Status, Original_GroupID });
        /// <summary>
        /// A NULL GroupID never matches under equality, so devices in no group cannot be counted
        /// here.
        /// </summary>
        public int? GetCountByGroupID(object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE GroupID = @GroupID", new { GroupID });
        /// <summary>
        /// Pages through the devices of exactly one group; the count partner is GetCountByGroupID.
        /// </summary>
        public DS.DeviceDataTable GetDataByGroupIDAndOrderByName(object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>(Page("d.GroupID = @GroupID"), new { GroupID, Start, End });
        /// <summary>The devices of the group and its sub-groups, a page (UserID rides along unused: the caller has checked the access).</summary>
        public DS.DeviceDataTable GetDeviceByUnionTypeOrderByName(object GroupID, object UserID, object Start, object End) => Fill<DS.DeviceDataTable>(Tree + Page("1 = 1" + InTree), new { GroupID, UserID, Start, End });
        /// <summary>
        /// Every device, whatever its status or group.
        /// </summary>
        public int? GetDeviceCount() => Scalar<int>("SELECT COUNT(*) FROM [Device]");
        /// <summary>
        /// Returns the device's GroupID, which is NULL both for a device in no group and for an
        /// unknown device.
        /// </summary>
        public int? GetDeviceGroup(object DeviceID) => Scalar<int>("SELECT GroupID FROM [Device] WHERE ID = @DeviceID", new { DeviceID });
        /// <summary>
        /// Reads Status as a bit.
        /// </summary>
        public bool? GetDeviceStatus(object DeviceID) => Scalar<bool>("SELECT Status FROM [Device] WHERE ID = @DeviceID", new { DeviceID });
        /// <summary>Other devices of the name (ID is the device itself, or NULL for a new one).</summary>
        public int? GetDuplicateDevice(object Name, object ID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE Name = @Name AND (@ID IS NULL OR ID <> @ID)", new { Name, ID });
        /// <summary>
        /// The same fragments as GetFilteredDeviceByAccessSubGroupPages; the argument order
        /// differs, but the values are bound by property name, so the order does not matter.
        /// </summary>
        public int? GetFilterdDevicesByAccessSubgroupCount(object TypeID, object DeviceID, object Name, object GroupID, object UserID) => Scalar<int>(Tree + "SELECT COUNT(*) FROM [Device] d WHERE " + Filter + InTree + ReachedGroup, new { TypeID, DeviceID, Name, GroupID, UserID });
        /// <summary>
        /// Counts the rows GetFilteredDevicesSubGroupPaging pages through.
        /// </summary>
        public int? GetFilterdDevicesSubgroupCount(object DeviceID, object Name, object TypeID, object GroupID) => Scalar<int>(Tree + "SELECT COUNT(*) FROM [Device] d WHERE " + Filter + InTree, new { DeviceID, Name, TypeID, GroupID });
        /// <summary>
        /// Filter, the exact group and Reached, so devices in no group appear when HasNullAccess is
        /// 1; the count partner is GetFilteredDevicesByAccessCount.
        /// </summary>
        public DS.DeviceDataTable GetFilteredDeviceByAccessPages(object DeviceID, object Name, object GroupID, object TypeID, object UserID, object HasNullAccess, object Start, object End) => Fill<DS.DeviceDataTable>(Page(Filter + InGroup + Reached), new { DeviceID, Name, GroupID, TypeID, UserID, HasNullAccess, Start, End });
        public DS.DeviceDataTable GetFilteredDeviceByAccessSubGroupPages(object DeviceID, object Name, object GroupID, object TypeID, object UserID, object Start, object End) => Fill<DS.DeviceDataTable>(Tree + Page(Filter + InTree + ReachedGroup), new { DeviceID, Name, GroupID, TypeID, UserID, Start, End });
        /// <summary>
        /// Returns all matching devices ordered by name, with no paging and no access check.
        /// </summary>
        public DS.DeviceDataTable GetFilteredDevices(object DeviceID, object Name, object TypeID, object GroupID) => Fill<DS.DeviceDataTable>("SELECT " + Columns + " FROM [Device] d WHERE " + Filter + InGroup + " ORDER BY d.Name", new { DeviceID, Name, TypeID, GroupID });
        /// <summary>
        /// Counts with the same fragments as GetFilteredDeviceByAccessPages.
        /// </summary>
        public int? GetFilteredDevicesByAccessCount(object DeviceID, object Name, object GroupID, object TypeID, object HasNullAccess, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Device] d WHERE " + Filter + InGroup + Reached, new { DeviceID, Name, GroupID, TypeID, HasNullAccess, UserID });
        /// <summary>
        /// Counts with the same fragments as GetFilteredDevicesPaging and GetFilteredDevices.
        /// </summary>
        public int? GetFilteredDevicesCount(object DeviceID, object Name, object TypeID, object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [Device] d WHERE " + Filter + InGroup, new { DeviceID, Name, TypeID, GroupID });
        /// <summary>
        /// The unpaged GetFilteredDevices with a page cut applied; NULL filters include every
        /// device.
        /// </summary>
        public DS.DeviceDataTable GetFilteredDevicesPaging(object DeviceID, object Name, object TypeID, object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>(Page(Filter + InGroup), new { DeviceID, Name, TypeID, GroupID, Start, End });
        /// <summary>
        /// Every matching device in the group's subtree; the group itself is included, since the
        /// CTE starts with it.
        /// </summary>
        public DS.DeviceDataTable GetFilteredDevicesSubGroupPaging(object DeviceID, object Name, object TypeID, object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>(Tree + Page(Filter + InTree), new { DeviceID, Name, TypeID, GroupID, Start, End });
        /// <summary>The devices of the group and its sub-groups (UserID rides along unused: the caller has checked the access).</summary>
        public int? GetGroupCountForUnion(object GroupID, object UserID) => Scalar<int>(Tree + "SELECT COUNT(*) FROM [Device] d WHERE 1 = 1" + InTree, new { GroupID, UserID });
        /// <summary>
        /// Every device with the shared column list, unordered.
        /// </summary>
        public DS.DeviceDataTable GetDevices() => Fill<DS.DeviceDataTable>("SELECT " + Columns + " FROM [Device]");
        /// <summary>
        /// Devices of exactly one group; a NULL group returns nothing.
        /// </summary>
        public DS.DeviceDataTable GetGroupDevices(object GroupID) => Fill<DS.DeviceDataTable>("SELECT " + Columns + " FROM [Device] WHERE GroupID = @GroupID", new { GroupID });
        /// <summary>Adds the device and returns its ID.</summary>
        public int? InsertDevice(object TypeID, object Name, object Status, object GroupID, object DownloadTraffics, object TimeZone, object DeviceCustomID, object RealTimeTraffic, object UpdatedDeviceTimePeriodically) => Scalar<int>("INSERT INTO [Device] (DeviceTypeID, Name, Status, GroupID, DownloadTraffics, TimeZone, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically) VALUES (@TypeID, @Name, @Status, @GroupID, @DownloadTraffics, @TimeZone, @DeviceCustomID, @RealTimeTraffic, @UpdatedDeviceTimePeriodically); SELECT CAST(SCOPE_IDENTITY() AS int)", new { TypeID, Name, Status, GroupID, DownloadTraffics, TimeZone, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically });
        /// <summary>
        /// Moves the device to the group with no concurrency check; a NULL GroupID leaves it in no
        /// group.
        /// </summary>
        public int SetDeviceGroup(object GroupID, object ID) => Execute("UPDATE [Device] SET GroupID = @GroupID WHERE ID = @ID", new { GroupID, ID });
        /// <summary>
        /// Writes Status by ID with no concurrency check.
        /// </summary>
        public int SetDeviceStatus(object Status, object DeviceID) => Execute("UPDATE [Device] SET Status = @Status WHERE ID = @DeviceID", new { Status, DeviceID });
        /// <summary>Gives the parameter's value to every device of the group of the parameter's type (UserID rides along unused).</summary>
        public int SynchronizeDevicesInSameGroup(object ParameterID, object Value, object GroupID, object UserID) => Execute("UPDATE dp SET Value = @Value FROM [DeviceParameter] dp JOIN [Device] d ON d.ID = dp.DeviceID WHERE dp.ParameterID = @ParameterID AND d.GroupID = @GroupID; INSERT INTO [DeviceParameter] (DeviceID, ParameterID, Value) SELECT d.ID, pp.ID, @Value FROM [Device] d JOIN [PlugInParameter] pp ON pp.DeviceTypeID = d.DeviceTypeID WHERE pp.ID = @ParameterID AND d.GroupID = @GroupID AND NOT EXISTS (SELECT 1 FROM [DeviceParameter] dp WHERE dp.DeviceID = d.ID AND dp.ParameterID = pp.ID)", new { ParameterID, Value, GroupID, UserID });
        /// <summary>
        /// Writes the new values only if every listed original value still matches, DeviceCustomID
        /// and GroupID matching NULL to NULL; TimeZone is written but not compared, so a concurrent
        /// change of it alone does not stop the update.
        /// </summary>
        public int UpdateDevice(object TypeID, object Name, object Status, object GroupID, object DownloadTraffics, object TimeZone, object DeviceCustomID, object RealTimeTraffic, object UpdatedDeviceTimePeriodically, object Original_ID, object Original_TypeID, object Original_Name, object Original_Status, object Original_DownloadTraffics, object Original_GroupID, object Original_DeviceCustomID, object Original_RealTimeTraffic, object Original_UpdatedDeviceTimePeriodically) => Execute("UPDATE [Device] SET DeviceTypeID = @TypeID, Name = @Name, Status = @Status, GroupID = @GroupID, DownloadTraffics = @DownloadTraffics, TimeZone = @TimeZone, DeviceCustomID = @DeviceCustomID, RealTimeTraffic = @RealTimeTraffic, UpdatedDeviceTimePeriodically = @UpdatedDeviceTimePeriodically WHERE " + SameOriginal + " AND DownloadTraffics = @Original_DownloadTraffics AND (DeviceCustomID = @Original_DeviceCustomID OR (DeviceCustomID IS NULL AND @Original_DeviceCustomID IS NULL)) AND RealTimeTraffic = @Original_RealTimeTraffic AND UpdatedDeviceTimePeriodically = @Original_UpdatedDeviceTimePeriodically", new { TypeID, Name, Status, GroupID, DownloadTraffics, TimeZone, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically, Original_ID, Original_TypeID, Original_Name, Original_Status, Original_DownloadTraffics, Original_GroupID, Original_DeviceCustomID, Original_RealTimeTraffic, Original_UpdatedDeviceTimePeriodically });
        /// <summary>
        /// The inner join with GroupAccess returns devices only when the operator holds the group;
        /// rows are paged by name then ID and shaped like GeneralUserAccess rows.
        /// </summary>
        public DS.GeneralUserAccessDataTable UsingDeviceByGroupAccessAndPages(object GroupID, object UserID, object Start, object End) => Fill<DS.GeneralUserAccessDataTable>("SELECT DeviceID, DeviceName, DeviceDeviceCustomID FROM (SELECT d.ID AS DeviceID, d.Name AS DeviceName, d.DeviceCustomID AS DeviceDeviceCustomID, ROW_NUMBER() OVER (ORDER BY d.Name, d.ID) AS RowNumber FROM [Device] d JOIN [GroupAccess] a ON a.GroupID = d.GroupID WHERE d.GroupID = @GroupID AND a.UserID = @UserID) p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber", new { GroupID, UserID, Start, End });
    }

    public partial class DeviceTypeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes types that no device refers to, together with nothing else; their plug-in
        /// parameters are cleared through ClearUselessPlugInParameters.
        /// </summary>
        public int ClearUselessDevieTypes() => Execute("DELETE FROM [DeviceType] WHERE ID NOT IN (SELECT DeviceTypeID FROM [Device])");
        /// <summary>
        /// Looks a type up by its plug-in key; an unknown key returns an empty table.
        /// </summary>
        public DS.DeviceTypeDataTable GetDeviceTypeByPlugInKey(object PlugInKey) => Fill<DS.DeviceTypeDataTable>("SELECT ID, Description, PlugInKey FROM [DeviceType] WHERE PlugInKey = @PlugInKey", new { PlugInKey });
        /// <summary>
        /// Reads the key of one type; an unknown ID gives no value.
        /// </summary>
        public string GetDeviceTypePlugInKey(object ID) => Text("SELECT PlugInKey FROM [DeviceType] WHERE ID = @ID", new { ID });
        /// <summary>
        /// A NULL ID returns every type.
        /// </summary>
        public DS.DeviceTypeDataTable GetFilteredDeviceTypes(object ID) => Fill<DS.DeviceTypeDataTable>("SELECT ID, Description, PlugInKey FROM [DeviceType] WHERE @ID IS NULL OR ID = @ID", new { ID });
        /// <summary>
        /// Returns the new type's identity from this INSERT.
        /// </summary>
        public int? InsertDeviceType(object Description, object PlugInKey) => Scalar<int>("INSERT INTO [DeviceType] (Description, PlugInKey) VALUES (@Description, @PlugInKey); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Description, PlugInKey });
        /// <summary>
        /// Writes both columns by ID with no concurrency check.
        /// </summary>
        public int UpdateDeviceType(object Description, object PlugInKey, object ID) => Execute("UPDATE [DeviceType] SET Description = @Description, PlugInKey = @PlugInKey WHERE ID = @ID", new { Description, PlugInKey, ID });
    }

    public partial class EmployeeCodeChangeDeviceTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The VALUES order differs from the argument order, but binding is by parameter name, so
        /// each value reaches its own column.
        /// </summary>
        public int InsertECCD(object EmployeeCodeChangeID, object ResultDate, object State, object Message, object DeviceID) => Execute("INSERT INTO [EmployeeCodeChangeDevice] (EmployeeCodeChangeID, DeviceID, State, ResultDate, Message) VALUES (@EmployeeCodeChangeID, @DeviceID, @State, @ResultDate, @Message)", new { EmployeeCodeChangeID, ResultDate, State, Message, DeviceID });
    }

    public partial class EmployeeCodeChangeTableAdapter : TableAdapterBase
    {
        /// <summary>Records a code change and returns its ID.</summary>
        public int? InsertECC(object EmployeeID, object EmployeeCode, object ChangeDate, object State) => Scalar<int>("INSERT INTO [EmployeeCodeChange] (EmployeeID, EmployeeCode, ChangeDate, State) VALUES (@EmployeeID, @EmployeeCode, @ChangeDate, @State); SELECT CAST(SCOPE_IDENTITY() AS int)", new { EmployeeID, EmployeeCode, ChangeDate, State });
    }

    public partial class EmployeeExtraInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The extra-info columns read by both lookups.
        /// </summary>
        private const string Columns = "EmployeeID, UserName, Password, PersonnelCode, Gender, Email, ThumbImage, IsLocked, FailCount, LastFailDate, LastLockoutDate";
        // Each Original_ value matches its column or both are NULL (binary values through CONVERT, as a NULL parameter is sent as nvarchar).
        private const string SameOriginal = "EmployeeID = @Original_EmployeeID AND (UserName = @Original_UserName OR (UserName IS NULL AND @Original_UserName IS NULL)) AND (Password = CONVERT(varbinary(256), @Original_Password) OR (Password IS NULL AND @Original_Password IS NULL)) AND IsLocked = @Original_IsLocked AND (PersonnelCode = @Original_PersonnelCode OR (PersonnelCode IS NULL AND @Original_PersonnelCode IS NULL)) AND (Gender = @Original_Gender OR (Gender IS NULL AND @Original_Gender IS NULL)) AND (Email = @Original_Email OR (Email IS NULL AND @Original_Email IS NULL)) AND (ThumbImage = CONVERT(varbinary(max), @Original_ThumbImage) OR (ThumbImage IS NULL AND @Original_ThumbImage IS NULL))";
        /// <summary>
        /// Converts the incoming password to varbinary(256), so it is compared as bytes with the
        /// stored value; 0 means no user name and password pair matches.
        /// </summary>
        public int? CheckPassword(object UserName, object Password) => Scalar<int>("SELECT COUNT(*) FROM [EmployeeExtraInfo] WHERE UserName = @UserName AND Password = CONVERT(varbinary(256), @Password)", new { UserName, Password });
        /// <summary>
        /// Deletes only while every compared original matches; FailCount and the date columns are
        /// not compared, so changes to them alone do not block it.
        /// </summary>
        public int DeleteEmployeeExtraInfo(object Original_EmployeeID, object Original_UserName, object Original_Password, object Original_IsLocked, object Original_PersonnelCode, object Original_Gender, object Original_Email, object Original_ThumbImage) => Execute("DELETE FROM [EmployeeExtraInfo] WHERE " + SameOriginal, new { Original_EmployeeID, Original_UserName, Original_Password, Original_IsLocked, Original_PersonnelCode, Original_Gender, Original_Email, Original_ThumbImage });
        /// <summary>
        /// Returns the one extra-info row of the employee, or an empty table.
        /// </summary>
        public DS.EmployeeExtraInfoDataTable GetEmployeeExtraInfo(object EmployeeID) => Fill<DS.EmployeeExtraInfoDataTable>("SELECT " + Columns + " FROM [EmployeeExtraInfo] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Looks the row up by login name; a NULL UserName matches nothing.
        /// </summary>
        public DS.EmployeeExtraInfoDataTable GetEmployeeExtraInfoByUserName(object UserName) => Fill<DS.EmployeeExtraInfoDataTable>("SELECT " + Columns + " FROM [EmployeeExtraInfo] WHERE UserName = @UserName", new { UserName });
        /// <summary>The row is keyed by the employee: the handler's call passes no EmployeeID yet, so the insert then fails on the NOT NULL key.</summary>
        public int InsertEmployeeExtraInfo(object UserName, object Password, object PersonnelCode, object Gender, object Email, object ThumbImage, object EmployeeID) => Execute("INSERT INTO [EmployeeExtraInfo] (EmployeeID, UserName, Password, PersonnelCode, Gender, Email, ThumbImage) VALUES (@EmployeeID, @UserName, CONVERT(varbinary(256), @Password), @PersonnelCode, @Gender, @Email, CONVERT(varbinary(max), @ThumbImage))", new { EmployeeID, UserName, Password, PersonnelCode, Gender, Email, ThumbImage });
        /// <summary>
        /// Locks the account and stamps the lockout date; FailCount is left as it is.
        /// </summary>
        public int SetEmployeeDataToLock(object LastLockoutDate, object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET IsLocked = 1, LastLockoutDate = @LastLockoutDate WHERE EmployeeID = @EmployeeID", new { LastLockoutDate, EmployeeID });
        /// <summary>
        /// Writes the seven editable columns guarded by SameOriginal; the lock and failure columns
        /// other than IsLocked are neither written nor compared.
        /// </summary>
        public int UpdateEmployeeExtraInfo(object UserName, object Password, object IsLocked, object PersonnelCode, object Gender, object Email, object ThumbImage, object Original_EmployeeID, object Original_ThumbImage, object Original_Email, object Original_Gender, object Original_PersonnelCode, object Original_IsLocked, object Original_Password, object Original_UserName) => Execute("UPDATE [EmployeeExtraInfo] SET UserName = @UserName, Password = CONVERT(varbinary(256), @Password), IsLocked = @IsLocked, PersonnelCode = @PersonnelCode, Gender = @Gender, Email = @Email, ThumbImage = CONVERT(varbinary(max), @ThumbImage) WHERE " + SameOriginal, new { UserName, Password, IsLocked, PersonnelCode, Gender, Email, ThumbImage, Original_EmployeeID, Original_ThumbImage, Original_Email, Original_Gender, Original_PersonnelCode, Original_IsLocked, Original_Password, Original_UserName });
        /// <summary>
        /// Stores the failure count and time the caller has computed; nothing is incremented here.
        /// </summary>
        public int UpdateEmployeeFailData(object LastFailDate, object FailCount, object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET LastFailDate = @LastFailDate, FailCount = @FailCount WHERE EmployeeID = @EmployeeID", new { LastFailDate, FailCount, EmployeeID });
        /// <summary>
        /// Unlocks the account and clears the failure state, but keeps LastLockoutDate.
        /// </summary>
        public int UpdateEmployeeLockData(object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET IsLocked = 0, FailCount = 0, LastFailDate = NULL WHERE EmployeeID = @EmployeeID", new { EmployeeID });
    }

    public partial class EmployeeGroupTableAdapter : TableAdapterBase
    {
        /// <summary>Removes the employee from the groups the operator reaches.</summary>
        public int DeleteEmployeeGroups(object EmployeeID, object UserID) => Execute("DELETE FROM [EmployeeGroup] WHERE EmployeeID = @EmployeeID AND GroupID IN (SELECT GroupID FROM [GroupAccess] WHERE UserID = @UserID)", new { EmployeeID, UserID });
        /// <summary>
        /// Removes every group membership of the employee, whoever grants access to the groups.
        /// </summary>
        public int DeleteEmployeeGroupsAdmin(object EmployeeID) => Execute("DELETE FROM [EmployeeGroup] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Fills only GroupID: the groups the employee belongs to.
        /// </summary>
        public DS.EmployeeGroupDataTable GetEmployeeGroups(object EmployeeID) => Fill<DS.EmployeeGroupDataTable>("SELECT GroupID FROM [EmployeeGroup] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Adds one membership with no duplicate check.
        /// </summary>
        public int InsertGroupEmployee(object EmployeeID, object GroupID) => Execute("INSERT INTO [EmployeeGroup] (EmployeeID, GroupID) VALUES (@EmployeeID, @GroupID)", new { EmployeeID, GroupID });
    }

    public partial class EmployeeSetTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Matches rows by UserID with equality, so rows with a NULL UserID, as
        /// InsertEmployeeDevice writes them, are never removed here.
        /// </summary>
        public int DeleteEmployeeDeviceGroups(object EmployeeID, object UserID) => Execute("DELETE FROM [EmployeeSet] WHERE EmployeeID = @EmployeeID AND UserID = @UserID", new { EmployeeID, UserID });
        /// <summary>
        /// Removes every set row of the employee, with or without an operator.
        /// </summary>
        public int DeleteEmployeeDevices(object EmployeeID) => Execute("DELETE FROM [EmployeeSet] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>One row a device of the list (the administrator's set, no operator).</summary>
        public int InsertEmployeeDevice(System.Collections.Generic.IEnumerable<ClientSocket.DeviceEmployeeGroup> EmployeeGroups, object EmployeeID)
        {
            int count = 0;
            // Runs one INSERT for each entry, summing what each call returns; an empty list writes
            // nothing and yields 0, and an insert that fails midway leaves the earlier rows
            // written.
            foreach (var group in EmployeeGroups)
                count += Execute("INSERT INTO [EmployeeSet] (EmployeeID, DeviceID, UserID) VALUES (@EmployeeID, @DeviceID, NULL)", new { EmployeeID, group.DeviceID });
            return count;
        }
        /// <summary>
        /// Records one device of the employee under the operator who set it.
        /// </summary>
        public int InsertEmployeeDeviceGroup(object EmployeeID, object DeviceID, object UserID) => Execute("INSERT INTO [EmployeeSet] (EmployeeID, DeviceID, UserID) VALUES (@EmployeeID, @DeviceID, @UserID)", new { EmployeeID, DeviceID, UserID });
    }

    public partial class EmployeeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The employee columns read by the lookups and pages.
        /// </summary>
        private const string Columns = "ID, Code, Name, FullName, ParentID, GroupID, AccessGroupID, CardID, Password, IsAdmin, IsActive, Inclusive, IdentificationType, PersonalMessage, Picture, ExtraInfo, Timestamp";
        // The operator reaches an employee through one of the employee's groups; with HasNullAccess also an employee in no group.
        private const string Reached = "EXISTS (SELECT 1 FROM [EmployeeGroup] eg JOIN [GroupAccess] ga ON ga.GroupID = eg.GroupID WHERE eg.EmployeeID = {0} AND ga.UserID = @UserID)";
        /// <summary>
        /// The {0} slot takes the expression of the employee's ID, as in Reached.
        /// </summary>
        private const string NoGroup = "NOT EXISTS (SELECT 1 FROM [EmployeeGroup] eg WHERE eg.EmployeeID = {0})";
        // FullName is kept as the parts of the name joined by spaces.
        private const string FullName = "LTRIM(RTRIM(ISNULL(@FristName + N' ', N'') + ISNULL(@MidName + N' ', N'') + ISNULL(@LastName, N'')))";
        /// <summary>
        /// EXISTS yields 1 or 0 directly, so the result is never above 1 even with several shared
        /// groups.
        /// </summary>
        public int? CheckUserHasAccessEmployee(object EmployeeID, object UserID) => Scalar<int>("SELECT CASE WHEN " + string.Format(Reached, "@EmployeeID") + " THEN 1 ELSE 0 END", new { EmployeeID, UserID });
        /// <summary>
        /// Returns 1 when the employee exists and belongs to no group, otherwise 0.
        /// </summary>
        public int? CheckUserHasAccessEmployeeByNullGroup(object EmployeeID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] e WHERE e.ID = @EmployeeID AND " + string.Format(NoGroup, "e.ID"), new { EmployeeID });
        /// <summary>The parent (summary) employee is reached when one of its sub-employees is.</summary>
        public int? CheckUserHasAccessEmployeeParent(object EmployeeID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] e WHERE e.ParentID = @EmployeeID AND " + string.Format(Reached, "e.ID"), new { EmployeeID, UserID });
        /// <summary>
        /// Counts the sub-employees of the parent that are in no group; a non-zero count lets a
        /// HasNullAccess operator reach the parent.
        /// </summary>
        public int? CheckUserHasAccessEmployeeParentByNullGroup(object EmployeeID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] e WHERE e.ParentID = @EmployeeID AND " + string.Format(NoGroup, "e.ID"), new { EmployeeID });
        /// <summary>
        /// The employee with this ID, or an empty table.
        /// </summary>
        public DS.EmployeeDataTable GetEmployee(object EmployeeID) => Fill<DS.EmployeeDataTable>("SELECT " + Columns + " FROM [Employee] WHERE ID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Every employee with the code; the code's uniqueness rests on GetDuplicateEmployee and
        /// the schema.
        /// </summary>
        public DS.EmployeeDataTable GetEmployeeByCode(object EmployeeCode) => Fill<DS.EmployeeDataTable>("SELECT " + Columns + " FROM [Employee] WHERE Code = @EmployeeCode", new { EmployeeCode });
        /// <summary>
        /// The same query as GetEmployee.
        /// </summary>
        public DS.EmployeeDataTable GetEmployeeByIdEmployee(object EmployeeID) => Fill<DS.EmployeeDataTable>("SELECT " + Columns + " FROM [Employee] WHERE ID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Reads the ID of the employee with the code, or no value when the code is unknown.
        /// </summary>
        public int? GetEmployeeIDByCode(object EmployeeCode) => Scalar<int>("SELECT ID FROM [Employee] WHERE Code = @EmployeeCode", new { EmployeeCode });
        /// <summary>
        /// Ordered by RowOrder then Order; Order is bracketed because it is a reserved word in
        /// T-SQL.
        /// </summary>
        public DS.EmployeeSettingDataTable GetEmployeeSettingByIdEmployee(object EmployeeID) => Fill<DS.EmployeeSettingDataTable>("SELECT UniqueDeviceType, RowOrder, [Order] FROM [EmployeeSetting] WHERE EmployeeID = @EmployeeID ORDER BY RowOrder, [Order]", new { EmployeeID });
        /// <summary>
        /// Reads IsActive as a bit.
        /// </summary>
        public bool? GetEmployeeStatus(object EmployeeID) => Scalar<bool>("SELECT IsActive FROM [Employee] WHERE ID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Every employee, unordered.
        /// </summary>
        public DS.EmployeeDataTable GetEmployees() => Fill<DS.EmployeeDataTable>("SELECT " + Columns + " FROM [Employee]");
        /// <summary>Adds the employee and returns its ID.</summary>
        public int? InsertEmployee(object IsUserTemporal, object UserPrivilege, object Code, object FristName, object MidName, object LastName, object CardNumber, object AccessLevel, object IsActive, object ActiveDate, object ExpireDate, object MaxUseCount) => Scalar<int>("INSERT INTO [Employee] (IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, FullName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount) VALUES (@IsUserTemporal, @UserPrivilege, @Code, @FristName, @MidName, @LastName, " + FullName + ", @CardNumber, @AccessLevel, @IsActive, @ActiveDate, @ExpireDate, @MaxUseCount); SELECT CAST(SCOPE_IDENTITY() AS int)", new { IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount });
        /// <summary>Adds the employee in the contract's form and returns its ID.</summary>
        public int? InsertEmployee(object Code, object FullName, object Picture, object IsActive, object IdentificationType, object PersonalMessage, object Inclusive, object ExtraInfo) => Scalar<int>("INSERT INTO [Employee] (Code, FullName, Picture, IsActive, IdentificationType, PersonalMessage, Inclusive, ExtraInfo) VALUES (@Code, @FullName, CONVERT(varbinary(max), @Picture), @IsActive, @IdentificationType, @PersonalMessage, @Inclusive, @ExtraInfo); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Code, FullName, Picture, IsActive, IdentificationType, PersonalMessage, Inclusive, ExtraInfo });
        /// <summary>Writes the employee in the contract's form when the row still has the caller's Timestamp.</summary>
        public int UpdateEmployee(object Code, object FullName, object Picture, object IsActive, object IdentificationType, object PersonalMessage, object Inclusive, object ExtraInfo, object EmployeeID, object Timestamp) => Execute("UPDATE [Employee] SET Code = @Code, FullName = @FullName, Picture = CONVERT(varbinary(max), @Picture), IsActive = @IsActive, IdentificationType = @IdentificationType, PersonalMessage = @PersonalMessage, Inclusive = @Inclusive, ExtraInfo = @ExtraInfo WHERE ID = @EmployeeID AND Timestamp = CONVERT(binary(8), @Timestamp)", new { Code, FullName, Picture, IsActive, IdentificationType, PersonalMessage, Inclusive, ExtraInfo, EmployeeID, Timestamp });
        /// <summary>
        /// Converting the Timestamp to binary(8), the size of a rowversion, lets it compare with
        /// the stored value; a stale Timestamp matches no row, so nothing is deleted.
        /// </summary>
        public int DeleteEmployee(object EmployeeID, object Timestamp) => Execute("DELETE FROM [Employee] WHERE ID = @EmployeeID AND Timestamp = CONVERT(binary(8), @Timestamp)", new { EmployeeID, Timestamp });
        /// <summary>
        /// Value returns the single read value, cast here to a byte array for the later Timestamp
        /// guards.
        /// </summary>
        public byte[] GetTimesamp(object EmployeeID) => (byte[])Value("SELECT Timestamp FROM [Employee] WHERE ID = @EmployeeID", new { EmployeeID });
        /// <summary>Another employee with the code.</summary>
        public int? GetDuplicateEmployee(object Code, object EmployeeID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE Code = @Code AND ID <> @EmployeeID", new { Code, EmployeeID });
        /// <summary>The devices of the list (an AdminID table) that the operator does not reach.</summary>
        public int? CheckSetEmployeeAccess(System.Data.DataTable AdminIDs, object UserID, object EmployeeID, object HasNullAccess) => Scalar<int>("SELECT COUNT(*) FROM @AdminIDs a JOIN [Device] d ON d.ID = a.DeviceID WHERE NOT EXISTS (SELECT 1 FROM [GroupAccess] ga WHERE ga.GroupID = d.GroupID AND ga.UserID = @UserID) AND NOT (d.GroupID IS NULL AND @HasNullAccess = 1)", new { AdminIDs, UserID, EmployeeID, HasNullAccess });
        /// <summary>
        /// Flags one device's copy of the employee.
        /// </summary>
        public int UpdateDeviceEmployeeChanged(object IsChanged, object EmployeeID, object DeviceID) => Execute("UPDATE [DeviceEmployee] SET IsChanged = @IsChanged WHERE EmployeeID = @EmployeeID AND DeviceID = @DeviceID", new { IsChanged, EmployeeID, DeviceID });
        /// <summary>
        /// Flags the employee on every device that holds it, for example after an edit that all
        /// devices must receive.
        /// </summary>
        public int UpdateAllDeviceEmployeeChanged(object IsChanged, object EmployeeID) => Execute("UPDATE [DeviceEmployee] SET IsChanged = @IsChanged WHERE EmployeeID = @EmployeeID", new { IsChanged, EmployeeID });
        // The employee search of the personnel list: each filter is skipped when NULL, a category or identification type asks for such an item, JustAdmin for a device administrator;
        // a group (0 is none) asks for a member, with InTree of the group or its sub-groups; a page is the rows after Start up to End, by code.
        private const string Search = "(@ID IS NULL OR e.ID = @ID) AND (@EmployeeCode IS NULL OR e.Code = @EmployeeCode) AND (@FullName IS NULL OR e.FullName LIKE N'%' + @FullName + N'%') AND (@IdentificationType IS NULL OR e.IdentificationType = @IdentificationType) AND (@CategoryID IS NULL AND @DeviceIdentificationType IS NULL OR EXISTS (SELECT 1 FROM [IdentificationInfo] i WHERE i.EmployeeID = e.ID AND (@CategoryID IS NULL OR i.CategoryID = @CategoryID) AND (@DeviceIdentificationType IS NULL OR i.IdentificationInfoTypeID = @DeviceIdentificationType))) AND (@JustAdmin = 0 OR EXISTS (SELECT 1 FROM [DeviceAdmin] da WHERE da.EmployeeID = e.ID))";
        /// <summary>
        /// Skips the group test when GroupID is NULL or 0; otherwise the employee must hold a
        /// membership row for that group.
        /// </summary>
        private const string InGroup = " AND (@GroupID IS NULL OR @GroupID = 0 OR EXISTS (SELECT 1 FROM [EmployeeGroup] mg WHERE mg.EmployeeID = e.ID AND mg.GroupID = @GroupID))";
        /// <summary>
        /// Needs the Tree CTE in front; an employee in no group never matches.
        /// </summary>
        private const string InTree = " AND EXISTS (SELECT 1 FROM [EmployeeGroup] mg WHERE mg.EmployeeID = e.ID AND mg.GroupID IN (SELECT ID FROM Tree))";
        private const string Tree = "WITH Tree AS (SELECT ID FROM [Group] WHERE ID = @GroupID UNION ALL SELECT g.ID FROM [Group] g JOIN Tree t ON g.ParentID = t.ID) ";
        /// <summary>
        /// Reached and NoGroup are formatted with e.ID once; ByAccessOrNull admits employees
        /// reached through a group or in no group at all.
        /// </summary>
        private static readonly string ByAccess = " AND " + string.Format(Reached, "e.ID"), ByNullGroup = " AND " + string.Format(NoGroup, "e.ID"), ByAccessOrNull = " AND (" + string.Format(Reached, "e.ID") + " OR " + string.Format(NoGroup, "e.ID") + ")";
        /// <summary>
        /// Prefixes the Tree CTE only when the fragment's text contains the word Tree, which InTree
        /// does; a future fragment using that word would get the CTE as well.
        /// </summary>
        private static string Count(string where) => (where.Contains("Tree") ? Tree : "") + "SELECT COUNT(*) FROM [Employee] e WHERE " + Search + where;
        /// <summary>
        /// Rows are numbered by Code, so Start 50 and End 100 return codes 51 to 100 of the
        /// filtered list.
        /// </summary>
        private static string Page(string where) => (where.Contains("Tree") ? Tree : "") + "SELECT " + Columns + " FROM (SELECT e.*, ROW_NUMBER() OVER (ORDER BY e.Code) AS RowNumber FROM [Employee] e WHERE " + Search + where + ") p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber";
        /// <summary>
        /// Counts with Search and InGroup, the rows of GetFilteredEmployeePaging.
        /// </summary>
        public int? GetFilteredEmployeesCount(object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object GroupID, object JustAdmin) => Scalar<int>(Count(InGroup), new { ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin });
        /// <summary>
        /// Counts Search inside the subtree, the rows of GetFilteredEmployeeBySubgroupPaging.
        /// </summary>
        public int? GetFilteredEmployeeCountBySubgroup(object GroupID, object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object JustAdmin) => Scalar<int>(Count(InTree), new { ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin });
        /// <summary>
        /// Pages Search and InGroup by code.
        /// </summary>
        public DS.EmployeeDataTable GetFilteredEmployeePaging(object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object GroupID, object JustAdmin, object Start, object End) => Fill<DS.EmployeeDataTable>(Page(InGroup), new { ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin, Start, End });
        /// <summary>
        /// Pages the subtree search by code; GroupID is also the root of the Tree CTE.
        /// </summary>
        public DS.EmployeeDataTable GetFilteredEmployeeBySubgroupPaging(object ID, object EmployeeCode, object FullName, object GroupID, object IdentificationType, object CategoryID, object DeviceIdentificationType, object JustAdmin, object Start, object End) => Fill<DS.EmployeeDataTable>(Page(InTree), new { ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin, Start, End });
        /// <summary>
        /// Adds ByAccess, so only employees sharing a group with the operator count; employees in
        /// no group are left out.
        /// </summary>
        public int? GetFilteredEmoloyeeByAccessCount(object UserID, object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object GroupID, object JustAdmin) => Scalar<int>(Count(InGroup + ByAccess), new { UserID, ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin });
        /// <summary>
        /// Counts employees the operator reaches or that are in no group.
        /// </summary>
        public int? GetFilteredEmployeesByAccessAndNullCount(object UserID, object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object GroupID, object JustAdmin) => Scalar<int>(Count(InGroup + ByAccessOrNull), new { UserID, ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin });
        /// <summary>
        /// Subtree members the operator also reaches through one of their groups.
        /// </summary>
        public int? GetFilteredEmployeesByAccessAndSugroupCount(object UserID, object ID, object GroupID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object JustAdmin) => Scalar<int>(Count(InTree + ByAccess), new { UserID, ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin });
        /// <summary>
        /// Pages the same rows as GetFilteredEmoloyeeByAccessCount.
        /// </summary>
        public DS.EmployeeDataTable GetFilteredEmployeebyAccessPaging(object UserID, object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object GroupID, object JustAdmin, object Start, object End) => Fill<DS.EmployeeDataTable>(Page(InGroup + ByAccess), new { UserID, ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin, Start, End });
        /// <summary>
        /// Pages the same rows as GetFilteredEmployeesByAccessAndSugroupCount.
        /// </summary>
        public DS.EmployeeDataTable GetFilteredEmployeeByAccessAndSubgroupPaging(object UserID, object ID, object EmployeeCode, object FullName, object GroupID, object IdentificationType, object CategoryID, object DeviceIdentificationType, object JustAdmin, object Start, object End) => Fill<DS.EmployeeDataTable>(Page(InTree + ByAccess), new { UserID, ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, GroupID, JustAdmin, Start, End });
        /// <summary>
        /// Only employees in no group; there is no group filter, so no GroupID is passed.
        /// </summary>
        public DS.EmployeeDataTable GetFilteredEmployeeByNullGroupPaging(object ID, object EmployeeCode, object FullName, object IdentificationType, object CategoryID, object DeviceIdentificationType, object JustAdmin, object Start, object End) => Fill<DS.EmployeeDataTable>(Page(ByNullGroup), new { ID, EmployeeCode, FullName, IdentificationType, CategoryID, DeviceIdentificationType, JustAdmin, Start, End });
        /// <summary>
        /// 0 means the new code is free.
        /// </summary>
        public int? IsEmployeeCodeExist(object NewCode) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE Code = @NewCode", new { NewCode });
        /// <summary>
        /// Every employee with exactly this code.
        /// </summary>
        public DS.EmployeeDataTable SearchEmployeeByCode(object Code) => Fill<DS.EmployeeDataTable>("SELECT " + Columns + " FROM [Employee] WHERE Code = @Code", new { Code });
        /// <summary>
        /// The sub-employees of a parent, with ID and FullName renamed EntityID and Name.
        /// </summary>
        public DS.SelectempolyeeByParentIDDataTable SelectempolyeeByParentID(object EmployeeID) => Fill<DS.SelectempolyeeByParentIDDataTable>("SELECT ID AS EntityID, Code, FullName AS Name FROM [Employee] WHERE ParentID = @EmployeeID", new { EmployeeID });
        /// <summary>Writes the new values when the row still has the caller's Timestamp (the Original_ values ride along unused).</summary>
        public int UpdateEmployee(object IsUserTemporal, object UserPrivilege, object Code, object FristName, object MidName, object LastName, object CardNumber, object AccessLevel, object IsActive, object ActiveDate, object ExpireDate, object MaxUseCount, object EmployeeID, object Original_IsUserTemporal, object Original_UserPrivilege, object Original_Code, object Original_FristName, object Original_MidName, object Original_LastName, object Original_CardNumber, object Original_AccessLevel, object Original_IsActive, object Original_ActiveDate, object Original_ExpireDate, object Original_MaxUseCount, object Timestamp) => Execute("UPDATE [Employee] SET IsUserTemporal = @IsUserTemporal, UserPrivilege = @UserPrivilege, Code = @Code, FristName = @FristName, MidName = @MidName, LastName = @LastName, FullName = " + FullName + ", CardNumber = @CardNumber, AccessLevel = @AccessLevel, IsActive = @IsActive, ActiveDate = @ActiveDate, ExpireDate = @ExpireDate, MaxUseCount = @MaxUseCount WHERE ID = @EmployeeID AND Timestamp = CONVERT(binary(8), @Timestamp)", new { IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount, EmployeeID, Timestamp });
        /// <summary>
        /// Renames by old code, so every row holding that code changes; no concurrency check.
        /// </summary>
        public int UpdateEmployeeCode(object NewCode, object Code) => Execute("UPDATE [Employee] SET Code = @NewCode WHERE Code = @Code", new { NewCode, Code });
        /// <summary>
        /// Changes IsActive only while the caller's Timestamp is current; a stale one leaves the
        /// row unchanged.
        /// </summary>
        public int UpdateEmployeeStatus(object IsActive, object EmployeeID, object Timestamp) => Execute("UPDATE [Employee] SET IsActive = @IsActive WHERE ID = @EmployeeID AND Timestamp = CONVERT(binary(8), @Timestamp)", new { IsActive, EmployeeID, Timestamp });
        /// <summary>Touches the row (a new rowversion) when it still has the caller's Timestamp.</summary>
        public int UpdateTimestamp(object EmployeeID, object Timestamp) => Execute("UPDATE [Employee] SET IsActive = IsActive WHERE ID = @EmployeeID AND Timestamp = CONVERT(binary(8), @Timestamp)", new { EmployeeID, Timestamp });
    }

    public partial class GeneralUserAccessTableAdapter : TableAdapterBase
    {
        private const string Tree = "WITH Tree AS (SELECT ID FROM [Group] WHERE ID = @GroupID UNION ALL SELECT g.ID FROM [Group] g JOIN Tree t ON g.ParentID = t.ID) ";
        /// <summary>The devices the operator reaches in the group and its sub-groups.</summary>
        public int? GetCountDevicesByAccess(object GroupID, object UserID) => Scalar<int>(Tree + "SELECT COUNT(*) FROM [GeneralUserAccess] WHERE UserID = @UserID AND GroupID IN (SELECT ID FROM Tree)", new { GroupID, UserID });
        /// <summary>
        /// Pages the reached devices of the subtree by name then ID; the count partner is
        /// GetCountDevicesByAccess.
        /// </summary>
        public DS.GeneralUserAccessDataTable GetDeviceByUnionTypeAccess(object GroupID, object UserID, object Start, object End) => Fill<DS.GeneralUserAccessDataTable>(Tree + "SELECT DeviceID, DeviceName, DeviceDeviceCustomID FROM (SELECT a.DeviceID, a.DeviceName, a.DeviceDeviceCustomID, ROW_NUMBER() OVER (ORDER BY a.DeviceName, a.DeviceID) AS RowNumber FROM [GeneralUserAccess] a WHERE a.UserID = @UserID AND a.GroupID IN (SELECT ID FROM Tree)) p WHERE RowNumber > @Start AND RowNumber <= @End ORDER BY RowNumber", new { GroupID, UserID, Start, End });
        /// <summary>
        /// Reached devices of exactly one group.
        /// </summary>
        public int? GetDevicesCount(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [GeneralUserAccess] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        /// <summary>The devices the operator reaches; with HasNullAccess also those in no group.</summary>
        public DS.GeneralUserAccessDataTable GetGroupsAccess(object HasNullAccess, object UserID) => Fill<DS.GeneralUserAccessDataTable>("SELECT DeviceID, DeviceName, DeviceDeviceCustomID FROM [GeneralUserAccess] WHERE UserID = @UserID UNION SELECT ID, Name, DeviceCustomID FROM [Device] WHERE GroupID IS NULL AND @HasNullAccess = 1", new { HasNullAccess, UserID });
    }

    public partial class GroupAccessTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 0 means the operator holds no access to the group.
        /// </summary>
        public int? CheckUserHasAccessGroup(object UserID, object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [GroupAccess] WHERE UserID = @UserID AND GroupID = @GroupID", new { UserID, GroupID });
        /// <summary>
        /// Removes every group access of the operator.
        /// </summary>
        public int DeleteUserGroups(object UserID) => Execute("DELETE FROM [GroupAccess] WHERE UserID = @UserID", new { UserID });
        /// <summary>
        /// SELECT * with no filter: every access row of every operator.
        /// </summary>
        public DS.GroupAccessDataTable GetGroupsAccesses() => Fill<DS.GroupAccessDataTable>("SELECT * FROM [GroupAccess]", null);
        /// <summary>
        /// The groups of one operator.
        /// </summary>
        public DS.GroupAccessDataTable GetUserGroups(object UserID) => Fill<DS.GroupAccessDataTable>("SELECT UserID, GroupID FROM [GroupAccess] WHERE UserID = @UserID", new { UserID });
        /// <summary>
        /// Adds one access with no duplicate check.
        /// </summary>
        public int Insert(object UserID, object GroupID) => Execute("INSERT INTO [GroupAccess] (UserID, GroupID) VALUES (@UserID, @GroupID)", new { UserID, GroupID });
    }

    public partial class GroupExTableAdapter : TableAdapterBase
    {
        /// <summary>The groups with HaveAccess for the operator (the administrator, ID 1, reaches all); each filter is skipped when NULL.</summary>
        public DS.GroupExDataTable GetGroups(object GroupID, object ParentID, object Name, object UserID) => Fill<DS.GroupExDataTable>("SELECT g.ID, g.Name, g.ParentID, g.PublicMessage, g.SchedulingData, CAST(CASE WHEN @UserID = 1 OR EXISTS (SELECT 1 FROM [GroupAccess] a WHERE a.GroupID = g.ID AND a.UserID = @UserID) THEN 1 ELSE 0 END AS bit) AS HaveAccess FROM [Group] g WHERE (@GroupID IS NULL OR g.ID = @GroupID) AND (@ParentID IS NULL OR g.ParentID = @ParentID) AND (@Name IS NULL OR g.Name LIKE N'%' + @Name + N'%')", new { GroupID, ParentID, Name, UserID });
    }

    public partial class GroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Matches parents NULL to NULL, so two top-level groups of the same name count as
        /// duplicates.
        /// </summary>
        private const string SameParent = "(ParentID = @ParentID OR (ParentID IS NULL AND @ParentID IS NULL))";
        /// <summary>
        /// Deletes only while name and parent still match the values read.
        /// </summary>
        public int DeleteGroup(object Original_ID, object Original_Name, object Original_ParentID) => Execute("DELETE FROM [Group] WHERE ID = @Original_ID AND Name = @Original_Name AND (ParentID = @Original_ParentID OR (ParentID IS NULL AND @Original_ParentID IS NULL))", new { Original_ID, Original_Name, Original_ParentID });
        /// <summary>
        /// Returns 0 or the number of access rows for the pair, with no administrator exception,
        /// unlike GetCountReadbleGroupFor.
        /// </summary>
        public int? GetCountGroupForUser(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [GroupAccess] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        /// <summary>1 when the operator reaches the group (the administrator, ID 1, reaches all).</summary>
        public int? GetCountReadbleGroupFor(object GroupID, object UserID) => Scalar<int>("SELECT CASE WHEN @UserID = 1 THEN 1 ELSE (SELECT COUNT(*) FROM [GroupAccess] WHERE GroupID = @GroupID AND UserID = @UserID) END", new { GroupID, UserID });
        /// <summary>Other groups of the name under the same parent (ID is the group itself, or NULL for a new one).</summary>
        public int? GetDuplicateGroup(object Name, object ID, object ParentID) => Scalar<int>("SELECT COUNT(*) FROM [Group] WHERE Name = @Name AND " + SameParent + " AND (@ID IS NULL OR ID <> @ID)", new { Name, ID, ParentID });
        /// <summary>The groups with GroupID set where the operator reaches them; each filter is skipped when NULL.</summary>
        public DS.GroupDataTable GetFilteredGroups(object ID, object ParentID, object Name, object UserID) => Fill<DS.GroupDataTable>("SELECT g.ID, g.Name, g.ParentID, g.SchedulingData, a.GroupID FROM [Group] g LEFT JOIN [GroupAccess] a ON a.GroupID = g.ID AND a.UserID = @UserID WHERE (@ID IS NULL OR g.ID = @ID) AND (@ParentID IS NULL OR g.ParentID = @ParentID) AND (@Name IS NULL OR g.Name LIKE N'%' + @Name + N'%') ORDER BY g.Name", new { ID, ParentID, Name, UserID });
        /// <summary>
        /// Every group, unordered and unfiltered.
        /// </summary>
        public DS.GroupDataTable GetGroups() => Fill<DS.GroupDataTable>("SELECT ID, Name, ParentID, SchedulingData, PublicMessage FROM [Group]");
        /// <summary>Adds the group and returns its ID.</summary>
        public int? InsertGroup(object Name, object ParentID, object SchedulingData, object PublicMessage) => Scalar<int>("INSERT INTO [Group] (Name, ParentID, SchedulingData, PublicMessage) VALUES (@Name, @ParentID, @SchedulingData, @PublicMessage); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name, ParentID, SchedulingData, PublicMessage });
        /// <summary>
        /// Writes all columns only while name and parent still match the originals; a concurrent
        /// rename or move leaves the row as it is.
        /// </summary>
        public int UpdateGroup(object Name, object ParentID, object SchedulingData, object PublicMessage, object Original_ID, object Original_Name, object Original_ParentID) => Execute("UPDATE [Group] SET Name = @Name, ParentID = @ParentID, SchedulingData = @SchedulingData, PublicMessage = @PublicMessage WHERE ID = @Original_ID AND Name = @Original_Name AND (ParentID = @Original_ParentID OR (ParentID IS NULL AND @Original_ParentID IS NULL))", new { Name, ParentID, SchedulingData, PublicMessage, Original_ID, Original_Name, Original_ParentID });
    }

    public partial class IdentificationInfoExtraTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Lists the employee's identification items by type, without their data.
        /// </summary>
        public DS.IdentificationInfoExtraDataTable GetIdentificationInfosByEmployeeID(object EmployeeID) => Fill<DS.IdentificationInfoExtraDataTable>("SELECT CategoryID, IdentificationInfoTypeID FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID ORDER BY IdentificationInfoTypeID", new { EmployeeID });
    }

    public partial class IdentificationInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Data is converted to varbinary(max) so the bytes compare exactly; a NULL Data matches
        /// nothing.
        /// </summary>
        public int? ExistIdentificationInfo(object EmployeeID, object CategoryID, object IdentificationInfoTypeID, object Data) => Scalar<int>("SELECT COUNT(*) FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID AND CategoryID = @CategoryID AND IdentificationInfoTypeID = @IdentificationInfoTypeID AND Data = CONVERT(varbinary(max), @Data)", new { EmployeeID, CategoryID, IdentificationInfoTypeID, Data });
        /// <summary>
        /// A NULL CategoryID returns the items of every category.
        /// </summary>
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationInfos(object EmployeeID, object CategoryID) => Fill<DS.IdentificationInfoDataTable>("SELECT Data, EmployeeID, IdentificationInfoTypeID, CategoryID FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID AND (@CategoryID IS NULL OR CategoryID = @CategoryID)", new { EmployeeID, CategoryID });
        /// <summary>
        /// Stores one item with its data as varbinary(max) and no duplicate check;
        /// ExistIdentificationInfo can be asked first.
        /// </summary>
        public int Insert(object CategoryID, object EmployeeID, object Data, object IdentificationInfoTypeID) => Execute("INSERT INTO [IdentificationInfo] (CategoryID, EmployeeID, Data, IdentificationInfoTypeID) VALUES (@CategoryID, @EmployeeID, CONVERT(varbinary(max), @Data), @IdentificationInfoTypeID)", new { CategoryID, EmployeeID, Data, IdentificationInfoTypeID });
        /// <summary>
        /// All items of the employee, data included.
        /// </summary>
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationByPass(object EmployeeID) => Fill<DS.IdentificationInfoDataTable>("SELECT Data, EmployeeID, IdentificationInfoTypeID, CategoryID FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// The items of one category; a NULL CategoryID matches nothing here, unlike
        /// GetEmployeeIdentificationInfos.
        /// </summary>
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationByPass(object EmployeeID, object CategoryID) => Fill<DS.IdentificationInfoDataTable>("SELECT Data, EmployeeID, IdentificationInfoTypeID, CategoryID FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID AND CategoryID = @CategoryID", new { EmployeeID, CategoryID });
        /// <summary>
        /// Removes all identification data of the employee.
        /// </summary>
        public int DeleteEmployeeIdentificationInfos(object EmployeeID) => Execute("DELETE FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        /// <summary>
        /// Every employee's items of one type and category; CategoryID is not selected, so that
        /// column stays unset.
        /// </summary>
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationInfosByCategory(object IdentificationInfoTypeID, object CategoryID) => Fill<DS.IdentificationInfoDataTable>("SELECT Data, EmployeeID, IdentificationInfoTypeID FROM [IdentificationInfo] WHERE IdentificationInfoTypeID = @IdentificationInfoTypeID AND CategoryID = @CategoryID", new { IdentificationInfoTypeID, CategoryID });
    }

    public partial class LogOnTableAdapter : TableAdapterBase
    {
    }

    public partial class LogTableAdapter : TableAdapterBase
    {
        // Each filter is skipped when its value is NULL; Description matches a part of the text.
        private const string Filter = "(@EntityID IS NULL OR EntityID = @EntityID) AND (@ActionID IS NULL OR ActionID = @ActionID) AND (@StartDate IS NULL OR LogDate >= @StartDate) AND (@EndDate IS NULL OR LogDate <= @EndDate) AND (@Description IS NULL OR Description LIKE N'%' + @Description + N'%') AND (@UserID IS NULL OR UserID = @UserID)";
        /// <summary>
        /// Empties the audit log with no filter.
        /// </summary>
        public int DeleteAllLogs() => Execute("DELETE FROM [Log]");
        /// <summary>
        /// Returns all matching entries newest first, with no paging; a NULL UserID is shown as 0.
        /// </summary>
        public DS.LogDataTable GetFilteredLogs(object EntityID, object ActionID, object StartDate, object EndDate, object Description, object UserID) => Fill<DS.LogDataTable>("SELECT ActionID, ComputerName, Description, EntityID, IPAddress, LogDate, ISNULL(UserID, 0) AS UserID FROM [Log] WHERE " + Filter + " ORDER BY LogDate DESC", new { EntityID, ActionID, StartDate, EndDate, Description, UserID });
        /// <summary>
        /// Counts with the same Filter as GetFilteredLogs.
        /// </summary>
        public int? GetFilteredLogsCount(object EntityID, object ActionID, object StartDate, object EndDate, object Description, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Log] WHERE " + Filter, new { EntityID, ActionID, StartDate, EndDate, Description, UserID });
        /// <summary>
        /// Writes one audit entry with the date the caller supplies, not the server's time.
        /// </summary>
        public int InsertLog(object UserID, object EntityID, object ActionID, object LogDate, object IPAddress, object ComputerName, object Description) => Execute("INSERT INTO [Log] (UserID, EntityID, ActionID, LogDate, IPAddress, ComputerName, Description) VALUES (@UserID, @EntityID, @ActionID, @LogDate, @IPAddress, @ComputerName, @Description)", new { UserID, EntityID, ActionID, LogDate, IPAddress, ComputerName, Description });
    }

    public partial class MethodAccessTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Joins method to access, access to template and template to user; a count above 0 means
        /// the user's template grants an access the method needs.
        /// </summary>
        public int? UserHasAccess(int MethodID, int UserID) => Scalar<int>("SELECT COUNT(*) FROM [MethodAccess] ma JOIN [AccessTemplateDetail] d ON d.AccessID = ma.AccessID JOIN [User] u ON u.AccessTemplateID = d.AccessTemplateID WHERE ma.MethodID = @MethodID AND u.ID = @UserID", new { MethodID, UserID });
    }

    public partial class PlugInParameterTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes parameters of types that no device uses.
        /// </summary>
        public int ClearUselessPlugInParameters() => Execute("DELETE FROM [PlugInParameter] WHERE DeviceTypeID NOT IN (SELECT DeviceTypeID FROM [Device])", null);
        /// <summary>
        /// Both the ID and the type must match.
        /// </summary>
        public int DeleteByParameterIDDeviceTypeID(object ID, object DeviceTypeID) => Execute("DELETE FROM [PlugInParameter] WHERE ID = @ID AND DeviceTypeID = @DeviceTypeID", new { ID, DeviceTypeID });
        /// <summary>
        /// SELECT * for one type's parameters.
        /// </summary>
        public DS.PlugInParameterDataTable GetDeviceTypePlugInParameters(object DeviceTypeID) => Fill<DS.PlugInParameterDataTable>("SELECT * FROM [PlugInParameter] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// Adds one parameter definition; the Key column is bracketed because KEY is a reserved
        /// word in T-SQL.
        /// </summary>
        public int InsertPlugInParameter(object DeviceTypeID, object Key, object Description, object DefaultValue) => Execute("INSERT INTO [PlugInParameter] (DeviceTypeID, [Key], Description, DefaultValue) VALUES (@DeviceTypeID, @Key, @Description, @DefaultValue)", new { DeviceTypeID, Key, Description, DefaultValue });
        /// <summary>
        /// Changes description and default only; the key and type stay.
        /// </summary>
        public int UpdatePlugInParameter(object Description, object DefaultValue, object ID) => Execute("UPDATE [PlugInParameter] SET Description = @Description, DefaultValue = @DefaultValue WHERE ID = @ID", new { Description, DefaultValue, ID });
    }

    public partial class SettingsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// 0 means the settings table is empty.
        /// </summary>
        public int? CheckSettings() => Scalar<int>("SELECT COUNT(*) FROM [Settings]");
        /// <summary>
        /// The setting of the name, or an empty table.
        /// </summary>
        public DS.SettingsDataTable GetSetting(string Name) => Fill<DS.SettingsDataTable>("SELECT Name, Value FROM [Settings] WHERE Name = @Name", new { Name });
        /// <summary>
        /// Every setting as name and value pairs.
        /// </summary>
        public DS.SettingsDataTable GetSettings() => Fill<DS.SettingsDataTable>("SELECT Name, Value FROM [Settings]");
        /// <summary>
        /// Adds one setting with no duplicate check.
        /// </summary>
        public int InsertSetting(string Value, string Description, string Name) => Execute("INSERT INTO [Settings] (Name, Value, Description) VALUES (@Name, @Value, @Description)", new { Value, Description, Name });
        /// <summary>
        /// Settings without a default keep their current value.
        /// </summary>
        public int ResetSetting() => Execute("UPDATE [Settings] SET Value = DefaultValue WHERE DefaultValue IS NOT NULL");
        /// <summary>
        /// An unknown name matches no row, so nothing is added.
        /// </summary>
        public int UpdateSetting(string Value, string Name) => Execute("UPDATE [Settings] SET Value = @Value WHERE Name = @Name", new { Value, Name });
        /// <summary>
        /// Writes the object's text into the row named Setting; a null object stores a NULL value.
        /// </summary>
        public int SetSetting(object Setting) => Execute("UPDATE [Settings] SET Value = @Value WHERE Name = @Name", new { Value = Setting?.ToString(), Name = "Setting" });
    }

    public partial class TrafficBatchTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The caller chooses the batch ID.
        /// </summary>
        public int Insert(object ID, object Type, object CreateDate) => Execute("INSERT INTO [TrafficBatch] (ID, Type, CreateDate) VALUES (@ID, @Type, @CreateDate)", new { ID, Type, CreateDate });
        /// <summary>One traffic setting of a batch: a device's traffic type (with its time of day when given) and a plug-in parameter value.</summary>
        public int MD_sp_InsertTraffic(object TypeID, object Days, object Hours, object Minutes, object DeviceID, object TrafficID, object ParameterID, object Value, object TrafficBatchID) => Execute("INSERT INTO [TrafficBatchItem] (TrafficBatchID, TypeID, Days, Hours, Minutes, DeviceID, TrafficID, ParameterID, Value) VALUES (@TrafficBatchID, @TypeID, @Days, @Hours, @Minutes, @DeviceID, @TrafficID, @ParameterID, @Value)", new { TypeID, Days, Hours, Minutes, DeviceID, TrafficID, ParameterID, Value, TrafficBatchID });
    }

    public partial class TypeMappingTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Removes all traffic type mappings of the device type.
        /// </summary>
        public int DeleteDeviceTypeMappings(object DeviceTypeID) => Execute("DELETE FROM [TypeMapping] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// The mapped traffic codes of one device type; the column name CustomeTrafficTypeCode is
        /// spelled as in the schema.
        /// </summary>
        public DS.TypeMappingDataTable GetDeviceTypeTypeMappings(object DeviceTypeID) => Fill<DS.TypeMappingDataTable>("SELECT CustomeTrafficTypeCode, TrafficTypeCode, TrafficTypeID FROM [TypeMapping] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        /// <summary>
        /// The argument CustomTrafficTypeCode fills the column CustomeTrafficTypeCode.
        /// </summary>
        public int InsertTypeMapping(object DeviceTypeID, object CustomTrafficTypeCode, object TrafficTypeID, object TrafficTypeCode) => Execute("INSERT INTO [TypeMapping] (DeviceTypeID, CustomeTrafficTypeCode, TrafficTypeID, TrafficTypeCode) VALUES (@DeviceTypeID, @CustomTrafficTypeCode, @TrafficTypeID, @TrafficTypeCode)", new { DeviceTypeID, CustomTrafficTypeCode, TrafficTypeID, TrafficTypeCode });
    }

    public partial class TypeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Looks the type up by plug-in key; the argument name DeviceTypeName is matched against
        /// PlugInKey.
        /// </summary>
        public int? GetTypeID(object DeviceTypeName) => Scalar<int>("SELECT ID FROM [DeviceType] WHERE PlugInKey = @DeviceTypeName", new { DeviceTypeName });
    }

    public partial class UserExtraTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Login and lock columns of operators; the password is not among them.
        /// </summary>
        private const string Columns = "ID, UserName, Token, TokenHit, HasNullAccess, IsActive, IsLocked, FailCount, LastFailDate, LastLockoutDate";
        /// <summary>
        /// Compares the given bytes with the stored password bytes directly.
        /// </summary>
        public int? CheckPassword(string UserName, byte[] Password) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE UserName = @UserName AND Password = @Password", new { UserName, Password });
        /// <summary>
        /// Every operator with the login columns.
        /// </summary>
        public DS.UserExtraDataTable GetExtraUsers() => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User]");
        /// <summary>
        /// Finds the operator holding this token; a NULL token matches nothing.
        /// </summary>
        public DS.UserExtraDataTable GetUserByToken(byte[] Token) => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User] WHERE Token = @Token", new { Token });
        /// <summary>
        /// The operator with this login name.
        /// </summary>
        public DS.UserExtraDataTable GetUserExtraByUserName(string UserName) => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User] WHERE UserName = @UserName", new { UserName });
        /// <summary>
        /// Locks the operator and stamps the date; FailCount stays.
        /// </summary>
        public int SetUserDataToLock(DateTime LastLockoutDate, int ID) => Execute("UPDATE [User] SET IsLocked = 1, LastLockoutDate = @LastLockoutDate WHERE ID = @ID", new { LastLockoutDate, ID });
        /// <summary>
        /// Stores the count and time the caller computed; nothing is incremented here.
        /// </summary>
        public int UpdateUserFailData(DateTime? LastFailDate, byte FailCount, int ID) => Execute("UPDATE [User] SET LastFailDate = @LastFailDate, FailCount = @FailCount WHERE ID = @ID", new { LastFailDate, FailCount, ID });
        /// <summary>
        /// Unlocks the operator and clears the failure state.
        /// </summary>
        public int UpdateUserLockData(int ID) => Execute("UPDATE [User] SET IsLocked = 0, FailCount = 0, LastFailDate = NULL WHERE ID = @ID", new { ID });
        /// <summary>
        /// Matched by UserName, not ID.
        /// </summary>
        public int UpdateUserToken(byte[] TokenHit, byte[] Token, string UserName) => Execute("UPDATE [User] SET TokenHit = @TokenHit, Token = @Token WHERE UserName = @UserName", new { TokenHit, Token, UserName });
    }

    public partial class UserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Deletes only when the stored Timestamp equals the one read.
        /// </summary>
        public int Delete(object ID, object Timestamp) => Execute("DELETE FROM [User] WHERE ID = @ID AND Timestamp = @Timestamp", new { ID, Timestamp });
        /// <summary>
        /// A NULL ID counts every operator of that name, as for a new one.
        /// </summary>
        public int? GetDuplicateUser(object UserName, object ID) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE UserName = @UserName AND (@ID IS NULL OR ID <> @ID)", new { UserName, ID });
        /// <summary>
        /// Name filters match a part of the text; each NULL filter is skipped.
        /// </summary>
        public DS.UserDataTable GetFilteredUsers(object ID, object FirstName, object LastName, object IsActive, object IsLocked) => Fill<DS.UserDataTable>("SELECT ID, FirstName, LastName, UserName, IsActive, IsLocked, AccessTemplateID, HasNullAccess, Timestamp FROM [User] WHERE (@ID IS NULL OR ID = @ID) AND (@FirstName IS NULL OR FirstName LIKE '%' + @FirstName + '%') AND (@LastName IS NULL OR LastName LIKE '%' + @LastName + '%') AND (@IsActive IS NULL OR IsActive = @IsActive) AND (@IsLocked IS NULL OR IsLocked = @IsLocked)", new { ID, FirstName, LastName, IsActive, IsLocked });
        /// <summary>
        /// Uses the same conditions as GetFilteredUsers.
        /// </summary>
        public int? GetFilteredUsersCount(object ID, object FirstName, object LastName, object IsActive, object IsLocked) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE (@ID IS NULL OR ID = @ID) AND (@FirstName IS NULL OR FirstName LIKE '%' + @FirstName + '%') AND (@LastName IS NULL OR LastName LIKE '%' + @LastName + '%') AND (@IsActive IS NULL OR IsActive = @IsActive) AND (@IsLocked IS NULL OR IsLocked = @IsLocked)", new { ID, FirstName, LastName, IsActive, IsLocked });
        /// <summary>
        /// SELECT * for one operator.
        /// </summary>
        public DS.UserDataTable GetUser(object ID) => Fill<DS.UserDataTable>("SELECT * FROM [User] WHERE ID = @ID", new { ID });
        /// <summary>
        /// Reads IsActive as a bit.
        /// </summary>
        public bool? GetUserStatus(object OperatorID) => Scalar<bool>("SELECT IsActive FROM [User] WHERE ID = @OperatorID", new { OperatorID });
        /// <summary>
        /// Returns the new operator's identity from this INSERT.
        /// </summary>
        public int? InsertUser(object FirstName, object LastName, object UserName, object Password, object IsActive, object IsLocked, object AccessTemplateID, object HasNullAccess) => Scalar<int>("INSERT INTO [User] (FirstName, LastName, UserName, Password, IsActive, IsLocked, AccessTemplateID, HasNullAccess) VALUES (@FirstName, @LastName, @UserName, @Password, @IsActive, @IsLocked, @AccessTemplateID, @HasNullAccess); SELECT CAST(SCOPE_IDENTITY() AS int)", new { FirstName, LastName, UserName, Password, IsActive, IsLocked, AccessTemplateID, HasNullAccess });
        /// <summary>
        /// Clears the token only when it still equals the one given, so an older token cannot log
        /// out a newer session.
        /// </summary>
        public int Logout(object UserID, object Token) => Execute("UPDATE [User] SET Token = NULL, TokenHit = NULL WHERE ID = @UserID AND Token = @Token", new { UserID, Token });
        /// <summary>
        /// A stale Timestamp leaves the status unchanged.
        /// </summary>
        public int UpdateOperatorStatus(object IsActive, object OperatorID, object Timestamp) => Execute("UPDATE [User] SET IsActive = @IsActive WHERE ID = @OperatorID AND Timestamp = @Timestamp", new { IsActive, OperatorID, Timestamp });
        /// <summary>
        /// Changes the password only when OldPassword matches the stored one.
        /// </summary>
        public int UpdatePassword(object NewPassword, object OldPassword, object OperatorID) => Execute("UPDATE [User] SET Password = @NewPassword WHERE ID = @OperatorID AND Password = @OldPassword", new { NewPassword, OldPassword, OperatorID });
        /// <summary>
        /// Resets the password under the Timestamp guard, without checking the old one.
        /// </summary>
        public int UpdatePasswordToDefault(object DefaultPassword, object OperatorID, object Timestamp) => Execute("UPDATE [User] SET Password = @DefaultPassword WHERE ID = @OperatorID AND Timestamp = @Timestamp", new { DefaultPassword, OperatorID, Timestamp });
        /// <summary>
        /// Writes every editable column under the Timestamp guard; the password is not touched
        /// here.
        /// </summary>
        public int UpdateUser(object FirstName, object LastName, object UserName, object IsActive, object IsLocked, object AccessTemplateID, object HasNullAccess, object ID, object Timestamp) => Execute("UPDATE [User] SET FirstName = @FirstName, LastName = @LastName, UserName = @UserName, IsActive = @IsActive, IsLocked = @IsLocked, AccessTemplateID = @AccessTemplateID, HasNullAccess = @HasNullAccess WHERE ID = @ID AND Timestamp = @Timestamp", new { FirstName, LastName, UserName, IsActive, IsLocked, AccessTemplateID, HasNullAccess, ID, Timestamp });
        /// <summary>
        /// Also resets FailCount, but leaves LastFailDate and LastLockoutDate as they are.
        /// </summary>
        public int UpdateUserLock(object IsLocked, object OperatorID) => Execute("UPDATE [User] SET IsLocked = @IsLocked, FailCount = 0 WHERE ID = @OperatorID", new { IsLocked, OperatorID });
    }

}
