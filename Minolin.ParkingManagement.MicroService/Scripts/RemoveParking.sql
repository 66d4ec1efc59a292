DECLARE @ID BIGINT;
DELETE FROM ParkingPlaces WHERE FloorID IN (SELECT ID FROM ParkingFloors WHERE ParkingID = @ID);
DELETE FROM ParkingFloors WHERE ParkingID = @ID;
DELETE FROM ParkingDoors WHERE ParkingID = @ID;
DELETE FROM Parkings WHERE ID = @ID
