DECLARE @DoorID BIGINT;
SELECT p.[Key] AS [Key], p.DefaultValue AS DefaultValue, dp.ParameterValue AS ParameterValue, t.PluginKey AS PluginKey
FROM DeviceParameters dp
    JOIN Devices d ON d.ID = dp.DeviceID
    JOIN PlugInParameters p ON p.ID = dp.ParameterID
    JOIN DeviceTypes t ON t.ID = d.TypeID
WHERE d.DoorID = @DoorID
