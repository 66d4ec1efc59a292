DECLARE @NationalCode NVARCHAR(20);
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @Passwordd VARBINARY(16);
DECLARE @Image VARBINARY(MAX);
IF EXISTS (SELECT 1 FROM Users WHERE NationalCode = @NationalCode)
    SELECT -2
ELSE
BEGIN
    INSERT INTO Users (NationalCode, FirstName, LastName, Password, Image) VALUES (@NationalCode, @FirstName, @LastName, @Passwordd, @Image);
    SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
END
