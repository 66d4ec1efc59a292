/*
 * Dialog for creating or editing one shift item, whose times are offsets from the start of a
 * multi-day schedule. The constructor splits the given item into a one-based start day and end day
 * with times of day, and binds the resulting view model. On OK the view model is checked, then
 * joined back into offset form and stored in ShiftItem, with a confirmation first when the edited
 * item had work items. DialogResult becomes true only after that, and false on cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class ShiftItemWindow : ChildWindow
    {
        private ShiftItemViewModel prvViewModel;
        public InternalShiftItem ShiftItem;

        public ShiftItemWindow(InternalShiftItem shiftItem, bool isNew)
        {
            InitializeComponent();
            if (shiftItem == null)
            {
                prvViewModel = new ShiftItemViewModel(true, 1, 1, DateTime.Today, null, false);
            }
            else
            {
                // Absolute end offset of the given item; e.g. Start 1.08:00 and Length 09:00 give
                // 1.17:00, whose Days of 1 becomes day index 2.
                TimeSpan dayLength = shiftItem.Start + shiftItem.Length;
                if (isNew)
                {
                    // A new item goes right after the given one: it starts where that item ends,
                    // with its start fixed and no end yet.
                    prvViewModel = new ShiftItemViewModel(false, dayLength.Days + 1, dayLength.Days + 1,
                        DateTime.Today + dayLength, null, false);
                }
                else
                {
                    prvViewModel = new ShiftItemViewModel(false, shiftItem.Start.Days + 1, dayLength.Days + 1,
                        DateTime.Today + shiftItem.Start, dayLength, shiftItem.WorkItems.Count > 0);
                }
            }
            DataContext = prvViewModel;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // A 24:00 end is stored as one day, so it passes this check.
            if (prvViewModel.ShiftItemEnd != null && prvViewModel.ShiftItemEnd.Value > TimeSpan.Zero)
            {
                // Start is compared with end only when both fall on the same day index.
                if (prvViewModel.ShiftItemStart == null ||
                    (prvViewModel.ShiftItemEndDay == prvViewModel.ShiftItemStartDay &&
                     prvViewModel.ShiftItemStart.Value.TimeOfDay >= prvViewModel.ShiftItemEnd.Value))
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ShiftTimeValueNotInRange);
                }
                else
                {
                    // E.g. start day 2 at 22:00 gives 1.22:00, and end day 3 at 06:00 gives
                    // 2.06:00, so Length is 08:00.
                    TimeSpan startTime = prvViewModel.ShiftItemStart.Value.TimeOfDay +
                                         new TimeSpan(prvViewModel.ShiftItemStartDay - 1, 0, 0, 0);
                    TimeSpan endTime = prvViewModel.ShiftItemEnd.Value +
                                       new TimeSpan(prvViewModel.ShiftItemEndDay - 1, 0, 0, 0);
                    ShiftItem = new InternalShiftItem()
                    {
                        Start = prvViewModel.ShiftItemStart.Value.TimeOfDay + new TimeSpan(prvViewModel.ShiftItemStartDay - 1, 0, 0, 0),
                        Length = (endTime - startTime),
                    };
                    if (prvViewModel.HasWorkItems)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.TheWorkDaysWorkItemsWillBeRemovedAreYouSure, TextResource.Resources.Warning,
                                             MessageBoxButtons.YesNo, n =>
                                                                          {
                                                                              // Only Yes closes the dialog; any other answer
                                                                              // leaves it open with ShiftItem already replaced.
                                                                              if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                                                              {
                                                                                  DialogResult = true;
                                                                              }
                                                                          });
                    }
                    else
                    {
                        DialogResult = true;
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterEndTime);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
