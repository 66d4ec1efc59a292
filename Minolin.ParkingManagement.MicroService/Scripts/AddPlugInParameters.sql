DECLARE @DeviceTypeID BIGINT;
DECLARE @Key NVARCHAR(50);
DECLARE @Description NVARCHAR(200);
DECLARE @DefaultValue NVARCHAR(200);
INSERT INTO PlugInParameters (DeviceTypeID, [Key], Description, DefaultValue) VALUES (@DeviceTypeID, @Key, @Description, @DefaultValue);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
