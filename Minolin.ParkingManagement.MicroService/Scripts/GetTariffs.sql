DECLARE @ID BIGINT;
DECLARE @Name NVARCHAR(50);
DECLARE @TimingType TINYINT;
DECLARE @TariffType BIT;
SELECT ID, Name, TimingType, EntranceFee, CancellationTime, TariffType, DailyType, WeeklyType, Coefficient, FixedPrice, StairCaseType, HourlyPrice, HourlyTariffID, DailyLessThanWeekHourPrice, DailyLessThanWeekHourlyTariffID, DailyMoreThanWeekDayPrice, DailyMoreThanWeekHourPrice, DailyMoreThanWeekWeeklyTariffID, WeeklyHourPrice, WeeklyDayPrice, WeeklyDailyTariffID, WeeklyMonthlyTariffID, MonthlyDayPrice, MonthlyHourPrice, MonthlyDailyTariffID, IsObservable, CalculateInMinutes
FROM Tariffs
WHERE (@ID IS NULL OR ID = @ID)
    AND (@Name IS NULL OR Name LIKE @Name)
    AND (@TimingType IS NULL OR TimingType = @TimingType)
    AND (@TariffType IS NULL OR TariffType = @TariffType)
