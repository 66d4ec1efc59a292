DECLARE @Name NVARCHAR(50);
SELECT ID, Name, Value
FROM Settings
WHERE (@Name IS NULL OR Name = @Name)
