DECLARE @ParkingID BIGINT;
DECLARE @DoorID BIGINT;
SELECT ID, DoorID, TypeID, Name, IsLocal
FROM Devices
WHERE TypeID IN (SELECT ID FROM DeviceTypes WHERE TypeID = 1)
    AND (@DoorID IS NULL OR DoorID = @DoorID)
    AND (@ParkingID IS NULL OR DoorID IN (SELECT ID FROM ParkingDoors WHERE ParkingID = @ParkingID))
