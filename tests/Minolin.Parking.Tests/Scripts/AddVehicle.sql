DECLARE @Plate NVARCHAR(20);
DECLARE @Capacity INT;
INSERT INTO Vehicle (Plate, Capacity) VALUES (@Plate, @Capacity);
SELECT SCOPE_IDENTITY();
