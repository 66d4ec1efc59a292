/*
 * Builds a per-user timeline of time segments ("occured items") for a date range, and fills each
 * segment with the calendar day, shift item, work item, traffic item, special time and winning
 * request in force. ProcessRequests turns request rows into consecutive, non-overlapping segments,
 * each listing every request that covers it. FilterRequest then picks one request per segment and
 * may mark the calendar day as mission or vacation. CreateOccuredItems aligns the range to shift
 * item edges and loads work groups, calendar days, law profiles, requests and special times. It
 * then sweeps all their boundaries in time order with one enumerator per list, advancing each list
 * when its current element ends. A flag test on ProcessResultType closes the class.
 */
using Solmevel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Minolin.Time.Framework.Result;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Returns request segments in ascending start order. Each segment covers the span between
        /// two consecutive request boundaries and lists the requests active across it, ranked by
        /// SetRank. Example: A 08:00–12:00 and B 10:00–14:00 give 08–10 {A}, 10–12 {A,B} and 12–14
        /// {B}. Only gaps with at least one active request produce a segment.
        /// </summary>
        public static List<ProcessedRequest> ProcessRequests(int userID, DateTime start, DateTime end, LawUtility lawUtility)
        {
            var requestTableAdapter = new ProcessDataSetTableAdapters.RequestTableAdapter();

            var requestTable = requestTableAdapter.GetRequest(userID, end, start);

            var processedRequests = new List<ProcessedRequest>();

            #region Split daily continuous

            // Subtype 83 rows spanning more than one calendar day are picked here. ToList
            // materialises the matches before the loop deletes rows from, and adds rows to, the
            // same table.
            var dailyRows = requestTable.Where(n => n.RequestSubTypeID == 83 && n.StartDate.Date != n.EndDate.Date).ToList();

            foreach (var row in dailyRows)
            {
                // The day range is clamped to the requested range, and the time of day is kept
                // from the original start and end. Example: 08:00 on day 1 to 16:00 on day 3
                // becomes three rows, 08:00–16:00 on each day.
                var start_Date = row.StartDate.Date;
                if (start_Date < start)
                {
                    start_Date = start;
                }

                var start_Time = row.StartDate.TimeOfDay;

                var end_Date = row.EndDate.Date;
                if (end_Date > end)
                {
                    end_Date = end;
                }

                var end_Time = row.EndDate.TimeOfDay;

                var verifyDate = row.RequestVerifyDate;

                // Delete followed by AcceptChanges detaches the row, so the original multi-day
                // span no longer takes part in the sweep below.
                row.Delete();
                row.AcceptChanges();

                for (var date = start_Date; date <= end_Date; date = date.AddDays(1))
                {
                    // Each per-day copy keeps subtype 83 and the verify date, so ranking and
                    // ordering by verify date treat the pieces like the original row.
                    // AcceptChanges leaves the new row unchanged rather than added.
                    var row2004 = requestTable.AddRequestRow(date + start_Time, date + end_Time, 83, (byte)1, verifyDate);

                    row2004.AcceptChanges();
                }
            }
            #endregion

            // The sweep needs rows in ascending start order. Split rows are appended at the end of
            // the table, so their presence forces an explicit sort; otherwise the table's own row
            // order is walked as loaded.
            var requestTableOrder = dailyRows.Count > 0 ? requestTable.OrderBy(n => n.StartDate).GetEnumerator() : requestTable.GetEnumerator();

            var moveNext = requestTableOrder.MoveNext();
            if (moveNext)
            {
                DateTime? prevDate = null;

                var rows = new List<ProcessDataSet.RequestRow>();

                // Every distinct start and end, in ascending order, marks a segment edge, and each
                // pair of neighbours is one candidate segment.
                var dates = requestTable.SelectMany(n => new DateTime[] { n.StartDate, n.EndDate }).OrderBy(n => n).Distinct().ToList();

                foreach (var date in dates)
                {
                    if (prevDate != null)
                    {
                        if (moveNext)
                        {
                            // Rows are pulled from the shared enumerator while they start before
                            // the segment's end, so a row starting exactly at this edge waits for
                            // the next segment. The active list only grows here.
                            for (; moveNext && requestTableOrder.Current.StartDate < date; moveNext = requestTableOrder.MoveNext())
                            {
                                rows.Add(requestTableOrder.Current);
                            }
                        }

                        if (rows.Count > 0)
                        {
                            var item = new ProcessedRequest
                            {
                                Start = prevDate.Value,
                                End = date
                            };

                            // The filter keeps active rows that start before the segment end and
                            // end at or after it. Items are ordered by verify date here and ranked
                            // by SetRank afterwards.
                            item.Items.AddRange(rows.Where(n => n.StartDate < date && n.EndDate >= date).
                                Select(n => new RequestItem
                                {
                                    RequestSubTypeID = n.RequestSubTypeID,
                                    RequestTypeID = (RequestType)n.RequestTypeID,
                                    RequestID = n.RequestID,
                                    RequestVerifyDate = n.RequestVerifyDate

                                }).OrderBy(n => n.RequestVerifyDate));

                            if (item.Items.Count > 0)
                            {
                                SetRank(item, lawUtility);
                                processedRequests.Add(item);
                            }

                            // Rows ending exactly at this edge leave the active list. The index
                            // advances only when nothing was removed, so the element that shifts
                            // into place is not skipped.
                            for (int i = 0; i < rows.Count;)
                            {
                                if (rows[i].EndDate == date)
                                {
                                    rows.RemoveAt(i);
                                }
                                else
                                {
                                    i++;
                                }
                            }
                        }
                    }

                    prevDate = date;
                }
            }

            return processedRequests;
        }

        /// <summary>
        /// Returns employment status intervals over the range, built by ProcessIntervals from the
        /// user's employment history. The factory sets Status to true when it receives a history
        /// value and to false when it receives null.
        /// </summary>
        public static List<UserEmploymentStatusInterval> ProcessEmploymentStatuses(int userID, DateTime start, DateTime end)
        {
            var Table = new ProcessDataSetTableAdapters.EmploymentHistoryTableAdapter();

            return ProcessIntervals(Table.GetEmploymentHistory(end, start, userID), start, end, n => new Minolin.Time.Process.UserEmploymentStatusInterval
            {
                Status = n != null
            }).ToList();
        }

        /// <summary>
        /// Chooses the single request that governs a segment and records it on request; IsValid
        /// stays false when no authorized item survives. Items are visited by verify date, and each
        /// new item replaces the held one unless RequestDuplicateArray at [held rank, new rank] is
        /// true. When a calendar day and lawUtility are given and the segment overlaps that day, a
        /// daily mission or a qualifying daily vacation also sets the day's Status and StateCode.
        /// </summary>
        public static void FilterRequest(ProcessedRequest request, ProcessedWorkItem workItem, CalendarDayItem calendarDay = null, LawUtility lawUtility = null)
        {
            RequestItem current = null;

            // The reset comes first because CreateOccuredItems calls this again at every edge
            // while the same segment is current, and authorization may have changed since the last
            // call.
            request.IsValid = false;

            foreach (var item in request.Items.Where(n => n.IsAuthorized).OrderBy(n => n.RequestVerifyDate))
            {
                #region 1-1

                //در صورت عدم وجود فعال برگه ثبت اضافه کار اعمال نشود
                if (workItem == null)
                {
                    // Without a work item, overtime requests are never chosen.
                    if (item.RequestTypeID == RequestType.Over)
                    {
                        continue;
                    }
                }
                else
                {
                    #region 1-2
                    // With a work item, overtime is dropped on Duty work. Vacation is dropped on
                    // work that is neither Duty nor Mandatory unless its subtype passes
                    // IsOtherDailyVacation.
                    if ((workItem.WorkTypeID == WorkType.Duty && item.RequestTypeID == RequestType.Over) || //در نظر نگرفتن اضافه کار در ایام تعطیل
                        (workItem.WorkTypeID != WorkType.Duty && workItem.WorkTypeID != WorkType.Mandatory && item.RequestTypeID == RequestType.Vacation && !lawUtility.IsOtherDailyVacation(item.RequestSubTypeID)))//در صورت عدم وجود فعال رفتن به فواصل زمانی تعطیل برگه مرخصی ثبت نشود.
                    {
                        continue;
                    }
                    #endregion
                }
                #endregion

                if (current == null)
                {
                    current = item;
                }
                else
                {
                    // A true entry keeps the earlier pick, while null or false lets the
                    // later-verified item take over. Example: ranks 2 then 5 with [2,5] true keep
                    // rank 2.
                    var flag = RequestDuplicateArray[current.Rank, item.Rank];

                    if (flag == null || flag == false)
                    {
                        current = item;
                    }
                }
            }

            if (current != null)
            {
                request.IsValid = true;

                request.RequestID = current.RequestID;

                request.RequestTypeID = current.RequestTypeID;

                request.RequestSubTypeID = current.RequestSubTypeID;

                // This is an overlap test on half-open spans: the segment must start before the
                // day's processed end and end after its processed start.
                if (calendarDay != null && lawUtility != null && request.Start < calendarDay.ProcessedEnd && request.End > calendarDay.ProcessedStart)
                {
                    // Mission is checked first. A vacation changes the day only when the day is
                    // Normal with a daily vacation subtype, or Holiday with an
                    // other-daily-vacation subtype.
                    if (lawUtility.IsDailyMission(current.RequestSubTypeID))
                    {
                        calendarDay.Status = DayStatus.Mission;

                        calendarDay.StateCode = current.RequestSubTypeID;
                    }
                    else if ((calendarDay.Status == DayStatus.Normal && lawUtility.IsDailyVacation(current.RequestSubTypeID)) ||
                                (calendarDay.Status == DayStatus.Holiday && lawUtility.IsOtherDailyVacation(current.RequestSubTypeID)))
                    {
                        calendarDay.Status = DayStatus.Vacation;

                        calendarDay.StateCode = current.RequestSubTypeID;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the occured items for a user between start and end. start and end are moved to
        /// the aligned edges actually covered, and the calendar days, shift items, request segments
        /// and special times used are handed back. The steps are: load shift items for the range
        /// plus a day each side, trim and align the range to shift item edges, load the supporting
        /// lists for the aligned range, then sweep every boundary once. The shift item, calendar
        /// day and special time lists must be non-empty, since their first element is read.
        /// </summary>
        public static List<OccuredItem> CreateOccuredItems(int userID, Alignment startAlignment, Alignment endAlignment, LawUtility lawUtility, Settings settings,
            ref DateTime start, ref DateTime end, out List<CalendarDayItem> calendarDays, out List<ProcessedShiftItem> shiftItems, out List<ProcessedRequest> requestItems, out List<SpecialTimeItem> specialTimes)
        {
            #region Init

            // Both bounds start as midnights; the alignment below may give them a time of day.
            start = start.Date;

            end = end.Date;

            var employment_Date = ProcessUtility.GetEmploymentDate(userID);

            var start2 = start;

            var end2 = end;

            // Work groups are read from the day before start, unless start is the employment date,
            // through the day after end. Each shift type group keeps its first ProcessedStart and
            // its last ProcessedEnd.
            var shiftTypes = ProcessWorkGroups(userID,
                (employment_Date == start2 ? start2 : start2.AddDays(-1)),
                end2.AddDays(1)).
                GroupOrder(n => n.ShiftTypeID).
                Select(n => new { ShiftTypeID = n.Key, Start = n.First().ProcessedStart, End = n.Last().ProcessedEnd }).ToList();

            List<ProcessedShift> shifts;

            if (shiftTypes.Count == 1)
            {
                // start2 and end2 are passed by reference, so ProcessShifts may move them. The
                // checks after this block compare them with start and end to see whether it did.
                shifts = ProcessShifts(userID, ref start2, ref end2, shiftTypes[0].ShiftTypeID, employment_Date == start2 || shiftTypes[0].Start == start2, shiftTypes[0].End == end2, true);
            }
            else
            {
                shifts = new List<ProcessedShift>();

                // The flags are chosen per shift type and passed as len and run. The first type
                // sets len when it ends exactly at start2, otherwise when start is the employment
                // date. The last type sets run when it starts exactly at end2. Every middle type
                // sets both. start2 and end2 seen by later calls may already have been moved by
                // earlier calls.
                for (var i = 0; i < shiftTypes.Count; i++)
                {
                    bool len = false;
                    bool run = false;

                    if (i == 0)
                    {
                        if (shiftTypes[i].End == start2)
                        {
                            len = true;
                        }
                        else
                        {
                            len = (employment_Date == start);
                        }
                    }
                    else if (i == shiftTypes.Count - 1)
                    {
                        if (shiftTypes[i].Start == end2)
                        {
                            run = true;
                        }
                    }
                    else
                    {
                        len = true;

                        run = true;
                    }

                    shifts.AddRange(ProcessShifts(userID, ref start2, ref end2, shiftTypes[i].ShiftTypeID, len, run, true));
                }
            }

            #endregion

            #region Process Shift
            if (shifts.Count > 1)
            {
                // With several shifts, CheckShiftItems supplies one combined item list; a single
                // shift supplies its items directly. Items without a ShiftItemID are dropped next.
                shiftItems = CheckShiftItems(shifts);
            }
            else
            {
                shiftItems = GetProcessedShiftItems(shifts[0]).ToList();
            }

            shiftItems.RemoveBy(n => n.ShiftItemID == null);

            // When ProcessShifts moved a bound, items that end before start, or start at or after
            // end, are out of range and are removed.
            if (start2 != start)
            {
                var start_ = start;

                var itemList = shiftItems.Where(n => n.ProcessedEnd < start_).ToList();

                foreach (var item in itemList)
                {
                    shiftItems.Remove(item);
                }
            }

            if (end2 != end)
            {
                var end_ = end;

                var itemList = shiftItems.Where(n => n.ProcessedStart >= end_).ToList();

                foreach (var item in itemList)
                {
                    shiftItems.Remove(item);
                }
            }

            // _l collects the leading items to drop, so shiftItems is not changed while it is
            // being enumerated. Taken together, the two tests remove leading items that end at or
            // before start.
            var _l = new List<ProcessedShiftItem>();

            // This leading trim assumes shiftItems is sorted by start. It stops at the first item
            // that ends after start, so a shift straddling start is kept for the alignment below.
            foreach (var item in shiftItems)
            {
                if (item.ProcessedEnd < start)
                {
                    _l.Add(item);
                }
                else if (item.ProcessedStart < start && item.ProcessedEnd <= start)
                {
                    _l.Add(item);
                }
                else
                {
                    break;
                }
            }

            foreach (var item in _l)
            {
                shiftItems.Remove(item);
            }
            #endregion

            // Both edge items are read before any alignment removes an item.
            var first_SpanItem = shiftItems[0];

            var last_SpanItem = shiftItems[shiftItems.Count - 1];

            // A start that falls inside the first shift item is snapped to one of its edges.
            // Example with an item from 22:00 the day before to 06:00 and start at 00:00: Left
            // moves start back to 22:00 and keeps the item; Right moves start to 06:00 and drops
            // the item. On the employment date the Right behaviour is used regardless of
            // alignment, and a start before the employment date is left unchanged.
            if (start > first_SpanItem.ProcessedStart)
            {
                if (start > employment_Date)
                {
                    switch (startAlignment)
                    {
                        case Alignment.Left:
                            start = first_SpanItem.ProcessedStart;
                            break;

                        case Alignment.Right:
                            start = first_SpanItem.ProcessedEnd;
                            shiftItems.Remove(first_SpanItem);
                            break;
                    }
                }
                else if (start == employment_Date)
                {
                    start = first_SpanItem.ProcessedEnd;

                    shiftItems.Remove(first_SpanItem);
                }
            }

            // An end inside the last item is snapped the other way round: Left ends at the item's
            // start and drops the item, while Right extends to the item's end and keeps it.
            if (end < last_SpanItem.ProcessedEnd)
            {
                switch (endAlignment)
                {
                    case Alignment.Left:
                        end = last_SpanItem.ProcessedStart;
                        shiftItems.Remove(last_SpanItem);
                        break;

                    case Alignment.Right:
                        end = last_SpanItem.ProcessedEnd;
                        break;
                }

            }

            var start_date = start.Date;
            // The day range for the supporting data runs from start's midnight to the first
            // midnight at or after end. Example: an end at 06:00 on day 5 gives 00:00 on day 6,
            // while an end exactly at midnight is kept.
            var end_date = end.TimeOfDay != TimeSpan.Zero ? end.Date.AddDays(1) : end;

            List<ProcessedWorkGroup> workGroups;

            // When start_date falls before the employment date, groups are read from the
            // employment date and the first one is stretched back to start_date. This needs at
            // least one group.
            if (start_date < employment_Date)
            {
                workGroups = ProcessWorkGroups(userID, employment_Date, end_date);

                workGroups[0].ProcessedStart = start_date;
            }
            else
            {
                workGroups = ProcessWorkGroups(userID, start_date, end_date);
            }

            var statuses = ProcessEmploymentStatuses(userID, start_date, end_date);

            calendarDays = ProcessCalendarDays(workGroups, statuses, userID, settings);

            var lawProfiles = ProcessLaws(userID, workGroups, lawUtility, settings);

            // Requests are read for the aligned start and end, including their time of day.
            requestItems = ProcessRequests(userID, start, end, lawUtility);

            // ProcessShifItems works on the shift items, requests, law profiles and calendar days
            // together, and returns the traffic items used in the sweep.
            ProcessShifItems(userID, shiftItems, requestItems, lawProfiles, calendarDays, lawUtility, settings, out var trafficItems);

            specialTimes = ProcessSpecialTimes(lawProfiles);

            // workItems is a lazy query, so every enumeration reads the work items of shiftItems
            // as they are at that moment.
            var workItems = shiftItems.SelectMany(n => n.WorkItems);

            // The sweep edges are the distinct, ascending starts and ends of every special time,
            // traffic item, request segment and work item. Calendar days, law profiles and shift
            // items add no edges of their own; their enumerators advance only when an end equals
            // one of these edges.
            var dates = specialTimes.SelectMany(n => new DateTime[]{n.Start,n.End})
                .Concat(trafficItems.SelectMany(n=>new DateTime[] { n.Start,n.End}))
                .Concat(requestItems.SelectMany(n => new DateTime[] { n.Start, n.End }))
                .Concat(workItems.SelectMany(n => new[] { n.ProcessedStart, n.ProcessedEnd })).Distinct().OrderBy(n => n);

            var calendarDaysEnumerator = calendarDays.GetEnumerator();

            var specialTimeEnumerator = specialTimes.GetEnumerator();

            var trafficItemEnumerator = trafficItems.GetEnumerator();

            var workItemEnumerator = workItems.GetEnumerator();

            var shiftItemEnumerator = shiftItems.GetEnumerator();

            var requestEnumerator = requestItems.GetEnumerator();

            var lawProfileEnumerator = lawProfiles.GetEnumerator();

            var occuredItems = new List<OccuredItem>();

            OccuredItem current = null;

            DateTime? prevDate = null;

            #region Start

            // Each enumerator is primed to its first element. The first calendar day and special
            // time take the first law profile, and later ones get the profile that is current when
            // they are reached. move_Request is false when there are no request segments.
            lawProfileEnumerator.MoveNext();

            calendarDaysEnumerator.MoveNext();
            calendarDaysEnumerator.Current.LawProfile = lawProfileEnumerator.Current;

            specialTimeEnumerator.MoveNext();
            specialTimeEnumerator.Current.LawProfile = lawProfileEnumerator.Current;

            trafficItemEnumerator.MoveNext();

            workItemEnumerator.MoveNext();

            shiftItemEnumerator.MoveNext();

            var move_Request = requestEnumerator.MoveNext();

            #endregion

            foreach (var date in dates)
            {
                // Edges after the aligned end are ignored. Edges up to and including start only
                // advance enumerators and produce no item.
                if (date > end)
                {
                    break;
                }

                // While a request segment is current, authorization is recomputed at every edge
                // from law profile flags, since the calendar day and profile can change within the
                // segment. Detail is indexed by numeric keys and read as bool.
                if (move_Request)
                {
                    foreach (var requestItem in requestEnumerator.Current.Items)
                    {
                        requestItem.IsAuthorized = true;

                        // Overtime subtypes read a flag chosen by the day: one key when
                        // HolidayTypeID is null, and others when StateCode is 1, 2 or any other
                        // value.
                        if (lawUtility.IsOverRequest(requestItem.RequestSubTypeID))
                        {
                            if (calendarDaysEnumerator.Current.HolidayTypeID == null)
                            {
                                requestItem.IsAuthorized = (bool)calendarDaysEnumerator.Current.LawProfile.Detail[100];
                            }
                            else if (calendarDaysEnumerator.Current.StateCode == 1)
                            {
                                requestItem.IsAuthorized = (bool)calendarDaysEnumerator.Current.LawProfile.Detail[360];
                            }
                            else if (calendarDaysEnumerator.Current.StateCode == 2)
                            {
                                requestItem.IsAuthorized = (bool)calendarDaysEnumerator.Current.LawProfile.Detail[350];
                            }
                            else
                            {
                                requestItem.IsAuthorized = (bool)calendarDaysEnumerator.Current.LawProfile.Detail[370];
                            }
                        }
                        else if (lawUtility.IsRightfulHourlyVacation(requestItem.RequestSubTypeID))
                        {
                            // Rightful hourly vacation needs both flags. No-salary hourly vacation
                            // reads the law profile enumerator rather than the day's LawProfile.
                            // Every other subtype reads the flag keyed by its own subtype ID.
                            requestItem.IsAuthorized = (bool)calendarDaysEnumerator.Current.LawProfile.Detail[1] &&
                                (bool)calendarDaysEnumerator.Current.LawProfile.Detail[30];
                        }
                        else if (lawUtility.IsNoSalaryHourlyVacation(requestItem.RequestSubTypeID))//بدون حقوق
                        {
                            requestItem.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[60];
                        }
                        else
                        {
                            requestItem.IsAuthorized = (bool)lawProfileEnumerator.Current.Detail[requestItem.RequestSubTypeID];
                        }
                    }

                    // FilterRequest then picks the governing item against the current work item,
                    // and may update the current day's Status.
                    FilterRequest(requestEnumerator.Current, workItemEnumerator.Current, calendarDaysEnumerator.Current, lawUtility);
                }

                // One item is created per gap between the previous edge and this one, carrying the
                // current element of each list.
                if (date > start)
                {
                    current = new OccuredItem
                    {
                        Start = prevDate.Value,
                        End = date,
                        DayItem = calendarDaysEnumerator.Current,
                        ShiftItem = shiftItemEnumerator.Current,
                        SpecialTime = specialTimeEnumerator.Current,
                        WorkItem = workItemEnumerator.Current,
                        TrafficItem = trafficItemEnumerator.Current
                    };

                    // A request applies only when the current segment had started by the previous
                    // edge and FilterRequest found a valid item. The lowest-rank authorized item
                    // decides how it applies.
                    if (move_Request && requestEnumerator.Current.Start <= prevDate && requestEnumerator.Current.IsValid)
                    {
                        var item = requestEnumerator.Current.Items.OrderBy(n => n.Rank).FirstOrDefault(n => n.IsAuthorized);

                        if (item != null)
                        {
                            // A daily mission or vacation applies only when the current shift item
                            // starts inside the request segment. It then copies the segment's
                            // chosen type and subtype onto the item and the shift item, and sets
                            // the shift's day to Mission or Vacation, logging instead when that
                            // day is missing. Any other request copies the lowest-rank item's own
                            // type and subtype.
                            if (lawUtility.IsDailyMission(item.RequestSubTypeID) || lawUtility.IsDailyVacation(item.RequestSubTypeID))
                            {
                                if (current.ShiftItem.ProcessedStart >= requestEnumerator.Current.Start && current.ShiftItem.ProcessedStart < requestEnumerator.Current.End)
                                {
                                    current.RequestTypeID = requestEnumerator.Current.RequestTypeID;

                                    current.RequestSubTypeID = requestEnumerator.Current.RequestSubTypeID;

                                    current.ShiftItem.DailyRequestTypeID = requestEnumerator.Current.RequestTypeID;

                                    current.ShiftItem.DailyRequestSubTypeID = requestEnumerator.Current.RequestSubTypeID;

                                    if (current.ShiftItem.DayItem == null)
                                    {
                                        Framework.Result.Logger.AddLog("DayItem IS NULL " + current.ShiftItem.ProcessedStart);
                                    }
                                    else
                                    {
                                        current.ShiftItem.DayItem.Status = lawUtility.IsDailyMission(requestEnumerator.Current.RequestSubTypeID) ?
                                        DayStatus.Mission : DayStatus.Vacation;
                                    }
                                }
                            }
                            else
                            {
                                current.RequestTypeID = item.RequestTypeID;

                                current.RequestSubTypeID = item.RequestSubTypeID;
                            }
                        }
                    }

                    current.Add(lawUtility, settings);

                    occuredItems.Add(current);

                    // The item is also linked into the current work item, shift item, calendar day
                    // and special time; the traffic item is only referenced by it.
                    workItemEnumerator.Current.OccuredItems.Add(current);

                    shiftItemEnumerator.Current.OccuredItems.Add(current);

                    calendarDaysEnumerator.Current.OccuredItems.Add(current);

                    specialTimeEnumerator.Current.OccuredItems.Add(current);
                }

                prevDate = date;

                // Each list advances when its current element ends exactly at this edge. The law
                // profile moves first, so a calendar day or special time starting here is given
                // the profile in force from this edge.
                if (lawProfileEnumerator.Current.ProcessedEnd == date)
                {
                    lawProfileEnumerator.MoveNext();
                }

                if (calendarDaysEnumerator.Current.ProcessedEnd == date)
                {
                    if (calendarDaysEnumerator.MoveNext())
                    {
                        calendarDaysEnumerator.Current.LawProfile = lawProfileEnumerator.Current;
                    }
                }

                if (specialTimeEnumerator.Current.End == date)
                {
                    if (specialTimeEnumerator.MoveNext())
                    {
                        specialTimeEnumerator.Current.LawProfile = lawProfileEnumerator.Current;
                    }
                }

                if (trafficItemEnumerator.Current.End == date)
                {
                    trafficItemEnumerator.MoveNext();
                }

                if (workItemEnumerator.Current.ProcessedEnd == date)
                {
                    workItemEnumerator.MoveNext();
                }

                if (shiftItemEnumerator.Current.ProcessedEnd == date)
                {
                    shiftItemEnumerator.MoveNext();
                }

                // How a request segment advances depends on DailyProcessType. MatchDay and
                // MathcShiftItemEnd both advance on an exact end match.
                if (move_Request)
                {
                    if (settings.DailyProcessType == DailyProcessType.MatchDay)
                    {
                        if (requestEnumerator.Current.End == date)
                        {
                            move_Request = requestEnumerator.MoveNext();
                        }
                    }
                    else if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                    {
                        var item = requestEnumerator.Current.Items.OrderBy(n => n.Rank).First();

                        // Under MatchShiftItemStart, a full-day daily request whose end falls at
                        // midnight is held until the shift item reaches or passes
                        // its end. A shift starting late in the day therefore still sees that
                        // request. All other requests advance on their exact end.
                        if ((lawUtility.IsDailyMission(item.RequestSubTypeID) || lawUtility.IsDailyVacation(item.RequestSubTypeID)) &&
                             requestEnumerator.Current.End.TimeOfDay == TimeSpan.Zero)
                        {
                            // The shift enumerator has already advanced at this edge, so this test
                            // looks at the shift item that follows the edge. An exhausted shift
                            // list also releases the request.
                            if (shiftItemEnumerator.Current == null || shiftItemEnumerator.Current.ProcessedStart >= requestEnumerator.Current.End)
                            {
                                move_Request = requestEnumerator.MoveNext();
                            }
                        }
                        else if (requestEnumerator.Current.End == date)
                        {
                            move_Request = requestEnumerator.MoveNext();
                        }
                    }
                    else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                    {
                        if (requestEnumerator.Current.End == date)
                        {
                            move_Request = requestEnumerator.MoveNext();
                        }
                    }
                }
            }

            return occuredItems;
        }
        /// <summary>
        /// Returns true when every bit set in value is also set in item. Example: item 0b0101 with
        /// value 0b0100 gives true; value 0b0010 gives 0b0111, so false. A value of zero is
        /// contained in any item.
        /// </summary>
        public static bool Contains(this ProcessResultType item, ProcessResultType value)
        {
            return (item | value) == item;
        }
    }
}
