/*
 * Lets an operator edit one user's temporary shift layout for a Shamsi month range and save it to
 * the shift service. Choosing a user loads that user's traffic shift items for the range in
 * prvStartDate and prvEndDate. FillShiftControl turns those items into offset-based items, with
 * gap items between them, on uxShiftControl, and every later service call reuses the same range.
 * Work items can be added, edited, removed, pasted between matching days with Ctrl+C/Ctrl+V, or
 * overwritten from an organization shift template fetched through GetShiftAsync. Each async call
 * shows uxBusyIndicator and its completion handler hides it again.
 */
namespace Minolin.Time.Silverlight.Shift
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Solmevel.Silverlight.Controls;
    using Solmevel.Silverlight.Localization;
    using Solmevel.Silverlight.Markup;
    using Minolin.Time.Silverlight.Controls;
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.GeneralServiceReference;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using Minolin.Time.Silverlight.General.ShiftServiceReference;
    using Minolin.Time.Silverlight.General.TrafficServiceReference;
    using TextResource;
    using ShiftInfo = Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo;

    public partial class UserTempShiftAssignWindow
    {
        /// <summary>
        /// Start of the loaded range, sent with every traffic, update and delete call. It is set by
        /// CalculateMonthStartDate or by the change-date dialog.
        /// </summary>
        private DateTime prvStartDate;
        /// <summary>
        /// End of the loaded range: the first day of the month after the month the range starts in.
        /// </summary>
        private DateTime prvEndDate;
        private DateTime prvCurrentMonth;
        private DateTime prvCurrentYear;
        private TrafficServiceClient prvTrafficClient = new TrafficServiceClient();
        private ShiftServiceClient prvShiftClient = new ShiftServiceClient();
        /// <summary>
        /// Bound as DataContext, so the selections and template lists it holds are shared between
        /// the bindings and every handler here.
        /// </summary>
        private UserTempShiftViewModel prvViewModel = new UserTempShiftViewModel();
        /// <summary>
        /// Ctrl+C stores a reference to the selected shift item, not a copy. Edits made to that
        /// item before Ctrl+V are therefore what gets pasted.
        /// </summary>
        private InternalShiftItem prvCopied;
        /// <summary>
        /// One day. It caps the length in the resizable check and is the modulus that compares
        /// times of day when pasting.
        /// </summary>
        private TimeSpan prvOnDay = new TimeSpan(1, 0, 0 , 0);
        private ObservableCollection<TrafficShiftItem> prvShiftItems;

        public UserTempShiftAssignWindow()
        {
            InitializeComponent();
            // Completion handlers are attached once here, before Loaded or any click can start a
            // call.
            prvTrafficClient.GetTrafficShiftItemsCompleted += new EventHandler<GetTrafficShiftItemsCompletedEventArgs>(PrvTrafficClient_GetTrafficShiftItemsCompleted);
            prvShiftClient.GetOrganizationShiftInfosCompleted += new EventHandler<GetOrganizationShiftInfosCompletedEventArgs>(PrvShiftClient_GetOrganizationShiftInfosCompleted);
            prvShiftClient.GetShiftCompleted += new EventHandler<GetShiftCompletedEventArgs>(PrvShiftClient_GetShiftCompleted);
            prvShiftClient.UpdateUserTempShiftItemsCompleted += new EventHandler<UpdateUserTempShiftItemsCompletedEventArgs>(PrvShiftClient_UpdateUserTempShiftItemsCompleted);
            prvShiftClient.DeleteUserTempShiftItemsCompleted += new EventHandler<DeleteUserTempShiftItemsCompletedEventArgs>(PrvShiftClient_DeleteUserTempShiftItemsCompleted);
            // Status names come from one string split on '/', so the converter's entries go by
            // their position in that string.
            DayStatusConverter.DayStatuses = GlobalClass.GetDayStatuses().Split(new char[] { '/' });
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            DataContext = prvViewModel;
        }

        /// <summary>
        /// Rebuilds the work-day list whenever a template shift is chosen.
        /// PrvShiftClient_GetShiftCompleted later uses the IDs in that list as one-based indexes
        /// into the template's items.
        /// </summary>
        private void PrvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedShift")
            {
                if (prvViewModel.SelectedShift.ShiftMode == Minolin.Time.Silverlight.General.ShiftMode.Weekly)
                {
                    // Weekly templates take their day names from the "WeekDays" resource, numbered
                    // from 1.
                    prvViewModel.WorkDays = ResourceUtility.CreateNameIDPair(this, "WeekDays", 1);
                }
                else
                {
                    prvViewModel.WorkDays = new List<NameIDPair>();
                    // Other templates get one entry per day of their Length, with IDs 1 to Length.
                    // For example, Length 3 gives IDs 1, 2 and 3, labelled as English words under
                    // the "en" culture and as feminine ordinals otherwise.
                    for (int i = 1; i <= prvViewModel.SelectedShift.Length; i++)
                    {
                        if (GlobalData.UICulture == "en")
                        {
                            prvViewModel.WorkDays.Add(new NameIDPair(i, GlobalClass.GenerateEnglishDigitWord(i)));
                        }
                        else
                        {
                            prvViewModel.WorkDays.Add(new NameIDPair(i, LetterdNumber.Generate(i, LetteredNumberFormat.FeminineOrdinal)));
                        }
                    }
                }
            }
        }

        private void PrvShiftClient_DeleteUserTempShiftItemsCompleted(object sender, DeleteUserTempShiftItemsCompletedEventArgs e)
        {
            // On success the window closes with DialogResult true. On error only a connection
            // message is shown and the window stays open.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                DialogResult = true;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        private void PrvShiftClient_UpdateUserTempShiftItemsCompleted(object sender, UpdateUserTempShiftItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// Applies the fetched template shift to the schedule. The result's ShiftID doubles as a
        /// status: -1 means the server failed to fetch, -2 means the shift was not found, and any
        /// other value is a real shift.
        /// </summary>
        private void PrvShiftClient_GetShiftCompleted(object sender, GetShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.ShiftID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else if (e.Result.ShiftID == -2)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ItemNotFound);
                }
                else
                {
                    InternalShiftItem sh1 = prvViewModel.SelectedShiftItem;
                    // With no work day chosen, the whole template replaces a run of items that
                    // starts at the selected shift item.
                    if (prvViewModel.SelectedWorkDay == null)
                    {
                        //inja baraye in ast ke faqat tarikh hayee ke satr aval aan ra click karde ejazeh tagheer dasht bashad
                        var len = e.Result.ShiftItems.Last().StartTime + e.Result.ShiftItems.Last().Length;
                        // The run must end on an existing item whose end equals the template's end
                        // moved by the selected item's whole days. For example, if sh1 starts at 2
                        // days 08:00 and the template has 8-hour items at 08:00 and 1 day 08:00,
                        // len is 1 day 16:00 and ll must end at 3 days 16:00.
                        var ll = uxShiftControl.ShiftItems.FirstOrDefault(n => n.Start + n.Length == len + new TimeSpan(sh1.Start.Days, 0, 0, 0));
                        // The template's first item must also start at the selected item's hour
                        // and minute. Otherwise nothing changes and a mismatch message is shown.
                        if (e.Result.ShiftItems.First().StartTime.Hours == sh1.Start.Hours && e.Result.ShiftItems.First().StartTime.Minutes == sh1.Start.Minutes && ll != null)
                        {
                            // Keeps the items before the selected one, puts the shifted template
                            // items in place of everything from the selected item through ll (gap
                            // items included), then keeps the items after ll.
                            var lst = new List<InternalShiftItem>();
                            lst.AddRange(uxShiftControl.ShiftItems.Where(n => n.Start < sh1.Start));
                            foreach (var item in e.Result.ShiftItems)
                            {
                                // Template starts are shifted by the selected item's whole days,
                                // so they land on the selected day.
                                InternalShiftItem shsh = new InternalShiftItem { Start = item.StartTime + new TimeSpan(sh1.Start.Days, 0, 0, 0), Length = item.Length };

                                // Each work item's color is taken from the work type with the same
                                // ID. First throws if no such work type exists.
                                shsh.WorkItems.AddRange(item.WorkItems.Select(n => new InternalWorkItem
                                {
                                    Start = n.StartTime,
                                    Length = n.Length,
                                    Color = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(m => m.WorkTypeID == n.WorkTypeID).Color)
                                }));
                                lst.Add(shsh);
                            }
                            lst.AddRange(uxShiftControl.ShiftItems.Where(n => n.Start > ll.Start));
                            // LoadShiftItems replaces the control's whole item list in one step.
                            uxShiftControl.LoadShiftItems(lst);
                        }
                        else
                        {

                            SolmevelMessageBox.Show(TextResource.Resources.SelectedWorkDayIsMismatch);
                        }
                    }
                    else
                    {
                        // The selected work day's ID, less one, is used as an index into the
                        // template items, so the IDs must count from 1 in the template's item order
                        // and stay within its count.
                        var item = e.Result.ShiftItems[prvViewModel.SelectedWorkDay.ID - 1];
                        // With a work day chosen, only that template day is used, and only if its
                        // start hour, minute and length match the selected item. So only the work
                        // items change, never the day's own times.
                        if (item.StartTime.Hours == sh1.Start.Hours && item.StartTime.Minutes == sh1.Start.Minutes && item.Length == sh1.Length)
                        {
                            // The count is read once and RemoveAt(0) runs that many times, which
                            // empties the collection before the template's work items are added.
                            for (int i = 0, count = prvViewModel.SelectedShiftItem.WorkItems.Count; i < count; i++)
                            {
                                prvViewModel.SelectedShiftItem.WorkItems.RemoveAt(0);
                            }
                            foreach (var n in item.WorkItems)
                            {
                                prvViewModel.SelectedShiftItem.WorkItems.Add(
                                    new InternalWorkItem
                                    {
                                        Start = n.StartTime,
                                        Length = n.Length,
                                        Color = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(m => m.WorkTypeID == n.WorkTypeID).Color)
                                    });
                            }
                        }
                        else
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.SelectedWorkDayIsMismatch);
                        }
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        private void PrvShiftClient_GetOrganizationShiftInfosCompleted(object sender, GetOrganizationShiftInfosCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single result with ShiftID -1 marks a server-side fetch failure rather than a
                // real shift. Any other list becomes the template choices.
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.Shifts = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        private void PrvTrafficClient_GetTrafficShiftItemsCompleted(object sender, GetTrafficShiftItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // On success the items are kept, the control is redrawn from them, and the control
                // gets focus.
                prvShiftItems = e.Result.ShiftItems;
                FillShiftControl(e.Result.ShiftItems);
                uxShiftControl.Focus();
            }
            else
            {
                // The shown text adds the exception's message and stack trace to the connection
                // message.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + " (Message: " + e.Error.Message + " Trace:" + e.Error.StackTrace, null);
            }
        }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the template list, for the first authorized organization, loads at startup.
            // Schedule data waits until a user is chosen.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftClient.GetOrganizationShiftInfosAsync(GlobalData.CurrentUser.Token, GlobalData.AuthorizedOrganizations[0].OrganizationID);
        }
        /// <summary>
        /// Sets the range to the current Shamsi month, from its first day to the first day of the
        /// next month. If employment began later than the first day, the range starts at employment
        /// instead. For example, employment starting on day 12 of this month moves prvStartDate to
        /// that date, while prvEndDate stays at next month's first day.
        /// </summary>
        private void CalculateMonthStartDate(DateTime empStart)
        {
            var today = ShamsiDate.Today;
            ShamsiDate start = new ShamsiDate(1, today.Month, today.Year);
            var end = Helper.AddMonth(start, 1);
            prvStartDate = start.ToDateTime();
            if (empStart > prvStartDate)
            {
                prvStartDate = empStart;
            }
            prvEndDate = end.ToDateTime();
        }
        private void uxUserSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            // A null UserInfo is ignored, so the previous user's data stays on screen.
            if (e.UserInfo != null)
            {
                prvViewModel.SelectedUserInfo = e.UserInfo;
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                CalculateMonthStartDate(e.UserInfo.EmploymentStartDate.Value);
                prvTrafficClient.GetTrafficShiftItemsAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID, prvStartDate, prvEndDate);
            }
        }
        /// <summary>
        /// Converts server items with absolute dates into offsets from midnight of the earliest
        /// StartDate, which becomes the control's StartDateTime. start sums the lengths of the
        /// items and gaps placed so far, and adding the previous item's time of day turns that sum
        /// into an offset.
        /// </summary>
        private void FillShiftControl(ObservableCollection<TrafficShiftItem> shiftItems)
        {
            TimeSpan start = TimeSpan.Zero;
            uxShiftControl.Clear();
            if (shiftItems.Count > 0)
            {
                uxShiftControl.LabelType = LabelType.Time_Date;
                DateTime startDateTime = shiftItems.Min(n => n.StartDate).Date;
                uxShiftControl.StartDateTime = startDateTime;
                TrafficShiftItem workItem = null;
                foreach (var shiftItem in shiftItems)
                {
                    InternalShiftItem internalShiftItem = new InternalShiftItem();
                    // Example of a gap: items on day 1 and day 2, each 08:00 to 16:00. Day 1 lands
                    // at 08:00 and start becomes 8 hours. The gap lands at 8 hours plus 08:00,
                    // which is 16:00, lasts 16 hours, and start becomes 24 hours. Day 2 then lands
                    // at 1 day 08:00.
                    if (workItem != null && workItem.EndDate < shiftItem.StartDate)
                    {
                        // The gap is added first; the real shift item follows it on this pass.
                        InternalShiftItem gapItem = new InternalShiftItem();
                        gapItem.Start = start + workItem.StartDate.TimeOfDay;
                        gapItem.Length = shiftItem.StartDate - workItem.EndDate;
                        gapItem.IsGap = true;
                        start += gapItem.Length;
                        uxShiftControl.ShiftItems.Add(gapItem);
                    }
                    // An item on the same calendar date as the previous one continues from the
                    // running sum. The first item and any item on a new date take their offset
                    // straight from the date difference plus the time of day.
                    if (workItem != null && workItem.StartDate.Date == shiftItem.StartDate.Date)
                    {
                        internalShiftItem.Start = start + workItem.StartDate.TimeOfDay;
                    }
                    else
                    {
                        internalShiftItem.Start = shiftItem.StartDate.Date - startDateTime + shiftItem.StartDate.TimeOfDay;
                    }
                    internalShiftItem.Length = shiftItem.EndDate - shiftItem.StartDate;
                    start += internalShiftItem.Length;
                    workItem = shiftItem;
                    // Traffic and work item starts are measured from the shift item's own start.
                    // An invalid traffic keeps its start but gets zero length.
                    foreach (var traffic in shiftItem.Traffics)
                    {
                        internalShiftItem.Traffics.Add(new InternalTraffic
                        {
                            Color = Colors.Green,
                            Start = traffic.StartDate - shiftItem.StartDate,
                            Length = traffic.IsValidTraffic ? traffic.EndDate - traffic.StartDate : TimeSpan.Zero
                        });
                    }
                    TimeSpan tickLength = TimeSpan.Zero;
                    foreach (var workTickItem in shiftItem.WorkItems)
                    {
                        // GetTempShiftItems reverses this ID-to-color mapping by looking work
                        // types up by color.
                        internalShiftItem.WorkItems.Add(new InternalWorkItem { Start = workTickItem.StartDate - shiftItem.StartDate, Length = workTickItem.EndDate - workTickItem.StartDate, Color = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == workTickItem.WorkTypeID).Color) });
                    }
                    uxShiftControl.ShiftItems.Add(internalShiftItem);
                }
            }
        }
        private void uxAddWorkItemButton_Click(object sender, RoutedEventArgs e)
        {
            // Gap selections leave SelectedShiftItem null, so a gap can't receive work items.
            if (prvViewModel.SelectedShiftItem == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDay);
            }
            else
            {
                // The flag is true only for an item at offset zero that lasts one day or less, for
                // example Start 0 with Length 8 hours. This handler passes its negation to
                // WorkItemWindow.
                bool blnRemoveResizable = prvViewModel.SelectedShiftItem.Start == TimeSpan.Zero && prvViewModel.SelectedShiftItem.Length <= prvOnDay;
                new WorkItemWindow(prvViewModel.SelectedShiftItem, null, !blnRemoveResizable).Show();
            }
        }
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedWorkItem == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkItem);
            }
            else
            {
                // Same flag as in uxAddWorkItemButton_Click, passed to the editor unchanged.
                bool blnRemoveResizable = prvViewModel.SelectedShiftItem.Start == TimeSpan.Zero && prvViewModel.SelectedShiftItem.Length <= prvOnDay;
                new WorkItemWindow(prvViewModel.SelectedShiftItem, prvViewModel.SelectedWorkItem, blnRemoveResizable).Show();
            }
        }
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // A selected work item takes priority: only it is removed, never its shift item.
            if (prvViewModel.SelectedWorkItem != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkItem, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                {
                    if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        prvViewModel.SelectedWorkItem.Remove();
                    }
                });
            }
            else if (prvViewModel.SelectedShiftItem != null)
            {
                // The last remaining shift item can't be removed, and the click returns without a
                // message.
                if (uxShiftControl.ShiftItems.Count == 1)
                {
                    return;
                }
                SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToRemoveWorkday, TextResource.Resources.Delete, MessageBoxButtons.YesNo, n =>
                {
                    if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        // The index is taken before removal so the neighbour can be found
                        // afterwards. The removed time goes to a neighbour so the timeline stays
                        // covered: the last item's time goes to the new last item, and a middle
                        // item's time goes to the item before it. The first item's time goes to
                        // the new first item, which also moves back to the old start. For example,
                        // removing A from A(0, 8h) and B(8h, 8h) leaves B at 0 with 16 hours.
                        int i = uxShiftControl.ShiftItems.IndexOf(prvViewModel.SelectedShiftItem);
                        if (uxShiftControl.ShiftItems.Count - 1 == i)
                        {
                            uxShiftControl.ShiftItems.Remove(prvViewModel.SelectedShiftItem);
                            uxShiftControl.ShiftItems.Last().Length += prvViewModel.SelectedShiftItem.Length;
                        }
                        else if (i == 0)
                        {
                            uxShiftControl.ShiftItems.Remove(prvViewModel.SelectedShiftItem);
                            uxShiftControl.ShiftItems.First().Start -= prvViewModel.SelectedShiftItem.Length;
                            uxShiftControl.ShiftItems.First().Length += prvViewModel.SelectedShiftItem.Length;
                        }
                        else
                        {
                            uxShiftControl.ShiftItems.Remove(prvViewModel.SelectedShiftItem);
                            uxShiftControl.ShiftItems[i-1].Length += prvViewModel.SelectedShiftItem.Length;
                        }
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkItem);
            }
        }
        private void uxShiftControl_SelectionChanged(object sender, ShiftSelectionChangedEventArgs e)
        {
            uxShiftControl.Focus();
            // A work item click sets both selections. A shift item click clears the work item, and
            // a gap click clears both, so gaps can't be edited or used as an apply target.
            if (e.IsShiftItemSelected)
            {
                if (e.ShiftItem.IsGap)
                {
                    prvViewModel.SelectedShiftItem = null;
                    prvViewModel.SelectedWorkItem = null;
                }
                else
                {
                    prvViewModel.SelectedShiftItem = e.ShiftItem;
                    prvViewModel.SelectedWorkItem = null;
                }
            }
            else
            {
                prvViewModel.SelectedShiftItem = e.ShiftItem;
                prvViewModel.SelectedWorkItem = e.WorkItem;
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            // Sends the control's whole layout for the chosen user and the current range. A user
            // must already be selected.
            prvShiftClient.UpdateUserTempShiftItemsAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedUserInfo.UserID, prvStartDate, prvEndDate, GetTempShiftItems());
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxApplyButton_Click(object sender, RoutedEventArgs e)
        {
            // Needs both a template and a selected shift item. With no template the click does
            // nothing; with no shift item a message is shown. The fetched shift is applied in
            // PrvShiftClient_GetShiftCompleted.
            if (prvViewModel.SelectedShift != null)
            {
                if (prvViewModel.SelectedShiftItem != null)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.AreYouSureToChangeWorkDays, "", MessageBoxButtons.YesNo, n =>
                    {
                        if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                            prvShiftClient.GetShiftAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedShift.ShiftID);
                        }
                    });
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAWorkDay);
                }
            }
        }

        private void uxChangeDateButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var windows = new ChangeDateWindow();
            windows.Closed += new EventHandler((a, b) =>
            {
                if (windows.DialogResult == true)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    // The month chosen in the dialog becomes the new range, from its first day up
                    // to the next month's first day, as in CalculateMonthStartDate.
                    ShamsiDate start = new ShamsiDate(1, (byte)windows.ViewModel.MonthID, (ushort)windows.ViewModel.SelectedCalendar.ID);
                    prvStartDate = start.ToDateTime();
                    prvEndDate = Helper.AddMonth(start, 1).ToDateTime();
                    prvTrafficClient.GetTrafficShiftItemsAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedUserInfo.UserID, prvStartDate, prvEndDate);
                }
            });
            windows.Show();
        }

        private void ChildWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (prvViewModel.SelectedShiftItem != null)
            {
                // Down and Up move the selection to the next or previous item and scroll by 20.
                // Scrolling upward stops at 0.
                if (e.Key == Key.Down)
                {
                    if (prvViewModel.SelectedShiftItem.Next != null)
                    {
                        uxShiftControl.SelectShiftItem(prvViewModel.SelectedShiftItem.Next);
                        var pos =
                            uxShiftControl.GetScrollPosition() + 20;
                        uxShiftControl.SetScrollPosition(
                             pos);
                    }

                }
                else if (e.Key == Key.Up)
                {
                    if (prvViewModel.SelectedShiftItem.Pre != null)
                    {
                        uxShiftControl.SelectShiftItem(prvViewModel.SelectedShiftItem.Pre);
                        var pos =
                            uxShiftControl.GetScrollPosition() - 20;
                        uxShiftControl.SetScrollPosition(
                            pos < 0 ? 0 : pos);
                    }
                }
                else if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    prvCopied = prvViewModel.SelectedShiftItem;
                }

                else if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    // A paste is accepted only when lengths match and both items begin at the same
                    // time of day, comparing starts in minutes modulo one day. For example, 1 day
                    // 08:00 (1920) and 3 days 08:00 (4800) both give 480.
                    if (prvCopied != null && prvCopied.Length == prvViewModel.SelectedShiftItem.Length && prvCopied.Start.TotalMinutes % prvOnDay.TotalMinutes == prvViewModel.SelectedShiftItem.Start.TotalMinutes % prvOnDay.TotalMinutes)
                    {
                        // The target's work items are removed through their own Remove, then fresh
                        // copies are added, so source and target don't share work item objects.
                        while (prvViewModel.SelectedShiftItem.WorkItems.Count > 0)
                        {
                            prvViewModel.SelectedShiftItem.WorkItems[0].Remove();
                        }
                        foreach (var item in prvCopied.WorkItems)
                        {
                            prvViewModel.SelectedShiftItem.WorkItems.Add(new InternalWorkItem
                            {
                                Color = item.Color,
                                Length = item.Length,
                                Start = item.Start
                            });
                        }
                    }
                }

            }
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void uxRecoverButton_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the user's temporary items for the current range once confirmed. On success
            // the delete handler closes the window with DialogResult true.
            SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemoveTempShift, "", MessageBoxButtons.YesNo, n =>
            {
                if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvShiftClient.DeleteUserTempShiftItemsAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedUserInfo.UserID, prvStartDate, prvEndDate);
                }
            });
        }

        /// <summary>
        /// Converts offsets and lengths to whole minutes, dropping any seconds; for example, Start
        /// 1 day 08:00 becomes 1920. Each work type ID is recovered by matching the work item's
        /// color against the converted work type colors, so the first work type with that color
        /// wins. First throws if no color matches.
        /// </summary>
        private ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TempShiftItem> GetTempShiftItems()
        {
            var lst = new ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TempShiftItem>();
            foreach (var n in uxShiftControl.ShiftItems)
            {
                lst.Add(new Minolin.Time.Silverlight.General.ShiftServiceReference.TempShiftItem { Start = (int)n.Start.TotalMinutes, Length = (int)n.Length.TotalMinutes, WorkItems = Helper.ToObservableCollection(n.WorkItems.Select(m => new Minolin.Time.Silverlight.General.ShiftServiceReference.TempWorkItem { Start = (int)m.Start.TotalMinutes, Length = (int)m.Length.TotalMinutes, WorkTypeID = GlobalData.WorkTypes.First(k => GlobalClass.ConvertColor(k.Color) == m.Color).WorkTypeID })) });
            }
            return lst;
        }
        
    }
}
