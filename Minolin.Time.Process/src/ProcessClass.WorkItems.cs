/*
 * These methods turn a user's stored schedule into processed time data. CheckTrafficValidity drops
 * clock events that come too soon after the one before, checks the order of the rest and stores
 * the result on the shift. ProcessWorkGroups and ProcessCalendarDays build one CalendarDayItem per
 * date, marking each as normal, holiday or suspended. ProcessWorkItems slices a shift into timed
 * work items and clears the work type wherever MustBeNulled says a day forbids it. It shares a
 * by-ref calendar-day enumerator with its caller, so shifts must be passed in time order, and it
 * updates the shift's first and last duty and mandatory indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SqlClient;

using Minolin.Time.Process.ProcessDataSetTableAdapters;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Returns and stores whether a shift's traffic list is usable. It first removes
        /// near-duplicate traffics, then checks either only the count or the order of traffic
        /// types, depending on flags 570 and 575 of the shift's law profile. An empty list passes
        /// every branch.
        /// </summary>
        public static bool CheckTrafficValidity(this ProcessedShiftItem shiftItem, Settings settings)
        {
            List<Traffic> duals = new List<Traffic>();
            // prev is moved on for every traffic, including ones already marked as duals, so a
            // chain collapses. With a 2-minute limit, traffics at 08:00, 08:01 and 08:02 leave
            // only 08:00: 08:01 is 1 minute after 08:00 and 08:02 is 1 minute after 08:01.
            Traffic prev = null;

            // While dual detection is off the limit stays 0, so the only traffics dropped are
            // those whose time equals or precedes the one before them in the list.
            double maxDual = 0;
            if (settings.IsDualTrafficDetectionAllowed)
            {
                maxDual = settings.MaxDualTrafficDuration;
            }

            foreach (Traffic traffic in shiftItem.Traffics)
            {
                if (prev != null)
                {
                    if ((traffic.TrafficDate - prev.TrafficDate).TotalMinutes <= maxDual)
                    {
                        duals.Add(traffic);
                    }
                }

                prev = traffic;
            }

            // The removal is kept out of the scan so that the collection is not changed while it
            // is being enumerated.
            foreach (Traffic traffic in duals)
            {
                shiftItem.Traffics.Remove(traffic);
            }

            bool result = true;

            // With flag 570 off, only the parity of the count matters. Three traffics fail and
            // four pass, whatever their types.
            if (!(bool)shiftItem.LawProfile.Detail[570])
            {
                // 570	قانون کارت زن

                if (shiftItem.Traffics.Count % 2 != 0)
                {
                    result = false;
                }
            }
            else
            {
                // With flag 575 on, each traffic's allowed types depend on its position in the
                // list and not on the traffic before it.
                if ((bool)shiftItem.LawProfile.Detail[575])
                {
                    // 575	با شروع کار فردا ارزش تعریفی متن زیر پاک شود.

                    for (int i = 0; i < shiftItem.Traffics.Count; i++)
                    {
                        TrafficType type = shiftItem.Traffics[i].TrafficTypeID;

                        if (type == TrafficType.General || type == TrafficType.Unknown)
                        {
                            result = false;
                            break;
                        }

                        // The first traffic may be anything except Exit, General or Unknown, so a
                        // delay type is accepted only in first place.
                        if (i == 0)
                        {
                            if (type == TrafficType.Exit)
                            {
                                result = false;
                                break;
                            }
                        }
                        else
                        {
                            // From the second traffic on, delay types always fail. Odd positions
                            // must not be Enter and even positions must not be Exit, Mission or
                            // Vacation. Enter, Exit, Enter, Mission passes, while Enter, Enter
                            // fails at position 1.
                            if (type == TrafficType.TransportDelay || type == TrafficType.OrganizationDelay)
                            {
                                result = false;
                                break;
                            }
                            else if ((i % 2 == 1 && type == TrafficType.Enter) || (i % 2 == 0 && (type == TrafficType.Exit || type == TrafficType.Mission || type == TrafficType.Vacation)))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Because of the toggle at the end of each pass, isEnter is true when the
                    // traffic being checked must not be an exit-like type and false when it must
                    // not be Enter. This lets the sequence start in either phase.
                    bool isEnter = false;

                    for (int i = 0; i < shiftItem.Traffics.Count; i++)
                    {
                        TrafficType type = shiftItem.Traffics[i].TrafficTypeID;

                        if (type == TrafficType.General || type == TrafficType.Unknown)
                        {
                            result = false;
                            break;
                        }

                        if (i != 0 && (type == TrafficType.TransportDelay || type == TrafficType.OrganizationDelay))
                        {
                            result = false;
                            break;
                        }

                        if (i == 0)
                        {
                            // An Enter or delay first traffic starts the sequence in the entered
                            // phase, and any other allowed type starts it in the exited phase. A
                            // first Exit gives false, which toggles to true, so the second traffic
                            // may not be Exit, Mission or Vacation.
                            isEnter = type == TrafficType.Enter || type == TrafficType.TransportDelay || type == TrafficType.OrganizationDelay;
                        }
                        else if ((!isEnter && type == TrafficType.Enter) || (isEnter && (type == TrafficType.Exit || type == TrafficType.Mission || type == TrafficType.Vacation)))
                        {
                            result = false;
                            break;
                        }

                        // Trace: Exit, Enter, Exit gives isEnter false, true, false, and each
                        // check passes. Exit, Exit fails at the second traffic because isEnter is
                        // then true.
                        isEnter = !isEnter;
                    }
                }
            }

            // The flag is written back so that later processing can read it without calling this
            // again.
            shiftItem.HasValidTraffics = result;
            return result;
        }

        /// <summary>
        /// Decides whether a work item's type must be cleared on a given calendar day. Suspended
        /// days always clear it. On holidays the result depends on the holiday type, the work type
        /// and law profile flags. Normal days and a null work type on a holiday give false.
        /// </summary>
        public static bool MustBeNulled(CalendarDayItem day, WorkType? workGroupType, List<DateTime> conflicts, LawProfile lawProfile)
        {
            bool mustBeNulled = false;

            if (day.Status == DayStatus.Holiday)
            {
                // Holiday type 1, type 2 and any other type follow the same pattern. Only the flag
                // consulted for an Off work type differs: 366, 356 or 376.
                if (day.HolidayTypeID == 1)
                {
                    // For Off, a null law profile gives false instead of reading the flag. The
                    // Mandatory branches read lawProfile without that check.
                    if (workGroupType == WorkType.Off)
                    {
                        // 366	در تعطیلات رسمی حداقل حالت در برنامه گروه کار خاموش باشد
                        // در این حالت کارکرد تعطیل محاسبه شود.
                        if (lawProfile != null && (bool)lawProfile.Detail[366])
                        {
                            mustBeNulled = true;
                        }
                    }
                    else if (workGroupType == WorkType.Duty)
                    {
                        // در شیفت نوبتکاری کارکرد محاسبه می شود
                        mustBeNulled = true;
                    }
                    else if (workGroupType == WorkType.Mandatory && (bool)lawProfile.Detail[143])
                    {
                        // 143 ثبت کارکرد اجباری در تقویم
                        // در تعطیلات رسمی درصورت ثبت ایام اجباری نمی تواند کارکرد در تعطیلی ثبت شود
                        mustBeNulled = true;
                    }
                }
                else if (day.HolidayTypeID == 2)
                {
                    if (workGroupType == WorkType.Off)
                    {
                        // 	356	در تعطیلات گشتی حداقل حالت در برنامه گروه کار خاموش باشد
                        // در این حالت کارکرد تعطیل محاسبه شود.
                        if (lawProfile != null && (bool)lawProfile.Detail[356])
                        {
                            mustBeNulled = true;
                        }
                    }
                    else if (workGroupType == WorkType.Duty)
                    {
                        // در شیفت نوبتکاری کارکرد محاسبه می شود
                        mustBeNulled = true;
                    }
                    else if (workGroupType == WorkType.Mandatory && (bool)lawProfile.Detail[143])
                    {
                        // 143 ثبت کارکرد اجباری در تقویم
                        // در تعطیلات گشتی درصورت ثبت ایام اجباری نمی تواند کارکرد در تعطیلی ثبت شود
                        mustBeNulled = true;
                    }
                }
                else
                {
                    if (workGroupType == WorkType.Off)
                    {
                        //376	در تعطیلات غیر رسمی حداقل حالت در برنامه گروه کار خاموش باشد
                        // در این حالت کارکرد تعطیل محاسبه شود.
                        if (lawProfile != null && (bool)lawProfile.Detail[376])
                        {
                            mustBeNulled = true;
                        }
                    }
                    else if (workGroupType == WorkType.Duty)
                    {
                        // در شیفت نوبتکاری کارکرد محاسبه می شود
                        mustBeNulled = true;
                    }
                    else if (workGroupType == WorkType.Mandatory && (bool)lawProfile.Detail[143])
                    {
                        // 143 ثبت کارکرد اجباری در تقویم
                        // در تعطیلات غیر رسمی درصورت ثبت ایام اجباری نمی تواند کارکرد در تعطیلی ثبت شود
                        mustBeNulled = true;
                    }
                }

                // For a Duty item on any holiday the day's start is appended whenever a list is
                // supplied. Repeated calls for the same day append it again.
                if (workGroupType == WorkType.Duty && conflicts != null)
                {
                    conflicts.Add(day.ProcessedStart);
                }
            }
            else if (day.Status == DayStatus.Suspend)
            {
                // A suspended day clears every work type, and it does not add anything to
                // conflicts.
                mustBeNulled = true;
            }

            return mustBeNulled;
        }

        /// <summary>
        /// Single-day form of ProcessWorkItems: it evaluates every work item against the one given
        /// day, even if the item runs past it. The returned items cover the shift without gaps, and
        /// untyped filler items are placed between stored rows.
        /// </summary>
        public static List<ProcessedWorkItem> ProcessWorkItems1(this ProcessedShiftItem shiftItem, CalendarDayItem cday)
        {
            List<ProcessedWorkItem> workItems = new List<ProcessedWorkItem>();
            ProcessedWorkItem workItem = null;

            // The conflicts gathered here stay local and are discarded when the method returns.
            List<DateTime> conflicts = new List<DateTime>();

            if (shiftItem.ShiftItemID.HasValue)
            {
                WorkItemTableAdapter adapter = new WorkItemTableAdapter();

                ProcessDataSet.WorkItemDataTable table = new ProcessDataSet.WorkItemDataTable();

                // IsTemporary is tri-state: true reads the user's temporary items, false reads the
                // work group's temporary items, and null reads the regular items, all keyed by
                // ShiftItemID.
                if (shiftItem.IsTemporary == true)
                {
                    table = adapter.GetUserTempWorkItemByTempShiftItemID(shiftItem.ShiftItemID.Value);
                }
                else if (shiftItem.IsTemporary == false)
                {
                    table = adapter.GetWorkGroupWorkItemByTempShiftItemID(shiftItem.ShiftItemID.Value);
                }
                else
                {
                    table = adapter.GetWorkItemByShiftItemID(shiftItem.ShiftItemID.Value);
                }

                DateTime start = shiftItem.ProcessedStart;
                // index is the minute offset from the shift start that has been covered so far.
                // Rows are used in the order the adapter returns them, and the gap logic expects
                // StartTime to rise.
                int index = 0;

                foreach (ProcessDataSet.WorkItemRow row in table)
                {
                    // Gap filler. For a shift starting at 08:00 with a first row at StartTime 60,
                    // an untyped item covers 08:00–09:00, and the row's item then starts at 09:00.
                    if (index < row.StartTime)
                    {
                        workItem = new ProcessedWorkItem()
                        {
                            ProcessedStart = start.AddMinutes(index),
                            ProcessedEnd = start.AddMinutes(row.StartTime)
                        };

                        workItems.Add(workItem);

                        index = row.StartTime;
                    }

                    workItem = new ProcessedWorkItem()
                    {
                        WorkTypeID = (WorkType)row.WorkTypeID,
                        ProcessedStart = start.AddMinutes(index),
                        ProcessedEnd = start.AddMinutes(index + row.Length),
                        FirstValue = !row.IsFirstValueNull() ? row.FirstValue : (int?)null,
                    };

                    var wt = workItem.WorkTypeID;
                    bool mustBeNulled = ProcessClass.MustBeNulled(cday, wt, conflicts, shiftItem.LawProfile);

                    if (mustBeNulled)
                    {
                        workItem.WorkTypeID = null;
                    }
                    else
                    {
                        if (workItem.WorkTypeID == WorkType.Duty)
                        {
                            // workItems.Count before the Add equals the list position the item is
                            // about to take. The first index is set only while it is still -1, so
                            // the caller must reset it for each shift.
                            if (shiftItem.FirstDutyIndex == -1)
                            {
                                shiftItem.FirstDutyIndex = workItems.Count;
                            }

                            shiftItem.LastDutyIndex = workItems.Count;
                        }
                        else if (workItem.WorkTypeID == WorkType.Mandatory)
                        {
                            if (shiftItem.FirstMandatoryIndex == -1)
                            {
                                shiftItem.FirstMandatoryIndex = workItems.Count;
                            }

                            shiftItem.LastMandatoryIndex = workItems.Count;
                        }
                    }

                    workItems.Add(workItem);

                    // For rows (60, 120) then (180, 60), index becomes 180 after the first row. No
                    // filler is needed, and the second item covers 11:00–12:00.
                    index = row.StartTime + row.Length;
                }

                // A ShiftItemID with no rows yields one untyped item spanning the whole shift.
                if (workItem == null)
                {
                    workItem = new ProcessedWorkItem()
                    {
                        ProcessedStart = shiftItem.ProcessedStart,
                        ProcessedEnd = shiftItem.ProcessedEnd,
                    };

                    workItems.Add(workItem);
                }
                else
                {
                    // If the last row ends before the shift does, an untyped item covers the
                    // remaining minutes up to the shift end.
                    if (workItem.ProcessedEnd != shiftItem.ProcessedEnd)
                    {
                        workItem = new ProcessedWorkItem()
                        {
                            ProcessedStart = start.AddMinutes(index),
                            ProcessedEnd = shiftItem.ProcessedEnd,
                        };

                        workItems.Add(workItem);
                    }
                }
            }
            else
            {
                // Without a ShiftItemID there is no schedule, so the whole shift becomes one
                // untyped item.
                workItem = new ProcessedWorkItem()
                {
                    ProcessedStart = shiftItem.ProcessedStart,
                    ProcessedEnd = shiftItem.ProcessedEnd,
                };

                workItems.Add(workItem);
            }

            return workItems;
        }

        /// <summary>
        /// Multi-day form. calendarDaysEnum is a struct enumerator, and ref keeps its advances
        /// visible to the caller, so the next shift resumes at the right day. An item that crosses
        /// a day boundary is split wherever the MustBeNulled outcome changes between days. Duty
        /// holidays are recorded in conflicts.
        /// </summary>
        public static List<ProcessedWorkItem> ProcessWorkItems(this ProcessedShiftItem shiftItem,
            ref List<CalendarDayItem>.Enumerator calendarDaysEnum, ref List<DateTime> conflicts)
        {
            List<ProcessedWorkItem> workItems = new List<ProcessedWorkItem>();
            ProcessedWorkItem workItem = null;

            if (shiftItem.ShiftItemID.HasValue)
            {
                WorkItemTableAdapter adapter = new WorkItemTableAdapter();

                ProcessDataSet.WorkItemDataTable table = new ProcessDataSet.WorkItemDataTable();

                if (shiftItem.IsTemporary == true)
                {
                    table = adapter.GetUserTempWorkItemByTempShiftItemID(shiftItem.ShiftItemID.Value);
                }
                else if (shiftItem.IsTemporary == false)
                {
                    table = adapter.GetWorkGroupWorkItemByTempShiftItemID(shiftItem.ShiftItemID.Value);
                }
                else
                {
                    table = adapter.GetWorkItemByShiftItemID(shiftItem.ShiftItemID.Value);
                }

                DateTime start = shiftItem.ProcessedStart;
                int index = 0;

                foreach (ProcessDataSet.WorkItemRow row in table)
                {
                    if (index < row.StartTime)
                    {
                        workItem = new ProcessedWorkItem()
                        {
                            ProcessedStart = start.AddMinutes(index),
                            ProcessedEnd = start.AddMinutes(row.StartTime),
                        };

                        workItems.Add(workItem);

                        index = row.StartTime;

                        // The enumerator is moved forward until the current day ends at or after
                        // the filler's end, so the next row is judged against the day it begins
                        // in. MoveNext's result is not checked here.
                        while (calendarDaysEnum.Current.ProcessedEnd < workItem.ProcessedEnd)
                        {
                            calendarDaysEnum.MoveNext();
                        }
                    }

                    workItem = new ProcessedWorkItem()
                    {
                        WorkTypeID = (WorkType)row.WorkTypeID,
                        ProcessedStart = start.AddMinutes(index),
                        ProcessedEnd = start.AddMinutes(index + row.Length),
                        FirstValue = !row.IsFirstValueNull() ? row.FirstValue : (int?)null,
                    };

                    DateTime processedEnd = workItem.ProcessedEnd;
                    WorkType? wt = workItem.WorkTypeID;

                    // The first verdict uses the day the enumerator currently holds. If a gap
                    // ended exactly at that day's end, this is still the earlier day, and the
                    // boundary loop below moves it on.
                    bool mustBeNulled = ProcessClass.MustBeNulled(calendarDaysEnum.Current, wt, conflicts, shiftItem.LawProfile);

                    if (mustBeNulled)
                    {
                        workItem.WorkTypeID = null;
                    }
                    else
                    {
                        if (workItem.WorkTypeID == WorkType.Duty)
                        {
                            if (shiftItem.FirstDutyIndex == -1)
                            {
                                shiftItem.FirstDutyIndex = workItems.Count;
                            }

                            shiftItem.LastDutyIndex = workItems.Count;
                        }
                        else if (workItem.WorkTypeID == WorkType.Mandatory)
                        {
                            if (shiftItem.FirstMandatoryIndex == -1)
                            {
                                shiftItem.FirstMandatoryIndex = workItems.Count;
                            }

                            shiftItem.LastMandatoryIndex = workItems.Count;
                        }
                    }

                    // Walks every day boundary inside the item. Example: a Duty item from 20:00 to
                    // 04:00 whose second day is a holiday starts as Duty. At boundary B the
                    // verdict becomes true, so 20:00–B is added as Duty and a new untyped piece
                    // starts at B.
                    while (calendarDaysEnum.Current.ProcessedEnd < processedEnd)
                    {
                        calendarDaysEnum.MoveNext();
                        var nowMustBeNulled = ProcessClass.MustBeNulled(calendarDaysEnum.Current, wt, conflicts, shiftItem.LawProfile);

                        if (mustBeNulled != nowMustBeNulled)
                        {
                            mustBeNulled = nowMustBeNulled;

                            if (mustBeNulled)
                            {
                                // When the item begins exactly at the new day's start, there is
                                // nothing before the boundary. The type is cleared in place, so no
                                // zero-length piece is added.
                                if (workItem.ProcessedStart == calendarDaysEnum.Current.ProcessedStart)
                                {
                                    workItem.WorkTypeID = null;
                                }
                                else
                                {
                                    // Closing the current piece at the day start and adding it
                                    // keeps the pieces contiguous. The new piece's end is set
                                    // later, when it is added.
                                    workItem.ProcessedEnd = calendarDaysEnum.Current.ProcessedStart;
                                    workItems.Add(workItem);

                                    workItem = new ProcessedWorkItem()
                                    {
                                        ProcessedStart = calendarDaysEnum.Current.ProcessedStart,
                                        WorkTypeID = null
                                    };
                                }
                            }
                            else
                            {
                                // Leaving a nulled stretch restores the original work type wt,
                                // again splitting at the day start unless the piece begins there.
                                if (workItem.ProcessedStart != calendarDaysEnum.Current.ProcessedStart)
                                {
                                    workItem.ProcessedEnd = calendarDaysEnum.Current.ProcessedStart;
                                    workItems.Add(workItem);

                                    workItem = new ProcessedWorkItem()
                                    {
                                        ProcessedStart = calendarDaysEnum.Current.ProcessedStart,
                                        WorkTypeID = wt
                                    };
                                }
                                else
                                {
                                    workItem.WorkTypeID = wt;
                                }

                                // The restored piece will be added at position workItems.Count, so
                                // its duty or mandatory index is recorded just as for an unsplit
                                // item.
                                if (workItem.WorkTypeID == WorkType.Duty)
                                {
                                    if (shiftItem.FirstDutyIndex == -1)
                                    {
                                        shiftItem.FirstDutyIndex = workItems.Count;
                                    }

                                    shiftItem.LastDutyIndex = workItems.Count;
                                }
                                else if (workItem.WorkTypeID == WorkType.Mandatory)
                                {
                                    if (shiftItem.FirstMandatoryIndex == -1)
                                    {
                                        shiftItem.FirstMandatoryIndex = workItems.Count;
                                    }

                                    shiftItem.LastMandatoryIndex = workItems.Count;
                                }
                            }
                        }
                    }

                    // Whatever piece is current at the end always runs to the row's end time, so
                    // every split piece ends at a day start and the last one ends at the row end.
                    workItem.ProcessedEnd = processedEnd;
                    workItems.Add(workItem);

                    index = row.StartTime + row.Length;
                }

                if (workItem == null)
                {
                    workItem = new ProcessedWorkItem()
                    {
                        ProcessedStart = shiftItem.ProcessedStart,
                        ProcessedEnd = shiftItem.ProcessedEnd,
                    };

                    workItems.Add(workItem);
                }
                else
                {
                    // The tail filler does not advance the enumerator. The loop after the row loop
                    // handles that for the whole shift.
                    if (workItem.ProcessedEnd != shiftItem.ProcessedEnd)
                    {
                        workItem = new ProcessedWorkItem()
                        {
                            ProcessedStart = start.AddMinutes(index),
                            ProcessedEnd = shiftItem.ProcessedEnd,
                        };

                        workItems.Add(workItem);
                    }
                }
            }
            else
            {
                workItem = new ProcessedWorkItem()
                {
                    ProcessedStart = shiftItem.ProcessedStart,
                    ProcessedEnd = shiftItem.ProcessedEnd,
                };

                workItems.Add(workItem);
            }

            // Skips each day that ends at or before the shift's end. For a shift ending at a day
            // boundary B, the enumerator is left on the day that starts at B. It stops silently if
            // the list runs out.
            while (calendarDaysEnum.Current.ProcessedEnd <= shiftItem.ProcessedEnd)
            {
                if (!calendarDaysEnum.MoveNext())
                {
                    break;
                }
            }

            return workItems;
        }

        /// <summary>
        /// Loads the user's work group rows for the range and lets ProcessIntervals build
        /// ProcessedWorkGroup items over start to end. The factory turns a null row into work group
        /// 0, not temporary, with shift type 1.
        /// </summary>
        public static List<ProcessedWorkGroup> ProcessWorkGroups(int userID, DateTime start, DateTime end)
        {
            ProcessedWorkGroupTableAdapter adapter = new ProcessedWorkGroupTableAdapter();

            return ProcessIntervals(
                    adapter.GetProcessedWorkGroup(start, end, userID),
                    start, end,
                    n => new ProcessedWorkGroup()
                    {
                        WorkGroupID = n == null ? 0 : n.WorkGroupID,
                        IsTemporary = n != null && n.IsTemporary,
                        ShiftTypeID = n == null ? (byte)1 : n.ShiftTypeID,
                    }
                )
                .ToList();

        }

        /// <summary>
        /// Builds one CalendarDayItem per date for every calendar interval of every work group, in
        /// iteration order. Each date is marked as a holiday when it matches the next holiday row
        /// and as suspended when the current employment interval is inactive.
        /// </summary>
        public static List<CalendarDayItem> ProcessCalendarDays(IEnumerable<ProcessedWorkGroup> workGroups,
            List<UserEmploymentStatusInterval> employmentStatusIntervals, int? userID, Settings settings)
        {
            // This is called before any CalendarDayItem is constructed in this call.
            CalendarDayItem.Reset();

            WorkGroupCalendarTableAdapter cadapter = new WorkGroupCalendarTableAdapter();
            CalendarDayTableAdapter dadapter = new CalendarDayTableAdapter();

            IEnumerable<ProcessedCalendar> calendars;
            ProcessDataSet.CalendarDayDataTable table;

            IEnumerator<ProcessDataSet.CalendarDayRow> tableEnum;

            List<CalendarDayItem> result = new List<CalendarDayItem>();

            IEnumerator<UserEmploymentStatusInterval> userEmploymentStatusEnumurator = null;

            if (employmentStatusIntervals != null)
            {
                userEmploymentStatusEnumurator = employmentStatusIntervals.GetEnumerator();
                // The enumerator is put on the first interval. After that it only moves forward,
                // across all work groups and calendars, so days must be visited in ascending date
                // order.
                userEmploymentStatusEnumurator.MoveNext();
            }

            DateTime processDate = DateTime.Today;

            bool nonHolidayIsFound;

            foreach (var wg in workGroups)
            {
                if (wg.WorkGroupID.HasValue)
                {
                    // The calendar factory maps a null row to a null CalendarID, and that value is
                    // passed on unchanged to the day query.
                    calendars = ProcessIntervals(cadapter.GetWorkGroupCalendar(wg.WorkGroupID.Value, wg.ProcessedStart, wg.ProcessedEnd),
                        wg.ProcessedStart, wg.ProcessedEnd,
                        n =>
                        {
                            return new ProcessedCalendar()
                            {
                                CalendarID = n == null ? (int?)null : n.CalendarID,
                            };

                        });

                    foreach (var cal in calendars)
                    {
                        table = dadapter.GetCalendarDay(cal.CalendarID, cal.ProcessedEnd, cal.ProcessedStart);

                        tableEnum = table.GetEnumerator();
                        // nonHolidayIsFound is true while a holiday row is still waiting to be
                        // matched. The rows are expected in ascending Date order.
                        nonHolidayIsFound = tableEnum.MoveNext();
                        processDate = cal.ProcessedStart;

                        CalendarDayItem day;

                        while (processDate < cal.ProcessedEnd)
                        {
                            day = null;

                            // Merge step. For an interval from the 1st to the 4th with one row
                            // dated the 2nd, the 1st is normal because it comes before the row,
                            // the 2nd is a holiday and uses up the row, and the 3rd is normal.
                            if ((!nonHolidayIsFound) || processDate < tableEnum.Current.Date)
                            {
                                day = new CalendarDayItem(processDate, userID, settings)
                                {
                                    HolidayTypeID = null,
                                    Status = DayStatus.Normal,
                                };
                            }
                            else
                            {
                                // The else branch takes any date not before the row's date, so a
                                // row dated at or before processDate is used here. StateCode gets
                                // the same HolidayTypeID value.
                                day = new CalendarDayItem(processDate, userID, settings)
                                {
                                    HolidayTypeID = tableEnum.Current.HolidayTypeID,
                                    StateCode = tableEnum.Current.HolidayTypeID,
                                    Status = DayStatus.Holiday
                                };

                                nonHolidayIsFound = tableEnum.MoveNext();
                            }


                            if (employmentStatusIntervals != null)
                            {
                                // The interval moves on only when its ProcessedEnd equals the date
                                // being built, at most one step per day. Interval ends must
                                // therefore fall exactly on dates this loop visits.
                                if (userEmploymentStatusEnumurator.Current.ProcessedEnd == processDate)
                                {
                                    userEmploymentStatusEnumurator.MoveNext();
                                }

                                // An inactive employment status overrides a holiday, and
                                // MustBeNulled then clears every work type for that day.
                                if (userEmploymentStatusEnumurator.Current.Status == false)
                                {
                                    day.Status = DayStatus.Suspend;
                                }
                            }

                            result.Add(day);

                            // The interval end is exclusive. An interval from the 1st to the 4th
                            // yields the 1st, 2nd and 3rd.
                            processDate = processDate.AddDays(1);
                        }
                    }
                }
                else
                {
                    // A work group without an ID stops the whole call, and days already built are
                    // discarded with the exception.
                    throw new InvalidOperationException("No workgroup");
                }
            }

            return result;
        }
    }
}
