-- Schema of the credit management database (SQL Server), as the ServiceDataSet and ReportDataSet
-- queries use it. Run once on an empty database, e.g.:
--   sqlcmd -S 127.0.0.1 -Q "CREATE DATABASE MinolinCreditManagement"
--   sqlcmd -S 127.0.0.1 -d MinolinCreditManagement -i ServiceDataSet.sql

CREATE TABLE Access (ID int NOT NULL PRIMARY KEY, Name nvarchar(100) NOT NULL, ParentID int NULL REFERENCES Access (ID));
CREATE TABLE AccessTemplate (ID int IDENTITY PRIMARY KEY, Name nvarchar(100) NOT NULL UNIQUE);
CREATE TABLE AccessTemplateDetail (AccessTemplateID int NOT NULL REFERENCES AccessTemplate (ID) ON DELETE CASCADE, AccessID int NOT NULL REFERENCES Access (ID), PRIMARY KEY (AccessTemplateID, AccessID));
CREATE TABLE [User] (ID int IDENTITY PRIMARY KEY, UserName nvarchar(50) NOT NULL UNIQUE, Password varbinary(20) NOT NULL, FirstName nvarchar(50) NOT NULL, LastName nvarchar(50) NOT NULL,
    Status bit NULL, AccessTemplateID int NOT NULL REFERENCES AccessTemplate (ID), Token varbinary(8) NULL, CheckingTime datetime NULL,
    LockoutDate datetime NULL, FailCount tinyint NOT NULL DEFAULT 0, LastFailDate datetime NULL);
CREATE TABLE Log (ID bigint IDENTITY PRIMARY KEY, UserID int NOT NULL REFERENCES [User] (ID), EntityID int NOT NULL, ActionID int NOT NULL, DateTime datetime NOT NULL,
    IPAddress nvarchar(50) NULL, ComputerName nvarchar(100) NULL, Description nvarchar(max) NULL);

CREATE TABLE DeviceCategory (ID int NOT NULL PRIMARY KEY, Name nvarchar(50) NOT NULL);
CREATE TABLE DeviceType (ID int IDENTITY PRIMARY KEY, Name nvarchar(200) NOT NULL, DeviceCategoryID int NOT NULL REFERENCES DeviceCategory (ID), PlugInKey nvarchar(100) NOT NULL UNIQUE);
CREATE TABLE SupportedOutput (DeviceTypeID int NOT NULL REFERENCES DeviceType (ID), OutputCode int NOT NULL, Description nvarchar(200) NULL, PRIMARY KEY (DeviceTypeID, OutputCode));
CREATE TABLE RelayInfo (DeviceTypeID int NOT NULL PRIMARY KEY REFERENCES DeviceType (ID), RelayCount int NOT NULL);
CREATE TABLE Device (ID int IDENTITY PRIMARY KEY, Name nvarchar(100) NOT NULL UNIQUE, DeviceTypeID int NOT NULL REFERENCES DeviceType (ID), IP nvarchar(15) NOT NULL, Port int NOT NULL, IsLocalDevice bit NOT NULL);
CREATE TABLE RelayDetails (RelayID int NOT NULL REFERENCES Device (ID), RelayIndex tinyint NOT NULL, Alias nvarchar(100) NULL, PRIMARY KEY (RelayID, RelayIndex));

CREATE TABLE [Group] (ID int IDENTITY PRIMARY KEY, Name nvarchar(100) NOT NULL UNIQUE, Target bit NOT NULL, Setting varbinary(max) NULL);
CREATE TABLE Item (ID int IDENTITY PRIMARY KEY, Name nvarchar(100) NOT NULL UNIQUE, ReaderID int NOT NULL REFERENCES Device (ID), RelayIndex tinyint NULL, Amount bigint NOT NULL,
    Duration smallint NULL, PrinterID int NULL REFERENCES Device (ID), GroupID int NULL REFERENCES [Group] (ID), RelayID int NULL REFERENCES Device (ID), ReaderOutputCode int NOT NULL,
    Status bit NOT NULL, StartDelay smallint NULL, ItemType bit NOT NULL, ExitReaderID int NULL REFERENCES Device (ID), MinimumCredit bigint NULL, ItemHasWardrobe bit NULL);
CREATE TABLE Card (ID int IDENTITY PRIMARY KEY, SerialNumber nvarchar(50) NOT NULL UNIQUE, Status bit NOT NULL, GroupID int NULL REFERENCES [Group] (ID),
    EntryDatetime datetime NULL, ItemID int NULL REFERENCES Item (ID));
CREATE TABLE CardCreditData (CardID int NOT NULL PRIMARY KEY REFERENCES Card (ID) ON DELETE CASCADE, GiftCreditAmount bigint NOT NULL, GiftExpireDate datetime NULL,
    TransferCreditAmount bigint NOT NULL, TransferExpireDate datetime NULL, CreditAmount bigint NOT NULL, CreditExpireDate datetime NULL, FirstCreditDate datetime NULL, FirstGiftDate datetime NULL);
CREATE TABLE Customer (ID int IDENTITY PRIMARY KEY, FirstName nvarchar(50) NULL, LastName nvarchar(50) NULL, NationalCode nvarchar(10) NULL, CellPhone nvarchar(20) NULL,
    CardID int NULL REFERENCES Card (ID), Phone nvarchar(20) NULL, Status bit NOT NULL);
CREATE TABLE ItemCards (ItemCardsId int IDENTITY PRIMARY KEY, CardID int NULL REFERENCES Card (ID), RelayID int NOT NULL REFERENCES Device (ID), RelayIndex tinyint NOT NULL,
    ItemID int NOT NULL REFERENCES Item (ID), IsPublic bit NOT NULL);
CREATE TABLE CardGroupToItemGroup (CardGroupID int NOT NULL REFERENCES [Group] (ID), ItemGroupID int NOT NULL REFERENCES [Group] (ID), IsGranted bit NOT NULL, Discount float NULL,
    Schedule varbinary(max) NULL, HasDiscount bit NOT NULL, Count smallint NULL, HasCount bit NOT NULL, DiscountType bit NULL, PRIMARY KEY (CardGroupID, ItemGroupID));
CREATE TABLE CardGroupUsedCount (CardID int NOT NULL REFERENCES Card (ID), ItemGroupID int NOT NULL REFERENCES [Group] (ID), UsedCount smallint NOT NULL, LastCountUpdate datetime NULL,
    PRIMARY KEY (CardID, ItemGroupID));

CREATE TABLE Setting (Name nvarchar(100) NOT NULL PRIMARY KEY, Value nvarchar(max) NULL);
CREATE TABLE GiftBasedOnChargeAmount (MinValue bigint NOT NULL PRIMARY KEY, GiftCharge bigint NOT NULL);
CREATE TABLE ValidityTimeBasedOnChargeAmount (MinValue bigint NOT NULL PRIMARY KEY, ValidityDuration int NOT NULL);

CREATE TABLE ChargeTransaction (ID int IDENTITY PRIMARY KEY, CardID int NOT NULL REFERENCES Card (ID), DateTime datetime NOT NULL, Amount bigint NOT NULL, UserID int NOT NULL REFERENCES [User] (ID),
    ValidDuration smallint NULL, CustomerID int NULL REFERENCES Customer (ID), CreditExpireDate datetime NULL, FirstCreditDate datetime NULL);
CREATE TABLE GiftCreditTransaction (ID int IDENTITY PRIMARY KEY, DateTime datetime NOT NULL, Amount bigint NOT NULL, ValidDuration smallint NULL, CardID int NOT NULL REFERENCES Card (ID),
    CustomerID int NULL REFERENCES Customer (ID), GiftExpireDate datetime NULL, FirstGiftDate datetime NULL);
CREATE TABLE CreditTransferTransaction (ID int IDENTITY PRIMARY KEY, Amount bigint NOT NULL, DateTime datetime NOT NULL, UserID int NOT NULL REFERENCES [User] (ID),
    FromCardID int NOT NULL REFERENCES Card (ID), ToCardID int NOT NULL REFERENCES Card (ID), FromCustomerID int NULL REFERENCES Customer (ID), ToCustomerID int NULL REFERENCES Customer (ID),
    TransferExpireDate datetime NULL);
CREATE TABLE RefundTransaction (ID int IDENTITY PRIMARY KEY, DateTime datetime NOT NULL, UserID int NOT NULL REFERENCES [User] (ID), CardID int NOT NULL REFERENCES Card (ID),
    CustomerID int NULL REFERENCES Customer (ID), GiftExpireDate datetime NULL, TransferExpireDate datetime NULL, CreditExpireDate datetime NULL, FirstGiftDate datetime NULL,
    FirstCreditDate datetime NULL, CreditAmount bigint NOT NULL, GiftCreditAmount bigint NOT NULL, TransferCreditAmount bigint NOT NULL);
CREATE TABLE ExpireCardTransaction (ID int IDENTITY PRIMARY KEY, DateTime datetime NOT NULL, CardID int NOT NULL REFERENCES Card (ID), Amount bigint NOT NULL,
    CustomerID int NULL REFERENCES Customer (ID), Type int NOT NULL);
CREATE TABLE Settlement (ID int IDENTITY PRIMARY KEY, UserID int NOT NULL REFERENCES [User] (ID), DateTime datetime NOT NULL, Amount bigint NOT NULL, Remaining bigint NOT NULL, EndDate datetime NOT NULL);

CREATE TABLE BuffetItems (ID int IDENTITY PRIMARY KEY, Name nvarchar(100) NOT NULL, Price bigint NOT NULL);
CREATE TABLE BuffetPurchaseFactor (ID int IDENTITY PRIMARY KEY, CardID int NOT NULL REFERENCES Card (ID), PurchasePrice bigint NOT NULL, PurchaseDateTime datetime NOT NULL,
    CustomerID int NULL REFERENCES Customer (ID), PurchasedItemCount int NOT NULL, UserID int NOT NULL REFERENCES [User] (ID));
CREATE TABLE BuffetPurchaseDetail (ID int IDENTITY PRIMARY KEY, PurchaseFactorID int NOT NULL REFERENCES BuffetPurchaseFactor (ID) ON DELETE CASCADE,
    BuffetItemID int NOT NULL REFERENCES BuffetItems (ID), ItemCount int NOT NULL);
CREATE TABLE ItemTransaction (ID int IDENTITY PRIMARY KEY, DateTime datetime NOT NULL, ItemID int NULL REFERENCES Item (ID), CardID int NOT NULL REFERENCES Card (ID),
    CreditAmount bigint NOT NULL, CustomerID int NULL REFERENCES Customer (ID), GiftAmount bigint NOT NULL, TransferAmount bigint NOT NULL, GiftExpireDate datetime NULL,
    CreditExpireDate datetime NULL, FirstGiftDate datetime NULL, FirstCreditDate datetime NULL, TransferExpireDate datetime NULL, DiscountAmount bigint NOT NULL DEFAULT 0,
    DiscountID int NULL, StartTime datetime NULL, BuffetPurchaseFactorID int NULL REFERENCES BuffetPurchaseFactor (ID));

-- Device categories as the service numbers them (PrinterCategoryID 1, ReaderCategoryID 2, RelayCategoryID 3).
INSERT INTO DeviceCategory (ID, Name) VALUES (1, N'Printer'), (2, N'Reader'), (3, N'Relay');
