/*
 * Dialog that asks the user to pick a day and then one work item on that day, exposing the picks
 * through Index and WorkItem. The day list comes from weekday names for a weekly shift or ordinal
 * labels, one per shift day, otherwise. Choosing a day rebuilds the work item list from that day's
 * items, and choosing an item sets WorkItem by the same position. OK closes with a true result
 * only when both lists have a selection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using System.Linq;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class ShiftRemoveWindow : ChildWindow
    {
        private IList<Controls.IShiftDay> prvShiftDays;

        /// <summary>
        /// Zero-based position of the chosen day in the day list, or -1 when nothing is chosen.
        /// </summary>
        public int Index
        {
            get
            {
                return uxLengthComboBox.SelectedIndex;
            }
        }

        public IWorkItem WorkItem
        {
            get;
            private set;
        }

        private XmlToStringConverter prvXmlConverter = new XmlToStringConverter();

        public ShiftRemoveWindow(bool isWeekly, IList<IShiftDay> shiftDays)
        {
            this.InitializeComponent();
            this.prvShiftDays = shiftDays;
            List<NameIDPair> source;
            if (isWeekly)
            {
                source = ResourceUtility.CreateNameIDPair(this, "WeekDays", 1);
            }
            else
            {
                source = new List<NameIDPair>();
                // Labels count from 1 with the ID equal to the label, so day three gets ID 3 at
                // index 2.
                for (int i = 1; i <= shiftDays.Count; i++)
                {
                    source.Add(new NameIDPair(i,
                        LetterdNumber.Generate(i, LetteredNumberFormat.Ordinal)));
                }
            }

            uxLengthComboBox.ItemsSource = source;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxLengthComboBox.SelectedIndex == -1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterContent);
                return;
            }
            if (uxWorkTypeComboBox.SelectedIndex == -1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterContent);
                return;
            }

            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxLengthComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The day list's position is used directly as an index into prvShiftDays.
            var selecteDay = prvShiftDays[uxLengthComboBox.SelectedIndex];
            if (selecteDay != null)
            {
                var source = new List<string>();
                foreach (var item in selecteDay.GetWorkItems())
                {
                    var tmpId = (byte)item.Tag;
                    // First throws when no work type has the item's Tag as its ID.
                    var tmpWorkType = GlobalData.WorkTypes.First(n => n.WorkTypeID == tmpId);
                    source.Add(string.Format(TextResource.Resources.FromAToB,
                        prvXmlConverter.Convert(tmpWorkType.WorkTypeName, null, null, null),
                        item.Start.Hours.ToString("D2") + ":" + item.Start.Minutes.ToString("D2"),
                        item.End.Hours.ToString("D2") + ":" + item.End.Minutes.ToString("D2")));
                }
                uxWorkTypeComboBox.ItemsSource = source;
            }
            else
            {
                uxWorkTypeComboBox.ItemsSource = null;
                // Clearing WorkItem stops an item from an earlier day staying selected.
                WorkItem = null;
            }
        }

        private void uxWorkTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxWorkTypeComboBox.SelectedIndex == -1)
            {
                WorkItem = null;
                return;
            }
            var selectedDay = prvShiftDays[uxLengthComboBox.SelectedIndex];
            // This works because GetWorkItems yields items in the same order used to build the
            // display strings.
            WorkItem = selectedDay.GetWorkItems()[uxWorkTypeComboBox.SelectedIndex];
        }
    }
}
