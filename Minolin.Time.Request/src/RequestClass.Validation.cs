/*
 * Validates vacation, mission and overwork requests against the law settings of the user named by
 * the request's first target. Each method returns a tuple of an ErrorType and a string argument
 * for the message, usually the broken limit as a number or as hours:minutes, or NoError with an
 * empty string. Checks run in a fixed order, and the first one that fails is returned. Settings
 * supplies law tables looked up by date, and ProcessClass turns the request range into work
 * groups, law profiles or calendar days. CommonQueriesTableAdapter answers count and lookup
 * queries, and isSurvey skips many of the checks.
 */
using Minolin.Time.Framework;
using Minolin.Time.Process;
using System;
using System.Linq;
using static Minolin.Time.Process.RequestType;

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        #region Validation

        /// <summary>
        /// Only RequestTargets[0] decides the user, so a request needs at least one target, and
        /// StartDate and EndDate are read through .Value on most paths.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateVacation(Request request, bool isSurvey)
        {
            Settings settings = new Settings(request.RequestTargets[0].UserID);

            // These are the laws in force on the submission date, used only for the application
            // and report window checks below.
            var laws = settings.GetCurrentLaws(request.RequestDate.Date);
            // The same LawUtility classifies the "other" vacation subtypes further down and is
            // passed into ProcessLaws.
            LawUtility lawUtility = new LawUtility(LawType.All);

            // Both stay null for subtypes 80 and 83, and the branches for those subtypes never
            // read them.
            System.Collections.Generic.List<ProcessedWorkGroup> processedWorkGroups = null;
            System.Collections.Generic.List<LawProfile> profiles = null;

            if (request.RequestSubTypeID != 80 && request.RequestSubTypeID != 83)
            {
                // The submission window is not enforced for subtypes 50, -10011 and 70, nor when
                // isSurvey is true.
                if (
                    (request.RequestSubTypeID != 50) &&
                    (request.RequestSubTypeID != -10011) &&
                    (request.RequestSubTypeID != 70) &&
                    !isSurvey)
                {
                    // Law 500 switches the window on, and laws 501 and 502 give its day limits.
                    if ((bool)laws[500])
                    {
                        // This rejects an application made too few days ahead. With laws[501] = 3
                        // and a request made on day 10, a start on day 12 gives a gap of 2, which
                        // is 3 or less, so it is rejected; a start on day 14 (gap 4) passes.
                        if (request.RequestDate.Date < request.StartDate.Value.Date && (request.StartDate.Value.Date - request.RequestDate.Date).Days <= (int)laws[501])
                        {
                            return Tuple.Create(ErrorType.ExcessiveVacationApplication, laws[501].ToString());
                        }

                        // This rejects a late report. An end on day 5 reported on day 9 with
                        // laws[502] = 3 gives 4 > 3, so it is rejected.
                        if (request.RequestDate.Date > request.EndDate.Value.Date && (request.RequestDate.Date - request.EndDate.Value.Date).Days > (int)laws[502])
                        {
                            return Tuple.Create(ErrorType.ExcessiveVacationReport, laws[502].ToString());
                        }
                    }
                }

                // Work groups cover the request's dates, with the day after the end date passed as
                // the upper bound.
                processedWorkGroups = ProcessClass.ProcessWorkGroups(request.RequestTargets[0].UserID, request.StartDate.Value.Date, request.EndDate.Value.Date.AddDays(+1));
                // Later checks apply Any over every returned profile for on/off switches, while
                // numeric limits come from profiles[0] alone.
                profiles = ProcessClass.ProcessLaws(request.RequestTargets[0].UserID, processedWorkGroups, lawUtility, settings);
            }

            var monthLaws = settings.GetCurrentMonthLaws(request.RequestDate.Date);
            // This is the rightful vacation already spent by the user up to the request date, and
            // it is added to the new request's duration below.
            var spentDuration = ProcessClass.GetSpentRightfulVacation(request.RequestTargets[0].UserID, request.RequestDate);
            // The call is made with all four out values discarded.
            settings.GetCurrentMonth(request.RequestDate.Date, out _, out _, out _, out _);

            // With an allowance of 20h in monthLaws[2], 18h already spent and a new 3h request,
            // the total is 21h > 20h, so the request is rejected with "20:0".
            if (request.RequestSubTypeID == 10)
            {
                var rightfulDaily = (TimeSpan)monthLaws[2];
                if (spentDuration + (request.EndDate.Value - request.StartDate.Value) > rightfulDaily)
                {
                    return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, $"{rightfulDaily.TotalHours}:{rightfulDaily.Minutes}");
                }

                // Subtype 10 passes through the processing block above, so profiles is filled
                // here; one profile with switch 10 off is enough to reject.
                if (profiles.Any(n => !(bool)n.Detail[10]))
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }
            }
            else if (request.RequestSubTypeID == 30)
            {
                // Subtype 30 checks the same monthLaws[2] allowance and returns the same error
                // type as subtype 10.
                var rightfulHourly = (TimeSpan)monthLaws[2];
                if (spentDuration + (request.EndDate.Value - request.StartDate.Value) > rightfulHourly)
                {
                    return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, $"{rightfulHourly.TotalHours}:{rightfulHourly.Minutes}");
                }

                if (profiles.Any(n => !(bool)n.Detail[30]))
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }

                if (!isSurvey)
                {
                    var hourlyVacation = request.EndDate.Value - request.StartDate.Value;
                    // The per-request cap comes from entry 31 of the first profile only.
                    var maximumVacationValue = (TimeSpan)profiles[0].Detail[31];
                    // A single-day request is compared as a whole. A multi-day request compares
                    // two pieces: start time to 23:59:59, and midnight to end time. With a 4h cap,
                    // 21:00 to 02:00 next day gives 2:59:59 and 2:00, so both pass.
                    if (request.StartDate.Value.Date == request.EndDate.Value.Date)
                    {
                        if (hourlyVacation > maximumVacationValue)
                        {
                            return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumVacationValue.TotalHours}:{maximumVacationValue.Minutes}");
                        }
                    }
                    else
                    {
                        var limit = TimeSpan.Parse("23:59:59");
                        if (limit - request.StartDate.Value.TimeOfDay > maximumVacationValue)
                        {
                            return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumVacationValue.TotalHours}:{maximumVacationValue.Minutes}");
                        }

                        if (request.EndDate.Value.TimeOfDay > maximumVacationValue)
                        {
                            return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumVacationValue.TotalHours}:{maximumVacationValue.Minutes}");
                        }
                    }
                }
            }
            else if (request.RequestSubTypeID == 70)
            {
                // In survey mode, subtype 70 needs a parent request of subtype 320 for the user on
                // the day before the start, and a null result rejects it.
                if (isSurvey)
                {
                    if (new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetParentRequestID(320, request.StartDate.Value.Date.AddDays(-1), request.RequestTargets[0].UserID) == null)
                    {
                        return Tuple.Create(ErrorType.DerivedReportViloation, string.Empty);
                    }
                }
                else
                {
                    // Outside survey, laws in force on the start date give switch 70 and the hour
                    // limit 71.
                    var monthLawsDerived = settings.GetCurrentLaws(request.StartDate.Value.Date);
                    if (!(bool)monthLawsDerived[70])
                    {
                        return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                    }

                    // With laws[71] = 4, a 4h30 request is 270 minutes, more than 240, so it is
                    // rejected with "4:00".
                    if ((request.EndDate.Value - request.StartDate.Value).TotalMinutes > ((int)monthLawsDerived[71] * 60))
                    {
                        return Tuple.Create(ErrorType.DerivedMaximumTimeViloation, $"{(int)monthLawsDerived[71]}:{"00"}");
                    }
                }
            }
            else if ((request.RequestSubTypeID == 80) && isSurvey)
            {
                var viketLaws = settings.GetCurrentLaws(request.StartDate.Value.Date);
                var adapter = new RequestDataSetTableAdapters.CommonQueriesTableAdapter();
                var maritalStatusId = adapter.GetMaritalStatus(request.RequestTargets[0].UserID);
                // Only marital status id 1 passes; any other value, including null, is rejected.
                if (maritalStatusId != 1)
                {
                    return Tuple.Create(ErrorType.MarriedInformationUndefined, string.Empty);
                }

                if (!(bool)viketLaws[80])
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }

                // A GetGender result of true uses limit 81; false or null uses limit 82.
                if (adapter.GetGender(request.RequestTargets[0].UserID) == true)
                {
                    // Days counts whole elapsed days, so 1 Jan 08:00 to 4 Jan 08:00 is 3.
                    if ((request.EndDate.Value - request.StartDate.Value).Days > (int)viketLaws[81])
                    {
                        return Tuple.Create(ErrorType.NightVacationDurationExceeded, viketLaws[81].ToString());
                    }
                }
                else
                {
                    if ((request.EndDate.Value - request.StartDate.Value).Days > (int)viketLaws[82])
                    {
                        return Tuple.Create(ErrorType.NightVacationDurationExceeded, viketLaws[82].ToString());
                    }
                }
            }
            else if (request.RequestSubTypeID == 83)
            {
                if (isSurvey)
                {
                    // In survey mode, subtype 83 needs a parent of subtype 80 on the day before
                    // the start.
                    if (new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetParentRequestID(80, request.StartDate.Value.Date.AddDays(-1), request.RequestTargets[0].UserID) == null)
                    {
                        return Tuple.Create(ErrorType.DependentReportViolation, string.Empty);
                    }
                }
                else
                {
                    var monthLawsDerived = settings.GetCurrentLaws(request.StartDate.Value.Date);
                    if (!(bool)monthLawsDerived[83])
                    {
                        return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                    }

                    var maritalStatusId = new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetMaritalStatus(request.RequestTargets[0].UserID);
                    if (maritalStatusId != 1)
                    {
                        return Tuple.Create(ErrorType.MarriedInformationUndefined, string.Empty);
                    }

                    var maximumValue = (TimeSpan)monthLawsDerived[84];
                    // Only times of day are compared and the dates are ignored, so 1st 09:00 to
                    // 3rd 11:00 counts as 2h against the maximum.
                    if (request.EndDate.Value.TimeOfDay - request.StartDate.Value.TimeOfDay > maximumValue)
                    {
                        return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumValue.TotalHours}:{maximumValue.Minutes}");
                    }

                    // Law 85 is scaled by 30 days, so a value of 2 allows 60 elapsed days.
                    var maximunDays = (int)monthLawsDerived[85] * 30;
                    if ((request.EndDate.Value - request.StartDate.Value).Days > maximunDays)
                    {
                        return Tuple.Create(ErrorType.NightVacationDurationExceeded, maximunDays.ToString());
                    }
                }
            }
            else if (lawUtility.IsOtherDailyVacation(request.RequestSubTypeID))
            {
                // For other daily subtypes, profile details are keyed by the subtype ID: the ID
                // itself is the switch, ID+1 is the day limit and ID+2 is the count limit.
                if (profiles.Any(n => !(bool)n.Detail[request.RequestSubTypeID]))
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }
                if (!isSurvey)
                {
                    var maximumDays = (int)profiles[0].Detail[request.RequestSubTypeID + 1];
                    // The span is counted inclusively, so a start and end on the same date count
                    // as 1 day.
                    if ((request.EndDate.Value - request.StartDate.Value).Days + 1 > maximumDays)
                    {
                        return Tuple.Create(ErrorType.DerivedMaximumTimeViloation, maximumDays.ToString());
                    }
                    var unitType = new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetLawUnitType(request.RequestSubTypeID);
                    DateTime? fromDate = null, toDate = null;
                    // The counting period is based on today's Shamsi date, not on the request
                    // dates.
                    Solmevel.Localization.ShamsiDate date = Solmevel.Localization.ShamsiDate.Today;
                    switch (unitType)
                    {
                        case 6:
                            // Unit 6 spans seven days, from today minus DayOfWeek to six days
                            // later.
                            fromDate = date.ToDateTime().AddDays(-date.DayOfWeek);
                            toDate = fromDate.Value.AddDays(6);
                            break;
                        case 7:
                            date.Day = 1;
                            fromDate = date.ToDateTime();
                            // Months 1 to 6 have 31 days, months 7 to 11 have 30, and month 12 has
                            // 30 in a leap year or else 29.
                            date.Day = (byte)(date.Month < 7 ? 31 : date.Month < 12 ? 30 : date.IsLeap ? 30 : 29);
                            toDate = date.ToDateTime();
                            break;
                        case 8:
                            // Unit 8 covers the whole current Shamsi year, ending on day 365 or
                            // 366.
                            date.DayOfYear = 1;
                            fromDate = date.ToDateTime();
                            date.DayOfYear = (ushort)(date.IsLeap ? 366 : 365);
                            toDate = date.ToDateTime();
                            break;
                        case 9:
                            // Unit 9, like any unit type not listed, leaves both bounds null.
                            fromDate = null;
                            toDate = null;
                            break;
                    }
                    var currentOtherVacationCount = new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetOtherVacationCount(toDate, fromDate, request.RequestSubTypeID);
                    var maximumCount = (int)profiles[0].Detail[request.RequestSubTypeID + 2];
                    // The request is rejected once the existing count has reached the limit, so
                    // with a limit of 2 and two prior uses, a third is refused. Unit types other
                    // than 6 to 9 return no error here.
                    if (currentOtherVacationCount >= maximumCount)
                    {
                        if (unitType == 6)
                        {
                            return Tuple.Create(ErrorType.LawProfileOtherCountExceedWeek, maximumCount.ToString());
                        }
                        if (unitType == 7)
                        {
                            return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, maximumCount.ToString());
                        }
                        if (unitType == 8)
                        {
                            return Tuple.Create(ErrorType.LawProfileOtherCountExceedYear, maximumCount.ToString());
                        }
                        if (unitType == 9)
                        {
                            return Tuple.Create(ErrorType.LawProfileOtherCountExceedTotal, maximumCount.ToString());
                        }
                    }
                }
            }
            else if (lawUtility.IsOtherHourlyVacation(request.RequestSubTypeID))
            {
                // Other hourly subtypes use the same profile layout, with ID+1 as an hour limit.
                if (profiles.Any(n => !(bool)n.Detail[request.RequestSubTypeID]))
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }

                if (!isSurvey)
                {
                    // With a limit of 3, a request of 3h15 is 3.25 > 3, so it is rejected with
                    // "3:0".
                    if ((request.EndDate.Value - request.StartDate.Value).TotalHours > (int)profiles[0].Detail[request.RequestSubTypeID + 1])
                    {
                        TimeSpan maximum = TimeSpan.FromHours((int)profiles[0].Detail[request.RequestSubTypeID + 1]);
                        return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximum.TotalHours}:{maximum.Minutes}");
                    }

                    var unitType = new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetLawUnitType(request.RequestSubTypeID);
                    DateTime? fromDate = null, toDate = null;
                    Solmevel.Localization.ShamsiDate date = Solmevel.Localization.ShamsiDate.Today;
                    switch (unitType)
                    {
                        case 5:
                            // Unit 5 counts only today.
                            fromDate = DateTime.Today;
                            toDate = DateTime.Today;
                            break;
                        case 6:
                            fromDate = date.ToDateTime().AddDays(-date.DayOfWeek);
                            toDate = fromDate.Value.AddDays(6);
                            break;
                        case 7:
                            date.Day = 1;
                            fromDate = date.ToDateTime();
                            date.Day = (byte)(date.Month < 7 ? 31 : date.Month < 12 ? 30 : date.IsLeap ? 30 : 29);
                            toDate = date.ToDateTime();
                            break;
                    }
                    var currentOtherVacationCount = new RequestDataSetTableAdapters.CommonQueriesTableAdapter().GetOtherVacationCount(toDate, fromDate, request.RequestSubTypeID);
                    var maximumCount = (int)profiles[0].Detail[request.RequestSubTypeID + 2];
                    if (currentOtherVacationCount >= maximumCount)
                    {
                        // The count limit is reported as a number of hours in the message.
                        var maximumDuration = TimeSpan.FromHours(maximumCount);
                        if (unitType == 5)
                        {
                            return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumDuration.TotalHours}:{maximumDuration.Minutes}");
                        }
                        if (unitType == 6)
                        {
                            return Tuple.Create(ErrorType.LawProfileOtherCountExceedWeek, $"{maximumDuration.TotalHours}:{maximumDuration.Minutes}");
                        }
                        if (unitType == 7)
                        {
                            return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, $"{maximumDuration.TotalHours}:{maximumDuration.Minutes}");
                        }
                    }
                }
            }
            // This is reached when no check fails, including for subtypes that match none of the
            // branches.
            return Tuple.Create(ErrorType.NoError, string.Empty);
        }

        /// <summary>
        /// Mission requests are checked only outside survey; in survey mode the method always
        /// returns NoError.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateMission(Request request, bool isSurvey)
        {
            if (!isSurvey)
            {
                Settings settings = new Settings(request.RequestTargets[0].UserID);

                var requestDateLaws = settings.GetCurrentLaws(request.RequestDate.Date);
                var startTimeLaws = settings.GetCurrentLaws(request.StartDate.Value.Date);

                LawUtility lawUtility = new LawUtility(LawType.All);

                // Subtype 300 and hourly missions require switch 300 in the laws of the start
                // date.
                if ((request.RequestSubTypeID == 300 || lawUtility.IsHourlyMission(request.RequestSubTypeID)) && !(bool)startTimeLaws[300])
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }

                if (request.RequestSubTypeID == 320 || lawUtility.IsDailyMission(request.RequestSubTypeID))
                {
                    if (!(bool)startTimeLaws[320])
                    {
                        return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                    }

                    var adapter = new RequestDataSetTableAdapters.CommonQueriesTableAdapter();
                    // The month is taken from the request date, and only its first two out values
                    // are used as the counting range.
                    settings.GetCurrentMonth(request.RequestDate.Date, out DateTime fromDate, out DateTime toDate, out _, out _);
                    var usageCount = adapter.GetTotalDailyMissionDays(fromDate, toDate);
                    // A null total skips the check. With 8 days already used, a new request
                    // spanning 3 days and laws[322] = 10, the total is 11 > 10, so it is rejected.
                    if (usageCount.HasValue && ((usageCount.Value + (request.EndDate.Value - request.StartDate.Value).Days) > (int)startTimeLaws[322]))
                    {
                        return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, startTimeLaws[322].ToString());
                    }
                }

                if ((bool)requestDateLaws[505])
                {
                    // The comparison is strictly less than, so a gap equal to laws[506] passes
                    // here, unlike the vacation check.
                    if (request.RequestDate.Date < request.StartDate.Value.Date && (request.StartDate.Value.Date - request.RequestDate.Date).Days < (int)requestDateLaws[506])
                    {
                        return Tuple.Create(ErrorType.ExcessiveVacationApplication, requestDateLaws[506].ToString());
                    }
                    if (request.RequestDate.Date > request.EndDate.Value.Date && (request.RequestDate - request.EndDate.Value.Date).Days > (int)requestDateLaws[507])
                    {
                        return Tuple.Create(ErrorType.ExcessiveVacationReport, requestDateLaws[507].ToString());
                    }
                }
            }

            return Tuple.Create(ErrorType.NoError, string.Empty);
        }

        /// <summary>
        /// Overwork requests are checked only outside survey.
        /// </summary>
        private static Tuple<ErrorType, string> ValidateOverWork(Request request, bool isSurvey)
        {
            if (!isSurvey)
            {
                Settings settings = new Settings(request.RequestTargets[0].UserID);

                var requestDateLaws = settings.GetCurrentLaws(request.RequestDate.Date);
                var startTimeLaws = settings.GetCurrentLaws(request.StartDate.Value.Date);

                if (!(bool)startTimeLaws[100])
                {
                    return Tuple.Create(ErrorType.LawProfileVacationViolation, string.Empty);
                }

                if ((bool)requestDateLaws[515])
                {
                    // When law 515 is on, any overwork request made before its start date is
                    // rejected, whatever the gap.
                    if (request.RequestDate.Date < request.StartDate.Value.Date)
                    {
                        return Tuple.Create(ErrorType.ExcessiveOverWorkApplication, string.Empty);
                    }

                    if (request.RequestDate.Date > request.EndDate.Value.Date && (request.RequestDate.Date - request.EndDate.Value.Date).Days > (int)requestDateLaws[516])
                    {
                        return Tuple.Create(ErrorType.ExcessiveVacationReport, requestDateLaws[516].ToString());
                    }
                }

                // The duration is the whole span from start to end and may cross midnight.
                TimeSpan overWork = (request.EndDate.Value - request.StartDate.Value);

                // Unlike the vacation path, work groups here use the end date itself as the upper
                // bound.
                var processedWorkGroups = ProcessClass.ProcessWorkGroups(request.RequestTargets[0].UserID, request.StartDate.Value.Date, request.EndDate.Value.Date);
                var employmentStatus = ProcessClass.ProcessEmploymentStatuses(request.RequestTargets[0].UserID, request.StartDate.Value.Date, request.EndDate.Value.Date);
                var calendarDayItem = ProcessClass.ProcessCalendarDays(processedWorkGroups, employmentStatus, request.RequestTargets[0].UserID, settings);

                TimeSpan maximumDaily;
                // Only the first calendar day's holiday type chooses the daily cap: type 2 uses
                // law 353, type 3 uses law 373, and any other type uses law 102.
                if (calendarDayItem[0].HolidayTypeID == 2)
                {
                    maximumDaily = (TimeSpan)startTimeLaws[353];
                }
                else if (calendarDayItem[0].HolidayTypeID == 3)
                {
                    maximumDaily = (TimeSpan)startTimeLaws[373];
                }
                else
                {
                    maximumDaily = (TimeSpan)startTimeLaws[102];
                }

                if (maximumDaily < overWork)
                {
                    return Tuple.Create(ErrorType.VacationDurationExceeded, $"{maximumDaily.TotalHours}:{maximumDaily.Minutes}");
                }

                if ((bool)startTimeLaws[617])
                {
                    // With laws[618] = 30 and 20 minutes of overwork, the request is rejected with
                    // "0.5:30", because TotalHours is fractional.
                    if (overWork.TotalMinutes < (int)startTimeLaws[618])
                    {
                        TimeSpan minimum = TimeSpan.FromMinutes((int)startTimeLaws[618]);
                        return Tuple.Create(ErrorType.VacationDurationExceeded, $"{minimum.TotalHours}:{minimum.Minutes}");
                    }
                }

                // Law 103 is a whole number of hours; with a value of 8, an overwork of 8h01 is
                // rejected with "8:0".
                if ((default(TimeSpan) + overWork).TotalHours > (int)startTimeLaws[103])
                {
                    TimeSpan maximum = TimeSpan.FromHours((int)startTimeLaws[103]);
                    return Tuple.Create(ErrorType.RightfulDailyVacationExceeded, $"{maximum.TotalHours}:{maximum.Minutes}");
                }
            }

            return Tuple.Create(ErrorType.NoError, string.Empty);
        }

        #endregion
    }
}
