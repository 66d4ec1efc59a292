DECLARE @ID BIGINT;
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @NationalCode NVARCHAR(20);
SELECT ID, FirstName, LastName, TariffID, Description, PlaceName, UnitNumber, PhoneNumber, NationalCode, Credit, AllowedVehiclesCount
FROM Customers
WHERE (@ID IS NULL OR ID = @ID)
    AND (@FirstName IS NULL OR FirstName LIKE @FirstName)
    AND (@LastName IS NULL OR LastName LIKE @LastName)
    AND (@NationalCode IS NULL OR NationalCode = @NationalCode)
