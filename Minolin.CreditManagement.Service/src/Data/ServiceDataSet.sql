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

-- Every setting the service reads by name, in the form its parse expects (as SetSettings stores them:
-- dates yyyy/MM/dd, times hh:mm, enums by name): no expiry, no gift, no discount period.
INSERT INTO Setting (Name, Value) VALUES
    (N'GiftCreditAmount', N'0'), (N'GiftCreditSpecificationType', N'NotSupported'), (N'GiftCreditStartDate', N'2000/01/01'), (N'GiftCreditEndDate', N'2000/01/01'),
    (N'GiftCardExpirationSpecificationType', N'NotSupported'), (N'GiftCardExpirationDays', N'0'),
    (N'CreditExpirationSpecificationType', N'NotSupported'), (N'CreditExpirationDays', N'0'), (N'CreditExpirationStart', N'FirstCredit'), (N'CreditUsePriority', N'FromSoonestToLast'),
    (N'TransferCreditExpirationSpecificationType', N'FollowMainSetting'), (N'TransferLimitedToUnlimitedAllowed', N'False'), (N'TransferCreditExpirationDays', N'0'),
    (N'ReturnCardCreditIsAllowed', N'False'), (N'ExtensionCreditAfterExpirationIsAllowed', N'False'),
    (N'DiscountPeriod', N'False'), (N'DiscountStartDate', N'2000/01/01'), (N'DiscountEndDate', N'2000/01/01'), (N'DiscountPercent', N'0'),
    (N'MaxWrongPasswordCount', N'5'), (N'UserLockDuration', N'00:30'), (N'ResetFailCountDuration', N'00:30'),
    (N'MorningFrom', N'06:00'), (N'MorningTo', N'12:00'), (N'NoonFrom', N'12:00'), (N'NoonTo', N'18:00'), (N'EveningFrom', N'18:00'), (N'EveningTo', N'23:59'),
    (N'AdvancedSchedulingStartDate', N'2000/01/01'), (N'MinItemTransactionInterval', N'60'),
    (N'KeepTemporalCreditAfterCreditExpiration', N'False'), (N'IsBuffetPurchaseOnlyFromMainCredit', N'False'), (N'CompanyName', N'Company');

-- One access per MethodID of the contract (the right an operation needs).
INSERT INTO Access (ID, Name) VALUES
    (1, N'Items, relays and incomplete traffic'), (2, N'Add item'), (3, N'Edit item and relay details'), (4, N'Remove item'), (5, N'Item status'), (6, N'Group items'),
    (7, N'Devices'), (8, N'Add device'), (9, N'Edit device'), (10, N'Remove device'), (11, N'Access templates'), (12, N'Add access template'), (13, N'Edit access template'),
    (14, N'Remove access template'), (15, N'Users'), (16, N'Add user'), (17, N'Edit user'), (18, N'Remove user'), (19, N'User status'), (20, N'Cash amount'), (21, N'Settlement'),
    (22, N'Revoke settlement'), (23, N'Load report'), (24, N'Cards'), (25, N'Add card'), (26, N'Edit card'), (27, N'Remove card'), (28, N'Card status'), (29, N'Group cards'),
    (30, N'Groups'), (31, N'Add group'), (32, N'Edit group'), (33, N'Remove group'), (34, N'Customers'), (35, N'Add customer'), (36, N'Edit customer'), (37, N'Remove customer'),
    (38, N'Settings'), (39, N'Save settings'), (40, N'Refund card'), (41, N'Credit transfer'), (42, N'Validity extension'), (43, N'Charge card'), (44, N'Revoke refund'),
    (45, N'Revoke transfer'), (46, N'Revoke charge'), (47, N'Refund list'), (48, N'Transfer list'), (49, N'Charge list'), (51, N'Device items'), (53, N'Change own password'),
    (54, N'Reset password'), (55, N'Group cards list'), (56, N'Group items list'), (57, N'Customer status'), (58, N'Last settlement'), (59, N'Logs'), (60, N'Change customer card'),
    (61, N'Revoke item transaction'), (62, N'Last item transaction'), (63, N'Card reports'), (64, N'User report'), (65, N'Item reports'), (66, N'Card aggregate report'),
    (67, N'User aggregate report'), (68, N'Item aggregate report'), (69, N'Group discounts'), (70, N'Save group discounts'), (71, N'Print charge'), (72, N'Print transfer'), (906, N'Buffet');

-- Access template 1 (the system administrator's, which the service does not let be edited or removed)
-- with every access, and user 1, whom the service grants every operation: admin, password admin as
-- the UI sends it (SHA-1 of its UTF-8 bytes). Change the password after the first login.
SET IDENTITY_INSERT AccessTemplate ON;
INSERT INTO AccessTemplate (ID, Name) VALUES (1, N'Administrator');
SET IDENTITY_INSERT AccessTemplate OFF;
INSERT INTO AccessTemplateDetail (AccessTemplateID, AccessID) SELECT 1, ID FROM Access;
SET IDENTITY_INSERT [User] ON;
INSERT INTO [User] (ID, UserName, Password, FirstName, LastName, Status, AccessTemplateID) VALUES (1, N'admin', 0xD033E22AE348AEB5660FC2140AEC35850C4DA997, N'Administrator', N'', 1, 1);
SET IDENTITY_INSERT [User] OFF;
