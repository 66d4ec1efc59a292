DECLARE @TariffID BIGINT;
DELETE FROM TariffDetails WHERE TariffID = @TariffID
