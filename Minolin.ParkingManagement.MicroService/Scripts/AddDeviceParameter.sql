DECLARE @DeviceID BIGINT;
DECLARE @ParameterID BIGINT;
DECLARE @ParameterValue NVARCHAR(200);
INSERT INTO DeviceParameters (DeviceID, ParameterID, ParameterValue) VALUES (@DeviceID, @ParameterID, @ParameterValue)
