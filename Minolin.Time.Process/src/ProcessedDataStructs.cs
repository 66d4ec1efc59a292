/*
 * Defines the data that comes out of time processing: a processed start/end interval, a shift
 * record built on it, and an occurrence of time that classifies itself into slices. The caller
 * fills an OccuredItem's context fields (work item, calendar day, traffic, shift, request) and its
 * Start/End first. Then one of the Add overloads appends a slice covering the whole span, and
 * Split carves pieces off a slice into new slices placed right after it, so the total time is
 * kept. The indexer, Count and enumeration all read that one ordered slice list, which only Add,
 * Split and Clear change.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Process
{
    /// <summary>
    /// A processed start/end pair; ProcessedShift inherits these two fields.
    /// </summary>
    public class ProcessedIntervalItem
    {
        /// <summary>
        /// Both fields are DateTime.MinValue until a caller sets them.
        /// </summary>
        public DateTime ProcessedStart, ProcessedEnd;
    }

    /// <summary>
    /// One occurrence of time (attendance or absence) and the list of classified slices made from
    /// it. The slices' ProcessedValue values are meant to add up to End - Start.
    /// </summary>
    public class OccuredItem : IEnumerable<OccuredItem.AppliedOccuredItem>
    {
        /// <summary>
        /// Ordered list of this occurrence's slices. AppliedOccuredItem.Split reaches it directly,
        /// since a nested class can see its parent's private members, and inserts new slices into
        /// it.
        /// </summary>
        private readonly List<AppliedOccuredItem> prvResults = new List<AppliedOccuredItem>();

        /// <summary>
        /// Context read by the classifying Add. Once the shift guard passes, that Add dereferences
        /// TrafficItem and WorkItem without null checks, so both must be set before calling it.
        /// </summary>
        public ProcessedWorkItem WorkItem;
        /// <summary>
        /// In MatchDay mode, and in any mode other than the two shift-matching modes, this day's
        /// LawProfile and Status drive the classification.
        /// </summary>
        public CalendarDayItem DayItem;
        public SpecialTimeItem SpecialTime;
        public TrafficItem TrafficItem;
        /// <summary>
        /// The span every new slice starts from. Add sets ProcessedValue to End - Start, so 08:00
        /// to 16:00 gives 8h, and an End before Start gives a negative value.
        /// </summary>
        public DateTime Start, End;
        public ProcessedShiftItem ShiftItem;
        /// <summary>
        /// Only checked against RequestType.Over, when presence falls outside any work item.
        /// </summary>
        public RequestType RequestTypeID;
        /// <summary>
        /// Passed to the hourly vacation and mission checks and often copied into RequestCode.
        /// </summary>
        public int RequestSubTypeID;

        /// <summary>
        /// Slices are in the order they were appended, and each split piece sits right after the
        /// slice it came from. A bad index throws as List indexing does.
        /// </summary>
        public AppliedOccuredItem this[int index]
        {
            get { return prvResults[index]; }
        }

        public int Count
        {
            get
            {
                return prvResults.Count;
            }
        }

        /// <summary>
        /// Removes only the slices. The context fields and Start/End stay as they are, so Add can
        /// be called again to reclassify.
        /// </summary>
        public void Clear()
        {
            prvResults.Clear();
        }

        /// <summary>
        /// Appends a slice with the given classification and skips every shift, traffic and rule
        /// check, so it never returns null.
        /// </summary>
        public AppliedOccuredItem Add(ProcessResultType result, ExtraWorkType ex, int? law = null)
        {
            // The new slice takes the whole occurrence span; Split later carves pieces out of it.
            AppliedOccuredItem ret = new AppliedOccuredItem(this) { ProcessedValue = End - Start, ProcessResultType = result, ExtraWorkType = ex, SubjectLaw = law };
            prvResults.Add(ret);
            return ret;
        }

        /// <summary>
        /// Classifies the whole span by presence, work type, day status and request. It returns
        /// null, and adds nothing, when there is no shift or the shift has no valid traffic.
        /// </summary>
        public AppliedOccuredItem Add(LawUtility utility, Settings settings)
        {
            // Callers must handle the null return, because no slice is added in that case.
            if (ShiftItem == null || !ShiftItem.HasValidTraffics)
                return null;
            // Any field a branch below does not set keeps its initial value: RequestCode and
            // SubjectLaw stay null, ExtraWorkType and ProcessResultType keep their defaults, and
            // Coefficient stays 1.
            AppliedOccuredItem ret = new AppliedOccuredItem(this) { ProcessedValue = End - Start };
            CalendarDayItem detCalendarItem = DayItem;
            // With either shift-matching mode, the rules come from the calendar day that owns the
            // shift rather than from the occurrence's own day.
            if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                detCalendarItem = ShiftItem.DayItem;
            else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                detCalendarItem = ShiftItem.DayItem;
            // Presence and absence are classified separately. Present time maps to worked types,
            // and absent time maps to leave, mission, shortfall or None.
            if (this.TrafficItem.IsPresent)
            {
                // A null WorkTypeID means the time lies outside any work item. The switch below
                // has no default, so an unlisted work type leaves the slice at its default result
                // type.
                if (WorkItem.WorkTypeID != null)
                {
                    switch (WorkItem.WorkTypeID)
                    {
                        // Present duty time is plain Duty, with no rule check.
                        case WorkType.Duty:
                            ret.ProcessResultType = ProcessResultType.Duty;
                            break;
                        case WorkType.Mandatory:
                            // Rule 140 decides whether mandatory work counts as its own type. When
                            // the rule is off, the work counts as extra and records 140 as the
                            // rule that caused it.
                            if ((bool)detCalendarItem.LawProfile.Detail[140])
                            {
                                ret.ProcessResultType = ProcessResultType.Mandatory;
                            }
                            else
                            {
                                ret.ProcessResultType = ProcessResultType.Extra;
                                ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                ret.SubjectLaw = 140;
                            }
                            break;
                        case WorkType.Over:
                            // Overtime works the same way as mandatory work, with rule 100 as the
                            // deciding rule.
                            if ((bool)detCalendarItem.LawProfile.Detail[100])
                            {
                                ret.ProcessResultType = ProcessResultType.Over;
                            }
                            else
                            {
                                ret.ProcessResultType = ProcessResultType.Extra;
                                ret.ExtraWorkType = ExtraWorkType.Over;
                                ret.SubjectLaw = 100;
                            }
                            break;
                        // Presence during off time is always extra of the Off kind, with no rule
                        // recorded.
                        case WorkType.Off:
                            ret.ProcessResultType = ProcessResultType.Extra;
                            ret.ExtraWorkType = ExtraWorkType.Off;
                            break;
                    }
                }
                else
                {
                    // Presence outside any work item counts as overtime only under an overtime
                    // request. Otherwise it is extra overtime with no rule recorded.
                    if (RequestTypeID == RequestType.Over)
                    {
                        // Keeps the overtime request's subtype as the slice's code.
                        ret.ProcessResultType = ProcessResultType.Over;
                        ret.RequestCode = RequestSubTypeID;
                    }
                    else
                    {
                        ret.ProcessResultType = ProcessResultType.Extra;
                        ret.ExtraWorkType = ExtraWorkType.Over;
                    }
                }
            }
            else
            {
                // Absence: each work type has its own order of tests for leave, mission and
                // shortfall.
                if (WorkItem.WorkTypeID != null)
                {
                    switch (WorkItem.WorkTypeID)
                    {
                        case WorkType.Mandatory:
                            // Mandatory absence is classified only under rule 143. When the rule
                            // is off, the slice keeps its default result type.
                            if ((bool)detCalendarItem.LawProfile.Detail[143])
                            {
                                // Vacation is tested before mission, so a vacation day or an
                                // hourly vacation request wins even when a mission also applies.
                                if (detCalendarItem.Status == DayStatus.Vacation || utility.IsHourlyVacation(RequestSubTypeID))
                                {
                                    // MatchDay needs no range test, because the rules already come
                                    // from the occurrence's own day.
                                    if (settings.DailyProcessType == DailyProcessType.MatchDay)
                                    {
                                        ret.ProcessResultType = ProcessResultType.Vacation;
                                        ret.RequestCode = RequestSubTypeID;
                                        ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                    }
                                    else if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                                    {
                                        // With shift-start matching, absence is only covered when
                                        // the shift starts in the day's half-open range
                                        // [ProcessedStart, ProcessedEnd). Otherwise it is a
                                        // shortfall. The end-matching branch tests the shift end
                                        // in the same way.
                                        if (ShiftItem.ProcessedStart >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedStart < detCalendarItem.ProcessedEnd)
                                        {
                                            ret.ProcessResultType = ProcessResultType.Vacation;
                                            if (utility.IsHourlyVacation(RequestSubTypeID))
                                                ret.RequestCode = RequestSubTypeID;
                                            else
                                                ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                            ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                        }
                                        else
                                        {
                                            ret.ProcessResultType = ProcessResultType.MandatoryLack;
                                        }
                                    }
                                    else
                                    {
                                        // This branch also covers any mode other than MatchDay and
                                        // MatchShiftItemStart. Unlike the start branch, it always
                                        // records RequestSubTypeID as the code.
                                        if (ShiftItem.ProcessedEnd >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedEnd < detCalendarItem.ProcessedEnd)
                                        {
                                            ret.ProcessResultType = ProcessResultType.Vacation;
                                            ret.RequestCode = RequestSubTypeID;
                                            ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                        }
                                        else
                                        {
                                            ret.ProcessResultType = ProcessResultType.MandatoryLack;
                                        }
                                    }
                                }
                                else if (detCalendarItem.Status == DayStatus.Mission || utility.IsHourlyMission(RequestSubTypeID))
                                {
                                    if (settings.DailyProcessType == DailyProcessType.MatchDay)
                                    {
                                        ret.ProcessResultType = ProcessResultType.MissionOut;
                                        ret.RequestCode = RequestSubTypeID;
                                        ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                    }
                                    else if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                                    {
                                        // Example: with a day range of 00:00 to the next 00:00, a
                                        // shift starting at 23:30 is covered and gives MissionOut.
                                        // A shift starting exactly at the next 00:00 falls outside
                                        // the half-open range and gives MandatoryLack.
                                        if (ShiftItem.ProcessedStart >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedStart < detCalendarItem.ProcessedEnd)
                                        {
                                            ret.ProcessResultType = ProcessResultType.MissionOut;
                                            if (utility.IsHourlyMission(RequestSubTypeID))
                                                ret.RequestCode = RequestSubTypeID;
                                            else
                                                ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                            ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                        }
                                        else
                                        {
                                            ret.ProcessResultType = ProcessResultType.MandatoryLack;
                                        }
                                    }
                                    else
                                    {
                                        if (ShiftItem.ProcessedEnd >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedEnd < detCalendarItem.ProcessedEnd)
                                        {
                                            ret.ProcessResultType = ProcessResultType.MissionOut;
                                            ret.RequestCode = RequestSubTypeID;
                                            ret.ExtraWorkType = ExtraWorkType.Mandatory;
                                        }
                                        else
                                        {
                                            ret.ProcessResultType = ProcessResultType.MandatoryLack;
                                        }
                                    }
                                }
                                else ret.ProcessResultType = ProcessResultType.MandatoryLack;
                            }
                            break;
                        // Duty absence checks no rule. It tests in this order: vacation day,
                        // hourly vacation, mission day, hourly mission, and otherwise Lack.
                        // Mission here gives MissionIn rather than MissionOut.
                        case WorkType.Duty:
                            if (detCalendarItem.Status == DayStatus.Vacation)
                            {
                                if (settings.DailyProcessType == DailyProcessType.MatchDay)
                                {
                                    ret.ProcessResultType = ProcessResultType.Vacation;
                                    ret.RequestCode = RequestSubTypeID;
                                }
                                else if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                                {
                                    if (ShiftItem.ProcessedStart >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedStart < detCalendarItem.ProcessedEnd)
                                    {
                                        ret.ProcessResultType = ProcessResultType.Vacation;
                                        // An hourly leave keeps its own code. A daily leave takes
                                        // the daily code recorded on the shift.
                                        if (utility.IsHourlyVacation(RequestSubTypeID))
                                            ret.RequestCode = RequestSubTypeID;
                                        else
                                            ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                    }
                                    else
                                    {
                                        ret.ProcessResultType = ProcessResultType.Lack;
                                    }
                                }
                                else
                                {
                                    // End matching on a vacation day always takes the shift's
                                    // daily code, even for an hourly request.
                                    if (ShiftItem.ProcessedEnd >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedEnd < detCalendarItem.ProcessedEnd)
                                    {
                                        ret.ProcessResultType = ProcessResultType.Vacation;
                                        ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                    }
                                    else
                                    {
                                        ret.ProcessResultType = ProcessResultType.Lack;
                                    }
                                }
                            }
                            else if (utility.IsHourlyVacation(RequestSubTypeID))
                            {
                                ret.ProcessResultType = ProcessResultType.Vacation;
                                ret.RequestCode = RequestSubTypeID;
                            }
                            else if (detCalendarItem.Status == DayStatus.Mission)
                            {
                                if (settings.DailyProcessType == DailyProcessType.MatchDay)
                                {
                                    ret.ProcessResultType = ProcessResultType.MissionIn;
                                    ret.RequestCode = RequestSubTypeID;
                                }
                                else if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                                {
                                    if (ShiftItem.ProcessedStart >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedStart < detCalendarItem.ProcessedEnd)
                                    {
                                        ret.ProcessResultType = ProcessResultType.MissionIn;
                                        if (utility.IsHourlyMission(RequestSubTypeID))
                                            ret.RequestCode = RequestSubTypeID;
                                        else
                                            ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                    }
                                    else
                                    {
                                        ret.ProcessResultType = ProcessResultType.Lack;
                                    }
                                }
                                else
                                {
                                    if (ShiftItem.ProcessedEnd >= detCalendarItem.ProcessedStart && ShiftItem.ProcessedEnd < detCalendarItem.ProcessedEnd)
                                    {
                                        ret.ProcessResultType = ProcessResultType.MissionIn;
                                        ret.RequestCode = ShiftItem.DailyRequestSubTypeID;
                                    }
                                    else
                                    {
                                        ret.ProcessResultType = ProcessResultType.Lack;
                                    }
                                }
                            }
                            else if (utility.IsHourlyMission(RequestSubTypeID))
                            {
                                ret.ProcessResultType = ProcessResultType.MissionIn;
                                ret.RequestCode = RequestSubTypeID;
                            }
                            else
                            {
                                ret.ProcessResultType = ProcessResultType.Lack;
                            }
                            break;
                        // Absence during overtime time is not a shortfall. Only an hourly mission
                        // turns it into counted time.
                        case WorkType.Over:
                            if (utility.IsHourlyMission(RequestSubTypeID))
                            {
                                ret.ProcessResultType = ProcessResultType.MissionOut;
                                ret.RequestCode = RequestSubTypeID;
                            }
                            else
                            {
                                ret.ProcessResultType = ProcessResultType.None;
                            }
                            break;
                        // Absence during off time is neither worked nor missing.
                        case WorkType.Off:
                            ret.ProcessResultType = ProcessResultType.None;
                            break;
                    }
                }
                else
                {
                    // Absence outside any work item is treated the same as absence during overtime
                    // time.
                    if (utility.IsHourlyMission(RequestSubTypeID))
                    {
                        ret.ProcessResultType = ProcessResultType.MissionOut;
                        ret.RequestCode = RequestSubTypeID;
                    }
                    else
                    {
                        ret.ProcessResultType = ProcessResultType.None;
                    }
                }
            }
            // The returned slice is the instance held in the list, so the caller can Split it
            // straight away.
            prvResults.Add(ret);
            return ret;
        }

        /// <summary>
        /// Split inserts into this same list, so calling Split while enumerating makes the next
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator<AppliedOccuredItem> GetEnumerator()
        {
            return prvResults.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return prvResults.GetEnumerator();
        }

        /// <summary>
        /// One classified piece of an occurrence. It holds a back reference to its parent, and
        /// Split uses that reference to insert the new slice next to this one.
        /// </summary>
        public class AppliedOccuredItem
        {
            /// <summary>
            /// Starts at zero. Add and Split always set the value, so a slice made only with the
            /// constructor keeps zero.
            /// </summary>
            private TimeSpan prvTime = new TimeSpan();
            public readonly OccuredItem OccuredItem;
            public ProcessResultType ProcessResultType;
            /// <summary>
            /// In the classifying Add this is 140 or 100 when the rule made the slice extra, and
            /// null otherwise.
            /// </summary>
            public int? SubjectLaw;
            public ExtraWorkType ExtraWorkType;
            /// <summary>
            /// Null unless a branch copies a request subtype or the shift's daily code into it.
            /// </summary>
            public int? RequestCode;
            public TimeSpan ProcessedValue
            {
                get { return prvTime; }
                set { prvTime = value; }
            }
            /// <summary>
            /// Nothing in this file changes it, and Split does not copy it, so each split piece
            /// starts at 1.
            /// </summary>
            public float Coefficient = 1f;

            /// <summary>
            /// Only stores the parent and does not add itself to the parent's list. Add and Split
            /// do the inserting.
            /// </summary>
            public AppliedOccuredItem(OccuredItem parent)
            {
                this.OccuredItem = parent;
            }

            /// <summary>
            /// Moves value out of this slice into a new slice inserted right after it, so the total
            /// stays the same. For example, splitting 2h off 8h leaves 6h here and 2h in the new
            /// slice. value is not checked and can make this slice negative.
            /// </summary>
            public AppliedOccuredItem Split(TimeSpan value, ProcessResultType result, ExtraWorkType ex, int? requestCode, int? law)
            {
                ProcessedValue -= value;
                // The new slice shares the same parent. Its result type, extra kind, code and rule
                // come only from the arguments, not from this slice.
                AppliedOccuredItem ret = new AppliedOccuredItem(this.OccuredItem) { ProcessedValue = value, ProcessResultType = result, ExtraWorkType = ex, SubjectLaw = law, RequestCode = requestCode };
                // IndexOf finds this slice by reference. The slice must still be in its parent's
                // list, or the index is -1 and the new slice is inserted at the front.
                this.OccuredItem.prvResults.Insert(this.OccuredItem.prvResults.IndexOf(this) + 1, ret);
                return ret;
            }
        }
    }

    /// <summary>
    /// A shift record. Its nullable Start and End are separate from the inherited, non-nullable
    /// ProcessedStart and ProcessedEnd.
    /// </summary>
    public class ProcessedShift : ProcessedIntervalItem
    {
        public byte ShiftTypeID;
        public int? ShiftID;
        public DateTime? Start;
        public DateTime? End;
        public int Offset;
        public byte Precedence;
    }
}
