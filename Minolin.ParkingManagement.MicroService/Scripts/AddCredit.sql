DECLARE @CustomerID BIGINT;
DECLARE @Price INT;
DECLARE @DateTime DATETIME;
DECLARE @PaymentTypeID TINYINT;
INSERT INTO Credits (CustomerID, Price, DateTime, PaymentTypeID) VALUES (@CustomerID, @Price, ISNULL(@DateTime, GETDATE()), @PaymentTypeID);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
