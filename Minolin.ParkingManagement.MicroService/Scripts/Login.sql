DECLARE @NationalCode NVARCHAR(20);
SELECT ID, NationalCode, Password, FirstName, LastName, LastLoginCheck, Token, Image
FROM Users
WHERE NationalCode = @NationalCode
