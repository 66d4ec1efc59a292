DECLARE @ID BIGINT;
UPDATE Parkings SET FreeCapacity = FreeCapacity + 1 WHERE ID = @ID
