DECLARE @ParkingID BIGINT;
DELETE FROM ParkingFloors WHERE ParkingID = @ParkingID
