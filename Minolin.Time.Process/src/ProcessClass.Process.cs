/*
 * Classifies one user's attendance over a date range and carries the leave, overtime and mission
 * balances from day to day. Process asks CreateOccuredItems for the calendar days, shifts and
 * special times. It seeds its running counters from the stored row for the day before the range,
 * or by prorating the law profile. It then makes ordered passes: mission budgets per day, rules
 * per shift, day status, holidays between matching days, balances, and first and last of shift
 * tolerances. Later passes read what earlier ones left on the applied items, so the pass order
 * matters; the counters and absenceDays are the shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.Time.Framework;
using System.Data.SqlClient;
using Minolin.Time.Process.ProcessDataSetTableAdapters;
using System.Data;
using System.Data.SqlTypes;
using Minolin.Common;
using Solmevel;
using System.Diagnostics;
using Minolin.Time.Process;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Returns the processed shifts and hands back the calendar days and special times through
        /// out parameters; the day items carry the balances written in the balance pass. startDate
        /// and endDate go by ref to CreateOccuredItems, so the caller sees whatever values it
        /// leaves in them. A null settings is replaced by one built for userID, and a null
        /// lawUtility by an ordinary one. calendarDays must hold at least one day, since its first
        /// element seeds every counter below.
        /// </summary>
        public static List<ProcessedShiftItem> Process(int userID,
                                                       Alignment startAlignment,
                                                       Alignment endAlignment,
                                                       ref DateTime startDate,
                                                       ref DateTime endDate,
                                                       LawUtility lawUtility,
                                                       Settings settings,
                                                       out List<CalendarDayItem> calendarDays,
                                                       out List<SpecialTimeItem> specialTimes)
        {
            bool hasVacationAlarm = false;
            bool hasLactatingAlarm = false;
            bool hasOtherHourlyVacationAlarm = false;
            bool hasMissionRestAlarm = false;

            // Scratch duration that several shift rules reuse for the minute limit they read from
            // the law profile; each rule overwrites it before reading it.
            TimeSpan temp = TimeSpan.Zero;

            // Maps a shift's start date to whether the date counts as an absence (true) or as
            // invalid (false). Every Add is guarded by ContainsKey, so the first shift of a date
            // to reach one of these checks sets the value and later shifts of that date cannot
            // change it. The mark pass reads the entries back.
            Dictionary<DateTime, bool> absenceDays = new Dictionary<DateTime, bool>();
            // Reused holder for an occurred item found by a search: the request item in the shift
            // pass, and the boundary items in the first and last of shift pass.
            OccuredItem itm = null;

            if (settings == null)
                settings = new Settings(userID);

            if (lawUtility == null)
                lawUtility = new LawUtility(LawType.Ordinary);

            List<ProcessedRequest> requests;
            List<ProcessedShiftItem> shiftItems;
            CreateOccuredItems(userID, startAlignment, endAlignment, lawUtility, settings, ref startDate, ref endDate, out calendarDays, out shiftItems, out requests, out specialTimes);

            CalendarDayItem prevDay = null;
            // Seeding reads the first day's law profile; Detail is keyed by number, and its bool
            // entries switch on the value entries read alongside them.
            CalendarDayItem firstDay = calendarDays[0];

            // Each budget keeps a pair of values. The prev value is the limit already counted in
            // the matching remaining total; the current value is the limit read for the day being
            // processed. When they differ, the remaining total gets the prorated difference and
            // prev catches up.
            TimeSpan prevMonthlyVacation = TimeSpan.Zero;
            TimeSpan monthlyVacation = TimeSpan.Zero;
            short prevMiddleVacationCount = 0;
            short middleVacationCount = 0;
            short prevMedicalVacationCount = 0;
            short medicalVacationCount = 0;
            short prevDailyMissionCount = 0;
            short dailyMissionCount = 0;
            TimeSpan prevNormalOver = TimeSpan.Zero;
            TimeSpan normalOver = TimeSpan.Zero;
            TimeSpan prevWeekendOver = TimeSpan.Zero;
            TimeSpan weekendOver = TimeSpan.Zero;
            TimeSpan prevOfficialOver = TimeSpan.Zero;
            TimeSpan officialOver = TimeSpan.Zero;
            TimeSpan prevAgreedOver = TimeSpan.Zero;
            TimeSpan agreedOver = TimeSpan.Zero;
            // Running balances carried from day to day in whole-minute TimeSpans and copied onto
            // each day in the balance pass.
            TimeSpan totalSpentSavedVacation = TimeSpan.Zero;
            TimeSpan totalRedeemableVacation = TimeSpan.Zero;
            TimeSpan totalIncentiveVacation = TimeSpan.Zero;
            TimeSpan totalMonthlyLack = TimeSpan.Zero;
            TimeSpan dailyHourlyMission = TimeSpan.Zero;
            TimeSpan prevMonthlyHourlyMission = TimeSpan.Zero;
            TimeSpan monthlyHourlyMission = TimeSpan.Zero;
            // Remaining counts and over budgets as they stand at the start of the range; they come
            // from the stored row or are prorated below.
            short remainingMedicalVacation = 0;
            short remainingMiddleVacation = 0;
            TimeSpan remainingNormalOver = TimeSpan.Zero;
            TimeSpan remainingWeekendOver = TimeSpan.Zero;
            TimeSpan remainingOfficialOver = TimeSpan.Zero;
            TimeSpan remainingAgreedOver = TimeSpan.Zero;
            short remainingDailyMission = 0;
            TimeSpan remainingMonthlyHourlyMission = TimeSpan.Zero;

            // The table adapters read stored per-year and per-day results. GetDataByDate is asked
            // for the day before the first processed day, so the run can continue from that stored
            // state.
            ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter userYearlyInfoAdapter = new ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter();
            ProcessDataSetTableAdapters.UserDailyInfoTableAdapter userDailyInfoAdapter = new ProcessDataSetTableAdapters.UserDailyInfoTableAdapter();
            ProcessDataSet.UserDailyInfoDataTable userDailyInfoTable = userDailyInfoAdapter.GetDataByDate(firstDay.ProcessedStart.AddDays(-1), userID);
            // When the stored previous day has DayStatusID -1, the prev limits come from the first
            // day's values whether or not their flags are set, while the current limits still
            // follow the flags. An unset flag therefore leaves current at zero against a nonzero
            // prev. The change check in the later passes then adds a prorated negative difference
            // on the first day, unless that day opens a month and the prev values are reset.
            if (userDailyInfoTable.Count > 0 && userDailyInfoTable[0].DayStatusID == -1)
            {
                prevDailyMissionCount = Convert.ToInt16(firstDay.LawProfile.Detail[322]);
                // These casts unbox Detail entries, so each entry must be boxed as exactly the
                // cast type (int, or TimeSpan for entry 2); any other boxed type throws
                // InvalidCastException. Hours become whole-hour TimeSpans, so a value of 20 gives
                // 20:00:00.
                prevNormalOver = new TimeSpan((int)firstDay.LawProfile.Detail[103], 0, 0);
                prevWeekendOver = new TimeSpan((int)firstDay.LawProfile.Detail[364], 0, 0);
                prevOfficialOver = new TimeSpan((int)firstDay.LawProfile.Detail[354], 0, 0);
                prevAgreedOver = new TimeSpan((int)firstDay.LawProfile.Detail[374], 0, 0);
                prevMedicalVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[51]);
                prevMiddleVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[21]);
                prevMonthlyHourlyMission = new TimeSpan(Convert.ToInt16(firstDay.LawProfile.Detail[312]), 0, 0);
                prevMonthlyVacation = (TimeSpan)firstDay.LawProfile.Detail[2];

                if ((bool)firstDay.LawProfile.Detail[320])
                    dailyMissionCount = Convert.ToInt16(firstDay.LawProfile.Detail[322]);
                if ((bool)firstDay.LawProfile.Detail[100])
                    normalOver = new TimeSpan((int)firstDay.LawProfile.Detail[103], 0, 0);
                if ((bool)firstDay.LawProfile.Detail[360])
                    weekendOver = new TimeSpan((int)firstDay.LawProfile.Detail[364], 0, 0);
                if ((bool)firstDay.LawProfile.Detail[350])
                    officialOver = new TimeSpan((int)firstDay.LawProfile.Detail[354], 0, 0);
                if ((bool)firstDay.LawProfile.Detail[370])
                    agreedOver = new TimeSpan((int)firstDay.LawProfile.Detail[374], 0, 0);
                if ((bool)firstDay.LawProfile.Detail[50])
                    medicalVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[51]);
                if ((bool)firstDay.LawProfile.Detail[20])
                    middleVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[21]);
                // Monthly vacation counts only when entries 1 and 6 are both set, the same rule
                // the balance pass applies to every day.
                if ((bool)firstDay.LawProfile.Detail[1] && (bool)firstDay.LawProfile.Detail[6])
                    monthlyVacation = (TimeSpan)firstDay.LawProfile.Detail[2];
            }
            else
            {
                // With no -1 row, prev and current start equal, so the first day causes no
                // adjustment unless its own limits differ from these seeds. A flag that is not set
                // leaves both values at zero.
                if ((bool)firstDay.LawProfile.Detail[320])
                    prevDailyMissionCount = dailyMissionCount = Convert.ToInt16(firstDay.LawProfile.Detail[322]);
                if ((bool)firstDay.LawProfile.Detail[100])
                {
                    normalOver = new TimeSpan((int)firstDay.LawProfile.Detail[103], 0, 0);
                    prevNormalOver = normalOver;
                }
                if ((bool)firstDay.LawProfile.Detail[360])
                {
                    weekendOver = new TimeSpan((int)firstDay.LawProfile.Detail[364], 0, 0);
                    prevWeekendOver = weekendOver;
                }
                if ((bool)firstDay.LawProfile.Detail[350])
                {
                    officialOver = new TimeSpan((int)firstDay.LawProfile.Detail[354], 0, 0);
                    prevOfficialOver = officialOver;
                }
                if ((bool)firstDay.LawProfile.Detail[370])
                {
                    agreedOver = new TimeSpan((int)firstDay.LawProfile.Detail[374], 0, 0);
                    prevAgreedOver = agreedOver;
                }
                if ((bool)firstDay.LawProfile.Detail[50])
                    prevMedicalVacationCount = medicalVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[51]);
                if ((bool)firstDay.LawProfile.Detail[20])
                    prevMiddleVacationCount = middleVacationCount = Convert.ToInt16(firstDay.LawProfile.Detail[21]);
                if ((bool)firstDay.LawProfile.Detail[1] && (bool)firstDay.LawProfile.Detail[6])
                    prevMonthlyVacation = monthlyVacation = (TimeSpan)firstDay.LawProfile.Detail[2];
                // Seeds the prev monthly hourly mission from entry 312 when entry 300 is set; the
                // mission pass compares it with the day's monthly hourly value.
                if ((bool)firstDay.LawProfile.Detail[300])
                    prevMonthlyHourlyMission = new TimeSpan(Convert.ToInt16(firstDay.LawProfile.Detail[312]), 0, 0);
            }

            // When a stored row exists for the previous day, the balances continue from that row
            // instead of being estimated.
            if (userDailyInfoTable.Count > 0)
            {
                // prevDay stands for the day before the range. It gets the laws for its own date,
                // or the first day's laws when none are returned, so the year and month rollovers
                // in the balance pass have a profile to read.
                prevDay = new CalendarDayItem(firstDay.ProcessedStart.AddDays(-1), userID, settings);

                LawProfile prevProfile = new LawProfile();
                prevProfile.Detail = settings.GetCurrentLaws(prevDay.ProcessedStart);
                if (prevProfile.Detail == null)
                    prevProfile.Detail = settings.GetCurrentLaws(firstDay.ProcessedStart);
                prevDay.LawProfile = prevProfile;

                // Saved vacation is stored as whole minutes per user and year. When no value is
                // stored, the YearInfo's SavedVacation is left as it is.
                int? savedVacation = userYearlyInfoAdapter.GetSavedVacation(userID, (short)prevDay.YearInfo.Year);
                if (savedVacation.HasValue)
                    prevDay.YearInfo.SavedVacation = new TimeSpan(0, savedVacation.Value, 0);

                // The stored row keeps every balance as a minute count. These lines turn the
                // counts into TimeSpans, so the first day starts exactly where the stored day
                // ended.
                totalSpentSavedVacation = new TimeSpan(0, userDailyInfoTable[0].TotalSpentSavedVacation, 0);
                totalRedeemableVacation = new TimeSpan(0, userDailyInfoTable[0].RemainingVacation, 0);
                totalIncentiveVacation = new TimeSpan(0, userDailyInfoTable[0].RemainingIncentiveVacation, 0);
                // The medical, middle vacation and daily mission remainders are plain counts and
                // are taken as stored.
                remainingMedicalVacation = userDailyInfoTable[0].RemainingMedicalVacation;
                remainingNormalOver = new TimeSpan(0, userDailyInfoTable[0].RemainingNormalOver, 0);
                remainingWeekendOver = new TimeSpan(0, userDailyInfoTable[0].RemainingWeekendOver, 0);
                remainingOfficialOver = new TimeSpan(0, userDailyInfoTable[0].RemainingOfficialOver, 0);
                remainingAgreedOver = new TimeSpan(0, userDailyInfoTable[0].RemainingAgreedOver, 0);
                remainingMiddleVacation = userDailyInfoTable[0].RemainingVacaionMiddle;
                remainingDailyMission = userDailyInfoTable[0].RemainingDailyMission;
                totalMonthlyLack = new TimeSpan(0, userDailyInfoTable[0].CumulativeLack, 0);
            }
            else
            {
                // With no stored row, the month balances are prorated by the days left in the
                // month, counting the first day. A range that starts on the 1st leaves them at
                // zero, because the later passes add the full monthly amount on day 1.
                if (firstDay.RelativeDay != 1)
                {
                    // Example: a 30-day month entered on day 11 with a prev monthly vacation of
                    // 150 minutes gives (30 − 11 + 1) × 150 / 30 = 100 minutes. Every result here
                    // is truncated to whole minutes or whole counts.
                    totalRedeemableVacation = new TimeSpan(0, (int)((firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * prevMonthlyVacation.TotalMinutes / firstDay.MonthInfo.Days), 0);
                    // Incentive vacation is not prorated; the month's full total is used.
                    totalIncentiveVacation = firstDay.MonthInfo.TotalIncentiveVacation;
                    remainingNormalOver = new TimeSpan(0, (firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * (int)prevNormalOver.TotalMinutes / firstDay.MonthInfo.Days, 0);
                    remainingWeekendOver = new TimeSpan(0, (firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * (int)prevWeekendOver.TotalMinutes / firstDay.MonthInfo.Days, 0);
                    remainingOfficialOver = new TimeSpan(0, (firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * (int)prevOfficialOver.TotalMinutes / firstDay.MonthInfo.Days, 0);
                    remainingAgreedOver = new TimeSpan(0, (firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * (int)prevAgreedOver.TotalMinutes / firstDay.MonthInfo.Days, 0);
                    // Counts use integer arithmetic, so fractions are dropped: 4 daily missions
                    // entered on day 20 of a 30-day month give 11 × 4 / 30 = 1.
                    remainingDailyMission = (short)((firstDay.MonthInfo.Days - firstDay.RelativeDay + 1) * prevDailyMissionCount / firstDay.MonthInfo.Days);
                }

                // The yearly counts are prorated the same way, by the days left in the year. A
                // range that starts on the first day of the year leaves them at zero.
                if (firstDay.RelativeDayOfYear != 1)
                {
                    // Example: a count of 12 on day 100 of a 365-day year gives 266 × 12 / 365 =
                    // 8; the fractional 0.74 is dropped.
                    remainingMedicalVacation = (short)((firstDay.YearInfo.Days - firstDay.RelativeDayOfYear + 1) * prevMedicalVacationCount / firstDay.YearInfo.Days);
                    // Like the medical line, this one scales by days remaining.
                    remainingMiddleVacation = (short)((firstDay.YearInfo.Days - firstDay.RelativeDayOfYear + 1) * prevMiddleVacationCount / firstDay.YearInfo.Days);
                }
            }

            // Loads saved vacation for the first day's year, unless a previous day exists whose
            // YearInfo is the same as the first day's, in which case it was loaded above. When no
            // value is stored, SavedVacation is left as it is.
            if (prevDay == null || prevDay.YearInfo != firstDay.YearInfo)
            {
                int? savedVacation = userYearlyInfoAdapter.GetSavedVacation(userID, (short)firstDay.YearInfo.Year);
                if (savedVacation.HasValue)
                    firstDay.YearInfo.SavedVacation = new TimeSpan(0, savedVacation.Value, 0);
            }

            // Daily and hourly mission budgets
            foreach (var day in calendarDays)
            {
                // The first day of each month zeroes both mission budgets and their prev values.
                // The change checks below then add the new month's amount prorated from day 1,
                // which is the full amount.
                if (day.RelativeDay == 1)
                {
                    prevDailyMissionCount = 0;
                    remainingDailyMission = 0;
                    prevMonthlyHourlyMission = TimeSpan.Zero;
                    remainingMonthlyHourlyMission = TimeSpan.Zero;
                }

                // Entries 311 and 312 give the per-day hourly mission limit. It is reset for every
                // day and used up as that day's hourly mission items are checked below.
                if ((bool)day.LawProfile.Detail[311])
                    dailyHourlyMission = new TimeSpan(Convert.ToInt16(day.LawProfile.Detail[312]), 0, 0);
                else
                    dailyHourlyMission = TimeSpan.Zero;

                // Entries 313 and 314 give the monthly hourly mission limit. It reaches
                // remainingMonthlyHourlyMission only through the change check below.
                if ((bool)day.LawProfile.Detail[313])
                    monthlyHourlyMission = new TimeSpan(Convert.ToInt16(day.LawProfile.Detail[314]), 0, 0);
                else
                    monthlyHourlyMission = TimeSpan.Zero;

                if ((bool)day.LawProfile.Detail[320])
                    dailyMissionCount = Convert.ToInt16(day.LawProfile.Detail[322]);
                else
                    dailyMissionCount = 0;

                // A change in the monthly limit adds the prorated difference to what is left, then
                // clamps the result at zero. Example: a rise from 10 to 16 hours on day 16 of a
                // 30-day month adds 15 × 360 / 30 = 180 minutes; a drop subtracts in the same way.
                if (monthlyHourlyMission != prevMonthlyHourlyMission)
                {
                    remainingMonthlyHourlyMission += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (monthlyHourlyMission - prevMonthlyHourlyMission).TotalMinutes / day.MonthInfo.Days), 0);
                    prevMonthlyHourlyMission = monthlyHourlyMission;
                    if (remainingMonthlyHourlyMission < TimeSpan.Zero)
                        remainingMonthlyHourlyMission = TimeSpan.Zero;
                }

                // The daily mission count uses the same proration in integer arithmetic: a rise
                // from 2 to 4 on day 16 of a 30-day month adds 15 × 2 / 30 = 1. The result is
                // clamped at zero.
                if (dailyMissionCount != prevDailyMissionCount)
                {
                    remainingDailyMission = (short)(remainingDailyMission + (day.MonthInfo.Days - day.RelativeDay + 1) * (dailyMissionCount - prevDailyMissionCount) / day.MonthInfo.Days);
                    prevDailyMissionCount = dailyMissionCount;
                    if (remainingDailyMission < 0)
                        remainingDailyMission = 0;
                }

                // A mission day uses one unit of the daily mission budget. When no unit is left,
                // the day reverts to Normal and its daily mission items fall back to lack.
                if (day.Status == DayStatus.Mission)
                {
                    if (remainingDailyMission > 0)
                    {
                        // Under the two shift-matched day types, every shift in the range that
                        // holds a mission item and has valid traffic gets all its occurred items
                        // recoded as mission 320.
                        if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart || settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                        {
                            IEnumerable<ProcessedShiftItem> missionShifts = shiftItems.Where(n => n.OccuredItems.Any(m => m.RequestTypeID == RequestType.Mission));
                            foreach (var item in missionShifts.Where(n => n.HasValidTraffics).SelectMany(n => n.OccuredItems))
                            {
                                item.RequestSubTypeID = 320;
                                item.RequestTypeID = RequestType.Mission;
                                // Only the first applied item is checked; if it is still a Lack it
                                // becomes MissionIn with code 320, and later applied items keep
                                // their results.
                                if (item.Count > 0 && item[0].ProcessResultType == ProcessResultType.Lack)
                                {
                                    item[0].ProcessResultType = ProcessResultType.MissionIn;
                                    item[0].RequestCode = 320;
                                }
                            }
                        }
                        // The unit is spent whether or not the recoding above ran.
                        remainingDailyMission--;
                    }
                    else
                    {
                        // Only applied items whose request code is a daily mission are touched.
                        // MissionIn items for the day's own state code go back to plain Lack with
                        // no code. MissionOut items on mandatory extra work become MandatoryLack
                        // when entry 143 is set. All others keep their results.
                        foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.RequestCode.HasValue && lawUtility.IsDailyMission(n.RequestCode.Value)))
                        {
                            if (item.ProcessResultType == ProcessResultType.MissionIn && item.OccuredItem.RequestSubTypeID == day.StateCode)
                            {
                                item.ProcessResultType = ProcessResultType.Lack;
                                item.RequestCode = null;
                            }
                            else if (item.ProcessResultType == ProcessResultType.MissionOut && item.ExtraWorkType == ExtraWorkType.Mandatory && (bool)day.LawProfile.Detail[143])
                            {
                                item.ProcessResultType = ProcessResultType.MandatoryLack;
                                item.RequestCode = null;
                            }
                        }
                        // Setting the day to Normal lets the mark pass treat it as a normal day,
                        // including the absence and hourly vacation checks.
                        day.Status = DayStatus.Normal;
                        day.StateCode = 0;
                    }
                }

                // Hourly mission items (subtype 300) are checked first against the day limit, then
                // against the month limit. An item that the day check pushes to Lack or Extra is
                // skipped by the month check.
                if ((bool)day.LawProfile.Detail[313] || (bool)day.LawProfile.Detail[311])
                {
                    // ToList takes a snapshot, so the splits below, which insert new items into
                    // the day's list, do not disturb this loop.
                    List<OccuredItem.AppliedOccuredItem> hourlyMissions = day.OccuredItems.Where(n => n.RequestSubTypeID == 300).SelectMany(n => n).ToList();
                    foreach (var item in hourlyMissions)
                    {
                        // Only applied items that Contains reports as MissionIn or MissionOut are
                        // checked; other hourly mission items are passed over.
                        if (Contains(item.ProcessResultType, ProcessResultType.MissionIn) || Contains(item.ProcessResultType, ProcessResultType.MissionOut))
                        {
                            if ((bool)day.LawProfile.Detail[311])
                            {
                                // An item longer than the day limit that is left is split. The
                                // first part, equal to that limit, stays a mission; the rest
                                // changes result. Example: a 3-hour item against a 2-hour limit
                                // makes a split item that ends one hour early, moves the
                                // original's start to that end, leaves the original at 1 hour and
                                // sets the limit to zero. With no limit left, nothing is split and
                                // the whole item changes.
                                if (item.ProcessedValue > dailyHourlyMission)
                                {
                                    if (dailyHourlyMission > TimeSpan.Zero)
                                    {
                                        TimeSpan excess = item.ProcessedValue - dailyHourlyMission;
                                        // The split item copies the original's links, so it can be
                                        // inserted beside the original in each list that owns it.
                                        OccuredItem splitItem = new OccuredItem
                                        {
                                            Start = item.OccuredItem.Start,
                                            End = item.OccuredItem.End - excess,
                                            DayItem = item.OccuredItem.DayItem,
                                            ShiftItem = item.OccuredItem.ShiftItem,
                                            SpecialTime = item.OccuredItem.SpecialTime,
                                            WorkItem = item.OccuredItem.WorkItem,
                                            TrafficItem = item.OccuredItem.TrafficItem,
                                            RequestSubTypeID = 300,
                                            RequestTypeID = item.OccuredItem.RequestTypeID
                                        };
                                        splitItem.TrafficItem.IsPresent = false;
                                        splitItem.Add(lawUtility, settings);
                                        // The split item goes just before the original in the
                                        // shift, special time, work item and day lists, so each
                                        // list keeps time order. The original must be present in
                                        // each list for IndexOf to find its position.
                                        splitItem.ShiftItem.OccuredItems.Insert(splitItem.ShiftItem.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        splitItem.SpecialTime.OccuredItems.Insert(splitItem.SpecialTime.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        splitItem.WorkItem.OccuredItems.Insert(splitItem.WorkItem.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        day.OccuredItems.Insert(day.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        // The original now covers only the excess, from the split
                                        // point to its old end.
                                        item.OccuredItem.Start = splitItem.End;
                                        item.ProcessedValue = excess;
                                        dailyHourlyMission = TimeSpan.Zero;
                                    }

                                    // The part over the limit is reclassified: MissionIn becomes
                                    // Lack, and anything else, MissionOut included, becomes Extra.
                                    if (item.ProcessResultType == ProcessResultType.MissionIn)
                                        item.ProcessResultType = ProcessResultType.Lack;
                                    else
                                        item.ProcessResultType = ProcessResultType.Extra;
                                }
                                else
                                {
                                    // Within the limit, the item stays a mission and uses up that
                                    // much of the day limit.
                                    dailyHourlyMission -= item.ProcessedValue;
                                }
                            }

                            // The month check then applies the same split against what is left of
                            // remainingMonthlyHourlyMission. It runs only for items that the day
                            // check left as mission.
                            if ((bool)day.LawProfile.Detail[313] && item.ProcessResultType != ProcessResultType.Lack && item.ProcessResultType != ProcessResultType.Extra)
                            {
                                if (item.ProcessedValue > remainingMonthlyHourlyMission)
                                {
                                    if (remainingMonthlyHourlyMission > TimeSpan.Zero)
                                    {
                                        TimeSpan excess = item.ProcessedValue - remainingMonthlyHourlyMission;
                                        OccuredItem splitItem = new OccuredItem
                                        {
                                            Start = item.OccuredItem.Start,
                                            End = item.OccuredItem.End - excess,
                                            DayItem = item.OccuredItem.DayItem,
                                            ShiftItem = item.OccuredItem.ShiftItem,
                                            SpecialTime = item.OccuredItem.SpecialTime,
                                            WorkItem = item.OccuredItem.WorkItem,
                                            TrafficItem = item.OccuredItem.TrafficItem,
                                            RequestSubTypeID = 300,
                                            RequestTypeID = item.OccuredItem.RequestTypeID
                                        };
                                        splitItem.TrafficItem.IsPresent = false;
                                        splitItem.Add(lawUtility, settings);
                                        splitItem.ShiftItem.OccuredItems.Insert(splitItem.ShiftItem.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        splitItem.SpecialTime.OccuredItems.Insert(splitItem.SpecialTime.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        splitItem.WorkItem.OccuredItems.Insert(splitItem.WorkItem.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        day.OccuredItems.Insert(day.OccuredItems.IndexOf(item.OccuredItem), splitItem);
                                        item.OccuredItem.Start = splitItem.End;
                                        item.ProcessedValue = excess;
                                        remainingMonthlyHourlyMission = TimeSpan.Zero;
                                    }

                                    if (item.ProcessResultType == ProcessResultType.MissionIn)
                                        item.ProcessResultType = ProcessResultType.Lack;
                                    else
                                        item.ProcessResultType = ProcessResultType.Extra;
                                }
                                else
                                {
                                    // Uses up the monthly remainder; the value carried to the next
                                    // day is stored on the day below.
                                    remainingMonthlyHourlyMission -= item.ProcessedValue;
                                }
                            }
                        }
                    }
                }

                // Each day records the budgets left after its own items, which is what later days
                // in the month can still use.
                day.RemainingDailyMission = remainingDailyMission;
                day.RemainingMonthHourlyMission = remainingMonthlyHourlyMission;
            }

            // Shift level rules
            foreach (var shift in shiftItems)
            {
                // Assigned only in the valid traffic branch, from the first and last duty indexes.
                ProcessedWorkItem firstDuty;
                ProcessedWorkItem lastDuty;
                // Shifts without valid traffic are settled here and skip every other shift rule in
                // this pass.
                if (!shift.HasValidTraffics)
                {
                    // With entry 296 set, a shift with duty or mandatory work marks its date as an
                    // absence. Without entry 296, such a date is marked false, which the mark pass
                    // turns into Invalid.
                    if ((bool)shift.LawProfile.Detail[296])
                    {
                        if (shift.OccuredItems.Any(n => n.WorkItem.WorkTypeID == WorkType.Duty || n.WorkItem.WorkTypeID == WorkType.Mandatory))
                        {
                            // IsAbsence is also set on the shift itself; the first and last of
                            // shift pass checks it.
                            shift.IsAbsence = true;
                            DateTime date = shift.ProcessedStart.Date;
                            if (!absenceDays.ContainsKey(date))
                                absenceDays.Add(date, true);
                        }
                    }
                    else
                    {
                        if (shift.OccuredItems.Any(n => n.WorkItem.WorkTypeID == WorkType.Duty || n.WorkItem.WorkTypeID == WorkType.Mandatory))
                        {
                            DateTime date = shift.ProcessedStart.Date;
                            if (!absenceDays.ContainsKey(date))
                                absenceDays.Add(date, false);
                        }

                        // Entry 297 fixes the incomplete traffic lack at entry 298 minutes;
                        // otherwise the lack is the total length of the shift's duty work items.
                        // Both cases use the coefficient in entry 620. The day is found by
                        // matching the shift's start date, and First throws
                        // InvalidOperationException if no day in the range starts on that date.
                        if ((bool)shift.LawProfile.Detail[297])
                        {
                            DateTime shiftDate = shift.ProcessedStart.Date;
                            CalendarDayItem shiftDay = calendarDays.First(n => n.ProcessedStart == shiftDate);
                            shiftDay.IncompleteTrafficLack = new TimeSpan(0, (int)shift.LawProfile.Detail[298], 0);
                            shiftDay.IncompleteTrafficLackCoef = (float)shift.LawProfile.Detail[620];
                        }
                        else
                        {
                            DateTime shiftDate = shift.ProcessedStart.Date;
                            CalendarDayItem shiftDay = calendarDays.First(n => n.ProcessedStart == shiftDate);
                            shiftDay.IncompleteTrafficLack = Sum(shift.WorkItems.Where(n => n.WorkTypeID == WorkType.Duty), n => n.ProcessedEnd - n.ProcessedStart);
                            shiftDay.IncompleteTrafficLackCoef = (float)shift.LawProfile.Detail[620];
                        }

                        // Every occurred item of the shift gets an applied result tagged with law
                        // 297, with the default result type and no extra work.
                        foreach (var item in shift.OccuredItems)
                        {
                            item.Add(default(ProcessResultType), ExtraWorkType.None, 297);
                        }
                    }
                }
                else
                {
                    // An index of -1 means the shift has no duty work, which gives null here.
                    firstDuty = shift.FirstDutyIndex > -1 ? shift.WorkItems[shift.FirstDutyIndex] : null;
                    lastDuty = shift.LastDutyIndex > -1 ? shift.WorkItems[shift.LastDutyIndex] : null;

                    // Finds the first present item on duty or mandatory work whose request subtype
                    // is -10006 or -10007. If no present item starts before it, the earlier items
                    // are recoded from it.
                    itm = shift.OccuredItems.FirstOrDefault(n => (n.RequestSubTypeID == -10006 || n.RequestSubTypeID == -10007)
                                                                 && n.TrafficItem.IsPresent
                                                                 && (n.WorkItem.WorkTypeID == WorkType.Duty || n.WorkItem.WorkTypeID == WorkType.Mandatory));
                    if (itm != null && shift.OccuredItems.Where(n => n.Start < itm.Start).All(n => !n.TrafficItem.IsPresent))
                    {
                        // Work items without a type are skipped by the HasValue check, and types
                        // other than Duty and Mandatory fall through the switch unchanged. Only
                        // work items starting no later than the found item's work item are
                        // considered.
                        foreach (var workItem in shift.WorkItems.Where(n => n.WorkTypeID.HasValue && n.ProcessedStart <= itm.WorkItem.ProcessedStart))
                        {
                            switch (workItem.WorkTypeID.Value)
                            {
                                case WorkType.Duty:
                                    // Only occurred items that start before the found item change.
                                    // Only their first applied item is set, to Duty or Mandatory,
                                    // with the found item's subtype as the request code.
                                    foreach (var item in workItem.OccuredItems.Where(n => n.Start < itm.Start))
                                    {
                                        item[0].ProcessResultType = ProcessResultType.Duty;
                                        item[0].ExtraWorkType = ExtraWorkType.None;
                                        item[0].RequestCode = itm.RequestSubTypeID;
                                    }
                                    break;
                                case WorkType.Mandatory:
                                    foreach (var item in workItem.OccuredItems.Where(n => n.Start < itm.Start))
                                    {
                                        item[0].ProcessResultType = ProcessResultType.Mandatory;
                                        item[0].ExtraWorkType = ExtraWorkType.None;
                                        item[0].RequestCode = itm.RequestSubTypeID;
                                    }
                                    break;
                            }
                        }
                    }

                    // Entry 203 turns on the start and end service tolerances. Both need a first
                    // duty, and the end rule reads lastDuty as well.
                    if (firstDuty != null && (bool)shift.LawProfile.Detail[203])
                    {
                        // The start tolerance is skipped once a service delay has been applied to
                        // the shift. It is entry 232 minutes, plus entry 204 minutes when
                        // BodyStatusID is 3.
                        if (!shift.HasAppliedServiceDelay)
                        {
                            temp = new TimeSpan(0, (int)shift.LawProfile.Detail[232], 0);
                            if (settings.BodyStatusID == 3)
                                temp += new TimeSpan(0, (int)shift.LawProfile.Detail[204], 0);

                            // This runs only when the first duty's first applied item is a Lack.
                            // The lacks that SameAs selects from the first duty's applied items,
                            // taken in order, become Duty under law 232 if their total is at most
                            // the tolerance. Example: a 12-minute tolerance with lacks of 5 and 7
                            // minutes converts both; a total of 13 minutes converts none.
                            if (temp > TimeSpan.Zero && firstDuty.OccuredItems[0][0].ProcessResultType == ProcessResultType.Lack)
                            {
                                IEnumerable<OccuredItem.AppliedOccuredItem> startLacks = SameAs(firstDuty.OccuredItems.SelectMany(n => n), n => n.ProcessResultType == ProcessResultType.Lack);
                                if (Sum(startLacks, n => n.ProcessedValue) <= temp)
                                {
                                    foreach (var item in startLacks)
                                    {
                                        item.ProcessResultType = ProcessResultType.Duty;
                                        item.ExtraWorkType = ExtraWorkType.None;
                                        item.SubjectLaw = 232;
                                    }
                                }
                            }
                        }

                        // The end tolerance runs whether or not a service delay was applied. It
                        // uses entry 233 minutes and the applied items in reverse order, and
                        // converts to Duty under law 233 only when the total is strictly less than
                        // the tolerance.
                        temp = new TimeSpan(0, (int)shift.LawProfile.Detail[233], 0);
                        // lastItem is the last occurred item of the last duty; its first applied
                        // item decides whether the end rule runs.
                        OccuredItem lastItem = lastDuty.OccuredItems[lastDuty.OccuredItems.Count - 1];
                        if (temp > TimeSpan.Zero && lastItem[0].ProcessResultType == ProcessResultType.Lack)
                        {
                            IEnumerable<OccuredItem.AppliedOccuredItem> endLacks = SameAs(lastDuty.OccuredItems.SelectMany(n => n).Reverse(), n => n.ProcessResultType == ProcessResultType.Lack);
                            if (Sum(endLacks, n => n.ProcessedValue) < temp)
                            {
                                foreach (var item in endLacks)
                                {
                                    item.ProcessResultType = ProcessResultType.Duty;
                                    item.ExtraWorkType = ExtraWorkType.None;
                                    item.SubjectLaw = 233;
                                }
                            }
                        }
                    }

                    // Entry 615: each group that GroupOrder keys true for Duty or MissionIn, and
                    // whose total is under entry 616 minutes, becomes Lack with Duty extra work
                    // under law 615. A limit of zero or less turns the rule off.
                    if ((bool)shift.LawProfile.Detail[615])
                    {
                        temp = new TimeSpan(0, (int)shift.LawProfile.Detail[616], 0);
                        if (temp > TimeSpan.Zero)
                        {
                            // Only groups keyed true are considered, and Sum totals their
                            // ProcessedValue.
                            foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => Contains(n.ProcessResultType, ProcessResultType.Duty) || Contains(n.ProcessResultType, ProcessResultType.MissionIn))
                                                  .Where(n => n.Key && Sum(n, m => m.ProcessedValue) < temp))
                            {
                                foreach (var item in group)
                                {
                                    item.ProcessResultType = ProcessResultType.Lack;
                                    item.ExtraWorkType = ExtraWorkType.Duty;
                                    item.SubjectLaw = 615;
                                }
                            }
                        }
                    }

                    // Entry 617 does the same for Over or MissionOut groups, turning short ones
                    // into Extra over work under law 617. The over reclassification further down
                    // skips law 617 items, so these stay Extra.
                    if ((bool)shift.LawProfile.Detail[617])
                    {
                        temp = new TimeSpan(0, (int)shift.LawProfile.Detail[618], 0);
                        if (temp > TimeSpan.Zero)
                        {
                            foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => Contains(n.ProcessResultType, ProcessResultType.Over) || Contains(n.ProcessResultType, ProcessResultType.MissionOut))
                                                  .Where(n => n.Key && Sum(n, m => m.ProcessedValue) < temp))
                            {
                                foreach (var item in group)
                                {
                                    item.ProcessResultType = ProcessResultType.Extra;
                                    item.ExtraWorkType = ExtraWorkType.Over;
                                    item.SubjectLaw = 617;
                                }
                            }
                        }
                    }

                    // Entry 150 limits the rule to over groups whose first item starts before the
                    // first duty begins. Groups under entry 151 minutes become Extra under law
                    // 150.
                    if ((bool)shift.LawProfile.Detail[150] && firstDuty != null)
                    {
                        temp = new TimeSpan(0, (int)shift.LawProfile.Detail[151], 0);
                        foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => Contains(n.ProcessResultType, ProcessResultType.Over) || Contains(n.ProcessResultType, ProcessResultType.MissionOut))
                                              .Where(n => n.Key && n.First().OccuredItem.Start < firstDuty.ProcessedStart && Sum(n, m => m.ProcessedValue) < temp))
                        {
                            foreach (var item in group)
                            {
                                item.ProcessResultType = ProcessResultType.Extra;
                                item.ExtraWorkType = ExtraWorkType.Over;
                                item.SubjectLaw = 150;
                            }
                        }
                    }

                    // Entry 152 applies the same rule to over groups that start at or after the
                    // last duty's end, with the limit from entry 153.
                    if ((bool)shift.LawProfile.Detail[152] && lastDuty != null)
                    {
                        temp = new TimeSpan(0, (int)shift.LawProfile.Detail[153], 0);
                        foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => Contains(n.ProcessResultType, ProcessResultType.Over) || Contains(n.ProcessResultType, ProcessResultType.MissionOut))
                                              .Where(n => n.Key && n.First().OccuredItem.Start >= lastDuty.ProcessedEnd && Sum(n, m => m.ProcessedValue) < temp))
                        {
                            foreach (var item in group)
                            {
                                item.ProcessResultType = ProcessResultType.Extra;
                                item.ExtraWorkType = ExtraWorkType.Over;
                                item.SubjectLaw = 152;
                            }
                        }
                    }

                    // Entries 301 and 303 let short lacks just after or just before a MissionIn
                    // group count as mission. The loop keeps prevKeyGroup when the previous group
                    // was a mission group, and prevLackGroup when the previous non-mission group
                    // ended in Lack.
                    TimeSpan followingLackLimit = new TimeSpan(0, (int)shift.LawProfile.Detail[301], 0);
                    TimeSpan precedingLackLimit = new TimeSpan(0, (int)shift.LawProfile.Detail[303], 0);
                    if (followingLackLimit > TimeSpan.Zero || precedingLackLimit > TimeSpan.Zero)
                    {
                        IGrouping<bool, OccuredItem.AppliedOccuredItem> prevKeyGroup = null;
                        IGrouping<bool, OccuredItem.AppliedOccuredItem> prevLackGroup = null;
                        foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => n.ProcessResultType == ProcessResultType.MissionIn))
                        {
                            // For a group that follows a mission group, the lacks SameAs selects
                            // from it in order convert when their sum is at most the following
                            // limit, and take the mission's request code. Example: MissionIn for 1
                            // hour, then 10 minutes of lack, with a 15-minute limit, turns the 10
                            // minutes into MissionIn under law 301.
                            if (prevKeyGroup != null && group.First().ProcessResultType == ProcessResultType.Lack)
                            {
                                IEnumerable<OccuredItem.AppliedOccuredItem> lacks = SameAs(group, n => n.ProcessResultType == ProcessResultType.Lack);
                                TimeSpan lackSum = Sum(lacks, n => n.ProcessedValue);
                                if (lackSum <= followingLackLimit)
                                {
                                    foreach (var item in lacks)
                                    {
                                        item.ProcessResultType = ProcessResultType.MissionIn;
                                        item.SubjectLaw = 301;
                                        item.RequestCode = prevKeyGroup.First().RequestCode;
                                    }
                                }
                            }

                            // For a mission group that follows a group ending in Lack, the lacks
                            // SameAs selects from that earlier group in reverse convert when their
                            // sum is at most the preceding limit. They take this mission group's
                            // request code under law 303.
                            if (prevLackGroup != null && group.Key)
                            {
                                IEnumerable<OccuredItem.AppliedOccuredItem> lacks = SameAs(prevLackGroup.Reverse(), n => n.ProcessResultType == ProcessResultType.Lack);
                                TimeSpan lackSum = Sum(lacks, n => n.ProcessedValue);
                                if (lackSum <= precedingLackLimit)
                                {
                                    foreach (var item in lacks)
                                    {
                                        item.ProcessResultType = ProcessResultType.MissionIn;
                                        item.SubjectLaw = 303;
                                        item.RequestCode = group.First().RequestCode;
                                    }
                                }
                            }

                            // The state is updated after both checks. A mission group clears
                            // prevLackGroup. A non-mission group clears prevKeyGroup and keeps
                            // itself as prevLackGroup only when its last item is a Lack.
                            if (group.Key)
                            {
                                prevKeyGroup = group;
                                prevLackGroup = null;
                            }
                            else
                            {
                                if (group.Last().ProcessResultType == ProcessResultType.Lack)
                                    prevLackGroup = group;
                                else
                                    prevLackGroup = null;
                                prevKeyGroup = null;
                            }
                        }
                    }

                    // Entries 49 and 48 repeat the pattern for rightful hourly vacation groups
                    // that are not on mandatory work. Nearby short lacks are recoded to Vacation
                    // with request code 30, under law 49 (following) or 48 (preceding). The key
                    // predicate reads RequestCode.Value for non-mandatory Vacation items, so those
                    // items must carry a request code.
                    followingLackLimit = new TimeSpan(0, (int)shift.LawProfile.Detail[49], 0);
                    precedingLackLimit = new TimeSpan(0, (int)shift.LawProfile.Detail[48], 0);
                    if (followingLackLimit > TimeSpan.Zero || precedingLackLimit > TimeSpan.Zero)
                    {
                        IGrouping<bool, OccuredItem.AppliedOccuredItem> prevKeyGroup = null;
                        IGrouping<bool, OccuredItem.AppliedOccuredItem> prevLackGroup = null;
                        foreach (var group in GroupOrder(shift.OccuredItems.SelectMany(n => n), n => n.ProcessResultType == ProcessResultType.Vacation && n.ExtraWorkType != ExtraWorkType.Mandatory && lawUtility.IsRightfulHourlyVacation(n.RequestCode.Value)))
                        {
                            if (prevKeyGroup != null && group.First().ProcessResultType == ProcessResultType.Lack)
                            {
                                IEnumerable<OccuredItem.AppliedOccuredItem> lacks = SameAs(group, n => n.ProcessResultType == ProcessResultType.Lack);
                                TimeSpan lackSum = Sum(lacks, n => n.ProcessedValue);
                                if (lackSum <= followingLackLimit)
                                {
                                    foreach (var item in lacks)
                                    {
                                        item.ProcessResultType = ProcessResultType.Vacation;
                                        item.SubjectLaw = 49;
                                        item.RequestCode = 30;
                                    }
                                }
                            }

                            if (prevLackGroup != null && group.Key)
                            {
                                IEnumerable<OccuredItem.AppliedOccuredItem> lacks = SameAs(prevLackGroup.Reverse(), n => n.ProcessResultType == ProcessResultType.Lack);
                                TimeSpan lackSum = Sum(lacks, n => n.ProcessedValue);
                                if (lackSum <= precedingLackLimit)
                                {
                                    foreach (var item in lacks)
                                    {
                                        item.ProcessResultType = ProcessResultType.Vacation;
                                        item.SubjectLaw = 48;
                                        item.RequestCode = 30;
                                    }
                                }
                            }

                            if (group.Key)
                            {
                                prevKeyGroup = group;
                                prevLackGroup = null;
                            }
                            else
                            {
                                if (group.Last().ProcessResultType == ProcessResultType.Lack)
                                    prevLackGroup = group;
                                else
                                    prevLackGroup = null;
                                prevKeyGroup = null;
                            }
                        }
                    }

                    // A shift whose duty applied items are all Lack is an absence, and its items
                    // go to MakeIneffectiveAbsence with 293. Otherwise, with entry 292 set, a
                    // total lack of at least the entry 293 duration also makes the shift an
                    // absence, passed with 292. Example: a 60-minute threshold with 40 and 25
                    // minutes of lack gives 65, so the shift is an absence.
                    if (shift.WorkItems.Any(n => n.WorkTypeID == WorkType.Duty)
                        && shift.OccuredItems.Where(n => n.WorkItem.WorkTypeID == WorkType.Duty).SelectMany(n => n).All(n => n.ProcessResultType == ProcessResultType.Lack))
                    {
                        shift.IsAbsence = true;
                        DateTime date = shift.ProcessedStart.Date;
                        if (!absenceDays.ContainsKey(date))
                            absenceDays.Add(date, true);
                        MakeIneffectiveAbsence(shift.OccuredItems.SelectMany(n => n), 293);
                    }
                    else if ((bool)shift.LawProfile.Detail[292])
                    {
                        temp = (TimeSpan)shift.LawProfile.Detail[293];
                        if (Sum(shift.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Lack), n => n.ProcessedValue) >= temp)
                        {
                            shift.IsAbsence = true;
                            DateTime date = shift.ProcessedStart.Date;
                            if (!absenceDays.ContainsKey(date))
                                absenceDays.Add(date, true);
                            MakeIneffectiveAbsence(shift.OccuredItems.SelectMany(n => n), 292);
                        }
                    }

                    // Extra over work becomes Over under the law that matches the holiday type of
                    // the deciding day. An ordinary day uses 101, type 1 uses 365, type 2 uses 355
                    // and any other type uses 375, each only when its entry is set. Items carrying
                    // law 617 are left alone.
                    if ((bool)shift.LawProfile.Detail[101] || (bool)shift.LawProfile.Detail[365] || (bool)shift.LawProfile.Detail[355] || (bool)shift.LawProfile.Detail[375])
                    {
                        // Under the shift-matched day types, one day decides for the whole shift:
                        // the day of its first occurred item (MatchShiftItemStart) or of its last
                        // (MathcShiftItemEnd). Under any other day type, each item uses its own
                        // day.
                        CalendarDayItem overDay = null;
                        if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                            overDay = shift.OccuredItems.First().DayItem;
                        else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                            overDay = shift.OccuredItems.Last().DayItem;

                        foreach (var item in shift.OccuredItems.SelectMany(n => n).Where(n => n.SubjectLaw != 617 && Contains(n.ProcessResultType, ProcessResultType.Extra) && n.ExtraWorkType == ExtraWorkType.Over))
                        {
                            if (overDay == null || (settings.DailyProcessType != DailyProcessType.MatchShiftItemStart && settings.DailyProcessType != DailyProcessType.MathcShiftItemEnd))
                                overDay = item.OccuredItem.DayItem;

                            // A missing holiday type means an ordinary day.
                            if (!overDay.HolidayTypeID.HasValue)
                            {
                                if ((bool)shift.LawProfile.Detail[101])
                                {
                                    item.ProcessResultType = ProcessResultType.Over;
                                    item.ExtraWorkType = ExtraWorkType.Over;
                                    item.SubjectLaw = 101;
                                }
                            }
                            else if (overDay.HolidayTypeID == 1)
                            {
                                if ((bool)shift.LawProfile.Detail[365])
                                {
                                    item.ProcessResultType = ProcessResultType.Over;
                                    item.ExtraWorkType = ExtraWorkType.Over;
                                    item.SubjectLaw = 365;
                                }
                            }
                            else if (overDay.HolidayTypeID == 2)
                            {
                                if ((bool)shift.LawProfile.Detail[355])
                                {
                                    item.ProcessResultType = ProcessResultType.Over;
                                    item.ExtraWorkType = ExtraWorkType.Over;
                                    item.SubjectLaw = 355;
                                }
                            }
                            else if ((bool)shift.LawProfile.Detail[375])
                            {
                                item.ProcessResultType = ProcessResultType.Over;
                                item.ExtraWorkType = ExtraWorkType.Over;
                                item.SubjectLaw = 375;
                            }
                        }
                    }
                }
            }

            // Mark as Valid or Invalid
            IEnumerator<KeyValuePair<DateTime, bool>> enumerator = absenceDays.GetEnumerator();
            // Walks absenceDays alongside calendarDays in one pass. The enumerator moves on while
            // the day is later than its key, and a day matches when its ProcessedStart equals the
            // current key. Example: keys for the 3rd and 5th, against days from the 1st to the
            // 6th, match the 3rd, pass the 4th and match the 5th.
            bool hasRecord = enumerator.MoveNext();
            foreach (var day in calendarDays)
            {
                while (hasRecord && day.ProcessedStart > enumerator.Current.Key)
                    hasRecord = enumerator.MoveNext();

                if (hasRecord && day.ProcessedStart == enumerator.Current.Key)
                {
                    // True marks an absence: a Normal or Holiday day becomes Absence, and any
                    // other status becomes Invalid. False gives Invalid in every case.
                    if (enumerator.Current.Value == true)
                    {
                        if (day.Status == DayStatus.Normal || day.Status == DayStatus.Holiday)
                        {
                            day.Status = DayStatus.Absence;
                            // AbsenceLack is the duty and mandatory length of the first shift
                            // starting at or after the day's start; First throws
                            // InvalidOperationException if no such shift exists.
                            day.AbsenceLack = Sum(shiftItems.First(n => n.ProcessedStart >= day.ProcessedStart).WorkItems
                                                      .Where(n => n.WorkTypeID == WorkType.Duty || n.WorkTypeID == WorkType.Mandatory),
                                                  n => n.ProcessedEnd - n.ProcessedStart);
                        }
                        else
                        {
                            day.Status = DayStatus.Invalid;
                        }
                    }
                    else
                    {
                        day.Status = DayStatus.Invalid;
                    }
                }

                // On a mission day, entry 326 turns Duty and Over results into Extra under law
                // 326. Otherwise, entry 327 turns a Duty first applied item into Over. If neither
                // is set, Duty first applied items are only tagged with law 328.
                if (day.Status == DayStatus.Mission) // DailyMission
                {
                    if ((bool)day.LawProfile.Detail[326])
                    {
                        foreach (var item in day.OccuredItems.SelectMany(n => n))
                        {
                            if (item.ProcessResultType == ProcessResultType.Duty)
                            {
                                item.ProcessResultType = ProcessResultType.Extra;
                                item.ExtraWorkType = ExtraWorkType.Duty;
                                item.SubjectLaw = 326;
                            }
                            else if (item.ProcessResultType == ProcessResultType.Over)
                            {
                                item.ProcessResultType = ProcessResultType.Extra;
                                item.ExtraWorkType = ExtraWorkType.Over;
                                item.SubjectLaw = 326;
                            }
                        }
                    }
                    else if ((bool)day.LawProfile.Detail[327])
                    {
                        // Only the first applied item of each occurred item is looked at and
                        // changed.
                        foreach (var item in day.OccuredItems.Where(n => n[0].ProcessResultType == ProcessResultType.Duty))
                        {
                            item[0].ProcessResultType = ProcessResultType.Over;
                            item[0].SubjectLaw = 327;
                        }
                    }
                    else
                    {
                        foreach (var item in day.OccuredItems)
                        {
                            if (item[0].ProcessResultType == ProcessResultType.Duty)
                            {
                                item[0].SubjectLaw = 328;
                            }
                        }
                    }
                }
                else if (day.Status == DayStatus.Vacation) // DailyVacation
                {
                    // On a medical daily vacation day with entry 52 set, any duty worked becomes
                    // Over with Duty extra work under law 52.
                    if (lawUtility.IsMedicalDailyVacation(day.StateCode))
                    {
                        if ((bool)day.LawProfile.Detail[52])
                        {
                            foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Duty))
                            {
                                item.ProcessResultType = ProcessResultType.Over;
                                item.ExtraWorkType = ExtraWorkType.Duty;
                                item.SubjectLaw = 52;
                            }
                        }
                    }
                    else if (lawUtility.IsRightfulDailyVacation(day.StateCode))
                    {
                        // For rightful daily vacation, the first of entries 16, 17 and 18 that is
                        // set decides. Entry 16 makes the vacation ineffective, 17 turns duty into
                        // Over, and 18 compares the vacation taken with the entry 31 limit when
                        // duty was also worked.
                        if ((bool)day.LawProfile.Detail[16])
                        {
                            MakeIneffectiveVacation(day.OccuredItems.SelectMany(n => n), day.StateCode, 16);
                        }
                        else if ((bool)day.LawProfile.Detail[17])
                        {
                            foreach (var item in day.OccuredItems.SelectMany(n => n))
                            {
                                if (item.ProcessResultType == ProcessResultType.Duty)
                                {
                                    item.ProcessResultType = ProcessResultType.Over;
                                    item.ExtraWorkType = ExtraWorkType.Duty;
                                    item.SubjectLaw = 17;
                                }
                            }
                        }
                        else if ((bool)day.LawProfile.Detail[18])
                        {
                            // The target items follow the day type. MatchShiftItemStart takes this
                            // day's shifts that start on or after it, MathcShiftItemEnd takes
                            // those that end on or before its start, and any other type takes just
                            // this day's items.
                            TimeSpan totalDuty = TimeSpan.Zero, totalVacation = TimeSpan.Zero;
                            IEnumerable<OccuredItem.AppliedOccuredItem> targetItems = null;
                            if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                            {
                                targetItems = day.OccuredItems.Select(n => n.ShiftItem).Distinct().Where(n => n.ProcessedStart >= day.ProcessedStart).SelectMany(n => n.OccuredItems).SelectMany(n => n);
                                totalDuty = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Duty), n => n.ProcessedValue);
                                // Vacation counts only when the occurred item's request subtype is
                                // a rightful daily vacation.
                                totalVacation = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Vacation && lawUtility.IsRightfulDailyVacation(n.OccuredItem.RequestSubTypeID)), n => n.ProcessedValue);
                            }
                            else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                            {
                                targetItems = day.OccuredItems.Select(n => n.ShiftItem).Distinct().Where(n => n.ProcessedEnd <= day.ProcessedStart).SelectMany(n => n.OccuredItems).SelectMany(n => n);
                                totalDuty = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Duty), n => n.ProcessedValue);
                                totalVacation = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Vacation && lawUtility.IsRightfulDailyVacation(n.OccuredItem.RequestSubTypeID)), n => n.ProcessedValue);
                            }
                            else
                            {
                                targetItems = day.OccuredItems.SelectMany(n => n);
                                totalDuty = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Duty), n => n.ProcessedValue);
                                totalVacation = Sum(targetItems.Where(n => n.ProcessResultType == ProcessResultType.Vacation && lawUtility.IsRightfulDailyVacation(n.OccuredItem.RequestSubTypeID)), n => n.ProcessedValue);
                            }

                            // With some duty, vacation over the entry 31 limit makes the vacation
                            // ineffective under law 31. Within the limit, the day returns to
                            // Normal. Example: a 2-hour limit with 1.5 hours of vacation and 6
                            // hours of duty keeps the day Normal. With no duty, everything stays
                            // as it was.
                            TimeSpan approvedRightfulVacation = (TimeSpan)day.LawProfile.Detail[31];
                            if (totalDuty > TimeSpan.Zero)
                            {
                                if (totalVacation > approvedRightfulVacation)
                                {
                                    MakeIneffectiveVacation(targetItems, day.StateCode, 31);
                                }
                                else
                                {
                                    day.Status = DayStatus.Normal;
                                    day.StateCode = 0;
                                    // Only applied items with request code 10 are recoded, to
                                    // Vacation with code 30 under law 18.
                                    foreach (var item in targetItems.Where(n => n.RequestCode == 10))
                                    {
                                        item.ProcessResultType = ProcessResultType.Vacation;
                                        item.RequestCode = 30;
                                        item.SubjectLaw = 18;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other daily vacation types turn worked duty into Over when entry 17 is
                        // set, and into Extra otherwise. They get Duty extra work and the day's
                        // state code as the request code.
                        if (lawUtility.IsOtherDailyVacation(day.StateCode)
                            || (hasVacationAlarm && lawUtility.IsParturtionVacation(day.StateCode)))
                        {
                            ProcessResultType tempResult = (bool)day.LawProfile.Detail[17] ? ProcessResultType.Over : ProcessResultType.Extra;
                            foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Duty))
                            {
                                item.ProcessResultType = tempResult;
                                item.ExtraWorkType = ExtraWorkType.Duty;
                                item.RequestCode = day.StateCode;
                            }
                        }
                    }
                }
                else if (day.Status == DayStatus.Normal)
                {
                    // A normal day's state code is 1 when any of its occurred items sits on duty
                    // work, and 0 otherwise.
                    day.StateCode = (day.OccuredItems.Any(n => n.WorkItem.WorkTypeID == WorkType.Duty)) ? 1 : 0;
                    // A Duty item that came from a request becomes Extra plus Vacation under law
                    // 33 in two cases. One is when entry 33 is unset and the request is rightful
                    // hourly vacation. The other is when an alarm flag matches the request's type.
                    foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.OccuredItem.RequestTypeID != 0 && n.ProcessResultType == ProcessResultType.Duty))
                    {
                        if ((!(bool)day.LawProfile.Detail[33] && lawUtility.IsRightfulHourlyVacation(item.OccuredItem.RequestSubTypeID))
                            || (hasLactatingAlarm && lawUtility.IsLactatingVacation(item.OccuredItem.RequestSubTypeID))
                            || (hasOtherHourlyVacationAlarm && lawUtility.IsOtherHourlyVacation(item.OccuredItem.RequestSubTypeID))
                            || (hasMissionRestAlarm && lawUtility.IsMissionRestVacation(item.OccuredItem.RequestSubTypeID)))
                        {
                            item.ProcessResultType = ProcessResultType.Extra | ProcessResultType.Vacation;
                            item.RequestCode = item.OccuredItem.RequestSubTypeID;
                            item.SubjectLaw = 33;
                            item.ExtraWorkType = ExtraWorkType.Duty;
                        }
                    }

                    if (day.Status == DayStatus.Normal)
                    {
                        // If the day's rightful hourly vacation not on mandatory work exceeds the
                        // entry 31 limit, the day becomes daily vacation code 10. Its vacation is
                        // then made ineffective under law 31. With entry 17 set, every item with
                        // Duty extra work also becomes Over. Example: 4 hours taken against a
                        // 3.5-hour limit converts the day.
                        TimeSpan totalSpentHourlyVacation = Sum(day.OccuredItems.SelectMany(n => n)
                                                                    .Where(n => n.ProcessResultType == ProcessResultType.Vacation && n.ExtraWorkType != ExtraWorkType.Mandatory && lawUtility.IsRightfulHourlyVacation(n.RequestCode.Value)),
                                                                n => n.ProcessedValue);
                        TimeSpan hourlyVacationBudget = (TimeSpan)day.LawProfile.Detail[31];
                        if (totalSpentHourlyVacation > hourlyVacationBudget)
                        {
                            day.Status = DayStatus.Vacation;
                            day.StateCode = 10;
                            MakeIneffectiveVacation(day.OccuredItems.SelectMany(n => n), 10, 31);
                            if ((bool)day.LawProfile.Detail[17])
                            {
                                foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.ExtraWorkType == ExtraWorkType.Duty))
                                {
                                    item.ProcessResultType = ProcessResultType.Over;
                                }
                            }
                        }
                    }
                }

                // On a rightful daily vacation day, every item of the shifts holding vacation
                // requests is recoded to subtype 10. Those shifts are filtered by day type as
                // above, and a first applied Lack becomes Vacation code 10. TotalRightfulVacation
                // is entry 14 when entry 13 is set. Otherwise it is the span of duty items: this
                // day's under MatchDay, or those of the selected shifts under other types.
                if (day.Status == DayStatus.Vacation && lawUtility.IsRightfulDailyVacation(day.StateCode))
                {
                    // The query is deferred, so the Sum further down enumerates it again, after
                    // the recoding below has run.
                    var shitfs = (from n in day.OccuredItems where n.RequestTypeID == RequestType.Vacation select n.ShiftItem).Distinct();
                    if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                    {
                        shitfs = from n in shitfs where n.ProcessedStart >= day.ProcessedStart select n;
                    }
                    else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                    {
                        shitfs = from n in shitfs where n.ProcessedEnd <= day.ProcessedStart select n;
                    }

                    foreach (var item in shitfs.SelectMany(n => n.OccuredItems))
                    {
                        // Every occurred item in those shifts is recoded, not only the vacation
                        // requests.
                        item.RequestSubTypeID = 10;
                        item.RequestTypeID = RequestType.Vacation;
                        if (item[0].ProcessResultType == ProcessResultType.Lack)
                        {
                            item[0].ProcessResultType = ProcessResultType.Vacation;
                            item[0].RequestCode = 10;
                        }
                    }

                    if ((bool)day.LawProfile.Detail[13])
                    {
                        day.TotalRightfulVacation = (TimeSpan)day.LawProfile.Detail[14];
                    }
                    else
                    {
                        if (settings.DailyProcessType == DailyProcessType.MatchDay)
                        {
                            day.TotalRightfulVacation = Sum(day.OccuredItems.Where(n => n.WorkItem.WorkTypeID == WorkType.Duty), n => n.End - n.Start);
                        }
                        else
                        {
                            day.TotalRightfulVacation = Sum(shitfs, n => Sum(n.OccuredItems.Where(m => m.WorkItem.WorkTypeID == WorkType.Duty), m => m.End - m.Start));
                        }
                    }
                }

                // Medical daily vacation does the same recoding, with subtype and code 50, but
                // sets no TotalRightfulVacation.
                if (day.Status == DayStatus.Vacation && lawUtility.IsMedicalDailyVacation(day.StateCode))
                {
                    var shitfs = (from n in day.OccuredItems where n.RequestTypeID == RequestType.Vacation select n.ShiftItem).Distinct();
                    if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                    {
                        shitfs = from n in shitfs where n.ProcessedStart >= day.ProcessedStart select n;
                    }
                    else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                    {
                        shitfs = from n in shitfs where n.ProcessedEnd <= day.ProcessedStart select n;
                    }

                    foreach (var item in shitfs.SelectMany(n => n.OccuredItems))
                    {
                        item.RequestSubTypeID = 50;
                        item.RequestTypeID = RequestType.Vacation;
                        if (item[0].ProcessResultType == ProcessResultType.Lack)
                        {
                            item[0].ProcessResultType = ProcessResultType.Vacation;
                            item[0].RequestCode = 50;
                        }
                    }
                }
            }

            // Holidays between two similar days
            for (int index = 0; index < calendarDays.Count; index++)
            {
                CalendarDayItem day = calendarDays[index];
                // The first day of the year restarts the prev middle vacation count at zero, so
                // the new year's count registers as a change below.
                if (day.RelativeDayOfYear == 1)
                {
                    prevMiddleVacationCount = 0;
                }

                if ((bool)day.LawProfile.Detail[20])
                {
                    // Convert.ToByte throws OverflowException for values outside 0 to 255.
                    middleVacationCount = Convert.ToByte(day.LawProfile.Detail[21]);
                }
                else
                {
                    middleVacationCount = 0;
                }

                // A change in the middle count adjusts the value already stored on the day by the
                // difference, then clamps at zero. Example: a prev count of 3 and a new count of 5
                // give a diff of −2, so the remainder is the day's count plus 2.
                if (middleVacationCount != prevMiddleVacationCount)
                {
                    int diff = prevMiddleVacationCount - middleVacationCount;
                    remainingMiddleVacation = (short)(day.RemainingMiddleVacationCount - diff);

                    prevMiddleVacationCount = middleVacationCount;
                    if (remainingMiddleVacation < 0)
                        remainingMiddleVacation = 0;
                }

                // Every day stores the remainder, including days with no change, so the value
                // carries forward.
                day.RemainingMiddleVacationCount = remainingMiddleVacation;

                // A holiday that is neither the first nor the last day of the range looks outward,
                // past neighbouring holidays, for the nearest non-holiday day on each side.
                // Reaching an edge of the range sets that side to false.
                if (index > 0 && index < calendarDays.Count - 1 && day.HolidayTypeID.HasValue)
                {
                    int before = 1;
                    int after = 1;
                    bool? hasBefore = null;
                    bool? hasAfter = null;
                    // Each side moves one day per round until it settles, so the loop ends within
                    // the length of the range.
                    while (!hasBefore.HasValue || !hasAfter.HasValue)
                    {
                        if (!hasBefore.HasValue)
                        {
                            if (index - before > -1)
                            {
                                if (calendarDays[index - before].HolidayTypeID.HasValue)
                                    before++;
                                else
                                    hasBefore = true;
                            }
                            else
                            {
                                hasBefore = false;
                            }
                        }

                        if (!hasAfter.HasValue)
                        {
                            if (index + after < calendarDays.Count)
                            {
                                if (calendarDays[index + after].HolidayTypeID.HasValue)
                                    after++;
                                else
                                    hasAfter = true;
                            }
                            else
                            {
                                hasAfter = false;
                            }
                        }
                    }

                    // Both sides must exist and share the same state code and status. Example:
                    // Vacation, Holiday, Holiday, Vacation at indexes 0 to 3 gives before = 1 and
                    // after = 2 for index 1, and middleDays is Skip(1).Take(2), the two holidays.
                    if (hasBefore == true && hasAfter == true
                        && calendarDays[index - before].StateCode == calendarDays[index + after].StateCode
                        && calendarDays[index - before].Status == calendarDays[index + after].Status)
                    {
                        CalendarDayItem beforeDay = calendarDays[index - before];
                        IEnumerable<CalendarDayItem> middleDays = calendarDays.Skip(index - before + 1).Take(index + after - (index - before + 1));
                        DayStatus status = beforeDay.Status;
                        int stateCode = beforeDay.StateCode;
                        // Only this holiday day changes; the next holiday in the run repeats the
                        // search for itself. A mission neighbour passes its status when entry 324
                        // is set. A medical vacation neighbour needs entry 53 and gives entry 54
                        // as TotalRightfulVacation. An absence neighbour needs entry 294.
                        if (beforeDay.Status == DayStatus.Mission)
                        {
                            if ((bool)day.LawProfile.Detail[324])
                            {
                                day.StateCode = stateCode;
                                day.Status = status;
                                day.IsMiddle = true;
                            }
                        }
                        else if (!middleDays.Any(n => n.HolidayTypeID != 1)
                                 && (bool)day.LawProfile.Detail[20]
                                 && lawUtility.IsRightfulDailyVacation(beforeDay.StateCode)
                                 && beforeDay.Status == DayStatus.Vacation)
                        {
                            // Rightful daily vacation also needs entry 20, every day in between to
                            // be holiday type 1, and a middle count left. Each holiday bridged
                            // this way spends one count, takes entry 22 as TotalRightfulVacation
                            // and records the new remainder.
                            if (remainingMiddleVacation > 0 && day.HolidayTypeID.HasValue)
                            {
                                TimeSpan middleVacation = (TimeSpan)day.LawProfile.Detail[22];
                                day.StateCode = stateCode;
                                day.Status = status;
                                day.IsMiddle = true;
                                day.TotalRightfulVacation = middleVacation;
                                remainingMiddleVacation--;
                                day.RemainingMiddleVacationCount = remainingMiddleVacation;
                            }
                        }
                        else if (beforeDay.Status == DayStatus.Vacation && (bool)day.LawProfile.Detail[53] && lawUtility.IsMedicalDailyVacation(beforeDay.StateCode))
                        {
                            day.TotalRightfulVacation = (TimeSpan)day.LawProfile.Detail[54];
                            day.StateCode = stateCode;
                            day.Status = status;
                            day.IsMiddle = true;
                        }
                        else if (beforeDay.Status == DayStatus.Absence && (bool)day.LawProfile.Detail[294])
                        {
                            day.StateCode = stateCode;
                            day.Status = status;
                            day.IsMiddle = true;
                        }
                    }
                }
            }

            // Balances
            foreach (var day in calendarDays)
            {
                // With entries 6 and 38 set, the vacation still to come this year is the monthly
                // amount times the months after this one. Example: 150 minutes a month in month 9
                // gives 150 × 3 = 450 minutes.
                if ((bool)day.LawProfile.Detail[6] && (bool)day.LawProfile.Detail[38])
                {
                    day.RemainingVacationToYearEnd = new TimeSpan(0, (int)((TimeSpan)day.LawProfile.Detail[2]).TotalMinutes * (12 - day.MonthInfo.RelativeMonth), 0);
                }

                // Year rollover: this runs only when a previous day exists and the redeemable
                // balance is not negative. The balance is capped at entry 42 hours when entry 41
                // is set, with the surplus stored on the previous day's month. It is then added to
                // the previous year's saved vacation, less what was spent from it, and capped at
                // entry 44 hours when entry 43 is set.
                if (day.RelativeDayOfYear == 1)
                {
                    prevMedicalVacationCount = 0;

                    if (prevDay != null && totalRedeemableVacation >= TimeSpan.Zero)
                    {
                        Dictionary<int, ValueType> tempLaw = prevDay.LawProfile.Detail;
                        if (totalRedeemableVacation > TimeSpan.Zero)
                        {
                            if ((bool)tempLaw[41])
                            {
                                TimeSpan yearlyVacation = new TimeSpan((int)tempLaw[42], 0, 0);
                                if (totalRedeemableVacation > yearlyVacation)
                                {
                                    // Example: 130 redeemable hours against a 120-hour cap store
                                    // 10 hours on the previous month and carry 120 hours.
                                    prevDay.MonthInfo.RedeemmableVacation = totalRedeemableVacation - yearlyVacation;
                                    totalRedeemableVacation = yearlyVacation;
                                }
                            }
                        }

                        // Example: 40 hours saved, 10 spent and 20 redeemable give 50 hours; a
                        // 45-hour cap in entry 44 brings it to 45.
                        day.YearInfo.SavedVacation = prevDay.YearInfo.SavedVacation - totalSpentSavedVacation + totalRedeemableVacation;
                        if ((bool)tempLaw[43])
                        {
                            TimeSpan vacationPerYearTotal = new TimeSpan((int)tempLaw[44], 0, 0);
                            if (day.YearInfo.SavedVacation > vacationPerYearTotal)
                            {
                                day.YearInfo.SavedVacation = vacationPerYearTotal;
                            }
                        }
                    }

                    // The year's spent saved vacation, redeemable balance and medical remainder
                    // restart at zero. prevMedicalVacationCount was zeroed above, so the medical
                    // check adds the new year's full count.
                    totalSpentSavedVacation = TimeSpan.Zero;
                    totalRedeemableVacation = TimeSpan.Zero;
                    remainingMedicalVacation = 0;
                }

                // Month rollover: incentive vacation reloads from the month, and the lack and
                // every over budget restart. prev monthly vacation is zeroed, so the accrual below
                // adds the full monthly amount on day 1.
                if (day.RelativeDay == 1)
                {
                    totalIncentiveVacation = day.MonthInfo.TotalIncentiveVacation;
                    totalMonthlyLack = TimeSpan.Zero;
                    prevNormalOver = TimeSpan.Zero;
                    remainingNormalOver = TimeSpan.Zero;
                    prevWeekendOver = TimeSpan.Zero;
                    remainingWeekendOver = TimeSpan.Zero;
                    prevOfficialOver = TimeSpan.Zero;
                    remainingOfficialOver = TimeSpan.Zero;
                    prevAgreedOver = TimeSpan.Zero;
                    remainingAgreedOver = TimeSpan.Zero;
                    prevMonthlyVacation = TimeSpan.Zero;
                    // The month's TotalRedeemedVacation is taken from the carried balance. A
                    // negative result is cleared to zero only when entry 6 is set and entry 38 is
                    // not.
                    totalRedeemableVacation = totalRedeemableVacation - day.MonthInfo.TotalRedeemedVacation;
                    if (totalRedeemableVacation < TimeSpan.Zero && (bool)day.LawProfile.Detail[6] && !(bool)day.LawProfile.Detail[38])
                    {
                        totalRedeemableVacation = TimeSpan.Zero;
                    }

                    // With entry 36 set, a positive balance above entry 37 hours is capped and the
                    // surplus goes to the previous day's month; otherwise zero is recorded there.
                    // Example: 30 hours against a 24-hour cap store 6 hours and keep 24.
                    if (prevDay != null && totalRedeemableVacation > TimeSpan.Zero)
                    {
                        Dictionary<int, ValueType> tempLaw = prevDay.LawProfile.Detail;
                        if ((bool)tempLaw[36])
                        {
                            TimeSpan vacationPerMonthTotal = new TimeSpan((int)tempLaw[37], 0, 0);
                            if (totalRedeemableVacation > vacationPerMonthTotal)
                            {
                                prevDay.MonthInfo.RedeemmableVacation = totalRedeemableVacation - vacationPerMonthTotal;
                                totalRedeemableVacation = vacationPerMonthTotal;
                            }
                            else
                            {
                                prevDay.MonthInfo.RedeemmableVacation = TimeSpan.Zero;
                            }
                        }
                    }
                }

                // Each over budget follows the prev and current pattern: a change in the limit
                // adds the difference prorated by the days left, counting today, truncated to
                // whole minutes.
                if ((bool)day.LawProfile.Detail[100])
                    normalOver = new TimeSpan((int)day.LawProfile.Detail[103], 0, 0);
                else
                    normalOver = TimeSpan.Zero;

                if (normalOver != prevNormalOver)
                {
                    // Example: a normal over limit raised from 20 to 30 hours on day 21 of a
                    // 30-day month adds 10 × 600 / 30 = 200 minutes.
                    remainingNormalOver += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (normalOver - prevNormalOver).TotalMinutes / day.MonthInfo.Days), 0);
                    prevNormalOver = normalOver;
                }

                if ((bool)day.LawProfile.Detail[360])
                    weekendOver = new TimeSpan((int)day.LawProfile.Detail[364], 0, 0);
                else
                    weekendOver = TimeSpan.Zero;

                if (weekendOver != prevWeekendOver)
                {
                    remainingWeekendOver += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (weekendOver - prevWeekendOver).TotalMinutes / day.MonthInfo.Days), 0);
                    prevWeekendOver = weekendOver;
                }

                if ((bool)day.LawProfile.Detail[350])
                    officialOver = new TimeSpan((int)day.LawProfile.Detail[354], 0, 0);
                else
                    officialOver = TimeSpan.Zero;

                if (officialOver != prevOfficialOver)
                {
                    remainingOfficialOver += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (officialOver - prevOfficialOver).TotalMinutes / day.MonthInfo.Days), 0);
                    prevOfficialOver = officialOver;
                }

                if ((bool)day.LawProfile.Detail[370])
                    agreedOver = new TimeSpan((int)day.LawProfile.Detail[374], 0, 0);
                else
                    agreedOver = TimeSpan.Zero;

                if (agreedOver != prevAgreedOver)
                {
                    remainingAgreedOver += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (agreedOver - prevAgreedOver).TotalMinutes / day.MonthInfo.Days), 0);
                    prevAgreedOver = agreedOver;
                }

                // The medical count is prorated by the days left in the year and clamped at zero.
                if ((bool)day.LawProfile.Detail[50])
                    medicalVacationCount = Convert.ToInt16(day.LawProfile.Detail[51]);
                else
                    medicalVacationCount = 0;

                if (medicalVacationCount != prevMedicalVacationCount)
                {
                    // Example: 12 medical days set on day 1 of a 365-day year add 365 × 12 / 365 =
                    // 12.
                    remainingMedicalVacation = (short)(remainingMedicalVacation + (day.YearInfo.Days - day.RelativeDayOfYear + 1) * (medicalVacationCount - prevMedicalVacationCount) / day.YearInfo.Days);
                    prevMedicalVacationCount = medicalVacationCount;
                    if (remainingMedicalVacation < 0)
                        remainingMedicalVacation = 0;
                }

                // Monthly vacation accrues only when entries 1 and 6 are both set. When it
                // changes, the prorated difference goes into the redeemable balance.
                if ((bool)day.LawProfile.Detail[1])
                {
                    if ((bool)day.LawProfile.Detail[6])
                        monthlyVacation = (TimeSpan)day.LawProfile.Detail[2];
                    else
                        monthlyVacation = TimeSpan.Zero;
                }
                else
                {
                    monthlyVacation = TimeSpan.Zero;
                }

                if (monthlyVacation != prevMonthlyVacation)
                {
                    // Example: an accrual of 150 minutes adds all 150 on day 1; switched on at day
                    // 16 of a 30-day month it adds 75.
                    totalRedeemableVacation += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) * (monthlyVacation - prevMonthlyVacation).TotalMinutes / day.MonthInfo.Days), 0);
                    prevMonthlyVacation = monthlyVacation;

                    // After the accrual, the balance is checked for a deficit, counting the rest
                    // of the year's accrual when entries 6 and 38 are set. A deficit is met first
                    // from incentive vacation, which is recorded on the day as spent incentive,
                    // then from saved vacation not yet spent.
                    TimeSpan tempTotalRedeemableVacation = TimeSpan.Zero;
                    if ((bool)day.LawProfile.Detail[6])
                    {
                        if ((bool)day.LawProfile.Detail[38])
                        {
                            tempTotalRedeemableVacation = totalRedeemableVacation + day.RemainingVacationToYearEnd;
                        }
                        else
                        {
                            tempTotalRedeemableVacation = totalRedeemableVacation;
                        }
                    }
                    else
                    {
                        tempTotalRedeemableVacation = totalRedeemableVacation;
                    }
                    // Example: a balance of −60 minutes with 40 minutes of incentive takes all 40,
                    // leaving −20. With 100 minutes saved and none spent, 20 more are marked spent
                    // and the balance reaches zero. With only 15 unspent saved minutes, 15 are
                    // taken and −5 remains.
                    if (tempTotalRedeemableVacation < TimeSpan.Zero)
                    {
                        tempTotalRedeemableVacation = -tempTotalRedeemableVacation;
                        if (totalIncentiveVacation > TimeSpan.Zero)
                        {
                            if (tempTotalRedeemableVacation > totalIncentiveVacation)
                            {
                                totalRedeemableVacation += totalIncentiveVacation;
                                day.DailySpentIncentiveVacation = day.DailySpentIncentiveVacation + totalIncentiveVacation;
                                tempTotalRedeemableVacation -= totalIncentiveVacation;
                                totalIncentiveVacation = TimeSpan.Zero;
                            }
                            else
                            {
                                totalRedeemableVacation += tempTotalRedeemableVacation;
                                day.DailySpentIncentiveVacation = day.DailySpentIncentiveVacation + tempTotalRedeemableVacation;
                                totalIncentiveVacation -= tempTotalRedeemableVacation;
                                tempTotalRedeemableVacation = TimeSpan.Zero;
                            }
                        }

                        if (tempTotalRedeemableVacation > TimeSpan.Zero && day.YearInfo.SavedVacation > totalSpentSavedVacation)
                        {
                            if (day.YearInfo.SavedVacation - totalSpentSavedVacation >= tempTotalRedeemableVacation)
                            {
                                totalSpentSavedVacation += tempTotalRedeemableVacation;
                            }
                            else
                            {
                                tempTotalRedeemableVacation = day.YearInfo.SavedVacation - totalSpentSavedVacation;
                                totalSpentSavedVacation = day.YearInfo.SavedVacation;
                            }

                            totalRedeemableVacation += tempTotalRedeemableVacation;
                        }
                    }
                }

                // On non-holiday days with entry 310 set, MissionIn items whose request is an
                // hourly mission gain the Duty flag under law 310. RequestCode.Value requires each
                // MissionIn item on such a day to carry a code.
                if (day.HolidayTypeID == null && (bool)day.LawProfile.Detail[310])
                {
                    foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.MissionIn))
                    {
                        if (lawUtility.IsHourlyMission(item.RequestCode.Value))
                        {
                            item.ProcessResultType = ProcessResultType.Duty | ProcessResultType.MissionIn;
                            item.SubjectLaw = 310;
                        }
                    }
                }

                // Entry 302 gives every MissionOut item the Over flag under law 302, on holidays
                // as well.
                if ((bool)day.LawProfile.Detail[302])
                {
                    foreach (var item in day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.MissionOut))
                    {
                        item.ProcessResultType = ProcessResultType.Over | ProcessResultType.MissionOut;
                        item.SubjectLaw = 302;
                    }
                }

                // PrepareDay receives the over budget that matches the day. Ordinary days get the
                // normal budget. Holiday types 1, 2 and others get the weekend, official or agreed
                // budget when entry 360, 350 or 370 is set, and the normal budget otherwise. The
                // balances go by ref, so its changes carry into the following days.
                if (day.HolidayTypeID == null)
                {
                    PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingNormalOver);
                }
                else if (day.HolidayTypeID == 1)
                {
                    if ((bool)day.LawProfile.Detail[360])
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingWeekendOver);
                    else
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingNormalOver);
                }
                else if (day.HolidayTypeID == 2)
                {
                    if ((bool)day.LawProfile.Detail[350])
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingOfficialOver);
                    else
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingNormalOver);
                }
                else
                {
                    if ((bool)day.LawProfile.Detail[370])
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingAgreedOver);
                    else
                        PrepareDay(day, lawUtility, ref totalRedeemableVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref totalIncentiveVacation, ref remainingNormalOver);
                }

                // A positive absence deduction is taken from the vacation balances through
                // SubtractRightfulVacation with Subtract.Anyway.
                if (day.AbsenceEquiDeduction > TimeSpan.Zero)
                {
                    SubtractRightfulVacation(day.AbsenceEquiDeduction, day, Subtract.Anyway, ref totalRedeemableVacation, ref totalIncentiveVacation, ref totalSpentSavedVacation);
                }

                // Entry 3 accrues vacation from work: duty and MissionIn time in hours, times
                // entry 7, in minutes. Example: 8 hours with a factor of 5 give 40 minutes. The
                // product is truncated to whole minutes.
                if ((bool)day.LawProfile.Detail[3])
                {
                    TimeSpan totalProcessedValue = Sum(day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Duty || n.ProcessResultType == ProcessResultType.MissionIn),
                                                       n => n.ProcessedValue);
                    totalRedeemableVacation = totalRedeemableVacation + new TimeSpan(0, (int)(totalProcessedValue.TotalHours * (int)day.LawProfile.Detail[7]), 0);
                }

                // Each day's lack adds to the month's running total, which the month rollover
                // resets.
                totalMonthlyLack = totalMonthlyLack + Sum(day.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Lack), n => n.ProcessedValue);

                // The cumulative lack is written to the month on every day, so the month holds
                // the latest total.
                day.MonthInfo.TotalLack = totalMonthlyLack;

                // The day keeps a snapshot of every balance after its processing; the next day
                // continues from the same locals.
                day.TotalSpentSavedVacation = totalSpentSavedVacation;
                day.RemainingRightfulVacation = totalRedeemableVacation;
                day.RemainingWeekendOver = remainingWeekendOver;
                day.RemainingAgreedOver = remainingAgreedOver;
                day.RemainingIncentiveVacation = totalIncentiveVacation;
                day.RemainingMedicalVacation = remainingMedicalVacation;
                day.RemainingNormalOver = remainingNormalOver;
                day.RemainingOfficialOver = remainingOfficialOver;
                day.CumulativeMonthlyLack = totalMonthlyLack;

                // prevDay becomes this day, so the next day's year and month rollovers cap and
                // store against the period just closed.
                prevDay = day;
            }

            // First and last of shift
            foreach (var shift in shiftItems)
            {
                // This pass runs after the balances are computed, so the First and Last flags and
                // tolerance laws it sets do not reach the balance pass.
                ProcessedWorkItem firstDuty = shift.FirstDutyIndex > -1 ? shift.WorkItems[shift.FirstDutyIndex] : null;
                ProcessedWorkItem lastDuty = shift.LastDutyIndex > -1 ? shift.WorkItems[shift.LastDutyIndex] : null;
                if (firstDuty != null)
                {
                    // Over or plain Extra items on non-holiday days that end by the first duty's
                    // start gain the First flag. Those that start at or after the last duty's end
                    // gain Last. The Contains check also catches results that already combine Over
                    // with other flags.
                    foreach (var item in shift.OccuredItems.Where(n => n.End <= firstDuty.ProcessedStart && !n.DayItem.HolidayTypeID.HasValue).SelectMany(n => n))
                    {
                        if (Contains(item.ProcessResultType, ProcessResultType.Over))
                            item.ProcessResultType |= ProcessResultType.First;
                        else if (item.ProcessResultType == ProcessResultType.Extra)
                            item.ProcessResultType |= ProcessResultType.First;
                    }

                    foreach (var item in shift.OccuredItems.Where(n => n.Start >= lastDuty.ProcessedEnd && !n.DayItem.HolidayTypeID.HasValue).SelectMany(n => n))
                    {
                        if (Contains(item.ProcessResultType, ProcessResultType.Over))
                            item.ProcessResultType |= ProcessResultType.Last;
                        else if (item.ProcessResultType == ProcessResultType.Extra)
                            item.ProcessResultType |= ProcessResultType.Last;
                    }

                    // Start and end tolerances apply only to shifts that are not absences and have
                    // valid traffic.
                    if (!shift.IsAbsence && shift.HasValidTraffics)
                    {
                        OccuredItem first = firstDuty.OccuredItems[0];
                        // When the first duty starts with a Lack and no service delay applies, itm
                        // is the first later occurred item that begins with Duty, MissionIn or
                        // non-mandatory Vacation. The code requires such an item, since First
                        // throws InvalidOperationException when none exists. The lacks are every
                        // Lack applied item in occurred items ending by itm's start.
                        if (!shift.HasAppliedServiceDelay && first[0].ProcessResultType == ProcessResultType.Lack)
                        {
                            itm = shift.OccuredItems.First(n => (Contains(n[0].ProcessResultType, ProcessResultType.Duty)
                                                                 || Contains(n[0].ProcessResultType, ProcessResultType.MissionIn)
                                                                 || Contains(n[0].ProcessResultType, ProcessResultType.Vacation) && n[0].ExtraWorkType != ExtraWorkType.Mandatory)
                                                                && n.Start > first.Start);
                            List<OccuredItem.AppliedOccuredItem> lacks = shift.OccuredItems.Where(n => n.End <= itm.Start).SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Lack).ToList();
                            // Entry 208 marks all those lacks as first lack under law 209;
                            // otherwise they are graded against two tolerances.
                            if ((bool)shift.LawProfile.Detail[208])
                            {
                                foreach (var item in lacks)
                                {
                                    item.ProcessResultType = ProcessResultType.First | ProcessResultType.Lack;
                                    item.SubjectLaw = 209;
                                }
                            }
                            else
                            {
                                // startsWithVacation tells whether itm begins with vacation. With
                                // entry 213 set, lacks in the first tier count as NoProblem under
                                // law 213 unless itm does begin with vacation.
                                OccuredItem.AppliedOccuredItem firstApplied = itm.FirstOrDefault();
                                bool? startsWithVacation = firstApplied == null ? (bool?)null : Contains(firstApplied.ProcessResultType, ProcessResultType.Vacation);
                                // The first tier is entry 211 minutes. The second is entry 224
                                // minutes and is used only when entry 223 is set. Lacks beyond the
                                // last tier form the next tier.
                                TimeSpan firstTolerance = new TimeSpan(0, (int)shift.LawProfile.Detail[211], 0);
                                TimeSpan secondTolerance = new TimeSpan(0, (int)shift.LawProfile.Detail[224], 0);
                                TimeSpan accumulated = TimeSpan.Zero;
                                bool inFirst = true;
                                bool inSecond = true;
                                // The laws are chosen from the total lack before the walk, so each
                                // tier's law is fixed by the whole total.
                                TimeSpan totalLack = Sum(lacks, n => n.ProcessedValue);
                                bool secondAffectsFirst = (bool)shift.LawProfile.Detail[225];
                                bool hasSecondTolerance = (bool)shift.LawProfile.Detail[223];
                                bool thirdAffectsFirst = (bool)shift.LawProfile.Detail[238];
                                bool vacationIgnoresTolerance = (bool)shift.LawProfile.Detail[213];
                                int firstLaw = 0;
                                int secondLaw = 0;
                                int thirdLaw = 0;
                                ProcessResultType firstResult = ProcessResultType.First | ProcessResultType.Lack;

                                // Within the first tier, the first law is 218, or with 213 set
                                // either 213 (NoProblem) or, when itm starts with vacation, 231
                                // (second tier on) or 222. Within the second tier, 225 keeps that
                                // choice (231 standing for 222) or gives 231, and the second law
                                // is 231. Beyond it, 238 with 225 keeps the choice, 238 alone
                                // gives 231, and neither gives 237 to first and second; third is
                                // 237. Without a second tier, 225 keeps the choice or gives 222,
                                // and the rest is 222.
                                if (totalLack <= firstTolerance)
                                {
                                    if (vacationIgnoresTolerance)
                                    {
                                        if (startsWithVacation == true)
                                            firstLaw = hasSecondTolerance ? 231 : 222;
                                        else
                                        {
                                            firstResult = ProcessResultType.NoProblem;
                                            firstLaw = 213;
                                        }
                                    }
                                    else
                                    {
                                        firstLaw = 218;
                                    }
                                }
                                else if (hasSecondTolerance)
                                {
                                    if (totalLack <= secondTolerance)
                                    {
                                        if (secondAffectsFirst)
                                        {
                                            if (vacationIgnoresTolerance)
                                            {
                                                if (startsWithVacation == true)
                                                    firstLaw = 231;
                                                else
                                                {
                                                    firstResult = ProcessResultType.NoProblem;
                                                    firstLaw = 213;
                                                }
                                            }
                                            else
                                            {
                                                firstLaw = 218;
                                            }
                                        }
                                        else
                                        {
                                            firstLaw = 231;
                                        }
                                        secondLaw = 231;
                                    }
                                    else
                                    {
                                        if (thirdAffectsFirst)
                                        {
                                            if (secondAffectsFirst)
                                            {
                                                if (vacationIgnoresTolerance)
                                                {
                                                    if (startsWithVacation == true)
                                                        firstLaw = 231;
                                                    else
                                                    {
                                                        firstResult = ProcessResultType.NoProblem;
                                                        firstLaw = 213;
                                                    }
                                                }
                                                else
                                                {
                                                    firstLaw = 218;
                                                }
                                            }
                                            else
                                            {
                                                firstLaw = 231;
                                            }
                                            secondLaw = 231;
                                        }
                                        else
                                        {
                                            firstLaw = 237;
                                            secondLaw = 237;
                                        }
                                        thirdLaw = 237;
                                    }
                                }
                                else
                                {
                                    if (secondAffectsFirst)
                                    {
                                        if (vacationIgnoresTolerance)
                                        {
                                            if (startsWithVacation == true)
                                                firstLaw = 222;
                                            else
                                            {
                                                firstResult = ProcessResultType.NoProblem;
                                                firstLaw = 213;
                                            }
                                        }
                                        else
                                        {
                                            firstLaw = 218;
                                        }
                                    }
                                    else
                                    {
                                        firstLaw = 222;
                                    }
                                    secondLaw = 222;
                                    thirdLaw = 222;
                                }

                                // The lacks are walked in order with a running total. An item that
                                // crosses a tier boundary keeps the earlier tier's result, and
                                // Split is passed the part beyond the boundary with the next
                                // tier's law. Example: tiers at 10 and 30 minutes with lacks of 5,
                                // 20 and 15. The 5 stays first tier; at 25 the second item is
                                // split with 15 going to the second tier. At 40 the third item is
                                // second tier, and 10 is split off to the third.
                                foreach (var item in lacks)
                                {
                                    accumulated += item.ProcessedValue;
                                    if (accumulated <= firstTolerance)
                                    {
                                        item.ProcessResultType = firstResult;
                                        item.SubjectLaw = firstLaw;
                                        // Landing exactly on the boundary closes the first tier,
                                        // so the next item starts in the second tier without a
                                        // split.
                                        if (accumulated == firstTolerance)
                                            inFirst = false;
                                    }
                                    else if (hasSecondTolerance)
                                    {
                                        if (accumulated <= secondTolerance)
                                        {
                                            if (inFirst)
                                            {
                                                item.ProcessResultType = firstResult;
                                                item.SubjectLaw = firstLaw;
                                                item.Split(accumulated - firstTolerance, ProcessResultType.First | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                                inFirst = false;
                                            }
                                            else
                                            {
                                                item.ProcessResultType = ProcessResultType.First | ProcessResultType.Lack;
                                                item.SubjectLaw = secondLaw;
                                            }

                                            if (accumulated == secondTolerance)
                                                inSecond = false;
                                        }
                                        else
                                        {
                                            if (inFirst)
                                            {
                                                item.ProcessResultType = firstResult;
                                                item.SubjectLaw = firstLaw;
                                                // One item that spans both boundaries is split
                                                // twice. Example: a single 40-minute lack with tiers
                                                // at 10 and 30 passes 30 to the second law, then 10
                                                // of that rest to the third.
                                                OccuredItem.AppliedOccuredItem rest = item.Split(accumulated - firstTolerance, ProcessResultType.First | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                                rest.Split(accumulated - secondTolerance, ProcessResultType.First | ProcessResultType.Lack, ExtraWorkType.None, 0, thirdLaw);
                                                inFirst = false;
                                                inSecond = false;
                                            }
                                            else if (inSecond)
                                            {
                                                item.ProcessResultType = ProcessResultType.First | ProcessResultType.Lack;
                                                item.SubjectLaw = secondLaw;
                                                item.Split(accumulated - secondTolerance, ProcessResultType.First | ProcessResultType.Lack, ExtraWorkType.None, 0, thirdLaw);
                                                inSecond = false;
                                            }
                                            else
                                            {
                                                item.ProcessResultType = ProcessResultType.First | ProcessResultType.Lack;
                                                item.SubjectLaw = thirdLaw;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a second tier, everything past the first
                                        // tolerance takes the second law, which in that case
                                        // equals the third.
                                        if (inFirst)
                                        {
                                            item.ProcessResultType = firstResult;
                                            item.SubjectLaw = firstLaw;
                                            item.Split(accumulated - firstTolerance, ProcessResultType.First | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                            inFirst = false;
                                        }
                                        else
                                        {
                                            item.ProcessResultType = ProcessResultType.First | ProcessResultType.Lack;
                                            item.SubjectLaw = secondLaw;
                                        }
                                    }
                                }
                            }
                        }

                        // The end of the shift mirrors the start. itm is the last earlier item
                        // that ends with Duty, MissionIn or non-mandatory Vacation, and Last
                        // throws InvalidOperationException if none exists. The lacks after itm's
                        // end are reversed, so the tiers count back from the end of the shift.
                        OccuredItem last = lastDuty.OccuredItems[lastDuty.OccuredItems.Count - 1];
                        if (last[last.Count - 1].ProcessResultType == ProcessResultType.Lack)
                        {
                            itm = shift.OccuredItems.Last(n => (Contains(n[n.Count - 1].ProcessResultType, ProcessResultType.Duty)
                                                                || Contains(n[n.Count - 1].ProcessResultType, ProcessResultType.MissionIn)
                                                                || Contains(n[n.Count - 1].ProcessResultType, ProcessResultType.Vacation) && n[n.Count - 1].ExtraWorkType != ExtraWorkType.Mandatory)
                                                               && n.Start < last.Start);
                            List<OccuredItem.AppliedOccuredItem> lacks = shift.OccuredItems.Where(n => n.Start >= itm.End).SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Lack).Reverse().ToList();
                            // Entry 251 marks every such lack as last lack under law 252.
                            // Otherwise entries 254, 269, 268, 270, 281 and 256 take the roles of
                            // 211, 224, 223, 225, 238 and 213. Laws 261, 267, 276 and 280 replace
                            // 218, 222, 231 and 237.
                            if ((bool)shift.LawProfile.Detail[251])
                            {
                                foreach (var item in lacks)
                                {
                                    item.ProcessResultType = ProcessResultType.Last | ProcessResultType.Lack;
                                    item.SubjectLaw = 252;
                                }
                            }
                            else
                            {
                                // startsWithVacation reads itm's first applied item, as it does at
                                // the start of the shift.
                                OccuredItem.AppliedOccuredItem firstApplied = itm.FirstOrDefault();
                                bool? startsWithVacation = firstApplied == null ? (bool?)null : Contains(firstApplied.ProcessResultType, ProcessResultType.Vacation);
                                TimeSpan firstTolerance = new TimeSpan(0, (int)shift.LawProfile.Detail[254], 0);
                                TimeSpan secondTolerance = new TimeSpan(0, (int)shift.LawProfile.Detail[269], 0);
                                TimeSpan accumulated = TimeSpan.Zero;
                                bool inFirst = true;
                                bool inSecond = true;
                                TimeSpan totalLack = Sum(lacks, n => n.ProcessedValue);
                                bool secondAffectsFirst = (bool)shift.LawProfile.Detail[270];
                                bool hasSecondTolerance = (bool)shift.LawProfile.Detail[268];
                                bool thirdAffectsFirst = (bool)shift.LawProfile.Detail[281];
                                bool vacationIgnoresTolerance = (bool)shift.LawProfile.Detail[256];
                                int firstLaw = 0;
                                int secondLaw = 0;
                                int thirdLaw = 0;
                                ProcessResultType firstResult = ProcessResultType.Last | ProcessResultType.Lack;

                                if (totalLack <= firstTolerance)
                                {
                                    if (vacationIgnoresTolerance)
                                    {
                                        if (startsWithVacation == true)
                                            firstLaw = hasSecondTolerance ? 276 : 267;
                                        else
                                        {
                                            firstResult = ProcessResultType.NoProblem;
                                            firstLaw = 256;
                                        }
                                    }
                                    else
                                    {
                                        firstLaw = 261;
                                    }
                                }
                                else if (hasSecondTolerance)
                                {
                                    if (totalLack <= secondTolerance)
                                    {
                                        if (secondAffectsFirst)
                                        {
                                            if (vacationIgnoresTolerance)
                                            {
                                                if (startsWithVacation == true)
                                                    firstLaw = 276;
                                                else
                                                {
                                                    firstResult = ProcessResultType.NoProblem;
                                                    firstLaw = 256;
                                                }
                                            }
                                            else
                                            {
                                                firstLaw = 261;
                                            }
                                        }
                                        else
                                        {
                                            firstLaw = 276;
                                        }
                                        secondLaw = 276;
                                    }
                                    else
                                    {
                                        if (thirdAffectsFirst)
                                        {
                                            if (secondAffectsFirst)
                                            {
                                                if (vacationIgnoresTolerance)
                                                {
                                                    if (startsWithVacation == true)
                                                        firstLaw = 276;
                                                    else
                                                    {
                                                        firstResult = ProcessResultType.NoProblem;
                                                        firstLaw = 256;
                                                    }
                                                }
                                                else
                                                {
                                                    firstLaw = 261;
                                                }
                                            }
                                            else
                                            {
                                                firstLaw = 276;
                                            }
                                            secondLaw = 276;
                                        }
                                        else
                                        {
                                            firstLaw = 280;
                                            secondLaw = 280;
                                        }
                                        thirdLaw = 280;
                                    }
                                }
                                else
                                {
                                    if (secondAffectsFirst)
                                    {
                                        if (vacationIgnoresTolerance)
                                        {
                                            if (startsWithVacation == true)
                                                firstLaw = 267;
                                            else
                                            {
                                                firstResult = ProcessResultType.NoProblem;
                                                firstLaw = 256;
                                            }
                                        }
                                        else
                                        {
                                            firstLaw = 261;
                                        }
                                    }
                                    else
                                    {
                                        firstLaw = 267;
                                    }
                                    secondLaw = 267;
                                    thirdLaw = 267;
                                }

                                // This is the same tier walk as at the start, over the reversed
                                // lacks and with the Last flag, so the tolerances are used up from
                                // the end of the shift backwards.
                                foreach (var item in lacks)
                                {
                                    accumulated += item.ProcessedValue;
                                    if (accumulated <= firstTolerance)
                                    {
                                        item.ProcessResultType = firstResult;
                                        item.SubjectLaw = firstLaw;
                                        if (accumulated == firstTolerance)
                                            inFirst = false;
                                    }
                                    else if (hasSecondTolerance)
                                    {
                                        if (accumulated <= secondTolerance)
                                        {
                                            if (inFirst)
                                            {
                                                item.ProcessResultType = firstResult;
                                                item.SubjectLaw = firstLaw;
                                                item.Split(accumulated - firstTolerance, ProcessResultType.Last | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                                inFirst = false;
                                            }
                                            else
                                            {
                                                item.ProcessResultType = ProcessResultType.Last | ProcessResultType.Lack;
                                                item.SubjectLaw = secondLaw;
                                            }

                                            if (accumulated == secondTolerance)
                                                inSecond = false;
                                        }
                                        else
                                        {
                                            if (inFirst)
                                            {
                                                item.ProcessResultType = firstResult;
                                                item.SubjectLaw = firstLaw;
                                                OccuredItem.AppliedOccuredItem rest = item.Split(accumulated - firstTolerance, ProcessResultType.Last | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                                rest.Split(accumulated - secondTolerance, ProcessResultType.Last | ProcessResultType.Lack, ExtraWorkType.None, 0, thirdLaw);
                                                inFirst = false;
                                                inSecond = false;
                                            }
                                            else if (inSecond)
                                            {
                                                item.ProcessResultType = ProcessResultType.Last | ProcessResultType.Lack;
                                                item.SubjectLaw = secondLaw;
                                                item.Split(accumulated - secondTolerance, ProcessResultType.Last | ProcessResultType.Lack, ExtraWorkType.None, 0, thirdLaw);
                                                inSecond = false;
                                            }
                                            else
                                            {
                                                item.ProcessResultType = ProcessResultType.Last | ProcessResultType.Lack;
                                                item.SubjectLaw = thirdLaw;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (inFirst)
                                        {
                                            item.ProcessResultType = firstResult;
                                            item.SubjectLaw = firstLaw;
                                            item.Split(accumulated - firstTolerance, ProcessResultType.Last | ProcessResultType.Lack, ExtraWorkType.None, 0, secondLaw);
                                            inFirst = false;
                                        }
                                        else
                                        {
                                            item.ProcessResultType = ProcessResultType.Last | ProcessResultType.Lack;
                                            item.SubjectLaw = secondLaw;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns the shift list from CreateOccuredItems with every change above applied in
            // place.
            return shiftItems;
        }
    }
}
