DECLARE @CarPlate NVARCHAR(20);
DECLARE @Description NVARCHAR(200);
INSERT INTO BlackLists (CarPlate, Description) VALUES (@CarPlate, @Description);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
