DECLARE @ID BIGINT;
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
IF NOT EXISTS (SELECT 1 FROM Tariffs WHERE ID = @ID)
    SELECT -1
ELSE IF EXISTS (SELECT 1 FROM Tariffs WHERE Name = @Name AND ID <> @ID)
    SELECT -2
ELSE
BEGIN
    UPDATE Tariffs SET Name = @Name, TimingType = @TimingType, EntranceFee = @EntranceFee, CancellationTime = @CancellationTime, TariffType = @TariffType, DailyType = @DailyType, WeeklyType = @WeeklyType, Coefficient = @Coefficient, FixedPrice = @FixedPrice, StairCaseType = @StairCaseType, HourlyPrice = @HourlyPrice, HourlyTariffID = @HourlyTariffID, DailyLessThanWeekHourPrice = @DailyLessThanWeekHourPrice, DailyLessThanWeekHourlyTariffID = @DailyLessThanWeekHourlyTariffID, DailyMoreThanWeekDayPrice = @DailyMoreThanWeekDayPrice, DailyMoreThanWeekHourPrice = @DailyMoreThanWeekHourPrice, DailyMoreThanWeekWeeklyTariffID = @DailyMoreThanWeekWeeklyTariffID, WeeklyHourPrice = @WeeklyHourPrice, WeeklyDayPrice = @WeeklyDayPrice, WeeklyDailyTariffID = @WeeklyDailyTariffID, WeeklyMonthlyTariffID = @WeeklyMonthlyTariffID, MonthlyDayPrice = @MonthlyDayPrice, MonthlyHourPrice = @MonthlyHourPrice, MonthlyDailyTariffID = @MonthlyDailyTariffID, IsObservable = @IsObservable, CalculateInMinutes = @CalculateInMinutes WHERE ID = @ID;
    SELECT @ID
END
