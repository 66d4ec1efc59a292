/*
 * Decides whether a user's new vacation, mission, traffic or other request may be filed, and
 * summarises the user's leave balances. CheckConflicts compares the request against the user's
 * other stored requests, either through a rank-indexed conflict table or by matching the start or
 * end times of same-day traffic requests. CanHaveRequest finds the law profile in force at the
 * request start and applies that profile's numbered Detail switches and limits for the request's
 * subtype family. Both methods return lists that stay empty when nothing objects.
 * GetUserProcessInfo reads stored totals into a UserProcessInfo, turning minute counts into
 * TimeSpans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Minolin.Common;
using Solmevel;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Minimal IGrouping that pairs a fixed key with a sequence it holds by reference; both
        /// enumerators hand out the stored sequence's own enumerator, so enumeration reflects that
        /// sequence's current contents.
        /// </summary>
        private class Group<Tkey, Telement> : IGrouping<Tkey, Telement>
        {
            private Tkey prvKey;
            private IEnumerable<Telement> prvElements;

            public Group(Tkey key, IEnumerable<Telement> elements)
            {
                prvKey = key;
                prvElements = elements;
            }

            #region IGrouping<Tkey,Telement> Members

            Tkey IGrouping<Tkey, Telement>.Key
            {
                get { return prvKey; }
            }

            #endregion

            #region IEnumerable<Telement> Members

            IEnumerator<Telement> IEnumerable<Telement>.GetEnumerator()
            {
                return prvElements.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return prvElements.GetEnumerator();
            }
            #endregion
        }

        /// <summary>
        /// Returns one ConflictInfo per conflicting stored request, each carrying that stored
        /// request's type and subtype; subtypes outside the two handled families get an empty list
        /// without any database call.
        /// </summary>
        public static List<ConflictInfo> CheckConflicts(int userID, int? requestID, int requestTypeID, int requestSubTypeID, DateTime start, DateTime end, LawUtility lawUtility)
        {
            List<ConflictInfo> results = new List<ConflictInfo>();
            if (requestSubTypeID > 0 || requestSubTypeID == -10006 || requestSubTypeID == -10007)
            {
                ProcessDataSetTableAdapters.RequestTableAdapter reqAdapter = new ProcessDataSetTableAdapters.RequestTableAdapter();
                ProcessDataSet.RequestDataTable reqTable =  reqAdapter.GetDataWithNotProceeded(userID, end, start, requestID);
                foreach (ProcessDataSet.RequestRow reqRow in reqTable)
                {
                    // The table is indexed by the stored request's rank first and the new
                    // request's rank second, so swapping the two can give a different answer.
                    bool? res = RequestConflictArray[GetRank((RequestType)reqRow.RequestTypeID, reqRow.RequestSubTypeID, lawUtility), GetRank((RequestType)(byte)requestTypeID, requestSubTypeID, lawUtility)];
                    // A null cell adds a Warning and false adds an Error, while true adds nothing.
                    if (res.HasValue)
                    {
                        if (!res.Value)
                            results.Add(new ConflictInfo(ConflictType.Error, reqRow.RequestTypeID, reqRow.RequestSubTypeID));
                    }
                    else
                    {
                        results.Add(new ConflictInfo(ConflictType.Warning, reqRow.RequestTypeID, reqRow.RequestSubTypeID));
                    }
                }
            }
            else if (requestSubTypeID == -10001 || requestSubTypeID == -10002 || requestSubTypeID == -10003)
            {
                DateTime checkDate;
                ProcessDataSetTableAdapters.RequestTableAdapter reqAdapter = new ProcessDataSetTableAdapters.RequestTableAdapter();
                ProcessDataSet.RequestDataTable reqTable = reqAdapter.GetTrafficRequests(userID, start.Date);
                // Leaves out the request being edited; with a null requestID no row matches, so
                // every traffic request of that day is checked.
                var reqRows = reqTable.Where(n => n.RequestID != requestID);
                foreach (ProcessDataSet.RequestRow reqRow in reqRows)
                {
                    // A stored -10001 is compared by its EndDate and the other traffic subtypes by
                    // their StartDate.
                    if (reqRow.RequestSubTypeID == -10001)
                        checkDate = reqRow.EndDate;
                    else
                        checkDate = reqRow.StartDate;

                    // A new -10001 matches on its end time and the other traffic subtypes on their
                    // start time, so this branch yields an Error only when two same-day records
                    // share an exact timestamp.
                    if (requestSubTypeID == -10001)
                    {
                        if (checkDate == end)
                        {
                            results.Add(new ConflictInfo(ConflictType.Error, reqRow.RequestTypeID, reqRow.RequestSubTypeID));
                            // Stops at the first match, so this branch reports at most one
                            // conflict.
                            break;
                        }
                    }
                    else
                    {
                        if (checkDate == start)
                        {
                            results.Add(new ConflictInfo(ConflictType.Error, reqRow.RequestTypeID, reqRow.RequestSubTypeID));
                            break;
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Collects the reasons the user may not file this request subtype over start..end; an
        /// empty list means the request is acceptable.
        /// </summary>
        public static List<ValidationInfo> CanHaveRequest(int userID, int requestSubTypeID, DateTime start, DateTime end)
        {
            TimeSpan duration = end - start;
            List<ValidationInfo> results = new List<ValidationInfo>();
            DateTime startDate = start;
            DateTime endDate = end;
            // Truncates both ends to midnight so the range is a run of whole days with an
            // exclusive end. With start 08:00 and end 12:00 on the same day, both become that
            // midnight and the next step moves endDate to the following midnight, giving one full
            // day.
            if (startDate.TimeOfDay.TotalMinutes > 0)
                startDate = startDate.Date;
            if (endDate.TimeOfDay.TotalMinutes > 0)
                endDate = endDate.Date;
            if (startDate == endDate)
                endDate = endDate.AddDays(1);

            var employmentStatues = ProcessEmploymentStatuses(userID, startDate, endDate);
            // Any inactive employment period in the range adds only the Employment reason and
            // skips every profile check.
            if (employmentStatues.Any(n => !n.Status))
            {
                results.Add(new ValidationInfo(InvalidReason.Employment, 0));
                return results;
            }
            Settings settings = new Settings(userID);
            DateTime currentMonthStart, currentMonthEnd;
            byte currentMonthID, workingMonth;
            // The current month comes from today, not from the request dates, and only the traffic
            // monthly limit below uses it.
            settings.GetCurrentMonth(DateTime.Today, out currentMonthStart, out currentMonthEnd, out currentMonthID, out workingMonth);
            LawUtility ordLaw = new LawUtility(LawType.Ordinary);
            var wkGroups = ProcessWorkGroups(userID, startDate, endDate);
            var profiles = ProcessLaws(userID, wkGroups, ordLaw, new Settings(userID));
            // The profile whose processed period contains the start day drives the timing rules;
            // First throws if no profile covers it.
            var profile = profiles.First(n => n.ProcessedStart <= startDate && n.ProcessedEnd > startDate);

            if (ordLaw.IsDailyVacation(requestSubTypeID) || ordLaw.IsHourlyVacation(requestSubTypeID))
            {
                // Detail 500 turns on every vacation timing rule; the permission check further
                // down runs whether or not it is set.
                if ((bool)profile.Detail[500])
                {
                    // Detail 501 turns on the lead-time check. Daily vacations count whole days
                    // from today using 504, and hourly ones count from now using 505 days plus the
                    // 506 time span.
                    if ((bool)profile.Detail[501])
                    {
                        TimeSpan dayOffset;
                        DateTime currdate;
                        if (ordLaw.IsDailyVacation(requestSubTypeID))
                        {
                            currdate = DateTime.Today;
                            dayOffset = new TimeSpan((int)profile.Detail[504], 0, 0, 0);
                        }
                        else
                        {
                            // Hourly requests use the exact start time instead of the truncated
                            // date.
                            startDate = start;
                            currdate = DateTime.Now;
                            dayOffset = new TimeSpan((int)profile.Detail[505], 0, 0, 0) + (TimeSpan)profile.Detail[506];
                        }
                        // When 502 is set the lead time is a minimum and 503 is ignored. A one-day
                        // request starting tomorrow has a lead of 1 day, so with 504 = 2 it gets
                        // BeforeMin.
                        if ((bool)profile.Detail[502])
                        {
                            if (startDate - currdate < dayOffset)
                                results.Add(new ValidationInfo(InvalidReason.BeforeMin, 0));
                        }
                        else if ((bool)profile.Detail[503])
                        {
                            if (startDate - currdate > dayOffset)
                                results.Add(new ValidationInfo(InvalidReason.BeforeMax, 0));
                        }
                    }
                    // Detail 507 limits how long after the request ends it may still be filed.
                    if ((bool)profile.Detail[507])
                    {
                        TimeSpan dayOffset;
                        DateTime currdate;
                        if (ordLaw.IsDailyVacation(requestSubTypeID))
                        {
                            currdate = DateTime.Today;
                            dayOffset = new TimeSpan((int)profile.Detail[508], 0, 0, 0);
                            // Steps back from the exclusive end to the request's last day, so a
                            // request for yesterday is one day late.
                            endDate = endDate.Date.AddDays(-1);
                        }
                        else
                        {
                            endDate = end;
                            currdate = DateTime.Now;
                            dayOffset = new TimeSpan((int)profile.Detail[540], 0, 0, 0) + (TimeSpan)profile.Detail[509];
                        }
                        // For example, a daily vacation whose last day was 5 days ago, with 508 =
                        // 3, gives 5 days > 3 days and adds After.
                        if (currdate - endDate > dayOffset)
                            results.Add(new ValidationInfo(InvalidReason.After, 0));
                    }
                }

                // Permission is checked across every profile in the range, not only the one at the
                // start. Medical, parturition, lactating, mission-rest and other vacations use the
                // subtype ID itself as the Detail key.
                if (
                    (ordLaw.IsRightfulDailyVacation(requestSubTypeID) && profiles.Any(n => !(bool)n.Detail[1] || !(bool)n.Detail[10])) ||
                    (ordLaw.IsRightfulHourlyVacation(requestSubTypeID) && profiles.Any(n => !(bool)n.Detail[1] || !(bool)n.Detail[30])) ||
                    ((ordLaw.IsNoSalaryDailyVacation(requestSubTypeID) || ordLaw.IsNoSalaryHourlyVacation(requestSubTypeID)) && profiles.Any(n => !(bool)n.Detail[60])) ||
                    ((ordLaw.IsMedicalDailyVacation(requestSubTypeID) || ordLaw.IsParturtionVacation(requestSubTypeID) ||
                    ordLaw.IsLactatingVacation(requestSubTypeID) || ordLaw.IsMissionRestVacation(requestSubTypeID) ||
                    ordLaw.IsOtherDailyVacation(requestSubTypeID) || ordLaw.IsOtherHourlyVacation(requestSubTypeID)) && profiles.Any(n => !(bool)n.Detail[requestSubTypeID]))
                    )
                {
                    results.Add(new ValidationInfo(InvalidReason.NotAllowed, 0));
                }
            }
            else if (ordLaw.IsDailyMission(requestSubTypeID) || ordLaw.IsHourlyMission(requestSubTypeID))
            {
                // Missions follow the vacation pattern with keys 510 to 519.
                if ((bool)profile.Detail[510])
                {
                    if ((bool)profile.Detail[511])
                    {
                        TimeSpan dayOffset;
                        DateTime currdate;
                        if (ordLaw.IsDailyMission(requestSubTypeID))
                        {
                            currdate = DateTime.Today;
                            dayOffset = new TimeSpan((int)profile.Detail[514], 0, 0, 0);
                        }
                        else
                        {
                            startDate = start;
                            currdate = DateTime.Now;
                            dayOffset = new TimeSpan((int)profile.Detail[515], 0, 0, 0) + (TimeSpan)profile.Detail[516];
                        }
                        if ((bool)profile.Detail[512])
                        {
                            // The BeforeMin and BeforeMax reasons for missions carry the value at
                            // Detail 515.
                            if (startDate - currdate < dayOffset)
                                results.Add(new ValidationInfo(InvalidReason.BeforeMin, (int)profile.Detail[515]));
                        }
                        else if ((bool)profile.Detail[513])
                        {
                            if (startDate - currdate > dayOffset)
                                results.Add(new ValidationInfo(InvalidReason.BeforeMax, (int)profile.Detail[515]));
                        }
                    }
                    if ((bool)profile.Detail[517])
                    {
                        TimeSpan dayOffset;
                        TimeSpan timeOffset = (TimeSpan)profile.Detail[519];
                        dayOffset = new TimeSpan((int)profile.Detail[518], 0, 0, 0);
                        DateTime currdate;
                        // A zero time offset at 519 makes an hourly mission use the whole-day rule
                        // with today and the last day of the range.
                        if (timeOffset == TimeSpan.Zero || ordLaw.IsDailyMission(requestSubTypeID))
                        {
                            currdate = DateTime.Today;
                            endDate = endDate.Date.AddDays(-1);
                        }
                        else
                        {
                            dayOffset += timeOffset;
                            currdate = DateTime.Now;
                            endDate = end;
                        }
                        if (currdate - endDate > dayOffset)
                            results.Add(new ValidationInfo(InvalidReason.After, 0));
                    }
                }

                // The per-subtype permission is consulted whether or not rule 510 is on.
                if (profiles.Any(n => !(bool)n.Detail[requestSubTypeID]))
                    results.Add(new ValidationInfo(InvalidReason.NotAllowed, 0));
            }
            else if (requestSubTypeID == -10001 || requestSubTypeID == -10002 || requestSubTypeID == -10003)
            {
                // The traffic rules form an else-if chain, so at most one reason is added. For
                // example, with 520 set and 521 = 2, a request that started 3 whole days ago gets
                // After.
                if (!(bool)profile.Detail[565])
                    results.Add(new ValidationInfo(InvalidReason.NotAllowed, 0));
                else if ((bool)profile.Detail[520] && (int)(DateTime.Today - startDate).TotalDays > (int)profile.Detail[521])
                    results.Add(new ValidationInfo(InvalidReason.After, (int)profile.Detail[521]));
                else if ((bool)profile.Detail[522])
                {
                    ProcessDataSetTableAdapters.RequestTableAdapter trAdapter = new ProcessDataSetTableAdapters.RequestTableAdapter();
                    // Counts this user's non-rejected traffic requests of the same subtype in the
                    // current month; reaching the Detail 523 limit adds MonthlyLimitation.
                    ProcessDataSet.RequestDataTable trTable = trAdapter.GetNonRejectedTrafficRequests(userID, requestSubTypeID, currentMonthEnd, currentMonthStart);
                    if (trTable.Count >= (int)profile.Detail[523])
                        results.Add(new ValidationInfo(InvalidReason.MonthlyLimitation, (int)profile.Detail[523]));
                }
            }
            else if (requestSubTypeID == -10010 || requestSubTypeID == -10004 || requestSubTypeID == -10005)
            {
                // These subtypes, like the next two families, check only lateness: 530 turns the
                // rule on and 531 gives the allowed days past the last day.
                endDate = endDate.Date.AddDays(-1);
                if ((bool)profile.Detail[530])
                {
                    if (DateTime.Today - endDate > new TimeSpan((int)profile.Detail[531], 0, 0, 0))
                        results.Add(new ValidationInfo(InvalidReason.After, (int)profile.Detail[531]));
                }
            }
            else if (requestSubTypeID >= -10009 && requestSubTypeID <= -10006)
            {
                endDate = endDate.Date.AddDays(-1);
                // Rule 535 switches the day count 536 on.
                if ((bool)profile.Detail[535])
                {
                    if (DateTime.Today - endDate > new TimeSpan((int)profile.Detail[536], 0, 0, 0))
                        results.Add(new ValidationInfo(InvalidReason.After, (int)profile.Detail[536]));
                }
            }
            else if (requestSubTypeID == 100)
            {
                // Subtype 100 uses switch 525 with day count 526.
                endDate = endDate.Date.AddDays(-1);
                if ((bool)profile.Detail[525])
                {
                    if (DateTime.Today - endDate > new TimeSpan((int)profile.Detail[526], 0, 0, 0))
                        results.Add(new ValidationInfo(InvalidReason.After, (int)profile.Detail[526]));
                }
            }
            // Subtypes that match no branch leave the list with only the results gathered above,
            // often empty.
            return results;
        }

        /// <summary>
        /// Builds the user's leave summary from stored totals as of today; a null settings is
        /// replaced by one loaded for the user.
        /// </summary>
        public static UserProcessInfo GetUserProcessInfo(int userID, Settings settings)
        {
            if (settings == null)
                settings = new Settings(userID);
            ProcessDataSetTableAdapters.CommonQueries reqCommon = new ProcessDataSetTableAdapters.CommonQueries();
            ProcessDataSetTableAdapters.CustomerUserDailyInfoTableAdapter customInfoTable = new ProcessDataSetTableAdapters.CustomerUserDailyInfoTableAdapter();
            var cuInfo = customInfoTable.GetData(userID);
            UserProcessInfo result = new UserProcessInfo();
            result.ProcessStartDate = ProcessUtility.GetProcessStartDate(userID);

            var totalMonthLeave = reqCommon.GetTotalHourlyVacation(userID, DateTime.Today);
            var totalDayLeave = reqCommon.GetTotalDailyVacation(DateTime.Today, userID);
            // Stored totals are minute counts, so new TimeSpan(0, minutes, 0) makes 90 into 1:30;
            // null totals count as zero.
            result.SpentVacation = new TimeSpan(0, (totalMonthLeave == null ? 0 : totalMonthLeave.Value) + (totalDayLeave == null ? 0 : totalDayLeave.Value), 0);
            // Remaining vacation adds the stored remainder to the remainder up to year end; with
            // no daily-info row, it and the other row-based values are zero.
            result.RemainingVacation = new TimeSpan(0, cuInfo.Count == 0 ? 0 : cuInfo[0].RemainingVacation + cuInfo[0].RemainingVacationToYearEnd, 0);
            result.SpentIncentiveVacation = new TimeSpan(0, cuInfo.Count == 0 ? 0 : cuInfo[0].SpentIncentiveVacation, 0);
            result.RemaininIncentiveVacation = new TimeSpan(0, cuInfo.Count == 0 ? 0 : cuInfo[0].RemainingIncentiveVacation, 0);
            result.SpentSavedVacation = new TimeSpan(0, cuInfo.Count == 0 ? 0 : cuInfo[0].TotalSpentSavedVacation, 0);
            // Sick-leave figures stay plain integers and are not turned into TimeSpans.
            result.RemainingSickLeave = cuInfo.Count == 0 ? 0 : cuInfo[0].RemainingMedicalVacation;

            var totalMedical = reqCommon.GetTotalMedicalVacation(DateTime.Today, userID);
            result.SpentSickLeave = totalMedical == null ? 0 : totalMedical.Value;
            DateTime currentYearStart, currentYearEnd;
            ushort currLaw;
            // The current year's start limits the no-salary total, and its number picks the yearly
            // saved-vacation row.
            var currYear = settings.GetCurrentYear(DateTime.Today, out currentYearStart, out currentYearEnd, out currLaw);
            result.SpentNosalaryVacation = new TimeSpan(0, reqCommon.GetTotalDailyInfo(userID, currentYearStart, (int)BuiltInCategory.NoSalaryRequest) ?? 0, 0);

            ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter yearTable = new ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter();
            var savedVacation = yearTable.GetSavedVacation(userID, (short)currYear);
            result.SavedVacation = new TimeSpan(0, savedVacation ?? 0, 0);
            return result;
        }

        private enum Subtract { IfAllRedeemed = 0, AllRedeemable = 1, Anyway = 2 };
    }

    /// <summary>
    /// Leave summary filled by GetUserProcessInfo; TimeSpan members hold stored minute counts,
    /// while the sick-leave members hold the stored integers unchanged.
    /// </summary>
    public class UserProcessInfo
    {
        public DateTime? ProcessStartDate { get; set; }
        public TimeSpan SpentVacation { get; set; }
        public TimeSpan RemainingVacation { get; set; }
        public int SpentSickLeave { get; set; }
        public int RemainingSickLeave { get; set; }
        public TimeSpan SpentIncentiveVacation { get; set; }
        public TimeSpan RemaininIncentiveVacation { get; set; }
        public TimeSpan SpentNosalaryVacation { get; set; }
        public TimeSpan SpentSavedVacation { get; set; }
        public TimeSpan SavedVacation { get; set; }
    }

    /// <summary>
    /// One conflict found by CheckConflicts; RequestType and RequestSubTypeID identify the stored
    /// request that conflicts, not the new one.
    /// </summary>
    public class ConflictInfo
    {
        public readonly ConflictType ConflictType;
        public readonly int RequestType, RequestSubTypeID;

        public ConflictInfo(ConflictType conflictType, int requestType, int requestSubTypeID)
        {
            ConflictType = conflictType;
            RequestType = requestType;
            RequestSubTypeID = requestSubTypeID;
        }
    }
}
