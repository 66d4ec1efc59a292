DECLARE @CustomerID BIGINT;
DELETE FROM CustomerVehicles WHERE CustomerID = @CustomerID
