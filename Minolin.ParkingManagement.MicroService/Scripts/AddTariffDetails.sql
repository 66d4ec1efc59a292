DECLARE @TariffID BIGINT;
DECLARE @Start INT;
DECLARE @End INT;
DECLARE @Price INT;
DECLARE @Coefficient REAL;
DECLARE @IsExtraPrice BIT;
INSERT INTO TariffDetails (TariffID, Start, [End], Price, Coefficient, IsExtraPrice) VALUES (@TariffID, @Start, @End, @Price, @Coefficient, @IsExtraPrice)
