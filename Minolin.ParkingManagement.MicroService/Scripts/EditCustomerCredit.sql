DECLARE @ID BIGINT;
DECLARE @Credit INT;
-- Credit is the amount the balance changes by: a top-up adds, a charge comes negative.
UPDATE Customers SET Credit = Credit + @Credit WHERE ID = @ID
