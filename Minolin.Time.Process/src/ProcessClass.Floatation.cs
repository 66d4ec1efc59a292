/*
 * Adjusts one processed shift: it decides which request time inside the shift is authorized, then
 * moves the first start and last end of the shift's duty (or mandatory) block and the start of its
 * off items. It first reads the caller's shared request, calendar day and law profile enumerators
 * from their current position up to the first item that starts at or after the shift end. An item
 * that runs past the shift end is left as current, so the next call sees it again. It then sweeps
 * the shift in slices bounded by those items' edges and keeps the authorized request slices. These
 * slices and the traffics decide how far the block and off items move.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        

        public static void ApplyFloatation(this ProcessedShiftItem shiftItem, List<TrafficItem> processedTraffics, ref IEnumerator<ProcessedRequest> requests, ref IEnumerator<CalendarDayItem> calendarDaysEnum, ref IEnumerator<LawProfile> lawProfileEnum, LawUtility lawUtility)
        {

            // Both allowances stay zero unless the profile's boolean at Detail[206] is set, so
            // with that flag off no duty or mandatory shift happens later (the checks at the two
            // "> TimeSpan.Zero" guards fail). The off-item loops at the end do not depend on it.
            var extraMinutesFormerHour = TimeSpan.Zero;
            var extraMinutesLatterHour = TimeSpan.Zero;
            if ((bool)shiftItem.LawProfile.Detail[206])
            {
                // Detail[235] and Detail[214] hold whole minutes; for example a stored 15 gives a
                // 00:15:00 allowance.
                extraMinutesFormerHour = new TimeSpan(0, (int)shiftItem.LawProfile.Detail[235], 0);
                extraMinutesLatterHour = new TimeSpan(0, (int)shiftItem.LawProfile.Detail[214], 0);
            }

            // authorizedRequests collects one ProcessedRequest per slice in which an authorized
            // request holds. The three contained lists hold the items of the shared enumerators
            // that overlap this shift.
            var authorizedRequests = new List<ProcessedRequest>();
            var containedRequests = new List<ProcessedRequest>();
            var containedCalendarDays = new List<CalendarDayItem>();
            var containedLawProfiles = new List<LawProfile>();

            // Requests, calendar days and law profiles are only collected when the request
            // enumerator has a current item. Otherwise authorizedRequests stays empty and the
            // method goes straight to the shift-type branches.
            if (requests.Current != null)
            {
                // Takes requests in enumerator order. A request that ends after the shift end is
                // added but the enumerator is not advanced past it, so the next shift's call picks
                // it up again. For example, with the shift ending at 16:00, a 15:00–17:00 request
                // is added here and stays current.
                while (requests.Current.Start < shiftItem.ProcessedEnd)
                {
                    containedRequests.Add(requests.Current);
                    if (requests.Current.End <= shiftItem.ProcessedEnd)
                    {
                        if (!requests.MoveNext()) break;
                    }
                    else break;

                }

                // Same collection rule as for requests, applied to calendar days by their
                // processed bounds.
                while (calendarDaysEnum.Current.ProcessedStart < shiftItem.ProcessedEnd)
                {
                    containedCalendarDays.Add(calendarDaysEnum.Current);
                    if (calendarDaysEnum.Current.ProcessedEnd <= shiftItem.ProcessedEnd)
                    {
                        if (!calendarDaysEnum.MoveNext()) break;
                    }
                    else break;

                }
                // Same collection rule again for law profiles, so each slice below can read the
                // profile in force at that moment.
                while (lawProfileEnum.Current.ProcessedStart < shiftItem.ProcessedEnd)
                {
                    containedLawProfiles.Add(lawProfileEnum.Current);
                    if (lawProfileEnum.Current.ProcessedEnd <= shiftItem.ProcessedEnd)
                    {
                        if (!lawProfileEnum.MoveNext()) break;
                    }
                    else break;

                }

                // This early return happens after the shared enumerators have been advanced, so a
                // shift without a duty index or without valid traffics still consumes its
                // requests, days and profiles.
                if (shiftItem.FirstDutyIndex == -1 || !shiftItem.HasValidTraffics)
                {
                    return;
                }


                // If any contained request has either of these two sub-type IDs, the former-hour
                // allowance is cleared and the slice sweep is skipped, leaving authorizedRequests
                // empty.
                if (containedRequests.Any(n => n.RequestSubTypeID == -10006 ||  n.RequestSubTypeID == -10007))
                {
                    extraMinutesFormerHour = TimeSpan.Zero;
                }

                else if (containedRequests.Count > 0)
                {

                    // Each local enumerator is primed with MoveNext so that Current is the first
                    // contained item when the sweep starts.
                    var requestsEnum = containedRequests.GetEnumerator();
                    requestsEnum.MoveNext();
                    var lawProfileEnumC = containedLawProfiles.GetEnumerator();
                    lawProfileEnumC.MoveNext();
                    var calendarDayEnumC = containedCalendarDays.GetEnumerator();
                    calendarDayEnumC.MoveNext();

                    // Collects every edge of the contained requests, profiles and days plus the
                    // shift bounds, keeps those inside the shift, and sorts them without
                    // duplicates. For a shift 08:00–16:00, a request 10:00–12:00, and a profile
                    // and day covering the whole shift, the result is 08:00, 10:00, 12:00, 16:00.
                    var containedOrderedTimes = containedRequests.SelectMany(n => new[] { n.Start, n.End }).Concat(containedLawProfiles.SelectMany(n => new[] { n.ProcessedStart, n.ProcessedEnd })).Concat(containedCalendarDays.SelectMany(n => new [] { n.ProcessedStart, n.ProcessedEnd })).Concat(new[] {shiftItem.ProcessedStart, shiftItem.ProcessedEnd }).Where(n => (n <= shiftItem.ProcessedEnd) && (n >= shiftItem.ProcessedStart)).Distinct().OrderBy(n => n);




                    // Each pair of consecutive times (lastTime, d) forms one slice; the first time
                    // only seeds lastTime.
                    DateTime? lastTime = null;
                    foreach (var d in containedOrderedTimes)
                    {
                        if (lastTime != null)
                        {
                            // Each enumerator moves past the items that ended at or before the slice
                            // start, so each slice sees the request, profile and day that apply to it.
                            // When no requests remain, the sweep stops.
                            var requestsLeft = true;
                            // In the 08:00–16:00 example, the slice 12:00–16:00 finds the only
                            // request ending at 12:00 and MoveNext returns false, so the sweep
                            // ends there.
                            while (requestsLeft && requestsEnum.Current.End <= lastTime)
                                requestsLeft = requestsEnum.MoveNext();
                            if (!requestsLeft)
                                break;
                            // These loops stop on the last item when MoveNext fails, so Current
                            // stays on the final profile or day instead of moving past it.
                            while (lawProfileEnumC.Current.ProcessedEnd <= lastTime && lawProfileEnumC.MoveNext()) { }
                            while (calendarDayEnumC.Current.ProcessedEnd <= lastTime && calendarDayEnumC.MoveNext()) { }

                            // A slice such as 08:00–10:00 before the request starts is skipped.
                            // Only slices that the current request covers at their start are
                            // judged.
                            if (requestsEnum.Current.End > lastTime && requestsEnum.Current.Start <= lastTime)
                            {
                                // Every item of the request is first marked authorized. Its
                                // sub-type then selects which profile flag decides the final
                                // value, checked in order: over request, rightful hourly vacation,
                                // no-salary hourly vacation, mission rest, and otherwise the
                                // Detail entry indexed by the sub-type itself.
                                foreach (var item in requestsEnum.Current.Items)
                                {
                                    item.IsAuthorized = true;
                                    if (lawUtility.IsOverRequest(item.RequestSubTypeID))
                                    {
                                        // For an over request, a day without a holiday type uses
                                        // Detail[100]. A holiday picks Detail[360], Detail[350] or
                                        // Detail[370] by the day's StateCode being 1, 2 or
                                        // anything else.
                                        if (!calendarDayEnumC.Current.HolidayTypeID.HasValue)
                                        {
                                            item.IsAuthorized =  (bool)lawProfileEnumC.Current.Detail[100];

    }
                                        else
    {
        if (calendarDayEnumC.Current.StateCode == 1)
                                            {
                                                item.IsAuthorized = (bool)lawProfileEnumC.Current.Detail[360];
                                            }
                                            else if (calendarDayEnumC.Current.StateCode == 2)
                                            {
                                                item.IsAuthorized =  (bool)lawProfileEnumC.Current.Detail[350];
                                            }
                                            else
                                            {
                                                item.IsAuthorized = (bool)lawProfileEnumC.Current.Detail[370];
                                            }
    }

}
                                    else if (lawUtility.IsRightfulHourlyVacation(item.RequestSubTypeID))
                                    {
                                        // Needs both profile flags Detail[1] and Detail[30] to be
                                        // true.
                                        item.IsAuthorized = (((bool)lawProfileEnumC.Current.Detail[1]) && ((bool)lawProfileEnumC.Current.Detail[30]));
                                    }
                                    else if (lawUtility.IsNoSalaryHourlyVacation(item.RequestSubTypeID))
                                    {
                                        item.IsAuthorized = ((bool)lawProfileEnumC.Current.Detail[60]);
                                    }
                                    else if (lawUtility.IsMissionRestVacation(item.RequestSubTypeID))
                                    {
                                        item.IsAuthorized = ((bool)lawProfileEnumC.Current.Detail[70]);
}
                                    else item.IsAuthorized = (bool)lawProfileEnumC.Current.Detail[item.RequestSubTypeID];
                                }
                                // Picks one winning item among the authorized ones, taken in
                                // verify-date order. A later item replaces the current winner
                                // unless RequestDuplicateArray at [winner rank, item rank] is
                                // true.
                                RequestItem lastAuth = null;
                                // The request is marked not valid each time one of its slices is
                                // judged here, whatever the outcome of the selection below.
                                requestsEnum.Current.IsValid = false;
                                foreach (var item in requestsEnum.Current.Items.Where(n => n.IsAuthorized ).OrderBy(n => n.RequestVerifyDate))
                                {
                                    if (lastAuth == null)
                                    {
                                        lastAuth = item;
                                    }
                                    else
                                    {
                                        var prev =  RequestDuplicateArray[lastAuth.Rank, item.Rank];
                                        if (!(prev.HasValue && prev.Value))
                                        {
                                            lastAuth = item;
                                        }
                                    }
                                }

                                // The winning slice is recorded only for positive sub-types that
                                // are not an over request, daily mission or daily vacation. So a
                                // slice whose winner is an over request adds nothing to
                                // authorizedRequests.
                                if (lastAuth != null && !lawUtility.IsOverRequest(lastAuth.RequestSubTypeID) && !lawUtility.IsDailyMission(lastAuth.RequestSubTypeID) && !lawUtility.IsDailyVacation(lastAuth.RequestSubTypeID) && lastAuth.RequestSubTypeID > 0)
                                {
                                    // The recorded request covers just this slice, so a request
                                    // split by a profile or day edge yields several adjacent
                                    // entries.
                                    authorizedRequests.Add(new ProcessedRequest
                                    {
                                        RequestTypeID = lastAuth.RequestTypeID,
                                        RequestSubTypeID = lastAuth.RequestSubTypeID,
                                        Start = (DateTime)lastTime,
                                        End = d
                                    }

                                        );
                                }
                            }
                        }
                        // lastTime moves on even for skipped slices, keeping the slices
                        // contiguous.
                        lastTime = d;
                    }
                }

            }
            // The duty branch and the mandatory branch run the same steps. They differ in the
            // allowance used, the block indices, and the profile flags checked before shifting.
            if (shiftItem.ShiftTypeID == 1 && shiftItem.FirstDutyIndex > -1 )
            {
                var OccuredItems = new List<OccuredItem>();
                // Without traffics and without authorized requests there is no first arrival to
                // measure from, and also no occurred slices. Every off item then gets its full
                // allowance below.
                if (shiftItem.Traffics.Count != 0 || authorizedRequests.Count != 0)
                {
                    // firstTime is the earlier of the first traffic date and the earliest
                    // authorized request start. When there are no traffics, it is the earliest
                    // request start alone.
                    if (extraMinutesFormerHour > TimeSpan.Zero)
                    {

                        var firstExtended = TimeSpan.Zero;

                        DateTime? firstTime;

                        if (shiftItem.Traffics.Count > 0)
                        {
                            firstTime = shiftItem.Traffics[0].TrafficDate;
                            if (authorizedRequests.Count > 0)
                            {
                                var firstRequestTime = authorizedRequests.Min(n => n.Start);
                                if (firstTime > firstRequestTime)
                                    firstTime = firstRequestTime;
                            }
                        }
                        else
                        {
                            firstTime = authorizedRequests.Min(n => n.Start);
                        }





                        var firstDuty = shiftItem.WorkItems[shiftItem.FirstDutyIndex];
                        var lastDuty = shiftItem.WorkItems[shiftItem.LastDutyIndex];
                        // Negative means the first arrival came before the duty start, positive
                        // means after. For example, a first traffic at 07:40 against an 08:00 duty
                        // start gives −20 minutes.
                        firstExtended = (DateTime)firstTime - firstDuty.ProcessedStart;
                        // Shifting needs a non-zero difference and one of three profile flags:
                        // Detail[241] for an early arrival, Detail[240] for a late one, or
                        // Detail[242] for either.
                        if (firstExtended != TimeSpan.Zero && (((firstExtended < TimeSpan.Zero && (bool)shiftItem.LawProfile.Detail[241]) ||
                            (firstExtended > TimeSpan.Zero && (bool)shiftItem.LawProfile.Detail[240])) ||
                            (bool)shiftItem.LawProfile.Detail[242]))
                        {
                            if (firstExtended < TimeSpan.Zero)
                            {
                                // Early case: the difference is limited to the allowance, so with
                                // a 15-minute allowance −20 becomes −15. It is also limited so the
                                // last duty keeps at least one minute after its end moves back.
                                if (firstExtended < -extraMinutesFormerHour)
                                    firstExtended = -extraMinutesFormerHour;
                                if (firstExtended <= lastDuty.ProcessedStart - lastDuty.ProcessedEnd)
                                    firstExtended = lastDuty.ProcessedStart - lastDuty.ProcessedEnd + new TimeSpan(0, 1, 0);
                            }
                            if (firstExtended > TimeSpan.Zero)
                            {
                                // Late case: a difference over the allowance becomes the allowance
                                // when Detail[236] is set. Otherwise it becomes zero and nothing
                                // moves. For example, with a 15-minute allowance, 08:25 against
                                // 08:00 gives 15 minutes or 0.
                                if (firstExtended > extraMinutesFormerHour)
                                {
                                    if ((bool)shiftItem.LawProfile.Detail[236])
                                        firstExtended = extraMinutesFormerHour;

                                    else firstExtended = TimeSpan.Zero;

                                }
                                if (firstExtended != TimeSpan.Zero)
                                {
                                    // The first duty keeps at least one minute, and the last duty
                                    // end may not pass the shift end. For example, with the last
                                    // duty ending at 15:50 and the shift at 16:00, the shift is
                                    // capped at 10 minutes.
                                    if (firstExtended >= firstDuty.ProcessedEnd - firstDuty.ProcessedStart)
                                        firstExtended = firstDuty.ProcessedEnd -
                                                        firstDuty.ProcessedStart - new TimeSpan(0, 1, 0);
                                    if (firstExtended > shiftItem.ProcessedEnd - lastDuty.ProcessedEnd)
                                        firstExtended = shiftItem.ProcessedEnd - lastDuty.ProcessedEnd;
                                }
                            }

                            // The same offset moves both the first duty start and the last duty
                            // end, so the block keeps its length. The neighbouring items are then
                            // stretched, trimmed or removed so the item list stays contiguous.
                            if (firstExtended != TimeSpan.Zero)
                            {
                                // The item that ended exactly at the old duty start is moved along
                                // so no gap or overlap appears before the duty.
                                var prevItem =
                                    shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedEnd == firstDuty.ProcessedStart);
                                if (prevItem != null)
                                    prevItem.ProcessedEnd += firstExtended;
                                firstDuty.ProcessedStart += firstExtended;
                                // After the move, items now lying inside the first duty are
                                // dropped. An item whose end still falls inside the duty is
                                // trimmed to the new duty start.
                                var overlapedWorkItems = shiftItem.WorkItems.Where(n =>
                                            n.ProcessedStart >= firstDuty.ProcessedStart &&
                                            n.ProcessedEnd < firstDuty.ProcessedEnd)
                                        .ToList();
                                foreach (var workItem in overlapedWorkItems)
                                    shiftItem.WorkItems.Remove(workItem);
                                prevItem = shiftItem.WorkItems.FirstOrDefault(n =>
                                    n.ProcessedEnd > firstDuty.ProcessedStart &&
                                    n.ProcessedEnd < firstDuty.ProcessedEnd);
                                if (prevItem != null)
                                    prevItem.ProcessedEnd = firstDuty.ProcessedStart;


                                // The mirror steps at the block end: the item starting at the old
                                // last duty end follows it, items now inside the last duty are
                                // dropped, and one starting inside it is pushed to the new end.
                                prevItem =
                                    shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedStart == lastDuty.ProcessedEnd);
                                if (prevItem != null)
                                    prevItem.ProcessedStart += firstExtended;
                                lastDuty.ProcessedEnd += firstExtended;
                                overlapedWorkItems = shiftItem.WorkItems.Where(n =>
                                            n.ProcessedEnd <= lastDuty.ProcessedEnd &&
                                            n.ProcessedStart > lastDuty.ProcessedStart)
                                        .ToList();
                                foreach (var workItem in overlapedWorkItems)
                                    shiftItem.WorkItems.Remove(workItem);
                                prevItem = shiftItem.WorkItems.FirstOrDefault(n =>
                                    n.ProcessedStart < lastDuty.ProcessedEnd &&
                                    n.ProcessedStart > lastDuty.ProcessedStart);
                                if (prevItem != null)
                                    prevItem.ProcessedStart = lastDuty.ProcessedEnd;

                                // Removals shift list positions, so the stored indices are
                                // recomputed from the first and last Duty items and the first
                                // Mandatory item.
                                var item = shiftItem.WorkItems.FirstOrDefault(n => n.WorkTypeID == WorkType.Duty);
                                if (item != null)
                                {
                                    shiftItem.FirstDutyIndex = shiftItem.WorkItems.IndexOf(item);
                                    var lastItem = shiftItem.WorkItems.LastOrDefault(n => n.WorkTypeID == WorkType.Duty);
                                    if (lastItem != null)
                                        shiftItem.LastDutyIndex = shiftItem.WorkItems.IndexOf(lastItem);
                                }

                                item = shiftItem.WorkItems.FirstOrDefault(n => n.WorkTypeID == WorkType.Mandatory);
                                if (item != null)
                                    shiftItem.FirstMandatoryIndex = shiftItem.WorkItems.IndexOf(item);

                            }
                        }
                    }
                    DateTime? lastTime = null;
                    // Merges authorized slice edges with traffic edges. Union removes duplicates,
                    // so each pair of consecutive times becomes one occurred slice.
                    var containedOrderedTimes = authorizedRequests.SelectMany(n => new [] { n.Start, n.End}).Union(processedTraffics.SelectMany(n => new [] { n.Start, n.End })).OrderBy(n => n);
                    // Both enumerators are primed. authRequestMoveNext records whether an
                    // authorized request is still current.
                    var authRequestsEnum = authorizedRequests.GetEnumerator();
                    var standardTimeEnum = processedTraffics.GetEnumerator();
                    standardTimeEnum.MoveNext();
                    var authRequestMoveNext = authRequestsEnum.MoveNext();
                    foreach (var d in containedOrderedTimes)
                    {
                        if (lastTime != null)
                        {
                            // Each slice is tied to the current traffic and, when an authorized
                            // request began at or before the slice start, to that request's type
                            // and sub-type. For traffics 08:00–12:00 and 12:00–16:00 with an
                            // authorized request 10:00–11:00, the slices are 08–10, 10–11 (with
                            // the request), 11–12 and 12–16.
                            var occItem = new OccuredItem
                            {
                                Start = (DateTime) lastTime,
                                End = d,
                                TrafficItem = standardTimeEnum.Current
                            };
                            if (authRequestMoveNext && authRequestsEnum.Current.Start <= lastTime)
                            {
                                occItem.RequestTypeID = authRequestsEnum.Current.RequestTypeID;
                                occItem.RequestSubTypeID = authRequestsEnum.Current.RequestSubTypeID;

                            }
                            OccuredItems.Add(occItem);
                        }
                        lastTime = d;
                        // An enumerator advances only when its current item ends exactly at d,
                        // which is what moves the slices on to the next traffic or request.
                        if (standardTimeEnum.Current.End == d)
                        {
                            standardTimeEnum.MoveNext();

                        }
                        if (authRequestMoveNext && authRequestsEnum.Current.End == d)
                        {
                            authRequestMoveNext = authRequestsEnum.MoveNext();
                        }

                    }
                }
                // Each Off item with a positive FirstValue gets that many minutes as its own
                // allowance, replacing the former-hour value. Its length shrinks by the allowance,
                // and its start moves later by up to the allowance.
                for (var i = 0; i < shiftItem.WorkItems.Count; i++)
                {
                    var workItem = shiftItem.WorkItems[i];
                    if (workItem.WorkTypeID == WorkType.Off && workItem.FirstValue.HasValue && workItem.FirstValue.Value > 0)
                    {
                        extraMinutesFormerHour = new TimeSpan(0, workItem.FirstValue.Value, 0);
                        var workLength = workItem.ProcessedEnd - workItem.ProcessedStart - extraMinutesFormerHour;
                        TimeSpan beginExtended;
                        // Looks for the first occurred slice overlapping the off item that has no
                        // traffic presence and no request type.
                        var foundAuthRequest =
                            OccuredItems.FirstOrDefault(n =>
                                n.TrafficItem.IsPresent == false && n.RequestTypeID == 0 && n.Start < workItem.ProcessedEnd &&
                                n.End > workItem.ProcessedStart);
                        // For an off item 12:00–13:00 with FirstValue 15, the remaining length is
                        // 45 minutes. With no such slice, it becomes 12:15–13:00. With one
                        // starting at 12:05, it becomes 12:05–12:50. With one starting at 11:50
                        // (at or before the off start), it becomes 12:00–12:45.
                        if (foundAuthRequest == null)
                        {
                            beginExtended = extraMinutesFormerHour;
                        }
                        else if (foundAuthRequest.Start <= workItem.ProcessedStart)
                        {
                            beginExtended = TimeSpan.Zero;
                        }
                        else
                        {
                            beginExtended = foundAuthRequest.Start - workItem.ProcessedStart;
                            if (beginExtended > extraMinutesFormerHour) beginExtended = extraMinutesFormerHour;
                        }
                        workItem.ProcessedStart = workItem.ProcessedStart + beginExtended;
                        workItem.ProcessedEnd = workItem.ProcessedStart + workLength;
                        // The items just before and after the off item are resized to meet its new
                        // bounds, so the item list stays contiguous.
                        shiftItem.WorkItems[i - 1].ProcessedEnd = workItem.ProcessedStart;
                        shiftItem.WorkItems[i + 1].ProcessedStart = workItem.ProcessedEnd;
                    }
                }
            }
            else if (shiftItem.ShiftTypeID == 1 && shiftItem.FirstMandatoryIndex > -1)
            {
                // Same steps as the duty branch, but using the latter-hour allowance and the
                // mandatory block indices.
                var OccuredItems = new List<OccuredItem>();
                if (shiftItem.Traffics.Count != 0 || authorizedRequests.Count != 0)
                {
                    if (extraMinutesLatterHour > TimeSpan.Zero)
                    {

                        var firstExtended = TimeSpan.Zero;

                        DateTime? firstTime;

                        if (shiftItem.Traffics.Count > 0)
                        {
                            firstTime = shiftItem.Traffics[0].TrafficDate;
                            if (authorizedRequests.Count > 0)
                            {
                                var firstRequestTime = authorizedRequests.Min(n => n.Start);
                                if (firstTime > firstRequestTime)
                                    firstTime = firstRequestTime;
                            }
                        }
                        else
                        {
                            firstTime = authorizedRequests.Min(n => n.Start);
                        }



                        var firstDuty = shiftItem.WorkItems[shiftItem.FirstMandatoryIndex];
                        var lastDuty = shiftItem.WorkItems[shiftItem.LastMandatoryIndex];

                        firstExtended = (DateTime)firstTime - firstDuty.ProcessedStart;
                        // Unlike the duty branch, any non-zero difference is shifted here, without
                        // checking the Detail[240], Detail[241] or Detail[242] flags. The limits
                        // and the Detail[236] choice are the same.
                        if (firstExtended != TimeSpan.Zero)
                        {
                            if (firstExtended < TimeSpan.Zero)
                            {
                                if (firstExtended < -extraMinutesLatterHour)
                                    firstExtended = -extraMinutesLatterHour;
                                if (firstExtended <= lastDuty.ProcessedStart - lastDuty.ProcessedEnd)
                                    firstExtended = lastDuty.ProcessedStart - lastDuty.ProcessedEnd + new TimeSpan(0, 1, 0);
                            }
                            if (firstExtended > TimeSpan.Zero)
                            {
                                if (firstExtended > extraMinutesLatterHour)
                                {
                                    if ((bool)shiftItem.LawProfile.Detail[236])
                                        firstExtended = extraMinutesLatterHour;
                                    else firstExtended = TimeSpan.Zero;

                                }
                                if (firstExtended != TimeSpan.Zero)
                                {
                                    if (firstExtended >= firstDuty.ProcessedEnd - firstDuty.ProcessedStart)
                                        firstExtended = firstDuty.ProcessedEnd - firstDuty.ProcessedStart - new TimeSpan(0, 1, 0);
                                    if (firstExtended > shiftItem.ProcessedEnd - lastDuty.ProcessedEnd)
                                        firstExtended = shiftItem.ProcessedEnd - lastDuty.ProcessedEnd;
                                }
                            }


                            // The same neighbour adjustment as in the duty branch follows.
                            if (firstExtended != TimeSpan.Zero)
                            {
                                var prevItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedEnd == firstDuty.ProcessedStart);
                                if (prevItem != null)
                                    prevItem.ProcessedEnd += firstExtended;
                                firstDuty.ProcessedStart += firstExtended;
                                var overlapedWorkItems = shiftItem.WorkItems.Where(n => n.ProcessedStart >= firstDuty.ProcessedStart && n.ProcessedEnd < firstDuty.ProcessedEnd).ToList();
                                foreach (var workItem in overlapedWorkItems)
                                    shiftItem.WorkItems.Remove(workItem);
                                prevItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedEnd > firstDuty.ProcessedStart && n.ProcessedEnd < firstDuty.ProcessedEnd);
                                if (prevItem != null)
                                    prevItem.ProcessedEnd = firstDuty.ProcessedStart;


                                prevItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedStart == lastDuty.ProcessedEnd);
                                if (prevItem != null)
                                    prevItem.ProcessedStart += firstExtended;
                                lastDuty.ProcessedEnd += firstExtended;
                                overlapedWorkItems = shiftItem.WorkItems.Where(n => n.ProcessedEnd <= lastDuty.ProcessedEnd && n.ProcessedStart > lastDuty.ProcessedStart).ToList();
                                foreach (var workItem in overlapedWorkItems)
                                    shiftItem.WorkItems.Remove(workItem);
                                prevItem = shiftItem.WorkItems.FirstOrDefault(n => n.ProcessedStart < lastDuty.ProcessedEnd && n.ProcessedStart > lastDuty.ProcessedStart);
                                if (prevItem != null)
                                    prevItem.ProcessedStart = lastDuty.ProcessedEnd;

                                var item = shiftItem.WorkItems.FirstOrDefault(n => n.WorkTypeID == WorkType.Duty);
                                if (item != null)
                                {
                                    shiftItem.FirstDutyIndex = shiftItem.WorkItems.IndexOf(item);
                                    var lastItem = shiftItem.WorkItems.LastOrDefault(n => n.WorkTypeID == WorkType.Duty);
                                    if (lastItem != null)
                                        shiftItem.LastDutyIndex = shiftItem.WorkItems.IndexOf(lastItem);
                                }

                                // Here the last mandatory index is recomputed as well, since the
                                // mandatory block's end was moved.
                                item = shiftItem.WorkItems.FirstOrDefault(n => n.WorkTypeID == WorkType.Mandatory);
                                if (item != null)
                                {
                                    shiftItem.FirstMandatoryIndex = shiftItem.WorkItems.IndexOf(item);
                                    var lastItem = shiftItem.WorkItems.LastOrDefault(n => n.WorkTypeID == WorkType.Mandatory);
                                    if (lastItem != null)
                                        shiftItem.LastMandatoryIndex = shiftItem.WorkItems.IndexOf(lastItem);
                                }
                            }
                        }
                    }
                    // Builds the occurred slices exactly as in the duty branch.
                    DateTime? lastTime = null;
                    var containedOrderedTimes = authorizedRequests.SelectMany(n => new[] { n.Start, n.End }).Union(processedTraffics.SelectMany(n => new [] { n.Start, n.End })).OrderBy(n => n);
                    var authRequestsEnum = authorizedRequests.GetEnumerator();
                    var standardTimeEnum = processedTraffics.GetEnumerator();
                    standardTimeEnum.MoveNext();
                    var authRequestMoveNext = authRequestsEnum.MoveNext();
                    foreach (var d in containedOrderedTimes)
                    {
                        if (lastTime != null)
                        {
                            var occItem = new OccuredItem
                            {
                                Start = (DateTime)lastTime,
                                End = d,
                                TrafficItem = standardTimeEnum.Current
                            };
                            if (authRequestMoveNext && authRequestsEnum.Current.Start <= lastTime)
                            {
                                occItem.RequestTypeID = authRequestsEnum.Current.RequestTypeID;
                                occItem.RequestSubTypeID = authRequestsEnum.Current.RequestSubTypeID;

                            }
                            OccuredItems.Add(occItem);
                        }
                        lastTime = d;
                        if (standardTimeEnum.Current.End == d)
                        {
                            standardTimeEnum.MoveNext();

                        }
                        if (authRequestMoveNext && authRequestsEnum.Current.End == d)
                        {
                            authRequestMoveNext = authRequestsEnum.MoveNext();
                        }

                    }
                }
                for (var i = 0; i < shiftItem.WorkItems.Count; i++)
                {
                    var workItem = shiftItem.WorkItems[i];
                    if (workItem.WorkTypeID == WorkType.Off && workItem.FirstValue.HasValue && workItem.FirstValue.Value > 0)
                    {
                        // The off-item loop reuses extraMinutesLatterHour for each item's own
                        // allowance, with the same rules as the duty branch.
                        extraMinutesLatterHour = new TimeSpan(0, workItem.FirstValue.Value, 0);
                        var workLength = workItem.ProcessedEnd - workItem.ProcessedStart - extraMinutesLatterHour;
                        TimeSpan beginExtended;
                        var foundAuthRequest =
                            OccuredItems.FirstOrDefault(n =>
                                n.TrafficItem.IsPresent == false && n.RequestTypeID == 0 && n.Start < workItem.ProcessedEnd &&
                                n.End > workItem.ProcessedStart);
                        if (foundAuthRequest == null)
                        {
                            beginExtended = extraMinutesLatterHour;
                        }
                        else if (foundAuthRequest.Start <= workItem.ProcessedStart)
                        {
                            beginExtended = TimeSpan.Zero;
                        }
                        else
                        {
                            beginExtended = foundAuthRequest.Start - workItem.ProcessedStart;
                            if (beginExtended > extraMinutesLatterHour) beginExtended = extraMinutesLatterHour;
                        }
                        workItem.ProcessedStart = workItem.ProcessedStart + beginExtended;
                        workItem.ProcessedEnd = workItem.ProcessedStart + workLength;
                        shiftItem.WorkItems[i - 1].ProcessedEnd = workItem.ProcessedStart;
                        shiftItem.WorkItems[i + 1].ProcessedStart = workItem.ProcessedEnd;
                    }
                }

            }
        }
    }
}
