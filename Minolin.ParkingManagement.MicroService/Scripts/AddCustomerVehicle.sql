DECLARE @CustomerID BIGINT;
DECLARE @VehiclePlate NVARCHAR(20);
DECLARE @Tag NVARCHAR(50);
DECLARE @CardNumber NVARCHAR(50);
DECLARE @NeedReserve BIT;
INSERT INTO CustomerVehicles (CustomerID, VehiclePlate, Tag, CardNumber, NeedReserve) VALUES (@CustomerID, @VehiclePlate, @Tag, @CardNumber, @NeedReserve)
