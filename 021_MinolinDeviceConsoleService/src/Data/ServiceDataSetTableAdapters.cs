// Hand-written table adapters of ServiceDataSet (the designer-generated ones are not in the
// source): only the queries the service calls, T-SQL for SQL Server, every value a parameter.
// WORK IN PROGRESS: the method names and argument counts follow the call sites (Appendix A of the
// map); Settings, UserExtra, MethodAccess, Group.GetGroups, the queries the access-template and
// callback handlers use, the operators and their groups, and those of the start (categories,
// device types, plug-in parameters, active devices and their parameters and applications,
// search-engine identification data) are written against the schema (Data/MinolinDeviceConsole.sql);
// the other queries are first drafts derived from the method and argument names, still to be
// rewritten with the schema.
using System;
using DS = Minolin.DeviceConsole.Service.ServiceDataSet;

namespace Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters
{
    public partial class AccessGroupTableAdapter : TableAdapterBase
    {
        public DS.AccessGroupDataTable GetAccessGroupRowByIdAccessGroup(object AccessGroupID) => Fill<DS.AccessGroupDataTable>("SELECT * FROM [AccessGroup] WHERE AccessGroupID = @AccessGroupID", new { AccessGroupID });
    }

    public partial class AccessTemplateDetailTableAdapter : TableAdapterBase
    {
        public int? CountNotGrantedTo(int AccessTemplateID, int UserID) => Scalar<int>("SELECT COUNT(*) FROM [AccessTemplateDetail] d WHERE d.AccessTemplateID = @AccessTemplateID AND d.AccessID NOT IN (SELECT o.AccessID FROM [AccessTemplateDetail] o JOIN [User] u ON u.AccessTemplateID = o.AccessTemplateID WHERE u.ID = @UserID)", new { AccessTemplateID, UserID });
        public int DeleteAccessTemplateDetails(int AccessTemplateID) => Execute("DELETE FROM [AccessTemplateDetail] WHERE AccessTemplateID = @AccessTemplateID", new { AccessTemplateID });
        public int Insert(object OperatorID, object Temp) => Execute("INSERT INTO [AccessTemplateDetail] (OperatorID, Temp) VALUES (@OperatorID, @Temp)", new { OperatorID, Temp });
    }

    public partial class AccessTemplateTableAdapter : TableAdapterBase
    {
        public int? InsertAccessTemplate(string Name) => Scalar<int>("INSERT INTO [AccessTemplate] (Name) VALUES (@Name); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Name });
        public int UpdateAccessTemplate(string Name, int Original_ID, byte[] Original_Timestamp) => Execute("UPDATE [AccessTemplate] SET Name = @Name WHERE ID = @Original_ID AND (@Original_Timestamp IS NULL OR Timestamp = @Original_Timestamp)", new { Name, Original_ID, Original_Timestamp });
        public int DeleteAccessTemplate(int Original_ID, byte[] Original_Timestamp) => Execute("DELETE FROM [AccessTemplate] WHERE ID = @Original_ID AND (@Original_Timestamp IS NULL OR Timestamp = @Original_Timestamp)", new { Original_ID, Original_Timestamp });
        public DS.AccessTemplateDataTable GetFilteredAccessTemplates(object ID, object Name) => Fill<DS.AccessTemplateDataTable>("SELECT * FROM [AccessTemplate] WHERE ID = @ID AND Name = @Name", new { ID, Name });
        public int? GetFilteredAccessTemplatesCount(object ID, object Name) => Scalar<int>("SELECT COUNT(*) FROM [AccessTemplate] WHERE ID = @ID AND Name = @Name", new { ID, Name });
    }

    public partial class AccessesTableAdapter : TableAdapterBase
    {
        public DS.AccessesDataTable GetData(object ID) => Fill<DS.AccessesDataTable>("SELECT * FROM [Accesses] WHERE ID = @ID", new { ID });
        public DS.AccessesDataTable GetRawAccesses() => Fill<DS.AccessesDataTable>("SELECT * FROM [Accesses]", null);
    }

    public partial class ApplicationTableAdapter : TableAdapterBase
    {
        public int UpdateApplication(string Description, string Address, bool Status, bool HttpApi, int ID) => Execute("UPDATE [Application] SET Description = @Description, Address = @Address, Status = @Status, HttpApi = @HttpApi WHERE ID = @ID", new { Description, Address, Status, HttpApi, ID });
        public int UpdateApplicationStatus(bool Status, int ID) => Execute("UPDATE [Application] SET Status = @Status WHERE ID = @ID", new { Status, ID });
        public int DeleteApplication(int ID) => Execute("DELETE FROM [Application] WHERE ID = @ID", new { ID });
        public DS.ApplicationDataTable GetApplications() => Fill<DS.ApplicationDataTable>("SELECT * FROM [Application]", null);
        public int InsertApplication(object Description, object Address, object Status, object HttpApi) => Execute("INSERT INTO [Application] (Description, Address, Status, HttpApi) VALUES (@Description, @Address, @Status, @HttpApi)", new { Description, Address, Status, HttpApi });
    }

    public partial class BlacklistTableAdapter : TableAdapterBase
    {
    }

    public partial class CategoryDeviceTableAdapter : TableAdapterBase
    {
    }

    public partial class CategoryTableAdapter : TableAdapterBase
    {
        public DS.CategoryDataTable GetCategory() => Fill<DS.CategoryDataTable>("SELECT * FROM [Category]", null);
        public int InsertCategory(object ID, object Description) => Execute("INSERT INTO [Category] (ID, Name) VALUES (@ID, @Description)", new { ID, Description });
        public int? IsCategoryExist(object ID) => Scalar<int>("SELECT COUNT(*) FROM [Category] WHERE ID = @ID", new { ID });
        public int UpdateCategory(object Description, object ID) => Execute("UPDATE [Category] SET Name = @Description WHERE ID = @ID", new { Description, ID });
    }

    public partial class CatoryDeviceTableAdapter : TableAdapterBase
    {
    }

    public partial class DeviceAdminTableAdapter : TableAdapterBase
    {
        public int DeleteAdminDeviceByDeviceID(object ID) => Execute("DELETE FROM [DeviceAdmin] WHERE ID = @ID", new { ID });
        public int DeleteAdminEmployeeNotSameGroupByDevice(object EmployeeID) => Execute("DELETE FROM [DeviceAdmin] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public int? GetCountDeviceAdmin(object Key) => Scalar<int>("SELECT COUNT(*) FROM [DeviceAdmin] WHERE Key = @Key", new { Key });
        public DS.DeviceAdminDataTable GetEmployeeDevices(object ID) => Fill<DS.DeviceAdminDataTable>("SELECT * FROM [DeviceAdmin] WHERE ID = @ID", new { ID });
        public int SetDeviceExtraConnectionData(object ConnectionString, object KeepAliveInterval, object LoginAttempts, object Priority, object RemoteHostIPWhiteList, object ReplyTimeout, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET ConnectionString = @ConnectionString, KeepAliveInterval = @KeepAliveInterval, LoginAttempts = @LoginAttempts, Priority = @Priority, RemoteHostIPWhiteList = @RemoteHostIPWhiteList, ReplyTimeout = @ReplyTimeout WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { ConnectionString, KeepAliveInterval, LoginAttempts, Priority, RemoteHostIPWhiteList, ReplyTimeout, DeviceID, Timestamp });
        public int SetDeviceExtraSync(object AutoDownloadIntervalConnectionError, object AutoDownloadIntervalNoConnection, object AutoDownloadIntervalSuccess, object AutoUploadIntervalConnectionError, object AutoUploadIntervalNoConnection, object AutoUploadIntervalSuccess, object AutoUploadLimit, object PingInterval, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET AutoDownloadIntervalConnectionError = @AutoDownloadIntervalConnectionError, AutoDownloadIntervalNoConnection = @AutoDownloadIntervalNoConnection, AutoDownloadIntervalSuccess = @AutoDownloadIntervalSuccess, AutoUploadIntervalConnectionError = @AutoUploadIntervalConnectionError, AutoUploadIntervalNoConnection = @AutoUploadIntervalNoConnection, AutoUploadIntervalSuccess = @AutoUploadIntervalSuccess, AutoUploadLimit = @AutoUploadLimit, PingInterval = @PingInterval WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { AutoDownloadIntervalConnectionError, AutoDownloadIntervalNoConnection, AutoDownloadIntervalSuccess, AutoUploadIntervalConnectionError, AutoUploadIntervalNoConnection, AutoUploadIntervalSuccess, AutoUploadLimit, PingInterval, DeviceID, Timestamp });
        public int SetDeviceExtraTransferData(object AttFileHeaderLayout, object AttFileLineLayout, object DeleteGroupOrder, object DeleteOrder, object DeleteUserNotSameGroup, object DownloadTimestampType, object GroupIdentificationSupport, object MaxIdentificationFingerprintCount, object MaxIdentificationPalmCount, object MaxVerificationFingerprintCount, object MaxVerificationPalmCount, object UserDataLayout, object DeviceID, object Timestamp) => Execute("UPDATE [DeviceExtraSetting] SET AttFileHeaderLayout = @AttFileHeaderLayout, AttFileLineLayout = @AttFileLineLayout, DeleteGroupOrder = @DeleteGroupOrder, DeleteOrder = @DeleteOrder, DeleteUserNotSameGroup = @DeleteUserNotSameGroup, DownloadTimestampType = @DownloadTimestampType, GroupIdentificationSupport = @GroupIdentificationSupport, MaxIdentificationFingerprintCount = @MaxIdentificationFingerprintCount, MaxIdentificationPalmCount = @MaxIdentificationPalmCount, MaxVerificationFingerprintCount = @MaxVerificationFingerprintCount, MaxVerificationPalmCount = @MaxVerificationPalmCount, UserDataLayout = @UserDataLayout WHERE DeviceID = @DeviceID AND Timestamp = @Timestamp", new { AttFileHeaderLayout, AttFileLineLayout, DeleteGroupOrder, DeleteOrder, DeleteUserNotSameGroup, DownloadTimestampType, GroupIdentificationSupport, MaxIdentificationFingerprintCount, MaxIdentificationPalmCount, MaxVerificationFingerprintCount, MaxVerificationPalmCount, UserDataLayout, DeviceID, Timestamp });
    }

    public partial class DeviceApplicationTableAdapter : TableAdapterBase
    {
        public DS.DeviceApplicationDataTable GetDeviceApplications() => Fill<DS.DeviceApplicationDataTable>("SELECT ApplicationID, DeviceID FROM [DeviceApplication]");
        public int DeleteApplicationDevices(int ApplicationID) => Execute("DELETE FROM [DeviceApplication] WHERE ApplicationID = @ApplicationID", new { ApplicationID });
        public DS.DeviceApplicationDataTable GetActiveDevicesApplications() => Fill<DS.DeviceApplicationDataTable>("SELECT da.ApplicationID, da.DeviceID FROM [DeviceApplication] da JOIN [Device] d ON d.ID = da.DeviceID WHERE d.Status = 1", null);
        public int Insert(object ApplicationID, object DeviceID) => Execute("INSERT INTO [DeviceApplication] (ApplicationID, DeviceID) VALUES (@ApplicationID, @DeviceID)", new { ApplicationID, DeviceID });
    }

    public partial class DeviceEmployeeDifferencesTableAdapter : TableAdapterBase
    {
    }

    public partial class DeviceEmployeeExtraTableAdapter : TableAdapterBase
    {
        public DS.DeviceEmployeeExtraDataTable GetDeviceEmployees(object DeviceID) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT * FROM [DeviceEmployeeExtra] WHERE DeviceID = @DeviceID", new { DeviceID });
        public DS.DeviceEmployeeExtraDataTable GetGroupEmployees(object DeviceID, object ID, object IdentType) => Fill<DS.DeviceEmployeeExtraDataTable>("SELECT * FROM [DeviceEmployeeExtra] WHERE DeviceID = @DeviceID AND ID = @ID AND IdentType = @IdentType", new { DeviceID, ID, IdentType });
    }

    public partial class DeviceEmployeeFailLogTableAdapter : TableAdapterBase
    {
        public int DeleteAccessibleDeviceEmployeeFailLog(object DeviceID, object From, object To, object UserID, object HasNullAccess) => Execute("DELETE FROM [DeviceEmployeeFailLog] WHERE DeviceID = @DeviceID AND From = @From AND To = @To AND UserID = @UserID AND HasNullAccess = @HasNullAccess", new { DeviceID, From, To, UserID, HasNullAccess });
        public int DeleteAdminDeviceEmployeeFailLog(object DeviceID, object From, object To) => Execute("DELETE FROM [DeviceEmployeeFailLog] WHERE DeviceID = @DeviceID AND From = @From AND To = @To", new { DeviceID, From, To });
        public int InsertDeviceEmployeeFailLog(object DataFaile, object P1) => Execute("INSERT INTO [DeviceEmployeeFailLog] (DataFaile, P1) VALUES (@DataFaile, @P1)", new { DataFaile, P1 });
    }

    public partial class DeviceEmployeeSuccessFullLogTableAdapter : TableAdapterBase
    {
        public int ArchiveTrafficLogs(DateTime BeforeDate) => Execute("INSERT INTO [DeviceEmployeeSuccessFullLogArchive] SELECT * FROM [DeviceEmployeeSuccessFullLog] WHERE CheckDateTime < @BeforeDate; DELETE FROM [DeviceEmployeeSuccessFullLog] WHERE CheckDateTime < @BeforeDate", new { BeforeDate });
        public int DeleteAccessibleDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object From, object To, object P4, object UserID, object HasNullAccess) => Execute("DELETE FROM [DeviceEmployeeSuccessFullLog] WHERE DeviceID = @DeviceID AND EmployeeCode = @EmployeeCode AND From = @From AND To = @To AND P4 = @P4 AND UserID = @UserID AND HasNullAccess = @HasNullAccess", new { DeviceID, EmployeeCode, From, To, P4, UserID, HasNullAccess });
        public int DeleteAdminDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object From, object To, object P4) => Execute("DELETE FROM [DeviceEmployeeSuccessFullLog] WHERE DeviceID = @DeviceID AND EmployeeCode = @EmployeeCode AND From = @From AND To = @To AND P4 = @P4", new { DeviceID, EmployeeCode, From, To, P4 });
        public DS.DeviceEmployeeSuccessFullLogDataTable GetAdminDeviceEmployeeSuccessfullLog(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic, object LastASettingID, object LastASettingID2) => Fill<DS.DeviceEmployeeSuccessFullLogDataTable>("SELECT * FROM [DeviceEmployeeSuccessFullLog] WHERE DeviceID = @DeviceID AND EmployeeCode = @EmployeeCode AND StartDate = @StartDate AND EndDate = @EndDate AND OnlyNonTransferredTraffic = @OnlyNonTransferredTraffic AND LastASettingID = @LastASettingID AND LastASettingID2 = @LastASettingID2", new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic, LastASettingID, LastASettingID2 });
        public int? GetAdminDeviceEmployeeSuccessfullLogCount(object DeviceID, object EmployeeCode, object StartDate, object EndDate, object OnlyNonTransferredTraffic) => Scalar<int>("SELECT COUNT(*) FROM [DeviceEmployeeSuccessFullLog] WHERE DeviceID = @DeviceID AND EmployeeCode = @EmployeeCode AND StartDate = @StartDate AND EndDate = @EndDate AND OnlyNonTransferredTraffic = @OnlyNonTransferredTraffic", new { DeviceID, EmployeeCode, StartDate, EndDate, OnlyNonTransferredTraffic });
        public int InsertDeviceEmployeeSuccessFullLog(object DataSuccessful, object P1) => Execute("INSERT INTO [DeviceEmployeeSuccessFullLog] (DataSuccessful, P1) VALUES (@DataSuccessful, @P1)", new { DataSuccessful, P1 });
        public int UpdateIsTransfer(object P0, object TrafficDate, object EmployeeCode) => Execute("UPDATE [DeviceEmployeeSuccessFullLog] SET P0 = @P0, TrafficDate = @TrafficDate WHERE EmployeeCode = @EmployeeCode", new { P0, TrafficDate, EmployeeCode });
    }

    public partial class DeviceEmployeeTableAdapter : TableAdapterBase
    {
        public DS.DeviceEmployeeDataTable GetDevicesIDs(object EmployeeID) => Fill<DS.DeviceEmployeeDataTable>("SELECT * FROM [DeviceEmployee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
    }

    public partial class DeviceExtraTableAdapter : TableAdapterBase
    {
        public DS.DeviceExtraDataTable GetActiveDevices() => Fill<DS.DeviceExtraDataTable>("SELECT * FROM [DeviceExtra]", null);
        public string GetDeviceTimeZone(object ID) => Text("SELECT TimeZone FROM [DeviceExtra] WHERE ID = @ID", new { ID });
    }

    public partial class DeviceParameterExtraTableAdapter : TableAdapterBase
    {
        public DS.DeviceParameterExtraDataTable GetDeviceTypeParameters(int DeviceTypeID) => Fill<DS.DeviceParameterExtraDataTable>("SELECT dp.DeviceID, pp.[Key], dp.Value FROM [DeviceParameter] dp JOIN [PlugInParameter] pp ON pp.ID = dp.ParameterID JOIN [Device] d ON d.ID = dp.DeviceID WHERE d.DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        public DS.DeviceParameterExtraDataTable GetDeviceParameters(object DeviceID) => Fill<DS.DeviceParameterExtraDataTable>("SELECT DeviceID, [Key], Value FROM [DeviceParameterExtra] WHERE DeviceID = @DeviceID", new { DeviceID });
    }

    public partial class DeviceParameterTableAdapter : TableAdapterBase
    {
        public int DeleteByParameterID(object ParameterID) => Execute("DELETE FROM [DeviceParameter] WHERE ParameterID = @ParameterID", new { ParameterID });
        public int DeleteDeviceParameters(object ID) => Execute("DELETE FROM [DeviceParameter] WHERE ID = @ID", new { ID });
        public DS.DeviceParameterDataTable GetDeviceParameters(object ID) => Fill<DS.DeviceParameterDataTable>("SELECT * FROM [DeviceParameter] WHERE ID = @ID", new { ID });
        public int Insert(object TrafiicID, object ByUser, object P2) => Execute("INSERT INTO [DeviceParameter] (TrafiicID, ByUser, P2) VALUES (@TrafiicID, @ByUser, @P2)", new { TrafiicID, ByUser, P2 });
    }

    public partial class DeviceTableAdapter : TableAdapterBase
    {
        /// <summary>Adds the device unless its serial is already there: (new ID, 0), or (0, 1) for a duplicate.</summary>
        public Tuple<int, int> AddDevice(object DeviceSerial, object DeviceTypeID, object Name, object GroupID, object RealTimeTraffic, object DeviceCustomID)
        {
            int? id = Scalar<int>("IF EXISTS (SELECT 1 FROM [Device] WHERE Serial = @DeviceSerial) SELECT -1 ELSE BEGIN INSERT INTO [Device] (Serial, DeviceTypeID, Name, GroupID, RealTimeTraffic, DeviceCustomID, Status, DownloadTraffics) VALUES (@DeviceSerial, @DeviceTypeID, @Name, @GroupID, @RealTimeTraffic, @DeviceCustomID, 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int) END", new { DeviceSerial, DeviceTypeID, Name, GroupID, RealTimeTraffic, DeviceCustomID });
            return id == -1 ? Tuple.Create(0, 1) : Tuple.Create(id.Value, 0);
        }
        public int? CheckUserAccessToDevice(object UserID, object DeviceID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE UserID = @UserID AND DeviceID = @DeviceID", new { UserID, DeviceID });
        public int? CheckUserAccessToDeviceByNullGroup(object DeviceID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE DeviceID = @DeviceID", new { DeviceID });
        public int DeleteDevice(object ID, object TypeID, object Name, object Status, object GroupID) => Execute("DELETE FROM [Device] WHERE ID = @ID AND TypeID = @TypeID AND Name = @Name AND Status = @Status AND GroupID = @GroupID", new { ID, TypeID, Name, Status, GroupID });
        public int? GetCountByGroupID(object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE GroupID = @GroupID", new { GroupID });
        public DS.DeviceDataTable GetDataByGroupIDAndOrderByName(object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE GroupID = @GroupID AND Start = @Start AND End = @End", new { GroupID, Start, End });
        public DS.DeviceDataTable GetDeviceByUnionTypeOrderByName(object GroupID, object UserID, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE GroupID = @GroupID AND UserID = @UserID AND Start = @Start AND End = @End", new { GroupID, UserID, Start, End });
        public int? GetDeviceCount() => Scalar<int>("SELECT COUNT(*) FROM [Device]", null);
        public int? GetDeviceGroup(object Key) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE Key = @Key", new { Key });
        public bool? GetDeviceStatus(object DeviceID) => Scalar<bool>("SELECT Status FROM [Device] WHERE DeviceID = @DeviceID", new { DeviceID });
        public int? GetDuplicateDevice(object Name, object P1) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE Name = @Name AND P1 = @P1", new { Name, P1 });
        public int? GetFilterdDevicesByAccessSubgroupCount(object TypeID, object DeviceID, object Name, object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE TypeID = @TypeID AND DeviceID = @DeviceID AND Name = @Name AND GroupID = @GroupID AND UserID = @UserID", new { TypeID, DeviceID, Name, GroupID, UserID });
        public int? GetFilterdDevicesSubgroupCount(object DeviceID, object Name, object TypeID, object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND TypeID = @TypeID AND GroupID = @GroupID", new { DeviceID, Name, TypeID, GroupID });
        public DS.DeviceDataTable GetFilteredDeviceByAccessPages(object DeviceID, object Name, object GroupID, object TypeID, object UserID, object HasNullAccess, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND GroupID = @GroupID AND TypeID = @TypeID AND UserID = @UserID AND HasNullAccess = @HasNullAccess AND Start = @Start AND End = @End", new { DeviceID, Name, GroupID, TypeID, UserID, HasNullAccess, Start, End });
        public DS.DeviceDataTable GetFilteredDeviceByAccessSubGroupPages(object DeviceID, object Name, object GroupID, object TypeID, object UserID, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND GroupID = @GroupID AND TypeID = @TypeID AND UserID = @UserID AND Start = @Start AND End = @End", new { DeviceID, Name, GroupID, TypeID, UserID, Start, End });
        public DS.DeviceDataTable GetFilteredDevices(object DeviceID, object P1, object P2, object P3) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE DeviceID = @DeviceID AND P1 = @P1 AND P2 = @P2 AND P3 = @P3", new { DeviceID, P1, P2, P3 });
        public int? GetFilteredDevicesByAccessCount(object DeviceID, object Name, object GroupID, object TypeID, object HasNullAccess, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND GroupID = @GroupID AND TypeID = @TypeID AND HasNullAccess = @HasNullAccess AND UserID = @UserID", new { DeviceID, Name, GroupID, TypeID, HasNullAccess, UserID });
        public int? GetFilteredDevicesCount(object DeviceID, object Name, object TypeID, object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND TypeID = @TypeID AND GroupID = @GroupID", new { DeviceID, Name, TypeID, GroupID });
        public DS.DeviceDataTable GetFilteredDevicesPaging(object DeviceID, object Name, object TypeID, object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND TypeID = @TypeID AND GroupID = @GroupID AND Start = @Start AND End = @End", new { DeviceID, Name, TypeID, GroupID, Start, End });
        public DS.DeviceDataTable GetFilteredDevicesSubGroupPaging(object DeviceID, object Name, object TypeID, object GroupID, object Start, object End) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE DeviceID = @DeviceID AND Name = @Name AND TypeID = @TypeID AND GroupID = @GroupID AND Start = @Start AND End = @End", new { DeviceID, Name, TypeID, GroupID, Start, End });
        public int? GetGroupCountForUnion(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Device] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        public DS.DeviceDataTable GetGroupDevices(object GroupID) => Fill<DS.DeviceDataTable>("SELECT * FROM [Device] WHERE GroupID = @GroupID", new { GroupID });
        public int InsertDevice(object TypeID, object Name, object Status, object GroupID, object DownloadTraffics, object Id, object DeviceCustomID, object RealTimeTraffic, object UpdatedDeviceTimePeriodically) => Execute("INSERT INTO [Device] (TypeID, Name, Status, GroupID, DownloadTraffics, Id, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically) VALUES (@TypeID, @Name, @Status, @GroupID, @DownloadTraffics, @Id, @DeviceCustomID, @RealTimeTraffic, @UpdatedDeviceTimePeriodically)", new { TypeID, Name, Status, GroupID, DownloadTraffics, Id, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically });
        public int SetDeviceGroup(object GroupID, object ID) => Execute("UPDATE [Device] SET GroupID = @GroupID WHERE ID = @ID", new { GroupID, ID });
        public int SetDeviceStatus(object Status, object DeviceID) => Execute("UPDATE [Device] SET Status = @Status WHERE DeviceID = @DeviceID", new { Status, DeviceID });
        public int SynchronizeDevicesInSameGroup(object PlugInParameterID, object P1, object GroupID, object UserID) => Execute("UPDATE [Device] SET PlugInParameterID = @PlugInParameterID, P1 = @P1, GroupID = @GroupID WHERE UserID = @UserID", new { PlugInParameterID, P1, GroupID, UserID });
        public int UpdateDevice(object TypeID, object Name, object Status, object GroupID, object DownloadTraffics, object Id, object DeviceCustomID, object RealTimeTraffic, object UpdatedDeviceTimePeriodically, object ID, object TypeID2, object Name2, object Status2, object DownloadTraffics2, object GroupID2, object DeviceCustomID2, object RealTimeTraffic2, object UpdatedDeviceTimePeriodically2) => Execute("UPDATE [Device] SET TypeID = @TypeID, Name = @Name, Status = @Status, GroupID = @GroupID, DownloadTraffics = @DownloadTraffics, Id = @Id, DeviceCustomID = @DeviceCustomID, RealTimeTraffic = @RealTimeTraffic, UpdatedDeviceTimePeriodically = @UpdatedDeviceTimePeriodically, ID = @ID, TypeID2 = @TypeID2, Name2 = @Name2, Status2 = @Status2, DownloadTraffics2 = @DownloadTraffics2, GroupID2 = @GroupID2, DeviceCustomID2 = @DeviceCustomID2, RealTimeTraffic2 = @RealTimeTraffic2 WHERE UpdatedDeviceTimePeriodically2 = @UpdatedDeviceTimePeriodically2", new { TypeID, Name, Status, GroupID, DownloadTraffics, Id, DeviceCustomID, RealTimeTraffic, UpdatedDeviceTimePeriodically, ID, TypeID2, Name2, Status2, DownloadTraffics2, GroupID2, DeviceCustomID2, RealTimeTraffic2, UpdatedDeviceTimePeriodically2 });
        public DS.GeneralUserAccessDataTable UsingDeviceByGroupAccessAndPages(object GroupID, object UserID, object Start, object End) => Fill<DS.GeneralUserAccessDataTable>("SELECT DeviceID, DeviceName, DeviceDeviceCustomID FROM (SELECT d.ID AS DeviceID, d.Name AS DeviceName, d.DeviceCustomID AS DeviceDeviceCustomID, ROW_NUMBER() OVER (ORDER BY d.Name) AS RowNumber FROM [Device] d JOIN [GroupAccess] a ON a.GroupID = d.GroupID WHERE d.GroupID = @GroupID AND a.UserID = @UserID) p WHERE RowNumber > @Start AND RowNumber <= @End", new { GroupID, UserID, Start, End });
    }

    public partial class DeviceTypeTableAdapter : TableAdapterBase
    {
        public int ClearUselessDevieTypes() => Execute("DELETE FROM [DeviceType] WHERE ID NOT IN (SELECT DeviceTypeID FROM [Device])", null);
        public DS.DeviceTypeDataTable GetDeviceTypeByPlugInKey(object PlugInKey) => Fill<DS.DeviceTypeDataTable>("SELECT * FROM [DeviceType] WHERE PlugInKey = @PlugInKey", new { PlugInKey });
        public string GetDeviceTypePlugInKey(object ID) => Text("SELECT PlugInKey FROM [DeviceType] WHERE ID = @ID", new { ID });
        public DS.DeviceTypeDataTable GetFilteredDeviceTypes(object ID) => Fill<DS.DeviceTypeDataTable>("SELECT * FROM [DeviceType] WHERE ID = @ID", new { ID });
        public int? InsertDeviceType(object Description, object PlugInKey) => Scalar<int>("INSERT INTO [DeviceType] (Description, PlugInKey) VALUES (@Description, @PlugInKey); SELECT CAST(SCOPE_IDENTITY() AS int)", new { Description, PlugInKey });
        public int UpdateDeviceType(object Description, object PlugInKey, object ID) => Execute("UPDATE [DeviceType] SET Description = @Description, PlugInKey = @PlugInKey WHERE ID = @ID", new { Description, PlugInKey, ID });
    }

    public partial class EmployeeCodeChangeDeviceTableAdapter : TableAdapterBase
    {
        public int InsertECCD(object EmployeeCodeChangeID, object P1, object P2, object P3, object ID) => Execute("INSERT INTO [EmployeeCodeChangeDevice] (EmployeeCodeChangeID, P1, P2, P3, ID) VALUES (@EmployeeCodeChangeID, @P1, @P2, @P3, @ID)", new { EmployeeCodeChangeID, P1, P2, P3, ID });
    }

    public partial class EmployeeCodeChangeTableAdapter : TableAdapterBase
    {
        public int InsertECC(object EmployeeID, object EmployeeCode, object System, object State) => Execute("INSERT INTO [EmployeeCodeChange] (EmployeeID, EmployeeCode, System, State) VALUES (@EmployeeID, @EmployeeCode, @System, @State)", new { EmployeeID, EmployeeCode, System, State });
    }

    public partial class EmployeeExtraInfoTableAdapter : TableAdapterBase
    {
        public int? CheckPassword(object UserName, object Password) => Scalar<int>("SELECT COUNT(*) FROM [EmployeeExtraInfo] WHERE UserName = @UserName AND Password = @Password", new { UserName, Password });
        public int DeleteEmployeeExtraInfo(object EmployeeID, object UserName, object Password, object IsLocked, object PersonnelCode, object Gender, object Email, object ThumbImage) => Execute("DELETE FROM [EmployeeExtraInfo] WHERE EmployeeID = @EmployeeID AND UserName = @UserName AND Password = @Password AND IsLocked = @IsLocked AND PersonnelCode = @PersonnelCode AND Gender = @Gender AND Email = @Email AND ThumbImage = @ThumbImage", new { EmployeeID, UserName, Password, IsLocked, PersonnelCode, Gender, Email, ThumbImage });
        public DS.EmployeeExtraInfoDataTable GetEmployeeExtraInfo(object EmployeeID) => Fill<DS.EmployeeExtraInfoDataTable>("SELECT * FROM [EmployeeExtraInfo] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public DS.EmployeeExtraInfoDataTable GetEmployeeExtraInfoByUserName(object UserName) => Fill<DS.EmployeeExtraInfoDataTable>("SELECT * FROM [EmployeeExtraInfo] WHERE UserName = @UserName", new { UserName });
        public int InsertEmployeeExtraInfo(object UserName, object Password, object PersonnelCode, object Gender, object Email, object ThumbImage) => Execute("INSERT INTO [EmployeeExtraInfo] (UserName, Password, PersonnelCode, Gender, Email, ThumbImage) VALUES (@UserName, @Password, @PersonnelCode, @Gender, @Email, @ThumbImage)", new { UserName, Password, PersonnelCode, Gender, Email, ThumbImage });
        public int SetEmployeeDataToLock(object P0, object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET P0 = @P0 WHERE EmployeeID = @EmployeeID", new { P0, EmployeeID });
        public int UpdateEmployeeExtraInfo(object UserName, object Password, object IsLocked, object PersonnelCode, object Gender, object Email, object ThumbImage, object EmployeeID, object ThumbImage2, object Email2, object Gender2, object PersonnelCode2, object IsLocked2, object Password2, object UserName2) => Execute("UPDATE [EmployeeExtraInfo] SET UserName = @UserName, Password = @Password, IsLocked = @IsLocked, PersonnelCode = @PersonnelCode, Gender = @Gender, Email = @Email, ThumbImage = @ThumbImage, EmployeeID = @EmployeeID, ThumbImage2 = @ThumbImage2, Email2 = @Email2, Gender2 = @Gender2, PersonnelCode2 = @PersonnelCode2, IsLocked2 = @IsLocked2, Password2 = @Password2 WHERE UserName2 = @UserName2", new { UserName, Password, IsLocked, PersonnelCode, Gender, Email, ThumbImage, EmployeeID, ThumbImage2, Email2, Gender2, PersonnelCode2, IsLocked2, Password2, UserName2 });
        public int UpdateEmployeeFailData(object P0, object P1, object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET P0 = @P0, P1 = @P1 WHERE EmployeeID = @EmployeeID", new { P0, P1, EmployeeID });
        public int UpdateEmployeeLockData(object EmployeeID) => Execute("UPDATE [EmployeeExtraInfo] SET EmployeeID = @EmployeeID WHERE EmployeeID = @EmployeeID", new { EmployeeID });
    }

    public partial class EmployeeGroupTableAdapter : TableAdapterBase
    {
        public int DeleteEmployeeGroups(object EmployeeID, object UserID) => Execute("DELETE FROM [EmployeeGroup] WHERE EmployeeID = @EmployeeID AND UserID = @UserID", new { EmployeeID, UserID });
        public int DeleteEmployeeGroupsAdmin(object EmployeeID) => Execute("DELETE FROM [EmployeeGroup] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public DS.EmployeeGroupDataTable GetEmployeeGroups(object ID) => Fill<DS.EmployeeGroupDataTable>("SELECT * FROM [EmployeeGroup] WHERE ID = @ID", new { ID });
        public int InsertGroupEmployee(object EmployeeID, object GroupID) => Execute("INSERT INTO [EmployeeGroup] (EmployeeID, GroupID) VALUES (@EmployeeID, @GroupID)", new { EmployeeID, GroupID });
    }

    public partial class EmployeeSetTableAdapter : TableAdapterBase
    {
        public int DeleteEmployeeDeviceGroups(object EmployeeID, object UserID) => Execute("DELETE FROM [EmployeeSet] WHERE EmployeeID = @EmployeeID AND UserID = @UserID", new { EmployeeID, UserID });
        public int DeleteEmployeeDevices(object EmployeeID) => Execute("DELETE FROM [EmployeeSet] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public int InsertEmployeeDevice(object EmployeeGroups, object Employee_Id) => Execute("INSERT INTO [EmployeeSet] (EmployeeGroups, Employee_Id) VALUES (@EmployeeGroups, @Employee_Id)", new { EmployeeGroups, Employee_Id });
        public int InsertEmployeeDeviceGroup(object Employee_Id, object DeviceID, object UserID) => Execute("INSERT INTO [EmployeeSet] (Employee_Id, DeviceID, UserID) VALUES (@Employee_Id, @DeviceID, @UserID)", new { Employee_Id, DeviceID, UserID });
    }

    public partial class EmployeeTableAdapter : TableAdapterBase
    {
        public int? CheckUserHasAccessEmployee(object EmployeeID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE EmployeeID = @EmployeeID AND UserID = @UserID", new { EmployeeID, UserID });
        public int? CheckUserHasAccessEmployeeByNullGroup(object EmployeeID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public int? CheckUserHasAccessEmployeeParent(object EmployeeID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE EmployeeID = @EmployeeID AND UserID = @UserID", new { EmployeeID, UserID });
        public int? CheckUserHasAccessEmployeeParentByNullGroup(object EmployeeID) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public DS.EmployeeDataTable GetEmployee(object EmployeeID) => Fill<DS.EmployeeDataTable>("SELECT * FROM [Employee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public DS.EmployeeDataTable GetEmployeeByCode(object EmployeeCode) => Fill<DS.EmployeeDataTable>("SELECT * FROM [Employee] WHERE EmployeeCode = @EmployeeCode", new { EmployeeCode });
        public DS.EmployeeDataTable GetEmployeeByIdEmployee(object EmployeeID) => Fill<DS.EmployeeDataTable>("SELECT * FROM [Employee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public int? GetEmployeeIDByCode(object EmployeeCode) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE EmployeeCode = @EmployeeCode", new { EmployeeCode });
        public DS.EmployeeSettingDataTable GetEmployeeSettingByIdEmployee(object EmployeeID) => Fill<DS.EmployeeSettingDataTable>("SELECT UniqueDeviceType, RowOrder, [Order] FROM [EmployeeSetting] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public bool? GetEmployeeStatus(object EmployeeID) => Scalar<bool>("SELECT Status FROM [Employee] WHERE EmployeeID = @EmployeeID", new { EmployeeID });
        public DS.EmployeeDataTable GetEmployees() => Fill<DS.EmployeeDataTable>("SELECT * FROM [Employee]", null);
        public int InsertEmployee(object P0, object P1, object P2, object P3) => Execute("INSERT INTO [Employee] (P0, P1, P2, P3) VALUES (@P0, @P1, @P2, @P3)", new { P0, P1, P2, P3 });
        public int InsertEmployee(object P0, object P1, object P2, object P3, object P4, object P5, object P6, object P7) => Execute("INSERT INTO [Employee] (P0, P1, P2, P3, P4, P5, P6, P7) VALUES (@P0, @P1, @P2, @P3, @P4, @P5, @P6, @P7)", new { P0, P1, P2, P3, P4, P5, P6, P7 });
        public int InsertEmployee(object IsUserTemporal, object UserPrivilege, object Code, object FristName, object MidName, object LastName, object CardNumber, object AccessLevel, object IsActive, object ActiveDate, object ExpireDate, object MaxUseCount) => Execute("INSERT INTO [Employee] (IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount) VALUES (@IsUserTemporal, @UserPrivilege, @Code, @FristName, @MidName, @LastName, @CardNumber, @AccessLevel, @IsActive, @ActiveDate, @ExpireDate, @MaxUseCount)", new { IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount });
        public int? IsEmployeeCodeExist(object NewCode) => Scalar<int>("SELECT COUNT(*) FROM [Employee] WHERE NewCode = @NewCode", new { NewCode });
        public DS.EmployeeDataTable SearchEmployeeByCode(object Code) => Fill<DS.EmployeeDataTable>("SELECT * FROM [Employee] WHERE Code = @Code", new { Code });
        public DS.SelectempolyeeByParentIDDataTable SelectempolyeeByParentID(object EmployeeID) => Fill<DS.SelectempolyeeByParentIDDataTable>("SELECT ID AS EntityID, Code, FullName AS Name FROM [Employee] WHERE ParentID = @EmployeeID", new { EmployeeID });
        public int UpdateEmployee(object P0, object P1, object P2, object P3, object P4, object P5, object P6, object P7, object P8, object P9) => Execute("UPDATE [Employee] SET P0 = @P0, P1 = @P1, P2 = @P2, P3 = @P3, P4 = @P4, P5 = @P5, P6 = @P6, P7 = @P7, P8 = @P8 WHERE P9 = @P9", new { P0, P1, P2, P3, P4, P5, P6, P7, P8, P9 });
        public int UpdateEmployee(object IsUserTemporal, object UserPrivilege, object Code, object FristName, object MidName, object LastName, object CardNumber, object AccessLevel, object IsActive, object ActiveDate, object ExpireDate, object MaxUseCount, object EmployeeID, object IsUserTemporal2, object UserPrivilege2, object Code2, object FristName2, object MidName2, object LastName2, object CardNumber2, object AccessLevel2, object IsActive2, object ActiveDate2, object ExpireDate2, object MaxUseCount2, object Timestamp) => Execute("UPDATE [Employee] SET IsUserTemporal = @IsUserTemporal, UserPrivilege = @UserPrivilege, Code = @Code, FristName = @FristName, MidName = @MidName, LastName = @LastName, CardNumber = @CardNumber, AccessLevel = @AccessLevel, IsActive = @IsActive, ActiveDate = @ActiveDate, ExpireDate = @ExpireDate, MaxUseCount = @MaxUseCount, EmployeeID = @EmployeeID, IsUserTemporal2 = @IsUserTemporal2, UserPrivilege2 = @UserPrivilege2, Code2 = @Code2, FristName2 = @FristName2, MidName2 = @MidName2, LastName2 = @LastName2, CardNumber2 = @CardNumber2, AccessLevel2 = @AccessLevel2, IsActive2 = @IsActive2, ActiveDate2 = @ActiveDate2, ExpireDate2 = @ExpireDate2, MaxUseCount2 = @MaxUseCount2 WHERE Timestamp = @Timestamp", new { IsUserTemporal, UserPrivilege, Code, FristName, MidName, LastName, CardNumber, AccessLevel, IsActive, ActiveDate, ExpireDate, MaxUseCount, EmployeeID, IsUserTemporal2, UserPrivilege2, Code2, FristName2, MidName2, LastName2, CardNumber2, AccessLevel2, IsActive2, ActiveDate2, ExpireDate2, MaxUseCount2, Timestamp });
        public int UpdateEmployeeCode(object NewCode, object Code) => Execute("UPDATE [Employee] SET NewCode = @NewCode WHERE Code = @Code", new { NewCode, Code });
        public int UpdateEmployeeStatus(object IsActive, object EmployeeID, object Timestamp) => Execute("UPDATE [Employee] SET IsActive = @IsActive, EmployeeID = @EmployeeID WHERE Timestamp = @Timestamp", new { IsActive, EmployeeID, Timestamp });
        public int UpdateTimestamp(object EmployeeID, object Timestamp) => Execute("UPDATE [Employee] SET EmployeeID = @EmployeeID WHERE Timestamp = @Timestamp", new { EmployeeID, Timestamp });
    }

    public partial class GeneralUserAccessTableAdapter : TableAdapterBase
    {
        public int? GetCountDevicesByAccess(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [GeneralUserAccess] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        public DS.GeneralUserAccessDataTable GetDeviceByUnionTypeAccess(object GroupID, object UserID, object Start, object End) => Fill<DS.GeneralUserAccessDataTable>("SELECT * FROM [GeneralUserAccess] WHERE GroupID = @GroupID AND UserID = @UserID AND Start = @Start AND End = @End", new { GroupID, UserID, Start, End });
        public int? GetDevicesCount(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [GeneralUserAccess] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        public DS.GeneralUserAccessDataTable GetGroupsAccess(object P0, object UserID) => Fill<DS.GeneralUserAccessDataTable>("SELECT * FROM [GeneralUserAccess] WHERE P0 = @P0 AND UserID = @UserID", new { P0, UserID });
    }

    public partial class GroupAccessTableAdapter : TableAdapterBase
    {
        public int? CheckUserHasAccessGroup(object UserID, object GroupID) => Scalar<int>("SELECT COUNT(*) FROM [GroupAccess] WHERE UserID = @UserID AND GroupID = @GroupID", new { UserID, GroupID });
        public int DeleteUserGroups(object UserID) => Execute("DELETE FROM [GroupAccess] WHERE UserID = @UserID", new { UserID });
        public DS.GroupAccessDataTable GetGroupsAccesses() => Fill<DS.GroupAccessDataTable>("SELECT * FROM [GroupAccess]", null);
        public DS.GroupAccessDataTable GetUserGroups(object UserID) => Fill<DS.GroupAccessDataTable>("SELECT UserID, GroupID FROM [GroupAccess] WHERE UserID = @UserID", new { UserID });
        public int Insert(object UserID, object GroupID) => Execute("INSERT INTO [GroupAccess] (UserID, GroupID) VALUES (@UserID, @GroupID)", new { UserID, GroupID });
    }

    public partial class GroupExTableAdapter : TableAdapterBase
    {
        public DS.GroupExDataTable GetGroups(object GroupID, object ParentID, object Name, object UserID) => Fill<DS.GroupExDataTable>("SELECT * FROM [GroupEx] WHERE GroupID = @GroupID AND ParentID = @ParentID AND Name = @Name AND UserID = @UserID", new { GroupID, ParentID, Name, UserID });
    }

    public partial class GroupTableAdapter : TableAdapterBase
    {
        public int DeleteGroup(object ID, object Name, object ParentID) => Execute("DELETE FROM [Group] WHERE ID = @ID AND Name = @Name AND ParentID = @ParentID", new { ID, Name, ParentID });
        public int? GetCountGroupForUser(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Group] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        public int? GetCountReadbleGroupFor(object GroupID, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Group] WHERE GroupID = @GroupID AND UserID = @UserID", new { GroupID, UserID });
        public int? GetDuplicateGroup(object Name, object ID, object ParentID) => Scalar<int>("SELECT COUNT(*) FROM [Group] WHERE Name = @Name AND ID = @ID AND ParentID = @ParentID", new { Name, ID, ParentID });
        public DS.GroupDataTable GetFilteredGroups(object P0, object ID, object P2, object UserID) => Fill<DS.GroupDataTable>("SELECT * FROM [Group] WHERE P0 = @P0 AND ID = @ID AND P2 = @P2 AND UserID = @UserID", new { P0, ID, P2, UserID });
        public DS.GroupDataTable GetGroups() => Fill<DS.GroupDataTable>("SELECT ID, Name, ParentID, SchedulingData, PublicMessage FROM [Group]");
        public int InsertGroup(object Name, object ParentID, object Serialize, object PublicMessage) => Execute("INSERT INTO [Group] (Name, ParentID, Serialize, PublicMessage) VALUES (@Name, @ParentID, @Serialize, @PublicMessage)", new { Name, ParentID, Serialize, PublicMessage });
        public int UpdateGroup(object Name, object ParentID, object Serialize, object PublicMessage, object ID, object Name2, object ParentID2) => Execute("UPDATE [Group] SET Name = @Name, ParentID = @ParentID, Serialize = @Serialize, PublicMessage = @PublicMessage, ID = @ID, Name2 = @Name2 WHERE ParentID2 = @ParentID2", new { Name, ParentID, Serialize, PublicMessage, ID, Name2, ParentID2 });
    }

    public partial class IdentificationInfoExtraTableAdapter : TableAdapterBase
    {
    }

    public partial class IdentificationInfoTableAdapter : TableAdapterBase
    {
        public int? ExistIdentificationInfo(object EmpId, object P1, object IdentificationType, object IdentificationData) => Scalar<int>("SELECT COUNT(*) FROM [IdentificationInfo] WHERE EmpId = @EmpId AND P1 = @P1 AND IdentificationType = @IdentificationType AND IdentificationData = @IdentificationData", new { EmpId, P1, IdentificationType, IdentificationData });
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationInfos(object EmployeeID, object P1) => Fill<DS.IdentificationInfoDataTable>("SELECT * FROM [IdentificationInfo] WHERE EmployeeID = @EmployeeID AND P1 = @P1", new { EmployeeID, P1 });
        public DS.IdentificationInfoDataTable GetEmployeeIdentificationInfosByCategory(object IdentificationInfoTypeID, object CategoryID) => Fill<DS.IdentificationInfoDataTable>("SELECT Data, EmployeeID, IdentificationInfoTypeID FROM [IdentificationInfo] WHERE IdentificationInfoTypeID = @IdentificationInfoTypeID AND CategoryID = @CategoryID", new { IdentificationInfoTypeID, CategoryID });
    }

    public partial class LogOnTableAdapter : TableAdapterBase
    {
        public int InsertDeviceLogOn(object ID, object IPAddress, object Port, object P3) => Execute("INSERT INTO [LogOn] (ID, IPAddress, Port, P3) VALUES (@ID, @IPAddress, @Port, @P3)", new { ID, IPAddress, Port, P3 });
    }

    public partial class LogTableAdapter : TableAdapterBase
    {
        public int DeleteAllLogs() => Execute("DELETE FROM [Log]", null);
        public DS.LogDataTable GetFilteredLogs(object EntityID, object ActionID, object StartDate, object EndDate, object Description, object UserID) => Fill<DS.LogDataTable>("SELECT * FROM [Log] WHERE EntityID = @EntityID AND ActionID = @ActionID AND StartDate = @StartDate AND EndDate = @EndDate AND Description = @Description AND UserID = @UserID", new { EntityID, ActionID, StartDate, EndDate, Description, UserID });
        public int? GetFilteredLogsCount(object EntityID, object ActionID, object StartDate, object EndDate, object Description, object UserID) => Scalar<int>("SELECT COUNT(*) FROM [Log] WHERE EntityID = @EntityID AND ActionID = @ActionID AND StartDate = @StartDate AND EndDate = @EndDate AND Description = @Description AND UserID = @UserID", new { EntityID, ActionID, StartDate, EndDate, Description, UserID });
        public int InsertLog(object UserID, object Entity, object Action, object P3, object Address, object Empty, object DescriptionAction) => Execute("INSERT INTO [Log] (UserID, Entity, Action, P3, Address, Empty, DescriptionAction) VALUES (@UserID, @Entity, @Action, @P3, @Address, @Empty, @DescriptionAction)", new { UserID, Entity, Action, P3, Address, Empty, DescriptionAction });
    }

    public partial class MethodAccessTableAdapter : TableAdapterBase
    {
        public int? UserHasAccess(int MethodID, int UserID) => Scalar<int>("SELECT COUNT(*) FROM [MethodAccess] ma JOIN [AccessTemplateDetail] d ON d.AccessID = ma.AccessID JOIN [User] u ON u.AccessTemplateID = d.AccessTemplateID WHERE ma.MethodID = @MethodID AND u.ID = @UserID", new { MethodID, UserID });
    }

    public partial class PlugInParameterTableAdapter : TableAdapterBase
    {
        public int ClearUselessPlugInParameters() => Execute("DELETE FROM [PlugInParameter] WHERE DeviceTypeID NOT IN (SELECT DeviceTypeID FROM [Device])", null);
        public int DeleteByParameterIDDeviceTypeID(object ID, object DeviceTypeID) => Execute("DELETE FROM [PlugInParameter] WHERE ID = @ID AND DeviceTypeID = @DeviceTypeID", new { ID, DeviceTypeID });
        public DS.PlugInParameterDataTable GetDeviceTypePlugInParameters(object DeviceTypeID) => Fill<DS.PlugInParameterDataTable>("SELECT * FROM [PlugInParameter] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        public int InsertPlugInParameter(object DeviceTypeID, object Key, object Description, object DefaultValue) => Execute("INSERT INTO [PlugInParameter] (DeviceTypeID, [Key], Description, DefaultValue) VALUES (@DeviceTypeID, @Key, @Description, @DefaultValue)", new { DeviceTypeID, Key, Description, DefaultValue });
        public int UpdatePlugInParameter(object Description, object DefaultValue, object ID) => Execute("UPDATE [PlugInParameter] SET Description = @Description, DefaultValue = @DefaultValue WHERE ID = @ID", new { Description, DefaultValue, ID });
    }

    public partial class SettingsTableAdapter : TableAdapterBase
    {
        public int? CheckSettings() => Scalar<int>("SELECT COUNT(*) FROM [Settings]");
        public DS.SettingsDataTable GetSetting(string Name) => Fill<DS.SettingsDataTable>("SELECT Name, Value FROM [Settings] WHERE Name = @Name", new { Name });
        public DS.SettingsDataTable GetSettings() => Fill<DS.SettingsDataTable>("SELECT Name, Value FROM [Settings]");
        public int InsertSetting(string Value, string Description, string Name) => Execute("INSERT INTO [Settings] (Name, Value, Description) VALUES (@Name, @Value, @Description)", new { Value, Description, Name });
        public int ResetSetting() => Execute("UPDATE [Settings] SET Value = DefaultValue WHERE DefaultValue IS NOT NULL");
        public int UpdateSetting(string Value, string Name) => Execute("UPDATE [Settings] SET Value = @Value WHERE Name = @Name", new { Value, Name });
        public int SetSetting(object Setting) => Execute("UPDATE [Settings] SET Value = @Value WHERE Name = @Name", new { Value = Setting?.ToString(), Name = "Setting" });
    }

    public partial class TrafficBatchTableAdapter : TableAdapterBase
    {
        public int Insert(object TrafiicID, object ByUser, object P2) => Execute("INSERT INTO [TrafficBatch] (TrafiicID, ByUser, P2) VALUES (@TrafiicID, @ByUser, @P2)", new { TrafiicID, ByUser, P2 });
        public int MD_sp_InsertTraffic(object TypeID, object Days, object Hours, object Minutes, object DeviceID, object P5, object ParameterID, object P7, object TrafiicID) => Execute("UPDATE [TrafficBatch] SET TypeID = @TypeID, Days = @Days, Hours = @Hours, Minutes = @Minutes, DeviceID = @DeviceID, P5 = @P5, ParameterID = @ParameterID, P7 = @P7 WHERE TrafiicID = @TrafiicID", new { TypeID, Days, Hours, Minutes, DeviceID, P5, ParameterID, P7, TrafiicID });
    }

    public partial class TypeMappingTableAdapter : TableAdapterBase
    {
        public int DeleteDeviceTypeMappings(object DeviceTypeID) => Execute("DELETE FROM [TypeMapping] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        public DS.TypeMappingDataTable GetDeviceTypeTypeMappings(object DeviceTypeID) => Fill<DS.TypeMappingDataTable>("SELECT * FROM [TypeMapping] WHERE DeviceTypeID = @DeviceTypeID", new { DeviceTypeID });
        public int InsertTypeMapping(object DeviceTypeID, object CustomTrafficTypeCode, object TrafficTypeID, object TrafficTypeCode) => Execute("INSERT INTO [TypeMapping] (DeviceTypeID, CustomeTrafficTypeCode, TrafficTypeID, TrafficTypeCode) VALUES (@DeviceTypeID, @CustomTrafficTypeCode, @TrafficTypeID, @TrafficTypeCode)", new { DeviceTypeID, CustomTrafficTypeCode, TrafficTypeID, TrafficTypeCode });
    }

    public partial class TypeTableAdapter : TableAdapterBase
    {
        public int? GetTypeID(object DeviceTypeName) => Scalar<int>("SELECT ID FROM [DeviceType] WHERE PlugInKey = @DeviceTypeName", new { DeviceTypeName });
    }

    public partial class UserExtraTableAdapter : TableAdapterBase
    {
        private const string Columns = "ID, UserName, Token, TokenHit, HasNullAccess, IsActive, IsLocked, FailCount, LastFailDate, LastLockoutDate";
        public int? CheckPassword(string UserName, byte[] Password) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE UserName = @UserName AND Password = @Password", new { UserName, Password });
        public DS.UserExtraDataTable GetExtraUsers() => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User]");
        public DS.UserExtraDataTable GetUserByToken(byte[] Token) => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User] WHERE Token = @Token", new { Token });
        public DS.UserExtraDataTable GetUserExtraByUserName(string UserName) => Fill<DS.UserExtraDataTable>("SELECT " + Columns + " FROM [User] WHERE UserName = @UserName", new { UserName });
        public int SetUserDataToLock(DateTime LastLockoutDate, int ID) => Execute("UPDATE [User] SET IsLocked = 1, LastLockoutDate = @LastLockoutDate WHERE ID = @ID", new { LastLockoutDate, ID });
        public int UpdateUserFailData(DateTime? LastFailDate, byte FailCount, int ID) => Execute("UPDATE [User] SET LastFailDate = @LastFailDate, FailCount = @FailCount WHERE ID = @ID", new { LastFailDate, FailCount, ID });
        public int UpdateUserLockData(int ID) => Execute("UPDATE [User] SET IsLocked = 0, FailCount = 0, LastFailDate = NULL WHERE ID = @ID", new { ID });
        public int UpdateUserToken(byte[] TokenHit, byte[] Token, string UserName) => Execute("UPDATE [User] SET TokenHit = @TokenHit, Token = @Token WHERE UserName = @UserName", new { TokenHit, Token, UserName });
    }

    public partial class UserTableAdapter : TableAdapterBase
    {
        public int Delete(object ID, object Timestamp) => Execute("DELETE FROM [User] WHERE ID = @ID AND Timestamp = @Timestamp", new { ID, Timestamp });
        public int? GetDuplicateUser(object UserName, object ID) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE UserName = @UserName AND (@ID IS NULL OR ID <> @ID)", new { UserName, ID });
        public DS.UserDataTable GetFilteredUsers(object ID, object FirstName, object LastName, object IsActive, object IsLocked) => Fill<DS.UserDataTable>("SELECT ID, FirstName, LastName, UserName, IsActive, IsLocked, AccessTemplateID, HasNullAccess, Timestamp FROM [User] WHERE (@ID IS NULL OR ID = @ID) AND (@FirstName IS NULL OR FirstName LIKE '%' + @FirstName + '%') AND (@LastName IS NULL OR LastName LIKE '%' + @LastName + '%') AND (@IsActive IS NULL OR IsActive = @IsActive) AND (@IsLocked IS NULL OR IsLocked = @IsLocked)", new { ID, FirstName, LastName, IsActive, IsLocked });
        public int? GetFilteredUsersCount(object ID, object FirstName, object LastName, object IsActive, object IsLocked) => Scalar<int>("SELECT COUNT(*) FROM [User] WHERE (@ID IS NULL OR ID = @ID) AND (@FirstName IS NULL OR FirstName LIKE '%' + @FirstName + '%') AND (@LastName IS NULL OR LastName LIKE '%' + @LastName + '%') AND (@IsActive IS NULL OR IsActive = @IsActive) AND (@IsLocked IS NULL OR IsLocked = @IsLocked)", new { ID, FirstName, LastName, IsActive, IsLocked });
        public DS.UserDataTable GetUser(object ID) => Fill<DS.UserDataTable>("SELECT * FROM [User] WHERE ID = @ID", new { ID });
        public bool? GetUserStatus(object OperatorID) => Scalar<bool>("SELECT IsActive FROM [User] WHERE ID = @OperatorID", new { OperatorID });
        public int? InsertUser(object FirstName, object LastName, object UserName, object Password, object IsActive, object IsLocked, object AccessTemplateID, object HasNullAccess) => Scalar<int>("INSERT INTO [User] (FirstName, LastName, UserName, Password, IsActive, IsLocked, AccessTemplateID, HasNullAccess) VALUES (@FirstName, @LastName, @UserName, @Password, @IsActive, @IsLocked, @AccessTemplateID, @HasNullAccess); SELECT CAST(SCOPE_IDENTITY() AS int)", new { FirstName, LastName, UserName, Password, IsActive, IsLocked, AccessTemplateID, HasNullAccess });
        public int Logout(object UserID, object Token) => Execute("UPDATE [User] SET Token = NULL, TokenHit = NULL WHERE ID = @UserID AND Token = @Token", new { UserID, Token });
        public int UpdateOperatorStatus(object IsActive, object OperatorID, object Timestamp) => Execute("UPDATE [User] SET IsActive = @IsActive WHERE ID = @OperatorID AND Timestamp = @Timestamp", new { IsActive, OperatorID, Timestamp });
        public int UpdatePassword(object NewPassword, object OldPassword, object OperatorID) => Execute("UPDATE [User] SET Password = @NewPassword WHERE ID = @OperatorID AND Password = @OldPassword", new { NewPassword, OldPassword, OperatorID });
        public int UpdatePasswordToDefault(object DefaultPassword, object OperatorID, object Timestamp) => Execute("UPDATE [User] SET Password = @DefaultPassword WHERE ID = @OperatorID AND Timestamp = @Timestamp", new { DefaultPassword, OperatorID, Timestamp });
        public int UpdateUser(object FirstName, object LastName, object UserName, object IsActive, object IsLocked, object AccessTemplateID, object HasNullAccess, object ID, object Timestamp) => Execute("UPDATE [User] SET FirstName = @FirstName, LastName = @LastName, UserName = @UserName, IsActive = @IsActive, IsLocked = @IsLocked, AccessTemplateID = @AccessTemplateID, HasNullAccess = @HasNullAccess WHERE ID = @ID AND Timestamp = @Timestamp", new { FirstName, LastName, UserName, IsActive, IsLocked, AccessTemplateID, HasNullAccess, ID, Timestamp });
        public int UpdateUserLock(object IsLocked, object OperatorID) => Execute("UPDATE [User] SET IsLocked = @IsLocked, FailCount = 0 WHERE ID = @OperatorID", new { IsLocked, OperatorID });
    }

}
