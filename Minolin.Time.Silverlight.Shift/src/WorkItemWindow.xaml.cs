/*
 * A dialog that adds a work item to a shift or edits an existing one. The constructor wraps the
 * shift, the optional work item (null when adding) and the periodical flag in a ViewModel that
 * becomes the DataContext. The ViewModel turns the item's offset from the shift start into a day
 * number plus a clock time for display. On OK these inputs are turned back into an absolute start
 * and end and checked against the shift bounds, a minimum end time, the chosen work type and
 * overlaps with sibling items. The result is stored as offsets from the shift start, either
 * updating the item in place or appending a new one.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class WorkItemWindow : ChildWindow
    {
        /// <summary>
        /// Dialog state created in the constructor; OKButton_Click reads and writes through it.
        /// </summary>
        ViewModel prvViewModel;

        public WorkItemWindow(InternalShiftItem shiftItem, InternalWorkItem workItem, bool isPeriodical)
        {
            InitializeComponent();
            prvViewModel = new ViewModel(shiftItem, workItem, isPeriodical);
            DataContext = prvViewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            TimeSpan start = TimeSpan.Zero;
            TimeSpan length = TimeSpan.Zero;
            if (!prvViewModel.WorkItemStart.HasValue)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseEnterWorkItemStartTime);
                return;
            }
            // Absolute start counted from day 1 at 00:00. Start day 2 at 07:30 gives 1 day 07:30,
            // which must not be earlier than the shift start.
            start = prvViewModel.WorkItemStart.Value.TimeOfDay.Add(new TimeSpan(prvViewModel.WorkItemStartDay - 1, 0, 0, 0));
            if (start < prvViewModel.ShiftItem.Start)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.InvalidWorkItemStartTime);
                return;
            }
            // Rejects a missing end and any end under 10 minutes past midnight, such as 00:05.
            if (!prvViewModel.WorkItemEnd.HasValue || prvViewModel.WorkItemEnd.Value.TotalMinutes < 10)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseEnterWorkItemEndTime);
                return;
            }
            // Absolute end. Day 1 with 24:00 (a one-day TimeSpan) gives 1 day 00:00, which is how
            // ViewModel shows an item ending at midnight.
            length = prvViewModel.WorkItemEnd.Value.Add(new TimeSpan(prvViewModel.WorkItemEndDay - 1, 0, 0, 0));
            // Rejects an end that is not after the start (this check is skipped when start is
            // zero). Also rejects an end past the shift end, meaning the absolute end minus the
            // shift start is greater than the shift length.
            if ((prvViewModel.WorkItemEnd.Value == TimeSpan.Zero) || ((start != TimeSpan.Zero) && (length <= start)) || ((length - prvViewModel.ShiftItem.Start) > prvViewModel.ShiftItem.Length))
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.InvalidWorkItemEndTime);
                return;
            }
            // Converts to the stored form: first Length = end − start, then Start becomes an
            // offset from the shift start. Example: shift start 06:00 and item 08:00–10:00 give
            // Start 02:00 and Length 02:00.
            length = length - start;
            start = start - prvViewModel.ShiftItem.Start;
            if (!prvViewModel.WorkTypeID.HasValue)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectWorkItemType);
                return;
            }

            // Ranges are treated as half-open, so touching items are allowed. An existing
            // 1:00–2:00 and a new 2:00–3:00 pass, because 2:00 > 2:00 is false. The item being
            // edited is left out of the check.
            if (prvViewModel.ShiftItem.WorkItems.Any(n => (n.Start < (start + length)) && ((n.Length + n.Start) > start) && n != prvViewModel.WorkItem))
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.WorkItemOverlapWithExisting);
                return;
            }

            if (prvViewModel.WorkItem != null)
            {
                // The work type is kept only as its converted color, looked up by the selected ID.
                // First throws if no work type has that ID.
                prvViewModel.WorkItem.Color = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == prvViewModel.WorkTypeID.Value).Color);
                prvViewModel.WorkItem.Start = start;
                prvViewModel.WorkItem.Length = length;
            }
            else
            {
                prvViewModel.ShiftItem.WorkItems.Add(new InternalWorkItem()
                {
                    Color = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == prvViewModel.WorkTypeID.Value).Color),
                    Start = start,
                    Length = length
                });
            }
            // Setting DialogResult closes the window. Each failed check above returns early and
            // leaves the window open.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxWorkTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }


    }

    public class ViewModel : NotifyPropertyChangedBase
    {
        public ViewModel(InternalShiftItem shiftItem, InternalWorkItem workItem, bool isPeriodical)
        {
            ShiftItem = shiftItem;
            WorkItem = workItem;
            IsPeriodical = isPeriodical;
            // Day numbers are TimeSpan.Days + 1. A shift starting at 22:00 with zero whole days
            // starts on day 1.
            WorkItemStartDay = shiftItem.Start.Days + 1;
            WorkItemEndDay = shiftItem.Start.Days + 1;
            // Min and Max are the first and last day numbers the shift covers.
            Min = shiftItem.Start.Days + 1;
            Max = (shiftItem.Start + shiftItem.Length).Days + 1;
            // A shift ending exactly at midnight keeps its end on the earlier day as 24:00. Start
            // 22:00 with length 26 h ends at 2 days 00:00, so Max is 3, then reduced to 2.
            if ((shiftItem.Start + shiftItem.Length).TotalMinutes % (24 * 60) == 0)
            {
                Max -= 1;
            }

            if (WorkItem != null)
            {
                // Rebuilds the item's absolute start. The clock part is put on today's date and
                // the whole days become the day number.
                TimeSpan temp = workItem.Start + shiftItem.Start;
                WorkItemStart = DateTime.Today + new TimeSpan(temp.Hours, temp.Minutes, 0);
                WorkItemStartDay = temp.Days + 1;
                temp = temp + WorkItem.Length;
                // An end exactly at midnight is shown as 24:00 on the previous day. An absolute
                // end of 1 day 00:00 becomes day 1 at 24:00, and OKButton_Click turns that back
                // into 1 day.
                if (temp.TotalMinutes % (24 * 60) == 0)
                {
                    WorkItemEndDay = temp.Days;
                    WorkItemEnd = new TimeSpan(1, 0, 0, 0);
                }
                else
                {
                    WorkItemEnd = new TimeSpan(temp.Hours, temp.Minutes, 0);
                    WorkItemEndDay = temp.Days + 1;
                }

                // The work type is recovered by color. First takes the first type whose converted
                // color matches and throws if none matches.
                WorkTypeID = GlobalData.WorkTypes.First(n => GlobalClass.ConvertColor(n.Color) == workItem.Color).WorkTypeID;

            }
        }

        public int WorkItemStartDay
        {
            get { return this.GetValue<int>("WorkItemStartDay"); }
            set { this.SetValue("WorkItemStartDay", value); }
        }
        public DateTime? WorkItemStart
        {
            get { return this.GetValue<DateTime?>("WorkItemStart"); }
            set { this.SetValue("WorkItemStart", value); }
        }

        public int WorkItemEndDay
        {
            get { return this.GetValue<int>("WorkItemEndDay"); }
            set { this.SetValue("WorkItemEndDay", value); }
        }
        public TimeSpan? WorkItemEnd
        {
            get { return this.GetValue<TimeSpan?>("WorkItemEnd"); }
            set { this.SetValue("WorkItemEnd", value); }
        }
        public byte? WorkTypeID
        {
            get { return this.GetValue<byte?>("WorkTypeID"); }
            set { this.SetValue("WorkTypeID", value); }
        }
        public InternalShiftItem ShiftItem { get; private set; }
        public InternalWorkItem WorkItem { get; private set; }
        public bool IsPeriodical
        {
            get { return this.GetValue<bool>("IsPeriodical"); }
            set { this.SetValue("IsPeriodical", value); }
        }

        public int Min
        {
            get { return this.GetValue<int>("Min"); }
            set { this.SetValue("Min", value); }
        }
        public int Max
        {
            get { return this.GetValue<int>("Max"); }
            set { this.SetValue("Max", value); }
        }
    }
}
