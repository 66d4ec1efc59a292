DECLARE @CreditID BIGINT;
DECLARE @CustomerID BIGINT;
DECLARE @Price REAL;
DECLARE @DateTime DATETIME;
SELECT ID, CustomerID, Price, DateTime, PaymentTypeID
FROM Credits
WHERE (@CreditID IS NULL OR ID = @CreditID)
    AND (@CustomerID IS NULL OR CustomerID = @CustomerID)
    AND (@Price IS NULL OR Price = @Price)
    AND (@DateTime IS NULL OR CAST(DateTime AS DATE) = CAST(@DateTime AS DATE))
