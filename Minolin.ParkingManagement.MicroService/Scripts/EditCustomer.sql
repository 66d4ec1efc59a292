DECLARE @ID BIGINT;
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @TariffID BIGINT;
DECLARE @Description NVARCHAR(200);
DECLARE @PlaceName NVARCHAR(50);
DECLARE @UnitNumber INT;
DECLARE @PhoneNumber NVARCHAR(20);
DECLARE @NationalCode NVARCHAR(20);
DECLARE @AllowedVehiclesCount INT;
UPDATE Customers SET FirstName = @FirstName, LastName = @LastName, TariffID = @TariffID, Description = @Description, PlaceName = @PlaceName, UnitNumber = @UnitNumber, PhoneNumber = @PhoneNumber, NationalCode = @NationalCode, AllowedVehiclesCount = @AllowedVehiclesCount WHERE ID = @ID;
SELECT @ID
