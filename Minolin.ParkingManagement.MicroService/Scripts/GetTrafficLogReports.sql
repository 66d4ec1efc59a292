DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @Type TINYINT;
DECLARE @TotalPrice REAL;
DECLARE @TariffName NVARCHAR(50);
DECLARE @PaymentType BIT;
DECLARE @RemainingCredit REAL;
DECLARE @ParkingName NVARCHAR(50);
SELECT l.DateTime AS DateTime, l.CarPlate AS CarPlate, l.Type AS Type, l.TotalPrice AS TotalPrice, t.Name AS TariffName,
    l.PaymentType AS PaymentType, l.RemainingCredit AS RemainingCredit, p.Name AS ParkingName
FROM TrafficLogs l
    LEFT JOIN Tariffs t ON t.ID = l.TariffID
    LEFT JOIN Parkings p ON p.ID = l.ParkingID
WHERE (@Start IS NULL OR l.DateTime >= @Start)
    AND (@End IS NULL OR l.DateTime <= @End)
    AND (@CarPlate IS NULL OR l.CarPlate LIKE @CarPlate)
    AND l.Type = @Type
    AND (@TotalPrice IS NULL OR l.TotalPrice = @TotalPrice)
    AND (@TariffName IS NULL OR t.Name LIKE @TariffName)
    AND (@PaymentType IS NULL OR CAST(l.PaymentType AS BIT) = @PaymentType)
    AND (@RemainingCredit IS NULL OR l.RemainingCredit = @RemainingCredit)
    AND (@ParkingName IS NULL OR p.Name LIKE @ParkingName)
ORDER BY l.DateTime
