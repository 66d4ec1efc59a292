DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @Type TINYINT;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @ParkingID BIGINT;
DECLARE @DoorID BIGINT;
DECLARE @UserName BIGINT;
DECLARE @Price NVARCHAR(20);
SELECT l.DateTime AS DateTime, l.Type AS Type, l.CarPlate AS CarPlate, l.TotalPrice AS Price,
    u.FirstName AS FirstName, u.LastName AS LastName, p.Name AS ParkingName
FROM TrafficLogs l
    LEFT JOIN Users u ON u.ID = l.UserID
    LEFT JOIN Parkings p ON p.ID = l.ParkingID
WHERE l.TotalPrice IS NOT NULL
    AND (@Start IS NULL OR l.DateTime >= @Start)
    AND (@End IS NULL OR l.DateTime <= @End)
    AND (@Type IS NULL OR l.Type = @Type)
    AND (@CarPlate IS NULL OR l.CarPlate LIKE @CarPlate)
    AND (@ParkingID IS NULL OR l.ParkingID = @ParkingID)
    AND (@DoorID IS NULL OR l.DeviceID IN (SELECT ID FROM Devices WHERE DoorID = @DoorID))
    AND (@UserName IS NULL OR l.UserID = @UserName)
    AND (@Price IS NULL OR CAST(l.TotalPrice AS NVARCHAR(20)) = @Price)
ORDER BY l.DateTime
