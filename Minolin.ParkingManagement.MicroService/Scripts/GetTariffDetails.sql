DECLARE @TariffID BIGINT;
SELECT ID, TariffID, Start, [End], Price, Coefficient, IsExtraPrice
FROM TariffDetails
WHERE TariffID = @TariffID
ORDER BY Start
