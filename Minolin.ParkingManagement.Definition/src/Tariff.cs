using System.Collections.Generic;

namespace Minolin.ParkingManagement.Definition
{
    // Data class for tariffs, including nullable properties for pricing, timing, and observations.
    public record Tariff(
        long ID,
        string Name,
        
        // Type of timing
        byte TimingType,

        // Parking entrance fee
        int EntranceFee,
        int CancellationTime,

        // Indicates if the tariff type is daily. If `false`, it indicates the tariff type is hourly.
        bool TariffType,

        // Indicates if the daily type is stair-case.
        // When `false`, it indicates a two-step tariff system where the day's tariff is composed of daily and hourly tariffs.
        bool DailyType,

        // It indicates when calculating for a week or more days, 
        // "false" means the days are calculated using daily pricing and for remaining hours, hourly tariff will be used.
        // "true" means calculation are based on weekly, daily or hourly(for remaining hours) pricing.
        bool WeeklyType, 

        float? Coefficient,

        int? FixedPrice,
        bool? StairCaseType,

        // The price of one hour paid at the beginning of the parking.
        // This value is applicable only to hourly tariffs.
        int? HourlyPrice,

        long? HourlyTariffID,

        int? DailyLessThanWeekHourPrice,
        long? DailyLessThanWeekHourlyTariffID,

        int? DailyMoreThanWeekDayPrice,
        int? DailyMoreThanWeekHourPrice,
        long? DailyMoreThanWeekWeeklyTariffID,

        int? WeeklyHourPrice,
        int? WeeklyDayPrice,
        long? WeeklyDailyTariffID,
        long? WeeklyMonthlyTariffID,

        int? MonthlyDayPrice,
        int? MonthlyHourPrice,
        long? MonthlyDailyTariffID,

        bool IsObservable,

        // Prices are worked out per minute instead of per started hour.
        bool CalculateInMinutes,
        List<TariffDetail> TariffDetails);
}
