DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @CardNumber NVARCHAR(50);
DECLARE @Type TINYINT;
DECLARE @DoorID BIGINT;
DECLARE @ParkingID BIGINT;
SELECT l.DateTime AS DateTime, l.CarPlate AS CarPlate, l.CardNumber AS CardNumber, l.Type AS Type, l.TotalPrice AS TotalPrice,
    t.Name AS TariffName, l.PaymentType AS PaymentType, l.RemainingCredit AS RemainingCredit, p.Name AS ParkingName
FROM TrafficLogs l
    LEFT JOIN Tariffs t ON t.ID = l.TariffID
    LEFT JOIN Parkings p ON p.ID = l.ParkingID
WHERE (@Start IS NULL OR l.DateTime >= @Start)
    AND (@End IS NULL OR l.DateTime <= @End)
    AND (@CarPlate IS NULL OR l.CarPlate LIKE @CarPlate)
    AND (@CardNumber IS NULL OR l.CardNumber = @CardNumber)
    AND (@Type IS NULL OR l.Type = @Type)
    AND (@DoorID IS NULL OR l.DeviceID IN (SELECT ID FROM Devices WHERE DoorID = @DoorID))
    AND (@ParkingID IS NULL OR l.ParkingID = @ParkingID)
ORDER BY l.DateTime DESC
