DECLARE @ID BIGINT;
DECLARE @Name NVARCHAR(50);
DECLARE @Type TINYINT;
DECLARE @Capacity INT;
IF NOT EXISTS (SELECT 1 FROM Parkings WHERE ID = @ID)
    SELECT -1
ELSE IF EXISTS (SELECT 1 FROM Parkings WHERE Name = @Name AND ID <> @ID)
    SELECT -2
ELSE
BEGIN
    UPDATE Parkings SET Name = @Name, Type = @Type, FreeCapacity = FreeCapacity + @Capacity - Capacity, Capacity = @Capacity WHERE ID = @ID;
    SELECT @ID
END
