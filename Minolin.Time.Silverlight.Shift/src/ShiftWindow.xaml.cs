/*
 * Runs a child window for creating or editing a shift: a list of workday items, each holding
 * colored work items whose colors map to work types. The view model and the uxShift control hold
 * the editing state, and uxShift_SelectionChanged stores the picked workday and work item in two
 * fields that the edit, remove, apply and duplicate handlers then act on. When the control loads,
 * an existing shift is copied into it. On OK the control's items are validated, converted back
 * into service objects and sent through one ShiftServiceClient, whose completed handlers close the
 * window with DialogResult true on success. Toggling IsPeriodical switches the control between a
 * day-labelled, non-periodical layout and a week-labelled, periodical one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using static Solmevel.Silverlight.Extension;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.TextResource;
using ShiftServiceReference = Minolin.Time.Silverlight.General.ShiftServiceReference;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class ShiftWindow : ChildWindow
    {
        #region Properties

        /// <summary>
        /// Created in the constructor around uxShift and set as LayoutRoot's DataContext, so
        /// bindings and the handlers below read and write the same instance.
        /// </summary>
        public ShiftWindowViewModel ViewModel { get; private set; }
        /// <summary>
        /// Last workday reported by uxShift_SelectionChanged; set when either a workday or a work
        /// item is picked, and null until the first selection.
        /// </summary>
        InternalShiftItem prvSelectedShiftItem = null;
        /// <summary>
        /// Last work item reported by uxShift_SelectionChanged; reset to null whenever a workday
        /// alone is selected, which is how the apply and remove handlers tell the two kinds of
        /// selection apart.
        /// </summary>
        InternalWorkItem prvSelectedWorkItem = null;
        /// <summary>
        /// One client for the window's lifetime; its three completed events are subscribed once in
        /// the constructor, so every Add, Edit and EditWithoutProcess call reports back to the
        /// handlers below.
        /// </summary>
        private ShiftServiceReference.ShiftServiceClient prvShiftServiceClient = new ShiftServiceReference.ShiftServiceClient();
        #endregion
        #region Constructor

        /// <summary>
        /// shift is null for a new shift; otherwise it is only stored here and copied into the form
        /// in uxShift_ControlLoaded.
        /// </summary>
        public ShiftWindow(ShiftServiceReference.Shift shift)
        {
            InitializeComponent();
            this.ViewModel = new ShiftWindowViewModel(uxShift);
            // The work group choice is enabled only when the current user's RoleID is 4; the same
            // test decides in uxOKButton_Click whether edited work groups are sent.
            ViewModel.WorkGroupEnabled = GlobalData.CurrentUser.RoleID == 4;
            #region Add Shift Completed
            prvShiftServiceClient.AddShiftCompleted += new EventHandler<AddShiftCompletedEventArgs>(prvShiftServiceClient_AddShiftCompleted);
            #endregion
            #region Edit Shift Completed
            prvShiftServiceClient.EditShiftCompleted += new EventHandler<EditShiftCompletedEventArgs>(prvShiftServiceClient_EditShiftCompleted);
            #endregion
            #region Edit Shift Without Process Completed
            prvShiftServiceClient.EditShiftWithoutProcessCompleted += new EventHandler<EditShiftWithoutProcessCompletedEventArgs>(PrvShiftServiceClient_EditShiftWithoutProcessCompleted);
            #endregion
            // Subscribed before Shift is assigned and before the control loads, so an IsPeriodical
            // change made while loading an existing shift can already reach
            // ViewModel_PropertyChanged.
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            LayoutRoot.DataContext = this.ViewModel;
            this.ViewModel.Shift = shift;

        }



        /// <summary>
        /// Keeps uxShift's layout in step with IsPeriodical: true gives ShiftTypeID 1 with week
        /// labels, false gives ShiftTypeID 0 with day labels and seven 24-hour workdays. When any
        /// workday already holds work items, the switch waits for a Yes in a confirmation box.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ShiftWindowViewModel vm = sender as ShiftWindowViewModel;
            if (e.PropertyName == "IsPeriodical")
            {
                if (vm.IsPeriodical == true)
                {
                    if (uxShift.ShiftTypeID != 1)
                    {
                        // Confirmation is asked only when work items exist; an empty layout is
                        // switched at once.
                        if (uxShift.ShiftItems.Any(n => n.WorkItems.Count > 0))
                        {
                            SolmevelMessageBox.Show("تغیرات شما حذف خواهد شد، آیا اطمینان دارید؟", "", MessageBoxButtons.YesNo, n =>
                            {
                                if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    uxShift.ShiftTypeID = 1;
                                    uxShift.LabelType = LabelType.Week;
                                }
                                else
                                {
                                    // Declining restores the flag; should that raise the event
                                    // again with uxShift still at ShiftTypeID 0 and work items
                                    // present, the else-if branch below does nothing.
                                    this.ViewModel.IsPeriodical = false;
                                }
                            });
                        }
                        else
                        {
                            uxShift.ShiftTypeID = 1;
                            uxShift.LabelType = LabelType.Week;
                        }
                    }
                }
                else
                {
                    if (uxShift.ShiftTypeID != 0)
                    {
                        if (uxShift.ShiftItems.Any(n => n.WorkItems.Count > 0))
                        {
                            SolmevelMessageBox.Show("تغیرات شما حذف خواهد شد، آیا اطمینان دارید؟", "", MessageBoxButtons.YesNo, n =>
                            {
                                if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    uxShift.ShiftTypeID = 0;
                                    uxShift.LabelType = LabelType.Day;
                                    for (int i = 0; i < 7; i++)
                                    {
                                        // Day i covers i×24h to (i+1)×24h; for i = 3 that is Start
                                        // 72h with Length 24h.
                                        uxShift.ShiftItems.Add(new InternalShiftItem { Start = new TimeSpan(i * 24, 0, 0), Length = new TimeSpan(24, 0, 0) });
                                    }
                                }
                                else
                                {
                                    // Declining restores the flag; re-entering with ShiftTypeID
                                    // still 1 falls through every branch.
                                    this.ViewModel.IsPeriodical = true;
                                }
                            });
                        }
                        else
                        {
                            uxShift.ShiftTypeID = 0;
                            uxShift.LabelType = LabelType.Day;
                            for (int i = 0; i < 7; i++)
                            {
                                uxShift.ShiftItems.Add(new InternalShiftItem { Start = new TimeSpan(i * 24, 0, 0), Length = new TimeSpan(24, 0, 0) });
                            }
                        }
                    }
                    else if (!uxShift.ShiftItems.Any(n => n.WorkItems.Count > 0))
                    {
                        // Already at ShiftTypeID 0 and no work items anywhere, so the seven
                        // workdays are appended without asking.
                        uxShift.ShiftTypeID = 0;
                        uxShift.LabelType = LabelType.Day;
                        for (int i = 0; i < 7; i++)
                        {
                            uxShift.ShiftItems.Add(new InternalShiftItem { Start = new TimeSpan(i * 24, 0, 0), Length = new TimeSpan(24, 0, 0) });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completion of EditShiftWithoutProcessAsync. All three completions handle the outcome the
        /// same way: the busy indicator is hidden first, a succeeded result closes the window with
        /// DialogResult true, a failed one shows the resource text keyed by the ErrorType name, and
        /// a transport error shows the connection message.
        /// </summary>
        private void PrvShiftServiceClient_EditShiftWithoutProcessCompleted(object sender, EditShiftWithoutProcessCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.DialogResult = true;
                }
                else
                {
                    // The ErrorType enum name doubles as the resource key;
                    // ResourceManager.GetString returns null when no resource has that name.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// Completion of EditShiftAsync, reached when the user answered Yes to running the process.
        /// </summary>
        private void prvShiftServiceClient_EditShiftCompleted(object sender, EditShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// Completion of AddShiftAsync; the server's Value string carries the new shift's ID.
        /// </summary>
        private void prvShiftServiceClient_AddShiftCompleted(object sender, AddShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Int32.Parse throws FormatException if Value is not an integer; ShiftID is
                    // assigned before DialogResult closes the window.
                    ViewModel.ShiftID = Int32.Parse(e.Result.Value);
                    this.DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        #endregion
        #region Events
        #region OK Button Click


        /// <summary>
        /// Validates the form, collecting every failed rule into valErrors instead of stopping at
        /// the first. Only if none fail are uxShift's items converted into service objects and
        /// sent: AddShiftAsync when ShiftID is not positive, otherwise one of the two edit calls
        /// chosen by the user.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            var blue = Colors.Blue;
            var red = Colors.Red;
            var valErrors = new List<string>();
            // A new shift gets its object here so the trimmed name has somewhere to go; the name
            // is written even when other checks fail.
            if (this.ViewModel.Shift == null)
            {
                this.ViewModel.Shift = new ShiftServiceReference.Shift();
            }

            if (!this.ViewModel.OrganizationID.HasValue)
            {
                valErrors.Add(TextResource.Resources.PleaseSelectOrganization);
            }
            if (this.ViewModel.ShiftName == null || this.ViewModel.ShiftName.Trim() == string.Empty)
            {
                valErrors.Add(TextResource.Resources.PleaseEnterShiftName);
            }
            else
            {
                this.ViewModel.Shift.ShiftName = this.ViewModel.ShiftName.Trim();
            }
            if (uxShift.ShiftItems.Count == 0)
            {
                valErrors.Add(TextResource.Resources.PleaseFillTheShift);
            }

            // WorkGroups is filled in uxShift_ControlLoaded, so this check needs the control to
            // have loaded.
            if (!ViewModel.WorkGroups.Any(n => n.IsSelected))
            {
                valErrors.Add(TextResource.Resources.PleaseSelectWorkGroup);
            }

            // Each blue work item, after its workday's items are sorted by Start, must sit
            // directly between two red items.
            if (uxShift.ShiftItems.Any(n => n.WorkItems.Any(m => m.Color == blue)))
            {
                bool trueOrFalse = true;
                foreach (var item in uxShift.ShiftItems)
                {
                    // Sorting by Start makes neighbors by index neighbors in time; the rule is
                    // checked within each workday only, not across days.
                    var work = item.WorkItems.OrderBy(z => z.Start).ToList();
                    foreach (var index in work.AllIndexOf(m => m.Color == blue))
                    {

                        // A blue item at either end lacks a neighbor on one side. For example,
                        // red, blue, red passes; blue, red fails at index 0; red, blue, green
                        // fails on the right neighbor.
                        if (index == 0 || index == work.Count - 1)
                        {
                            trueOrFalse = false;
                            break;
                        }
                        if (work[index - 1].Color != red || work[index + 1].Color != red)
                        {
                            trueOrFalse = false;
                            break;
                        }
                    }
                    // The inner break only leaves the index loop; this one stops scanning further
                    // workdays after the first failure.
                    if (!trueOrFalse)
                        break;
                }

                if (!trueOrFalse)
                {
                    valErrors.Add(TextResource.Resources.RestWorkitemMustBetweenDutyWorkItem);
                }
            }
            if (valErrors.Count > 0)
            {
                uxValidationSummary.Show(valErrors.ToArray());
            }
            else
            {
                // uxShift's RowsCount becomes the shift's Length, cast to byte.
                this.ViewModel.Shift.Length = (byte)this.uxShift.RowsCount;

                this.ViewModel.Shift.ShiftItems = (from n in uxShift.ShiftItems
                                                   select new ShiftServiceReference.ShiftItem
                                                    {
                                                        Length = n.Length,
                                                        StartTime = n.Start,
                                                        WorkItems = (from m in n.WorkItems
                                                                     select new ShiftServiceReference.WorkItem
                                                                      {
                                                                          // A work type is found by converting each type's
                                                                          // stored color and comparing it with the item's
                                                                          // color; First throws InvalidOperationException when
                                                                          // no work type has that color.
                                                                          WorkTypeID = (from k in GlobalData.WorkTypes where k.Color.ConvertColor() == m.Color select k).First().WorkTypeID,
                                                                          StartTime = m.Start,
                                                                          Length = m.Length
                                                                      }).ToObservableCollection()
                                                    }).ToObservableCollection();
                // IsPeriodical true maps to ShiftMode 1, and false or null to 0;
                // uxShift_ControlLoaded reads the mode back the same way.
                this.ViewModel.Shift.ShiftMode = (byte)(this.ViewModel.IsPeriodical == true ? 1 : 0);
                // OrganizationID has a value here because a missing organization was already a
                // validation error.
                this.ViewModel.Shift.OrganizationID = this.ViewModel.OrganizationID.Value;
                if (this.ViewModel.ShiftID > 0)
                {
                    // On edit, work groups are sent only for RoleID 4, the role with the selector
                    // enabled; otherwise the Shift keeps whatever WorkGroupIDs it already had.
                    if (GlobalData.CurrentUser.RoleID == 4)
                    {
                        ViewModel.Shift.WorkGroupIDs = ViewModel.WorkGroups.Where(n => n.IsSelected).Select(n => n.WorkGroupID).ToObservableCollection();
                    }
                    // Yes sends EditShiftAsync and No sends EditShiftWithoutProcessAsync; both
                    // show the busy indicator, which their completed handlers hide.
                    SolmevelMessageBox.Show(TextResource.Resources.DoYouWantToRunTheProcess, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                    {
                        uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                        if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            prvShiftServiceClient.EditShiftAsync(GlobalData.CurrentUser.Token, ViewModel.Shift);
                        }
                        else
                        {
                            prvShiftServiceClient.EditShiftWithoutProcessAsync(GlobalData.CurrentUser.Token, ViewModel.Shift);
                        }
                    });
                }
                else
                {
                    // A new shift always carries the selected work groups, whatever the role.
                    ViewModel.Shift.WorkGroupIDs = ViewModel.WorkGroups.Where(n => n.IsSelected).Select(n => n.WorkGroupID).ToObservableCollection();
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvShiftServiceClient.AddShiftAsync(GlobalData.CurrentUser.Token, ViewModel.Shift);
                }
            }
        }

        #endregion
        #region Cancel Button Click


        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion
        #region Shift Control Selection Changed


        /// <summary>
        /// Copies the picked item into the view model's editor fields. Times on the control are
        /// offsets from the shift's start, so each TimeSpan is split into a day number (Days + 1)
        /// and a time of day held in a DateTime built from ticks. Picking a workday clears
        /// WorkTypeID and the work item flag; picking a work item clears the workday fields.
        /// </summary>
        private void uxShift_SelectionChanged(object sender, ShiftSelectionChangedEventArgs e)
        {
            TimeSpan start1;
            if (e.IsShiftItemSelected)
            {


                // Example: Start 1.08:00 with Length 10h gives end 1.18:00, so ShiftItemDay is 2
                // and ShiftItemEnd carries 18:00 once the whole day is stripped.
                start1 = e.ShiftItem.Length + e.ShiftItem.Start;
                prvSelectedWorkItem = null;
                prvSelectedShiftItem = e.ShiftItem;
                this.ViewModel.ShiftItemStart = new DateTime(e.ShiftItem.Start.Ticks);
                this.ViewModel.ShiftItemDay = start1.Days + 1;
                start1 = start1.Subtract(new TimeSpan(start1.Days, 0, 0, 0));
                this.ViewModel.ShiftItemEnd = new DateTime(start1.Ticks);
                this.ViewModel.WorkTypeID = null;
                this.ViewModel.IsWorkItemSelected = false;
                this.ViewModel.IsShiftItemSelected = true;
            }
            else
            {
                // A work item's Start is relative to its workday, so the absolute start adds the
                // workday's Start. Example: a workday at 24h and a work item at 08:00 for 9h give
                // start 1.08:00 and end 1.17:00, both on day 2.
                var start = e.WorkItem.Start + e.ShiftItem.Start;
                var end = e.WorkItem.Length + start;
                this.ViewModel.IsWorkItemSelected = true;
                this.ViewModel.IsShiftItemSelected = false;
                prvSelectedShiftItem = e.ShiftItem;
                prvSelectedWorkItem = e.WorkItem;
                this.ViewModel.ShiftItemStart = null;
                this.ViewModel.ShiftItemStart = null;
                this.ViewModel.ShiftItemEnd = null;
                this.ViewModel.ShiftItemDay = 0;
                // Only the time of day of WorkItemStart is read back in
                // uxWorkItemApplyButton_Click; the day number travels separately in
                // WorkItemStartDay.
                this.ViewModel.WorkItemStart = new DateTime((e.WorkItem.Start.Subtract(new TimeSpan(e.WorkItem.Start.Days, 0, 0, 0)) + e.ShiftItem.Start).Ticks);
                this.ViewModel.WorkItemStartDay = start.Days + 1;
                this.ViewModel.WorkItemEndDay = end.Days + 1;
                this.ViewModel.WorkItemEnd = new DateTime(end.Ticks);
                // WorkTypeID is recovered from the color, the reverse of the mapping used on save;
                // First throws if no work type converts to this color.
                this.ViewModel.WorkTypeID = (from n in GlobalData.WorkTypes where n.Color.ConvertColor() == e.WorkItem.Color select n).First().WorkTypeID;

            }
        }
        #endregion
        #region Add Shift Item Button Click


        /// <summary>
        /// Opens ShiftItemWindow seeded with the last workday, or null when there is none, and
        /// appends its result only when the dialog closes with DialogResult true.
        /// </summary>
        private void uxAddShiftItemButton_Click(object sender, RoutedEventArgs e)
        {
            var win = new ShiftItemWindow(uxShift.ShiftItems.LastOrDefault(), true);
            win.Closed += (a, b) =>
                {
                    if (win.DialogResult == true)
                    {
                        uxShift.ShiftItems.Add(win.ShiftItem);
                    }
                };
            win.Show();
        }
        #endregion
        #region Add Work Item Button Click


        /// <summary>
        /// Only a selected workday can receive a new work item; WorkItemWindow gets a null work
        /// item and the periodical flag, with null counting as periodical because of the != false
        /// test.
        /// </summary>
        private void uxAddWorkItemButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.IsShiftItemSelected)
            {
                var win = new WorkItemWindow(prvSelectedShiftItem, null, this.ViewModel.IsPeriodical != false);
                win.Show();
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDay);
            }
        }
        #endregion
        #region Edit Button Click


        /// <summary>
        /// Edits follow the kind of selection: a workday opens ShiftItemWindow, and only in
        /// periodical mode; a work item opens WorkItemWindow, whose result is not read back here.
        /// </summary>
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvSelectedWorkItem == null && prvSelectedShiftItem == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDayOrAWorkItem);
            }
            else
            {
                if (this.ViewModel.IsShiftItemSelected)
                {
                    if (this.ViewModel.IsPeriodical == false)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.CannotEditWorkDayOfWeeklyShift);
                    }
                    else
                    {
                        var win = new ShiftItemWindow(prvSelectedShiftItem, false);
                        win.Closed += (a, b) =>
                            {
                                if (win.DialogResult == true)
                                {
                                    // Start and Length are copied onto the existing object rather
                                    // than swapping it, so the same instance stays in
                                    // uxShift.ShiftItems and in prvSelectedShiftItem before
                                    // SelectShiftItem re-selects it.
                                    prvSelectedShiftItem.Start = win.ShiftItem.Start;
                                    prvSelectedShiftItem.Length = win.ShiftItem.Length;
                                    uxShift.SelectShiftItem(prvSelectedShiftItem);
                                }
                            };
                        win.Show();
                    }
                }
                else
                {
                    new WorkItemWindow(prvSelectedShiftItem, prvSelectedWorkItem, this.ViewModel.IsPeriodical != false).Show();

                }
            }
        }
        #endregion
        #region Remove Button Click


        /// <summary>
        /// Removes the selected workday or work item after a Yes; a workday can be removed only in
        /// periodical mode and only when it is last in the list.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {

            if (prvSelectedWorkItem == null && prvSelectedShiftItem == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDayOrAWorkItem);
            }
            else
            {
                if (this.ViewModel.IsShiftItemSelected)
                {

                    if (this.ViewModel.IsPeriodical == false)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.CannotEditWorkDayOfWeeklyShift);
                    }
                    else
                    {

                        var index = uxShift.ShiftItems.IndexOf(prvSelectedShiftItem);
                        // IndexOf gives -1 for an item not in the list, which fails this test
                        // unless the list is empty.
                        if (index == uxShift.ShiftItems.Count - 1)
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkday, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                                {
                                    if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                    {
                                        uxShift.ShiftItems.Remove(prvSelectedShiftItem);
                                    }

                                });
                        }
                        else
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.OnlyCanRemoveLastWorkday);
                        }
                    }
                }
                else
                    if (this.ViewModel.IsWorkItemSelected)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkItem, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                            {
                                if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    prvSelectedWorkItem.Remove();
                                }

                            });

                    }
            }
        }
        #endregion
        #region Work Item Apply Button Click


        private void uxWorkItemApplyButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvSelectedWorkItem != null)
            {
                // The start is the picked time of day plus the whole days before WorkItemStartDay,
                // taken relative to the day's own start.
                var start = this.ViewModel.WorkItemStart.Value.TimeOfDay.Add(new TimeSpan(this.ViewModel.WorkItemStartDay - 1, 0, 0, 0)) - prvSelectedShiftItem.Start;
                // The length is the day difference in minutes plus the time-of-day difference
                // between end and start. For example, start day 1 at 22:00 and end day 2 at
                // 06:00: 1440 minutes + (6h − 22h) = 8h.
                var length = ((this.ViewModel.WorkItemEndDay - this.ViewModel.WorkItemStartDay) * 24 * 60).ToTimeSpan() + (this.ViewModel.WorkItemEnd.Value.TimeOfDay - this.ViewModel.WorkItemStart.Value.TimeOfDay);

                // Overlap test on half-open ranges: an existing item clashes when it starts before
                // the new end and ends after the new start, so touching items are allowed.
                // Example: existing 08:00–12:00 and new 12:00–16:00 do not clash. The edited item
                // is skipped by comparing Start, so any other item with the same Start is skipped
                // too.
                if (prvSelectedShiftItem.WorkItems.Any(n => n.Start != prvSelectedWorkItem.Start && (n.Start < (start + length) && (n.Length + n.Start) > start)))
                {
                    SolmevelMessageBox.Show(TextResource.Resources.WorkItemOverlapWithExisting);
                }
                else
                {
                    prvSelectedWorkItem.Start = start;
                    prvSelectedWorkItem.Length = length;
                    // The chosen WorkTypeID is turned back into a color, since work items store
                    // only their color.
                    prvSelectedWorkItem.Color = (from n in GlobalData.WorkTypes where n.WorkTypeID == this.ViewModel.WorkTypeID select n).First().Color.ConvertColor();
                    uxShift.SelectWorkItem(prvSelectedWorkItem);
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkItem);
            }
        }
        #endregion
        #region Shift Item Apply Button Click

        /// <summary>
        /// Writes the workday editor fields back onto the selected workday. The whole days of the
        /// old Start are kept, only hours and minutes come from ShiftItemStart, and seconds become
        /// zero. Example: old Start 2.07:30 and a picked 09:15 give 2.09:15; with ShiftItemDay 4
        /// and end 06:00 the Length is 3.06:00 − 2.09:15 = 20:45.
        /// </summary>
        private void uxShiftItemApplyButton_Click(object sender, RoutedEventArgs e)
        {

            if (prvSelectedShiftItem != null)
            {
                prvSelectedShiftItem.Start = new TimeSpan(prvSelectedShiftItem.Start.Days, this.ViewModel.ShiftItemStart.Value.TimeOfDay.Hours, this.ViewModel.ShiftItemStart.Value.TimeOfDay.Minutes, 0);
                // The length is the end time of day plus the whole days before ShiftItemDay, minus
                // the start.
                prvSelectedShiftItem.Length = this.ViewModel.ShiftItemEnd.Value.TimeOfDay.Add(new TimeSpan(this.ViewModel.ShiftItemDay - 1, 0, 0, 0)) - prvSelectedShiftItem.Start;
                uxShift.SelectShiftItem(prvSelectedShiftItem);

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDay);
            }

        }
        #endregion
        #region FillShift


        /// <summary>
        /// Converts a service shift into the control's internal items, appending to whatever
        /// uxShift.ShiftItems already holds and keeping the server's order. Each work item's color
        /// comes from the first work type with the same WorkTypeID, and First throws when no such
        /// type exists.
        /// </summary>
        private void FillShift(ShiftServiceReference.Shift shift)
        {

            foreach (var item in shift.ShiftItems)
            {
                var part = new InternalShiftItem();
                part.Length = item.Length;
                part.Start = item.StartTime;
                foreach (var workItem in item.WorkItems)
                {
                    part.WorkItems.Add(new InternalWorkItem
                        {
                            Start = workItem.StartTime,
                            Length = workItem.Length,
                            Color = (from n in GlobalData.WorkTypes where n.WorkTypeID == workItem.WorkTypeID select n).First().Color.ConvertColor()
                        });
                }

                uxShift.ShiftItems.Add(part);
            }

        }
        #endregion
        #region Shift Control Loaded

        /// <summary>
        /// Runs once uxShift has loaded: an existing shift fills the form, a new one gets defaults,
        /// and in both cases the work group summary text is refreshed at the end.
        /// </summary>
        private void uxShift_ControlLoaded(object sender, EventArgs e)
        {
            if (this.ViewModel.Shift != null)
            {
                this.ViewModel.OrganizationID = this.ViewModel.Shift.OrganizationID;
                this.ViewModel.ShiftName = this.ViewModel.Shift.ShiftName;
                this.ViewModel.IsPeriodical = this.ViewModel.Shift.ShiftMode == 1;
                // The view model's ShiftTypeID is ShiftMode + 1, while uxShift's is ShiftMode
                // itself; mode 0 gets day labels and mode 1 week labels, matching
                // ViewModel_PropertyChanged.
                this.ViewModel.ShiftTypeID = this.ViewModel.Shift.ShiftMode + 1;
                this.ViewModel.ShiftID = this.ViewModel.Shift.ShiftID;
                uxShift.ShiftTypeID = this.ViewModel.Shift.ShiftMode;
                uxShift.LabelType = this.ViewModel.Shift.ShiftMode == 0 ? LabelType.Day : LabelType.Week;
                // Only authorized work groups are listed; those whose ID appears in the shift's
                // WorkGroupIDs start selected.
                this.ViewModel.WorkGroups = (from n in GlobalData.AuthorizedWorkGroups select new ShiftWorkGroupDetail { IsSelected = this.ViewModel.Shift.WorkGroupIDs.Any(m => m == n.WorkGroupID), WorkGroupName = n.WorkGroupNameEx, WorkGroupID = n.WorkGroupID }).ToObservableCollection();
                // Items are added last, after the type and labels are set.
                FillShift(this.ViewModel.Shift);
            }
            else
            {
                // A new shift starts with every authorized work group selected, and the
                // organization is preset only when exactly one is authorized; otherwise OK reports
                // the missing organization.
                this.ViewModel.WorkGroups = (from n in GlobalData.AuthorizedWorkGroups select new ShiftWorkGroupDetail { IsSelected = true, WorkGroupName = n.WorkGroupNameEx, WorkGroupID = n.WorkGroupID }).ToObservableCollection();
                if (GlobalData.AuthorizedOrganizations.Count == 1)
                {
                    this.ViewModel.OrganizationID = GlobalData.AuthorizedOrganizations[0].OrganizationID;
                }
            }
            SetSelectedWorkGroupNames();
        }
        #endregion
        #region Remove Shift Item Button Click


        /// <summary>
        /// Same last-workday rule as uxRemoveButton_Click, but without the selection or periodical
        /// checks.
        /// </summary>
        private void uxRemoveShiftItemButton_Click(object sender, RoutedEventArgs e)
        {
            var index = uxShift.ShiftItems.IndexOf(prvSelectedShiftItem);
            if (index == uxShift.ShiftItems.Count - 1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkday, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                {
                    if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxShift.ShiftItems.Remove(prvSelectedShiftItem);
                    }

                });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.OnlyCanRemoveLastWorkday);
            }
        }
        #endregion
        #region Shift Item Duplicate button Clicked


        /// <summary>
        /// Copies the selected workday's work items. In periodical mode a new workday is appended
        /// after the current last one; otherwise the items go into the next later workday that has
        /// none.
        /// </summary>
        private void uxShiftItemDuplicateButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.IsPeriodical == true)
            {
                var endtime = prvSelectedShiftItem.Start + prvSelectedShiftItem.Length;
                // Appending requires the workday to end on the same hour and minute it starts.
                // Example: Start 08:00 with Length 24h passes; Length 10h ends at 18:00 and is
                // refused.
                if (endtime.Hours == prvSelectedShiftItem.Start.Hours && endtime.Minutes == prvSelectedShiftItem.Start.Minutes)
                {
                    var item = new InternalShiftItem();
                    item.Length = prvSelectedShiftItem.Length;
                    item.Start = uxShift.ShiftItems.Last().Start + uxShift.ShiftItems.Last().Length;
                    // Work item Start values are relative to their workday, so they are copied
                    // unchanged into the new one.
                    item.WorkItems.AddRange(from n in prvSelectedShiftItem.WorkItems select new InternalWorkItem { Color = n.Color, Length = n.Length, Start = n.Start });

                    uxShift.ShiftItems.Add(item);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.TheFirstWorkdayStartTimeAndLastWokdayEndTimeMismatches);
                }

            }
            else
                if (this.ViewModel.IsPeriodical == false)
                {
                    // Scans forward from the selected workday for the first one without work
                    // items. Example: with index 1 selected, items at index 2 and none at index 3,
                    // the copy goes into index 3; running past the end leaves shiftItem null.
                    var index = uxShift.ShiftItems.IndexOf(prvSelectedShiftItem);
                    InternalShiftItem shiftItem = null;
                    do
                    {

                        if (index < uxShift.ShiftItems.Count - 1)
                        {
                            shiftItem = uxShift.ShiftItems[index + 1];
                        }
                        else
                        {
                            shiftItem = null;
                        }
                        index = index + 1;
                    }
                    while (shiftItem != null && shiftItem.WorkItems.Count > 0);
                    if (shiftItem != null)
                    {
                        foreach (var item in prvSelectedShiftItem.WorkItems)
                        {
                            shiftItem.WorkItems.Add(new InternalWorkItem { Color = item.Color, Length = item.Length, Start = item.Start });
                        }
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.NoShiftItemToCopyWorkItem, Solmevel.Silverlight.Controls.MessageBoxIcon.Error);
                    }
                }
        }
        #endregion
        #region Remove Work Item Button Click


        /// <summary>
        /// Same confirmation and removal as the work item branch of uxRemoveButton_Click, without
        /// checking that a work item is selected.
        /// </summary>
        private void uxRemoveWorkItemButton_Click(object sender, RoutedEventArgs e)
        {

            SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkItem, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
            {
                if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                {
                    prvSelectedWorkItem.Remove();
                }

            });


        }
        #endregion
        #region Set Selected WorkGroup Names


        /// <summary>
        /// Builds the summary for the work group selector: the AllGroups text when no group is
        /// unselected, which includes an empty list, otherwise each selected name followed by a
        /// slash. Example: A and C selected out of A, B, C give "A/C/".
        /// </summary>
        private void SetSelectedWorkGroupNames()
        {
            string val = string.Empty;
            if (!ViewModel.WorkGroups.Any(n => !n.IsSelected))
            {
                val = TextResource.Resources.AllGroups;
            }
            else
            {
                foreach (var item in ViewModel.WorkGroups.Where(n => n.IsSelected))
                {
                    val = val + item.WorkGroupName + "/";
                }
            }
            this.ViewModel.SelectedWorkGroupNames = val;
        }

        /// <summary>
        /// SelectedValue is reset to null after each pick; that change of selection can raise this
        /// event again, where it only recomputes the same summary.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            comboBox.SelectedValue = null;
            SetSelectedWorkGroupNames();
        }

        /// <summary>
        /// Refreshes the summary when the drop-down closes, after selections inside it may have
        /// changed.
        /// </summary>
        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            SetSelectedWorkGroupNames();
        }

        #endregion
        #endregion
    }
}
