DECLARE @Name NVARCHAR(50);
DECLARE @Value NVARCHAR(MAX);
UPDATE Settings SET Value = @Value WHERE Name = @Name
