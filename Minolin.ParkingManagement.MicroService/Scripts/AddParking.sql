DECLARE @Name NVARCHAR(50);
DECLARE @Type TINYINT;
DECLARE @Capacity INT;
IF EXISTS (SELECT 1 FROM Parkings WHERE Name = @Name)
    SELECT -2
ELSE
BEGIN
    INSERT INTO Parkings (Name, Type, Capacity, FreeCapacity) VALUES (@Name, @Type, @Capacity, @Capacity);
    SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
END
