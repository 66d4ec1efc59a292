DECLARE @ID BIGINT;
DECLARE @Token VARBINARY(MAX);
DECLARE @LastLoginCheck DATETIME;
UPDATE Users SET Token = @Token, LastLoginCheck = @LastLoginCheck WHERE ID = @ID
