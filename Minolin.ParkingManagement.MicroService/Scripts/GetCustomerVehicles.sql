DECLARE @CustomerID BIGINT;
SELECT ID, VehiclePlate, Tag, CardNumber, NeedReserve
FROM CustomerVehicles
WHERE CustomerID = @CustomerID
