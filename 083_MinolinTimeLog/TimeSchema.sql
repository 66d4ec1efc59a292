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
    (N'DefaultUICulture', N'fa', N'fa'), (N'MappingType', N'1', N'1'), (N'CustomerName', NULL, NULL), (N'ApplicationStartDate', NULL, NULL), (N'PageFile', NULL, NULL);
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
-- requests (087; Status NULL pending, 1 accepted, 0 rejected), announcements (084; AnnouncementType 1 global, 2 organization, 3 office, 4 work group)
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
