DECLARE @CarPlate NVARCHAR(20);
DECLARE @CardNumber NVARCHAR(50);
SELECT DateTime, CarPlate, Type, CardNumber
FROM TrafficLogs
WHERE ID = (SELECT TOP 1 ID FROM TrafficLogs
    WHERE (@CardNumber IS NOT NULL AND CardNumber = @CardNumber) OR (@CardNumber IS NULL AND CarPlate = @CarPlate)
    ORDER BY DateTime DESC, ID DESC)
