DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @TariffID BIGINT;
DECLARE @Description NVARCHAR(200);
DECLARE @PlaceName NVARCHAR(50);
DECLARE @UnitNumber INT;
DECLARE @PhoneNumber NVARCHAR(20);
DECLARE @NationalCode NVARCHAR(20);
DECLARE @Credit INT;
DECLARE @AllowedVehiclesCount INT;
IF EXISTS (SELECT 1 FROM Customers WHERE NationalCode = @NationalCode)
    SELECT -2
ELSE
BEGIN
    INSERT INTO Customers (FirstName, LastName, TariffID, Description, PlaceName, UnitNumber, PhoneNumber, NationalCode, Credit, AllowedVehiclesCount) VALUES (@FirstName, @LastName, @TariffID, @Description, @PlaceName, @UnitNumber, @PhoneNumber, @NationalCode, @Credit, @AllowedVehiclesCount);
    SELECT CAST(SCOPE_IDENTITY() AS INT)
END
