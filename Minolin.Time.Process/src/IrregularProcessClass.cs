/*
 * Attendance for work groups with ShiftTypeID 3 is computed in memory first and then written in
 * one transaction. UpdateProcess calls Process, which uses CreateOccuredItems to merge work items
 * from IrregularProcessWorkItems, leave intervals from IrregularProcessRequests and presence
 * intervals from IrregularProcessTraffic into slices, classifies them and then carries balances
 * day by day; UpdateProcess then writes the rows, with InsertDailyOccuredItems per day. Work items
 * carry a FirstValue whose low four bits hold the turn, and bits 64 and 128 are read by both the
 * classifier and the writer. CalendarDayItem keeps static state that UpdateProcess resets first,
 * and IrregularProcessWorkItems sets each day's LawProfile and Status, so it must run before any
 * code that reads them. IrregularProcessShifts, ProcessShifItems with ApplyFloatationIrregular,
 * and CanHaveRequest apply the same roster and law rules to shift lists, request authorization
 * with floating work items, and request validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Minolin.Time.Process.ProcessDataSetTableAdapters;
using static Minolin.Time.Framework.Result;

namespace Minolin.Time.Process
{
    /// <summary>
    /// Static processor for rota-based staff. It turns shift assignments, clock-ins and leave
    /// requests into time slices per calendar day, classifies each slice, and stores daily, monthly
    /// and yearly totals.
    /// </summary>
    public static class IrregularProcessClass
    {
        /// <summary>
        /// Only work groups whose ShiftTypeID equals this value are processed here; all other
        /// groups are filtered out before any slicing.
        /// </summary>
        private const byte IrregularShiftTypeID = 3;
        /// <summary>
        /// The four turn codes are matched against IrregularEmployeeRow.LawID. Each turn's start
        /// and end time of day is read from the law profile Detail entry at the code plus 7 and
        /// plus 8, e.g. 800 reads 807 and 808.
        /// </summary>
        private const int ShiftTypeIDFirst = 800;
        /// <summary>
        /// These turn constants are read only in the roster switches of IrregularProcessWorkItems
        /// and IrregularProcessShifts. There a matching LawID picks the turn flag and the two
        /// Detail keys that hold that turn's start and end time of day.
        /// </summary>
        private const int ShiftTypeIDFirstStart = 807;
        private const int ShiftTypeIDFirstEnd = 808;
        private const int ShiftTypeIDSecend = 820;
        private const int ShiftTypeIDSecendStart = 827;
        private const int ShiftTypeIDSecendEnd = 828;
        private const int ShiftTypeIDThird = 840;
        private const int ShiftTypeIDThirdStart = 847;
        private const int ShiftTypeIDThirdEnd = 848;
        private const int ShiftTypeIDFourth = 860;
        private const int ShiftTypeIDFourthStart = 867;
        private const int ShiftTypeIDFourthEnd = 868;
        /// <summary>
        /// Gaps between consecutive shifts, or between the range edges and a shift, must be longer
        /// than this many minutes to become an Off item. A 5-minute gap is absorbed; a 6-minute gap
        /// is emitted.
        /// </summary>
        private const int MaxCapMin = 5;
        /// <summary>
        /// Indexed by the Rank of two authorized request items. A null or false entry lets the
        /// later-verified item replace the current one. A true entry keeps the earlier item.
        /// It is ProcessClass's table, so both engines follow one rule set.
        /// </summary>
        private static readonly bool?[,] RequestDuplicateArray = ProcessClass.RequestDuplicateArray;

        /// <summary>
        /// Recomputes the user's range from the employment date, then rewrites daily occurrences
        /// and upserts yearly, monthly and daily rows in one serializable transaction. It returns
        /// true, or passes on the failure when the connection could not be opened.
        /// </summary>
        public static bool UpdateProcess(int userID, LawUtility law)
        {
            // Clears state shared by CalendarDayItem, such as the YearInfoes cache read below, so
            // a previous run's years do not leak into this user's totals.
            CalendarDayItem.Reset();
            List<CalendarDayItem> calendarDayItems = new List<CalendarDayItem>();
            DateTime startDate = DateTime.Today, endDate = DateTime.Today;
            // The range runs from the employment date to today. Both dates go by ref to Process,
            // which forwards them to CreateOccuredItems, and the same values then bound the delete
            // of old occurrence rows.
            startDate = ProcessUtility.GetEmploymentDate(userID);
            // An employment date of today leaves nothing to process, so the run stops before any
            // database work.
            if (startDate == DateTime.Today) return true;
            // A false result means no irregular work group or no calendar day was found. The
            // method still returns true, so the caller sees success even though nothing was
            // deleted or written.
            if (!Process(userID, ref startDate, ref endDate, law, new Settings(userID), out calendarDayItems)) return true;
            // These four adapters are created only after Process has finished, so their shared
            // connection is opened for the writing phase alone.
            var userMonthlyInfo = new UserMonthlyInfoTableAdapter();
            var userYearlyInfo = new UserYearlyInfoTableAdapter();
            var userDailyInfo = new UserDailyInfoTableAdapter();
            var dailyOccuredItem = new DailyOccuredItemsTableAdapter();

            // All four adapters share one connection so they can be enlisted in the same
            // transaction below.
            SqlConnection connection = userDailyInfo.Connection;
            dailyOccuredItem.Connection = connection;
            userMonthlyInfo.Connection = connection;
            userYearlyInfo.Connection = connection;
            // An open failure is passed on to the caller, so nothing is persisted and the run is
            // not reported as done.
            connection.Open();
            // Serializable isolation keeps range locks on the rows read by the existence checks
            // until commit. This stops another writer's insert for the same key from landing
            // between a check and the insert or update that follows it.
            SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable);
            // Once a connection has a pending local transaction, SqlClient rejects commands that
            // are not enlisted in it, so every adapter gets the same transaction before its first
            // call.
            userDailyInfo.Transaction = transaction;
            dailyOccuredItem.Transaction = transaction;
            userMonthlyInfo.Transaction = transaction;
            userYearlyInfo.Transaction = transaction;
            try
            {
                // Old occurrence rows for the range are deleted first so that
                // InsertDailyOccuredItems below does not stack duplicates on a rerun. Because
                // both run in the same transaction, a failure leaves the old rows in place.
                dailyOccuredItem.DeleteData(startDate, endDate, userID);

                // Keys are calendar years. The loop writes one yearly row per key, using the
                // SavedVacation value that Process may have loaded onto that YearInfo.
                Dictionary<ushort, YearInfo> yearInfoes = CalendarDayItem.YearInfoes.Value;
                int? yearExist;
                // Each year's saved leave balance, in whole minutes, is inserted if the year
                // row is absent and overwritten otherwise.
                foreach (KeyValuePair<ushort, YearInfo> yearInfoPair in yearInfoes)
                {
                    // The check runs inside the transaction, so the row's presence cannot change
                    // before the insert or update below. A count of zero selects insert and any
                    // other count selects update.
                    yearExist = userYearlyInfo.IsYearExists(userID, (short)yearInfoPair.Key);
                    if (yearExist.Value == 0)
                    {
                        // The (int) cast on TotalMinutes drops the fraction, so a saved balance of
                        // 90 minutes 40 seconds is stored as 90.
                        userYearlyInfo.InsertData(userID, (short)yearInfoPair.Key, (int)yearInfoPair.Value.SavedVacation.TotalMinutes);
                    }
                    else
                        userYearlyInfo.UpdateData((int)yearInfoPair.Value.SavedVacation.TotalMinutes, userID, (short)yearInfoPair.Key);
                }

                // Months are grouped by MonthInfo instance, so days share a group only when
                // they reference the same object. Year is taken from the first day of each
                // group.
                var monthes = from n in calendarDayItems
                              group n by n.MonthInfo into p
                              select new { MonthInfo = p.Key, YearInfo = p.First().YearInfo };

                // Each group gives one monthly row. The group key is the MonthInfo object itself,
                // and Year comes from the first day in the group, so all days sharing one
                // MonthInfo are expected to share a year.
                foreach (var monthPair in monthes)
                {
                    // Monthly rows are keyed by user, month number and year. The count decides
                    // between a full insert and one of the two update paths below.
                    yearExist = userMonthlyInfo.IsMonthExists(userID, monthPair.MonthInfo.Month, (short)monthPair.YearInfo.Year);
                    if (yearExist.Value == 0)
                    {
                        // A new month row stores every monthly total in whole minutes, plus the
                        // two coefficients taken straight from MonthInfo.
                        userMonthlyInfo.InsertData(userID, monthPair.MonthInfo.Month,
                            (short)monthPair.YearInfo.Year, (int)monthPair.MonthInfo.RedeemmableVacation.TotalMinutes,
                            (int)monthPair.MonthInfo.TotalIncentiveVacation.TotalMinutes, (int)monthPair.MonthInfo.TotalPunitiveLack.TotalMinutes,
                            (int)monthPair.MonthInfo.TotalIncentiveOver.TotalMinutes, (int)monthPair.MonthInfo.TotalRedeemedVacation.TotalMinutes,
                            monthPair.MonthInfo.PunitiveLackCoef, monthPair.MonthInfo.IncentiveOverCoef);
                    }
                    else
                    {
                        // If the month began before this run's first day, the month was partly
                        // processed earlier. Only the redeemable leave is refreshed, so totals
                        // stored from the earlier days are kept.
                        if (monthPair.MonthInfo.CalendarDays[0].ProcessedStart < calendarDayItems[0].ProcessedStart)
                            userMonthlyInfo.UpdateRedeemableVacation((int)monthPair.MonthInfo.RedeemmableVacation.TotalMinutes, userID,
                                monthPair.MonthInfo.Month, (short)monthPair.YearInfo.Year);
                        else
                            userMonthlyInfo.UpdateData((int)monthPair.MonthInfo.RedeemmableVacation.TotalMinutes,
                                (int)monthPair.MonthInfo.TotalIncentiveVacation.TotalMinutes, (int)monthPair.MonthInfo.TotalPunitiveLack.TotalMinutes,
                                (int)monthPair.MonthInfo.TotalIncentiveOver.TotalMinutes, (int)monthPair.MonthInfo.TotalRedeemedVacation.TotalMinutes,
                                monthPair.MonthInfo.PunitiveLackCoef, monthPair.MonthInfo.IncentiveOverCoef,
                                userID, monthPair.MonthInfo.Month, (short)monthPair.YearInfo.Year);
                    }
                }
                // One daily row per calendar day is upserted by ProcessedStart. All TimeSpan
                // values are truncated to whole minutes by the int casts; SpentSavedVacation
                // is narrowed to short.
                foreach (CalendarDayItem cday in calendarDayItems)
                {
                    // Daily rows are keyed by the day's ProcessedStart and the user.
                    yearExist = userDailyInfo.IsDayExists(cday.ProcessedStart, userID);
                    // A lifted comparison with a null count is false, so null takes the update
                    // path here, while the year and month loops read Value directly.
                    if (yearExist == 0)
                    {
                        // The daily row stores every running balance that the second pass of
                        // Process and PrepareDay left on the day. Status is stored as its byte
                        // value, and every span is stored as whole minutes.
                        userDailyInfo.InsertData(cday.ProcessedStart, cday.MonthInfo.Month, (short)cday.YearInfo.Year,
                            cday.WeekInfo.Week, userID, true, (byte)cday.Status,
                            cday.StateCode, (int)cday.TotalRightfulVacation.TotalMinutes,
                            (int)cday.IncompleteTrafficLack.TotalMinutes, cday.IncompleteTrafficLackCoef, cday.IsMiddle,
                            (int)cday.RemainingRightfulVacation.TotalMinutes, cday.RemainingMiddleVacationCount, 
                            (short)cday.SpentSavedVacation.TotalMinutes, (int)cday.TotalSpentSavedVacation.TotalMinutes, 
                            (int)cday.RemainingVacationToYearEnd.TotalMinutes, (int)cday.AbsenceEquiDeduction.TotalMinutes, 
                            cday.RemainingMedicalVacation, (int)cday.RemainingNormalOver.TotalMinutes, 
                            (int)cday.RemainingOfficialOver.TotalMinutes, (int)cday.RemainingAgreedOver.TotalMinutes,
                            cday.RemainingDailyMission, (int)cday.DailySpentIncentiveVacation.TotalMinutes, 
                            (int)cday.RemainingIncentiveVacation.TotalMinutes, (int)cday.CumulativeMonthlyLack.TotalMinutes, 
                            (int)cday.RemainingMonthHourlyMission.TotalMinutes, (int)cday.RemainingWeekendOver.TotalMinutes);
                    }
                    else
                    {
                        // The update sends the same fields as the insert, except the key columns,
                        // which come last as ProcessedStart and userID.
                        userDailyInfo.UpdateData(cday.MonthInfo.Month, (short)cday.YearInfo.Year,
                            cday.WeekInfo.Week, true, (byte)cday.Status,
                            cday.StateCode, (int)cday.TotalRightfulVacation.TotalMinutes,
                            (int)cday.IncompleteTrafficLack.TotalMinutes, cday.IncompleteTrafficLackCoef, cday.IsMiddle,
                            (int)cday.RemainingRightfulVacation.TotalMinutes, cday.RemainingMiddleVacationCount, 
                            (short)cday.SpentSavedVacation.TotalMinutes, (int)cday.TotalSpentSavedVacation.TotalMinutes, 
                            (int)cday.RemainingVacationToYearEnd.TotalMinutes, (int)cday.AbsenceEquiDeduction.TotalMinutes, 
                            cday.RemainingMedicalVacation, (int)cday.RemainingNormalOver.TotalMinutes, 
                            (int)cday.RemainingOfficialOver.TotalMinutes, (int)cday.RemainingAgreedOver.TotalMinutes,
                            cday.RemainingDailyMission, (int)cday.DailySpentIncentiveVacation.TotalMinutes, 
                            (int)cday.RemainingIncentiveVacation.TotalMinutes, (int)cday.CumulativeMonthlyLack.TotalMinutes, 
                            (int)cday.RemainingMonthHourlyMission.TotalMinutes, (int)cday.RemainingWeekendOver.TotalMinutes, 
                            cday.ProcessedStart, userID);
                    }
                    // Occurrence rows are written per day inside the same transaction, after
                    // the day row.
                    InsertDailyOccuredItems(userID, cday, law, dailyOccuredItem);
                }
                // The transaction is committed only when every write succeeded. On an
                // exception, control goes straight to finally, and Close discards the
                // uncommitted transaction.
                transaction.Commit();
            }
            finally
            {
                // Close runs after a commit and after an exception alike. On the exception path,
                // the exception continues to the caller once the connection is released.
                connection.Close();
            }
            // Reaching this point means Commit returned, because any failure inside the try leaves
            // the method by exception.
            return true;
        }
        /// <summary>
        /// Builds the occurrence slices, classifies each one by work type, clock-in and request,
        /// then carries leave balances day by day. calendarDays is an out value. startDate and
        /// endDate are passed by ref into CreateOccuredItems.
        /// </summary>
        public static bool Process(int userID, ref DateTime startDate, ref DateTime endDate,
            LawUtility lawUtility, Settings settings, out List<CalendarDayItem> calendarDays)
        {
            // Null arguments are filled in so that the method can also be called directly. The
            // default law is built for LawType.Irregular and the default settings for this user.
            if (settings == null) settings = new Settings(userID);
            if (lawUtility == null) lawUtility = new LawUtility(LawType.Irregular);
            // This call must come first. Besides the slices, it builds the calendar days and,
            // through IrregularProcessWorkItems, sets each day's LawProfile, which every Detail
            // read below depends on.
            List<OccuredItem> occuredItems = CreateOccuredItems(userID, lawUtility, ref startDate, ref endDate, ref settings, out calendarDays);
            CalendarDayItem preCalendarDay = null;
            // CreateOccuredItems returns null and no days when no irregular work group exists, and
            // the run then stops here with nothing to process.
            if (occuredItems == null || calendarDays.Count == 0) return false;
            // The first day of the range supplies the law profile for all opening amounts, and its
            // date is used to find the stored previous day.
            CalendarDayItem calendarDay = calendarDays[0];

            // preRightfulVacationMinutes holds the monthly entitlement rate in force before the
            // current day, and postRightfulVacationMinutes holds the rate for the day being
            // processed. The second pass compares the two on every day and pro-rates any
            // difference.
            TimeSpan preRightfulVacationMinutes = TimeSpan.Zero, postRightfulVacationMinutes = TimeSpan.Zero;
            Int16 postSaveVacationMinutes = 0, preSaveVacationMinutes = 0;
            Int16 preLacktMedicalMinutes = 0, postRemainingMedicalMinutes = 0;
            // Running total of Lack minutes within the current month. It restarts whenever a day
            // with RelativeDay 1 is reached.
            TimeSpan cumulativeMonthlyLack = TimeSpan.Zero;
            // The starting agreed-overtime allowance of 100000 minutes is reset to the same value
            // when a previous day exists.
            TimeSpan remainingRightfulVacationMinutes = TimeSpan.Zero, spentSevedVacationMinutes = TimeSpan.Zero,
                incentiveMinutes = TimeSpan.Zero, agreedOverMinutes = new TimeSpan(0, 100000, 0);
            // remainigMedicalMinutes is one of the balances that PrepareDay updates by ref. It
            // starts at zero unless the stored previous day or the yearly pro-rating below sets
            // it.
            short lacktMedicalMinutes = 0, remainigMedicalMinutes = 0;
            
            // These adapters are used without a transaction. Process only reads here, and
            // UpdateProcess opens its own transactional connection after Process returns.
            UserYearlyInfoTableAdapter userYearlyInfo = new UserYearlyInfoTableAdapter();
            UserDailyInfoTableAdapter userDailyInfo = new UserDailyInfoTableAdapter();
            
            // The stored row for the day before the range supplies the opening balances. A
            // DayStatusID of -1 selects the first branch: opening medical and saved amounts come
            // straight from the law profile, and the "post" values are taken without their
            // enabling flags.
            ProcessDataSet.UserDailyInfoDataTable prevInfoes = userDailyInfo.GetDataByDate(calendarDay.ProcessedStart.AddDays(-1), userID);
            // prevInfoes[0] is read only after Count is checked, so an empty result goes to the
            // else branch.
            if (prevInfoes.Count > 0 && prevInfoes[0].DayStatusID == -1)
            {
                postSaveVacationMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[51]);
                postRemainingMedicalMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[21]);
                // If flag 1 or 6 is off, post stays zero while pre holds Detail[2], so the second
                // pass sees a rate change on the first day. With 30 days, RelativeDay 1 and a
                // 600-minute rate it adds 30*(0-600)/30 = -600 minutes.
                preRightfulVacationMinutes = (TimeSpan)calendarDay.LawProfile.Detail[2];
                if ((bool)calendarDay.LawProfile.Detail[50])
                    preSaveVacationMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[51]);
                if ((bool)calendarDay.LawProfile.Detail[20])
                    preLacktMedicalMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[21]);
                if ((bool)calendarDay.LawProfile.Detail[1] && (bool)calendarDay.LawProfile.Detail[6])
                    postRightfulVacationMinutes = (TimeSpan)calendarDay.LawProfile.Detail[2];
            }
            else
            {
                // Without a -1 previous day, each amount is applied only when its enabling flag in
                // the profile is set. The pre and post values then start equal, so no rate change
                // is seen on the first day.
                if ((bool)calendarDay.LawProfile.Detail[50])
                {
                    // Convert.ToInt16 throws OverflowException when the profile value is outside
                    // the short range, so these Detail entries must fit in 16 bits.
                    postSaveVacationMinutes = preSaveVacationMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[51]);
                }
                if ((bool)calendarDay.LawProfile.Detail[20])
                {
                    postRemainingMedicalMinutes = preLacktMedicalMinutes = Convert.ToInt16(calendarDay.LawProfile.Detail[21]);
                }
                if ((bool)calendarDay.LawProfile.Detail[1] && (bool)calendarDay.LawProfile.Detail[6])
                {
                    preRightfulVacationMinutes = postRightfulVacationMinutes = (TimeSpan)calendarDay.LawProfile.Detail[2];
                }
            }
            // When a previous day is stored, balances continue from it rather than being
            // pro-rated.
            if (prevInfoes.Count > 0)
            {
                // A separate day object for the previous date gives access to that date's
                // YearInfo. This lets the saved leave of that year be loaded, and lets its year be
                // compared with the first day's year below.
                preCalendarDay = new CalendarDayItem(calendarDay.ProcessedStart.AddDays(-1), userID, settings);
                LawProfile LawProfile = new LawProfile();
                // The previous day's laws are used when they exist. Otherwise the first day's laws
                // stand in.
                LawProfile.Detail = settings.GetCurrentLaws(preCalendarDay.ProcessedStart);
                if (LawProfile.Detail  == null)
                    LawProfile.Detail = settings.GetCurrentLaws(calendarDay.ProcessedStart);
                preCalendarDay.LawProfile = LawProfile;

                // A null result, meaning no yearly row, leaves the previous year's SavedVacation
                // as it was.
                int? savedVacation = userYearlyInfo.GetSavedVacation(userID, (short)preCalendarDay.YearInfo.Year);
                if (savedVacation.HasValue)
                {
                    preCalendarDay.YearInfo.SavedVacation = new TimeSpan(0, savedVacation.Value, 0);
                }
                agreedOverMinutes = new TimeSpan(0, 100000, 0);
                // The running balances continue from the stored previous-day row. Each stored
                // value is in whole minutes and is turned back into a TimeSpan wherever the
                // running variable is one.
                remainigMedicalMinutes = prevInfoes[0].RemainingMedicalVacation;

                spentSevedVacationMinutes = new TimeSpan(0, prevInfoes[0].TotalSpentSavedVacation, 0);
                remainingRightfulVacationMinutes = new TimeSpan(0, prevInfoes[0].RemainingVacation, 0);
                incentiveMinutes = new TimeSpan(0, prevInfoes[0].RemainingIncentiveVacation, 0);
                lacktMedicalMinutes = prevInfoes[0].RemainingVacaionMiddle;
            }
            else
            {
                // A first run that starts mid-month pro-rates the monthly entitlement over the
                // remaining days. Example: with 30 days, day 11 and 600 minutes, (30-11+1)*600/30
                // gives 400 minutes.
                if (calendarDay.RelativeDay != 1)
                {
                    remainingRightfulVacationMinutes = new TimeSpan(0, (int)((calendarDay.MonthInfo.Days - calendarDay.RelativeDay + 1) * preRightfulVacationMinutes.TotalMinutes / calendarDay.MonthInfo.Days), 0);
                    // A first run that starts mid-month also starts the incentive balance from the
                    // month's TotalIncentiveVacation. A run starting on day 1 leaves it at zero.
                    incentiveMinutes = calendarDay.MonthInfo.TotalIncentiveVacation;
                }
                // The same pro-rating is applied over the year for runs starting after day 1 of
                // the year, with integer division to Int16.
                if (calendarDay.RelativeDayOfYear != 1)
                {
                    // The arithmetic is integer. Example: with 365 days, RelativeDayOfYear 100 and
                    // a value of 3650, (365-100+1)*3650/365 gives 2660.
                    remainigMedicalMinutes = (Int16)((calendarDay.YearInfo.Days - calendarDay.RelativeDayOfYear + 1) * postSaveVacationMinutes / calendarDay.YearInfo.Days);
                    // Here the day index itself is the multiplier. Example: RelativeDayOfYear 100,
                    // 365 days and a value of 730 give 100*730/365 = 200.
                    lacktMedicalMinutes = (Int16)((calendarDay.RelativeDayOfYear * postRemainingMedicalMinutes / calendarDay.YearInfo.Days));
                }
            }
            // The saved leave for the first day's year is loaded when the previous day is missing
            // or falls in another year.
            if (preCalendarDay == null || preCalendarDay.YearInfo != calendarDay.YearInfo)
            {
                int? savedVacation = userYearlyInfo.GetSavedVacation(userID, (short)calendarDay.YearInfo.Year);
                if (savedVacation.HasValue)
                {
                    calendarDay.YearInfo.SavedVacation = new TimeSpan(0, savedVacation.Value, 0);
                }
            }
            // The classification thresholds come from the first occurrence's day law and are used
            // for the whole range.
            IrregularLawData irregularLawData = Helper.CovertIrregularLawData(occuredItems.First().DayItem.LawProfile);

            // Holds the work item of the most recent slice that was not a continuation. The
            // split-shift checks read its slices as the first part.
            ProcessedWorkItem preWorkItem = null;
            // Slices come from CreateOccuredItems in time order, so every continuation slice
            // flagged 128 is reached after all the slices of the part it continues.
            foreach (OccuredItem item in occuredItems)
            {
                // Slices with no work item, or with an Invalid one, fall to the off-time branch at
                // the end.
                if (item.WorkItem != null && item.WorkItem.WorkTypeID != WorkType.Invalid)
                {
                    // For on-call work, the rule is chosen first by split-shift continuation, then
                    // by whether the slice has a clock-in, and then by request type.
                    if (item.WorkItem.WorkTypeID == WorkType.OnCall)
                    {
                        // Bit 128 marks the second part of a shift that was split at a
                        // calendar-day boundary, so the previous work item, the first part, is
                        // evaluated with it. preWorkItem is assumed non-null here.
                        if ((item.WorkItem.FirstValue.Value & 128) == 128)
                        {
                            // MaxDalay together with MaxHurry selects the late/early rule;
                            // otherwise MaxPresent selects the presence rule. If neither is
                            // configured, a continuation slice gets no result at all.
                            if (irregularLawData.MaxDalay != null && irregularLawData.MaxHurry != null)
                            {
                                // The first slice of the first part is the one tested for
                                // lateness.
                                var duty = preWorkItem.OccuredItems.FirstOrDefault();
                                // A null duty makes the lifted difference null, and the comparison
                                // is then false. Example: a first slice with no clock-in lasting
                                // longer than MaxDalay counts as a late arrival and is converted
                                // according to the CovertTo flags.
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxDalay && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                }
                                // For split shifts, the last slice across both parts is checked
                                // against MaxHurry to detect an early leave.
                                duty = item.WorkItem.OccuredItems.Concat(preWorkItem.OccuredItems).OrderBy(n => n.Start).LastOrDefault();
                                // When the early-leave test does not match, the continuation is
                                // recorded as plain Over, whether or not the lateness test
                                // matched.
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxHurry && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Over, ExtraWorkType.OnCall);
                                }
                            }
                            else if (irregularLawData.MaxPresent != null)
                            {
                                // Presence is the summed length of slices that have a clock-in,
                                // including the previous part for split shifts.
                                TimeSpan workSpan = item.WorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                if ((item.WorkItem.FirstValue.Value & 128) == 128)
                                {
                                    workSpan += preWorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                }
                                // Example: with MaxPresent of 8 hours, 5 clocked hours across both
                                // parts take this branch; 8 hours or more go to the else branch.
                                if (workSpan < irregularLawData.MaxPresent)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                    {
                                        // The continuation itself is recorded as None before the
                                        // first part's clocked slices are converted.
                                        item.Add(ProcessResultType.None, ExtraWorkType.OnCall);
                                        // When presence is below MaxPresent, each clocked slice of
                                        // the previous part is cleared and the conversion is added
                                        // to the current item, once per cleared slice.
                                        foreach (OccuredItem work in preWorkItem.OccuredItems.Where(n => n.TrafficItem != null))
                                        {
                                            work.Clear();
                                            item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                        }
                                    }
                                    else if (irregularLawData.CovertToUselessWork)
                                    {
                                        // Same as the overtime conversion above, except that each
                                        // cleared slice is added as Extra instead of Over.
                                        item.Add(ProcessResultType.None, ExtraWorkType.OnCall);
                                        foreach (OccuredItem work in preWorkItem.OccuredItems.Where(n => n.TrafficItem != null))
                                        {
                                            work.Clear();
                                            item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 889);
                                        }
                                    }
                                }
                                else
                                {
                                    // At or above MaxPresent, the continuation is recorded as
                                    // Over.
                                    item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 890);
                                }
                            }
                        }
                        else if (item.TrafficItem != null)
                        {
                            if (irregularLawData.MaxDalay != null && irregularLawData.MaxHurry != null)
                            {
                                var duty = item.WorkItem.OccuredItems.FirstOrDefault();
                                // isValid records whether the late-arrival check matched. The
                                // plain Over result for an on-call slice is added only if it did
                                // and the early-leave check did not.
                                bool isValid = false;
                                // Here duty is the first slice of the current work item, not of a
                                // previous part.
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxDalay && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                    isValid = true;
                                }
                                // Only the last slice of this work item is tested for early leave;
                                // no earlier part is included.
                                duty = item.WorkItem.OccuredItems.LastOrDefault();
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxHurry && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                }
                                else
                                {
                                    if (isValid) item.Add(ProcessResultType.Over, ExtraWorkType.OnCall);
                                }
                            }
                            else if (irregularLawData.MaxPresent != null)
                            {
                                TimeSpan workSpan = item.WorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                if ((item.WorkItem.FirstValue.Value & 128) == 128)
                                {
                                    workSpan += preWorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                }
                                // The comparison runs the other way from the continuation case:
                                // presence above MaxPresent is converted, and anything else is
                                // recorded as Extra.
                                if (workSpan > irregularLawData.MaxPresent)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.OnCall, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Extra, ExtraWorkType.OnCall, 890);
                                }
                            }
                        }
                        else if (item.RequestTypeID == RequestType.Over)
                        {
                            item.Add(ProcessResultType.Over, ExtraWorkType.OnCall);
                        }
                        else
                        {
                            item.Add(ProcessResultType.None, ExtraWorkType.OnCall);
                        }
                    }
                    else if (item.WorkItem.WorkTypeID == WorkType.Duty)
                    {
                        // The duty branch mirrors the on-call logic. The unconverted outcomes here
                        // are Lack or Duty instead of Over or None.
                        if ((item.WorkItem.FirstValue.Value & 128) == 128)
                        {
                            // Continuation duty slice. It uses the same late and early tests as
                            // on-call, with Lack as the outcome when no early leave is found.
                            if (irregularLawData.MaxDalay != null && irregularLawData.MaxHurry != null)
                            {
                                var duty = preWorkItem.OccuredItems.FirstOrDefault();
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxDalay && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 890);
                                }
                                duty = item.WorkItem.OccuredItems.Concat(preWorkItem.OccuredItems).OrderBy(n => n.Start).LastOrDefault();
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxHurry && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 890);
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Lack, ExtraWorkType.Duty);
                                }
                            }
                            else if (irregularLawData.MaxPresent != null)
                            {
                                TimeSpan workSpan = item.WorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                if ((item.WorkItem.FirstValue.Value & 128) == 128)
                                {
                                    workSpan += preWorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                }
                                // Below MaxPresent, the continuation is recorded as Duty, and each
                                // clocked slice of the first part is cleared and converted. At or
                                // above MaxPresent the result is Lack.
                                if (workSpan < irregularLawData.MaxPresent)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                    {
                                        item.Add(ProcessResultType.Duty, ExtraWorkType.Duty);
                                        foreach (OccuredItem work in preWorkItem.OccuredItems.Where(n => n.TrafficItem != null))
                                        {
                                            work.Clear();
                                            item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                        }
                                    }
                                    else if (irregularLawData.CovertToUselessWork)
                                    {
                                        item.Add(ProcessResultType.Duty, ExtraWorkType.Duty);
                                        foreach (OccuredItem work in preWorkItem.OccuredItems.Where(n => n.TrafficItem != null))
                                        {
                                            work.Clear();
                                            item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 889);
                                        }
                                    }
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Lack, ExtraWorkType.Duty, 890);
                                }
                            }
                        }
                        else if (item.TrafficItem != null)
                        {
                            // Non-continuation duty slice that has a clock-in.
                            if (irregularLawData.MaxDalay != null && irregularLawData.MaxHurry != null)
                            {
                                var duty = item.WorkItem.OccuredItems.FirstOrDefault();
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxDalay && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 890);
                                }
                                duty = item.WorkItem.OccuredItems.LastOrDefault();
                                if (((duty?.End ?? null) - (duty?.Start ?? null))
                                    > irregularLawData.MaxHurry && duty.TrafficItem == null)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 890);
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Lack, ExtraWorkType.Duty);
                                }
                            }
                            else if (irregularLawData.MaxPresent != null)
                            {
                                TimeSpan workSpan = item.WorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                if ((item.WorkItem.FirstValue.Value & 128) == 128)
                                {
                                    workSpan += preWorkItem.OccuredItems.Sum(n => n.TrafficItem != null ? n.End - n.Start : new TimeSpan(0));
                                }
                                // Unlike the matching on-call branch, presence below MaxPresent is
                                // converted here, and presence at or above it becomes Lack.
                                if (workSpan < irregularLawData.MaxPresent)
                                {
                                    if (irregularLawData.CovertToOverTime)
                                        item.Add(ProcessResultType.Over, ExtraWorkType.Duty, 889);
                                    else if (irregularLawData.CovertToUselessWork)
                                        item.Add(ProcessResultType.Extra, ExtraWorkType.Duty, 890);
                                }
                                else
                                {
                                    item.Add(ProcessResultType.Lack, ExtraWorkType.Duty, 890);
                                }
                            }
                            else
                            {
                                // With no threshold configured, a clocked duty slice is recorded
                                // as Lack.
                                item.Add(ProcessResultType.Lack, ExtraWorkType.Duty);
                            }
                        }
                        else if (item.RequestTypeID == RequestType.Vacation)
                        {
                            // A duty slice without a clock-in is Vacation when a vacation request
                            // covers it, and plain Duty otherwise.
                            item.Add(ProcessResultType.Vacation, ExtraWorkType.Duty);
                        }
                        else
                        {
                            item.Add(ProcessResultType.Duty, ExtraWorkType.Duty);
                        }
                    }
                }
                else
                {
                    // Slices outside any valid work item are off time. A clock-in there counts as
                    // extra work, and an approved overtime request counts as overtime.
                    if (item.TrafficItem != null)
                    {
                        item.Add(ProcessResultType.Extra, ExtraWorkType.Off);
                    }
                    else if (item.RequestTypeID == RequestType.Over)
                    {
                        item.Add(ProcessResultType.Over, ExtraWorkType.Off);
                    }
                    else
                    {
                        item.Add(ProcessResultType.None, ExtraWorkType.Off);
                    }
                }
                // This is tracked per slice. A split shift's continuation never replaces it, so
                // every slice of the second part points at the first part's item.
                if (item.WorkItem == null || !item.WorkItem.FirstValue.HasValue || (item.WorkItem.FirstValue.Value & 128) != 128)
                    preWorkItem = item.WorkItem;
            }

            // The second pass accumulates monthly shortfall, applies entitlement rate changes, and
            // covers negative leave balances first from incentive leave and then from unspent
            // saved leave.
            foreach (CalendarDayItem day in calendarDays)
            {
                // The monthly shortfall restarts on each month's first day, so
                // CumulativeMonthlyLack is a month-to-date figure.
                if (day.RelativeDay == 1) cumulativeMonthlyLack = TimeSpan.Zero;
                // Every applied result of every slice of the day is scanned, and only Lack results
                // add their ProcessedValue. Example: Lack results of 30 and 15 minutes on one day
                // add 45.
                cumulativeMonthlyLack += (from n in day.OccuredItems
                                          from m in n
                                          where m.ProcessResultType == ProcessResultType.Lack
                                          select m).Sum(n => n.ProcessedValue);
                day.CumulativeMonthlyLack = cumulativeMonthlyLack;
                // The day's own profile decides the rate. If either flag 1 or 6 is off, the rate
                // is zero for that day.
                if ((bool)day.LawProfile.Detail[1] && (bool)day.LawProfile.Detail[6])
                    postRightfulVacationMinutes = (TimeSpan)day.LawProfile.Detail[2];
                else
                    postRightfulVacationMinutes = TimeSpan.Zero;
                // A change in the monthly entitlement rate is pro-rated over the month's remaining
                // days by the difference. Example: with 30 days, day 16 and a change from 600 to
                // 900, 15*300/30 adds 150 minutes.
                if (postRightfulVacationMinutes != preRightfulVacationMinutes)
                {
                    remainingRightfulVacationMinutes += new TimeSpan(0, (int)((day.MonthInfo.Days - day.RelativeDay + 1) *
                        (postRightfulVacationMinutes - preRightfulVacationMinutes).TotalMinutes / day.MonthInfo.Days), 0);
                    // Recording the new rate makes the adjustment apply once per change, not again
                    // on every following day.
                    preRightfulVacationMinutes = postRightfulVacationMinutes;
                    TimeSpan balance;
                    // When flags 6 and 38 are set, leave due to year end is counted in the balance
                    // before any deficit is covered.
                    if ((bool)day.LawProfile.Detail[6] && (bool)day.LawProfile.Detail[38])
                        balance = remainingRightfulVacationMinutes + day.RemainingVacationToYearEnd;
                    else
                        balance = remainingRightfulVacationMinutes;
                    // Covering a deficit: incentive leave is taken up to the deficit, then saved
                    // leave up to what remains unspent. Example: a deficit of 120 with 50
                    // incentive and 40 saved left uses 50 and then 40, leaving 30 uncovered.
                    if (balance < TimeSpan.Zero)
                    {
                        // From here on, balance holds the deficit as a positive amount.
                        balance = -balance;
                        if (incentiveMinutes > TimeSpan.Zero)
                        {
                            if (balance > incentiveMinutes)
                            {
                                // Example: a deficit of 120 with 50 incentive minutes left uses
                                // all 50, leaves 70 for saved leave, and sets the incentive
                                // balance to zero.
                                remainingRightfulVacationMinutes += incentiveMinutes;
                                day.DailySpentIncentiveVacation += incentiveMinutes;
                                balance -= incentiveMinutes;
                                incentiveMinutes = TimeSpan.Zero;
                            }
                            else
                            {
                                remainingRightfulVacationMinutes += balance;
                                day.DailySpentIncentiveVacation += balance;
                                incentiveMinutes -= balance;
                                balance = TimeSpan.Zero;
                            }
                        }
                        // Saved leave is used only while SavedVacation for the day's year is
                        // larger than the amount already spent.
                        if (balance > TimeSpan.Zero && day.YearInfo.SavedVacation > spentSevedVacationMinutes)
                        {
                            if (day.YearInfo.SavedVacation - spentSevedVacationMinutes >= balance)
                            {
                                // Example: 300 saved, 250 spent and a remaining deficit of 30.
                                // Spent becomes 280, and 30 is added back to the balance.
                                spentSevedVacationMinutes += balance;
                            }
                            else
                            {
                                // Example: 300 saved, 250 spent and a deficit of 80. Only 50 is
                                // available, so spent becomes 300, 50 is added back, and 30 stays
                                // uncovered.
                                balance = day.YearInfo.SavedVacation - spentSevedVacationMinutes;
                                spentSevedVacationMinutes = day.YearInfo.SavedVacation;
                            }
                            remainingRightfulVacationMinutes += balance;
                        }
                    }
                }
                // The shared day preparation updates all running balances by ref. They are then
                // snapshotted onto the day.
                ProcessClass.PrepareDay(day, lawUtility, ref remainingRightfulVacationMinutes, ref remainigMedicalMinutes,
                    ref spentSevedVacationMinutes, ref incentiveMinutes, ref agreedOverMinutes);
                // These per-day snapshots are the values UpdateProcess writes to the daily row.
                day.RemainingRightfulVacation = remainingRightfulVacationMinutes;
                day.RemainingMedicalVacation = remainigMedicalMinutes;
                day.TotalSpentSavedVacation = spentSevedVacationMinutes;
                day.RemainingIncentiveVacation = incentiveMinutes;
                day.RemainingAgreedOver = agreedOverMinutes;
            }
            // True here means the range had days and slices; it does not say whether any slice
            // received a result.
            return true;
        }
        /// <summary>
        /// Cuts the range into contiguous slices at every boundary of work items, requests,
        /// clock-in pairs and calendar days, then tags each slice with what overlaps it. It returns
        /// null and an empty day list when no irregular work group exists.
        /// </summary>
        public static List<OccuredItem> CreateOccuredItems(int userID, LawUtility lawUtility,
            ref DateTime startDate, ref DateTime endDate, ref Settings settings, out List<CalendarDayItem> calendarDays)
        {
            // Groups of every shift type are loaded and then filtered. A null result from
            // ProcessWorkGroups is carried through by the null-conditional operators.
            List<ProcessedWorkGroup> p = ProcessClass.ProcessWorkGroups(userID, startDate, endDate);
            List<ProcessedWorkGroup> workGroups = p?.Where(n => n.ShiftTypeID == IrregularShiftTypeID)?.ToList();
            // Null and empty both fail this test, because a lifted comparison with null is false.
            if (workGroups?.Count() > 0)
            {
                List<ProcessedWorkItem> workItems = new List<ProcessedWorkItem>();
                List<UserEmploymentStatusInterval> employmentStatusIntervals =
                    ProcessClass.ProcessEmploymentStatuses(userID, startDate, endDate);

                // Calendar days are built only from the irregular groups, so days that belong to
                // other shift types are not part of this run.
                calendarDays = ProcessClass.ProcessCalendarDays(workGroups, employmentStatusIntervals, userID, settings);
                
                // Every profile for the groups is loaded, but the roster reader and the classifier
                // use only the first one.
                List<LawProfile> lawProfiles = ProcessClass.ProcessLaws(userID, workGroups, lawUtility, settings);
                foreach (ProcessedWorkGroup workGroup in workGroups)
                {
                    // Each group is read on its own, with its own start and end, so the roster
                    // query and the gap rules run once per group and the items are appended in
                    // group order.
                    workItems.AddRange(IrregularProcessWorkItems(
                        userID, workGroup.ProcessedStart, workGroup.ProcessedEnd, calendarDays, lawProfiles));
                }
                List<OccuredItem> occuredItems = new List<OccuredItem>();

                // Requests and clock-in pairs are read for the whole range, not per group.
                List<ProcessedRequest> requests = IrregularProcessRequests(userID, startDate, endDate, lawUtility);
                // ToList runs the iterator once. Without it, the clock-in query would run again
                // for the boundary list and again for the enumerator below.
                List<TrafficItem> traffics = IrregularProcessTraffic(userID, startDate, endDate, lawUtility).ToList();

                // All boundary times are merged, deduplicated and sorted, so consecutive pairs
                // form slices that never straddle a boundary.
                var times = (from n in workItems
                             from m in new DateTime[] { n.ProcessedStart, n.ProcessedEnd }
                             select m).Concat(from n in requests
                                              from m in new DateTime[] { n.Start, n.End }
                                              select m).Concat(from n in traffics
                                                               from m in new DateTime[] { n.Start, n.End }
                                                               select m).Concat(from n in calendarDays
                                                                                from m in new DateTime[] { n.ProcessedStart, n.ProcessedEnd }
                                                                                select m).Distinct().OrderBy(n => n).GetEnumerator();
                // This assumes at least one time. An empty sequence would leave Current at
                // default(DateTime).
                times.MoveNext();
                IrregularLawData irregularLawData = Helper.CovertIrregularLawData(lawProfiles.First());
                // Each source has its own forward-only enumerator. A false MoveNext marks that
                // source as used up, and it then attaches to no further slice.
                var dayEnumerator = calendarDays.GetEnumerator();
                bool dayMoveNext = dayEnumerator.MoveNext();

                var requestEnumerator = requests.GetEnumerator();
                bool requestMoveNext = requestEnumerator.MoveNext();

                var trafficEnumerator = traffics.GetEnumerator();
                bool trafficMoveNext = trafficEnumerator.MoveNext();

                // Sorting by start gives the sweep the order it needs, whatever order the groups
                // and gaps were appended in.
                var workItemEnumerator = workItems.OrderBy(n => n.ProcessedStart).GetEnumerator();
                bool workItemMoveNext = workItemEnumerator.MoveNext();
                      
                // The first boundary only opens the first slice.
                DateTime previousTime = times.Current;
                // Example: boundaries 08:00, 12:00 and 16:00 give the slices 08:00–12:00 and
                // 12:00–16:00.
                while (times.MoveNext())
                {
                    OccuredItem occuredItem = new OccuredItem
                    {
                        Start = previousTime,
                        End = times.Current
                    };

                    // Each source advances only when its current item's end equals the slice end.
                    // This relies on each source being sorted and non-overlapping; overlapping
                    // items would leave the later one unattached.
                    if (workItemMoveNext)
                        if (workItemEnumerator.Current.ProcessedStart < occuredItem.End &&
                            occuredItem.Start < workItemEnumerator.Current.ProcessedEnd)
                        {
                            occuredItem.WorkItem = workItemEnumerator.Current;
                            // The slice is also added to its work item's own list, which Process
                            // reads for the first-slice, last-slice and presence tests.
                            occuredItem.WorkItem.OccuredItems.Add(occuredItem);
                            if (workItemEnumerator.Current.ProcessedEnd == times.Current)
                            {
                                workItemMoveNext = workItemEnumerator.MoveNext();
                            }
                        }
                    if (requestMoveNext)
                        if (requestEnumerator.Current.Start < occuredItem.End &&
                            occuredItem.Start < requestEnumerator.Current.End)
                        {
                            // Only the interval's type and subtype are copied; its item list stays
                            // with the request.
                            occuredItem.RequestTypeID = requestEnumerator.Current.RequestTypeID;
                            occuredItem.RequestSubTypeID = requestEnumerator.Current.RequestSubTypeID;
                            if (requestEnumerator.Current.End == times.Current)
                            {
                                requestMoveNext = requestEnumerator.MoveNext();
                            }
                        }
                    if (dayMoveNext)
                        if (dayEnumerator.Current.ProcessedStart < occuredItem.End &&
                            occuredItem.Start < dayEnumerator.Current.ProcessedEnd)
                        {
                            occuredItem.DayItem = dayEnumerator.Current;
                            // Days keep their own slices too, and the second pass of Process and
                            // InsertDailyOccuredItems read them per day.
                            dayEnumerator.Current.OccuredItems.Add(occuredItem);
                            if (dayEnumerator.Current.ProcessedEnd == times.Current)
                            {
                                dayMoveNext = dayEnumerator.MoveNext();
                            }
                        }
                    if (trafficMoveNext)
                        if (trafficEnumerator.Current.Start < occuredItem.End &&
                            occuredItem.Start < trafficEnumerator.Current.End)
                        {
                            // A non-null TrafficItem is how Process tells a clocked slice from one
                            // without presence.
                            occuredItem.TrafficItem = trafficEnumerator.Current;
                            if (trafficEnumerator.Current.End == times.Current)
                            {
                                trafficMoveNext = trafficEnumerator.MoveNext();
                            }
                        }
                    // Every slice is kept, including those no source overlaps. Such slices have no
                    // work item and are classified as off time.
                    occuredItems.Add(occuredItem);
                    previousTime = times.Current;
                }
                return occuredItems;
            }
            calendarDays = new List<CalendarDayItem>();
            return null;
        }
        /// <summary>
        /// Builds work items for the range from the irregular roster rows: Off gaps, duty or
        /// on-call shifts, and split halves at day ends. It also assigns the first law profile and
        /// a status to each calendar day. Exceptions are logged and the items built so far are
        /// returned.
        /// </summary>
        public static List<ProcessedWorkItem> IrregularProcessWorkItems(int userID, DateTime start, DateTime end, List<CalendarDayItem> calendarDays, List<LawProfile> lawProfiles)
        {
            // A new adapter is made per call. Its connection is opened below and closed in
            // finally.
            InnegularProcessDatasetTableAdapters.IrregularEmployeeTableAdapter irregularEmployeeAdapter = new InnegularProcessDatasetTableAdapters.IrregularEmployeeTableAdapter();
            SqlConnection connection = irregularEmployeeAdapter.Connection;
            // Only the first profile supplies turn times and is assigned to days. First throws
            // InvalidOperationException on an empty list, and it is called before the try.
            LawProfile lawProfile = lawProfiles.First();
            try{
                // An open failure is ignored here; an error raised by the query afterwards is
                // caught and logged below.
                connection.Open();
            }
            catch { }
            List<ProcessedWorkItem> workItems = new List<ProcessedWorkItem>();
            try
            {
                List<FillterWork> filterWorks = new List<FillterWork>();
                // Rows are limited to this user and to this group's start and end.
                InnegularProcessDataset.IrregularEmployeeDataTable users = irregularEmployeeAdapter.GetIrregularEmployeesFiltered(userID, start, end);
                // No roster rows: every day gets the first law profile and no work items are
                // returned.
                if (users.Count == 0)
                {
                    foreach (CalendarDayItem calendarDay in calendarDays)
                    {
                        calendarDay.LawProfile = lawProfile;
                    }
                    return workItems;
                }
                // Rows are handled in date order, so the last entry in filterWorks is the previous
                // roster row's turn for the LongShift test.
                foreach (InnegularProcessDataset.IrregularEmployeeRow user in users.OrderBy(n => n.Date))
                {
                    FillterWork fillterWork = new FillterWork();
                    switch (user.LawID)
                    {
                        case ShiftTypeIDFirst: // First Turn
                            // Example: with Detail[807] at 07:00 and Detail[808] at 15:00, a row
                            // dated day D gives a turn from D 07:00 to D 15:00.
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFirstStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFirstEnd]);
                            // A null Status yields Nooty, true yields OnCall, and false adds no
                            // flag.
                            fillterWork.Turn = FilterTurnWork.First | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDSecend: // Secend Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDSecendStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDSecendEnd]);
                            fillterWork.Turn = FilterTurnWork.Secand | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDThird: // Three Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDThirdStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDThirdEnd]);
                            fillterWork.Turn = FilterTurnWork.Three | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDFourth: // Four Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFourthStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFourthEnd]);
                            fillterWork.Turn = FilterTurnWork.Four | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                    }
                    // An end at or before the start means the turn crosses midnight, so it ends
                    // the next day.
                    if (fillterWork.End <= fillterWork.Start)
                    {
                        // Example: a turn from 22:00 to 06:00 on day D becomes D 22:00 to D+1
                        // 06:00.
                        fillterWork.End = fillterWork.End.AddDays(1);
                    }
                    // The first turn has no predecessor, so it never gets LongShift.
                    if (filterWorks.LastOrDefault() != null)
                    {
                        // Two consecutive on-call turns less than an hour apart mark the later one
                        // LongShift. TimeSpan.Hours is the hour component, so a gap of 1 day and 0
                        // hours also passes.
                        if ((fillterWork.Turn & filterWorks.Last().Turn & FilterTurnWork.OnCall) == FilterTurnWork.OnCall
                            && (filterWorks.Last().End - fillterWork.Start).Hours < 1)
                            fillterWork.Turn = fillterWork.Turn | FilterTurnWork.LongShift;
                    }
                    filterWorks.Add(fillterWork);
                }
                // Seeding the previous turn with the turn that comes first by date makes the
                // between-turn gap negative for that turn. Only the leading-gap test can then add
                // an Off item before it.
                var non_Traffic_WorkDay = filterWorks.First();
                var calendarDay_Enumerator = calendarDays.GetEnumerator();
                // List<T>.Enumerator returns null from Current after the last day, and the null
                // checks below use this to stop.
                calendarDay_Enumerator.MoveNext();
                // status collects the state of the current day. It becomes Normal once a turn is
                // placed in that day, and it is written to the day when the sweep leaves it.
                DayStatus status = DayStatus.Off;
                foreach (FillterWork work in filterWorks.OrderBy(n => n.Start))
                {
                    // Days that do not overlap the current turn are finalized with the status
                    // built so far, and that status resets to Off for the next day.
                    while (calendarDay_Enumerator.Current != null && (calendarDay_Enumerator.Current.ProcessedStart >= work.End ||
                        calendarDay_Enumerator.Current.ProcessedEnd <= work.Start))
                    {
                        calendarDay_Enumerator.Current.LawProfile = lawProfile;
                        calendarDay_Enumerator.Current.Status = status;
                        calendarDay_Enumerator.MoveNext();
                        status = DayStatus.Off;
                    }
                    // Before the first item, a leading gap is Off. The comment says the first
                    // roster shift may start after a time gap.
                    if (work.Start - start > TimeSpan.FromMinutes(MaxCapMin) && workItems.Count == 0)//5  ممکن است شیف رات نفری ابتدایی از تعاریف دارای اسکپ زمانی باشد
                    {
                        workItems.Add(new ProcessedWorkItem
                        {
                            ProcessedStart = start,
                            ProcessedEnd = work.Start,
                            WorkTypeID = WorkType.Off
                        });
                    }
                    else if (work.Start - non_Traffic_WorkDay.End > TimeSpan.FromMinutes(MaxCapMin))//5
                    {
                        // Because this is an else branch, the between-turn gap is not checked for
                        // a turn that has just received the leading gap.
                        workItems.Add(new ProcessedWorkItem
                        {
                            ProcessedStart = non_Traffic_WorkDay.End,
                            ProcessedEnd = work.Start,
                            WorkTypeID = WorkType.Off
                        });
                    }
                    // A turn fully inside a non-suspended day becomes one item. A turn crossing
                    // the day end is split into two items, the second flagged with 128, which the
                    // processor and InsertDailyOccuredItems use to recognise the continuation.
                    if (calendarDay_Enumerator.Current != null && calendarDay_Enumerator.Current.ProcessedStart <= work.Start &&
                        calendarDay_Enumerator.Current.ProcessedEnd >= work.End && calendarDay_Enumerator.Current.Status != DayStatus.Suspend)
                    {
                        // The turn's flags go into FirstValue unchanged. OnCall in the flags makes
                        // the item OnCall; any other turn becomes Duty.
                        workItems.Add(new ProcessedWorkItem
                        {
                            ProcessedStart = work.Start,
                            ProcessedEnd = work.End,
                            WorkTypeID = (work.Turn & FilterTurnWork.OnCall) == FilterTurnWork.OnCall ? WorkType.OnCall : WorkType.Duty,
                            FirstValue = (int)work.Turn
                        });
                        status = DayStatus.Normal;
                    }
                    else if (calendarDay_Enumerator.Current != null)
                    {
                        // Example: with the day ending at midnight, a 22:00–06:00 turn becomes
                        // 22:00–00:00 and 00:00–06:00, and only the second carries 128. A turn
                        // that stays inside a Suspend day, or starts before the current day, adds
                        // no item here, yet status still becomes Normal.
                        if (calendarDay_Enumerator.Current.ProcessedEnd < work.End)
                        {
                            workItems.Add(new ProcessedWorkItem
                            {
                                ProcessedStart = work.Start,
                                ProcessedEnd = calendarDay_Enumerator.Current.ProcessedEnd,
                                WorkTypeID = (work.Turn & FilterTurnWork.OnCall) == FilterTurnWork.OnCall ? WorkType.OnCall : WorkType.Duty,
                                FirstValue = (int)work.Turn
                            });
                            workItems.Add(new ProcessedWorkItem
                            {
                                ProcessedStart = calendarDay_Enumerator.Current.ProcessedEnd,
                                ProcessedEnd = work.End,
                                WorkTypeID = (work.Turn & FilterTurnWork.OnCall) == FilterTurnWork.OnCall ? WorkType.OnCall : WorkType.Duty,
                                FirstValue = (int)work.Turn | 128
                            });
                        }
                        status = DayStatus.Normal;
                    }
                    // The turn becomes the reference for the next gap test, whether or not it
                    // produced an item.
                    non_Traffic_WorkDay = work;
                }
                // Days after the last turn receive the profile but keep whatever Status they
                // already had.
                while (calendarDay_Enumerator.Current != null)
                {
                    calendarDay_Enumerator.Current.LawProfile = lawProfile;
                    calendarDay_Enumerator.MoveNext();
                }
                // A trailing gap after the last turn up to the range end is Off.
                if (end - non_Traffic_WorkDay.End > TimeSpan.FromMinutes(MaxCapMin))//5
                {
                    workItems.Add(new ProcessedWorkItem
                    {
                        ProcessedStart = non_Traffic_WorkDay.End,
                        ProcessedEnd = end,
                        WorkTypeID = WorkType.Off
                    });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets the items built up
                // to the failing step.
                Logger.AddLog("IrregularProcessWorkItems", ex);
            }
            finally
            {
                // Closing here covers both the early return for an empty roster and the error
                // path.
                connection.Close();
            }
            return workItems;
        }
        /// <summary>
        /// Merges approved leave requests into non-overlapping intervals. Each interval carries
        /// every request active in it.
        /// </summary>
        public static List<ProcessedRequest> IrregularProcessRequests(int userID, DateTime start, DateTime end, LawUtility lawUtility)
        {
            List<ProcessedRequest> processedRequests = new List<ProcessedRequest>();
            RequestTableAdapter requestAdapter = new RequestTableAdapter();

            // The adapter takes end before start. Only subtypes that the law utility classifies as
            // daily, hourly or other hourly leave are kept.
            var eRequests = requestAdapter.GetRequest(userID, end, start)
                .Where(n => lawUtility.IsOtherHourlyVacation(n.RequestSubTypeID) || lawUtility.IsDailyVacation(n.RequestSubTypeID)
                    || lawUtility.IsHourlyVacation(n.RequestSubTypeID))
                .SelectMany(n =>
                {
                    // One RequestItem is shared by both markers of a request, so the end marker
                    // can later remove exactly that request from the open set.
                    RequestItem requestItem = new RequestItem
                    {
                        RequestVerifyDate = n.RequestVerifyDate,
                        RequestID = n.RequestID,
                        RequestSubTypeID = n.RequestSubTypeID,
                        RequestTypeID = (RequestType)n.RequestTypeID
                    };
                    // Each request becomes a start marker (IsValid true) and an end marker
                    // (IsValid false). Markers are sorted by their time.
                    ProcessedRequest[] bounds = new ProcessedRequest[]
                    {
                        new ProcessedRequest{ Start = n.StartDate, IsValid = true},
                        new ProcessedRequest{ End = n.EndDate, IsValid = false}
                    };
                    bounds[0].Items.Add(requestItem);
                    bounds[1].Items.Add(requestItem);
                    return bounds;
                });

            // Markers with the same time keep their input order, because OrderBy is stable.
            var requests = eRequests.OrderBy(n => n.IsValid ? n.Start : n.End).GetEnumerator();
            ProcessedRequest preRequest = null;
            // Example: A from 08:00 to 12:00 and B from 10:00 to 14:00 give markers 08 A+, 10 B+,
            // 12 A-, 14 B-. The loop emits 08–10 {A}, 10–12 {B, A} and 12–14 {B}. A gap between
            // requests emits nothing, because preRequest stays null until the next start marker.
            while (requests.MoveNext())
            {
                if (preRequest != null)
                {
                    // An end marker closes the open interval and opens a new one from that time
                    // with the remaining requests, or none if it was the last.
                    if (!requests.Current.IsValid)
                    {
                        preRequest.End = requests.Current.End;
                        processedRequests.Add(preRequest);

                        // When an end marker is reached, its list holds only its own request, so
                        // First returns that request.
                        var item = requests.Current.Items.First();
                        requests.Current.Start = requests.Current.End;
                        requests.Current.Items.Clear();
                        requests.Current.Items.AddRange(preRequest.Items);
                        requests.Current.Items.Remove(item);
                        // The end marker is reused as the next open interval. If no request is
                        // left open, the following start marker opens a new one.
                        preRequest = requests.Current.Items.Count > 0 ? requests.Current : null;
                    }
                    else
                    {
                        // A start marker inherits every request still open, and the current
                        // interval is closed at this start time.
                        requests.Current.Items.AddRange(preRequest.Items);
                        preRequest.End = requests.Current.Start;
                        processedRequests.Add(preRequest);
                        preRequest = requests.Current;
                    }
                }
                else preRequest = requests.Current;
            }
            // Intervals come out in time order and follow one another without overlap.
            return processedRequests;
        }
        /// <summary>
        /// Pairs clock-ins into presence intervals, with times truncated to the minute. An Enter
        /// opens an interval and the next Exit closes it. Repeated Enters move the start to the
        /// latest, and Exits with nothing open are ignored.
        /// </summary>
        public static IEnumerable<TrafficItem> IrregularProcessTraffic(int userID, DateTime Start, DateTime end, LawUtility lawUtility)
        {
            // The method is an iterator, so the query runs only when the caller first enumerates
            // the result, and again on each later enumeration.
            TrafficTableAdapter trafficAdapter = new TrafficTableAdapter();
            // Example: a record at 08:03:45 becomes 08:03:00. Only Enter and Exit types are kept,
            // sorted by the truncated time.
            var traffics = from n in trafficAdapter.GetTraffic(end, Start, userID)
                           select new Traffic { TrafficDate = new DateTime(n.Date.Ticks - n.Date.Ticks % TimeSpan.TicksPerMinute),
                               TrafficID = n.TrafficID, TrafficTypeID = (TrafficType)n.TrafficeTypeID } into n
                           where n.TrafficTypeID == TrafficType.Enter || n.TrafficTypeID == TrafficType.Exit
                           orderby n.TrafficDate
                           select n;
            // True means no interval is open.
            bool IsValid = true;
            Traffic lastTrafic = null;
            // Example: Enter 08:00, Enter 08:05, Exit 12:00, Exit 12:10 yield one interval from
            // 08:05 to 12:00. The second Exit finds nothing open and is skipped.
            foreach (var traffic in traffics)
            {
                if (traffic.TrafficTypeID == TrafficType.Enter && IsValid)
                {
                    IsValid = false;
                }
                else if (traffic.TrafficTypeID == TrafficType.Exit && !IsValid)
                {
                    // While an interval is open only Enters can arrive without closing it, so the
                    // record just before this Exit is the latest Enter.
                    yield return new TrafficItem
                    {
                        Start = lastTrafic.TrafficDate,
                        StartType = lastTrafic.TrafficTypeID,
                        End = traffic.TrafficDate,
                        EndType = traffic.TrafficTypeID,
                        IsPresent = true
                    };
                    IsValid = true;
                }
                lastTrafic = traffic;
            }
        }
        /// <summary>
        /// Writes the occurrence rows for one day. Each applied result writes a general code, plus
        /// turn-specific codes for the first part of a work item. A slice's applied values are laid
        /// out one after another from its start.
        /// </summary>
        public static void InsertDailyOccuredItems(int userID, CalendarDayItem cday, LawUtility lawUtility,
            DailyOccuredItemsTableAdapter dailyOccuredItemAdapter)
        {
            // preItem is the previously handled slice within this day only. Each call starts from
            // null, so the first slice of a day counts as the start of a new work item unless its
            // work item is flagged 128.
            OccuredItem preItem = null;
            foreach (OccuredItem item in cday.OccuredItems)
            {
                // start is the running position inside the slice, and each applied value is
                // written from where the previous one ended.
                DateTime start = item.Start;
                foreach (OccuredItem.AppliedOccuredItem app in item)
                {
                    int occuredItemID = 0;
                    // The coefficient is 1 for every row written here.
                    float coefficientValue = 1;
                    // The chain tests result kinds in the order Duty, Over, Extra, Lack, Vacation,
                    // None. Only the first kind that Contains reports is written.
                    if (app.ProcessResultType.Contains(ProcessResultType.Duty))
                    {
                        // Each Duty result writes a general row with its own length at the running
                        // start, followed by the turn-specific rows.
                        dailyOccuredItemAdapter.InsertData(-6050, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        int occuredItemID_lack_duty = 0;
                        // The low four bits of FirstValue hold the turn. An unmatched turn leaves
                        // the codes at 0.
                        switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                        {
                            case FilterTurnWork.First:
                                occuredItemID = -7001;
                                occuredItemID_lack_duty = -7011;
                                break;
                            case FilterTurnWork.Secand:
                                occuredItemID = -7002;
                                occuredItemID_lack_duty = -7012;
                                break;
                            case FilterTurnWork.Three:
                                occuredItemID = -7003;
                                occuredItemID_lack_duty = -7013;
                                break;
                            case FilterTurnWork.Four:
                                occuredItemID = -7004;
                                occuredItemID_lack_duty = -7014;
                                break;
                        }
                        // The whole-shift row is written once, on the first slice of a new work
                        // item, and never for a split continuation flagged 128. Bit 64 adds the
                        // extra -7080 row.
                        if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                        {
                            // Whole-shift rows use the work item's full start and length, not the
                            // slice's.
                            dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            if ((item.WorkItem.FirstValue.Value & 64) == 64)
                            {
                                dailyOccuredItemAdapter.InsertData(-7080, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            }

                        }
                        // A per-value row is written for every Duty result, continuations
                        // included.
                        dailyOccuredItemAdapter.InsertData(occuredItemID_lack_duty, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        occuredItemID = 0;
                    }
                    else if (app.ProcessResultType.Contains(ProcessResultType.Over))
                    {
                        // On-call Over writes the general row, a whole-shift row once per work
                        // item, and two per-value rows. Duty Over writes the general row, a
                        // whole-shift row and one per-value row. Over results tagged Off write
                        // nothing.
                        if (app.ExtraWorkType == ExtraWorkType.OnCall)
                        {
                            dailyOccuredItemAdapter.InsertData(-6565, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            int occuredItemID_lacked_oc_working = 0, occuredItemID_lack_oc_expire = 0;
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7051;
                                    occuredItemID_lacked_oc_working = -7061;
                                    occuredItemID_lack_oc_expire = -7041;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7052;
                                    occuredItemID_lacked_oc_working = -7062;
                                    occuredItemID_lack_oc_expire = -7042;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7053;
                                    occuredItemID_lacked_oc_working = -7063;
                                    occuredItemID_lack_oc_expire = -7043;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7054;
                                    occuredItemID_lacked_oc_working = -7064;
                                    occuredItemID_lack_oc_expire = -7044;
                                    break;
                            }
                            if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                            {
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                            dailyOccuredItemAdapter.InsertData(occuredItemID_lacked_oc_working, (byte)DayOffColor.Normal, start,
                                    (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            // Both per-value rows use the same start and the same length.
                            dailyOccuredItemAdapter.InsertData(occuredItemID_lack_oc_expire, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        }
                        else if (app.ExtraWorkType == ExtraWorkType.Duty)
                        {
                            dailyOccuredItemAdapter.InsertData(-6565, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            int occuredItemID_lacked_eff_working = 0;
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7021;
                                    occuredItemID_lacked_eff_working = 7041;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7022;
                                    occuredItemID_lacked_eff_working = 7042;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7023;
                                    occuredItemID_lacked_eff_working = 7043;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7024;
                                    occuredItemID_lacked_eff_working = 7044;
                                    break;
                            }
                            // Unlike the other branches, the duty overtime branch does not exclude
                            // continuations flagged 128.
                            if (preItem?.WorkItem != item.WorkItem)
                            {
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                            dailyOccuredItemAdapter.InsertData(occuredItemID_lacked_eff_working, (byte)DayOffColor.Normal, start,
                                    (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        }
                    }
                    else if (app.ProcessResultType.Contains(ProcessResultType.Extra))
                    {
                        // On-call Extra writes only the general row and the once-per-item
                        // whole-shift row, with no per-value turn row. Extra tagged Off writes
                        // nothing.
                        if (app.ExtraWorkType == ExtraWorkType.OnCall)
                        {
                            dailyOccuredItemAdapter.InsertData(-6535, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7071;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7072;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7073;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7074;
                                    break;
                            }
                            if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                            {
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                        }
                        else if (app.ExtraWorkType == ExtraWorkType.Duty)
                        {
                            // For duty Extra, the turn code is chosen only when a whole-shift row
                            // is due.
                            dailyOccuredItemAdapter.InsertData(-6535, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);

                            if (preItem?.WorkItem != item.WorkItem)
                            {
                                switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                                {
                                    case FilterTurnWork.First:
                                        occuredItemID = -7021;
                                        break;
                                    case FilterTurnWork.Secand:
                                        occuredItemID = -7022;
                                        break;
                                    case FilterTurnWork.Three:
                                        occuredItemID = -7023;
                                        break;
                                    case FilterTurnWork.Four:
                                        occuredItemID = -7024;
                                        break;
                                }
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);

                                occuredItemID = 0;
                            }
                        }
                    }
                    else if (app.ProcessResultType.Contains(ProcessResultType.Lack))
                    {
                        // Every Lack result writes the general row first, whatever its work type.
                        dailyOccuredItemAdapter.InsertData(-6400, (byte)DayOffColor.Normal, start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        if (app.ExtraWorkType == ExtraWorkType.OnCall)
                        {
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7071;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7072;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7073;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7074;
                                    break;
                            }
                            if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                            {
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                        }
                        else if (app.ExtraWorkType == ExtraWorkType.Duty)
                        {
                            // Duty Lack adds the whole-shift rows once per item, including the
                            // extra row when bit 64 is set, and a per-value row every time.
                            int occuredItemID_lack_eff_duty = 0;
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7021;
                                    occuredItemID_lack_eff_duty = -7031;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7022;
                                    occuredItemID_lack_eff_duty = -7032;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7023;
                                    occuredItemID_lack_eff_duty = -7033;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7024;
                                    occuredItemID_lack_eff_duty = -7034;
                                    break;
                            }
                            if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                            {
                                if ((item.WorkItem.FirstValue.Value & 64) == 64)
                                {
                                    dailyOccuredItemAdapter.InsertData(-7080, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                        (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                }
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                            dailyOccuredItemAdapter.InsertData(occuredItemID_lack_eff_duty, (byte)DayOffColor.Normal, start,
                                    (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                        }
                    }
                    else if (app.ProcessResultType.Contains(ProcessResultType.Vacation))
                    {
                        // Leave results map the request subtype to a storage code. Other hourly
                        // and other daily types store the subtype itself. No row is written when
                        // nothing matches.
                        if (lawUtility.IsRightfulHourlyVacation(app.RequestCode.Value))
                        {
                            // SubjectLaw 49 chooses between the two rightful-hourly codes.
                            if (app.SubjectLaw == 49)
                            {
                                occuredItemID = -6145;
                            }
                            else
                            {
                                occuredItemID = -6140;
                            }
                        }
                        else if (lawUtility.IsOtherHourlyVacation(app.RequestCode.Value))
                        {
                            occuredItemID = app.RequestCode.Value;
                        }
                        else if (lawUtility.IsNoSalaryHourlyVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6155;
                        }
                        else if (lawUtility.IsNoSalaryDailyVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6157;
                        }
                        else if (lawUtility.IsMissionRestVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6160;
                        }
                        else if (lawUtility.IsLactatingVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6165;
                        }
                        else if (lawUtility.IsRightfulDailyVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6300;
                        }
                        else if (lawUtility.IsParturtionVacation(app.RequestCode.Value))
                        {
                            occuredItemID = -6320;
                        }
                        else if (lawUtility.IsOtherDailyVacation(app.RequestCode.Value))
                        {
                            occuredItemID = app.RequestCode.Value;
                        }
                        if (occuredItemID != 0)
                        {
                            // Unlike the other rows, this one uses the slice's own start instead
                            // of the running start, and the slice's SpecialTime ID in place of the
                            // colour value.
                            dailyOccuredItemAdapter.InsertData(occuredItemID, item.SpecialTime.ID, item.Start,
                                (int)app.ProcessedValue.TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                            occuredItemID = 0;
                            coefficientValue = 1;
                        }
                    }
                    else if (app.ProcessResultType.Contains(ProcessResultType.None))
                    {
                        // None results write a whole-shift row only for on-call items; None on
                        // duty or off time writes nothing.
                        if (app.ExtraWorkType == ExtraWorkType.OnCall)
                        {
                            switch ((FilterTurnWork)(item.WorkItem.FirstValue.Value & 15))
                            {
                                case FilterTurnWork.First:
                                    occuredItemID = -7071;
                                    break;
                                case FilterTurnWork.Secand:
                                    occuredItemID = -7072;
                                    break;
                                case FilterTurnWork.Three:
                                    occuredItemID = -7073;
                                    break;
                                case FilterTurnWork.Four:
                                    occuredItemID = -7074;
                                    break;
                            }
                            if (preItem?.WorkItem != item.WorkItem && (item.WorkItem.FirstValue.Value & 128) != 128)
                            {
                                dailyOccuredItemAdapter.InsertData(occuredItemID, (byte)DayOffColor.Normal, item.WorkItem.ProcessedStart,
                                    (int)(item.WorkItem.ProcessedEnd - item.WorkItem.ProcessedStart).TotalMinutes, coefficientValue, userID, cday.HolidayTypeID);
                                occuredItemID = 0;
                            }
                        }
                    }
                    // The next applied value starts where this one ended.
                    start += app.ProcessedValue;
                    // preItem moves only when an applied value is handled, so a slice with no
                    // results is never treated as the previous slice.
                    preItem = item;
                }
            }

        }
        /// <summary>
        /// Builds the shift list with the same roster rules as IrregularProcessWorkItems, producing
        /// ProcessedShift entries instead. All errors are swallowed and a partial list is returned.
        /// </summary>
        public static List<ProcessedShift> IrregularProcessShifts(int userID, ref DateTime start, ref DateTime end,
            byte shiftTypeID, bool startBoundary, bool endBoundary, bool checkOverlap)
        {
            // Same group filter as CreateOccuredItems.
            List<ProcessedWorkGroup> p = ProcessClass.ProcessWorkGroups(userID, start, end);
            List<ProcessedWorkGroup> workGroups = p?.Where(n => n.ShiftTypeID == IrregularShiftTypeID)?.ToList();
            List<UserEmploymentStatusInterval> employmentStatusIntervals =
                    ProcessClass.ProcessEmploymentStatuses(userID, start, end);
            // Settings, law utility and the first profile are built here; the caller's ref range
            // is only read.
            Settings settings = new Settings(userID);
            List<CalendarDayItem> calendarDays = ProcessClass.ProcessCalendarDays(workGroups, employmentStatusIntervals, userID, settings);
            LawUtility lawUtility = new LawUtility(LawType.Irregular);
            LawProfile lawProfile = ProcessClass.ProcessLaws(userID, workGroups, lawUtility, settings).First();
            List<ProcessedShift> shifts = new List<ProcessedShift>();
            InnegularProcessDatasetTableAdapters.IrregularEmployeeTableAdapter irregularEmployeeAdapter = new InnegularProcessDatasetTableAdapters.IrregularEmployeeTableAdapter();
            try
            {
                List<FillterWork> filterWorks = new List<FillterWork>();
                InnegularProcessDataset.IrregularEmployeeDataTable users = irregularEmployeeAdapter.GetIrregularEmployeesFiltered(userID, start, end);

                // The roster translation follows IrregularProcessWorkItems step for step. A change
                // to turn times, midnight crossing or LongShift in one needs the same change in
                // the other.
                foreach (InnegularProcessDataset.IrregularEmployeeRow user in users.OrderBy(n => n.Date))
                {
                    FillterWork fillterWork = new FillterWork();
                    switch (user.LawID)
                    {
                        case ShiftTypeIDFirst: // First Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFirstStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFirstEnd]);
                            fillterWork.Turn = FilterTurnWork.First | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDSecend: // Secend Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDSecendStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDSecendEnd]);
                            fillterWork.Turn = FilterTurnWork.Secand | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDThird: // Three Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDThirdStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDThirdEnd]);
                            fillterWork.Turn = FilterTurnWork.Three | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                        case ShiftTypeIDFourth: // Four Turn
                            fillterWork.Start = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFourthStart]);
                            fillterWork.End = user.Date.Add((TimeSpan)lawProfile.Detail[ShiftTypeIDFourthEnd]);
                            fillterWork.Turn = FilterTurnWork.Four | (user.IsStatusNull() ? FilterTurnWork.Nooty : (user.Status ? FilterTurnWork.OnCall : 0));
                            break;
                    }
                    if (fillterWork.End <= fillterWork.Start)
                    {
                        fillterWork.End = fillterWork.End.AddDays(1);
                    }
                    if (filterWorks.LastOrDefault() != null)
                    {
                        if ((fillterWork.Turn & filterWorks.Last().Turn & FilterTurnWork.OnCall) == FilterTurnWork.OnCall
                            && (filterWorks.Last().End - fillterWork.Start).Hours < 1)
                            fillterWork.Turn = fillterWork.Turn | FilterTurnWork.LongShift;
                    }
                    filterWorks.Add(fillterWork);
                }
                DayStatus status = DayStatus.Off;
                // With no roster rows, First throws, and the empty catch below returns the list
                // still empty.
                var nonTraffic_PreWorkDay = filterWorks.First();
                var calendarDay_Enumerator = calendarDays.GetEnumerator();
                calendarDay_Enumerator.MoveNext();
                foreach (FillterWork work in filterWorks.OrderBy(n => n.Start))
                {
                    while (calendarDay_Enumerator.Current != null && (calendarDay_Enumerator.Current.ProcessedStart >= work.End ||
                        calendarDay_Enumerator.Current.ProcessedEnd <= work.Start))
                    {
                        calendarDay_Enumerator.Current.LawProfile = lawProfile;
                        calendarDay_Enumerator.Current.Status = status;
                        calendarDay_Enumerator.MoveNext();
                        status = DayStatus.Off;
                    }
                    // Gap entries and turn entries all carry the caller's shiftTypeID. The
                    // FillterWork flags are not kept on ProcessedShift.
                    if (work.Start - start > TimeSpan.FromMinutes(MaxCapMin) && shifts.Count == 0)//5
                    {
                        shifts.Add(new ProcessedShift
                        {
                            ShiftTypeID = shiftTypeID,
                            ProcessedStart = start,
                            ProcessedEnd = work.Start
                        });
                    }
                    else if (work.Start - nonTraffic_PreWorkDay.End > TimeSpan.FromMinutes(MaxCapMin))//5
                    {
                        shifts.Add(new ProcessedShift
                        {
                            ShiftTypeID = shiftTypeID,
                            ProcessedStart = nonTraffic_PreWorkDay.End,
                            ProcessedEnd = work.Start
                        });
                    }
                    // The bounds are strict here, so a turn that starts exactly at the day start
                    // or ends exactly at its end goes to the else branch. It becomes a shift there
                    // only if it crosses the day end.
                    if (calendarDay_Enumerator.Current != null && calendarDay_Enumerator.Current.ProcessedStart < work.Start &&
                        calendarDay_Enumerator.Current.ProcessedEnd > work.End && calendarDay_Enumerator.Current.Status != DayStatus.Suspend)
                    {
                        shifts.Add(new ProcessedShift
                        {
                            ShiftTypeID = shiftTypeID,
                            ProcessedStart = work.Start,
                            ProcessedEnd = work.End
                        });
                        status = DayStatus.Normal;
                    }
                    else if (calendarDay_Enumerator.Current != null)
                    {
                        // A crossing turn is split at the day end as in IrregularProcessWorkItems,
                        // but neither half carries a continuation mark.
                        if (calendarDay_Enumerator.Current.ProcessedEnd < work.End)
                        {
                            shifts.Add(new ProcessedShift
                            {
                                ShiftTypeID = shiftTypeID,
                                ProcessedStart = work.Start,
                                ProcessedEnd = calendarDay_Enumerator.Current.ProcessedEnd
                            });
                            shifts.Add(new ProcessedShift
                            {
                                ShiftTypeID = shiftTypeID,
                                ProcessedStart = calendarDay_Enumerator.Current.ProcessedEnd,
                                ProcessedEnd = work.End
                            });
                        }
                        status = DayStatus.Normal;
                    }

                    nonTraffic_PreWorkDay = work;
                }
                while (calendarDay_Enumerator.Current != null)
                {
                    calendarDay_Enumerator.Current.LawProfile = lawProfile;
                    calendarDay_Enumerator.MoveNext();
                }

                if (end - nonTraffic_PreWorkDay.End > TimeSpan.FromMinutes(MaxCapMin))//5
                {
                    shifts.Add(new ProcessedShift
                    {
                        ShiftTypeID = shiftTypeID,
                        ProcessedStart = nonTraffic_PreWorkDay.End,
                        ProcessedEnd = end
                    });
                }
            }
            catch { }
            // Any exception, including one from the roster query, ends building, and the shifts
            // added so far are returned.
            return shifts;
        }
        /// <summary>
        /// For each shift item: attaches its law profile, clock-ins and contained work items,
        /// checks clock-in validity, builds presence intervals, and applies request authorization.
        /// Items must be sorted by start, because the profile enumerator only moves forward.
        /// </summary>
        public static void ProcessShifItems(int userID, List<ProcessedShiftItem> listProcessedShiftItems,
            List<ProcessedRequest> requests, List<LawProfile> lawProfiles,
            List<CalendarDayItem> calendarDays, LawUtility lawUtility, Settings settings, out List<TrafficItem> processedTraffics)
        {
            TrafficTableAdapter trafficAdapter = new TrafficTableAdapter();
            // Clock-in records for one shift window are read on demand, with times truncated to
            // the minute, so each shift issues its own query.
            Func<DateTime, DateTime, List<Traffic>> func_Start_End_OrderBytraffic_To_ProcessedTraffics =
                (s, e) => (from n in trafficAdapter.GetTraffic(e, s, userID)
                           select new Traffic
                           {
                               TrafficID = n.TrafficID,
                               TrafficTypeID = (TrafficType)n.TrafficeTypeID,
                               TrafficDate = new DateTime(n.Date.Ticks - n.Date.Ticks % TimeSpan.TicksPerMinute)
                           }).Distinct().ToList();
            // Two enumerators run over the same profiles. One assigns a profile to each shift
            // here; the other is handed by ref to ApplyFloatationIrregular, so each advances on
            // its own.
            IEnumerator<LawProfile> processedShiftEnumerator = null, processedLawProfileEnumerator = null;
            bool processedShiftMoveNext = false;
            List<CalendarDayItem>.Enumerator calendarDayEnumerator = new List<CalendarDayItem>.Enumerator();
            IEnumerator<CalendarDayItem> calendarDaysEnum = null;
            IEnumerator<ProcessedRequest> processedRequestEnumerator = null;
            if(lawProfiles != null)
            {
                processedShiftEnumerator = lawProfiles.GetEnumerator();
                processedShiftMoveNext = processedShiftEnumerator.MoveNext();
                processedLawProfileEnumerator = lawProfiles.GetEnumerator();
                processedLawProfileEnumerator.MoveNext();
            }
            if (calendarDays != null)
            {
                calendarDayEnumerator = calendarDays.GetEnumerator();
                calendarDayEnumerator.MoveNext();
                // This enumerator is shared by ref with ApplyFloatationIrregular across all
                // shifts.
                calendarDaysEnum = calendarDays.GetEnumerator();
                calendarDaysEnum.MoveNext();
            }
            // Requests are applied only when both the request list and the law utility are given.
            if (requests != null && lawUtility != null)
            {
                processedRequestEnumerator = requests.GetEnumerator();
                processedRequestEnumerator.MoveNext();
            }
            processedTraffics = new List<TrafficItem>();
            // An empty shift list makes First throw. end is the end of the latest-starting shift.
            DateTime start = listProcessedShiftItems.OrderBy(n => n.ProcessedStart).First().ProcessedStart;
            DateTime end = listProcessedShiftItems.OrderBy(n => n.ProcessedStart).Last().ProcessedEnd;
            // This also reassigns LawProfile and Status on the calendar days, as every call to
            // IrregularProcessWorkItems does.
            List<ProcessedWorkItem> workItems = IrregularProcessWorkItems(userID, start, end, calendarDays, lawProfiles);

            foreach (ProcessedShiftItem processedShiftItem in listProcessedShiftItems)
            {
                if (lawProfiles != null)
                {
                    // The profile enumerator moves to the profile whose end is after the shift
                    // start. Past the last profile, Current stays unchanged.
                    while (processedShiftMoveNext && processedShiftItem.ProcessedStart >= processedShiftEnumerator.Current.ProcessedEnd)
                    {
                        processedShiftMoveNext = processedShiftEnumerator.MoveNext();
                    }
                    processedShiftItem.LawProfile = processedShiftEnumerator.Current;
                }
                // Traffics is filled before CheckTrafficValidity and ProcessTraffics are called on
                // the shift.
                processedShiftItem.Traffics = func_Start_End_OrderBytraffic_To_ProcessedTraffics(processedShiftItem.ProcessedStart,
                    processedShiftItem.ProcessedEnd);
                ProcessClass.CheckTrafficValidity(processedShiftItem, settings);
                if (calendarDays != null)
                {
                    // Only work items lying wholly inside the shift are attached, so an item that
                    // crosses a shift edge belongs to neither shift.
                    processedShiftItem.WorkItems = (from n in workItems
                                                    where processedShiftItem.ProcessedStart <= n.ProcessedStart && n.ProcessedEnd <= processedShiftItem.ProcessedEnd &&
                                                    n.WorkTypeID != WorkType.Invalid
                                                    select n).ToList();
                }
                List<TrafficItem> newProcessedTraffic = ProcessClass.ProcessTraffics(processedShiftItem).ToList();
                if (requests != null && lawUtility != null && calendarDays != null)
                {
                    // The shared enumerators are passed by ref so the next shift continues where
                    // this one stopped.
                    ApplyFloatationIrregular(processedShiftItem, newProcessedTraffic, ref processedRequestEnumerator, ref calendarDaysEnum, ref processedLawProfileEnumerator, lawUtility);
                }
                processedTraffics.AddRange(newProcessedTraffic);
            }
        }
        /// <summary>
        /// Checks a request against the user's employment and law profile. An empty list means
        /// allowed. Start and end are truncated to dates, and a single date is widened to one day.
        /// </summary>
        public static List<ValidationInfo> CanHaveRequest(int userID, int requestSubTypeID, DateTime start, DateTime end)
        {
            List<ValidationInfo> states = new List<ValidationInfo>();
            DateTime _start = start, _end = end;
            // Example: 10:30 to 15:00 on the same date both truncate to that date, and because the
            // dates are then equal, the end widens to the next midnight.
            if (_start.TimeOfDay.TotalMinutes > 0) _start = _start.Date;
            if (_end.TimeOfDay.TotalMinutes > 0) _end = _end.Date;
            if (_start == _end) _end = _end.AddDays(1);
            var employmentStatusInterval = ProcessClass.ProcessEmploymentStatuses(userID, _start, _end);
            // Any inactive employment status in the span rejects the request at once.
            if (employmentStatusInterval.Any(n => !n.Status))
            {
                states.Add(new ValidationInfo(InvalidReason.Employment));
                return states;
            }
            Settings settings = new Settings(userID);
            LawUtility lawUtility = new LawUtility(LawType.Irregular);
            List<ProcessedWorkGroup> p = ProcessClass.ProcessWorkGroups(userID, _start, _end);
            List<LawProfile> shiftTypeIDs = ProcessClass.ProcessLaws(userID, p, lawUtility, new Settings(userID));
            // The profile in force at the truncated start is used. First throws if no profile
            // covers that instant.
            var lawProfile = shiftTypeIDs.First(n => n.ProcessedStart <= _start && n.ProcessedEnd > _start);
            
            if (lawUtility.IsDailyVacation(requestSubTypeID) || lawUtility.IsHourlyVacation(requestSubTypeID))
            {
                // Flag 500 enables the timing rules. 501 sets the lead time: whole days before a
                // daily leave, or days plus a time for an hourly one. 502 makes it a minimum and
                // 503 a maximum.
                if ((bool)lawProfile.Detail[500])
                {
                    if ((bool)lawProfile.Detail[501])
                    {
                        DateTime value;
                        TimeSpan timeSpan;
                        if (lawUtility.IsDailyVacation(requestSubTypeID))
                        {
                            // Daily leave compares the truncated start with today and with
                            // Detail[504] days. Example: with 504 at 3 and 502 set, a leave
                            // starting in 2 days gives 2 < 3 and BeforeMin.
                            value = DateTime.Today;
                            timeSpan = new TimeSpan((int)lawProfile.Detail[504], 0, 0, 0);
                        }
                        else
                        {
                            // Hourly leave uses the untruncated start, the current time, and 505
                            // days plus the time in 506.
                            _start = start;
                            value = DateTime.Now;
                            timeSpan = new TimeSpan((int)lawProfile.Detail[505], 0, 0, 0) +
                                    (TimeSpan)lawProfile.Detail[506];
                        }
                        // 502 is tested before 503, so when both are set only the minimum rule
                        // applies.
                        if ((bool)lawProfile.Detail[502])
                        {
                            if ((_start - value) < timeSpan)
                            {
                                states.Add(new ValidationInfo(InvalidReason.BeforeMin));
                            }
                        }
                        else if ((bool)lawProfile.Detail[503])
                        {
                            if ((_start - value) > timeSpan)
                            {
                                states.Add(new ValidationInfo(InvalidReason.BeforeMax));
                            }
                        }
                    }
                    // Flag 507 limits how late a request may be filed after the leave ends.
                    // Whole-day cases compare today with the last leave day.
                    if ((bool)lawProfile.Detail[507])
                    {
                        DateTime value;
                        TimeSpan afterMinutes = (TimeSpan)lawProfile.Detail[509];
                        TimeSpan timeSpan = new TimeSpan((int)lawProfile.Detail[508], 0, 0, 0);
                        // Example: a one-day daily leave on day D has an _end of D+1 after
                        // widening, which becomes D here. With 508 at 2, a request checked on D+3
                        // gives 3 days > 2 and After.
                        if (afterMinutes == TimeSpan.Zero || lawUtility.IsDailyVacation(requestSubTypeID))
                        {
                            value = DateTime.Today;
                            _end = _end.Date.AddDays(-1);
                        }
                        else
                        {
                            timeSpan += afterMinutes;
                            value = DateTime.Now;
                            _end = end;
                        }
                        if ((value - _end) > timeSpan)
                        {
                            states.Add(new ValidationInfo(InvalidReason.After));
                        }
                    }
                }
                // Other daily leave is rejected even when the timing checks passed.
                if (lawUtility.IsOtherDailyVacation(requestSubTypeID))
                {
                    states.Add(new ValidationInfo(InvalidReason.NotAllowed));
                }
            }
            else if (lawUtility.IsDailyMission(requestSubTypeID) || lawUtility.IsHourlyMission(requestSubTypeID))
            {
                states.Add(new ValidationInfo(InvalidReason.NotAllowed));
            }
            else if (requestSubTypeID == -10001 || requestSubTypeID == -10002 || requestSubTypeID == -10003)
            {
                // Subtypes -10001 to -10003 need 565. When 520 is also set, the whole days since
                // the truncated start may not exceed 521; for example, 521 at 5 and a start 7 days
                // ago give After carrying 5.
                if (!(bool)lawProfile.Detail[565])
                {
                    states.Add(new ValidationInfo(InvalidReason.NotAllowed));
                }
                else if ((bool)lawProfile.Detail[520] && (int)(DateTime.Today - _start).TotalDays > (int)lawProfile.Detail[521])
                {
                    states.Add(new ValidationInfo(InvalidReason.After, (int)lawProfile.Detail[521]));
                }
            }
            else if (requestSubTypeID == -10010 || requestSubTypeID == -10004 || requestSubTypeID == -10005)
            {
                states.Add(new ValidationInfo(InvalidReason.NotAllowed));
            }
            else if (requestSubTypeID >= -10009 && requestSubTypeID <= -10006)
            {
                // The end is moved back to the last covered day before the 535 limit is applied.
                _end = _end.Date.AddDays(-1);
                // Law 535 switches the day limit 536 on, as 520/521, 525/526 and 530/531 pair.
                if ((bool)lawProfile.Detail[535] && (DateTime.Today - _end) > new TimeSpan((int)lawProfile.Detail[536], 0, 0, 0))
                {
                    states.Add(new ValidationInfo(InvalidReason.After,
                    (int)lawProfile.Detail[536]));
                }
            }
            else if (requestSubTypeID == 100)
            {
                // As above, the end is moved back to the last covered day before the 525 and 526
                // limit is checked.
                _end = _end.Date.AddDays(-1);
                if ((bool)lawProfile.Detail[525] && (DateTime.Today - _end) > new TimeSpan((int)lawProfile.Detail[526], 0, 0, 0))
                {
                    states.Add(new ValidationInfo(InvalidReason.After,
                    (int)lawProfile.Detail[526]));
                }
            }
            // Subtypes that match no branch return an empty list, which means allowed.
            return states;
        }
        /// <summary>
        /// Resolves which request applies in each sub-interval of the shift from law permissions
        /// and the duplicate matrix. It then builds occurrence slices and shifts floating work
        /// items. The three enumerators are shared across shifts and only move forward.
        /// </summary>
        public static void ApplyFloatationIrregular(this ProcessedShiftItem shiftItem, List<TrafficItem> processedTraffics, 
            ref IEnumerator<ProcessedRequest> requests, ref IEnumerator<CalendarDayItem> calendarDaysEnum,
            ref IEnumerator<LawProfile> lawProfileEnum, LawUtility lawUtility)
        {
            TimeSpan flotation = TimeSpan.Zero;
            List<ProcessedRequest> processedRequests = new List<ProcessedRequest>();
            List<ProcessedRequest> currentProcessedRequests = new List<ProcessedRequest>();
            List<CalendarDayItem> currentCalendarDays = new List<CalendarDayItem>();
            List<LawProfile> currentLawProfiles = new List<LawProfile>();
            // With no current request, collection and resolution are skipped, and only the final
            // steps run, with no resolved requests.
            if (requests.Current != null)
            {
                // Example: request A lies inside the shift and B crosses its end. Both are
                // collected; the enumerator moves past A but stays on B, so the next shift
                // collects B again.
                while (requests.Current.Start < shiftItem.ProcessedEnd)
                {
                    currentProcessedRequests.Add(requests.Current);
                    if (requests.Current.End <= shiftItem.ProcessedEnd)
                    {
                        if (!requests.MoveNext())
                        {
                            break;
                        }
                    }
                    else break;
                }
                // Days, and then profiles, are collected the same way, so an item crossing the
                // shift end is seen again by the next shift.
                while (calendarDaysEnum.Current.ProcessedStart < shiftItem.ProcessedEnd)
                {
                    currentCalendarDays.Add(calendarDaysEnum.Current);
                    if (calendarDaysEnum.Current.ProcessedEnd <= shiftItem.ProcessedEnd)
                    {
                        if (!calendarDaysEnum.MoveNext())
                        {
                            break;
                        }
                    }
                    else break;
                }

                while (lawProfileEnum.Current.ProcessedStart < shiftItem.ProcessedEnd)
                {
                    currentLawProfiles.Add(lawProfileEnum.Current);
                    if (lawProfileEnum.Current.ProcessedEnd <= shiftItem.ProcessedEnd)
                    {
                        if (!lawProfileEnum.MoveNext())
                        {
                            break;
                        }
                    }
                    else break;
                }

                // Returning only after the three collections keeps the shared enumerators in step,
                // even for shifts with no duty or no valid clock-ins.
                if (shiftItem.FirstDutyIndex == -1 ||
                    !shiftItem.HasValidTraffics) return;
                // Subtypes -10006 and -10007 in the shift turn floating off.
                if (currentProcessedRequests.Any(n => n.RequestSubTypeID == -10006 ||
                    n.RequestSubTypeID == -10007))
                {
                    flotation = TimeSpan.Zero;
                }
                else if (currentProcessedRequests.Count > 0)
                {
                    // Local enumerators walk the collected lists, so the shared enumerators do not
                    // move during resolution.
                    var requestsEnum = currentProcessedRequests.GetEnumerator();
                    requestsEnum.MoveNext();
                    var lawProfileEnumerator = currentLawProfiles.GetEnumerator();
                    lawProfileEnumerator.MoveNext();
                    var calendarDayEnumerator = currentCalendarDays.GetEnumerator();
                    calendarDayEnumerator.MoveNext();
                    // The boundaries of requests, profiles, days and the shift itself, clipped to
                    // the shift, mark sub-intervals within which the request, profile and day are
                    // each fixed.
                    var times = (from n in currentProcessedRequests
                                 from m in new DateTime[] { n.Start, n.End }
                                 select m).Concat(from n in currentLawProfiles
                                                  from m in new DateTime[] { n.ProcessedStart, n.ProcessedEnd }
                                                  select m).Concat(from n in currentCalendarDays
                                                                   from m in new DateTime[] { n.ProcessedStart, n.ProcessedEnd }
                                                                   select m).Concat(new DateTime[] { shiftItem.ProcessedStart, shiftItem.ProcessedEnd })
                                 .Where(n => n <= shiftItem.ProcessedEnd && n >= shiftItem.ProcessedStart).Distinct().OrderBy(n => n);
                    DateTime? preTime = null;
                    foreach (DateTime time in times)
                    {
                        if (preTime != null)
                        {
                            // Each enumerator moves past the items that ended at or before the slice
                            // start, so each slice sees the request, profile and day that apply to it.
                            // When no requests remain, the sweep stops.
                            var requestsLeft = true;
                            while (requestsLeft && requestsEnum.Current.End <= preTime.Value)
                                requestsLeft = requestsEnum.MoveNext();
                            if (!requestsLeft)
                                break;
                            while (lawProfileEnumerator.Current.ProcessedEnd <= preTime.Value && lawProfileEnumerator.MoveNext()) { }
                            while (calendarDayEnumerator.Current.ProcessedEnd <= preTime.Value && calendarDayEnumerator.MoveNext()) { }
                            // The request covers the slice starting at preTime. The comment says
                            // the request lies between the two instants.
                            if (requestsEnum.Current.End > preTime.Value && requestsEnum.Current.Start <= preTime.Value) // درخواست بین زمان ما بین دو لحظه قرار دارد
                            {
                                foreach (var item in requestsEnum.Current.Items)
                                {
                                    // Every item starts as authorized, and the branches below
                                    // replace that with the profile flag for its subtype.
                                    item.IsAuthorized = true;
                                    // Overtime uses 100 on non-holiday days, 350 on holidays with
                                    // StateCode 1 or 2, and 370 on other holidays.
                                    if (lawUtility.IsOverRequest(item.RequestSubTypeID))
                                    {
                                        if (calendarDayEnumerator.Current.HolidayTypeID == null)
                                            item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[100];
                                        else if (calendarDayEnumerator.Current.StateCode == 1 || calendarDayEnumerator.Current.StateCode == 2)
                                            item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[350];
                                        else
                                            item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[370];
                                    }
                                    else if (lawUtility.IsRightfulHourlyVacation(item.RequestSubTypeID))
                                    {
                                        item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[1] &&
                                            (bool)lawProfileEnumerator.Current.Detail[30];
                                    }
                                    else if (lawUtility.IsNoSalaryHourlyVacation(item.RequestSubTypeID))
                                    {
                                        item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[60];
                                    }
                                    else if (lawUtility.IsMissionRestVacation(item.RequestSubTypeID))
                                    {
                                        item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[70];
                                    }
                                    else
                                    {
                                        // Other subtypes use their own ID as the Detail key, so
                                        // each such subtype needs an entry in the profile.
                                        item.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[item.RequestSubTypeID];
                                    }
                                }
                                RequestItem maxItem = null;
                                // Among authorized items ordered by verification date, the
                                // duplicate matrix decides the winner. Overtime requests and
                                // non-positive subtypes produce no interval.
                                requestsEnum.Current.IsValid = false;
                                foreach (var item in from n in requestsEnum.Current.Items
                                                     where n.IsAuthorized
                                                     orderby n.RequestVerifyDate
                                                     select n)
                                {
                                    if (maxItem == null)
                                    {
                                        maxItem = item;
                                    }
                                    else
                                    {
                                        // Example: A was verified before B. If
                                        // RequestDuplicateArray[A.Rank, B.Rank] is true, A is
                                        // kept; otherwise B replaces it, and the next authorized
                                        // item is compared with whichever won.
                                        bool? isRequestDuplicate = RequestDuplicateArray[maxItem.Rank, item.Rank];
                                        if (isRequestDuplicate == null || !isRequestDuplicate.Value)
                                        {
                                            maxItem = item;
                                        }
                                    }
                                }
                                if (maxItem != null && !lawUtility.IsOverRequest(maxItem.RequestSubTypeID)
                                    && maxItem.RequestSubTypeID > 0)
                                {
                                    // The winner covers exactly the sub-interval from preTime to
                                    // time, so adjacent sub-intervals may yield separate entries
                                    // for the same request.
                                    processedRequests.Add(new ProcessedRequest
                                    {
                                        RequestTypeID = maxItem.RequestTypeID,
                                        RequestSubTypeID = maxItem.RequestSubTypeID,
                                        Start = preTime.Value,
                                        End = time
                                    });
                                }
                            }
                        }
                        preTime = time;
                    }
                }
            }
            List<OccuredItem> occuredItems;
            // Occurrence slices and floating apply only to shifts with ShiftTypeID 1 that have a
            // duty.
            if (shiftItem.ShiftTypeID == 1 &&
                shiftItem.FirstDutyIndex != -1)
            {
                occuredItems = new List<OccuredItem>();
                // Slices are built only when the shift has clock-in records or a resolved request.
                // Otherwise occuredItems stays empty, and the Off loop below finds no blocking
                // slice.
                if (shiftItem.Traffics.Count > 0 || processedRequests.Count > 0)
                {
                    if (flotation > TimeSpan.Zero)
                    {
                        // min is the first clock-in record's time or the earliest resolved request
                        // start, whichever is earlier.
                        DateTime min;
                        if (shiftItem.Traffics.Count > 0)
                        {
                            min = shiftItem.Traffics[0].TrafficDate;
                            if (processedRequests.Count > 0)
                            {
                                DateTime temp = processedRequests.Min(n => n.Start);
                                if (min > temp)
                                {
                                    min = temp;
                                }
                            }
                        }
                        else
                        {
                            min = processedRequests.Min(n => n.Start);
                        }
                        ProcessedWorkItem firstDuty = shiftItem.WorkItems[shiftItem.FirstDutyIndex];
                        ProcessedWorkItem lastDuty = shiftItem.WorkItems[shiftItem.LastDutyIndex];
                        // The offset is the first activity time minus the first duty start.
                        // Example: a clock-in 10 minutes late gives +10, which is capped by the
                        // floating allowance and by the room left after the last duty.
                        TimeSpan popFloattion = min - firstDuty.ProcessedStart;
                        // An early offset is allowed by 241, a late offset by 240, and an offset
                        // in either direction by 242.
                        if (!(popFloattion == TimeSpan.Zero) && ((popFloattion < TimeSpan.Zero && (bool)shiftItem.LawProfile.Detail[241]) ||
                            (popFloattion > TimeSpan.Zero && (bool)shiftItem.LawProfile.Detail[240]) ||
                            (bool)shiftItem.LawProfile.Detail[242]))
                        {
                            if (popFloattion < TimeSpan.Zero)
                            {
                                // The comment calls this an optimisation for redundant early work:
                                // an early start is limited to the floating allowance.
                                if (popFloattion < -flotation)//بهینه سازی برای پیش کاری های زاید
                                {
                                    popFloattion = -flotation;
                                }
                                // Example: with a last duty of 60 minutes, an offset of -90
                                // becomes -59, one minute short of the duty's length.
                                if (popFloattion < lastDuty.ProcessedStart - lastDuty.ProcessedEnd)
                                {
                                    popFloattion = lastDuty.ProcessedStart - lastDuty.ProcessedEnd + new TimeSpan(0, 1, 0);
                                }
                            }
                            if (popFloattion > TimeSpan.Zero)
                            {
                                // When a late offset exceeds the allowance, 236 caps it at the
                                // allowance; without 236 the floating is cancelled.
                                if (popFloattion > flotation)
                                {
                                    if ((bool)shiftItem.LawProfile.Detail[236])
                                    {
                                        popFloattion = flotation;
                                    }
                                    else
                                    {
                                        popFloattion = TimeSpan.Zero;
                                    }
                                }
                                if (popFloattion != TimeSpan.Zero)
                                {
                                    // Example: with a first duty of 120 minutes, an offset of 150
                                    // becomes 119. The offset is then cut to the room between the
                                    // last duty end and the shift end.
                                    if (popFloattion > firstDuty.ProcessedEnd - firstDuty.ProcessedStart)
                                    {
                                        popFloattion = firstDuty.ProcessedEnd - firstDuty.ProcessedStart - new TimeSpan(0, 1, 0);
                                    }
                                    if (popFloattion > shiftItem.ProcessedEnd - lastDuty.ProcessedEnd)
                                    {
                                        popFloattion = shiftItem.ProcessedEnd - lastDuty.ProcessedEnd;
                                    }
                                }
                            }
                            if (popFloattion != TimeSpan.Zero)
                            {
                                // Both duty ends move by the same offset. Neighbouring items are
                                // stretched or trimmed and any swallowed items are removed, so the
                                // list stays contiguous.
                                ProcessedWorkItem preWorkItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedEnd == firstDuty.ProcessedStart);
                                if (preWorkItem != null)
                                    preWorkItem.ProcessedEnd += popFloattion;
                                firstDuty.ProcessedStart += popFloattion;
                                // Items that now start inside the moved first duty and end before
                                // its end are removed.
                                var worksToRemove = shiftItem.WorkItems.Where(n => n.ProcessedStart >= firstDuty.ProcessedStart &&
                                    n.ProcessedEnd < firstDuty.ProcessedEnd).ToList();
                                foreach (var item in worksToRemove)
                                {
                                    shiftItem.WorkItems.Remove(item);
                                }
                                // An item that still reaches into the moved first duty is trimmed
                                // so that it ends at the duty's new start.
                                preWorkItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedEnd > firstDuty.ProcessedStart &&
                                    n.ProcessedEnd < firstDuty.ProcessedEnd);
                                if (preWorkItem != null)
                                    preWorkItem.ProcessedEnd = firstDuty.ProcessedStart;
                                var postWorkItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedStart == lastDuty.ProcessedEnd);
                                if (postWorkItem != null)
                                    postWorkItem.ProcessedStart += popFloattion;
                                // The last duty's end moves by the same offset, and items now
                                // covered by it are removed or trimmed in the same way.
                                lastDuty.ProcessedEnd += popFloattion;
                                var worksToRemove2 = shiftItem.WorkItems.Where(n => n.ProcessedEnd <= lastDuty.ProcessedEnd &&
                                    n.ProcessedStart > lastDuty.ProcessedStart).ToList();
                                foreach (var item in worksToRemove2)
                                {
                                    shiftItem.WorkItems.Remove(item);
                                }
                                postWorkItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedStart > lastDuty.ProcessedStart &&
                                    n.ProcessedStart < lastDuty.ProcessedEnd);
                                if (postWorkItem != null)
                                    postWorkItem.ProcessedStart = lastDuty.ProcessedEnd;
                            }
                        }
                    }
                    DateTime? preDateTime = null;
                    // Union drops repeated instants, so each boundary of a resolved request or
                    // presence interval appears once.
                    var occuredTimes = (from n in processedRequests
                                        from m in new DateTime[] { n.Start, n.End }
                                        select m).Union(from n in processedTraffics
                                                        from m in new DateTime[] { n.Start, n.End }
                                                        select m).OrderBy(n => n);
                    var requestEnum = processedRequests.GetEnumerator();
                    var trafficEnum = processedTraffics.GetEnumerator();
                    trafficEnum.MoveNext();
                    bool nextRequest = requestEnum.MoveNext();
                    foreach (var occured in occuredTimes)
                    {
                        if (preDateTime != null)
                        {
                            // Each slice takes the presence interval the traffic enumerator is
                            // currently on.
                            OccuredItem item = new OccuredItem
                            {
                                Start = preDateTime.Value,
                                End = occured,
                                TrafficItem = trafficEnum.Current
                            };
                            // A request applies when it began at or before the slice start. The
                            // enumerator moves on once a slice boundary equals that request's end.
                            if (nextRequest && requestEnum.Current.Start <= preDateTime)
                            {
                                item.RequestTypeID = requestEnum.Current.RequestTypeID;
                                item.RequestSubTypeID = requestEnum.Current.RequestSubTypeID;
                            }
                            occuredItems.Add(item);
                        }
                        preDateTime = occured;
                        if (trafficEnum.Current.End == occured)
                        {
                            trafficEnum.MoveNext();
                        }
                        if (nextRequest && requestEnum.Current.End == occured)
                        {
                            nextRequest = requestEnum.MoveNext();
                        }
                    }
                }
                // This loop runs for every ShiftTypeID 1 shift with a duty, even when no slices
                // were built.
                for (int i = 0; i < shiftItem.WorkItems.Count; i++)
                {
                    ProcessedWorkItem item = shiftItem.WorkItems[i];
                    // For an Off item with a positive FirstValue, that value in minutes is its
                    // floating allowance. The item shifts later until the first slice with no
                    // presence and no request, and its length shrinks by the allowance. This
                    // assumes neighbours exist on both sides.
                    if (item.WorkTypeID == WorkType.Off && item.FirstValue.HasValue && item.FirstValue.Value > 0)
                    {
                        flotation = new TimeSpan(0, item.FirstValue.Value, 0);
                        // Example: an Off item from 12:00 to 13:00 with FirstValue 15 keeps 45
                        // minutes. With no blocking slice it moves to 12:15–13:00; a free slice
                        // starting at 12:05 gives 12:05–12:50; one starting at or before 12:00
                        // gives 12:00–12:45.
                        TimeSpan itemSpan = item.ProcessedEnd - item.ProcessedStart - flotation;
                        TimeSpan popFloatation;
                        OccuredItem tempItem = occuredItems.FirstOrDefault(n => !n.TrafficItem.IsPresent && n.RequestTypeID == RequestType.Normal &&
                            n.Start < item.ProcessedEnd && n.End > item.ProcessedStart);
                        if (tempItem == null) popFloatation = flotation;
                        else if (tempItem.Start <= item.ProcessedStart) popFloatation = TimeSpan.Zero;
                        else
                        {
                            popFloatation = tempItem.Start - item.ProcessedStart;
                            if (popFloatation > flotation) popFloatation = flotation;
                        }
                        item.ProcessedStart = item.ProcessedStart + popFloatation;
                        item.ProcessedEnd = item.ProcessedStart + itemSpan;
                        // The neighbours are re-joined so the work items stay contiguous after the
                        // move.
                        shiftItem.WorkItems[i - 1].ProcessedEnd = item.ProcessedStart;
                        shiftItem.WorkItems[i + 1].ProcessedStart = item.ProcessedEnd;
                    }
                }
            }
        }

    }
}
