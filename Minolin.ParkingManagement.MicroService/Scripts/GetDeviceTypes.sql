DECLARE @ID BIGINT;
DECLARE @Name NVARCHAR(100);
DECLARE @PluginKey NVARCHAR(100);
DECLARE @TypeID TINYINT;
SELECT ID, Name, PluginKey, TypeID
FROM DeviceTypes
WHERE (@ID IS NULL OR ID = @ID)
    AND (@Name IS NULL OR Name LIKE @Name)
    AND (@PluginKey IS NULL OR PluginKey = @PluginKey)
    AND (@TypeID IS NULL OR TypeID = @TypeID)
