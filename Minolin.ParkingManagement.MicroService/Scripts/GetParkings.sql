DECLARE @ID BIGINT;
DECLARE @Name NVARCHAR(50);
DECLARE @Capacity INT;
DECLARE @Type BIT;
SELECT ID, Name, Type, Capacity, FreeCapacity
FROM Parkings
WHERE (@ID IS NULL OR ID = @ID)
    AND (@Name IS NULL OR Name LIKE @Name)
    AND (@Capacity IS NULL OR Capacity = @Capacity)
    AND (@Type IS NULL OR Type = @Type)
