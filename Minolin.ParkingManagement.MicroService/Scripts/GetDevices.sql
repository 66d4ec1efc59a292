DECLARE @ID BIGINT;
DECLARE @DoorID BIGINT;
DECLARE @TypeID BIGINT;
DECLARE @PluginTypeID TINYINT;
DECLARE @Name NVARCHAR(50);
DECLARE @IsLocal BIT;
SELECT ID, DoorID, TypeID, Name, IsLocal
FROM Devices
WHERE (@ID IS NULL OR ID = @ID)
    AND (@DoorID IS NULL OR DoorID = @DoorID)
    AND (@TypeID IS NULL OR TypeID = @TypeID)
    AND (@PluginTypeID IS NULL OR TypeID IN (SELECT ID FROM DeviceTypes WHERE TypeID = @PluginTypeID))
    AND (@Name IS NULL OR Name LIKE @Name)
    AND (@IsLocal IS NULL OR IsLocal = @IsLocal)
