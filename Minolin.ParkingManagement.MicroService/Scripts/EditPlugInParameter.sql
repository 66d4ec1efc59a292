DECLARE @ID BIGINT;
DECLARE @DeviceTypeID BIGINT;
DECLARE @Key NVARCHAR(50);
DECLARE @Description NVARCHAR(200);
DECLARE @DefaultValue NVARCHAR(200);
UPDATE PlugInParameters SET DeviceTypeID = @DeviceTypeID, [Key] = @Key, Description = @Description, DefaultValue = @DefaultValue WHERE ID = @ID
