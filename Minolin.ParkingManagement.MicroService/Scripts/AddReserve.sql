DECLARE @TariffID BIGINT;
DECLARE @PaymentTypeID TINYINT;
DECLARE @PlaceNumber NVARCHAR(50);
DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @CustomerID BIGINT;
DECLARE @Price INT;
INSERT INTO Reserves (TariffID, PaymentTypeID, PlaceNumber, Start, [End], CustomerID, Price) VALUES (@TariffID, @PaymentTypeID, @PlaceNumber, @Start, @End, @CustomerID, @Price);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
