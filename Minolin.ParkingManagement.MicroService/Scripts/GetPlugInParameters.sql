DECLARE @PlugInParameterID BIGINT;
DECLARE @DeviceTypeID BIGINT;
DECLARE @Key NVARCHAR(50);
SELECT ID, DeviceTypeID, [Key], Description, DefaultValue
FROM PlugInParameters
WHERE (@PlugInParameterID IS NULL OR ID = @PlugInParameterID)
    AND (@DeviceTypeID IS NULL OR DeviceTypeID = @DeviceTypeID)
    AND (@Key IS NULL OR [Key] = @Key)
