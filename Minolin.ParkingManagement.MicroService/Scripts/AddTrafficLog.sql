DECLARE @DateTime DATETIME;
DECLARE @CustomerID BIGINT;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @Type TINYINT;
DECLARE @TariffID BIGINT;
DECLARE @TotalPrice INT;
DECLARE @CardNumber NVARCHAR(50);
DECLARE @IsReturned BIT;
DECLARE @UserID BIGINT;
DECLARE @PaymentType TINYINT;
DECLARE @DeviceID BIGINT;
DECLARE @PosID BIGINT;
DECLARE @Image VARBINARY(MAX);
DECLARE @RemainingCredit INT;
DECLARE @ParkingID BIGINT;
DECLARE @Duration TIME;
INSERT INTO TrafficLogs (DateTime, CustomerID, CarPlate, Type, TariffID, TotalPrice, CardNumber, IsReturned, UserID, PaymentType, DeviceID, PosID, Image, RemainingCredit, ParkingID, Duration)
VALUES (@DateTime, @CustomerID, @CarPlate, @Type, @TariffID, @TotalPrice, @CardNumber, @IsReturned, @UserID, @PaymentType, @DeviceID, @PosID, @Image, @RemainingCredit, @ParkingID, @Duration);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
