DECLARE @DeviceID BIGINT;
DELETE FROM DeviceParameters WHERE DeviceID = @DeviceID
