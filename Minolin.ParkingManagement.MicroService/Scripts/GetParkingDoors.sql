DECLARE @ParkingID BIGINT;
SELECT ID, ParkingID, Name, Type
FROM ParkingDoors
WHERE ParkingID = @ParkingID
