DECLARE @ID BIGINT;
DECLARE @NationalCode NVARCHAR(20);
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @Image VARBINARY(MAX);
IF NOT EXISTS (SELECT 1 FROM Users WHERE ID = @ID)
    SELECT -1
ELSE IF EXISTS (SELECT 1 FROM Users WHERE NationalCode = @NationalCode AND ID <> @ID)
    SELECT -2
ELSE
BEGIN
    UPDATE Users SET NationalCode = @NationalCode, FirstName = @FirstName, LastName = @LastName, Image = @Image WHERE ID = @ID;
    SELECT @ID
END
