-- The DeviceConsole database: the tables and views of ServiceDataSet (SQL Server). The installer
-- (MinolinConsoleServiceInstaller, 015) runs it on a new database and, as DeviceConsoleUpdateAccess,
-- on an existing one; every object is created only when it is missing. Batches end with GO.

IF OBJECT_ID(N'[Settings]') IS NULL
CREATE TABLE [Settings] (
    Name nvarchar(100) NOT NULL PRIMARY KEY,
    Value nvarchar(max) NULL,
    Description nvarchar(500) NULL,
    DefaultValue nvarchar(max) NULL)
GO

IF OBJECT_ID(N'[AccessTemplate]') IS NULL
CREATE TABLE [AccessTemplate] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(200) NOT NULL,
    Timestamp rowversion)
GO

IF OBJECT_ID(N'[Accesses]') IS NULL
CREATE TABLE [Accesses] (
    AccessID int NOT NULL PRIMARY KEY,
    ParentID int NULL,
    Name nvarchar(200) NULL,
    IsGranted bit NOT NULL DEFAULT 0)
GO

IF OBJECT_ID(N'[AccessTemplateDetail]') IS NULL
CREATE TABLE [AccessTemplateDetail] (
    AccessTemplateID int NOT NULL REFERENCES [AccessTemplate] (ID),
    AccessID int NOT NULL REFERENCES [Accesses] (AccessID),
    PRIMARY KEY (AccessTemplateID, AccessID))
GO

IF OBJECT_ID(N'[MethodAccess]') IS NULL
CREATE TABLE [MethodAccess] (
    MethodID int NOT NULL,
    AccessID int NOT NULL REFERENCES [Accesses] (AccessID),
    PRIMARY KEY (MethodID, AccessID))
GO

IF OBJECT_ID(N'[User]') IS NULL
CREATE TABLE [User] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FirstName nvarchar(100) NULL,
    LastName nvarchar(100) NULL,
    UserName nvarchar(100) NOT NULL UNIQUE,
    Password varbinary(256) NULL,
    IsActive bit NOT NULL DEFAULT 1,
    IsLocked bit NOT NULL DEFAULT 0,
    AccessTemplateID int NULL REFERENCES [AccessTemplate] (ID),
    HasNullAccess bit NOT NULL DEFAULT 0,
    Token varbinary(256) NULL,
    TokenHit varbinary(256) NULL,
    FailCount int NOT NULL DEFAULT 0,
    LastFailDate datetime NULL,
    LastLockoutDate datetime NULL,
    Timestamp rowversion)
GO

IF OBJECT_ID(N'[Application]') IS NULL
CREATE TABLE [Application] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(500) NULL,
    Address nvarchar(500) NOT NULL,
    Status bit NOT NULL DEFAULT 1,
    HttpApi bit NOT NULL DEFAULT 0)
GO

IF OBJECT_ID(N'[Category]') IS NULL
CREATE TABLE [Category] (
    ID int NOT NULL PRIMARY KEY,
    Name nvarchar(200) NULL)
GO

IF OBJECT_ID(N'[DeviceType]') IS NULL
CREATE TABLE [DeviceType] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(500) NULL,
    PlugInKey nvarchar(400) NOT NULL UNIQUE)
GO

IF OBJECT_ID(N'[PlugInParameter]') IS NULL
CREATE TABLE [PlugInParameter] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DeviceTypeID int NOT NULL REFERENCES [DeviceType] (ID) ON DELETE CASCADE,
    [Key] nvarchar(200) NOT NULL,
    Description nvarchar(500) NULL,
    DefaultValue nvarchar(max) NULL)
GO

IF OBJECT_ID(N'[TypeMapping]') IS NULL
CREATE TABLE [TypeMapping] (
    DeviceTypeID int NOT NULL REFERENCES [DeviceType] (ID) ON DELETE CASCADE,
    CustomeTrafficTypeCode int NOT NULL,
    TrafficTypeID tinyint NOT NULL,
    TrafficTypeCode int NOT NULL)
GO

IF OBJECT_ID(N'[Group]') IS NULL
CREATE TABLE [Group] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(200) NOT NULL,
    ParentID int NULL REFERENCES [Group] (ID),
    SchedulingData nvarchar(max) NULL,
    PublicMessage nvarchar(max) NULL)
GO

IF OBJECT_ID(N'[GroupAccess]') IS NULL
CREATE TABLE [GroupAccess] (
    UserID int NOT NULL REFERENCES [User] (ID) ON DELETE CASCADE,
    GroupID int NOT NULL REFERENCES [Group] (ID) ON DELETE CASCADE,
    PRIMARY KEY (UserID, GroupID))
GO

IF OBJECT_ID(N'[Device]') IS NULL
CREATE TABLE [Device] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Serial nvarchar(100) NULL,
    Name nvarchar(200) NOT NULL,
    DeviceTypeID int NOT NULL REFERENCES [DeviceType] (ID),
    GroupID int NULL REFERENCES [Group] (ID),
    Status bit NOT NULL DEFAULT 1,
    DownloadTraffics bit NOT NULL DEFAULT 0,
    DeviceCustomID int NULL,
    RealTimeTraffic bit NOT NULL DEFAULT 0,
    UpdatedDeviceTimePeriodically bit NOT NULL DEFAULT 0,
    TimeZone nvarchar(100) NULL,
    LastTimeConnected datetime NULL,
    LastTimeDisconnect datetime NULL)
GO

IF OBJECT_ID(N'[DeviceExtraSetting]') IS NULL
CREATE TABLE [DeviceExtraSetting] (
    DeviceID int NOT NULL PRIMARY KEY REFERENCES [Device] (ID) ON DELETE CASCADE,
    ConnectionString nvarchar(500) NULL,
    KeepAliveInterval int NULL,
    LoginAttempts int NULL,
    Priority int NULL,
    RemoteHostIPWhiteList nvarchar(max) NULL,
    ReplyTimeout int NULL,
    AutoDownloadIntervalConnectionError int NULL,
    AutoDownloadIntervalNoConnection int NULL,
    AutoDownloadIntervalSuccess int NULL,
    AutoUploadIntervalConnectionError int NULL,
    AutoUploadIntervalNoConnection int NULL,
    AutoUploadIntervalSuccess int NULL,
    AutoUploadLimit int NULL,
    PingInterval int NULL,
    AttFileHeaderLayout nvarchar(max) NULL,
    AttFileLineLayout nvarchar(max) NULL,
    DeleteGroupOrder int NULL,
    DeleteOrder int NULL,
    DeleteUserNotSameGroup bit NULL,
    DownloadTimestampType int NULL,
    GroupIdentificationSupport bit NULL,
    MaxIdentificationFingerprintCount int NULL,
    MaxIdentificationPalmCount int NULL,
    MaxVerificationFingerprintCount int NULL,
    MaxVerificationPalmCount int NULL,
    UserDataLayout nvarchar(max) NULL,
    Timestamp rowversion)
GO

IF OBJECT_ID(N'[DeviceParameter]') IS NULL
CREATE TABLE [DeviceParameter] (
    DeviceID int NOT NULL REFERENCES [Device] (ID) ON DELETE CASCADE,
    ParameterID int NOT NULL REFERENCES [PlugInParameter] (ID),
    Value nvarchar(max) NULL,
    PRIMARY KEY (DeviceID, ParameterID))
GO

IF OBJECT_ID(N'[DeviceApplication]') IS NULL
CREATE TABLE [DeviceApplication] (
    ApplicationID int NOT NULL REFERENCES [Application] (ID) ON DELETE CASCADE,
    DeviceID int NOT NULL REFERENCES [Device] (ID) ON DELETE CASCADE,
    PRIMARY KEY (ApplicationID, DeviceID))
GO

IF OBJECT_ID(N'[AccessGroup]') IS NULL
CREATE TABLE [AccessGroup] (
    AccessGroupID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(200) NOT NULL,
    ParentID int NULL REFERENCES [AccessGroup] (AccessGroupID))
GO

IF OBJECT_ID(N'[Employee]') IS NULL
CREATE TABLE [Employee] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code bigint NOT NULL UNIQUE,
    Name nvarchar(200) NULL,
    FullName nvarchar(400) NULL,
    FristName nvarchar(200) NULL,
    MidName nvarchar(200) NULL,
    LastName nvarchar(200) NULL,
    ParentID int NULL REFERENCES [Employee] (ID),
    GroupID int NULL REFERENCES [Group] (ID),
    AccessGroupID int NULL REFERENCES [AccessGroup] (AccessGroupID),
    CardID bigint NULL,
    CardNumber nvarchar(50) NULL,
    Password varbinary(256) NULL,
    IsAdmin bit NOT NULL DEFAULT 0,
    IsActive bit NOT NULL DEFAULT 1,
    Inclusive bit NOT NULL DEFAULT 0,
    IdentificationType int NOT NULL DEFAULT 0,
    PersonalMessage nvarchar(max) NULL,
    Picture varbinary(max) NULL,
    ExtraInfo nvarchar(max) NULL,
    IsUserTemporal bit NOT NULL DEFAULT 0,
    UserPrivilege int NOT NULL DEFAULT 0,
    AccessLevel int NOT NULL DEFAULT 0,
    ActiveDate datetime NULL,
    ExpireDate datetime NULL,
    MaxUseCount int NULL,
    Timestamp rowversion)
GO

IF OBJECT_ID(N'[EmployeeExtraInfo]') IS NULL
CREATE TABLE [EmployeeExtraInfo] (
    EmployeeID int NOT NULL PRIMARY KEY REFERENCES [Employee] (ID) ON DELETE CASCADE,
    UserName nvarchar(100) NULL,
    Password varbinary(256) NULL,
    PersonnelCode nvarchar(50) NULL,
    Gender bit NULL,
    Email nvarchar(200) NULL,
    ThumbImage varbinary(max) NULL,
    IsLocked bit NOT NULL DEFAULT 0,
    FailCount int NOT NULL DEFAULT 0,
    LastFailDate datetime NULL,
    LastLockoutDate datetime NULL)
GO

IF OBJECT_ID(N'[EmployeeGroup]') IS NULL
CREATE TABLE [EmployeeGroup] (
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    GroupID int NOT NULL REFERENCES [Group] (ID) ON DELETE CASCADE,
    PRIMARY KEY (EmployeeID, GroupID))
GO

IF OBJECT_ID(N'[EmployeeSet]') IS NULL
CREATE TABLE [EmployeeSet] (
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    DeviceID int NOT NULL REFERENCES [Device] (ID) ON DELETE CASCADE,
    UserID int NULL)
GO

IF OBJECT_ID(N'[EmployeeSetting]') IS NULL
CREATE TABLE [EmployeeSetting] (
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    UniqueDeviceType nvarchar(400) NOT NULL,
    RowOrder int NOT NULL DEFAULT 0,
    [Order] int NOT NULL DEFAULT 0)
GO

IF OBJECT_ID(N'[DeviceAdmin]') IS NULL
CREATE TABLE [DeviceAdmin] (
    DeviceID int NOT NULL REFERENCES [Device] (ID) ON DELETE CASCADE,
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    PRIMARY KEY (DeviceID, EmployeeID))
GO

IF OBJECT_ID(N'[DeviceEmployee]') IS NULL
CREATE TABLE [DeviceEmployee] (
    DeviceID int NOT NULL REFERENCES [Device] (ID) ON DELETE CASCADE,
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    IsChanged bit NOT NULL DEFAULT 1,
    PRIMARY KEY (DeviceID, EmployeeID))
GO

IF OBJECT_ID(N'[IdentificationInfo]') IS NULL
CREATE TABLE [IdentificationInfo] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmployeeID int NOT NULL REFERENCES [Employee] (ID) ON DELETE CASCADE,
    IdentificationInfoTypeID int NOT NULL,
    CategoryID int NOT NULL DEFAULT 0,
    Data varbinary(max) NULL)
GO

-- The admin devices of an employee's edit (the service's AdminID table).
IF TYPE_ID(N'[AdminID]') IS NULL
CREATE TYPE [AdminID] AS TABLE (DeviceID int NOT NULL)
GO

IF OBJECT_ID(N'[EmployeeCodeChange]') IS NULL
CREATE TABLE [EmployeeCodeChange] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmployeeID int NOT NULL,
    EmployeeCode bigint NOT NULL,
    System int NULL,
    State int NOT NULL DEFAULT 0,
    ChangeDate datetime NOT NULL DEFAULT GETDATE())
GO

IF OBJECT_ID(N'[EmployeeCodeChangeDevice]') IS NULL
CREATE TABLE [EmployeeCodeChangeDevice] (
    EmployeeCodeChangeID int NOT NULL REFERENCES [EmployeeCodeChange] (ID) ON DELETE CASCADE,
    DeviceID int NOT NULL,
    State int NOT NULL DEFAULT 0,
    ResultDate datetime NULL,
    Message nvarchar(max) NULL,
    PRIMARY KEY (EmployeeCodeChangeID, DeviceID))
GO

IF OBJECT_ID(N'[DeviceEmployeeSuccessFullLog]') IS NULL
CREATE TABLE [DeviceEmployeeSuccessFullLog] (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DeviceID int NULL,
    EmployeeCode bigint NULL,
    CheckDateTime datetime NOT NULL,
    ReceiveDate datetime NOT NULL DEFAULT GETDATE(),
    IdentificationType int NOT NULL DEFAULT 0,
    TrafficTypeID tinyint NOT NULL DEFAULT 0,
    TrafficTypeCustomCode int NOT NULL DEFAULT 0,
    FaceShot varbinary(max) NULL,
    IsValid bit NOT NULL DEFAULT 1,
    IsTransferred bit NOT NULL DEFAULT 0)
GO

IF OBJECT_ID(N'[DeviceEmployeeSuccessFullLogArchive]') IS NULL
CREATE TABLE [DeviceEmployeeSuccessFullLogArchive] (
    ID bigint NOT NULL PRIMARY KEY,
    DeviceID int NULL,
    EmployeeCode bigint NULL,
    CheckDateTime datetime NOT NULL,
    ReceiveDate datetime NOT NULL,
    IdentificationType int NOT NULL,
    TrafficTypeID tinyint NOT NULL,
    TrafficTypeCustomCode int NOT NULL,
    FaceShot varbinary(max) NULL,
    IsValid bit NOT NULL,
    IsTransferred bit NOT NULL)
GO

IF OBJECT_ID(N'[DeviceEmployeeFailLog]') IS NULL
CREATE TABLE [DeviceEmployeeFailLog] (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DeviceID int NOT NULL,
    EmployeeCode bigint NULL,
    CheckDateTime datetime NOT NULL,
    ReceiveDate datetime NOT NULL DEFAULT GETDATE(),
    IdentificationType int NOT NULL DEFAULT 0,
    TrafficTypeID tinyint NOT NULL DEFAULT 0,
    TrafficTypeCustomCode int NOT NULL DEFAULT 0,
    FaceShot varbinary(max) NULL,
    IsValid bit NOT NULL DEFAULT 0,
    IsTransferred bit NOT NULL DEFAULT 0)
GO

-- A batch of traffic the service writes at once (columns in the order of EmployeeLogTableRow).
IF TYPE_ID(N'[EmployeeLogTable]') IS NULL
CREATE TYPE [EmployeeLogTable] AS TABLE (
    CheckDateTime datetime NOT NULL,
    DeviceID int NULL,
    EmployeeCode bigint NULL,
    FaceShot varbinary(max) NULL,
    IdentificationType int NOT NULL,
    IsTransferred bit NOT NULL,
    IsValid bit NOT NULL,
    ReceiveDate datetime NULL,
    TrafficTypeCustomCode int NOT NULL,
    TrafficTypeID int NOT NULL)
GO

IF OBJECT_ID(N'[TrafficBatch]') IS NULL
CREATE TABLE [TrafficBatch] (
    ID uniqueidentifier NOT NULL PRIMARY KEY,
    Type smallint NOT NULL,
    CreateDate datetime NOT NULL)
GO

-- The traffic settings of a batch, one row a device traffic type and plug-in parameter value.
IF OBJECT_ID(N'[TrafficBatchItem]') IS NULL
CREATE TABLE [TrafficBatchItem] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TrafficBatchID uniqueidentifier NOT NULL REFERENCES [TrafficBatch] (ID) ON DELETE CASCADE,
    TypeID int NOT NULL,
    Days int NULL,
    Hours int NULL,
    Minutes int NULL,
    DeviceID int NOT NULL,
    TrafficID int NULL,
    ParameterID int NOT NULL,
    Value nvarchar(max) NULL)
GO

IF OBJECT_ID(N'[Log]') IS NULL
CREATE TABLE [Log] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NULL,
    EntityID int NOT NULL,
    ActionID int NOT NULL,
    LogDate datetime NOT NULL DEFAULT GETDATE(),
    Description nvarchar(max) NULL,
    IPAddress nvarchar(50) NULL,
    ComputerName nvarchar(200) NULL)
GO

IF OBJECT_ID(N'[LogOn]') IS NULL
CREATE TABLE [LogOn] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DeviceID int NOT NULL,
    IPAddress nvarchar(50) NULL,
    Port int NULL,
    LogDate datetime NOT NULL DEFAULT GETDATE())
GO

-- The views the service reads as tables: active devices with their plug-in, device parameters by
-- key, the employees of a device, the groups and devices an operator reaches.
IF OBJECT_ID(N'[DeviceExtra]') IS NULL
EXEC (N'CREATE VIEW [DeviceExtra] AS
SELECT d.ID, d.Name, d.DeviceTypeID, t.PlugInKey, d.DeviceCustomID, d.RealTimeTraffic, d.UpdatedDeviceTimePeriodically, d.TimeZone
FROM [Device] d JOIN [DeviceType] t ON t.ID = d.DeviceTypeID
WHERE d.Status = 1')
GO

IF OBJECT_ID(N'[DeviceParameterExtra]') IS NULL
EXEC (N'CREATE VIEW [DeviceParameterExtra] AS
SELECT dp.DeviceID, pp.[Key], dp.Value
FROM [DeviceParameter] dp JOIN [PlugInParameter] pp ON pp.ID = dp.ParameterID')
GO

IF OBJECT_ID(N'[DeviceEmployeeExtra]') IS NULL
EXEC (N'CREATE VIEW [DeviceEmployeeExtra] AS
SELECT de.DeviceID, e.ID, e.ID AS EmployeeID, e.Code, e.FullName, de.IsChanged
FROM [DeviceEmployee] de JOIN [Employee] e ON e.ID = de.EmployeeID')
GO

IF OBJECT_ID(N'[GroupEx]') IS NULL
EXEC (N'CREATE VIEW [GroupEx] AS
SELECT g.ID, g.Name, g.ParentID, g.PublicMessage, g.SchedulingData, a.UserID, CAST(CASE WHEN a.UserID IS NULL THEN 0 ELSE 1 END AS bit) AS HaveAccess
FROM [Group] g LEFT JOIN [GroupAccess] a ON a.GroupID = g.ID')
GO

IF OBJECT_ID(N'[GeneralUserAccess]') IS NULL
EXEC (N'CREATE VIEW [GeneralUserAccess] AS
SELECT d.ID AS DeviceID, d.Name AS DeviceName, d.DeviceCustomID AS DeviceDeviceCustomID, d.GroupID, a.UserID
FROM [Device] d JOIN [GroupAccess] a ON a.GroupID = d.GroupID')
GO

-- The settings the service reads with First() (page sizes, token and lock-out minutes).
IF NOT EXISTS (SELECT 1 FROM [Settings])
INSERT INTO [Settings] (Name, Value, Description, DefaultValue) VALUES
    (N'TokenExpirationTimeout', N'60', N'Minutes a login token stays valid', N'60'),
    (N'DeviceSearchResultOutPut', N'50', N'Devices per page', N'50'),
    (N'PersonnelSearchResultOutPut', N'50', N'Employees per page', N'50'),
    (N'TrafficSearchResultOutPut', N'50', N'Traffic entries per page', N'50'),
    (N'MaxWrongPasswordCount', N'5', N'Wrong operator passwords before the lock', N'5'),
    (N'UserLockDuration', N'30', N'Minutes an operator stays locked', N'30'),
    (N'ResetFailCountDuration', N'30', N'Minutes after which wrong passwords are forgotten', N'30'),
    (N'EmployeeMaxWrongPasswordCount', N'5', N'Wrong employee passwords before the lock', N'5'),
    (N'EmployeeLockDuration', N'30', N'Minutes an employee stays locked', N'30'),
    (N'EmployeeResetFailCountDuration', N'30', N'Minutes after which wrong employee passwords are forgotten', N'30'),
    (N'IsActiveArchiveTrafficLog', N'False', N'Move old traffic to the archive table', N'False'),
    (N'ArchiveTrafficLogBeforeDaysAgo', N'365', N'Age in days of the traffic that is archived', N'365')
GO

IF NOT EXISTS (SELECT 1 FROM fn_listextendedproperty(N'version', default, default, default, default, default, default))
EXEC sp_addextendedproperty @name = N'version', @value = N'1'
GO

-- The way in on a new database. Operator 1 is the administrator, whom every access check lets
-- through: user name admin, password admin (the console sends it as typed, the service keeps its
-- SHA-1); change it after the first login. The general settings read these rows by name too; a
-- reset password becomes DefaultPassword. Each operation's MethodID is one access, which access
-- templates grant the other operators (MethodAccess ties the operation to it).
IF NOT EXISTS (SELECT 1 FROM [User])
BEGIN
    SET IDENTITY_INSERT [User] ON
    INSERT INTO [User] (ID, FirstName, LastName, UserName, Password, HasNullAccess)
    VALUES (1, N'Administrator', N'', N'admin', 0xD033E22AE348AEB5660FC2140AEC35850C4DA997, 1)
    SET IDENTITY_INSERT [User] OFF
END
INSERT INTO [Settings] (Name, Value, Description, DefaultValue)
SELECT s.Name, s.Value, s.Description, s.Value FROM (VALUES
    (N'DefaultPassword', N'123456', N'Password an operator gets on a reset'),
    (N'MaxBackupCount', NULL, N'Backups kept'),
    (N'MaxBackupDay', NULL, N'Days a backup is kept'),
    (N'MaxLogCount', NULL, N'Log entries kept'),
    (N'MaxLogDay', NULL, N'Days a log entry is kept'),
    (N'BackupScheduling', NULL, N'When the database is backed up')) s (Name, Value, Description)
WHERE NOT EXISTS (SELECT 1 FROM [Settings] WHERE Name = s.Name)
IF NOT EXISTS (SELECT 1 FROM [Accesses])
BEGIN
    INSERT INTO [Accesses] (AccessID, Name) VALUES
        (0, N'GetActiveUsers'), (1, N'GetEmployeeInfoFromDevice, GetEmployeeExtraPropartySchema'),
        (100, N'GetGroups'), (101, N'AddGroup'), (102, N'EditGroup'), (103, N'RemoveGroup'),
        (115, N'GetGroupHierarchy'), (200, N'GetAccessTemplate'), (201, N'AddAccessTemplate'),
        (202, N'EditAccessTemplate'), (203, N'RemoveAccessTemplate'), (300, N'GetDevices, GetDeviceInfo'),
        (301, N'AddDevice'), (302, N'EditDevice'), (303, N'RemoveDevice'), (304, N'SetDeviceGroup'),
        (306, N'GetDeviceCurrentEmployee'), (307, N'RetrieveEmployeeInfos'), (308, N'GetDeviceUpdatePreview'),
        (309, N'UpdateDevice'), (310, N'ClearDeviceEmployees, FormatMemoryDevice'), (311, N'DownloadTraffics'),
        (314, N'SendCardPattern'), (316, N'GetDeviceTypes'), (317, N'OverwriteDevice'),
        (318, N'GetDeviceExtraSetting'), (319, N'SetDeviceExtraSetting'), (320, N'GetDeviceConnectionState'),
        (321, N'SendEmployeeToDevice'), (322, N'DeleteEmployeeFromDevice'), (345, N'ExecuteDeviceExtraCommands'),
        (350, N'GetTrafficTypeMapping'), (355, N'SetTrafficTypeMapping'), (370, N'ClearLogs'),
        (375, N'DisplayMessage'), (401, N'AddEmployee'),
        (402, N'EditEmployee, ChangeEmployeeCode, ChangeEmployeeCodes'), (403, N'RemoveEmployee'),
        (405, N'SetEmployeeGroup'), (406, N'GetIdentificationFromTerminal, GetSupportedIdentifications'),
        (407, N'GetDeviceByCategory'), (430, N'RestartService'), (500, N'GetOperators'), (501, N'AddOperator'),
        (502, N'EditOperator'), (503, N'RemoveOperator'), (504, N'ResetPassword'), (506, N'UnlockOperator'),
        (507, N'ClearServiceLog'), (508, N'ChangePassword'), (509, N'GetLogList'), (601, N'GetSetting'),
        (602, N'SetSetting'), (603, N'ResetSetting'), (604, N'GetCardPattern'), (605, N'SetCardPattern'),
        (606, N'GetTransferTemplates'), (607, N'SetTransferTemplates'), (700, N'GetCallbacks'),
        (701, N'AddCallback'), (702, N'EditCallback'), (703, N'RemoveCallback'), (800, N'GetBackups'),
        (801, N'GetInternalBackup'), (802, N'RemoveBackup'), (803, N'RestoreBackup'), (804, N'GetBackup'),
        (805, N'GetBackupBinary'), (1000, N'GetTrafficLogs'), (1001, N'RemoveTrafficLogs'),
        (1304, N'RetransferTraffics'), (1400, N'ConvertFileTraffic'), (1401, N'ImportTraffics'),
        (1443, N'GetEmployeeAuthenticationInfo'), (1444, N'SetEmployeeAuthenticationInfo'),
        (1445, N'RemoveEmployeeAuthenticationInfo'), (1446, N'UnlockEmployee'), (3051, N'GetDeviceStatus'),
        (3052, N'SetDeviceStatus'), (3121, N'UploadFirmware'), (3122, N'UpdateFirmWare'),
        (3131, N'GetProgressTask'), (3132, N'CancelTask'), (3151, N'GetGeneralSetting'),
        (3152, N'SetGeneralSetting'), (4001, N'GetSummaryEmployees'), (4002, N'GetEmployee'),
        (4041, N'GetEmployeeStatus'), (4042, N'SetEmployeeStatus'), (5051, N'GetOperatorStatus'),
        (5052, N'SetOperatorStatus'), (10001, N'ChangeStatusCallback')
    INSERT INTO [MethodAccess] (MethodID, AccessID) SELECT AccessID, AccessID FROM [Accesses]
END
GO
