/*
 * Builds processed shift items for a user over a date range, works out whether a user is present
 * today, and lists the dates where a shift's work items collide with calendar days. Each method
 * first expands the user's work groups into shifts through ProcessShifts and then into shift
 * items. After that, calendar days, requests and law profiles are walked with enumerators that
 * move forward in step with the items, so each pass depends on the items being in time order. The
 * enumerators are passed by ref so that the helpers can advance them and the caller keeps their
 * position.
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
        public static List<ProcessedShiftItem> GetUserProcessShiftItems(int userID, DateTime start, DateTime end, bool applyFloatation = false)
        {
            ProcessDataSetTableAdapters.TrafficTableAdapter trafficAdapter = new ProcessDataSetTableAdapters.TrafficTableAdapter();

            // The adapter takes the end first and the start second, so the lambda swaps its
            // arguments. Each traffic time is cut down to the whole minute (for example 08:03:47
            // becomes 08:03:00) before Distinct is applied.
            Func<DateTime, DateTime, List<Traffic>> TrafficView = (s, e) =>
            {
                return trafficAdapter.GetTraffic(e, s, userID).Select(n =>
                {
                    return new Traffic
                    {
                        TrafficID = n.TrafficID,
                        TrafficTypeID = (TrafficType)n.TrafficeTypeID,
                        TrafficDate = new DateTime(n.Date.Ticks - (n.Date.Ticks % TimeSpan.TicksPerMinute))
                    };
                }).Distinct().ToList();
            };
            Settings setting = new Settings(userID);
            List<ProcessedShiftItem> pShiftItems;


            LawUtility lawUtility = new LawUtility(LawType.Ordinary);
            var calendarEnumerator = default(IEnumerator<CalendarDayItem>);
            var requestEnumerator = default(IEnumerator<ProcessedRequest>);

            // Both bounds are cut to midnight, so the time parts of the arguments are ignored.
            start = start.Date;
            end = end.Date;

            var employmentDate = ProcessUtility.GetEmploymentDate(userID);
            DateTime pStart = start, pEnd = end;
            // Work groups are loaded from one day before the range to one day after it, so that
            // shifts crossing midnight at either edge are found. The day before is skipped when
            // employment starts on the first day. Groups are reduced to each shift type's first
            // start and last end.
            var shifts = GroupOrder(ProcessWorkGroups(userID, employmentDate == pStart ? pStart : pStart.AddDays(-1), pEnd.AddDays(1)), n => n.ShiftTypeID).Select(n => new { ShiftTypeID = n.Key, ProcessedStartd = n.First().ProcessedStart, ProcessedEnd = n.Last().ProcessedEnd }).ToList();
            List<ProcessedShift> processedShifts;


            if (shifts.Count == 1)
            {
                // With a single shift type, the shift joins the previous period only when
                // employment or the group starts exactly at the range start. It joins the next
                // period when the group ends exactly at the range end. pStart and pEnd are passed
                // by ref and may be moved by ProcessShifts.
                processedShifts = ProcessShifts(userID, ref pStart, ref pEnd, shifts[0].ShiftTypeID, employmentDate == pStart || shifts[0].ProcessedStartd == pStart,
                    shifts[0].ProcessedEnd == pEnd, true);
            }
            else
            {
                processedShifts = new List<ProcessedShift>();
                for (int i = 0; i < shifts.Count; i++)
                {
                    bool appendToPrevious = false, appendToNext = false;
                    if (i == 0)
                    {
                        // The first group joins the previous period if it ends exactly at the
                        // range start; otherwise it does so only when employment began on the
                        // first day. The last group joins the next period only if it starts
                        // exactly at the range end. Middle groups join on both sides.
                        if (shifts[i].ProcessedEnd == pStart)
                            appendToPrevious = true;
                        else
                            appendToPrevious = employmentDate == start;
                    }
                    else if (i == shifts.Count - 1)
                    {
                        if (shifts[i].ProcessedStartd == pEnd)
                            appendToNext = true;
                    }
                    else
                    {
                        appendToPrevious = true;
                        appendToNext = true;
                    }
                    processedShifts.AddRange(ProcessShifts(userID, ref pStart, ref pEnd, shifts[i].ShiftTypeID, appendToPrevious, appendToNext, true));
                }
            }
            // Several processed shifts are merged through CheckShiftItems. A lone shift is
            // expanded directly, so at least one processed shift is expected here.
            if (processedShifts.Count > 1)
                pShiftItems = CheckShiftItems(processedShifts);
            else
                pShiftItems = GetProcessedShiftItems(processedShifts[0]).ToList();


            // The end is moved to the end of the last shift item and rounded up to the next
            // midnight. An end of 06:00 becomes 00:00 of the following day, while an end at
            // exactly midnight is kept.
            end = pShiftItems[pShiftItems.Count - 1].ProcessedEnd;
            if (end.TimeOfDay != TimeSpan.Zero)
                end = end.Date.AddDays(1);
            
            requestEnumerator = ProcessRequests(userID, start, end, lawUtility).GetEnumerator();
            // Every enumerator here is moved to its first element before use, because the helpers
            // read Current without advancing first.
            requestEnumerator.MoveNext();


            var workGroups = ProcessWorkGroups(userID, pShiftItems[0].ProcessedStart.Date, end);
            var calendarDays = ProcessCalendarDays(workGroups, null, userID, setting);
            // Two independent enumerators walk the same calendar sequence. One feeds
            // ProcessWorkItems for each item, and the other is passed to ApplyFloatation, so each
            // keeps its own position.
            calendarEnumerator = calendarDays.GetEnumerator(); //workItems
            var calendarDaysEnumerator = calendarDays.GetEnumerator(); //workItemsDuty
            calendarEnumerator.MoveNext();
            calendarDaysEnumerator.MoveNext();
            List<DateTime> calendarExcludedDates = new List<DateTime>();

            var lawProfiles = ProcessLaws(userID, workGroups, lawUtility, setting);
            IEnumerator<LawProfile> lawEnumerator = null;
            IEnumerator<LawProfile> lawEnumerator1 = null;
            // lawEnder stays true while lawEnumerator1 still has a current profile. Once the
            // profiles run out, the last profile reached is kept for every later item.
            bool lawEnder = false;
            if (lawProfiles != null)
            {
                lawEnumerator1 = lawProfiles.GetEnumerator();
                lawEnder = lawEnumerator1.MoveNext();

                lawEnumerator = lawProfiles.GetEnumerator();
                // lawEnumerator stays on the first profile unless ApplyFloatation advances it
                // through its ref parameter.
                lawEnumerator.MoveNext(); //Present
            }

            foreach (var shiftItem in pShiftItems)
            {

                if (lawProfiles != null)
                {
                    // Skips profiles that end at or before this item's start, so each item gets
                    // the first profile still in force when it begins.
                    while (lawEnder && shiftItem.ProcessedStart >= lawEnumerator1.Current.ProcessedEnd)
                        lawEnder = lawEnumerator1.MoveNext();

                    shiftItem.LawProfile = lawEnumerator1.Current;
                }

                shiftItem.Traffics = TrafficView(shiftItem.ProcessedStart, shiftItem.ProcessedEnd);

                try
                {
                    // The excluded-dates list is shared across all items, so dates found for
                    // earlier items stay visible to later ones. Exceptions pass through unchanged.
                    shiftItem.WorkItems = ProcessWorkItems(shiftItem, ref calendarDaysEnumerator, ref calendarExcludedDates);
                }
                catch (Exception)
                {
                    throw;
                }

                var shift = ProcessTraffics(shiftItem).ToList();

                // Floatation runs only when the current profile's detail flag at key 581 is true.
                // The request and calendar enumerators advance across items rather than being
                // reset for each one.
                if (lawEnumerator.Current != null && (bool)lawEnumerator.Current.Detail[581])
                    ApplyFloatation(shiftItem, shift, ref requestEnumerator, ref calendarEnumerator, ref lawEnumerator, lawUtility);
            }
            return pShiftItems;
        }
        public static UserTrafficInfo GetUserTrafficInfo(int userID, Alignment startAlign, Alignment endAlign)
        {
            UserTrafficInfo result = new UserTrafficInfo();
            DateTime start, end, presentDate;
            presentDate = DateTime.Today;
            // The window runs from yesterday to two days ahead, so shifts crossing midnight around
            // today are included. The work group covering today must exist, or First throws.
            start = presentDate.AddDays(-1);
            end = presentDate.AddDays(2);

            List<ProcessedWorkGroup> p = ProcessWorkGroups(userID, start, end);
            var groups = GroupOrder(p, n => n.ShiftTypeID).ToList();
            var present = p.First(n => n.ProcessedStart <= presentDate && n.ProcessedEnd >= presentDate);
            // For an irregular shift nothing is computed, and the result keeps its default values.
            if (present.ShiftTypeID != (byte)WorkGroupShiftType.IrregularShift)
            {
                List<ProcessedShiftItem> pShiftItems = null;


                if (groups.Count == 1)
                {
                    List<ProcessedShift> processedShifts;
                    processedShifts = ProcessShifts(userID, ref start, ref end, groups[0].Key, true, true, true);
                    // With one shift type, items are clipped to today and tomorrow.
                    pShiftItems = GetProcessedShiftItems(processedShifts, presentDate, presentDate.AddDays(1), false, false);
                }
                else if (groups.Count == 2)
                {
                    var pShift = groups[0].FirstOrDefault(n => n.ProcessedStart <= presentDate && n.ProcessedEnd >= presentDate);
                    if (pShift != null)
                    {
                        // When today falls in the first group, the first work group of the second
                        // group is dropped, and the shift is processed with the flag pattern
                        // false, true. Otherwise the first group's leading work group is dropped
                        // and the pattern is reversed.
                        p.Remove(groups[1].First());

                        var processedShifts = ProcessShifts(userID, ref start, ref end, pShift.ShiftTypeID, false, true, true);
                        pShiftItems = GetProcessedShiftItems(processedShifts, presentDate, end, false, true);
                    }
                    else
                    {
                        pShift = groups[1].FirstOrDefault(n => n.ProcessedStart <= presentDate && n.ProcessedEnd >= presentDate);
                        p.Remove(groups[0].First());

                        var processedShifts = ProcessShifts(userID, ref start, ref end, pShift.ShiftTypeID, true, false, true);
                        pShiftItems = GetProcessedShiftItems(processedShifts, presentDate, end, true, false);
                    }
                }
                else
                {
                    // Index 2 is removed before index 0 so that the earlier index stays valid.
                    // With work groups [a, b, c, d] this leaves [b, d], and p[0] becomes the
                    // original second group.
                    p.RemoveAt(2);
                    p.RemoveAt(0);
                    var processedShifts = ProcessShifts(userID, ref start, ref end, p[0].ShiftTypeID, true, true, true);
                    pShiftItems = GetProcessedShiftItems(processedShifts, presentDate, end, true, true);

                }

                LawUtility law = new LawUtility(LawType.Ordinary);
                var lawProfiles = ProcessLaws(userID, p, law, new Settings(userID));
                ProcessShifItems(userID, pShiftItems, null, lawProfiles, null, law, new Settings(userID), out List<TrafficItem> trafficItems);
                // Finds the item containing today, with the end excluded, after ProcessShifItems
                // has filled its traffics. Last is set only when there are at least two traffics,
                // so a single traffic fills First alone.
                var present1 = pShiftItems.First(n => n.ProcessedStart <= presentDate && n.ProcessedEnd > presentDate);
                result.UserID = userID;
                result.Count = (byte)present1.Traffics.Count;
                result.First = present1.Traffics.Count > 0 ? present1.Traffics[0].TrafficDate : (DateTime?)null;
                result.Last = present1.Traffics.Count > 1 ? present1.Traffics.Last().TrafficDate : (DateTime?)null;
                // Presence is worked out only for items with a shift item ID. -1 means out and 0
                // means present.
                if (present1.ShiftItemID != null)
                {
                    if (present1.Traffics.Count == 0)
                    {
                        result.Presence = -1; //out
                    }
                    else
                    {
                        if (!(bool)present1.LawProfile.Detail[570])
                        {
                            // Without the detail flag at key 570, presence is judged by parity.
                            // Three traffics give 3 % 2 == 1, which is present, and two give out.
                            result.Presence = present1.Traffics.Count % 2 == 1 ? 0 : -1;
                        }
                        else
                        {
                            TrafficType type = present1.Traffics.Last().TrafficTypeID;
                            // With the flag, the last traffic type decides. A lone traffic also
                            // counts as present for mission or vacation, but with more traffics
                            // only an enter or one of the two delay types counts.
                            if (present1.Traffics.Count == 1)
                                result.Presence = type == TrafficType.Enter ||
                                                  type == TrafficType.OrganizationDelay ||
                                                  type == TrafficType.TransportDelay ||
                                                  type == TrafficType.Mission ||
                                                  type == TrafficType.Vacation
                                    ? 0
                                    : -1;
                            else
                                result.Presence = type == TrafficType.Enter ||
                                                  type == TrafficType.OrganizationDelay ||
                                                  type == TrafficType.TransportDelay
                                    ? 0
                                    : -1;
                        }
                    }
                    if (result.Presence == -1)
                    {
                        // An out result can still be replaced by the value the request table gives
                        // for the current moment, when that value is not null.
                        var x = new ProcessDataSetTableAdapters.RequestTableAdapter().GetUserInVacationMission(DateTime.Now, userID);
                        if (x != null)
                            result.Presence = x.Value;
                    }
                }

            }

            return result;
        }

        public static List<DateTime> GetHolidayDutyConflict(ProcessedShift shift, int? userID, int? workGroupID)
        {
            List<DateTime> result = new List<DateTime>();
            List<ProcessedShiftItem> pShiftItems = GetProcessedShiftItems(shift).ToList();
            var firstItem = pShiftItems[0];
            List<ProcessedWorkGroup> workGroups;
            // The first item is dropped when the shift starts after it begins, leaving only items
            // that lie within the shift.
            if (shift.Start > firstItem.ProcessedStart)
                pShiftItems.RemoveAt(0);

            // The end is rounded up to the next midnight, in the same way as in
            // GetUserProcessShiftItems.
            DateTime end = pShiftItems[pShiftItems.Count - 1].ProcessedEnd;
            if (end.TimeOfDay != TimeSpan.Zero)
                end = end.Date.AddDays(1);

            // A given work group ID is turned into one work group spanning the whole item range.
            // Otherwise userID must be non-null, because .Value is read from it.
            if (workGroupID != null)
            {
                workGroups = new List<ProcessedWorkGroup>();
                workGroups.Add(new ProcessedWorkGroup
                {
                    WorkGroupID = workGroupID,
                    ProcessedStart = pShiftItems[0].ProcessedStart.Date,
                    ProcessedEnd = end
                });
            }
            else
            {
                workGroups = ProcessWorkGroups(userID.Value, pShiftItems[0].ProcessedStart.Date, end);
                // When the user's work groups mix shift types, no dates are computed, and a
                // one-element list holding 1 January of year 1 is returned.
                if (workGroups.GroupBy(n => n.ShiftTypeID).Count() > 1)
                    return new List<DateTime> { new DateTime(1, 1, 1) };
            }


            // No settings object is passed here, unlike in GetUserProcessShiftItems.
            var calendarDays = ProcessCalendarDays(workGroups, null, userID, null);
            var calendarEnumerator = calendarDays.GetEnumerator(); //workItems
            calendarEnumerator.MoveNext();

            foreach (var shiftItem in pShiftItems)
            {
                try
                {
                    // result is passed as the excluded-dates list, so the dates that
                    // ProcessWorkItems gathers for each item build up in it.
                    shiftItem.WorkItems = ProcessWorkItems(shiftItem, ref calendarEnumerator, ref result);
                }
                catch (Exception)
                {
                    throw;
                }

            }

            // The same date can be added for more than one item, so duplicates are removed before
            // returning.
            return result.Distinct().ToList();
        }




    }
}
