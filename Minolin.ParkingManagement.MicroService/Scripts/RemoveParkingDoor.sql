DECLARE @ParkingID BIGINT;
DELETE FROM ParkingDoors WHERE ParkingID = @ParkingID
