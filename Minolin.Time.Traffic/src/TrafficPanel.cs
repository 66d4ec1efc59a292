/*
 * Reads people, their processed days and shift items, and today's punches through typed table
 * adapters, and shapes them into the models for the traffic screen and the presence panel.
 * GetTrafficUsers and GetTrafficUser turn user rows into TrafficUser with vacation balances via
 * ToTrafficUser. GetTrafficShiftItems joins the per-day totals from GetDayInfos, which sums booked
 * minutes through AddOccuredItem, with the process's shift items. The two panel methods share
 * GetPanelRows: one filters punch counts with IsInPanel, the other asks the process for each
 * person's live state. Personnel codes pass through PadPersonelCode and balance dates through
 * ProcessDate before any query.
 */
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Setting;
using Minolin.Time.Traffic.TrafficDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.Traffic
{
    /// <summary>
    /// The traffic screen (people, their processed days and shift items) and the presence panel.
    /// A list answers a single entry with UserID -1 when the query fails.
    /// </summary>
    public static partial class TrafficClass
    {
        /// <summary>
        /// The people an operator may see, of the organization and optionally of one office, work
        /// group, position and personnel code, with their balances on the date. Role 5 sees
        /// everyone, roles 2 to 4 the people of their work groups, offices and organizations, and
        /// any other role nobody.
        /// </summary>
        public static List<TrafficUser> GetTrafficUsers(byte organizationID, int? officeID, int? workGroupID, int? positionID, string personnelCode, DateTime date, int actorID)
        {
            try
            {
                var adapter = new TrafficUserTableAdapter();
                // PadPersonelCode turns a blank code into null and zero-pads a numeric one, so the
                // query gets the padded form.
                var code = PadPersonelCode(personnelCode);
                // Balances are checked up to processDate, which is the day before when date is
                // today.
                var processDate = ProcessDate(date);
                TrafficDataSet.TrafficUserDataTable table;
                // The role ID can be null, as in AccessClass where it is coalesced. A null or
                // unlisted role falls to default.
                switch (UserUtil.GetRoleIDByUserID(actorID))
                {
                    case 2:
                        table = adapter.GetTrafficUsersByRoleID2(organizationID, officeID, workGroupID, positionID, code, date, processDate, actorID);
                        break;
                    case 3:
                        table = adapter.GetTrafficUsersByRoleID3(organizationID, officeID, workGroupID, positionID, code, date, processDate, actorID);
                        break;
                    case 4:
                        table = adapter.GetTrafficUsersByRoleID4(organizationID, officeID, workGroupID, positionID, code, date, processDate, actorID);
                        break;
                    case 5:
                        table = adapter.GetTrafficUsers(organizationID, officeID, workGroupID, positionID, code, date, processDate);
                        break;
                    default:
                        // An empty table gives an empty list, not the -1 entry.
                        table = new TrafficDataSet.TrafficUserDataTable();
                        break;
                }
                // One yearly adapter is shared by every row's ToTrafficUser call.
                var yearly = new Process.ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter();
                // The list is cut to the count UserUtil.GetUserCount returns for the row count.
                // Rows keep the query's order.
                return table.Take(UserUtil.GetUserCount(table.Count)).Select(n => ToTrafficUser(n, date, yearly)).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetTrafficUsers :", ex);
                return new List<TrafficUser> { new TrafficUser { UserID = -1 } };
            }
        }

        /// <summary>
        /// A person with their balances on the date; UserID -1 when nobody has the ID or the query
        /// fails.
        /// </summary>
        public static TrafficUser GetTrafficUser(int userID, DateTime date)
        {
            try
            {
                // Only the first row is used if the query returns several.
                var row = new TrafficUserTableAdapter().GetTrafficUser(userID, date, ProcessDate(date)).FirstOrDefault();
                if (row != null)
                    return ToTrafficUser(row, date, new Process.ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter());
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetTrafficUser :", ex);
            }
            // Reached both when no row is found and after a logged exception.
            return new TrafficUser { UserID = -1 };
        }

        /// <summary>
        /// The person's processed days and shift items from start to end (exclusive); both lists
        /// empty when the process data cannot be read.
        /// </summary>
        public static TrafficDayInfoShiftItem GetTrafficShiftItems(int userID, DateTime start, DateTime end)
        {
            // Both lists exist before the queries run, so the caller never gets null. If the day
            // infos load and the shift items then fail, DayInfos keeps its days while ShiftItems
            // stays empty.
            var result = new TrafficDayInfoShiftItem { DayInfos = new List<DayInfo>(), ShiftItems = new List<TrafficShiftItem>() };
            try
            {
                // Day rows use whole dates, while shift items below use the full start and end
                // times.
                result.DayInfos = GetDayInfos(userID, start.Date, end.Date);
                // Keeps items that overlap the range strictly. An item ending exactly at start, or
                // starting exactly at end, is dropped.
                result.ShiftItems = Process.ProcessClass.GetUserProcessShiftItems(userID, start, end)
                    .Where(n => n.ProcessedEnd > start && n.ProcessedStart < end).Select(ToTrafficShiftItem).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetTrafficShiftItems :", ex);
            }
            return result;
        }

        /// <summary>
        /// The presence panel from today's punches: an odd count means the person is in. With
        /// isJustPresence only those in are listed; the four times keep those whose first (and
        /// last) punch of the day falls between them.
        /// </summary>
        public static List<TrafficPanelUser> GetTrafficPanelUsers(byte organizationID, int? officeID, int? workGroupID, string personnelCode, bool isJustPresence,
            TimeSpan? firstFromTime, TimeSpan? firstToTime, TimeSpan? lastFromTime, TimeSpan? lastToTime)
        {
            try
            {
                // GetPanelRows covers only today, so counts, first and last are for today's
                // punches.
                return GetPanelRows(organizationID, officeID, workGroupID, personnelCode).Select(ToPanelUser)
                    .Where(n => IsInPanel(n, isJustPresence, firstFromTime, firstToTime, lastFromTime, lastToTime)).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetTrafficPanelUsers :", ex);
                return new List<TrafficPanelUser> { new TrafficPanelUser { UserID = -1 } };
            }
        }

        /// <summary>
        /// The panel's people as the process sees them now, in their present shift item; a person
        /// with no work group today is left out. With isJustPresence only those in are listed.
        /// </summary>
        public static List<Process.UserTrafficInfo> GetTrafficPanelDetails(byte organizationID, int? officeID, int? workGroupID, string personnelCode, bool isJustPresence)
        {
            var result = new List<Process.UserTrafficInfo>();
            try
            {
                // Each person has their own try, so one failure costs only that person.
                foreach (var row in GetPanelRows(organizationID, officeID, workGroupID, personnelCode))
                {
                    try
                    {
                        var info = Process.ProcessClass.GetUserTrafficInfo(row.UserID, Process.Alignment.Left, Process.Alignment.Right);
                        // Presence 0 means in, the same meaning ToPanelUser gives an odd punch
                        // count.
                        if (!isJustPresence || info.Presence == 0)
                            result.Add(info);
                    }
                    catch (InvalidOperationException ex)
                    {
                        // Only InvalidOperationException is caught here: that person is logged
                        // with their ID and skipped. Any other exception reaches the outer catch,
                        // and the partial list is discarded.
                        Result.Logger.AddLog("GetTrafficPanelDetails " + row.UserID + " :", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetTrafficPanelDetails :", ex);
                return new List<Process.UserTrafficInfo> { new Process.UserTrafficInfo { UserID = -1 } };
            }
            return result;
        }

        /// <summary>
        /// The presence test comes first; after it, both the first-punch window and the last-punch
        /// window must pass.
        /// </summary>
        internal static bool IsInPanel(TrafficPanelUser user, bool isJustPresence, TimeSpan? firstFromTime, TimeSpan? firstToTime, TimeSpan? lastFromTime, TimeSpan? lastToTime)
        {
            if (isJustPresence && user.Presence != 0)
                return false;
            return IsBetween(user.First, firstFromTime, firstToTime) && IsBetween(user.Last, lastFromTime, lastToTime);
        }

        /// <summary>
        /// Bounds are inclusive and compare only the time of day. With no bounds every user passes.
        /// With any bound set, a missing time fails: since Last is null for a single punch, a
        /// last-time filter drops people with one punch. Example: from 08:00, no to, first punch
        /// 07:59 gives false.
        /// </summary>
        private static bool IsBetween(DateTime? time, TimeSpan? from, TimeSpan? to)
        {
            if (!from.HasValue && !to.HasValue)
                return true;
            return time.HasValue && (!from.HasValue || time.Value.TimeOfDay >= from.Value) && (!to.HasValue || time.Value.TimeOfDay <= to.Value);
        }

        /// <summary>
        /// Adds the minutes the process booked under a subject code to the day: its duty (-6050
        /// to -6090), lack (-6400 to -6440) and over (-6550 to -6585) codes, the daily mission
        /// (-6200), hourly missions (in the site: the request's law ID, off it: shifted by
        /// MissionInBaseCode, outside working time: by MissionOutBaseCode) and vacations by law ID.
        /// </summary>
        internal static void AddOccuredItem(DayInfo day, int subjectCode, int value, Process.LawUtility law)
        {
            // Codes are negative, so a range reads from its upper end down, for example -6050 down
            // to -6090. Branches are tried in order and the first match wins.
            if (subjectCode <= -6050 && subjectCode >= -6090)
            {
                day.EffectiveDutyWork += value;
                if (subjectCode == -6050)
                    day.DutyWork += value;
            }
            else if (subjectCode <= -6400 && subjectCode >= -6440)
            {
                day.TotalLackWork += value;
                // Lack codes in the range but in neither list count only toward TotalLackWork.
                if (subjectCode == -6400 || subjectCode == -6405 || subjectCode == -6410)
                    day.FirstLackWork += value;
                else if (subjectCode == -6420 || subjectCode == -6425 || subjectCode == -6430)
                    day.LastLackWork += value;
            }
            else if (subjectCode <= -6550 && subjectCode >= -6585)
            {
                day.TotalOverWork += value;
                // Every other over code in the range goes to MiddleOverWork.
                if (subjectCode == -6550 || subjectCode == -6575)
                    day.FirstOverWork += value;
                else if (subjectCode == -6560 || subjectCode == -6585)
                    day.LastOverWork += value;
                else
                    day.MiddleOverWork += value;
            }
            else if (subjectCode == -6200 || law.IsDailyMission(subjectCode))
                day.DailyMission += value;
            else if (law.IsHourlyMission(subjectCode - Process.ProcessClass.MissionOutBaseCode))
            {
                // Codes shifted by MissionOutBaseCode are tested before the in-site forms, so a
                // code matching both counts as out. Both kinds also add to HourlyMission.
                day.HourlyMissionOut += value;
                day.HourlyMission += value;
            }
            else if (law.IsHourlyMission(subjectCode) || law.IsHourlyMission(subjectCode - Process.ProcessClass.MissionInBaseCode))
            {
                // Matches the law ID itself or the code shifted by MissionInBaseCode. A code
                // matching no branch adds nothing.
                day.HourlyMissionIn += value;
                day.HourlyMission += value;
            }
            else if (law.IsMedicalDailyVacation(subjectCode))
                day.MedicalVacation += value;
            else if (law.IsDailyVacation(subjectCode))
                day.DailyVacation += value;
            else if (law.IsHourlyVacation(subjectCode))
                day.HourlyVacation += value;
        }

        private static List<DayInfo> GetDayInfos(int userID, DateTime start, DateTime end)
        {
            // Booked items and punches are read once for the whole range, then matched to each day
            // in memory.
            var adapter = new DayInfoTableAdapter();
            var occured = adapter.GetDailyOccuredItems(userID, start, end).ToList();
            // First and last punch below are taken by position, so they follow the order this
            // query returns.
            var punches = new TrafficTableAdapter().GetTrafficByUserIDAndDateRange(userID, start, end).Select(n => n.Date).ToList();
            // Ordinary law decides which subject codes count as missions and vacations in
            // AddOccuredItem.
            var law = new Process.LawUtility(Process.LawType.Ordinary);
            // Numbers the days 1, 2, 3 in the order the daily rows come back.
            byte id = 0;
            return adapter.GetUserDailyInfos(userID, start, end).Select(row =>
            {
                var day = new DayInfo { DayInfoID = ++id, Date = row.Date, IsValid = row.IsValid, DayStatusID = row.DayStatus, StatusID = row.DayStatusID };
                // n is a punch timestamp, so n.Date is its calendar day.
                var times = punches.Where(n => n.Date == row.Date).ToList();
                // The count is capped at 255 to fit a byte.
                day.TrafficCount = (byte)Math.Min(times.Count, byte.MaxValue);
                day.FirstTraffic = times.Count > 0 ? times[0] : (DateTime?)null;
                // A last punch needs at least two punches; a single punch sets only FirstTraffic.
                day.LastTraffic = times.Count > 1 ? times[times.Count - 1] : (DateTime?)null;
                // Booked item dates are cut to the day before matching.
                foreach (var item in occured.Where(n => n.Date.Date == row.Date))
                    AddOccuredItem(day, item.SubjectCode, item.OccuredValue, law);
                return day;
            }).ToList();
        }

        private static TrafficShiftItem ToTrafficShiftItem(Process.ProcessedShiftItem item)
        {
            // Null work item or traffic lists become empty. Work items without a positive type are
            // dropped. A missing ShiftItemID becomes 0, and both StartTypeID and TrafficTypeID
            // take the punch's type.
            return new TrafficShiftItem
            {
                StartDate = item.ProcessedStart,
                EndDate = item.ProcessedEnd,
                ShiftItemID = item.ShiftItemID ?? 0,
                IsTemporary = item.IsTemporary,
                WorkItems = (item.WorkItems ?? new List<Process.ProcessedWorkItem>()).Where(m => m.WorkTypeID.HasValue && m.WorkTypeID.Value > 0)
                    .Select(n => new TrafficWorkItem { StartDate = n.ProcessedStart, EndDate = n.ProcessedEnd, WorkTypeID = (byte)n.WorkTypeID.Value }).ToList(),
                Traffics = (item.Traffics ?? new List<Process.Traffic>())
                    .Select(n => new TrafficInfo { StartDate = n.TrafficDate, StartTypeID = (byte)n.TrafficTypeID, TrafficTypeID = (byte)n.TrafficTypeID }).ToList()
            };
        }

        private static TrafficDataSet.TrafficPanelUserDataTable GetPanelRows(byte organizationID, int? officeID, int? workGroupID, string personnelCode)
        {
            // Today's window runs from midnight to the next midnight.
            return new TrafficPanelUserTableAdapter().GetTrafficPanelUsers(organizationID, officeID, workGroupID, PadPersonelCode(personnelCode), DateTime.Today, DateTime.Today.AddDays(1));
        }

        private static TrafficPanelUser ToPanelUser(TrafficDataSet.TrafficPanelUserRow row)
        {
            // Count is capped at 255, but Last and Presence use the uncapped row.Count. Example: 3
            // punches gives Presence 0 (in) with Last set; 2 gives -1 (out).
            return new TrafficPanelUser
            {
                UserID = row.UserID,
                PersonelCode = row.PersonelCode,
                FirstName = row.FirstName,
                LastName = row.LastName,
                OfficeName = row.OfficeName,
                WorkGroupName = row.IsWorkGroupNameNull() ? null : row.WorkGroupName,
                Image = row.IsThumbImageNull() ? null : row.ThumbImage,
                Count = (byte)Math.Min(row.Count, byte.MaxValue),
                First = row.IsFirstNull() ? (DateTime?)null : row.First,
                Last = row.Count > 1 ? row.Last : (DateTime?)null,
                Presence = row.Count % 2 == 1 ? 0 : -1
            };
        }

        private static TrafficUser ToTrafficUser(TrafficDataSet.TrafficUserRow row, DateTime date, Process.ProcessDataSetTableAdapters.UserYearlyInfoTableAdapter yearly)
        {
            // A null RemainingVacation marks a person the process has not balanced. Their balances
            // show 0, and nothing spent is taken from the saved vacation.
            var processed = !row.IsRemainingVacationNull();
            // Saved vacation is read for the work year that holds date, with years starting on the
            // person's WorkYearStartDay; none counts as 0.
            var saved = yearly.GetSavedVacation(row.UserID, (short)Process.Settings.GetCurrentYear(row.WorkYearStartDay, date)) ?? 0;
            return new TrafficUser
            {
                UserID = row.UserID,
                PersonelCode = row.PersonelCode,
                FirstName = row.FirstName,
                LastName = row.LastName,
                OfficeID = row.OfficeID,
                WorkGroupID = row.IsWorkGroupIDNull() ? 0 : row.WorkGroupID,
                PositionID = row.IsPositionIDNull() ? 0 : row.PositionID,
                ThumbImage = row.IsThumbImageNull() ? null : row.ThumbImage,
                EmploymentStartDate = row.IsEmploymentStartDateNull() ? DateTime.MinValue : row.EmploymentStartDate,
                RemainingVacation = processed ? row.RemainingVacation : 0,
                RemainingVacationToYearEnd = processed ? row.RemainingVacationToYearEnd : 0,
                RemainingSavedVacation = saved - (processed ? row.TotalSpentSavedVacation : 0),
                HasInvalidProcess = row.HasInvalidProcess
            };
        }

        /// <summary>
        /// As UserUtil.HasInvalidProcess: a day processed today is checked from yesterday on.
        /// </summary>
        private static DateTime ProcessDate(DateTime date)
        {
            // Only the date part is compared, and the time is kept: today at 10:30 gives yesterday
            // at 10:30. Other dates pass unchanged.
            return date.Date == DateTime.Today ? date.AddDays(-1) : date;
        }

        private static string PadPersonelCode(string personnelCode)
        {
            if (string.IsNullOrWhiteSpace(personnelCode))
                return null;
            long code;
            // The code is trimmed; a numeric one is zero-padded to MaxPersonelCodeLength. Example:
            // " 42 " with length 6 gives 000042. A longer number keeps all its digits, and a
            // non-numeric code is returned trimmed.
            return long.TryParse(personnelCode.Trim(), out code) ? code.ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength) : personnelCode.Trim();
        }
    }
}
