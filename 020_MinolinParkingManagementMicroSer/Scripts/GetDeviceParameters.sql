DECLARE @DeviceID BIGINT;
SELECT DeviceID, ParameterID, ParameterValue
FROM DeviceParameters
WHERE DeviceID = @DeviceID
