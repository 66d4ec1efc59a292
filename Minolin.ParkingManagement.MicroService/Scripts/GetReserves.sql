DECLARE @ReserveID BIGINT;
DECLARE @Tariff BIGINT;
DECLARE @PaymentTypeID TINYINT;
DECLARE @PlaceNumber NVARCHAR(50);
DECLARE @Start DATETIME;
DECLARE @End DATETIME;
DECLARE @CustomerID BIGINT;
SELECT ID, TariffID, PaymentTypeID, PlaceNumber, Start, [End], CustomerID, Price
FROM Reserves
WHERE (@ReserveID IS NULL OR ID = @ReserveID)
    AND (@Tariff IS NULL OR TariffID = @Tariff)
    AND (@PaymentTypeID IS NULL OR PaymentTypeID = @PaymentTypeID)
    AND (@PlaceNumber IS NULL OR PlaceNumber = @PlaceNumber)
    -- Reserves that overlap the span; a bare date stands for its whole day.
    AND (@Start IS NULL OR [End] >= @Start)
    AND (@End IS NULL OR Start <= CASE WHEN CAST(@End AS TIME) = '00:00' THEN DATEADD(DAY, 1, @End) ELSE @End END)
    AND (@CustomerID IS NULL OR CustomerID = @CustomerID)
