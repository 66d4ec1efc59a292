DECLARE @Name NVARCHAR(50);
DECLARE @TimingType TINYINT;
DECLARE @EntranceFee INT;
DECLARE @CancellationTime INT;
DECLARE @TariffType BIT;
DECLARE @DailyType BIT;
DECLARE @WeeklyType BIT;
DECLARE @Coefficient REAL;
DECLARE @FixedPrice INT;
DECLARE @StairCaseType BIT;
DECLARE @HourlyPrice INT;
DECLARE @HourlyTariffID BIGINT;
DECLARE @DailyLessThanWeekHourPrice INT;
DECLARE @DailyLessThanWeekHourlyTariffID BIGINT;
DECLARE @DailyMoreThanWeekDayPrice INT;
DECLARE @DailyMoreThanWeekHourPrice INT;
DECLARE @DailyMoreThanWeekWeeklyTariffID BIGINT;
DECLARE @WeeklyHourPrice INT;
DECLARE @WeeklyDayPrice INT;
DECLARE @WeeklyDailyTariffID BIGINT;
DECLARE @WeeklyMonthlyTariffID BIGINT;
DECLARE @MonthlyDayPrice INT;
DECLARE @MonthlyHourPrice INT;
DECLARE @MonthlyDailyTariffID BIGINT;
DECLARE @IsObservable BIT;
DECLARE @CalculateInMinutes BIT;
IF EXISTS (SELECT 1 FROM Tariffs WHERE Name = @Name)
    SELECT -2
ELSE
BEGIN
    INSERT INTO Tariffs (Name, TimingType, EntranceFee, CancellationTime, TariffType, DailyType, WeeklyType, Coefficient, FixedPrice, StairCaseType, HourlyPrice, HourlyTariffID, DailyLessThanWeekHourPrice, DailyLessThanWeekHourlyTariffID, DailyMoreThanWeekDayPrice, DailyMoreThanWeekHourPrice, DailyMoreThanWeekWeeklyTariffID, WeeklyHourPrice, WeeklyDayPrice, WeeklyDailyTariffID, WeeklyMonthlyTariffID, MonthlyDayPrice, MonthlyHourPrice, MonthlyDailyTariffID, IsObservable, CalculateInMinutes)
    VALUES (@Name, @TimingType, @EntranceFee, @CancellationTime, @TariffType, @DailyType, @WeeklyType, @Coefficient, @FixedPrice, @StairCaseType, @HourlyPrice, @HourlyTariffID, @DailyLessThanWeekHourPrice, @DailyLessThanWeekHourlyTariffID, @DailyMoreThanWeekDayPrice, @DailyMoreThanWeekHourPrice, @DailyMoreThanWeekWeeklyTariffID, @WeeklyHourPrice, @WeeklyDayPrice, @WeeklyDailyTariffID, @WeeklyMonthlyTariffID, @MonthlyDayPrice, @MonthlyHourPrice, @MonthlyDailyTariffID, @IsObservable, @CalculateInMinutes);
    SELECT CAST(SCOPE_IDENTITY() AS BIGINT)
END
