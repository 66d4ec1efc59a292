DECLARE @ParkingID BIGINT;
SELECT ID, ParkingID, Name
FROM ParkingFloors
WHERE ParkingID = @ParkingID
