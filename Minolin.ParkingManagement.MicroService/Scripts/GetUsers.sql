DECLARE @ID BIGINT;
DECLARE @NationalCode NVARCHAR(20);
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @PhoneNumber NVARCHAR(20);
DECLARE @Token VARBINARY(MAX);
SELECT ID, NationalCode, FirstName, LastName, NULL AS Password, Image, NULL AS Token, LastLoginCheck
FROM Users
WHERE (@ID IS NULL OR ID = @ID)
    AND (@NationalCode IS NULL OR NationalCode = @NationalCode)
    AND (@FirstName IS NULL OR FirstName LIKE @FirstName)
    AND (@LastName IS NULL OR LastName LIKE @LastName)
    AND (@PhoneNumber IS NULL OR PhoneNumber LIKE @PhoneNumber)
    AND (@Token IS NULL OR Token = @Token)
