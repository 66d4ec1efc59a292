-- Schema of the Time database MinolinTime: the tables the Time business libraries' typed DataSets
-- use (074, 081, 083, 084, 085, 086, 088, 107, 114, 115). The 082 installer runs it against master
-- (Properties.Resources.TimeSchema); batches are split on GO.
IF DB_ID(N'MinolinTime') IS NULL CREATE DATABASE MinolinTime;
GO
USE MinolinTime;
GO
-- 083 audit log
CREATE TABLE UserLog (
    UserLogID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    LogDate datetime NOT NULL,
    ActionID tinyint NOT NULL,
    EntityID tinyint NULL,
    ObjectID int NULL,
    LogData nvarchar(max) NULL);
GO
-- 088 settings (TimeSettings options and SettingClass)
CREATE TABLE Setting (
    SettingName nvarchar(100) NOT NULL PRIMARY KEY,
    SettingValue nvarchar(max) NULL,
    DefaultValue nvarchar(max) NULL);
INSERT INTO Setting (SettingName, SettingValue, DefaultValue) VALUES
    (N'MaxPersonelCodeLength', N'8', N'8'), (N'IsGregorian', N'False', N'False'), (N'WrongPassResetTime', N'30', N'30'),
    (N'LockoutTime', N'30', N'30'), (N'WrongPassValidCount', N'5', N'5'), (N'TokenExpiration', N'01:00:00', N'01:00:00'),
    (N'IsCaptchaEnabled', N'False', N'False'), (N'MaxLogCount', N'100', N'100'), (N'InProcess', N'0', N'0'),
    (N'DefaultUICulture', N'fa', N'fa'), (N'MappingType', N'1', N'1'), (N'CustomerName', NULL, NULL), (N'ApplicationStartDate', CONVERT(nvarchar(10), GETDATE(), 111) + N' 00:00:00.000000', NULL), (N'PageFile', NULL, NULL);
GO
-- base data (081 GeneralDataSet)
CREATE TABLE Country (
    CountryID tinyint IDENTITY(1,1) PRIMARY KEY,
    CountryName nvarchar(100) NOT NULL);
CREATE TABLE Province (
    ProvinceID int IDENTITY(1,1) PRIMARY KEY,
    ProvinceName nvarchar(100) NOT NULL,
    CountryID tinyint NOT NULL REFERENCES Country (CountryID));
CREATE TABLE City (
    CityID int IDENTITY(1,1) PRIMARY KEY,
    CityName nvarchar(100) NOT NULL,
    ProvinceID int NOT NULL REFERENCES Province (ProvinceID));
CREATE TABLE EmploymentType (
    EmploymentTypeID tinyint IDENTITY(1,1) PRIMARY KEY,
    EmploymentTypeName nvarchar(200) NOT NULL,
    IsSystemic bit NOT NULL DEFAULT 0);
CREATE TABLE HolidayType (
    HolidayTypeID tinyint IDENTITY(1,1) PRIMARY KEY,
    HolidayTypeName nvarchar(200) NOT NULL,
    IsSystemic bit NOT NULL DEFAULT 0,
    Color nvarchar(20) NOT NULL,
    Description nvarchar(500) NULL);
CREATE TABLE LawUnitType (
    UnitTypeID tinyint PRIMARY KEY,
    UnitTypeName nvarchar(100) NOT NULL,
    IsTimeInterval bit NOT NULL DEFAULT 0);
CREATE TABLE Law (
    LawID int IDENTITY(1,1) PRIMARY KEY,
    LawName nvarchar(max) NOT NULL,
    DefaultValue nvarchar(100) NOT NULL,
    ParentID int NULL REFERENCES Law (LawID),
    LawTypeID tinyint NOT NULL,
    ControlTypeID tinyint NOT NULL,
    UnitTypeID tinyint NULL REFERENCES LawUnitType (UnitTypeID),
    IsSystemic bit NOT NULL DEFAULT 0,
    IsPermanent bit NOT NULL DEFAULT 0,
    [Group] int NULL,
    IsHourly bit NOT NULL DEFAULT 0,
    IsIrregular bit NOT NULL DEFAULT 0,
    IsOrdinary bit NOT NULL DEFAULT 1,
    Caption nvarchar(max) NOT NULL DEFAULT N'');
CREATE TABLE WorkType (
    WorkTypeID tinyint PRIMARY KEY,
    WorkTypeName nvarchar(100) NOT NULL,
    Color nvarchar(20) NOT NULL);
GO
-- organization (084) as far as the other Time libraries use it
CREATE TABLE Organization (
    OrganizationID tinyint IDENTITY(1,1) PRIMARY KEY,
    OrganizationName nvarchar(200) NOT NULL,
    WorkYearStartDay tinyint NOT NULL DEFAULT 1,
    WorkYearStartMonth tinyint NOT NULL DEFAULT 1,
    PositionID int NULL,
    ArchiveMonth tinyint NOT NULL DEFAULT 0);
CREATE TABLE Zone (
    ZoneID int IDENTITY(1,1) PRIMARY KEY,
    ZoneName nvarchar(200) NOT NULL,
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID),
    Description nvarchar(500) NULL);
CREATE TABLE Office (
    OfficeID int IDENTITY(1,1) PRIMARY KEY,
    OfficeName nvarchar(200) NOT NULL,
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID),
    ZoneID int NULL REFERENCES Zone (ZoneID),
    Description nvarchar(500) NULL);
CREATE TABLE Title (
    TitleID int IDENTITY(1,1) PRIMARY KEY,
    TitleName nvarchar(200) NOT NULL,
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID));
CREATE TABLE TransportService (
    TransportServiceID int IDENTITY(1,1) PRIMARY KEY,
    TransportServiceName nvarchar(200) NOT NULL,
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID));
CREATE TABLE PositionCycle (
    CycleID int IDENTITY(1,1) PRIMARY KEY,
    CycleName nvarchar(200) NOT NULL,
    RootPositionID int NOT NULL);
CREATE TABLE Position (
    PositionID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int NULL REFERENCES Position (PositionID),
    PositionName nvarchar(200) NOT NULL,
    [Level] tinyint NOT NULL DEFAULT 0,
    IsActive bit NOT NULL DEFAULT 1,
    CycleID int NULL REFERENCES PositionCycle (CycleID));
GO
-- users: RoleID 1 personnel, 2 work-group operator, 3 office operator, 4 organization operator, 5 administrator
CREATE TABLE [User] (
    UserID int IDENTITY(1,1) PRIMARY KEY,
    PersonelCode nvarchar(20) NOT NULL,
    FirstName nvarchar(100) NULL,
    LastName nvarchar(100) NULL,
    UserName nvarchar(100) NULL,
    Password varbinary(64) NULL,
    NationalCode nvarchar(20) NULL,
    RoleID tinyint NOT NULL DEFAULT 1,
    UserStatusID tinyint NOT NULL DEFAULT 1,
    PositionID int NULL REFERENCES Position (PositionID),
    OfficeID int NULL REFERENCES Office (OfficeID),
    TitleID int NULL REFERENCES Title (TitleID),
    TransportServiceID int NULL REFERENCES TransportService (TransportServiceID),
    IsDeleted bit NOT NULL DEFAULT 0,
    Token varbinary(64) NULL,
    LastCheckIn datetime NULL,
    WrongPassCount int NOT NULL DEFAULT 0,
    LastWrongPass datetime NULL,
    LocalSettings nvarchar(50) NULL,
    InvalidProcessDate date NULL,
    AuthenticationTypeID tinyint NOT NULL DEFAULT 0,
    ThumbImage varbinary(max) NULL,
    DevicePassword varbinary(64) NULL,
    IsDeviceAdmin bit NULL);
CREATE TABLE EmploymentHistory (
    EmploymentHistoryID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    EmploymentTypeID tinyint NULL REFERENCES EmploymentType (EmploymentTypeID),
    StartDate date NOT NULL,
    EndDate date NOT NULL,
    ExpireDate date NULL);
CREATE TABLE UserAccess (
    UserID int NOT NULL REFERENCES [User] (UserID),
    AccessID int NOT NULL,
    PRIMARY KEY (UserID, AccessID));
CREATE TABLE DelegateOption (
    UserID int NOT NULL PRIMARY KEY REFERENCES [User] (UserID),
    IsAutoRefer bit NULL,
    DelegatedUserID int NULL REFERENCES [User] (UserID),
    InCycle bit NOT NULL DEFAULT 0);
CREATE TABLE OperatorOffice (
    UserID int NOT NULL REFERENCES [User] (UserID),
    OfficeID int NOT NULL REFERENCES Office (OfficeID),
    PRIMARY KEY (UserID, OfficeID));
CREATE TABLE OperatorOrganization (
    UserID int NOT NULL REFERENCES [User] (UserID),
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID),
    PRIMARY KEY (UserID, OrganizationID));
GO
-- calendars and work groups (107); ShiftTypeID 3 is the irregular shift
CREATE TABLE Calendar (
    CalendarID int IDENTITY(1,1) PRIMARY KEY,
    CalendarName nvarchar(100) NOT NULL,
    [Year] int NOT NULL,
    Weekends tinyint NOT NULL DEFAULT 0,
    OrganizationID tinyint NOT NULL DEFAULT 0);
CREATE TABLE CalendarDay (
    CalendarID int NOT NULL REFERENCES Calendar (CalendarID) ON DELETE CASCADE,
    [Date] date NOT NULL,
    HolidayTypeID tinyint NOT NULL REFERENCES HolidayType (HolidayTypeID),
    PRIMARY KEY (CalendarID, [Date]));
CREATE TABLE WorkGroup (
    WorkGroupID int IDENTITY(1,1) PRIMARY KEY,
    WorkGroupName nvarchar(200) NOT NULL,
    Description nvarchar(500) NULL,
    Status bit NOT NULL DEFAULT 1,
    OrganizationID tinyint NOT NULL,
    ShiftTypeID tinyint NOT NULL DEFAULT 1);
CREATE TABLE WorkGroupCalendar (
    WorkGroupCalendarID int IDENTITY(1,1) PRIMARY KEY,
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    CalendarID int NOT NULL REFERENCES Calendar (CalendarID),
    StartDate date NOT NULL,
    EndDate date NULL);
CREATE TABLE WorkGroupProfile (
    WorkGroupProfileID int IDENTITY(1,1) PRIMARY KEY,
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    StartDate date NOT NULL);
CREATE TABLE WorkGroupProfileDetail (
    WorkGroupProfileID int NOT NULL REFERENCES WorkGroupProfile (WorkGroupProfileID) ON DELETE CASCADE,
    LawID int NOT NULL REFERENCES Law (LawID),
    Value nvarchar(100) NOT NULL,
    PRIMARY KEY (WorkGroupProfileID, LawID));
CREATE TABLE UserWorkGroup (
    UserWorkGroupID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID),
    StartDate date NOT NULL,
    EndDate date NULL);
CREATE TABLE UserTemporaryWorkGroup (
    TemporaryGroupID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID),
    StartDate date NOT NULL,
    EndDate date NOT NULL,
    ExpireDate date NULL);
CREATE TABLE OperatorWorkGroup (
    UserID int NOT NULL REFERENCES [User] (UserID),
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    PRIMARY KEY (UserID, WorkGroupID));
CREATE TABLE UserProfile (
    UserProfileID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    StartDate date NOT NULL);
GO
-- shifts (StartTime and Length in minutes)
CREATE TABLE Shift (
    ShiftID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    StartTime int NOT NULL,
    Length int NOT NULL);
CREATE TABLE WorkGroupShift (
    WorkGroupShiftID int IDENTITY(1,1) PRIMARY KEY,
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    ShiftID int NOT NULL REFERENCES Shift (ShiftID),
    StartDate date NOT NULL,
    EndDate date NULL,
    Offset int NOT NULL DEFAULT 0);
CREATE TABLE UserShift (
    UserShiftID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    ShiftID int NOT NULL REFERENCES Shift (ShiftID),
    StartDate date NOT NULL,
    EndDate date NULL,
    Offset int NOT NULL DEFAULT 0);
GO
-- cards and devices (074)
CREATE TABLE Card (
    CardID int IDENTITY(1,1) PRIMARY KEY,
    CardSerial nvarchar(50) NOT NULL,
    CardLabel nvarchar(100) NOT NULL,
    CardTypeID tinyint NOT NULL,
    CardStatusID tinyint NOT NULL DEFAULT 1,
    OrganizationID tinyint NOT NULL REFERENCES Organization (OrganizationID));
CREATE TABLE CardAssign (
    CardAssignID int IDENTITY(1,1) PRIMARY KEY,
    CardID int NOT NULL REFERENCES Card (CardID),
    UserID int NOT NULL REFERENCES [User] (UserID),
    AssignDate datetime NOT NULL,
    ExpireDate datetime NULL);
CREATE TABLE DeviceType (
    DeviceTypeID int PRIMARY KEY,
    DeviceTypeName nvarchar(100) NOT NULL,
    PlugInKeyword nvarchar(100) NOT NULL);
CREATE TABLE Parameter (
    ParameterID int PRIMARY KEY,
    DeviceTypeID int NOT NULL REFERENCES DeviceType (DeviceTypeID),
    ParameterName nvarchar(100) NOT NULL,
    Description nvarchar(500) NULL);
CREATE TABLE Device (
    DeviceID int IDENTITY(1,1) PRIMARY KEY,
    DeviceName nvarchar(100) NOT NULL,
    DeviceTypeID int NOT NULL REFERENCES DeviceType (DeviceTypeID),
    ZoneID int NOT NULL REFERENCES Zone (ZoneID),
    DeviceStatus bit NOT NULL DEFAULT 1,
    LastTrafficUpdate datetime NULL);
CREATE TABLE DeviceParameter (
    DeviceID int NOT NULL REFERENCES Device (DeviceID),
    ParameterID int NOT NULL REFERENCES Parameter (ParameterID),
    ParameterValue nvarchar(200) NULL,
    PRIMARY KEY (DeviceID, ParameterID));
CREATE TABLE FingerPrint (
    FingerPrintID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    Data varbinary(max) NOT NULL,
    FingerIndex tinyint NOT NULL DEFAULT 0);
-- the ACSeries terminal plug-in (078) and its two connection parameters
INSERT INTO DeviceType (DeviceTypeID, DeviceTypeName, PlugInKeyword) VALUES (1, N'AC Series', N'ACSeries');
INSERT INTO Parameter (ParameterID, DeviceTypeID, ParameterName, Description) VALUES (1, 1, N'IPAddress', NULL), (2, 1, N'Port', NULL);
GO
-- punches (115): TrafficTypeID 1 is a plain in/out
CREATE TABLE Traffic (
    TrafficID bigint IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    DeviceID int NULL REFERENCES Device (DeviceID),
    [Date] datetime NOT NULL,
    TrafficTypeID tinyint NOT NULL,
    TrafficTypeCode smallint NULL,
    Image varbinary(max) NULL,
    IsDeleted bit NOT NULL DEFAULT 0);
CREATE INDEX IX_Traffic_User_Date ON Traffic (UserID, [Date]);
GO
-- requests (087; Status NULL pending, 1 accepted, 0 rejected), announcements (084; AnnouncementType 2 work groups, 3 offices, 4 organizations, 5 everyone)
CREATE TABLE Request (
    RequestID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    LawTypeID tinyint NOT NULL,
    LawSubTypeID int NULL,
    StartDate datetime NOT NULL,
    EndDate datetime NULL,
    [Month] tinyint NULL,
    MonthStartDate date NULL,
    MonthEndDate date NULL,
    RequestDate datetime NULL,
    Duration int NULL,
    Status bit NULL,
    VerifyDate datetime NULL);
-- the users a request is for (Selected: it applies to them)
CREATE TABLE RequestUserDetail (
    RequestID int NOT NULL REFERENCES Request (RequestID) ON DELETE CASCADE,
    UserID int NOT NULL REFERENCES [User] (UserID),
    Selected bit NOT NULL DEFAULT 1,
    PRIMARY KEY (RequestID, UserID));
CREATE TABLE Announcement (
    AnnouncementID int IDENTITY(1,1) PRIMARY KEY,
    AnnouncementTitle nvarchar(200) NOT NULL,
    Content nvarchar(max) NOT NULL,
    StartDate date NOT NULL,
    EndDate date NOT NULL,
    AnnouncementType tinyint NOT NULL);
CREATE TABLE AnnouncementTarget (
    AnnouncementID int NOT NULL REFERENCES Announcement (AnnouncementID) ON DELETE CASCADE,
    TargetID int NOT NULL,
    PRIMARY KEY (AnnouncementID, TargetID));
GO
-- report outputs (081 law outputs)
CREATE TABLE [Output] (
    OutputID int PRIMARY KEY,
    OutputName nvarchar(max) NOT NULL,
    Formula nvarchar(max) NULL,
    Description nvarchar(max) NULL,
    UnitTypeID tinyint NULL,
    ParentOutputID int NULL);
CREATE TABLE ReportOutput (
    ReportOutputID int PRIMARY KEY,
    OutputID int NOT NULL REFERENCES [Output] (OutputID),
    ReportTypeID tinyint NOT NULL,
    Width int NOT NULL,
    IsHidden bit NOT NULL,
    Format tinyint NOT NULL,
    IsVisible bit NOT NULL,
    FieldName nvarchar(200) NOT NULL,
    Sort tinyint NULL,
    Caption nvarchar(200) NULL);
CREATE TABLE ReportTemplateDetail (
    ReportTemplateDetailID int IDENTITY(1,1) PRIMARY KEY,
    ReportOutputID int NOT NULL REFERENCES ReportOutput (ReportOutputID));
GO
-- processed results (085), cleared when the application start date moves; durations in minutes
CREATE TABLE DailyOccuredItems (
    DailyOccuredItemID bigint IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    [Date] datetime NOT NULL,
    SubjectCode int NOT NULL,
    SpecialTimeID int NULL,
    OccuredValue int NOT NULL,
    Coefficient float NOT NULL DEFAULT 1,
    HolidayTypeID tinyint NULL);
CREATE INDEX IX_DailyOccuredItems_User_Date ON DailyOccuredItems (UserID, [Date]);
CREATE TABLE UserDailyInfo (
    UserDailyInfoID bigint IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    [Date] date NOT NULL,
    [Month] tinyint NOT NULL,
    [Year] smallint NOT NULL,
    Week tinyint NOT NULL,
    IsValid bit NOT NULL,
    DayStatus tinyint NOT NULL,
    DayStatusID int NOT NULL,
    TotalRightfulVacation int NOT NULL,
    Lack int NOT NULL,
    IncompleteTrafficLackCoef float NOT NULL,
    IsMiddle bit NOT NULL,
    RemainingRightfulVacation int NOT NULL,
    RemainingMiddleVacationCount smallint NOT NULL,
    SpentSavedVacation smallint NOT NULL,
    TotalSpentSavedVacation int NOT NULL,
    RemainingVacationToYearEnd int NOT NULL,
    AbsenceEquiDeduction int NOT NULL,
    RemainingMedicalVacation smallint NOT NULL,
    RemainingNormalOver int NOT NULL,
    RemainingOfficialOver int NOT NULL,
    RemainingAgreedOver int NOT NULL,
    RemainingDailyMission smallint NOT NULL,
    DailySpentIncentiveVacation int NOT NULL,
    RemainingIncentiveVacation int NOT NULL,
    CumulativeMonthlyLack int NOT NULL,
    RemainingMonthHourlyMission int NOT NULL,
    RemainingWeekendOver int NOT NULL,
    CONSTRAINT UQ_UserDailyInfo UNIQUE (UserID, [Date]));
CREATE TABLE UserMonthlyInfo (
    UserMonthlyInfoID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    [Year] smallint NOT NULL,
    [Month] tinyint NOT NULL,
    RedeemableVacation int NOT NULL DEFAULT 0,
    TotalIncentiveVacation int NOT NULL DEFAULT 0,
    TotalPunitiveLack int NOT NULL DEFAULT 0,
    TotalIncentiveOver int NOT NULL DEFAULT 0,
    TotalRedeemedVacation int NOT NULL DEFAULT 0,
    PunitiveLackCoef float NOT NULL DEFAULT 0,
    IncentiveOverCoef float NOT NULL DEFAULT 0);
CREATE TABLE UserYearlyInfo (
    UserYearlyInfoID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    [Year] smallint NOT NULL,
    SavedVacation int NOT NULL DEFAULT 0);
-- engine inputs (085): shift items and their work items (minutes from the shift day start), law
-- values of personal profiles, the irregular (turn) roster
CREATE TABLE ShiftItem (
    ShiftItemID int IDENTITY(1,1) PRIMARY KEY,
    ShiftID int NOT NULL REFERENCES Shift (ShiftID),
    StartTime int NOT NULL,
    Length int NOT NULL);
CREATE TABLE WorkItem (
    WorkItemID int IDENTITY(1,1) PRIMARY KEY,
    ShiftItemID int NOT NULL REFERENCES ShiftItem (ShiftItemID),
    StartTime int NOT NULL,
    Length int NOT NULL,
    WorkTypeID tinyint NOT NULL REFERENCES WorkType (WorkTypeID),
    FirstValue int NULL);
CREATE TABLE UserProfileDetail (
    UserProfileID int NOT NULL REFERENCES UserProfile (UserProfileID),
    LawID int NOT NULL REFERENCES Law (LawID),
    Value nvarchar(100) NOT NULL,
    PRIMARY KEY (UserProfileID, LawID));
CREATE TABLE IrregularEmployee (
    UserID int NOT NULL REFERENCES [User] (UserID),
    [Date] datetime NOT NULL,
    LawID int NOT NULL,
    Status bit NULL,
    PRIMARY KEY (UserID, [Date]));
INSERT INTO Setting (SettingName, SettingValue, DefaultValue) VALUES
    (N'DailyProcessType', N'0', N'0'), (N'IsDualTrafficDetectionAllowed', N'False', N'False'), (N'MaxDualTrafficDuration', N'0', N'0');
GO
-- report templates (086): a template lists its columns in ReportTemplateDetail (a row without a
-- ReportOutputID is an empty export column); its export settings share its ID
CREATE TABLE Report (
    ReportID int PRIMARY KEY,
    ReportName nvarchar(200) NOT NULL);
CREATE TABLE ReportTemplate (
    ReportTemplateID int IDENTITY(1,1) PRIMARY KEY,
    ReportTemplateName nvarchar(200) NOT NULL,
    ReportID int NOT NULL REFERENCES Report (ReportID),
    UserID int NOT NULL REFERENCES [User] (UserID),
    IsPortrait bit NOT NULL DEFAULT 1,
    ShowTrafficType bit NOT NULL DEFAULT 0);
CREATE TABLE ExportTemplate (
    ExportTemplateID int PRIMARY KEY REFERENCES ReportTemplate (ReportTemplateID) ON DELETE CASCADE,
    FieldSeparator nvarchar(10) NULL,
    RecordSeparator nvarchar(10) NULL,
    PaddingChar nvarchar(1) NULL,
    PaddingType bit NULL,
    DateFormatTypeID tinyint NULL,
    TimeFormatTypeID tinyint NULL);
GO
ALTER TABLE ReportTemplateDetail ALTER COLUMN ReportOutputID int NULL;
ALTER TABLE ReportTemplateDetail ADD
    ReportTemplateID int NULL REFERENCES ReportTemplate (ReportTemplateID) ON DELETE CASCADE,
    Sequence tinyint NOT NULL DEFAULT 0,
    Width float NOT NULL DEFAULT 0,
    Size float NOT NULL DEFAULT 0,
    Mandatory bit NOT NULL DEFAULT 0,
    IsSorted bit NOT NULL DEFAULT 0,
    IsDescend bit NOT NULL DEFAULT 0,
    IsVerticalColumn bit NOT NULL DEFAULT 0,
    FieldWidth tinyint NULL,
    IsExport bit NOT NULL DEFAULT 1,
    WithoutZeroValue bit NOT NULL DEFAULT 0;
GO
-- the user part (114): rights (Access, ParentID for a right under another), rights templates
-- (a person holds the rights their template grants, in UserAccess), personal data, record
-- version for concurrent edits, the end of a personal law profile
CREATE TABLE Access (
    AccessID int PRIMARY KEY,
    AccessName nvarchar(200) NOT NULL,
    ParentID int NULL REFERENCES Access (AccessID));
CREATE TABLE AccessTemplate (
    AccessTemplateID int IDENTITY(1,1) PRIMARY KEY,
    AccessTemplateName nvarchar(200) NOT NULL,
    OrganizationID tinyint NOT NULL DEFAULT 0,
    Status bit NOT NULL DEFAULT 1);
CREATE TABLE AccessTemplateDetail (
    AccessTemplateID int NOT NULL REFERENCES AccessTemplate (AccessTemplateID),
    AccessID int NOT NULL REFERENCES Access (AccessID),
    IsGranted bit NOT NULL,
    PRIMARY KEY (AccessTemplateID, AccessID));
-- the rights the client (089-101) and the request service (087) read by ID
INSERT INTO Access (AccessID, AccessName)
SELECT AccessID, N'Access ' + CAST(AccessID AS nvarchar(10)) FROM (VALUES (21), (33), (74), (78), (88), (89), (94), (100), (105), (113),
    (142), (146), (147), (148), (150), (175), (186), (187), (188), (189), (190), (191), (192), (193), (194), (195), (196), (197)) v (AccessID);
GO
ALTER TABLE [User] ADD
    AccessTemplateID int NULL REFERENCES AccessTemplate (AccessTemplateID),
    FatherName nvarchar(100) NULL,
    BirthDate date NULL,
    Gender bit NULL,
    MaritalStatusID tinyint NULL,
    BodyStatusID tinyint NULL,
    EducationLevelID tinyint NULL,
    CountryID tinyint NULL REFERENCES Country (CountryID),
    ProvinceID int NULL REFERENCES Province (ProvinceID),
    CityID int NULL REFERENCES City (CityID),
    Address nvarchar(500) NULL,
    HomePhone nvarchar(20) NULL,
    CellPhone nvarchar(20) NULL,
    EmergencyPhone nvarchar(20) NULL,
    Email nvarchar(100) NULL,
    BankAccount nvarchar(50) NULL,
    ConcurrencyData rowversion;
ALTER TABLE UserProfile ADD ExpireDate date NULL;
GO
-- the reports the client offers (086 ReportClass: 2 and 7 cardex, 5 denotative)
INSERT INTO Report (ReportID, ReportName) VALUES
    (1, N'Personnel'), (2, N'Cardex'), (3, N'Log'), (5, N'Denotative'), (6, N'Group'), (7, N'Monthly'), (8, N'Request'), (93, N'Traffic change');
GO
-- report outputs (086): the columns the reports offer their templates; ReportOutput.ReportTypeID is
-- the report: 2, 6 and 7 read CardexReport's outputs, 5 ShiftItemReport's, 8 the request fields
-- (607 the subtype). FieldName is the column an output fills; Format 1 minutes shown as hours, 2 a
-- date, 0 as it is; outputs the code does not name are named by number. ReportOutputID is OutputID
-- * 10 less 0 for report 6, 1 for 7, 2 for 5, as 081 numbers its law outputs, 3 for 2 and 4 for 8
DECLARE @Outputs TABLE (OutputID int, OutputName nvarchar(100), FieldName nvarchar(100), Format tinyint, Width int, Cardex bit, Denotative bit, Request bit);
INSERT INTO @Outputs VALUES
    (10, N'Date', N'Date', 2, 2, 0, 1, 0), (11, N'Weekday', N'Weekday', 0, 2, 0, 1, 0),
    (12, N'Personnel code', N'PersonelCode', 0, 2, 1, 1, 1), (13, N'First name', N'FirstName', 0, 3, 1, 1, 1),
    (14, N'Last name', N'LastName', 0, 3, 1, 1, 1), (15, N'Day status', N'DayStatus', 0, 2, 0, 1, 0),
    (17, N'Working days', N'WorkingDays', 0, 2, 1, 1, 0), (18, N'Absent days', N'AbsentDays', 0, 2, 1, 0, 0),
    (21, N'Work group', N'WorkGroup', 0, 2, 0, 1, 0), (22, N'Office', N'Office', 0, 2, 0, 1, 1),
    (36, N'Last traffic', N'LastTraffic', 0, 2, 0, 1, 0), (110, N'Card', N'CardNo', 0, 2, 1, 1, 0),
    (150, N'Output 150', N'Output150', 1, 2, 0, 1, 0), (155, N'Output 155', N'Output155', 1, 2, 0, 1, 0),
    (160, N'Output 160', N'Output160', 1, 2, 0, 1, 0), (165, N'Output 165', N'Output165', 1, 2, 0, 1, 0),
    (204, N'Traffic 1', N'Traffic1', 0, 2, 0, 1, 0), (205, N'Traffic 2', N'Traffic2', 0, 2, 0, 1, 0),
    (206, N'Traffic 3', N'Traffic3', 0, 2, 0, 1, 0), (207, N'Traffic 4', N'Traffic4', 0, 2, 0, 1, 0),
    (208, N'Traffic 5', N'Traffic5', 0, 2, 0, 1, 0), (209, N'Traffic 6', N'Traffic6', 0, 2, 0, 1, 0),
    (210, N'Traffic 7', N'Traffic7', 0, 2, 0, 1, 0), (211, N'Traffic 8', N'Traffic8', 0, 2, 0, 1, 0),
    (212, N'Traffic 9', N'Traffic9', 0, 2, 0, 1, 0), (213, N'Traffic 10', N'Traffic10', 0, 2, 0, 1, 0),
    (214, N'Traffic 11', N'Traffic11', 0, 2, 0, 1, 0), (215, N'Traffic 12', N'Traffic12', 0, 2, 0, 1, 0),
    (216, N'Traffic 13', N'Traffic13', 0, 2, 0, 1, 0), (217, N'Traffic 14', N'Traffic14', 0, 2, 0, 1, 0),
    (250, N'Hourly mission outside', N'HourlyMissionOutside', 1, 2, 1, 1, 0),
    (252, N'Output 252', N'Output252', 1, 2, 0, 1, 0), (254, N'Output 254', N'Output254', 1, 2, 0, 1, 0),
    (256, N'Output 256', N'Output256', 1, 2, 0, 1, 0),
    (258, N'Hourly mission inside', N'HourlyMissionInside', 1, 2, 1, 1, 0),
    (260, N'Output 260', N'Output260', 1, 2, 0, 1, 0), (262, N'Output 262', N'Output262', 1, 2, 0, 1, 0),
    (264, N'Output 264', N'Output264', 1, 2, 0, 1, 0),
    (266, N'Hourly mission in progress', N'HourlyMissionInProgress', 1, 2, 1, 1, 0),
    (268, N'Mission hours', N'MissionHours', 1, 2, 1, 1, 0), (270, N'Output 270', N'Output270', 1, 2, 0, 1, 0),
    (272, N'Output 272', N'Output272', 1, 2, 0, 1, 0), (278, N'Hourly missions', N'HourlyMissions', 1, 2, 1, 1, 0),
    (280, N'Output 280', N'Output280', 1, 2, 0, 1, 0), (282, N'Output 282', N'Output282', 1, 2, 0, 1, 0),
    (284, N'Output 284', N'Output284', 1, 2, 0, 1, 0), (286, N'Output 286', N'Output286', 1, 2, 0, 1, 0),
    (300, N'Overtime', N'Overtime', 1, 2, 1, 1, 0), (302, N'Holiday work', N'HolidayWork', 1, 2, 1, 1, 0),
    (304, N'On call', N'OnCall', 1, 2, 1, 1, 0), (310, N'Output 310', N'Output310', 1, 2, 0, 1, 0),
    (312, N'Output 312', N'Output312', 1, 2, 0, 1, 0), (314, N'Output 314', N'Output314', 1, 2, 0, 1, 0),
    (316, N'Output 316', N'Output316', 1, 2, 0, 1, 0), (318, N'Output 318', N'Output318', 1, 2, 0, 1, 0),
    (328, N'Output 328', N'Output328', 0, 2, 0, 1, 0), (330, N'Output 330', N'Output330', 1, 2, 0, 1, 0),
    (332, N'Output 332', N'Output332', 1, 2, 0, 1, 0), (334, N'Output 334', N'Output334', 1, 2, 0, 1, 0),
    (336, N'Output 336', N'Output336', 1, 2, 0, 1, 0), (338, N'Output 338', N'Output338', 1, 2, 0, 1, 0),
    (348, N'Output 348', N'Output348', 0, 2, 0, 1, 0), (350, N'Output 350', N'Output350', 1, 2, 0, 1, 0),
    (352, N'Output 352', N'Output352', 1, 2, 0, 1, 0), (354, N'Output 354', N'Output354', 1, 2, 0, 1, 0),
    (356, N'Output 356', N'Output356', 1, 2, 0, 1, 0), (358, N'Output 358', N'Output358', 1, 2, 0, 1, 0),
    (370, N'Official holiday work', N'OfficialHolidayWork', 1, 2, 1, 1, 0),
    (372, N'Output 372', N'Output372', 1, 2, 0, 1, 0), (374, N'Output 374', N'Output374', 1, 2, 0, 1, 0),
    (376, N'Output 376', N'Output376', 1, 2, 0, 1, 0), (378, N'Output 378', N'Output378', 1, 2, 0, 1, 0),
    (388, N'Output 388', N'Output388', 0, 2, 0, 1, 0), (390, N'Output 390', N'Output390', 1, 2, 0, 1, 0),
    (392, N'Output 392', N'Output392', 1, 2, 0, 1, 0), (394, N'Output 394', N'Output394', 1, 2, 0, 1, 0),
    (396, N'Output 396', N'Output396', 1, 2, 0, 1, 0), (398, N'Output 398', N'Output398', 1, 2, 0, 1, 0),
    (401, N'Aggregate', N'Aggregate', 1, 2, 1, 1, 0), (402, N'Output 402', N'Output402', 1, 2, 0, 1, 0),
    (404, N'Output 404', N'Output404', 1, 2, 0, 1, 0), (412, N'Output 412', N'Output412', 1, 2, 0, 1, 0),
    (416, N'Taxi', N'Taxi', 1, 2, 1, 1, 0), (418, N'Output 418', N'Output418', 1, 2, 0, 1, 0),
    (434, N'Output 434', N'Output434', 1, 2, 0, 1, 0), (436, N'Output 436', N'Output436', 1, 2, 0, 1, 0),
    (437, N'Output 437', N'Output437', 1, 2, 0, 1, 0), (438, N'Output 438', N'Output438', 1, 2, 0, 1, 0),
    (439, N'Output 439', N'Output439', 1, 2, 0, 1, 0), (440, N'Output 440', N'Output440', 0, 2, 0, 1, 0),
    (442, N'Output 442', N'Output442', 1, 2, 0, 1, 0), (444, N'Output 444', N'Output444', 1, 2, 0, 1, 0),
    (445, N'Output 445', N'Output445', 1, 2, 0, 1, 0), (446, N'Output 446', N'Output446', 1, 2, 0, 1, 0),
    (447, N'Output 447', N'Output447', 1, 2, 0, 1, 0), (448, N'Output 448', N'Output448', 1, 2, 0, 1, 0),
    (450, N'Output 450', N'Output450', 1, 2, 0, 1, 0), (452, N'Output 452', N'Output452', 1, 2, 0, 1, 0),
    (456, N'Output 456', N'Output456', 1, 2, 0, 1, 0), (460, N'Output 460', N'Output460', 1, 2, 0, 1, 0),
    (464, N'Output 464', N'Output464', 1, 2, 0, 1, 0), (468, N'Output 468', N'Output468', 1, 2, 0, 1, 0),
    (469, N'Output 469', N'Output469', 1, 2, 0, 1, 0), (470, N'Output 470', N'Output470', 1, 2, 0, 1, 0),
    (472, N'Output 472', N'Output472', 1, 2, 0, 1, 0), (474, N'Output 474', N'Output474', 1, 2, 0, 1, 0),
    (500, N'Day 1', N'Day1', 0, 1, 1, 0, 0), (501, N'Day 2', N'Day2', 0, 1, 1, 0, 0),
    (502, N'Day 3', N'Day3', 0, 1, 1, 0, 0), (503, N'Day 4', N'Day4', 0, 1, 1, 0, 0),
    (504, N'Day 5', N'Day5', 0, 1, 1, 0, 0), (505, N'Day 6', N'Day6', 0, 1, 1, 0, 0),
    (506, N'Day 7', N'Day7', 0, 1, 1, 0, 0), (507, N'Day 8', N'Day8', 0, 1, 1, 0, 0),
    (508, N'Day 9', N'Day9', 0, 1, 1, 0, 0), (509, N'Day 10', N'Day10', 0, 1, 1, 0, 0),
    (510, N'Day 11', N'Day11', 0, 1, 1, 0, 0), (511, N'Day 12', N'Day12', 0, 1, 1, 0, 0),
    (512, N'Day 13', N'Day13', 0, 1, 1, 0, 0), (513, N'Day 14', N'Day14', 0, 1, 1, 0, 0),
    (514, N'Day 15', N'Day15', 0, 1, 1, 0, 0), (515, N'Day 16', N'Day16', 0, 1, 1, 0, 0),
    (516, N'Day 17', N'Day17', 0, 1, 1, 0, 0), (517, N'Day 18', N'Day18', 0, 1, 1, 0, 0),
    (518, N'Day 19', N'Day19', 0, 1, 1, 0, 0), (519, N'Day 20', N'Day20', 0, 1, 1, 0, 0),
    (520, N'Day 21', N'Day21', 0, 1, 1, 0, 0), (521, N'Day 22', N'Day22', 0, 1, 1, 0, 0),
    (522, N'Day 23', N'Day23', 0, 1, 1, 0, 0), (523, N'Day 24', N'Day24', 0, 1, 1, 0, 0),
    (524, N'Day 25', N'Day25', 0, 1, 1, 0, 0), (525, N'Day 26', N'Day26', 0, 1, 1, 0, 0),
    (526, N'Day 27', N'Day27', 0, 1, 1, 0, 0), (527, N'Day 28', N'Day28', 0, 1, 1, 0, 0),
    (528, N'Day 29', N'Day29', 0, 1, 1, 0, 0), (529, N'Day 30', N'Day30', 0, 1, 1, 0, 0),
    (530, N'Day 31', N'Day31', 0, 1, 1, 0, 0), (550, N'Entitled leave', N'EntitledLeave', 1, 2, 1, 0, 0),
    (552, N'Partial sick leave', N'PartialSickLeave', 0, 2, 1, 1, 0),
    (554, N'Incentive leave', N'IncentiveLeave', 1, 2, 1, 1, 0), (556, N'Output 556', N'Output556', 0, 2, 0, 1, 0),
    (558, N'Output 558', N'Output558', 1, 2, 0, 1, 0), (560, N'Full sick leave', N'FullSickLeave', 0, 2, 1, 1, 0),
    (562, N'Output 562', N'Output562', 1, 2, 0, 1, 0), (570, N'Output 570', N'Output570', 1, 2, 0, 1, 0),
    (574, N'Output 574', N'Output574', 0, 2, 0, 1, 0), (576, N'Output 576', N'Output576', 0, 2, 0, 1, 0),
    (578, N'Output 578', N'Output578', 0, 2, 0, 1, 0), (580, N'Output 580', N'Output580', 1, 2, 0, 1, 0),
    (582, N'Output 582', N'Output582', 1, 2, 0, 1, 0), (600, N'Output 600', N'Output600', 1, 2, 0, 1, 0),
    (601, N'Request number', N'RequestID', 0, 2, 0, 0, 1), (602, N'Output 602', N'Output602', 1, 2, 0, 1, 0),
    (603, N'Request date', N'RequestDate', 2, 2, 0, 0, 1), (604, N'Output 604', N'Output604', 1, 2, 0, 1, 0),
    (605, N'Request type', N'RequestTypeID', 0, 2, 0, 0, 1), (606, N'Output 606', N'Output606', 1, 2, 0, 1, 0),
    (607, N'Request subtype', N'RequestSubType', 0, 2, 0, 0, 1), (608, N'Output 608', N'Output608', 1, 2, 0, 1, 0),
    (609, N'Start', N'StartDate', 0, 2, 0, 0, 1), (610, N'Output 610', N'Output610', 1, 2, 0, 1, 0),
    (611, N'End', N'EndDate', 0, 2, 0, 0, 1), (612, N'Output 612', N'Output612', 1, 2, 0, 1, 0),
    (613, N'Duration', N'Duration', 0, 2, 0, 0, 1), (614, N'Output 614', N'Output614', 1, 2, 0, 1, 0),
    (615, N'Description', N'Description', 0, 3, 0, 0, 1), (616, N'Output 616', N'Output616', 1, 2, 0, 1, 0),
    (617, N'Registerer code', N'RegistererCode', 0, 2, 0, 0, 1), (618, N'Output 618', N'Output618', 1, 2, 0, 1, 0),
    (619, N'Registerer', N'RegistererName', 0, 3, 0, 0, 1), (620, N'Output 620', N'Output620', 1, 2, 0, 1, 0),
    (621, N'Verifier code', N'VerifierCode', 0, 2, 0, 0, 1), (622, N'Output 622', N'Output622', 1, 2, 0, 1, 0),
    (623, N'Verifier', N'VerifierName', 0, 3, 0, 0, 1), (624, N'Output 624', N'Output624', 1, 2, 0, 1, 0),
    (625, N'Verify date', N'VerifyDate', 2, 2, 0, 0, 1), (626, N'Output 626', N'Output626', 1, 2, 0, 1, 0),
    (627, N'Verify description', N'VerifyDescription', 0, 3, 0, 0, 1),
    (628, N'Output 628', N'Output628', 1, 2, 0, 1, 0), (629, N'Request status', N'Status', 0, 2, 0, 0, 1),
    (630, N'Output 630', N'Output630', 1, 2, 0, 1, 0), (632, N'Output 632', N'Output632', 1, 2, 0, 1, 0),
    (634, N'Output 634', N'Output634', 1, 2, 0, 1, 0), (636, N'Output 636', N'Output636', 1, 2, 0, 1, 0),
    (638, N'Output 638', N'Output638', 1, 2, 0, 1, 0), (640, N'Output 640', N'Output640', 1, 2, 0, 1, 0),
    (642, N'Output 642', N'Output642', 1, 2, 0, 1, 0), (644, N'Output 644', N'Output644', 1, 2, 0, 1, 0),
    (646, N'Output 646', N'Output646', 1, 2, 0, 1, 0), (648, N'Output 648', N'Output648', 1, 2, 0, 1, 0),
    (650, N'Lack hours', N'LackHours', 1, 2, 1, 1, 0), (652, N'Output 652', N'Output652', 1, 2, 0, 1, 0),
    (654, N'Output 654', N'Output654', 1, 2, 0, 1, 0), (656, N'Output 656', N'Output656', 1, 2, 0, 1, 0),
    (658, N'Output 658', N'Output658', 1, 2, 0, 1, 0),
    (660, N'Substitute absence', N'SubstituteAbsence', 0, 2, 1, 1, 0),
    (662, N'Output 662', N'Output662', 0, 2, 0, 1, 0), (670, N'Output 670', N'Output670', 1, 2, 0, 1, 0),
    (672, N'Output 672', N'Output672', 1, 2, 0, 1, 0), (674, N'Output 674', N'Output674', 1, 2, 0, 1, 0),
    (676, N'Output 676', N'Output676', 1, 2, 0, 1, 0), (678, N'Output 678', N'Output678', 1, 2, 0, 1, 0),
    (688, N'Output 688', N'Output688', 1, 2, 0, 1, 0), (689, N'Output 689', N'Output689', 1, 2, 0, 1, 0),
    (690, N'Output 690', N'Output690', 1, 2, 0, 1, 0), (691, N'Output 691', N'Output691', 1, 2, 0, 1, 0),
    (692, N'Output 692', N'Output692', 1, 2, 0, 1, 0), (693, N'Output 693', N'Output693', 1, 2, 0, 1, 0),
    (694, N'Output 694', N'Output694', 1, 2, 0, 1, 0), (695, N'Output 695', N'Output695', 1, 2, 0, 1, 0),
    (696, N'Output 696', N'Output696', 1, 2, 0, 1, 0), (697, N'Output 697', N'Output697', 1, 2, 0, 1, 0),
    (800, N'Output 800', N'Output800', 1, 2, 0, 1, 0), (802, N'Output 802', N'Output802', 1, 2, 0, 1, 0),
    (804, N'Output 804', N'Output804', 1, 2, 0, 1, 0), (806, N'Output 806', N'Output806', 1, 2, 0, 1, 0),
    (808, N'Output 808', N'Output808', 1, 2, 0, 1, 0), (810, N'Output 810', N'Output810', 1, 2, 0, 1, 0),
    (812, N'Output 812', N'Output812', 1, 2, 0, 1, 0), (814, N'Output 814', N'Output814', 1, 2, 0, 1, 0),
    (816, N'Output 816', N'Output816', 1, 2, 0, 1, 0), (818, N'Output 818', N'Output818', 1, 2, 0, 1, 0),
    (820, N'Output 820', N'Output820', 1, 2, 0, 1, 0), (822, N'Output 822', N'Output822', 1, 2, 0, 1, 0),
    (824, N'Output 824', N'Output824', 1, 2, 0, 1, 0), (826, N'Output 826', N'Output826', 1, 2, 0, 1, 0),
    (828, N'Output 828', N'Output828', 1, 2, 0, 1, 0), (830, N'Output 830', N'Output830', 1, 2, 0, 1, 0),
    (832, N'Output 832', N'Output832', 1, 2, 0, 1, 0), (834, N'Output 834', N'Output834', 1, 2, 0, 1, 0),
    (836, N'Output 836', N'Output836', 1, 2, 0, 1, 0), (838, N'Output 838', N'Output838', 1, 2, 0, 1, 0),
    (840, N'Output 840', N'Output840', 1, 2, 0, 1, 0), (842, N'Output 842', N'Output842', 1, 2, 0, 1, 0),
    (844, N'Output 844', N'Output844', 1, 2, 0, 1, 0), (846, N'Output 846', N'Output846', 1, 2, 0, 1, 0),
    (848, N'Output 848', N'Output848', 1, 2, 0, 1, 0), (850, N'Output 850', N'Output850', 1, 2, 0, 1, 0),
    (852, N'Output 852', N'Output852', 1, 2, 0, 1, 0), (854, N'Output 854', N'Output854', 1, 2, 0, 1, 0),
    (856, N'Output 856', N'Output856', 1, 2, 0, 1, 0), (858, N'Output 858', N'Output858', 1, 2, 0, 1, 0),
    (860, N'Output 860', N'Output860', 1, 2, 0, 1, 0);
INSERT INTO [Output] (OutputID, OutputName) SELECT OutputID, OutputName FROM @Outputs;
INSERT INTO ReportOutput (ReportOutputID, OutputID, ReportTypeID, Width, IsHidden, Format, IsVisible, FieldName)
SELECT o.OutputID * 10 - r.Less, o.OutputID, r.ReportID, o.Width, 0, o.Format, 1, o.FieldName
FROM @Outputs o JOIN (VALUES (6, 0), (7, 1), (5, 2), (2, 3), (8, 4)) r (ReportID, Less)
    ON (r.ReportID IN (2, 6, 7) AND o.Cardex = 1) OR (r.ReportID = 5 AND o.Denotative = 1) OR (r.ReportID = 8 AND o.Request = 1);
GO
-- request workflow (087): TargetID is the user a pending request waits for, VerifierID who decided
-- or last referred it, IsRefered whether it reached TargetID by a refer; ObjectID is the punch a
-- traffic request (LawTypeID 1) works on; refers in RequestRefer; punches a request wrote carry it
ALTER TABLE Request ALTER COLUMN StartDate datetime NULL;
ALTER TABLE Request ADD
    ObjectID bigint NULL,
    Comments nvarchar(max) NULL,
    IsGroup bit NOT NULL DEFAULT 0,
    TargetID int NULL REFERENCES [User] (UserID),
    Attachment varbinary(max) NULL,
    VerifierID int NULL REFERENCES [User] (UserID),
    VerifyDescription nvarchar(max) NULL,
    IsRefered bit NOT NULL DEFAULT 0,
    ConcurrencyData rowversion;
CREATE TABLE RequestRefer (
    RequestReferID int IDENTITY(1,1) PRIMARY KEY,
    RequestID int NOT NULL REFERENCES Request (RequestID) ON DELETE CASCADE,
    ReferrerID int NOT NULL REFERENCES [User] (UserID),
    RefereeID int NOT NULL REFERENCES [User] (UserID),
    ReferDateTime datetime NOT NULL,
    Message nvarchar(max) NULL);
ALTER TABLE Traffic ADD RequestID int NULL;
GO
-- shift definitions and rosters (119): the shift's grid rows (the client's Length), its mode
-- (1 periodical, 0 weekly) and organization; Shift.StartTime/Length stay the first item's start
-- and the minutes to the last item's end, as 088 reads them. Temporary assignments are flagged;
-- a user's temporary work items have the columns 085 reads of WorkItem.
ALTER TABLE Shift ADD
    OrganizationID tinyint NOT NULL DEFAULT 0,
    ShiftMode tinyint NOT NULL DEFAULT 1,
    CycleRows tinyint NOT NULL DEFAULT 1;
ALTER TABLE UserShift ADD IsTemporary bit NOT NULL DEFAULT 0;
ALTER TABLE WorkGroupShift ADD IsTemporary bit NOT NULL DEFAULT 0;
CREATE TABLE ShiftWorkGroup (
    ShiftID int NOT NULL REFERENCES Shift (ShiftID) ON DELETE CASCADE,
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    PRIMARY KEY (ShiftID, WorkGroupID));
CREATE TABLE UserTempShiftItem (
    UserTempShiftItemID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL REFERENCES [User] (UserID),
    StartTime datetime NOT NULL,
    Length int NOT NULL);
CREATE TABLE UserTempWorkItem (
    UserTempShiftItemID int NOT NULL REFERENCES UserTempShiftItem (UserTempShiftItemID) ON DELETE CASCADE,
    StartTime int NOT NULL,
    Length int NOT NULL,
    WorkTypeID tinyint NOT NULL REFERENCES WorkType (WorkTypeID),
    FirstValue int NULL);
CREATE TABLE IrregularGroup (
    WorkGroupID int NOT NULL REFERENCES WorkGroup (WorkGroupID) ON DELETE CASCADE,
    [Date] datetime NOT NULL,
    LawID int NOT NULL,
    Status bit NULL,
    PRIMARY KEY (WorkGroupID, [Date]));
CREATE TABLE TimeLine (
    TimeLineID int IDENTITY(1,1) PRIMARY KEY,
    IsGroup bit NOT NULL,
    GroupOrUserID int NOT NULL,
    [Date] date NOT NULL,
    DutyStart smallint NOT NULL,
    DutyEnd smallint NOT NULL,
    MiddelStart smallint NULL,
    MiddelEnd smallint NULL,
    MiddelType bit NULL,
    FirstOverDuration smallint NULL,
    LastOverDuration smallint NULL);
GO
-- a fresh database (085 engine, validation and reports read these laws by fixed ID): each law
-- the code reads, typed as the code casts it (ControlTypeID 1 bool, 2 float, 3 int, 4 time); the
-- request permissions are on, coefficients 1, limits and counts off or zero, save 81, 84, 521, 526,
-- 531 and 536, inside the range the client's ValidateLaws checks them against (its checks of 2, the monthly
-- vacation allowance, 51, the medical-leave count, and 401/402, the day's range, the user answers
-- on a new work group); 527 is 087's group-request limit; 901-915 are the engine's LawProperty
-- laws (901 the monthly hours PrepareDay divides by); 319 and 340 head the hourly and daily
-- missions the client adds (098 MissionLawItem)
SET IDENTITY_INSERT Law ON;
INSERT INTO Law (LawID, LawName, DefaultValue, LawTypeID, ControlTypeID, IsSystemic)
SELECT LawID, LawName, DefaultValue, 1, ControlTypeID, 1 FROM (VALUES
    (1, N'Law 1', N'True', 1), (2, N'Law 2', N'00:00:00', 4), (3, N'Law 3', N'False', 1), (6, N'Law 6', N'False', 1),
    (7, N'Law 7', N'0', 3), (10, N'Law 10', N'True', 1), (13, N'Law 13', N'False', 1),
    (14, N'Law 14', N'00:00:00', 4), (16, N'Law 16', N'False', 1), (17, N'Law 17', N'False', 1),
    (18, N'Law 18', N'False', 1), (20, N'Law 20', N'False', 1), (21, N'Law 21', N'0', 3),
    (22, N'Law 22', N'00:00:00', 4), (30, N'Law 30', N'True', 1), (31, N'Law 31', N'00:00:00', 4),
    (33, N'Law 33', N'False', 1), (36, N'Law 36', N'False', 1), (37, N'Law 37', N'0', 3),
    (38, N'Law 38', N'False', 1), (41, N'Law 41', N'False', 1), (42, N'Law 42', N'0', 3),
    (43, N'Law 43', N'False', 1), (44, N'Law 44', N'0', 3),
    (48, N'Law 48', N'0', 3), (49, N'Law 49', N'0', 3),
    (50, N'Law 50', N'True', 1), (51, N'Law 51', N'0', 3), (52, N'Law 52', N'False', 1),
    (53, N'Law 53', N'False', 1), (54, N'Law 54', N'00:00:00', 4), (60, N'Law 60', N'True', 1),
    (70, N'Law 70', N'True', 1), (80, N'Law 80', N'True', 1), (81, N'Law 81', N'1', 3), (82, N'Law 82', N'0', 3),
    (83, N'Law 83', N'True', 1), (84, N'Law 84', N'01:00:00', 4), (85, N'Law 85', N'0', 3),
    (100, N'Law 100', N'False', 1), (101, N'Law 101', N'False', 1), (102, N'Law 102', N'00:00:00', 4), (103, N'Law 103', N'0', 3),
    (104, N'Law 104', N'1', 2), (111, N'Law 111', N'1', 2), (121, N'Law 121', N'1', 2), (131, N'Law 131', N'1', 2),
    (140, N'Law 140', N'False', 1), (141, N'Law 141', N'1', 2), (142, N'Law 142', N'1', 2),
    (143, N'Law 143', N'False', 1), (150, N'Law 150', N'False', 1), (151, N'Law 151', N'0', 3),
    (152, N'Law 152', N'False', 1), (153, N'Law 153', N'0', 3), (200, N'Law 200', N'False', 1),
    (201, N'Law 201', N'00:00:00', 4), (203, N'Law 203', N'False', 1), (204, N'Law 204', N'0', 3),
    (205, N'Law 205', N'1', 2), (206, N'Law 206', N'False', 1), (208, N'Law 208', N'False', 1),
    (209, N'Law 209', N'1', 2), (210, N'Law 210', N'False', 1), (211, N'Law 211', N'0', 3),
    (213, N'Law 213', N'False', 1), (214, N'Law 214', N'0', 3), (217, N'Law 217', N'False', 1),
    (218, N'Law 218', N'1', 2), (221, N'Law 221', N'False', 1), (222, N'Law 222', N'1', 2),
    (223, N'Law 223', N'False', 1), (224, N'Law 224', N'0', 3), (225, N'Law 225', N'False', 1),
    (232, N'Law 232', N'0', 3), (233, N'Law 233', N'0', 3), (235, N'Law 235', N'0', 3),
    (236, N'Law 236', N'False', 1), (237, N'Law 237', N'1', 2), (238, N'Law 238', N'False', 1),
    (240, N'Law 240', N'False', 1), (241, N'Law 241', N'False', 1), (242, N'Law 242', N'False', 1),
    (251, N'Law 251', N'False', 1), (252, N'Law 252', N'1', 2), (253, N'Law 253', N'False', 1),
    (254, N'Law 254', N'0', 3), (256, N'Law 256', N'False', 1), (260, N'Law 260', N'False', 1),
    (261, N'Law 261', N'1', 2), (266, N'Law 266', N'False', 1), (267, N'Law 267', N'1', 2),
    (268, N'Law 268', N'False', 1), (269, N'Law 269', N'0', 3), (270, N'Law 270', N'False', 1),
    (280, N'Law 280', N'1', 2), (281, N'Law 281', N'False', 1), (290, N'Law 290', N'False', 1),
    (291, N'Law 291', N'1', 2), (292, N'Law 292', N'False', 1), (293, N'Law 293', N'00:00:00', 4),
    (294, N'Law 294', N'False', 1), (296, N'Law 296', N'False', 1), (297, N'Law 297', N'False', 1),
    (298, N'Law 298', N'0', 3), (300, N'Law 300', N'True', 1), (301, N'Law 301', N'0', 3),
    (302, N'Law 302', N'False', 1), (303, N'Law 303', N'0', 3), (304, N'Law 304', N'0', 2),
    (305, N'Law 305', N'0', 2), (306, N'Law 306', N'0', 2), (307, N'Law 307', N'0', 2),
    (310, N'Law 310', N'False', 1), (311, N'Law 311', N'False', 1), (312, N'Law 312', N'0', 3),
    (313, N'Law 313', N'False', 1), (314, N'Law 314', N'0', 3), (319, N'Law 319', N'True', 1), (320, N'Law 320', N'True', 1),
    (322, N'Law 322', N'0', 3), (324, N'Law 324', N'False', 1), (326, N'Law 326', N'False', 1),
    (327, N'Law 327', N'False', 1), (340, N'Law 340', N'True', 1), (350, N'Law 350', N'False', 1), (351, N'Law 351', N'1', 2),
    (353, N'Law 353', N'00:00:00', 4), (354, N'Law 354', N'0', 3), (355, N'Law 355', N'False', 1), (356, N'Law 356', N'False', 1),
    (360, N'Law 360', N'False', 1), (361, N'Law 361', N'1', 2), (364, N'Law 364', N'0', 3),
    (365, N'Law 365', N'False', 1), (366, N'Law 366', N'False', 1), (370, N'Law 370', N'False', 1),
    (371, N'Law 371', N'1', 2), (373, N'Law 373', N'00:00:00', 4), (374, N'Law 374', N'0', 3), (375, N'Law 375', N'False', 1),
    (376, N'Law 376', N'False', 1), (401, N'Law 401', N'00:00:00', 4), (402, N'Law 402', N'00:00:00', 4),
    (410, N'Law 410', N'False', 1), (411, N'Law 411', N'00:00:00', 4), (412, N'Law 412', N'00:00:00', 4), (413, N'Law 413', N'1', 2),
    (420, N'Law 420', N'False', 1), (421, N'Law 421', N'00:00:00', 4), (422, N'Law 422', N'00:00:00', 4), (423, N'Law 423', N'1', 2),
    (430, N'Law 430', N'False', 1), (431, N'Law 431', N'00:00:00', 4), (432, N'Law 432', N'00:00:00', 4), (433, N'Law 433', N'1', 2),
    (441, N'Law 441', N'00:00:00', 4), (500, N'Law 500', N'False', 1), (501, N'Law 501', N'False', 1),
    (502, N'Law 502', N'False', 1), (503, N'Law 503', N'False', 1), (504, N'Law 504', N'0', 3),
    (505, N'Law 505', N'0', 3), (506, N'Law 506', N'00:00:00', 4), (507, N'Law 507', N'False', 1),
    (508, N'Law 508', N'0', 3), (509, N'Law 509', N'00:00:00', 4), (510, N'Law 510', N'False', 1),
    (511, N'Law 511', N'False', 1), (512, N'Law 512', N'False', 1), (513, N'Law 513', N'False', 1),
    (514, N'Law 514', N'0', 3), (515, N'Law 515', N'0', 3), (516, N'Law 516', N'00:00:00', 4),
    (517, N'Law 517', N'False', 1), (518, N'Law 518', N'0', 3), (519, N'Law 519', N'00:00:00', 4),
    (520, N'Law 520', N'False', 1), (521, N'Law 521', N'1', 3), (522, N'Law 522', N'False', 1),
    (523, N'Law 523', N'0', 3), (525, N'Law 525', N'False', 1), (526, N'Law 526', N'1', 3), (527, N'Law 527', N'0', 3),
    (530, N'Law 530', N'False', 1), (531, N'Law 531', N'1', 3), (535, N'Law 535', N'False', 1), (536, N'Law 536', N'1', 3),
    (540, N'Law 540', N'0', 3), (565, N'Law 565', N'True', 1), (570, N'Law 570', N'False', 1),
    (575, N'Law 575', N'False', 1), (581, N'Law 581', N'False', 1), (615, N'Law 615', N'False', 1),
    (616, N'Law 616', N'0', 3), (617, N'Law 617', N'False', 1), (618, N'Law 618', N'0', 3),
    (620, N'Law 620', N'1', 2), (883, N'Law 883', N'False', 1), (884, N'Law 884', N'False', 1),
    (885, N'Law 885', N'00:00:00', 4), (886, N'Law 886', N'00:00:00', 4), (887, N'Law 887', N'00:00:00', 4),
    (889, N'Law 889', N'False', 1), (890, N'Law 890', N'False', 1),
    (901, N'Law 901', N'6.16:00:00', 4), (902, N'Law 902', N'00:00:00', 4), (903, N'Law 903', N'00:00:00', 4),
    (904, N'Law 904', N'00:00:00', 4), (905, N'Law 905', N'00:00:00', 4), (906, N'Law 906', N'00:00:00', 4),
    (907, N'Law 907', N'00:00:00', 4), (908, N'Law 908', N'False', 1), (909, N'Law 909', N'False', 1),
    (910, N'Law 910', N'False', 1), (911, N'Law 911', N'False', 1), (912, N'Law 912', N'00:00:00', 4),
    (913, N'Law 913', N'False', 1), (914, N'Law 914', N'False', 1), (915, N'Law 915', N'False', 1)
    ) v (LawID, LawName, DefaultValue, ControlTypeID);
-- the four turns of the irregular (roster) engine, with the start and end time of day it reads
-- at the turn plus 7 and plus 8; irregular work groups list them
INSERT INTO Law (LawID, LawName, DefaultValue, LawTypeID, ControlTypeID, IsSystemic, IsIrregular, IsOrdinary)
SELECT LawID, LawName, DefaultValue, 1, ControlTypeID, 1, 1, 0 FROM (VALUES
    (800, N'First turn', N'True', 1), (807, N'First turn start', N'00:00:00', 4), (808, N'First turn end', N'00:00:00', 4),
    (820, N'Second turn', N'True', 1), (827, N'Second turn start', N'00:00:00', 4), (828, N'Second turn end', N'00:00:00', 4),
    (840, N'Third turn', N'True', 1), (847, N'Third turn start', N'00:00:00', 4), (848, N'Third turn end', N'00:00:00', 4),
    (860, N'Fourth turn', N'True', 1), (867, N'Fourth turn start', N'00:00:00', 4), (868, N'Fourth turn end', N'00:00:00', 4)
    ) v (LawID, LawName, DefaultValue, ControlTypeID);
SET IDENTITY_INSERT Law OFF;
-- an irregular work group's profile holds the laws flagged IsIrregular (103, 107); 085's irregular
-- engine reads these from it, some through the ordinary engine's PrepareDay, CheckTrafficValidity
-- and a month's first day, and 10, 80, 83 as the subtype of a vacation request; 087's request
-- checks read 102, 353, 373 (daily overtime caps) and 527 from the same profile
UPDATE Law SET IsIrregular = 1 WHERE LawID IN (1, 2, 6, 10, 20, 21, 30, 38, 50, 51, 60, 70, 80, 83,
    100, 102, 104, 200, 201, 205, 236, 240, 241, 242, 350, 353, 370, 373, 500, 501, 502, 503, 504,
    505, 506, 507, 508, 509, 520, 521, 525, 526, 527, 535, 536, 565, 570, 575, 901, 902, 903, 904,
    905, 906, 907, 908, 909, 910, 911, 912, 913, 914, 915);
-- an hourly work group (ShiftTypeID 2) is processed by the ordinary engine from the laws flagged
-- IsHourly: every ordinary law but those only the client's validation reads, the mission heads and
-- 883-890, limits only the irregular engine reads (Helper.CovertIrregularLawData)
UPDATE Law SET IsHourly = 1 WHERE IsOrdinary = 1 AND LawID NOT IN (81, 82, 84, 85, 209, 210,
    217, 218, 221, 222, 237, 252, 253, 260, 261, 266, 267, 280, 290, 319, 340, 413, 423, 433, 883,
    884, 885, 886, 887, 889, 890);
GO
-- the rest of the settings the web site (TimeSettings) and the client (092 SettingConverter) read
-- by name; the built-in administrator (user name Admin) signs in with the password admin (SHA-256,
-- Base64), to be changed after the first sign-in; ApplicationHistoryLock in months; a blank logo
INSERT INTO Setting (SettingName, SettingValue, DefaultValue) VALUES
    (N'AdminPassword', N'jGl25bVBBBW96Qi9Te4V37Fnqchz/Eu4qB9vKrRIqRg=', N'jGl25bVBBBW96Qi9Te4V37Fnqchz/Eu4qB9vKrRIqRg='), (N'AdminIPEntrance', NULL, NULL),
    (N'AdminEntranceTime', NULL, NULL), (N'AdminLastCheckIn', NULL, NULL), (N'ApplicationHistoryLock', N'3', N'3'),
    (N'CustomerLogo', N'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII=', N'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII='),
    (N'BackgroundImage', N'', N''), (N'LastWizardData', N'', N''), (N'CheckInPeriod', N'30', N'30'), (N'MaxCheckInTimeoutCount', N'3', N'3'),
    (N'AllowUsedCalendarModification', N'False', N'False'), (N'AllowUsedShiftModification', N'False', N'False'),
    (N'AllowUsedWorkGroupModification', N'False', N'False'), (N'ClearDeviceLogs', N'False', N'False'),
    (N'HasControlPresencePanel', N'False', N'False'), (N'IsChoiceVerifierMode', N'False', N'False'), (N'JustOneLevel', N'False', N'False'),
    (N'DefaultAccessTemplateID', NULL, NULL), (N'DefaultAuthenticationTypeID', NULL, NULL), (N'ReportSetting', N'1', N'1'),
    (N'ReportSettingTime', N'00:00:00', N'00:00:00'), (N'EncryptionType', N'', N''), (N'EncryptionKey', N'', N''),
    (N'DefaultPassword', N'', N''), (N'AccessTrafficTypeID', N'2', N'2'), (N'SuccessiveTraffic', N'0', N'0');
-- the ZK terminal plug-in (017, shipped with 075) and its two connection parameters
INSERT INTO DeviceType (DeviceTypeID, DeviceTypeName, PlugInKeyword) VALUES (2, N'ZK Series', N'ZKSeries');
INSERT INTO Parameter (ParameterID, DeviceTypeID, ParameterName, Description) VALUES (3, 2, N'IPAddress', NULL), (4, 2, N'Port', NULL);
GO
