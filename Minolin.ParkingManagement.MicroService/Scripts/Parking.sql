CREATE DATABASE MinolinParkingService
GO
USE MinolinParkingService
GO
CREATE TABLE Users (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    NationalCode NVARCHAR(20) NOT NULL UNIQUE,
    FirstName NVARCHAR(50) NOT NULL,
    LastName NVARCHAR(50) NOT NULL,
    PhoneNumber NVARCHAR(20) NULL,
    Password VARBINARY(16) NULL,
    Image VARBINARY(MAX) NULL,
    Token VARBINARY(MAX) NULL,
    LastLoginCheck DATETIME NULL)
GO
CREATE TABLE Parkings (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL UNIQUE,
    Type TINYINT NOT NULL,
    Capacity INT NOT NULL,
    FreeCapacity INT NOT NULL)
GO
CREATE TABLE ParkingDoors (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    ParkingID BIGINT NOT NULL,
    Name NVARCHAR(50) NOT NULL,
    Type TINYINT NOT NULL)
GO
CREATE TABLE ParkingFloors (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    ParkingID BIGINT NOT NULL,
    Name NVARCHAR(50) NOT NULL)
GO
CREATE TABLE ParkingPlaces (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    FloorID BIGINT NOT NULL,
    Name NVARCHAR(50) NOT NULL)
GO
CREATE TABLE DeviceTypes (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(100) NOT NULL,
    PluginKey NVARCHAR(100) NOT NULL UNIQUE,
    TypeID TINYINT NOT NULL)
GO
CREATE TABLE PlugInParameters (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    DeviceTypeID BIGINT NOT NULL,
    [Key] NVARCHAR(50) NOT NULL,
    Description NVARCHAR(200) NULL,
    DefaultValue NVARCHAR(200) NULL)
GO
CREATE TABLE Devices (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    DoorID BIGINT NOT NULL,
    TypeID BIGINT NOT NULL,
    Name NVARCHAR(50) NOT NULL UNIQUE,
    IsLocal BIT NOT NULL)
GO
CREATE TABLE DeviceParameters (
    DeviceID BIGINT NOT NULL,
    ParameterID BIGINT NOT NULL,
    ParameterValue NVARCHAR(200) NULL,
    PRIMARY KEY (DeviceID, ParameterID))
GO
CREATE TABLE Customers (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    FirstName NVARCHAR(50) NOT NULL,
    LastName NVARCHAR(50) NOT NULL,
    TariffID BIGINT NULL,
    Description NVARCHAR(200) NULL,
    PlaceName NVARCHAR(50) NULL,
    UnitNumber INT NULL,
    PhoneNumber NVARCHAR(20) NULL,
    NationalCode NVARCHAR(20) NULL UNIQUE,
    Credit INT NOT NULL DEFAULT 0,
    AllowedVehiclesCount INT NOT NULL DEFAULT 1)
GO
CREATE TABLE CustomerVehicles (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    CustomerID BIGINT NOT NULL,
    VehiclePlate NVARCHAR(20) NULL,
    Tag NVARCHAR(50) NULL,
    CardNumber NVARCHAR(50) NULL,
    NeedReserve BIT NOT NULL)
GO
CREATE TABLE Credits (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    CustomerID BIGINT NULL,
    Price INT NULL,
    DateTime DATETIME NULL,
    PaymentTypeID TINYINT NULL)
GO
CREATE TABLE Tariffs (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL UNIQUE,
    TimingType TINYINT NOT NULL,
    EntranceFee INT NOT NULL,
    CancellationTime INT NOT NULL,
    TariffType BIT NOT NULL,
    DailyType BIT NOT NULL,
    WeeklyType BIT NOT NULL,
    Coefficient REAL NULL,
    FixedPrice INT NULL,
    StairCaseType BIT NULL,
    HourlyPrice INT NULL,
    HourlyTariffID BIGINT NULL,
    DailyLessThanWeekHourPrice INT NULL,
    DailyLessThanWeekHourlyTariffID BIGINT NULL,
    DailyMoreThanWeekDayPrice INT NULL,
    DailyMoreThanWeekHourPrice INT NULL,
    DailyMoreThanWeekWeeklyTariffID BIGINT NULL,
    WeeklyHourPrice INT NULL,
    WeeklyDayPrice INT NULL,
    WeeklyDailyTariffID BIGINT NULL,
    WeeklyMonthlyTariffID BIGINT NULL,
    MonthlyDayPrice INT NULL,
    MonthlyHourPrice INT NULL,
    MonthlyDailyTariffID BIGINT NULL,
    IsObservable BIT NOT NULL,
    CalculateInMinutes BIT NOT NULL)
GO
CREATE TABLE TariffDetails (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    TariffID BIGINT NOT NULL,
    Start INT NOT NULL,
    [End] INT NOT NULL,
    Price INT NULL,
    Coefficient REAL NULL,
    IsExtraPrice BIT NOT NULL)
GO
CREATE TABLE Reserves (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    TariffID BIGINT NOT NULL,
    PaymentTypeID TINYINT NOT NULL,
    PlaceNumber NVARCHAR(50) NULL,
    Start DATETIME NOT NULL,
    [End] DATETIME NOT NULL,
    CustomerID BIGINT NOT NULL,
    Price INT NOT NULL)
GO
CREATE TABLE BlackLists (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    CarPlate NVARCHAR(20) NOT NULL,
    Description NVARCHAR(200) NULL)
GO
CREATE TABLE TrafficLogs (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    DateTime DATETIME NOT NULL,
    CustomerID BIGINT NULL,
    CarPlate NVARCHAR(20) NULL,
    Type TINYINT NOT NULL,
    TariffID BIGINT NULL,
    TotalPrice INT NULL,
    CardNumber NVARCHAR(50) NULL,
    IsReturned BIT NULL,
    UserID BIGINT NULL,
    PaymentType TINYINT NULL,
    DeviceID BIGINT NULL,
    PosID BIGINT NULL,
    Image VARBINARY(MAX) NULL,
    RemainingCredit INT NULL,
    ParkingID BIGINT NOT NULL,
    Duration TIME NULL)
GO
CREATE TABLE Settings (
    ID BIGINT IDENTITY(1,1) PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL UNIQUE,
    Value NVARCHAR(MAX) NULL)
GO
INSERT INTO Settings (Name, Value) VALUES
    (N'SelectedTariff', NULL), (N'SelectedWeekDailyTariff', NULL), (N'Tax', N'0'),
    (N'CreditCheckMode', N'false'), (N'NegativeCredit', N'false'),
    (N'ExtraMonthDayPrice', N'0'), (N'ExtraMonthHourPrice', N'0'),
    (N'CompanyName', NULL), (N'CompanyLogo', NULL),
    (N'Saturday', N'0'), (N'SaturdayPriceType', N'false'), (N'Sunday', N'0'), (N'SundayPriceType', N'false'),
    (N'Monday', N'0'), (N'MondayPriceType', N'false'), (N'Tuesday', N'0'), (N'TuesdayPriceType', N'false'),
    (N'Wednesday', N'0'), (N'WednesdayPriceType', N'false'), (N'Thursday', N'0'), (N'ThursdayPriceType', N'false'),
    (N'Friday', N'0'), (N'FridayPriceType', N'false')
GO
INSERT INTO Users (NationalCode, FirstName, LastName, Password) VALUES (N'admin', N'admin', N'admin', HASHBYTES('MD5', 'admin'))
GO
