DECLARE @FloorID BIGINT;
DECLARE @Name NVARCHAR(50);
INSERT INTO ParkingPlaces (FloorID, Name) VALUES (@FloorID, @Name)
