DECLARE @DeviceID BIGINT;
DECLARE @deviceTypeID BIGINT;
SELECT DeviceID, ParameterID, ParameterValue
FROM DeviceParameters
WHERE (@DeviceID IS NULL OR DeviceID = @DeviceID)
    AND (@deviceTypeID IS NULL OR DeviceID IN (SELECT ID FROM Devices WHERE TypeID = @deviceTypeID))
