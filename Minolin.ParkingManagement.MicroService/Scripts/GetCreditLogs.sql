DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @FirstName NVARCHAR(50);
DECLARE @LastName NVARCHAR(50);
DECLARE @CustomerID BIGINT;
DECLARE @Price NVARCHAR(20);
SELECT cr.DateTime AS DateTime, cr.Price AS Price, c.FirstName AS FirstName, c.LastName AS LastName, c.Credit AS RemainingCredit
FROM Credits cr
    JOIN Customers c ON c.ID = cr.CustomerID
WHERE (@Start IS NULL OR cr.DateTime >= @Start)
    AND (@End IS NULL OR cr.DateTime <= @End)
    AND (@CarPlate IS NULL OR c.ID IN (SELECT CustomerID FROM CustomerVehicles WHERE VehiclePlate LIKE @CarPlate))
    AND (@FirstName IS NULL OR c.FirstName LIKE @FirstName)
    AND (@LastName IS NULL OR c.LastName LIKE @LastName)
    AND (@CustomerID IS NULL OR c.ID = @CustomerID)
    AND (@Price IS NULL OR CAST(cr.Price AS NVARCHAR(20)) = @Price)
ORDER BY cr.DateTime
