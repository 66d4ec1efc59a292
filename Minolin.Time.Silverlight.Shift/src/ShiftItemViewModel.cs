/*
 * Holds the editable state of one shift item for a dialog: a start and an end time, each paired
 * with a one-based day index. The constructor turns a raw end offset into a time of day plus a
 * day, showing a midnight end as 24:00 of the earlier day. Most values are stored through the base
 * class's GetValue and SetValue by property name, while the start day, the start-enabled flag and
 * the work-item flag are plain auto-properties.
 */
using Solmevel.Silverlight;
using System;
namespace Minolin.Time.Silverlight.Shift
{
    public class ShiftItemViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Day indexes are one-based, and endTime may carry whole days; a null endTime leaves the
        /// end empty for the user to fill in.
        /// </summary>
        public ShiftItemViewModel(bool shiftItemstartEnabled, int startDayIndex, int endDayIndex, DateTime? startTime, TimeSpan? endTime, bool hasWorkItems)
        {
            ShiftItemStartEnabled = shiftItemstartEnabled;
            ShiftItemStartDay = startDayIndex;
            ShiftItemStart = startTime;
            ShiftItemEndDay = endDayIndex;
            if (endTime != null)
            {
                // An end exactly on midnight is shown as 24:00 of the previous day, so
                // ShiftItemEndDay is lowered by one; e.g. an end of 2.00:00 passed with day index
                // 3 becomes day 2 at 24:00.
                if (endTime.Value.TotalMinutes % (1440) == 0)
                {
                    ShiftItemEndDay--;
                    ShiftItemEnd = TimeSpan.FromDays(1);
                }
                else
                {
                    // Whole days are dropped, leaving only the time of day; e.g. 1.08:30 becomes
                    // 08:30, and ShiftItemEndDay keeps the day index the caller passed.
                    ShiftItemEnd = (DateTime.Today + endTime).Value.TimeOfDay;
                }
            }
            else
            {
                ShiftItemEnd = null;
            }
            HasWorkItems = hasWorkItems;
        }

        public DateTime? ShiftItemStart
        {
            get { return GetValue<DateTime?>("ShiftItemStart"); }
            set { SetValue<DateTime?>("ShiftItemStart", value); }
        }

        public TimeSpan? ShiftItemEnd
        {
            get { return GetValue<TimeSpan?>("ShiftItemEnd"); }
            set { SetValue<TimeSpan?>("ShiftItemEnd", value); }
        }

        public TimeSpan? MaximumStartValue
        {
            get { return GetValue<TimeSpan?>("MaximumStartValue"); }
            set { SetValue<TimeSpan?>("MaximumStartValue", value); }
        }

        public TimeSpan? MinimumStartValue
        {
            get { return GetValue<TimeSpan?>("MinimumStartValue"); }
            set { SetValue<TimeSpan?>("MinimumStartValue", value); }
        }

        public TimeSpan? MaximumEndValue
        {
            get { return GetValue<TimeSpan?>("MaximumEndValue"); }
            set { SetValue<TimeSpan?>("MaximumEndValue", value); }
        }

        public TimeSpan? MinimumEndValue
        {
            get { return GetValue<TimeSpan?>("MinimumEndValue"); }
            set { SetValue<TimeSpan?>("MinimumEndValue", value); }
        }
        public int ShiftItemStartDay { get; set; }
        public bool ShiftItemStartEnabled { get; set; }
        /// <summary>
        /// Set only by the constructor; the dialog reads it to ask for confirmation before
        /// accepting an edit.
        /// </summary>
        public bool HasWorkItems { get; private set; }

        public int ShiftItemEndDay
        {
            get { return GetValue<int>("ShiftItemEndDay"); }
            set { SetValue<int>("ShiftItemEndDay", value); }
        }
    }
}
