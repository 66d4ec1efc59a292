DECLARE @ID BIGINT;
DECLARE @CarPlate NVARCHAR(20);
DECLARE @Description NVARCHAR(200);
UPDATE BlackLists SET CarPlate = @CarPlate, Description = @Description WHERE ID = @ID
