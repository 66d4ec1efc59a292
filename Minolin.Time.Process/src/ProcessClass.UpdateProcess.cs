/*
 * Two routines work together here. SubtractRightfulVacation charges a leave amount against
 * incentive vacation, then redeemable rightful vacation, then the year's saved vacation, and
 * returns the part left uncovered. UpdateProcess clears the shared static year, month and week
 * caches and runs Process over a window that starts three days before the stored process start
 * date and ends today, both clamped to the employment period. It then shares one SQL connection
 * among four table adapters. Over that connection it deletes daily data from the earliest
 * processed shift onward and writes yearly, monthly and daily rows, occurred items and
 * special-item markers, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        #region Subtract
        /// <summary>
        /// Works on three pools in a fixed order, and only the Subtract mode decides whether the
        /// ref balances and cday.SpentSavedVacation are changed. Example: value 8h, incentive 2h,
        /// redeemable 4h, saved 10h with 1h already spent. Incentive takes 2h, leaving 6h.
        /// Redeemable takes all 4h, leaving 2h. The 9h of saved vacation still free covers the last
        /// 2h. The method returns zero, the uncovered amount.
        /// </summary>
        static TimeSpan SubtractRightfulVacation(TimeSpan value, CalendarDayItem cday, Subtract subtract, ref TimeSpan remainingVacation, ref TimeSpan remainingIncentiveVacation, ref TimeSpan totalSpentSavedVacation)
        {
            if (value == TimeSpan.Zero)
                throw new ArgumentException("Invalid subtract value in process");

            TimeSpan redeemable = TimeSpan.Zero;
            TimeSpan spentIncentive = TimeSpan.Zero;
            TimeSpan spentSaved = TimeSpan.Zero;

            // The vacation left to year end counts as redeemable only when the law-profile flags
            // at Detail[6] and Detail[38] are both true; otherwise only remainingVacation is
            // available.
            if ((bool)cday.LawProfile.Detail[6])
            {
                if ((bool)cday.LawProfile.Detail[38])
                {
                    redeemable = remainingVacation + cday.RemainingVacationToYearEnd;
                }
                else
                {
                    redeemable = remainingVacation;
                }
            }
            else
            {
                redeemable = remainingVacation;
            }

            // Incentive vacation is drawn first, up to its full remaining amount.
            if (remainingIncentiveVacation > TimeSpan.Zero)
            {
                if (value > remainingIncentiveVacation)//value more than remaining incentive vacation
                {
                    value -= remainingIncentiveVacation;
                    spentIncentive = remainingIncentiveVacation;
                }
                else//value less than remaining incentive vacation
                {
                    spentIncentive = value;
                    value = TimeSpan.Zero;
                }
            }

            // From here on, redeemable stops meaning the amount available and becomes the amount
            // actually taken from rightful vacation.
            if (value > TimeSpan.Zero)
            {
                if (value <= redeemable)
                {
                    redeemable = value;
                    value = TimeSpan.Zero;
                }
                else
                {
                    // A zero or negative balance contributes nothing, so nothing below it is
                    // subtracted from remainingVacation.
                    if (redeemable > TimeSpan.Zero)
                    {
                        value -= redeemable;
                    }
                    else
                    {
                        redeemable = TimeSpan.Zero;
                    }
                }
            }
            else
            {
                // Incentive vacation already covered the whole value, so no rightful vacation is
                // taken.
                redeemable = TimeSpan.Zero;
            }

            if (value > TimeSpan.Zero)
            {
                // totalSpentSavedVacation carries across calls through ref, so the saved vacation
                // still free is the year's SavedVacation minus what earlier days already spent.
                if (cday.YearInfo.SavedVacation > totalSpentSavedVacation)
                {
                    if (cday.YearInfo.SavedVacation - totalSpentSavedVacation >= value)
                    {
                        spentSaved = value;
                        value = TimeSpan.Zero;
                    }
                    else
                    {
                        value -= cday.YearInfo.SavedVacation - totalSpentSavedVacation;
                        spentSaved = cday.YearInfo.SavedVacation - totalSpentSavedVacation;
                    }
                }
            }

            // IfAllRedeemed commits nothing unless the whole value was covered. AllRedeemable
            // commits whatever was covered. Anyway also charges the uncovered rest to
            // remainingVacation, which can then drop below zero.
            switch (subtract)
            {
                case Subtract.IfAllRedeemed:
                    if (value == TimeSpan.Zero)
                    {
                        remainingVacation -= redeemable;
                        remainingIncentiveVacation -= spentIncentive;
                        totalSpentSavedVacation += spentSaved;
                        cday.SpentSavedVacation = spentSaved;
                    }
                    break;
                case Subtract.AllRedeemable:
                    remainingVacation -= redeemable;
                    remainingIncentiveVacation -= spentIncentive;
                    totalSpentSavedVacation += spentSaved;
                    cday.SpentSavedVacation = spentSaved;
                    break;
                case Subtract.Anyway:
                    remainingVacation -= redeemable + value;
                    remainingIncentiveVacation -= spentIncentive;
                    totalSpentSavedVacation += spentSaved;
                    cday.SpentSavedVacation = spentSaved;
                    break;
                default:
                    throw new InvalidProgramException("Not valid subtract method");
            }

            // The uncovered remainder is returned in every mode, including Anyway, where it has
            // already been charged.
            return value;
        }
        #endregion
        /// <summary>
        /// Rebuilds a user's stored daily, monthly and yearly figures from the process start date
        /// up to today. The database work runs on one connection that is closed in the finally
        /// block.
        /// </summary>
        public static void UpdateProcess(int userID, LawUtility lawUtility)
        {
            // The yearly loop below reads YearInfoes after Process runs, so clearing first keeps
            // entries from an earlier run out of this write.
            CalendarDayItem.YearInfoes.Value.Clear();
            CalendarDayItem.MonthInfoes.Value.Clear();
            CalendarDayItem.WeekInfoes.Value.Clear();

            DateTime end = DateTime.Today;

            DateTime? start = ProcessUtility.GetProcessStartDate(userID);

            // With no process start date the method returns before touching the database.
            if (start == null)
                return;

            // Processing starts three days early, but never before the employment date (clamped
            // below).
            start = start.Value.AddDays(-3);

            DateTime employmentEnd = ProcessUtility.GetEmploymentEndDate(userID, null);

            // After employment ends, processing stops at the employment end date instead of today.
            if (end >= employmentEnd)
                end = employmentEnd;

            DateTime employmentDate = ProcessUtility.GetEmploymentDate(userID, null);

            if (start.Value < employmentDate)
                start = employmentDate;

            DateTime currdate = start.Value;

            Settings tempSettings = new Settings(userID);
            List<CalendarDayItem> calendarDayItems;
            List<SpecialTimeItem> specialOccuredItems;

            // currdate and end are passed by ref, so the deletion fallback below uses currdate as
            // Process left it.
            List<ProcessedShiftItem> shifts = ProcessClass.Process(userID, Alignment.Left, Alignment.Right, ref currdate, ref end, lawUtility, tempSettings, out calendarDayItems, out specialOccuredItems);
            // Sorting by ProcessedStart makes firstShift the earliest shift, which is the point
            // from which stored data is deleted.
            shifts = shifts.OrderBy(n => n.ProcessedStart).ToList();

            ProcessedShiftItem firstShift = shifts.FirstOrDefault();

            Minolin.Time.Process.ProcessDataSetTableAdapters.UserMonthlyInfoTableAdapter monthlyAdapter = new Minolin.Time.Process.ProcessDataSetTableAdapters.UserMonthlyInfoTableAdapter();
            Minolin.Time.Process.ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter yearlyAdapter = new Minolin.Time.Process.ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter();
            Minolin.Time.Process.ProcessDataSetTableAdapters.UserDailyInfoTableAdapter dailyAdapter = new Minolin.Time.Process.ProcessDataSetTableAdapters.UserDailyInfoTableAdapter();
            Minolin.Time.Process.ProcessDataSetTableAdapters.DailyOccuredItemsTableAdapter dailyOccuredItemsAdapter = new Minolin.Time.Process.ProcessDataSetTableAdapters.DailyOccuredItemsTableAdapter();

            // All four adapters share the daily adapter's connection, so a single Open and Close
            // serves every delete, insert and update below. No transaction is used, so each
            // statement takes effect on its own.
            SqlConnection connection = dailyAdapter.Connection;

            dailyOccuredItemsAdapter.Connection = connection;
            monthlyAdapter.Connection = connection;
            yearlyAdapter.Connection = connection;

            // An open failure is passed on to the caller, so nothing is deleted or written.
            connection.Open();
            try
            {
                // Occurred items are deleted from the start point up to five days past now, and
                // daily rows from that date on. When there are no shifts, currdate is the start
                // point.
                if (firstShift != null)
                {
                    dailyOccuredItemsAdapter.DeleteData(firstShift.ProcessedStart, DateTime.Now.AddDays(5), userID);
                    dailyAdapter.DeleteDataAfterDate(firstShift.ProcessedStart.Date, userID);
                }
                else
                {
                    dailyOccuredItemsAdapter.DeleteData(currdate, DateTime.Now.AddDays(5), userID);
                    dailyAdapter.DeleteDataAfterDate(currdate.Date, userID);
                }


                // Each year is upserted by checking for an existing row first. Saved vacation is
                // stored as whole minutes, with the fraction cut off by the int cast.
                foreach (var item in CalendarDayItem.YearInfoes.Value)
                {
                    if (yearlyAdapter.IsYearExists(userID, (short)item.Key).Value == 0)
                    {
                        yearlyAdapter.InsertData(userID, (short)item.Key, (int)item.Value.SavedVacation.TotalMinutes);
                    }
                    else
                    {
                        yearlyAdapter.UpdateData((int)item.Value.SavedVacation.TotalMinutes, userID, (short)item.Key);
                    }
                }

                // Days are grouped by their MonthInfo object, and each month's year comes from the
                // first day in its group.
                foreach (var item in from n in calendarDayItems
                                     group n by n.MonthInfo into t
                                     select new
                                     {
                                         MonthInfo = t.Key,
                                         YearInfo = t.First().YearInfo
                                     })
                {
                    if (monthlyAdapter.IsMonthExists(userID, item.MonthInfo.Month, (short)item.YearInfo.Year).Value == 0)
                    {
                        monthlyAdapter.InsertData(userID, item.MonthInfo.Month, (short)item.YearInfo.Year, (int)item.MonthInfo.RedeemmableVacation.TotalMinutes, (int)item.MonthInfo.TotalIncentiveVacation.TotalMinutes, (int)item.MonthInfo.TotalPunitiveLack.TotalMinutes, (int)item.MonthInfo.TotalIncentiveOver.TotalMinutes, (int)item.MonthInfo.TotalRedeemedVacation.TotalMinutes, item.MonthInfo.PunitiveLackCoef, item.MonthInfo.IncentiveOverCoef);
                    }
                    else
                    {
                        // This branch handles a stored month whose first calendar day falls before
                        // the first processed day, for example a month starting on the 1st when
                        // processing starts on the 10th. Only its redeemable vacation is
                        // rewritten, and the other totals stay as stored.
                        if (item.MonthInfo.CalendarDays[0].ProcessedStart < calendarDayItems[0].ProcessedStart)
                        {
                            monthlyAdapter.UpdateRedeemableVacation((int)item.MonthInfo.RedeemmableVacation.TotalMinutes, userID, item.MonthInfo.Month, (short)item.YearInfo.Year);
                        }
                        else
                        {
                            monthlyAdapter.UpdateData((int)item.MonthInfo.RedeemmableVacation.TotalMinutes, (int)item.MonthInfo.TotalIncentiveVacation.TotalMinutes, (int)item.MonthInfo.TotalPunitiveLack.TotalMinutes, (int)item.MonthInfo.TotalIncentiveOver.TotalMinutes, (int)item.MonthInfo.TotalRedeemedVacation.TotalMinutes, item.MonthInfo.PunitiveLackCoef, item.MonthInfo.IncentiveOverCoef, userID, item.MonthInfo.Month, (short)item.YearInfo.Year);
                        }
                    }
                }
                foreach (var item in calendarDayItems)
                {
                    // Absence days store AbsenceLack as their lack, and all other statuses store
                    // IncompleteTrafficLack. The value is truncated to whole minutes when written.
                    double lackValue = 0;

                    if (item.Status == DayStatus.Absence)
                    {
                        lackValue = item.AbsenceLack.TotalMinutes;
                    }
                    else
                    {
                        lackValue = item.IncompleteTrafficLack.TotalMinutes;
                    }

                    // Each day is inserted or updated by date and user. Its occurred items are
                    // written afterwards, because the earlier delete removed them.
                    if (dailyAdapter.IsDayExists(item.ProcessedStart, userID) == 0)
                    {
                        dailyAdapter.InsertData(item.ProcessedStart, item.MonthInfo.Month, (short)item.YearInfo.Year, item.WeekInfo.Week, userID, true, (byte)item.Status, item.StateCode, (int)item.TotalRightfulVacation.TotalMinutes, (int)lackValue, item.IncompleteTrafficLackCoef, item.IsMiddle, (int)item.RemainingRightfulVacation.TotalMinutes, item.RemainingMiddleVacationCount, (short)item.SpentSavedVacation.TotalMinutes, (int)item.TotalSpentSavedVacation.TotalMinutes, (int)item.RemainingVacationToYearEnd.TotalMinutes, (int)item.AbsenceEquiDeduction.TotalMinutes, item.RemainingMedicalVacation, (int)item.RemainingNormalOver.TotalMinutes, (int)item.RemainingOfficialOver.TotalMinutes, (int)item.RemainingAgreedOver.TotalMinutes, item.RemainingDailyMission, (int)item.DailySpentIncentiveVacation.TotalMinutes, (int)item.RemainingIncentiveVacation.TotalMinutes, (int)item.CumulativeMonthlyLack.TotalMinutes, (int)item.RemainingMonthHourlyMission.TotalMinutes, (int)item.RemainingWeekendOver.TotalMinutes);
                    }
                    else
                    {
                        dailyAdapter.UpdateData(item.MonthInfo.Month, (short)item.YearInfo.Year, item.WeekInfo.Week, true, (byte)item.Status, item.StateCode, (int)item.TotalRightfulVacation.TotalMinutes, (int)lackValue, item.IncompleteTrafficLackCoef, item.IsMiddle, (int)item.RemainingRightfulVacation.TotalMinutes, item.RemainingMiddleVacationCount, (short)item.SpentSavedVacation.TotalMinutes, (int)item.TotalSpentSavedVacation.TotalMinutes, (int)item.RemainingVacationToYearEnd.TotalMinutes, (int)item.AbsenceEquiDeduction.TotalMinutes, item.RemainingMedicalVacation, (int)item.RemainingNormalOver.TotalMinutes, (int)item.RemainingOfficialOver.TotalMinutes, (int)item.RemainingAgreedOver.TotalMinutes, item.RemainingDailyMission, (int)item.DailySpentIncentiveVacation.TotalMinutes, (int)item.RemainingIncentiveVacation.TotalMinutes, (int)item.CumulativeMonthlyLack.TotalMinutes, (int)item.RemainingMonthHourlyMission.TotalMinutes, (int)item.RemainingWeekendOver.TotalMinutes, item.ProcessedStart, userID);
                    }

                    // The shared adapter is passed in so these inserts run on the already open
                    // connection.
                    InsertDailyOccuredItems(userID, item, lawUtility, tempSettings, dailyOccuredItemsAdapter);
                }

                // Only special items that start before today are evaluated.
                foreach (var item in specialOccuredItems.Where(n => n.Start < DateTime.Today))
                {
                    // Each sum below is compared with the law-profile duration stored at
                    // Detail[441].
                    TimeSpan monthlyStandardWorkTime = (TimeSpan)item.LawProfile.Detail[441];
                    TimeSpan sumDuty = TimeSpan.Zero;
                    TimeSpan sumOver = TimeSpan.Zero;
                    TimeSpan sumExtra = TimeSpan.Zero;

                    // OccuredItems is a list of lists. Duty, overtime and extra time are summed
                    // across all of its sublists, and extra time counts only the Mandatory, Over
                    // and Off extra-work types.
                    foreach (var subItem in item.OccuredItems)
                    {
                        sumDuty += subItem.Where(n => n.ProcessResultType.Contains(ProcessResultType.Duty)).Sum(n => n.ProcessedValue);
                        sumOver += subItem.Where(n => n.ProcessResultType.Contains(ProcessResultType.Over)).Sum(n => n.ProcessedValue);
                        sumExtra += subItem.Where(n => n.ProcessResultType.Contains(ProcessResultType.Extra)
                            && (n.ExtraWorkType == ExtraWorkType.Mandatory || n.ExtraWorkType == ExtraWorkType.Over || n.ExtraWorkType == ExtraWorkType.Off)
                            ).Sum(n => n.ProcessedValue);
                    }

                    // Each sum that reaches the threshold adds one marker row with its own fixed
                    // code. Any exception is swallowed so the loop moves on to the next item, but
                    // once one insert throws, the remaining inserts for the same item are skipped.
                    try
                    {
                        if (sumDuty >= monthlyStandardWorkTime)
                            dailyOccuredItemsAdapter.InsertData(-6040, item.ID, item.Start, 0, 1, userID, item.OccuredItems[0].DayItem.HolidayTypeID);
                        if (sumOver >= monthlyStandardWorkTime)
                            dailyOccuredItemsAdapter.InsertData(-6540, item.ID, item.Start, 0, 1, userID, item.OccuredItems[0].DayItem.HolidayTypeID);
                        if (sumExtra >= monthlyStandardWorkTime)
                            dailyOccuredItemsAdapter.InsertData(-6539, item.ID, item.Start, 0, 1, userID, item.OccuredItems[0].DayItem.HolidayTypeID);
                    }
                    catch { }
                }
            }
            finally
            {
                // The connection closes even when a delete or write throws, and the exception
                // still reaches the caller.
                connection.Close();
            }
        }
    }
}
