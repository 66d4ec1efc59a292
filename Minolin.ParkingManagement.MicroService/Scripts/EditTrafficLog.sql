DECLARE @ID BIGINT;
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
IF NOT EXISTS (SELECT 1 FROM TrafficLogs WHERE ID = @ID)
    SELECT -1
ELSE
BEGIN
    UPDATE TrafficLogs SET DateTime = @DateTime, CustomerID = @CustomerID, CarPlate = @CarPlate, Type = @Type, TariffID = @TariffID, TotalPrice = @TotalPrice, CardNumber = @CardNumber, IsReturned = @IsReturned, UserID = @UserID, PaymentType = @PaymentType, DeviceID = @DeviceID, PosID = @PosID, Image = @Image, RemainingCredit = @RemainingCredit, ParkingID = @ParkingID, Duration = @Duration WHERE ID = @ID;
    SELECT @ID
END
