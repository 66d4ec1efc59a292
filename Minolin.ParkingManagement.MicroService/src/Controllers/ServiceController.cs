/*
 * Records vehicle entries and exits at parking doors and prices each stay. Calculate takes a plate
 * or card read at a door and uses the holder's last traffic log to decide between entry and exit.
 * It resolves the tariff, checks door type, black list, vehicle quota and credit, and then writes
 * the log through AddTrafficLog, which adjusts free capacity and may open the door relay. On exit,
 * CalculatePrice dispatches to the hourly, daily, weekly or monthly calculator, which call each
 * other through linked tariff ids, and then applies entrance fee, week-day weights, tax and
 * rounding. Payment goes to a POS plugin, to customer credit, or is taken as given by the caller;
 * the constructor also replaces Global.Client with one aimed at the configured web API address.
 */
using Microsoft.AspNetCore.Http;
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Properties;
using System.Linq;

namespace Minolin.ParkingManagement.MicroService.Controllers;

/// <summary>
/// Holds one FileLogger and one traffic log, settings, parking and tariff controller for its
/// lifetime; Calculate additionally creates fresh controllers per call for its lookups, while every
/// log write goes through the shared _trafficLogController inside AddTrafficLog.
/// </summary>
[Controller("Service")]
public class ServiceController
{
    private readonly FileLogger _Logger;

    /// <summary>
    /// Used only by AddTrafficLog to write traffic logs, so every entry and exit written by this
    /// class passes through this single instance.
    /// </summary>
    private readonly TrafficLogController _trafficLogController;
    private readonly SettingsController _settingsController;
    private readonly ParkingController _parkingController;
    /// <summary>
    /// Resolves linked tariff ids inside the calculators and the requested tariff in
    /// CalculateReserve; Calculate loads its tariff through its own TariffController instead.
    /// </summary>
    private readonly TariffController _tariffController;
    /// <summary>
    /// Device TypeID matched when an exit payment searches the device list for the POS terminal
    /// belonging to the request's door.
    /// </summary>
    private readonly byte _PosType = 3;

    #region Constructor

    /// <summary>
    /// Builds the HTTP base address from the web API settings before creating the other
    /// controllers; any unusable setting is logged as a warning and then thrown as
    /// InvalidOperationException, so the service is never constructed without an address.
    /// </summary>
    public ServiceController(FileLogger loggerBase,
                             IWebApiSettings webApiSettings, IWritableOptions<ConfigurationJson> writableOptions)
    {
        _Logger = loggerBase;

        _trafficLogController = new(_Logger);

        string baseAddress;
        // With Http.Sys the configured Url is taken whole as the base address and, unlike the
        // other branch, gets no trailing slash appended.
        if (webApiSettings.UseHttpSys)
        {
            if (string.IsNullOrWhiteSpace(webApiSettings.Url))
            {
                _Logger.AddLog("No valid url specified for using Http.Sys", LoggingLevel.Warning);
                throw new InvalidOperationException("No valid url specified for using Http.Sys");
            }
            // The scheme test ignores case, so an Url starting with HTTPS passes; a plain http Url
            // combined with UseHttps is refused.
            if (webApiSettings.UseHttps && !webApiSettings.Url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                _Logger.AddLog("You must specify 'https' url", LoggingLevel.Warning);
                throw new InvalidOperationException("You must specify 'https' url");
            }

            baseAddress = webApiSettings.Url;
        }
        else
        {
            if (webApiSettings.IPAddress == null)
            {
                _Logger.AddLog("There is no valid ip address specified for web api service", LoggingLevel.Warning);
                throw new InvalidOperationException("There is no valid ip address specified for web api service");
            }

            baseAddress = $"http{(webApiSettings.UseHttps ? "s" : "")}://{webApiSettings.IPAddress}{(webApiSettings.ApiPort == 80 ? "" : $":{webApiSettings.ApiPort.ToString()}")}";
            if (!string.IsNullOrWhiteSpace(webApiSettings.Url))
            {
                if (webApiSettings.Url[0] == '/')
                {
                    baseAddress += webApiSettings.Url;
                }
                else
                {
                    baseAddress += "/" + webApiSettings.Url;
                }
            }
            //We should always add slash at the end of address
            baseAddress += "/";
        }

        _settingsController = new(loggerBase, writableOptions);
        _parkingController = new(loggerBase);
        _tariffController = new(loggerBase);

        // Replaces the process-wide Global.Client on every construction; HttpClient resolves
        // relative request paths against BaseAddress, and a base ending in a slash keeps its last
        // path segment when the two are combined.
        Global.Client = new() { BaseAddress = new(baseAddress) };
    }

    #endregion

    #region Get

    /// <summary>
    /// HTTP endpoint over the Result-returning Calculate overload: the traffic log goes back
    /// through the out parameter whatever the outcome, so it may be null or a record that was never
    /// written, and a failure becomes a Problem response carrying the service's message.
    /// </summary>
    [HttpPost]
    public IResult Calculate(PlateInfo plateInfo, out TrafficLog? result)
    {
        var res = Calculate(plateInfo);

        result = res.Value;
        if (res.IsSuccess)
            return Results.Ok();
        return Results.Problem(res.Message);
    }

    /// <summary>
    /// Adds week-day charges to a total: each calendar-day piece from CalculateDays looks up the
    /// setting named after its DayOfWeek and the matching name with PriceType appended; both
    /// settings must exist for every weekday touched, or First throws. E.g. totalPrice 10000 over a
    /// Monday set to 10 as a percentage and a Tuesday set to a flat 500 gives 10000 + 1000 + 500 =
    /// 11500.
    /// </summary>
    private int? CalculateWeekDaysImportance(List<Day> days, List<Setting> settings, int? totalPrice)
    {
        int? sum = 0;

        foreach (var day in days)
        {
            // DayOfWeek.ToString yields the English enum names such as Monday regardless of
            // culture, so the setting names must use exactly those spellings.
            string? dayPrice = settings.Where(n => n.Name == day.Start.DayOfWeek.ToString()).First().Value;
            string? dayPriceType = settings.Where(n => n.Name == day.Start.DayOfWeek.ToString() + "PriceType").First().Value?.ToString();
            if (dayPrice != null)
            {
                // A PriceType of exactly "true" with a non-zero value means a percentage of
                // totalPrice, applied per piece, so a stay covering two Mondays adds it twice;
                // integer division truncates each share, e.g. 10 percent of 9999 adds 999, and a
                // null totalPrice makes the sum and the result null.
                if (dayPriceType == "true" && int.Parse(dayPrice) != 0)
                {
                    sum += ((totalPrice * int.Parse(dayPrice)) / 100);
                }
                else
                {
                    // A zero percentage also lands here and adds nothing; a value that is not an
                    // integer makes int.Parse throw, and a null day value is skipped entirely.
                    sum += int.Parse(dayPrice);
                }
            }
        }
        int? totalDayPrice = sum + totalPrice;

        return totalDayPrice;
    }

    /// <summary>
    /// Hourly pricing without the entrance fee, which CalculatePrice adds. TariffType true charges
    /// a rate per hour, TariffType false walks the step table in TariffDetails. Stays over 24 hours
    /// price the first 24 hours by those rules and the rest by HourlyPrice, or, when HourlyPrice is
    /// null, hand the whole stay to the daily calculator of the tariff named by HourlyTariffID.
    /// Returns null when no linked id is set or its lookup gives no list.
    /// </summary>
    private int? CalculateHourlyTariffAsync(Tariff tariff, List<Setting> settings, DateTime start, DateTime end)
    {
        var time = end - start;
        // Drops the seconds component so part-minutes are not billed, while milliseconds remain;
        // e.g. 2 h 15 m 40 s becomes 2 h 15 m. The other calculators trim the same way.
        time = time.Add(-TimeSpan.FromSeconds(time.Seconds));
        if (tariff.TariffType)
        {
            if (time.TotalHours > 24)
            {
                // Hours beyond the first day; the int cast below charges only whole extra hours,
                // so 26 h 40 m leaves 2 billable hours.
                var remainedHours = (float)time.TotalHours - 24;

                int? priceFor24Hours;
                // E.g. FixedPrice 2000, HourlyPrice 1500 and a stay of 26 h 40 m: 2000 × 24 =
                // 48000 for the first day plus 2 × 1500 = 3000, 51000 in all; without FixedPrice
                // the first day costs Coefficient × EntranceFee × 24.
                if (tariff.HourlyPrice != null)
                {
                    priceFor24Hours = 0;
                    if (tariff.FixedPrice != null)
                        priceFor24Hours = (tariff.FixedPrice * 24);
                    else
                        priceFor24Hours = (int?)(tariff.Coefficient * tariff.EntranceFee * 24);

                    int remainedHour = (int)remainedHours;
                    var lastHourPrice = remainedHour * tariff.HourlyPrice;
                    int? totalPrice = priceFor24Hours + lastHourPrice;

                    return totalPrice;
                }
                else
                {
                    int? currentTotalPrice = 0;
                    // The linked tariff prices the entire stay from start to end, not only the
                    // hours past 24, and through the daily rules rather than the hourly ones; an
                    // empty tariff list returns null here.
                    if (tariff.HourlyTariffID != null)
                    {
                        List<Tariff>? hourlyTariff;
                        _tariffController.GetTariffs(tariff.HourlyTariffID, null, null, null, out hourlyTariff);
                        if (hourlyTariff != null)
                        {
                            var currentTariff = hourlyTariff?.FirstOrDefault();
                            if (currentTariff != null)
                            {
                                currentTotalPrice += CalculateDailyTariffAsync(currentTariff, settings, start, end);
                                return currentTotalPrice;
                            }
                            return null;
                        }
                        return null;
                    }
                    return null;
                }
            }
            else
            {
                if (tariff.FixedPrice != null)
                {
                    // Up to 24 hours the rate applies to fractional hours and the cast truncates:
                    // 2 h 30 m at FixedPrice 2000 gives 5000, and 1 h 20 m gives 2666.
                    int? totalPrice = (int?)(tariff.FixedPrice * (float)time.TotalHours);
                    return totalPrice;
                }
                else
                {
                    // Without a fixed rate the hourly rate is Coefficient × EntranceFee; a null in
                    // either operand makes the whole price null through nullable arithmetic.
                    int? totalPrice = (int?)(tariff.Coefficient * tariff.EntranceFee * (float)time.TotalHours);
                    return totalPrice;
                }
            }
        }
        else
        {
            if (time.TotalHours > 24)
            {
                DateTime firstDayCalculateUntil = start.AddHours(24);
                if (tariff.HourlyPrice != null)
                {
                    // Everything after the first 24 hours; unlike the TariffType true branch it is
                    // billed below in fractional hours.
                    TimeSpan remainingTime = end - firstDayCalculateUntil;

                    int? costTillNow = 0;
                    // hourNow is the position reached in the step table and minuteNow the first
                    // day's bound of 1440; since hourNow starts at 0, some step must start at 0 or
                    // nothing is charged for the first day.
                    int hourNow = 0; int minuteNow = 1440;
                    if (tariff.TariffDetails != null)
                    {
                        List<TimePrice> listTime = new List<TimePrice>();
                        // Prices versus coefficients is judged from the first detail only, so the
                        // table must be non-empty or First throws.
                        int? fixedPrice = tariff.TariffDetails.First().Price;
                        if (fixedPrice != null)
                        {
                            // Staircase mode turns each step's price into the running sum of all
                            // prices so far, so steps of 1000 and 500 become 1000 and 1500.
                            if (tariff.StairCaseType == true)
                            {
                                float? currentPrice = 0;
                                foreach (var item in tariff.TariffDetails)
                                {
                                    currentPrice += (float?)item.Price;
                                    listTime.Add(new() { Start = item.Start, End = item.End, Price = currentPrice });
                                }
                            }
                            else
                            {
                                foreach (var item in tariff.TariffDetails)
                                {
                                    listTime.Add(new() { Start = item.Start, End = item.End, Price = (float?)item.Price });
                                }
                            }
                        }
                        else
                        {
                            // Coefficient steps are priced as the detail's Coefficient × the
                            // tariff's EntranceFee and accumulated the same way in staircase mode.
                            if (tariff.StairCaseType == true)
                            {
                                float? currentCoefficient = 0;
                                foreach (var item in tariff.TariffDetails)
                                {
                                    currentCoefficient += item.Coefficient * tariff.EntranceFee;
                                    listTime.Add(new() { Start = item.Start, End = item.End, Price = currentCoefficient });
                                }
                            }
                            else
                            {
                                foreach (var item in tariff.TariffDetails)
                                {
                                    listTime.Add(new() { Start = item.Start, End = item.End, Price = (item.Coefficient * tariff.EntranceFee) });
                                }
                            }
                        }
                        // Each step entered costs its price; rounded, as float division leaves 999.99 of 1000.
                        foreach (var item in listTime)
                        {
                            // Steps are tried once each in list order and a step is charged only
                            // if it starts at or before the position reached, so a step listed
                            // before its predecessor, or one after a gap in the ranges, is never
                            // charged.
                            if (item.Start <= hourNow && hourNow < item.End)
                            {
                                int cost;
                                // A step ending below the bound is charged in full and advances
                                // the position to its End; the step that reaches the bound is
                                // charged in full too, without advancing.
                                if (minuteNow > item.End)
                                {
                                    cost = (int)Math.Round((double)((item.End - hourNow) * (item.Price / (item.End - hourNow))));
                                    costTillNow += cost;
                                    hourNow = item.End;
                                }
                                else
                                {
                                    cost = (int)Math.Round((double)((minuteNow - hourNow) * (item.Price / (minuteNow - hourNow))));
                                    costTillNow += cost;
                                }
                            }
                        }
                    }

                    // Hours past the first day are charged at HourlyPrice in fractional hours,
                    // truncated by the cast; e.g. 3 h 30 m left at 1000 adds 3500 to the first
                    // day's cost.
                    int? totalPrice = costTillNow + (int?)((float)remainingTime.TotalHours * tariff.HourlyPrice);
                    return totalPrice;
                }
                else
                {
                    // With no HourlyPrice the linked tariff prices the whole stay by the daily
                    // rules; a null list returns null, while an empty one makes First throw.
                    if (tariff.HourlyTariffID != null)
                    {
                        List<Tariff>? hourlyTariff;
                        _tariffController.GetTariffs(tariff.HourlyTariffID, null, null, null, out hourlyTariff);
                        if (hourlyTariff != null)
                        {
                            var currentTariff = hourlyTariff.First();
                            int? totalPrice = CalculateDailyTariffAsync(currentTariff, settings, start, end);
                            return totalPrice;
                        }
                        return null;
                    }
                    return null;
                }
            }
            else
            {
                // Stays up to 24 hours: the step table is walked from position 0, with the stay
                // length in minutes as the bound compared against each step's End.
                int? totalPrice = 0;
                int hour = 0;
                var totalMinutes = time.TotalMinutes;
                if (tariff.TariffDetails != null)
                {
                    List<TimePrice> listTime = new List<TimePrice>();
                    // Prices are used when any detail carries one, rather than judging by the
                    // first detail as the longer-stay branch does.
                    if (tariff.TariffDetails.Any(n => n.Price != null))
                    {
                        if (tariff.StairCaseType == true)
                        {
                            float? currentCoefficient = 0;
                            foreach (var item in tariff.TariffDetails)
                            {
                                currentCoefficient += item.Price;
                                listTime.Add(new() { Start = item.Start, End = item.End, Price = currentCoefficient });
                            }
                        }
                        else
                        {
                            foreach (var item in tariff.TariffDetails)
                            {
                                listTime.Add(new() { Start = item.Start, End = item.End, Price = item.Price });
                            }
                        }
                    }
                    else
                    {
                        if (tariff.StairCaseType == true)
                        {
                            float? currentCoefficient = 0;
                            foreach (var item in tariff.TariffDetails)
                            {
                                currentCoefficient += item.Coefficient * tariff.EntranceFee;
                                listTime.Add(new() { Start = item.Start, End = item.End, Price = currentCoefficient });
                            }
                        }
                        else
                        {
                            foreach (var item in tariff.TariffDetails)
                            {
                                listTime.Add(new() { Start = item.Start, End = item.End, Price = item.Coefficient * tariff.EntranceFee });
                            }
                        }
                    }
                    // E.g. steps 0–1 at 1000 and 1–3 at 500 with a 90-minute stay: 90 exceeds 1,
                    // so 1000 is added and the position moves to 1; 90 exceeds 3, so 500 is added,
                    // 1500 in total, or 2500 in staircase mode where the steps become 1000 and
                    // 1500.
                    foreach (var item in listTime)
                    {
                        if (item.Start <= hour && hour < item.End)
                        {
                            int cost;
                            if (totalMinutes > item.End)
                            {
                                cost = (int)Math.Round((double)((item.End - hour) * (item.Price / (item.End - hour))));
                                totalPrice += cost;
                                hour = item.End;
                            }
                            else
                            {
                                cost = (int)Math.Round((double)((totalMinutes - hour) * (item.Price / (totalMinutes - hour))));
                                totalPrice += cost;
                            }
                        }
                    }
                }
                // Without a step table this stays 0, so CalculatePrice then charges only the
                // entrance fee, tax and week-day weights.
                return totalPrice;
            }
        }
    }

    /// <summary>
    /// Daily pricing without the entrance fee. TariffType true charges whole days at a flat or
    /// coefficient rate and the leftover hours through DailyLessThanWeekHourPrice or the tariff
    /// linked by DailyLessThanWeekHourlyTariffID; TariffType false charges each day number by the
    /// TariffDetails range it falls in. The hourly, weekly and monthly calculators call this for
    /// their remainders, so start may lie after the real entry time. Returns null when the needed
    /// price, details or linked tariff is absent.
    /// </summary>
    private int? CalculateDailyTariffAsync(Tariff tariff, List<Setting> settings, DateTime start, DateTime end)
    {
        var time = end - start;
        time = time.Add(-TimeSpan.FromSeconds(time.Seconds));
        if (tariff.TariffType)
        {
            #region FixedTime

            int? totalPrice = 0;
            if (tariff.FixedPrice != null)
            {
                // Whole days only; hours and minutes are priced below. E.g. 3 days 5 h 20 m at
                // FixedPrice 20000 gives 60000 here.
                int? FixedPrice = time.Days * tariff.FixedPrice;
                totalPrice = totalPrice + FixedPrice;
            }
            else
            {
                // The coefficient day rate is Coefficient × EntranceFee, truncated once after
                // multiplying by the day count, e.g. rate 12500.5 over 3 days gives 37501.
                float? currentCoefficient = (tariff.Coefficient * tariff.EntranceFee);
                float currentDays = time.Days;

                var priceForDays = (int?)(currentCoefficient * currentDays);
                totalPrice = totalPrice + priceForDays;
            }

            if (tariff.DailyLessThanWeekHourPrice != null)
            {
                // Leftover hours at a flat hourly price; minutes are not charged on this path, so
                // 5 h 20 m at 400 adds 2000.
                int? priceForLeftHours = time.Hours * tariff.DailyLessThanWeekHourPrice;
                totalPrice = totalPrice + priceForLeftHours;
                return totalPrice;
            }
            else
            {
                if (tariff.DailyLessThanWeekHourlyTariffID != null)
                {
                    List<Tariff>? tariffs;
                    _tariffController.GetTariffs(tariff.DailyLessThanWeekHourlyTariffID, null, null, null, out tariffs);
                    if (tariffs != null)
                    {
                        var lastTariff = tariffs.First();
                        // A linked tariff with TariffType true prices the leftover time directly
                        // and returns; otherwise the code below splits the time into calendar-day
                        // pieces.
                        if (lastTariff.TariffType)
                        {
                            if (lastTariff.FixedPrice != null)
                            {
                                int? FixedPrice = time.Hours * lastTariff.FixedPrice;
                                totalPrice = totalPrice + FixedPrice;

                                // The per-minute rate is FixedPrice / 60 in integer division, so
                                // 1000 per hour bills 16 per minute and 20 minutes add 320.
                                totalPrice += (time.Minutes * (lastTariff.FixedPrice / 60));
                            }
                            else
                            {
                                float? currentCoefficient = (lastTariff.Coefficient * lastTariff.EntranceFee);
                                // Only whole hours are charged on the coefficient path; the
                                // minutes are not.
                                float currentDays = time.Hours;

                                var priceForDays = (int?)(currentCoefficient * currentDays);
                                totalPrice = totalPrice + priceForDays;
                            }
                            return totalPrice;
                        }
                        // The time from start plus 24 hours to end is split into calendar-day
                        // pieces, and each piece is priced by a minute-of-day step table.
                        DateTime firstDayCalculateUntil = start.AddHours(24);

                        List<Day> days = CalculateDays(firstDayCalculateUntil, end);

                        foreach (var item in days)
                        {
                            // start24 and end1440 are the piece's start and end in minutes since
                            // midnight; an end hour of 00 becomes 24, so a piece ending at
                            // midnight ends at minute 1440 rather than 0.
                            var start24 = item.Start.Hour * 60 + item.Start.Minute;
                            var end24 = byte.Parse(TimeOnly.FromDateTime(item.End).ToString("HH"));
                            if (end24 == 0)
                            {
                                end24 = 24;
                            }
                            var end1440 = end24 * 60 + item.End.Minute;

                            // The step table is built from tariff.TariffDetails, the tariff passed
                            // in, with Start and End read as hours and multiplied by 60 into
                            // minutes.
                            if (tariff.TariffDetails != null)
                            {
                                List<TimePrice> listTime = new List<TimePrice>();

                                int? fixedPrice = tariff.TariffDetails.First().Price;
                                if (fixedPrice != null)
                                {
                                    if (tariff.StairCaseType == true)
                                    {
                                        float? currentPrice = 0;
                                        foreach (var day in tariff.TariffDetails)
                                        {
                                            currentPrice += day.Price;
                                            listTime.Add(new() { Start = day.Start * 60, End = day.End * 60, Price = currentPrice });
                                        }
                                    }
                                    else
                                    {
                                        foreach (var day in tariff.TariffDetails)
                                        {
                                            listTime.Add(new() { Start = day.Start * 60, End = day.End * 60, Price = day.Price });
                                        }
                                    }
                                }
                                else
                                {
                                    if (tariff.StairCaseType == true)
                                    {
                                        float? currentCoefficient = 0;
                                        foreach (var day in tariff.TariffDetails)
                                        {
                                            currentCoefficient += day.Coefficient * tariff.EntranceFee;
                                            listTime.Add(new() { Start = day.Start * 60, End = day.End * 60, Price = currentCoefficient });
                                        }
                                    }
                                    else
                                    {
                                        foreach (var day in tariff.TariffDetails)
                                        {
                                            listTime.Add(new() { Start = day.Start * 60, End = day.End * 60, Price = day.Coefficient * tariff.EntranceFee });
                                        }
                                    }
                                }
                                // Step prices are per hour and charged pro rata by minutes,
                                // truncated: for a piece 08:30–11:00 with steps 8–10 at 600 and
                                // 10–12 at 800, the first step adds (600 − 510) × 600 / 60 = 900
                                // and moves start24 to 600, the second adds (660 − 600) × 800 / 60
                                // = 800, 1700 in all.
                                foreach (var inListTime in listTime)
                                {
                                    if (inListTime.Start <= start24 && start24 < inListTime.End)
                                    {
                                        if (end1440 > inListTime.End)
                                        {
                                            int? cost;
                                            cost = (int?)(((inListTime.End - start24) * inListTime.Price) / 60);
                                            // Casting the nullable cost to int throws
                                            // InvalidOperationException when the step price is
                                            // null.
                                            totalPrice += (int)cost!;
                                            start24 = inListTime.End;
                                        }
                                        else
                                        {
                                            int? cost;
                                            cost = (int?)(((end1440 - start24) * inListTime.Price) / 60);
                                            totalPrice += (int)cost!;
                                        }
                                    }
                                }
                            }
                        }

                        return totalPrice;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }


            #endregion
        }
        else
        {
            #region IncreasingTime

            // Increasing pricing: each day number from 1 to time.Days is charged by every detail
            // whose range (Start, End] contains it, so overlapping ranges charge the same day
            // twice and days outside all ranges cost nothing.
            if (tariff.TariffDetails != null)
            {
                int? costSoFar = 0;
                // E.g. details (0,2] at 3000 and (2,7] at 2000 with 4 days 5 hours and
                // DailyLessThanWeekHourPrice 400: days 1–2 add 6000, days 3–4 add 4000 and the 5
                // hours add 2000, 12000 in total.
                for (int i = 1; i <= time.Days; i++)
                {
                    if (tariff.TariffDetails != null)
                        foreach (var item in tariff.TariffDetails)
                        {
                            int? currentPrice = 0;
                            if (item.Start < i && i <= item.End)
                            {
                                // Price versus coefficient is decided by the first detail; the
                                // coefficient path uses the tariff-level Coefficient × EntranceFee
                                // truncated to int, not a per-detail coefficient.
                                if (tariff.TariffDetails.First().Price != null)
                                {
                                    currentPrice += item.Price;
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += item.Price;
                                    }
                                }
                                else
                                {
                                    currentPrice += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    }
                                }
                            }
                        }
                }
                // Leftover hours use the flat hourly price, otherwise a linked tariff; a linked
                // tariff with TariffType false adds nothing for them, and a tariff with neither
                // set charges the days alone.
                if (tariff.DailyLessThanWeekHourPrice != null)
                    costSoFar += time.Hours * tariff.DailyLessThanWeekHourPrice;
                else if (tariff.DailyLessThanWeekHourlyTariffID != null)
                {
                    List<Tariff>? tariffs;
                    _tariffController.GetTariffs(tariff.DailyLessThanWeekHourlyTariffID, null, null, null, out tariffs);
                    if (tariffs == null)
                        return null;
                    var lastTariff = tariffs.First();
                    if (lastTariff.TariffType)
                    {
                        // The fixed path charges FixedPrice per hour plus FixedPrice / 60 per
                        // minute in integer division; the coefficient path charges Coefficient ×
                        // EntranceFee for hours plus minutes as a fraction, e.g. 2 h 30 m at rate
                        // 600 adds 1500.
                        if (lastTariff.FixedPrice != null)
                            costSoFar += time.Hours * lastTariff.FixedPrice + time.Minutes * (lastTariff.FixedPrice / 60);
                        else
                            costSoFar += (int?)(lastTariff.Coefficient * lastTariff.EntranceFee * (time.Hours + time.Minutes / 60f));
                    }
                }

                return costSoFar;
            }
            else
            {
                return null;
            }

            #endregion
        }
    }

    /// <summary>
    /// Weekly pricing without the entrance fee. Stays over 30 days with a linked monthly tariff go
    /// wholly to the monthly calculator. Otherwise whole weeks are charged by TariffType, as a flat
    /// or coefficient rate or by TariffDetails ranges read as week numbers. Leftover days, hours
    /// and minutes go by WeeklyDayPrice and WeeklyHourPrice, or by the daily calculator of the
    /// WeeklyDailyTariffID tariff from the end of the last whole week.
    /// </summary>
    private int? CalculateWeeklyTariffAsync(Tariff tariff, List<Setting> settings, DateTime start, DateTime end)
    {
        var time = end - start;
        time = time.Add(-TimeSpan.FromSeconds(time.Seconds));
        // TotalDays is fractional, so 30 days and one minute already qualify; without a linked
        // monthly id such stays fall through to weekly pricing.
        if (time.TotalDays > 30 && tariff.WeeklyMonthlyTariffID != null)
        {
            List<Tariff>? tariffs;
            _tariffController.GetTariffs(tariff.WeeklyMonthlyTariffID, null, null, null, out tariffs);
            if (tariffs != null)
            {
                var lastTariff = tariffs.First();

                int? currentPrice = CalculateMonthlyTariffAsync(lastTariff, settings, start, end);

                return currentPrice;
            }
            else
            {
                return null;
            }
        }
        // E.g. 17 days 3 h 20 m gives 2 whole weeks and 3 leftover days; the leftover hours and
        // minutes are taken from time directly.
        int tariffInWeekCostIsFixed = time.Days / 7;
        int leftDaysPrice = time.Days - (tariffInWeekCostIsFixed * 7);

        if (tariff.TariffType)
        {
            #region FixedTime

            int? totalPrice = 0;
            if (tariff.FixedPrice != null)
            {
                int? FixedPrice = tariffInWeekCostIsFixed * tariff.FixedPrice;
                totalPrice = totalPrice + FixedPrice;
            }
            else
            {
                float? currentCoefficient = (tariff.Coefficient * tariff.EntranceFee);
                float currentTariffInWeekCostIsFixed = tariffInWeekCostIsFixed;

                var priceForWeeks = (int?)(currentCoefficient * currentTariffInWeekCostIsFixed);
                totalPrice = totalPrice + priceForWeeks;
            }
            // Both weekly extras must be set to use them; with FixedPrice 50000, WeeklyDayPrice
            // 9000 and WeeklyHourPrice 600 that stay costs 100000 + 27000 + 1800 + 20 × 10 =
            // 129000.
            if (tariff.WeeklyDayPrice != null && tariff.WeeklyHourPrice != null)
            {
                totalPrice = totalPrice + (leftDaysPrice * (int?)tariff.WeeklyDayPrice);
                totalPrice = totalPrice + (time.Hours * (int?)tariff.WeeklyHourPrice);
                totalPrice = totalPrice + (time.Minutes * (int?)(tariff.WeeklyHourPrice / 60));

                return totalPrice;
            }
            else
            {
                if (tariff.WeeklyDailyTariffID != null)
                {
                    List<Tariff>? tariffs;
                    _tariffController.GetTariffs(tariff.WeeklyDailyTariffID, null, null, null, out tariffs);
                    if (tariffs != null)
                    {
                        var lastTariff = tariffs.First();
                        // The daily calculator starts after the last whole week, so it prices only
                        // the rest; the 17-day example leaves 3 days 3 h 20 m for it.
                        DateTime firstDayCalculateUntil = start.AddDays(tariffInWeekCostIsFixed * 7);

                        totalPrice = totalPrice + CalculateDailyTariffAsync(lastTariff, settings, firstDayCalculateUntil, end);

                        return totalPrice;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            #endregion
        }
        else
        {
            #region IncreasingTime

            // Increasing weekly pricing reuses the day-number loop of the daily calculator, here
            // counting week numbers 1 to the whole-week count.
            if (tariff.TariffDetails != null)
            {
                int? costSoFar = 0;
                for (int i = 1; i <= tariffInWeekCostIsFixed; i++)
                {
                    if (tariff.TariffDetails != null)
                        foreach (var item in tariff.TariffDetails)
                        {
                            int? currentPrice = 0;
                            if (item.Start < i && i <= item.End)
                            {
                                if (tariff.TariffDetails.First().Price != null)
                                {
                                    currentPrice += item.Price;
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += item.Price;
                                    }
                                }
                                else
                                {
                                    currentPrice += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    }
                                }
                            }
                        }
                }

                // Leftover days and time are priced as in the fixed branch, with the per-minute
                // rate WeeklyHourPrice / 60 truncated to int.
                if (tariff.WeeklyDayPrice != null && tariff.WeeklyHourPrice != null)
                {
                    costSoFar = costSoFar + (leftDaysPrice * (int?)tariff.WeeklyDayPrice);
                    int startHour = time.Hours;
                    costSoFar = costSoFar + (startHour * (int?)tariff.WeeklyHourPrice);
                    int startMinute = time.Minutes;
                    costSoFar = costSoFar + (startMinute * (int)(tariff.WeeklyHourPrice / 60));

                    return costSoFar;
                }
                else
                {
                    if (tariff.WeeklyDailyTariffID != null)
                    {
                        List<Tariff>? tariffs;
                        _tariffController.GetTariffs(tariff.WeeklyDailyTariffID, null, null, null, out tariffs);
                        if (tariffs != null)
                        {
                            var lastTariff = tariffs.First();
                            DateTime firstDayCalculateUntil = start.AddDays(tariffInWeekCostIsFixed * 7);

                            costSoFar += CalculateDailyTariffAsync(lastTariff, settings, firstDayCalculateUntil, end);

                            return costSoFar;
                        }
                        else
                        {
                            return null;
                        }

                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }

            #endregion
        }
    }

    /// <summary>
    /// Monthly pricing without the entrance fee, on 30-day months: whole months by TariffType as in
    /// the weekly calculator, leftover days and time by MonthlyDayPrice and MonthlyHourPrice or by
    /// the daily calculator of a linked tariff. The increasing branch takes its leftover rates and
    /// its linked tariff from settings instead of from the tariff.
    /// </summary>
    private int? CalculateMonthlyTariffAsync(Tariff tariff, List<Setting> settings, DateTime start, DateTime end)
    {
        var time = end - start;
        time = time.Add(-TimeSpan.FromSeconds(time.Seconds));
        if (tariff.TariffType)
        {
            #region FixedTime

            int tariffInMonthCostIsFixed;

            int monthLeftDays;
            // Months are fixed 30-day blocks regardless of the calendar; e.g. 65 days 4 h gives 2
            // months and 5 leftover days.
            tariffInMonthCostIsFixed = time.Days / 30;
            monthLeftDays = time.Days - (tariffInMonthCostIsFixed * 30);

            int? totalPrice = 0;
            if (tariff.FixedPrice != null)
            {
                int? FixedPrice = tariffInMonthCostIsFixed * tariff.FixedPrice;
                totalPrice = totalPrice + FixedPrice;
            }
            else
            {
                float? currentCoefficient = (tariff.Coefficient * tariff.EntranceFee);
                float current = tariffInMonthCostIsFixed;

                var priceForMonths = (int?)(currentCoefficient * current);
                totalPrice = totalPrice + priceForMonths;
            }
            // E.g. MonthlyDayPrice 7000 and MonthlyHourPrice 500 with 5 days 4 h 30 m left add
            // 35000 + 2000 + 30 × 8 = 37240, the per-minute rate 500 / 60 truncating to 8.
            if (tariff.MonthlyDayPrice != null && tariff.MonthlyHourPrice != null)
            {
                totalPrice = totalPrice + (monthLeftDays * tariff.MonthlyDayPrice);
                totalPrice = totalPrice + (time.Hours * tariff.MonthlyHourPrice);
                totalPrice = totalPrice + (time.Minutes * (tariff.MonthlyHourPrice / 60));

                return totalPrice;
            }
            else
            {
                if (tariff.MonthlyDailyTariffID != null)
                {
                    List<Tariff>? tariffs;
                    _tariffController.GetTariffs(tariff.MonthlyDailyTariffID, null, null, null, out tariffs);
                    if (tariffs != null)
                    {
                        var lastTariff = tariffs.First();
                        // The daily calculator starts after the last whole 30-day block, so it
                        // prices only the remainder of the stay.
                        DateTime firstDayCalculateUntil = start.AddDays(tariffInMonthCostIsFixed * 30);

                        totalPrice = totalPrice + CalculateDailyTariffAsync(lastTariff, settings, firstDayCalculateUntil, end);

                        return totalPrice;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            #endregion
        }
        else
        {
            #region IncreasingTime

            int tariffInMonthCostIsFixed;

            int monthLeftDays;
            tariffInMonthCostIsFixed = time.Days / 30;
            monthLeftDays = time.Days - (tariffInMonthCostIsFixed * 30);

            if (tariff.TariffDetails != null)
            {
                int? costSoFar = 0;
                // Month numbers 1 to the whole-month count are matched against the (Start, End]
                // ranges of TariffDetails, the same loop as the daily and weekly calculators.
                for (int i = 1; i <= tariffInMonthCostIsFixed; i++)
                {
                    if (tariff.TariffDetails != null)
                        foreach (var item in tariff.TariffDetails)
                        {
                            int? currentPrice = 0;
                            if (item.Start < i && i <= item.End)
                            {
                                if (tariff.TariffDetails.First().Price != null)
                                {
                                    currentPrice += item.Price;
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += item.Price;
                                    }
                                }
                                else
                                {
                                    currentPrice += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    if (tariff.StairCaseType == true)
                                    {
                                        costSoFar += currentPrice;
                                    }
                                    else
                                    {
                                        costSoFar += (int)(tariff.Coefficient * tariff.EntranceFee);
                                    }
                                }
                            }
                        }
                }

                // Here MonthlyDayPrice and MonthlyHourPrice only gate this path; the amounts come
                // from the ExtraMonthDayPrice and ExtraMonthHourPrice settings, which must exist
                // because First throws, and each is skipped when its value is null.
                if (tariff.MonthlyDayPrice != null && tariff.MonthlyHourPrice != null)
                {
                    var extraDayPrice = settings.Where(n => n.Name == "ExtraMonthDayPrice").First().Value;
                    if (extraDayPrice != null)
                    {
                        costSoFar = costSoFar + (monthLeftDays * int.Parse(extraDayPrice));
                    }
                    var extraHourPrice = settings.Where(n => n.Name == "ExtraMonthHourPrice").First().Value;
                    if (extraHourPrice != null)
                    {
                        costSoFar = costSoFar + (time.Hours * int.Parse(extraHourPrice));
                        // The per-minute charge is the hourly setting divided by 60 in integer
                        // division, e.g. 500 gives 8 per minute.
                        costSoFar = costSoFar + (time.Minutes * (int.Parse(extraHourPrice) / 60));
                    }

                    return costSoFar;
                }
                else
                {
                    #region GivenTariff

                    // The linked tariff id for the remainder is read from the
                    // SelectedWeekDailyTariff setting, not from MonthlyDailyTariffID; long.Parse
                    // throws on a non-numeric value.
                    string? weeklyMonthlyTariffID = settings.Where(n => n.Name == "SelectedWeekDailyTariff").First().Value;
                    if (weeklyMonthlyTariffID != null)
                    {
                        List<Tariff>? tariffs;
                        _tariffController.GetTariffs(long.Parse(weeklyMonthlyTariffID), null, null, null, out tariffs);
                        if (tariffs != null)
                        {
                            var lastTariff = tariffs.First();
                            DateTime firstDayCalculateUntil = start.AddDays(tariffInMonthCostIsFixed * 30);

                            costSoFar += CalculateDailyTariffAsync(lastTariff, settings, firstDayCalculateUntil, end);

                            return costSoFar;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }

                    #endregion
                }
            }
            else
            {
                return null;
            }

            #endregion
        }
    }

    #endregion
    /// <summary>
    /// The fee for a stay from start to end by the tariff's rules: its timing type, the entrance fee,
    /// the week-day weights when the tariff is weekly-typed, the Tax setting and rounding.
    /// </summary>
    public int? CalculatePrice(Tariff tariff, List<Setting> settings, DateTime start, DateTime end)
    {
        int? totalPrice;
        // Each calculator excludes the entrance fee, which is added here once; a null from a
        // calculator stays null through the fee, week-day and tax steps. Any TimingType other than
        // hourly, daily or weekly is priced as monthly.
        if (tariff.TimingType == (int)TariffTimingType.HourlyTariff)
        {
            totalPrice = CalculateHourlyTariffAsync(tariff, settings, start, end) + tariff.EntranceFee;
        }
        else if (tariff.TimingType == (int)TariffTimingType.DailyTariff)
        {
            totalPrice = CalculateDailyTariffAsync(tariff, settings, start, end) + tariff.EntranceFee;
        }
        else if (tariff.TimingType == (int)TariffTimingType.WeeklyTariff)
        {
            totalPrice = CalculateWeeklyTariffAsync(tariff, settings, start, end) + tariff.EntranceFee;
        }
        else
        {
            totalPrice = CalculateMonthlyTariffAsync(tariff, settings, start, end) + tariff.EntranceFee;
        }
        // Week-day weights use the original start and end, so even a daily or monthly stay is
        // split here into calendar-day pieces.
        if (tariff.WeeklyType == true)
        {
            totalPrice = CalculateWeekDaysImportance(CalculateDays(start, end), settings, totalPrice);
        }

        int Tax;
        // A Tax setting must exist or First throws; Convert.ToInt32 turns a null value into 0 and
        // throws on non-numeric text.
        Tax = Convert.ToInt32(settings.Where(n => n.Name == "Tax").First().Value);
        // Integer percentage, truncated: 11500 at Tax 9 adds 9 × 11500 / 100 = 1035, giving 12535
        // before rounding.
        totalPrice = totalPrice + (Tax * totalPrice / 100);

        totalPrice = Global.Round(totalPrice);
        return totalPrice;
    }

    /// <summary>
    /// The price of a reserve for a tariff over a time span, asked by the operator client before it books.
    /// </summary>
    [HttpGet(nameof(CalculateReserve))]
    public IResult CalculateReserve(long tariffID, DateTime start, DateTime end, [Header("token")] string token, out int? price)
    {
        price = null;
        // A non-null result from token validation is itself the failure response and is returned
        // unchanged, with price left null.
        var check = Global.ValidateToken(token, _Logger, out _);
        if (check != null)
            return check;
        if (start > end)
            return Results.BadRequest(Resources.InvalidStartDateAndEndDateRange);

        // Only a null settings list counts as failure, in which case the lookup's own response is
        // returned.
        check = _settingsController.GetSettings(null, out var settings);
        if (settings == null)
            return check;
        // A null tariff list means the lookup failed and its response is passed on; an empty list
        // means no such tariff and gives 404.
        check = _tariffController.GetTariffs(tariffID, null, null, null, out var tariffs);
        var tariff = tariffs?.FirstOrDefault();
        if (tariff == null)
            return tariffs == null ? check : Results.NotFound();

        price = CalculatePrice(tariff, settings, start, end);
        return Results.Ok();
    }

    /// <summary>
    /// Processes one plate or card read at a door and returns the traffic log written, or a failure
    /// with a user-facing message. Entry versus exit is decided by the holder's last log: none, or
    /// one whose Type is above 0, makes this pass an entry. Checks run in a fixed order: settings
    /// and parking, tariff, door parameters, door type, and only then black list, quota, credit or
    /// payment before AddTrafficLog.
    /// </summary>
    public Result<TrafficLog> Calculate(PlateInfo info)
    {
        var result = new Result<TrafficLog>();

        //Get List Of Settings In Start Of Calling Service
        _settingsController.GetSettings(null, out var settings);

        //Get Parking Information
        ParkingController parkingController = _parkingController;
        // Only the parking with id info.ParkingID is requested, and its first entry is used below.
        parkingController.GetParkings(null, info.ParkingID, null, null, null, out List<Parking>? parks);

        // Fresh controllers serve this call's lookups; log writes still go through the shared
        // _trafficLogController.
        TrafficLogController trafficLogController = new(_Logger);
        DeviceController deviceController = new(_Logger);
        CustomerController customerController = new(_Logger);

        LastTrafficLog? lastTraffic = null;
        //Get Last Log Based On Card Number
        if (info.CardNumber != null)
        {
            // The card number takes precedence over the plate when both are present.
            trafficLogController.GetLastTrafficLog(null, info.CardNumber, out lastTraffic);

        }
        //Get Last Log Based On Car Plate
        else
        {
            trafficLogController.GetLastTrafficLog(info.CarPlate, null, out lastTraffic);
        }

        if (lastTraffic != null)
        {
            // A last log with Type above 0 is an exit, so the vehicle is outside and this read is
            // handled as an entry.
            if (lastTraffic.Type > 0)
            {
                lastTraffic = null;
            }
        }
        // needPayment records whether the service chose the tariff itself; on exit it selects POS
        // or credit payment, and passed as isServerSide to AddTrafficLog it decides whether the
        // relay opens.
        bool needPayment = false;
        if (settings != null && parks != null && parks.Count > 0)
        {
            var park = parks.First();
            // First throws if no door in the parking has info.DoorID.
            var door = park.Doors!.First(n => n.ID == info.DoorID);


            #region Authenticate Information

            Minolin.ParkingManagement.Definition.Customer? customerInfo;
            // Looked up by plate and card; a null customer means the holder is treated as a
            // non-customer by every rule below.
            customerController.GetCustomer(info.CarPlate, info.CardNumber, out customerInfo);

            // A request carrying a tariff skips this block and keeps needPayment false. Otherwise
            // the tariff comes from today's reservation for a customer vehicle marked NeedReserve,
            // else from the customer's own tariff, else, for non-customers, from the
            // SelectedTariff setting.
            if (info.TariffID == null)
            {
                needPayment = true;
                if (customerInfo != null)
                {
                    customerController.GetCustomerVehicles(customerInfo.ID, out var customerVehicles);

                    if (customerVehicles != null && customerVehicles.Any(n => n.NeedReserve && (n.VehiclePlate == info.CarPlate || n.CardNumber == info.CardNumber)))
                    {
                        ReserveController reserveController = new(_Logger);
                        // DateTime.Today is passed as both bounds, so only reservations for today
                        // count, and the first one found supplies the tariff.
                        reserveController.GetReserves(null, null, null, null, DateTime.Today, DateTime.Today, customerInfo.ID, out List<Reserve>? reserves);
                        if (reserves != null && reserves.Count > 0)
                        {
                            // PlateInfo is a record, so with creates a copy carrying the tariff
                            // and the local variable is replaced; the caller's instance stays
                            // unchanged.
                            info = info with { TariffID = reserves.First().TariffID };
                        }
                        else
                        {
                            _Logger.AddLog("reserve not found", LoggingLevel.Important);
                            result.Message = (info.CardNumber ?? info.CarPlate) + "رزروی برای این پلاک یا کارت یافت نشد:";
                            return result;
                        }
                    }
                    else
                    {
                        info = info with { TariffID = customerInfo.TariffID };
                    }
                }
                else
                {
                    // When SelectedTariff has no value the tariff stays null and the check below
                    // refuses the pass; long.Parse throws on non-numeric text.
                    if (settings.Where(n => n.Name == "SelectedTariff").FirstOrDefault()?.Value != null)
                    {
                        info = info with { TariffID = long.Parse(settings.Where(n => n.Name == "SelectedTariff").First().Value!) }; ;
                    }
                }
            }
            // A zero tariff id is refused exactly like a missing one.
            if (info.TariffID == null || info.TariffID == 0)
            {
                _Logger.AddLog("TariffID Is Zero.", LoggingLevel.Important);
                result.Message = "تعرفه ای اختصاص داده نشده است";
                return result;
            }

            TariffController tariffController = new(_Logger);
            tariffController.GetTariffs(info.TariffID, null, null, null, out List<Tariff>? tariffs);
            var tariff = tariffs?.FirstOrDefault();
            if (tariff == null)
            {
                _Logger.AddLog("Tariff not found.", LoggingLevel.Important);
                result.Message = "تعرفه ای پیدا نشد";
                return result;
            }

            // Door device parameters are read through SqlWrapper under GetDoorDeviceParameter for
            // this door; they carry the plugin keys and the ipaddress, port and relayid values
            // used by OpenRelay and SendToPose, and at least one row is required for any pass.
            var res = SqlWrapper.ExecuteReader<DoorDeviceParameter>(new Dictionary<string, object> {
                { "DoorID", door.ID }
            }, _Logger, out var doorParameters, "GetDoorDeviceParameter");
            if (doorParameters == null || doorParameters.Count == 0)
            {
                _Logger?.AddLog("Get Door Device Parameter failed", LoggingLevel.Unimportant);
                result.Message = "دریافت پارامترهای درب با خطا مواجه شد";
                return result;
            }
            #endregion

            TrafficLog curTraffic;
            // No open entry: this pass is an entry, logged with Type 0 and the current time.
            if (lastTraffic == null)
            {
                curTraffic = new(0, DateTime.Now, customerInfo?.ID, info.CarPlate, 0, info.TariffID, null, info.CardNumber, null, info.UserID, null, info.DeviceID, null, info.Image, customerInfo?.Credit, info.ParkingID, null);
                #region Enter

                // Entries are accepted only at doors of Type 0; any other door type means an exit
                // without a recorded entry.
                if (door.Type != 0)
                {
                    result.Message = "ورود قبلی ثبت نشده است،امکان خروج نمی باشد";
                    _Logger?.AddLog("Cannot enter from exit door", LoggingLevel.Unimportant);
                    return result;
                }
                // Non-customers may enter only parkings of Type 0 or 2, after a black-list check
                // by plate; a card-only read skips the black list.
                if (customerInfo == null && (park.Type == 0 || park.Type == 2))
                {
                    if (info.CarPlate != null)
                    {
                        BlackListController blackListController = new(_Logger);
                        blackListController.GetBlackList(null, info.CarPlate, out List<BlackList>? blackLists);
                        if (blackLists != null && blackLists.Count > 0)
                        {
                            var blackList = blackLists.First();
                            // The black-list entry's own description becomes the refusal message,
                            // or an empty string when it has none.
                            result.Message = blackList.Description ?? ""; ;
                            _Logger?.AddLog("The Car is in black list.", LoggingLevel.Unimportant);
                            return result;
                        }
                    }
                    var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                    result.IsSuccess = logRes.IsSuccess;
                    result.Message = logRes.Message;
                    if (result.IsSuccess)
                    {
                        // The new row id from AddTrafficLog is copied into the returned record; on
                        // failure the record keeps id 0 and the log's message.
                        curTraffic = curTraffic with { ID = logRes.Value };
                        result.IsSuccess = true;
                    }
                    result.Value = curTraffic;

                    return result;
                }
                else
                {
                    // Customers may enter only parkings with Type above 0; customers at Type 0 and
                    // non-customers at other types reach the refusal at the end.
                    if (customerInfo != null && park.Type > 0)
                    {
                        // Counts the customer's vehicles already inside, i.e. whose last log is an
                        // entry with Type 0; lastTraffic is reused for these lookups.
                        int entrancedCarCount = 0;
                        customerController.GetCustomerVehicles(customerInfo.ID, out var customerVehicles);
                        foreach (CustomerVehicle item in customerVehicles)
                        {
                            trafficLogController.GetLastTrafficLog(item.VehiclePlate, item.CardNumber, out lastTraffic);
                            if (lastTraffic != null)
                            {
                                if (lastTraffic.Type == 0)
                                {
                                    entrancedCarCount++;
                                }
                            }
                        }
                        // Credit strictly above the entrance fee admits the vehicle when the quota
                        // allows; e.g. with AllowedVehiclesCount 2 and one vehicle inside, a
                        // second may enter but a third may not. A null credit or fee makes the
                        // comparison false and leads to the negative-credit rules.
                        if (customerInfo.Credit > tariff?.EntranceFee)
                        {

                            if (customerInfo.AllowedVehiclesCount > entrancedCarCount)
                            {

                                var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                result.IsSuccess = logRes.IsSuccess;
                                result.Message = logRes.Message;
                                if (result.IsSuccess)
                                {
                                    curTraffic = curTraffic with { ID = logRes.Value };
                                    result.IsSuccess = true;
                                }
                                result.Value = curTraffic;

                                return result;
                            }
                            else
                            {
                                result.Message = "تعداد وسیله های نقلیه پارک شده این مشتری از تعداد مجاز بیشتر است";
                                _Logger?.AddLog("Allowed Vehicles Count Exception", LoggingLevel.Unimportant);
                                return result;
                            }
                        }
                        // Otherwise entry depends on settings: NegativeCredit must be "true",
                        // ignoring case, and when CreditCheckMode is also "true" the credit may be
                        // low but not below 0; both settings must exist, as First throws.
                        if (settings.Where(n => n.Name == "NegativeCredit").First().Value?.Equals("true", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            if (settings.Where(n => n.Name == "CreditCheckMode").First().Value?.Equals("true", StringComparison.OrdinalIgnoreCase) == true)
                            {
                                if (customerInfo.Credit < 0)
                                {
                                    _Logger?.AddLog("Credit is lower than zero", LoggingLevel.Unimportant);
                                    result.Message = "باقی مانده شارژ از حد مجاز کمتر است";
                                    return result;
                                }
                                if (customerInfo.AllowedVehiclesCount > entrancedCarCount)
                                {

                                    var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                    result.IsSuccess = logRes.IsSuccess;
                                    result.Message = logRes.Message;
                                    if (result.IsSuccess)
                                    {
                                        curTraffic = curTraffic with { ID = logRes.Value };
                                        result.IsSuccess = true;
                                    }
                                    result.Value = curTraffic;

                                    return result;
                                }
                                else
                                {
                                    result.Message = "تعداد وسیله های نقلیه پارک شده این مشتری از تعداد مجاز بیشتر است";
                                    _Logger?.AddLog("Allowed Vehicles Count Exception", LoggingLevel.Unimportant);
                                    return result;
                                }
                            }
                            else
                            {
                                // Without CreditCheckMode only the vehicle quota is checked,
                                // whatever the credit.
                                if (customerInfo.AllowedVehiclesCount > entrancedCarCount)
                                {

                                    var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                    result.IsSuccess = logRes.IsSuccess;
                                    result.Message = logRes.Message;
                                    if (result.IsSuccess)
                                    {
                                        curTraffic = curTraffic with { ID = logRes.Value };
                                    }
                                    result.Value = curTraffic;

                                    return result;
                                }
                                else
                                {
                                    result.Message = "تعداد وسیله های نقلیه پارک شده این مشتری از تعداد مجاز بیشتر است";
                                    _Logger?.AddLog("Allowed Vehicles Count Exception", LoggingLevel.Unimportant);
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            result.Message = "باقی مانده شارژ از حد مجاز کمتر است";
                            _Logger?.AddLog("Customer credit is negative", LoggingLevel.Unimportant);
                            return result;
                        }

                    }
                    else
                    {
                        result.Message = "این پلاک یا شماره کارت امکان ورود ندارد." + (info.CarPlate ?? info.CardNumber);
                        _Logger?.AddLog("This car plate or card number can not enter", LoggingLevel.Important);
                        return result;
                    }
                }
                #endregion
            }
            else
            {
                // An open entry exists: this pass is an exit, logged with Type 1 and PaymentType
                // Unknown until a payment path sets it; a card-only read takes the plate from the
                // entry log.
                curTraffic = new(0, DateTime.Now, customerInfo?.ID, info.CarPlate ?? lastTraffic.CarPlate, 1, info.TariffID, null, info.CardNumber, null, info.UserID, (byte)PaymentType.Unknown, info.DeviceID, null, info.Image, customerInfo?.Credit, info.ParkingID, null);
                #region Exit

                // Exits are accepted only at doors of Type 1.
                if (door.Type != 1)
                {
                    result.Message = "خروج قبلی ثبت نشده است،امکان ورود نمی باشد";
                    _Logger?.AddLog("Cannot exit from enter door", LoggingLevel.Unimportant);
                    return result;
                }
                if (lastTraffic != null)
                {
                    // Stay length from the entry log to now, with the seconds dropped as the
                    // calculators also do.
                    TimeSpan time = DateTime.Now - lastTraffic.DateTime;
                    time = time.Add(-new TimeSpan(0, 0, time.Seconds));

                    double? timeManner = time.TotalMinutes;
                    // Stays up to CancellationTime minutes leave without charge; a null
                    // CancellationTime makes this comparison false, so every exit then goes to the
                    // free branch.
                    if (timeManner > tariff?.CancellationTime)
                    {
                        // Priced from the entry time to now with the tariff resolved above,
                        // including entrance fee, week-day weights, tax and rounding.
                        int? totalPrice = CalculatePrice(tariff, settings, lastTraffic.DateTime, DateTime.Now);

                        // needPayment true, tariff chosen by the service: non-customers pay at the
                        // door's POS terminal, customers pay from credit with the terminal
                        // covering any shortfall.
                        if (needPayment)
                        {
                            DeviceController deviceController1 = new(_Logger);
                            deviceController1.GetDevices(out var devices);

                            if (customerInfo == null && (park.Type == 0 || park.Type == 2))
                            {
                                if (devices != null)
                                {
                                    // The terminal is the device on this door whose TypeID equals
                                    // _PosType; the device list must have been fetched.
                                    var pos = devices.Where(n => n.DoorID == info?.DoorID && n.TypeID == _PosType).FirstOrDefault();
                                    if (pos != null)
                                    {
                                        // The exit is logged only after the terminal reports
                                        // success, so a failed payment writes no exit and the
                                        // vehicle stays recorded as inside.
                                        var sendResult = SendToPose(doorParameters, (float?)totalPrice);
                                        if (sendResult)
                                        {
                                            curTraffic = curTraffic with { PaymentType = (byte)PaymentType.Pos, TotalPrice = totalPrice };

                                            var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                            result.IsSuccess = logRes.IsSuccess;
                                            result.Message = logRes.Message;

                                            if (result.IsSuccess)
                                            {
                                                curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                                                // Pushes entry time, exit time and price to the
                                                // door's web view and blocks until the send
                                                // completes.
                                                SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, totalPrice.Value)).Wait();
                                            }
                                            result.Value = curTraffic;
                                            return result;
                                        }
                                        result.Message = "پرداخت موفقیت آمیز نبود";
                                        _Logger?.AddLog("Payment was not successful", LoggingLevel.Important);
                                        return result;
                                    }
                                    result.Message = "دستگاه پوز تعریف نشده است";
                                    _Logger?.AddLog("Pos is not defined", LoggingLevel.Warning);
                                    return result;
                                }
                                result.Message = "لیست دستگاه ها گرفته نشد";
                                _Logger?.AddLog("Devices list is null", LoggingLevel.Warning);
                                return result;
                            }
                            else
                            {
                                if (customerInfo != null && park.Type > 0)
                                {
                                    // When the price exceeds the credit, the terminal charges only
                                    // the difference and EditCustomerCredit receives the negated
                                    // current credit; e.g. price 12000 and credit 5000 send 7000
                                    // to the terminal, and 7000 is recorded as the exit's
                                    // TotalPrice.
                                    if (totalPrice > customerInfo?.Credit)
                                    {
                                        if (devices != null)
                                        {
                                            var pos = devices.Where(n => n.DoorID == info?.DoorID && n.TypeID == _PosType).FirstOrDefault();
                                            if (pos != null)
                                            {
                                                var sendResult = SendToPose(doorParameters, totalPrice - customerInfo.Credit);
                                                if (sendResult)
                                                {
                                                    customerController.EditCustomerCredit(customerInfo with { Credit = -customerInfo.Credit });
                                                    curTraffic = curTraffic with { PaymentType = (byte)PaymentType.Pos, TotalPrice = totalPrice - customerInfo.Credit };

                                                    var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                                    result.IsSuccess = logRes.IsSuccess;
                                                    result.Message = logRes.Message;
                                                    if (result.IsSuccess)
                                                    {
                                                        curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                                                        SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, totalPrice.Value)).Wait();

                                                    }
                                                    result.Value = curTraffic;
                                                    return result;
                                                }
                                                result.Message = "پرداخت موفقیت آمیز نبود";
                                                _Logger?.AddLog("Payment was not successful", LoggingLevel.Important);
                                                return result;
                                            }
                                            // With no terminal defined the result is marked
                                            // successful, yet no exit log is written and Value
                                            // stays unset.
                                            result.IsSuccess = true;
                                            result.Message = "دستگاه پوز تعریف نشده است";
                                            _Logger?.AddLog("در حالت اعتباری هزینه بیشتر از شارژ است و دستگاه پوز تعریف نشده است", LoggingLevel.Warning);
                                            return result;
                                        }
                                        result.Message = "لیست دستگاه ها گرفته نشد";
                                        _Logger?.AddLog("Devices list is null", LoggingLevel.Warning);
                                        return result;
                                    }
                                    else
                                    {

                                        // Credit covers the price: the local record's credit drops
                                        // by the price and EditCustomerCredit receives the negated
                                        // price; e.g. credit 20000 and price 12535 leave 7465 in
                                        // customerInfo.
                                        if (customerInfo != null && totalPrice != null)
                                        {
                                            customerInfo = customerInfo with { Credit = customerInfo.Credit - (int)totalPrice };
                                            bool editCustomerResult = customerController.EditCustomerCredit(customerInfo with { Credit = -(int)totalPrice });

                                            // The exit is logged only after the credit edit
                                            // reports success.
                                            if (editCustomerResult == true)
                                            {
                                                curTraffic = curTraffic with { PaymentType = (byte)PaymentType.Credit, TotalPrice = totalPrice };

                                                var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                                result.IsSuccess = logRes.IsSuccess;
                                                result.Message = logRes.Message;

                                                if (result.IsSuccess)
                                                {
                                                    curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                                                    SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, totalPrice.Value)).Wait();
                                                }
                                                result.Value = curTraffic;
                                                return result;
                                            }
                                            else
                                            {
                                                result.Message = "به روز رسانی شارژ مشتری با موفقیت انجام نشد";
                                                _Logger?.AddLog("Customer credit update failed", LoggingLevel.Important);
                                                return result;
                                            }
                                        }
                                        else
                                        {
                                            result.Message = "";
                                            _Logger?.AddLog("مشتری پیدا نشد", LoggingLevel.Important);
                                            return result;
                                        }
                                    }
                                }
                                else
                                {
                                    result.Message = "شرایط خروج محرز نشد";
                                    _Logger?.AddLog("Exit door type failed", LoggingLevel.Unimportant);
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            // needPayment false, tariff supplied by the caller: a non-customer's
                            // pass needs a PaymentType in the request, which is recorded with the
                            // price as given and contacts no terminal.
                            if (customerInfo == null && (park.Type == 0 || park.Type == 2))
                            {
                                if (info.PaymentType != null)
                                {
                                    curTraffic = curTraffic with { TotalPrice = totalPrice, PaymentType = info.PaymentType };

                                    var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                    result.IsSuccess = logRes.IsSuccess;
                                    result.Message = logRes.Message;

                                    if (result.IsSuccess)
                                    {
                                        curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                                        SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, totalPrice.Value)).Wait();
                                    }
                                    result.Value = curTraffic;
                                    return result;
                                }
                                result.Message = "شرایط خروج محرز نشد";
                                _Logger?.AddLog("Exit door type failed", LoggingLevel.Unimportant);
                                return result;
                            }
                            else
                            {
                                // Customers must have credit at least equal to the price; this
                                // path has no terminal fallback.
                                if (customerInfo != null && park?.Type > 0)
                                {
                                    if (totalPrice > customerInfo?.Credit)
                                    {
                                        result.Message = "اعتبار کافی نیست";
                                        _Logger?.AddLog("Exit door type failed", LoggingLevel.Unimportant);
                                        return result;
                                    }
                                    else
                                    {
                                        if (customerInfo != null && totalPrice != null)
                                        {
                                            customerInfo = customerInfo with { Credit = customerInfo.Credit - (int)totalPrice };
                                            bool editCustomerResult = customerController.EditCustomerCredit(customerInfo with { Credit = -(int)totalPrice });

                                            if (editCustomerResult == true)
                                            {
                                                curTraffic = curTraffic with { PaymentType = (byte)PaymentType.Credit, TotalPrice = totalPrice };

                                                var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                                                result.IsSuccess = logRes.IsSuccess;
                                                result.Message = logRes.Message;

                                                if (result.IsSuccess)
                                                {
                                                    curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                                                    SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, totalPrice.Value)).Wait();

                                                }
                                                result.Value = curTraffic;
                                                return result;
                                            }
                                            else
                                            {
                                                result.Message = "به روز رسانی شارژ مشتری با موفقیت انجام نشد";
                                                _Logger?.AddLog("Customer credit update failed", LoggingLevel.Important);
                                                return result;
                                            }
                                        }
                                        else
                                        {
                                            result.Message = "مشتری پیدا نشد";
                                            _Logger?.AddLog("Customer did not found", LoggingLevel.Important);
                                            return result;
                                        }
                                    }

                                }
                                else
                                {
                                    result.Message = "شرایط خروج محرز نشد";
                                    _Logger?.AddLog("Exit door type failed", LoggingLevel.Unimportant);
                                    return result;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Within the cancellation time a fresh exit record is built, no payment or
                        // credit change happens, and the web view is sent a price of 0.
                        curTraffic = new(0, DateTime.Now, customerInfo?.ID, info.CarPlate ?? lastTraffic.CarPlate, 1, info.TariffID, 0, info.CardNumber, null, info.UserID, null, info.DeviceID, null, info.Image, customerInfo?.Credit, info.ParkingID, null);
                        _Logger?.AddLog("Total time is lower than cancellation time", LoggingLevel.Warning);

                        var logRes = AddTrafficLog(curTraffic, doorParameters, needPayment);
                        result.IsSuccess = logRes.IsSuccess;
                        result.Message = logRes.Message;

                        if (result.IsSuccess)
                        {
                            curTraffic = curTraffic with { ID = logRes.Value, Duration = time };

                            SocketListener.SendWebViewAsync(info!.DoorID, new(lastTraffic.DateTime, DateTime.Now, 0)).Wait();
                        }
                        result.Value = curTraffic;
                        return result;
                    }
                    #endregion
                }
                else
                {
                    result.Message = "لاگ ورود پیدا نشد";
                    _Logger?.AddLog("Last log not found.", LoggingLevel.Important);
                    return result;
                }
            }
        }
        else
        {
            // Missing settings or an unmatched parking id stop the pass with nothing written.
            result.Message = "اطلاعات لازم برای پردازش گرفته نشد";
            _Logger?.AddLog("Essential information did not received", LoggingLevel.Important);
            return result;
        }

    }


    #region Tools
    /// <summary>
    /// Writes the log through the shared controller and treats an id of 0 as failure, leaving
    /// IsSuccess false and Value 0. On success an entry with Type 0 takes one free place from the
    /// parking and any other type gives one back; the relay then opens only when isServerSide is
    /// true, and relay errors are handled inside OpenRelay without changing the result.
    /// </summary>
    private Result<long> AddTrafficLog(TrafficLog trafficLog, List<DoorDeviceParameter> parameters, bool isServerSide)
    {
        _trafficLogController.AddTrafficLog(trafficLog, out long id);

        var result = new Result<long>();
        if (id != 0)
        {
            result.IsSuccess = true;
            result.Value = id;

            if (trafficLog.Type == 0)
            {
                new ParkingController(_Logger).DecreaseParkingFreeCapacity(trafficLog.ParkingID);
            }
            else
            {
                new ParkingController(_Logger).IncreaseParkingFreeCapacity(trafficLog.ParkingID);
            }
            if (isServerSide)
            {
                OpenRelay(parameters);
            }

            return result;
        }

        return result;

    }

    /// <summary>
    /// Splits start to end into calendar-day pieces: the first runs to the midnight after start,
    /// each next covers a whole day, and the last stops at end. E.g. 22:00 on one day to 03:00 two
    /// days later gives 22:00–24:00, 00:00–24:00 and 00:00–03:00; start equal to end gives one
    /// empty piece.
    /// </summary>
    private static List<Day> CalculateDays(DateTime start, DateTime end)
    {
        var calculatedDays = new List<Day>();

        DateTime firstEnd = start.Date.AddHours(24);

        calculatedDays.Add(new() { Start = start, End = end < firstEnd ? end : firstEnd });
        while (firstEnd < end)
        {
            // firstEnd is always a midnight here, so nextEnd is the following midnight.
            var nextEnd = firstEnd.Date.AddHours(24);

            calculatedDays.Add(new() { Start = firstEnd, End = end < nextEnd ? end : nextEnd });

            firstEnd = nextEnd;

        }

        return calculatedDays;
    }

    /// <summary>
    /// Opens the door's relay through the first IRelayPlugIn whose key matches a PluginKey among
    /// the door parameters, passing that plugin's ipaddress, port and relayid values. Any
    /// exception, such as a missing parameter or a non-numeric port, is logged and swallowed, so a
    /// relay failure leaves the traffic log already written in place.
    /// </summary>
    private void OpenRelay(List<DoorDeviceParameter>? parameters)
    {

        try
        {
            if (parameters != null)
            {
                // Grouping by PluginKey serves only to test which plugin keys this door has.
                var keys = parameters.GroupBy((n) => n.PluginKey);

                var plugIn = Global.PlugInManager?.PlugIns[typeof(IRelayPlugIn)];
                var data = plugIn?.FirstOrDefault(n => keys.Any(m => m.Key == n.Key));
                if (data != null)
                {

                    var currentData = parameters.Where(n => n.PluginKey == data.Value.Key);
                    ((IRelayPlugIn?)data.Value.Value)?.Open(currentData.First(n => n.Key == "ipaddress").ParameterValue!, int.Parse(currentData.First(n => n.Key == "port").ParameterValue!), byte.Parse(currentData.First(n => n.Key == "relayid").ParameterValue!));
                }
            }
        }
        catch (Exception ex)
        {
            _Logger?.AddLog("عملیات باز کردن رله با خطا مواجه شد", ex, LoggingLevel.Important);
        }

    }

    /// <summary>
    /// Sends the price to the door's LAN POS plugin, matched the same way as in OpenRelay, and
    /// blocks on the reply; only a ResultCode of 0 counts as paid. A null price, no parameters, no
    /// matching plugin or any exception returns false, the last after logging.
    /// </summary>
    private bool SendToPose(List<DoorDeviceParameter>? parameters, float? price)
    {
        if (price != null)
        {
            try
            {
                if (parameters != null)
                {
                    var keys = parameters.GroupBy((n) => n.PluginKey);
                    var plugIn = Global.PlugInManager?.PlugIns[typeof(ILanPosPlugIn)];
                    var data = plugIn?.FirstOrDefault(n => keys.Any(m => m.Key == n.Key));
                    if (data != null)
                    {
                        var currentData = parameters.Where(n => n.PluginKey == data.Value.Key);

                        // The price is cast to int before sending, dropping any fraction, and
                        // .Result blocks the request thread until the terminal answers.
                        var response = ((ILanPosPlugIn?)data.Value.Value)?.SendPrice(currentData.First(n => n.Key == "ipaddress").ParameterValue!, int.Parse(currentData.First(n => n.Key == "port").ParameterValue!), (int)price).Result;
                        if (response?.ResultCode == 0)
                            return true;
                        return false;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                _Logger?.AddLog("عملیات پرداخت وجه با خطا مواجه شد", ex, LoggingLevel.Important);
                return false;
            }
        }
        return false;

    }

    #endregion

}
