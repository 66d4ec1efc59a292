DECLARE @DeviceID BIGINT;
SELECT d.DoorID AS DoorID, pd.ParkingID AS ParkingID
FROM Devices d
    JOIN ParkingDoors pd ON pd.ID = d.DoorID
WHERE d.ID = @DeviceID
