/*
 * Builds a user's shift and traffic views from processed work groups, and offers lookups for
 * requests, parents, attachments and today's vacation and mission counts. The two shift methods
 * share one pipeline: fetch work groups, bundle them by ShiftTypeID with GroupOrder, trim the
 * first and last bundles at the range boundaries, then for each bundle except repair receipts run
 * ProcessShifts. For each such bundle they gather calendar days, requests and laws for the
 * interval span, call ProcessShifItems and CheckTrafficValidity, and copy the results out. The
 * other methods wrap table adapter queries and map rows to result objects; most log failures and
 * return an empty list, null or a marker value instead of throwing.
 */
namespace Minolin.Time.Request
{
    using Solmevel;
    using static Minolin.Time.Framework.Result;
    using Minolin.Time.Process;
    using Minolin.Time.Request.RequestDataSetTableAdapters;
    using Minolin.Time.Setting;
    using Minolin.Time.Traffic;
    using Minolin.Time.Traffic.TrafficDataSetTableAdapters;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    public static partial class RequestClass
    {
        /// <summary>
        /// Returns one TrafficShiftItem per processed shift interval that starts at or after start,
        /// across the non-repair shift-type bundles in the range, carrying its positive-type work
        /// items and its traffics. Any exception is logged and yields an empty list, so callers see
        /// a failure and an empty range the same way.
        /// </summary>
        public static List<TrafficShiftItem> GetTrafficShiftItems(int userID, DateTime start, DateTime end)
        {
            try
            {
                DailyOccuredItemsTableAdapter DOIAdapter = new DailyOccuredItemsTableAdapter();

                List<TrafficShiftItem> res = new List<TrafficShiftItem>();
                // The fetch window is widened by one day on each side so groups that straddle
                // start or end are loaded; the trimming below then clips or drops them.
                List<ProcessedWorkGroup> groups = ProcessClass.ProcessWorkGroups(userID, start.AddDays(-1), end.AddDays(1));
                // Each entry pairs a ShiftTypeID key with its work groups as a list; later code
                // indexes WorkGroups[0] and the last element, so the order of each list decides
                // which groups count as first and last.
                var samegroups = ProcessClass.GroupOrder(groups, n => n.ShiftTypeID).Select(n => new { ShiftTypeID = n.Key, WorkGroups = n.ToList() }).ToList();
                // These record whether a boundary bundle was dropped entirely and feed the first
                // and last ProcessShifts calls below.
                bool firstSpecial = false;
                bool lastSpecial = false;

                var shiftItem = samegroups[0];

                // If the first group ends at or before start, it lies wholly outside the range and
                // is dropped. Otherwise it is clipped so it starts at start. If that group is the
                // whole first run, the run itself is dropped.
                if (shiftItem.WorkGroups[0].ProcessedEnd <= start)
                {
                    if (shiftItem.WorkGroups.Count == 1)
                    {
                        firstSpecial = true;
                        samegroups.RemoveAt(0);
                    }
                    else
                    {
                        shiftItem.WorkGroups.RemoveAt(0);
                    }
                }
                else
                {
                    // Clipping writes into the group object itself, so the start later read for
                    // the first bundle becomes start rather than the group's own earlier start.
                    shiftItem.WorkGroups[0].ProcessedStart = start;
                }

                // Read after the first trim, so this is the last bundle still in the list; when
                // only one bundle remains, both trims act on it.
                shiftItem = samegroups[samegroups.Count - 1];
                // The same trimming applies to the last run at the end boundary. When its last
                // group starts at or after end, that group is removed, and the whole last run
                // only when it holds no other group.
                if (shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedStart >= end)
                {
                    if (shiftItem.WorkGroups.Count == 1)
                    {
                        lastSpecial = true;
                        samegroups.RemoveAt(samegroups.Count - 1);
                    }
                    else
                    {
                        shiftItem.WorkGroups.RemoveAt(shiftItem.WorkGroups.Count - 1);
                    }
                }
                else
                {
                    // For example, with end at midnight and a last group running from 22:00 to
                    // 06:00 the next morning, the group starts before end and is cut to end at
                    // midnight.
                    shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedEnd = end;
                }

                // Bundles are visited in list order; the index decides which special flag is
                // passed.
                for (int i = 0; i < samegroups.Count; i++)
                {
                    shiftItem = samegroups[i];
                    // Repair-receipt bundles contribute no items, though they still occupy their
                    // index for the first and last checks.
                    if (shiftItem.ShiftTypeID == (int)ProcessShiftItemType.ReceiptForRepairs)
                    {
                        continue;
                    }
                    DateTime stt = shiftItem.WorkGroups[0].ProcessedStart;
                    DateTime end1 = shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedEnd;

                    List<ProcessedShiftItem> intervals;

                    // Only the bundle at index 0 receives firstSpecial, only the last receives
                    // lastSpecial, and inner bundles get true for both; after a dropped first
                    // bundle the new first one gets true, after a kept one it gets false.
                    if (i == 0)
                    {
                        intervals =
                            ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, firstSpecial, true, true)
                                .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                                .ToList();
                    }
                    else if (i == samegroups.Count - 1)
                    {
                        intervals =
                            ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, true, lastSpecial, true)
                                .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                                .ToList();
                    }
                    else
                    {
                        intervals =
                            ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, true, true, true)
                                .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                                .ToList();
                    }

                    // Together these keep only intervals starting at or after start; the first
                    // condition also removes a zero-length interval sitting exactly on start,
                    // which the second would keep.
                    intervals.RemoveBy(n => n.ProcessedEnd <= start);
                    intervals.RemoveBy(n => n.ProcessedStart < start);

                    // A run that produces no intervals inside the range adds nothing.
                    if (intervals.Count == 0)
                    {
                        continue;
                    }
                    // The first and last intervals, in the order ProcessShifts and
                    // GetProcessedShiftItems produce them, supply the span used for the lookups
                    // below.
                    var fInterval = intervals[0];
                    var lastInterval = intervals[intervals.Count - 1];
                    // The lower bound is the first interval's start date at midnight; the upper
                    // bound is the last interval's end if it falls exactly on midnight, otherwise
                    // the following midnight, so an end at 07:30 on day D gives midnight starting
                    // D+1 and an end at 00:00 on D gives D.
                    List<ProcessedWorkGroup> p_groups = ProcessClass.ProcessWorkGroups(userID, fInterval.ProcessedStart.Date, lastInterval.ProcessedEnd.TimeOfDay == TimeSpan.Zero ? lastInterval.ProcessedEnd : lastInterval.ProcessedEnd.Date.AddDays(1));
                    List<UserEmploymentStatusInterval> p_employmentStatuses = ProcessClass.ProcessEmploymentStatuses(userID, fInterval.ProcessedStart.Date, lastInterval.ProcessedEnd.TimeOfDay == TimeSpan.Zero ? lastInterval.ProcessedEnd : lastInterval.ProcessedEnd.Date.AddDays(1));
                    // Calendar days are built from the same span's groups and employment statuses.
                    List<CalendarDayItem> p_calendarDays = ProcessClass.ProcessCalendarDays(p_groups, p_employmentStatuses, userID, new Settings(userID));
                    LawUtility p_utilization = new LawUtility(LawType.Daily);
                    // Requests are read for the method's whole start to end range, not the
                    // narrower interval span, and share p_utilization with ProcessLaws and
                    // ProcessShifItems.
                    List<ProcessedRequest> p_request = ProcessClass.ProcessRequests(userID, start, end, p_utilization);
                    List<LawProfile> laws = ProcessClass.ProcessLaws(userID, p_groups, p_utilization, new Settings(userID));

                    // This Settings instance is the one shared by ProcessShifItems and each
                    // CheckTrafficValidity call in this bundle.
                    Settings sett = new Settings(userID);
                    List<TrafficItem> traffics;
                    // Runs over the same intervals list the loop below reads, with the requests,
                    // laws and calendar days gathered for this bundle.
                    ProcessClass.ProcessShifItems(userID, intervals, p_request, laws, p_calendarDays, p_utilization, sett, out traffics);

                    // Each surviving interval, after CheckTrafficValidity, becomes one result item
                    // with the interval's processed start and end.
                    foreach (ProcessedShiftItem item in intervals)
                    {
                        ProcessClass.CheckTrafficValidity(item, sett);
                        TrafficShiftItem newitem = new TrafficShiftItem();
                        newitem.EndDate = item.ProcessedEnd;
                        newitem.StartDate = item.ProcessedStart;
                        // Only work items with a positive WorkTypeID are copied; each punch
                        // becomes one entry with its time and kind.
                        newitem.WorkItems = item.WorkItems.Where(m => m.WorkTypeID.HasValue && m.WorkTypeID.Value > 0).Select(n => new TrafficWorkItem() { EndDate = n.ProcessedEnd, StartDate = n.ProcessedStart, WorkTypeID = (byte)n.WorkTypeID.Value }).ToList();
                        // Each traffic keeps only its date and type; the type goes to both
                        // StartTypeID and TrafficTypeID, and in an unchecked context the int to
                        // byte cast keeps the low eight bits, so 257 would become 1.
                        newitem.Traffics = item.Traffics.Select(n => new TrafficInfo() { StartDate = n.TrafficDate, StartTypeID = (byte)n.TrafficTypeID, TrafficTypeID = (byte)n.TrafficTypeID }).ToList();
                        res.Add(newitem);
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                // Any exception in the pipeline, including from the ProcessClass calls, is logged
                // at Error level under this method's name.
                Framework.Result.Logger.AddLog("GetTrafficShiftItems :", ex, Solmevel.LoggingLevel.Error);
                return new List<TrafficShiftItem>();
            }

        }

        /// <summary>
        /// Returns the traffics of the one-day window from start, using the same bundle pipeline as
        /// GetTrafficShiftItems but with no widened fetch and no exception handling, so failures
        /// reach the caller.
        /// </summary>
        public static List<TrafficInfo> GetShiftItemTraffics(int userID, DateTime start)
        {
            // The window is exactly one day, and work groups are fetched for start to end without
            // padding.
            DateTime end = start.AddDays(1);
            DailyOccuredItemsTableAdapter DOIAdapter = new DailyOccuredItemsTableAdapter();

            List<TrafficInfo> traffics = new List<TrafficInfo>();
            List<ProcessedWorkGroup> groups = ProcessClass.ProcessWorkGroups(userID, start, end);
            // The employment date is compared with start by exact DateTime equality, so a start
            // with a time-of-day part only matches an employment date with the same time.
            DateTime firstDay = ProcessUtility.GetEmploymentDate(userID);
            bool firstSpecial = false;
            bool lastSpecial = false;


            var samegroups = ProcessClass.GroupOrder(groups, n => n.ShiftTypeID).Select(n => new { ShiftTypeID = n.Key, WorkGroups = n.ToList() }).ToList();


            var shiftItem = samegroups[0];
            // The first-boundary check below reads the first run; the end-boundary check reads
            // the last run.
            // When start is the employment date, the start boundary is skipped: nothing is trimmed
            // and the first run is flagged special.
            if (start == firstDay)
            {
                firstSpecial = true;
            }
            else
            {
                // Here a first group ending at or before start drops the whole first bundle
                // whatever its size, and the special flag is set only when its first two groups
                // differ in ShiftTypeID.
                if (shiftItem.WorkGroups[0].ProcessedEnd <= start)
                {
                    if (shiftItem.WorkGroups[0].ShiftTypeID != shiftItem.WorkGroups[1].ShiftTypeID)
                    {
                        firstSpecial = true;
                    }
                    samegroups.RemoveAt(0);
                }
                else
                {
                    shiftItem.WorkGroups[0].ProcessedStart = start;
                }
            }

            shiftItem = samegroups[samegroups.Count - 1];
            if (shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedStart >= end)
            {
                // Mirrors the start check: the last bundle is dropped whenever its last group
                // starts at or after end, and lastSpecial is set only when its last two groups
                // differ in ShiftTypeID.
                if (shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ShiftTypeID != shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 2].ShiftTypeID)
                {
                    lastSpecial = true;
                }
                samegroups.RemoveAt(samegroups.Count - 1);
            }
            else
            {
                shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedEnd = end;
            }

            for (int i = 0; i < samegroups.Count; i++)
            {
                shiftItem = samegroups[i];
                if (shiftItem.ShiftTypeID == (int)ProcessShiftItemType.ReceiptForRepairs)
                {
                    continue;
                }
                DateTime stt = shiftItem.WorkGroups[0].ProcessedStart;
                DateTime end1 = shiftItem.WorkGroups[shiftItem.WorkGroups.Count - 1].ProcessedEnd;

                List<ProcessedShiftItem> intervals;

                if (i == 0)
                {
                    intervals =
                        ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, firstSpecial, true, true)
                            .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                            .ToList();
                }
                else if (i == samegroups.Count - 1)
                {
                    intervals =
                        ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, true, lastSpecial, true)
                            .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                            .ToList();
                }
                else
                {
                    intervals =
                        ProcessClass.ProcessShifts(userID, ref stt, ref end1, shiftItem.ShiftTypeID, true, true, true)
                            .SelectMany(n => ProcessClass.GetProcessedShiftItems(n))
                            .ToList();
                }

                // As in GetTrafficShiftItems, only intervals starting at or after start survive
                // these two conditions.
                intervals.RemoveBy(n => n.ProcessedEnd <= start);
                intervals.RemoveBy(n => n.ProcessedStart < start);

                // The first and last intervals bound the lookups below, with the upper bound
                // rolled to the next midnight unless the last interval already ends on one.
                var fInterval = intervals[0];
                var lastInterval = intervals[intervals.Count - 1];
                List<ProcessedWorkGroup> p_groups = ProcessClass.ProcessWorkGroups(userID, fInterval.ProcessedStart.Date, lastInterval.ProcessedEnd.TimeOfDay == TimeSpan.Zero ? lastInterval.ProcessedEnd : lastInterval.ProcessedEnd.Date.AddDays(1));
                List<UserEmploymentStatusInterval> p_employmentStatuses = ProcessClass.ProcessEmploymentStatuses(userID, fInterval.ProcessedStart.Date, lastInterval.ProcessedEnd.TimeOfDay == TimeSpan.Zero ? lastInterval.ProcessedEnd : lastInterval.ProcessedEnd.Date.AddDays(1));
                List<CalendarDayItem> p_calendarDays = ProcessClass.ProcessCalendarDays(p_groups, p_employmentStatuses, userID, new Settings(userID));
                LawUtility p_utilization = new LawUtility(LawType.Daily);
                // Requests cover start to start plus one day, the same window as the work group
                // fetch.
                List<ProcessedRequest> p_request = ProcessClass.ProcessRequests(userID, start, end, p_utilization);
                List<LawProfile> laws = ProcessClass.ProcessLaws(userID, p_groups, p_utilization, new Settings(userID));

                Settings sett = new Settings(userID);
                List<TrafficItem> givenTraffics;

                ProcessClass.ProcessShifItems(userID, intervals, p_request, laws, p_calendarDays, p_utilization, sett, out givenTraffics);

                foreach (ProcessedShiftItem shiftIntervalItem in intervals)
                {
                    ProcessClass.CheckTrafficValidity(shiftIntervalItem, sett);
                    // Traffics are appended interval by interval in list order, with both type
                    // fields taken from TrafficTypeID; which interval a traffic came from is not
                    // recorded.
                    traffics.AddRange(shiftIntervalItem.Traffics.Select(n => new TrafficInfo() { StartDate = n.TrafficDate, StartTypeID = (byte)n.TrafficTypeID, TrafficTypeID = (byte)n.TrafficTypeID }).ToList());
                }
            }

            return traffics;
        }


        /// <summary>
        /// Gets the users in vacation mission.
        /// </summary>
        public static InOutControl GetUsersInVacationMission(int actorID)
        {
            // Created before the try so the catch can return it.
            InOutControl res = new InOutControl();
            try
            {
                InOutUserTableAdapter ta = new InOutUserTableAdapter();

                // All three queries use the window from today's midnight to the next midnight and
                // the same actorID, so the counts and the list describe the same day and scope.
                res.InMissionCount = Convert.ToInt32(ta.GetInMissionCount(DateTime.Today, DateTime.Today.AddDays(1), actorID));
                res.InVacationCount = Convert.ToInt32(ta.GetInVacationCount(DateTime.Today, DateTime.Today.AddDays(1), actorID));
                // A null thumbnail column becomes a null Image instead of being read.
                res.InOutUsers = ta.GetUsersInVacationMission(DateTime.Today, DateTime.Today.AddDays(1), actorID).Select(n => new InOutUser() { UserID = n.UserID, FirstName = n.FirstName, LastName = n.LastName, OfficeID = n.OfficeID, RequestSubTypeID = n.RequestSubTypeID, StartDate = n.StartDate, EndDate = n.EndDate, Image = n.IsThumbImageNull() ? null : n.ThumbImage }).ToList();

                return res;
            }
            catch (Exception ex)
            {
                Framework.Result.Logger.AddLog("GetUsersInVacationMission :", ex, Solmevel.LoggingLevel.Error);
                // InVacationCount of -1 marks a failed read; InMissionCount and InOutUsers keep
                // whatever was set before the exception.
                res.InVacationCount = -1;
                return res;
            }

        }
        /// <summary>
        /// Collects user IDs below actorID: first the direct child users, then for each child
        /// position its whole subtree by recursion, reusing one adapter for every level. IDs come
        /// back in that order and are not de-duplicated, so an ID reached twice appears twice.
        /// </summary>
        private static List<int> GetAllChildUserIDs(int actorID, UserIDTableAdapter adapter = null)
        {
            // The adapter is created only on the outer call; recursive calls receive it as a
            // parameter.
            if (adapter == null)
                adapter = new UserIDTableAdapter();
            List<int> ids = new List<int>();
            foreach (var item in adapter.GetChildUserIDs(actorID))
            {
                ids.Add(item.UserID);
            }
            // Each position row's UserID becomes the actorID of the recursive call; recursion
            // stops at an actor with no child positions.
            foreach (var item in adapter.GetChildPositions(actorID))
            {
                ids.AddRange(GetAllChildUserIDs(item.UserID, adapter));
            }
            return ids;
        }




        /// <summary>
        /// Gets the request infos.
        /// </summary>
        /// <param name="userID">The user identifier.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        public static List<RequestInfo> GetRequestInfos(int userID, DateTime? startDate, DateTime? endDate)
        {
            try
            {
                // Null startDate or endDate values are passed to the query unchanged.
                RequestInfoTableAdapter ta = new RequestInfoTableAdapter();

                // Nullable date and status columns map to null, while a null RequestSubTypeID
                // becomes 0, so a stored 0 cannot be told apart from a missing subtype.
                List<RequestInfo> infos = ta.GetUserRequestInfos(userID, startDate, endDate).Select(n => new RequestInfo()
                {
                    EndDate = n.IsEndDateNull() ? (DateTime?)null : n.EndDate,
                    RequesterID = n.RequesterID,
                    Status = n.IsStatusNull() ? (bool?)null : n.Status,
                    RequestID = n.RequestID,
                    RequestSubTypeID = n.IsRequestSubTypeIDNull() ? (short)0 : n.RequestSubTypeID,
                    RequestTypeID = n.RequestTypeID,
                    StartDate = n.IsStartDateNull() ? (DateTime?)null : n.StartDate,
                }).ToList();

                return infos;
            }
            catch (Exception ex)
            {
                Framework.Result.Logger.AddLog("GetTraffics :", ex, Solmevel.LoggingLevel.Error);
                // Failure returns null rather than an empty list, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Gets the parents.
        /// </summary>
        /// <param name="requesterID">The requester identifier.</param>
        public static List<ParentTarget> GetParentTargets(int requesterID)
        {
            try
            {
                List<ParentTarget> parents;

                // JustOneLevel chooses the query: when set, only requesterID's one-level parents
                // are read; otherwise GetParents takes no argument and returns the same list for
                // any requester.
                if (TimeSettings.Instance.JustOneLevel)
                {
                    ParentsTableAdapter ta = new ParentsTableAdapter();
                    // FullName joins first and last names with one space; C# string concatenation
                    // treats a null part as empty, leaving a leading or trailing space.
                    parents = ta.GetOneLevelParents(requesterID).Select(n => new ParentTarget
                    {
                        FullName = n.FirstName + " " + n.LastName,
                        PositionName = n.PositionName,
                        UserID = n.UserID
                    }).ToList();
                }
                else
                {
                    ParentsTableAdapter ta = new ParentsTableAdapter();
                    parents = ta.GetParents().Select(n => new ParentTarget
                    {
                        FullName = n.FirstName + " " + n.LastName,
                        PositionName = n.PositionName,
                        UserID = n.UserID
                    }).ToList();
                }
                return parents;
            }
            catch (Exception ex)
            {
                // Null on failure, as in GetRequestInfos.
                Framework.Result.Logger.AddLog("GetParentTargets :", ex, Solmevel.LoggingLevel.Error);
                return null;
            }
        }

        /// <summary>
        /// Gets the request attachment.
        /// </summary>
        /// <param name="requestID">The request identifier.</param>
        public static byte[] GetRequestAttachment(int requestID)
        {
            byte[] attachmet = null;
            // The adapter is constructed outside the try, so an exception there is not caught;
            // only the query call is guarded.
            RequestDataTableAdapter ta = new RequestDataTableAdapter();
            try
            {
                attachmet = ta.GetRequestAttachment(requestID);
            }
            catch (Exception ex)
            {
                Framework.Result.Logger.AddLog("GetRequestAttachment :", ex, Solmevel.LoggingLevel.Error);
            }
            // Whatever the query returned is passed through, and null is returned after a logged
            // failure.
            return attachmet;
        }
    }
}
