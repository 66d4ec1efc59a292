DECLARE @ID BIGINT;
DECLARE @CarPlate NVARCHAR(20);
SELECT ID, CarPlate, Description
FROM BlackLists
WHERE (@ID IS NULL OR ID = @ID)
    AND (@CarPlate IS NULL OR CarPlate LIKE @CarPlate)
