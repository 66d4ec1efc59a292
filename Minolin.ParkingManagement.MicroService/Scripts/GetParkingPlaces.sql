DECLARE @FloorID BIGINT;
SELECT ID, FloorID, Name
FROM ParkingPlaces
WHERE FloorID = @FloorID
