DECLARE @CarPlate NVARCHAR(20);
DECLARE @CardNumber NVARCHAR(50);
SELECT ID, FirstName, LastName, TariffID, Description, PlaceName, UnitNumber, PhoneNumber, NationalCode, Credit, AllowedVehiclesCount
FROM Customers
WHERE ID IN (SELECT CustomerID FROM CustomerVehicles
    WHERE (@CarPlate IS NOT NULL AND VehiclePlate = @CarPlate) OR (@CardNumber IS NOT NULL AND CardNumber = @CardNumber))
