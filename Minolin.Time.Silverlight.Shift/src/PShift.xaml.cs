/*
 * Runs a child window where a user picks an organization, a work group and a shift, then lists,
 * adds, edits and removes that group's dated shift assignments through an asynchronous
 * ShiftServiceClient. On load it fetches shift infos and keeps only those tied to an authorized
 * work group. The Verify button then loads the chosen group's assignments into
 * prvWorkGroupShiftExtend, the data context shared by the bindings and every handler. Add and Edit
 * each take two clicks: the first switches the form into a mode tracked by the button's Tag, and
 * the second validates locally, asks the server to validate, then saves. Each save's completion
 * handler patches neighbouring rows' dates in the local list rather than reloading it, and
 * ResetMode returns the form to idle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class GroupShiftAssignWindow : ChildWindow
    {
        #region Variables

        /// <summary>
        /// Taken from the window's resources in the constructor; its Source is set to the filtered
        /// shift infos once they arrive.
        /// </summary>
        private Solmevel.Silverlight.Markup.ItemConverter prvItemConverter;
        /// <summary>
        /// One client serves every call, and each Async call's result arrives on the matching
        /// handler wired in the constructor. Some calls carry a user state that the handler reads
        /// back.
        /// </summary>
        private ShiftServiceClient prvShiftClient = new ShiftServiceClient();
        /// <summary>
        /// Holds the form state and the loaded assignment list. It is the DataContext, so bound
        /// controls and handlers read and write the same instance.
        /// </summary>
        WorkGroupShiftExtend prvWorkGroupShiftExtend = new WorkGroupShiftExtend();
        /// <summary>
        /// Null until GetShiftInfos completes. It then holds only shifts linked to at least one
        /// authorized work group, and every lookup by ShiftID or OrganizationID here goes through
        /// it.
        /// </summary>
        List<ShiftInfo> prvShiftInfos;
        /// <summary>
        /// Start date of the row as it stood when Edit mode began; it is sent with the edit call
        /// and used afterwards to find which local rows to adjust.
        /// </summary>
        DateTime prvOldStartDate;

        #endregion Variables

        #region  ctors and dtor

        public GroupShiftAssignWindow()
        {
            InitializeComponent();

            // Handlers are attached once here; each completion hides the busy indicator that was
            // shown before its call.
            prvShiftClient.AddWorkGroupShiftCompleted += new EventHandler<AddWorkGroupShiftCompletedEventArgs>(prvShiftClient_AddWorkGroupShiftCompleted);
            prvShiftClient.EditWorkGroupShiftCompleted += new EventHandler<EditWorkGroupShiftCompletedEventArgs>(prvShiftClient_EditWorkGroupShiftCompleted);
            prvShiftClient.RemoveWorkGroupShiftCompleted += new EventHandler<RemoveWorkGroupShiftCompletedEventArgs>(prvShiftClient_RemoveWorkGroupShiftCompleted);
            prvShiftClient.GetWorkGroupShiftsCompleted += new EventHandler<GetWorkGroupShiftsCompletedEventArgs>(prvShiftClient_GetWorkGroupShiftsCompleted);
            prvShiftClient.GetShiftInfosCompleted += new EventHandler<GetShiftInfosCompletedEventArgs>(prvShiftClient_GetShiftInfosCompleted);
            prvShiftClient.ValidateWorkGroupAssignShiftCompleted += new EventHandler<ValidateWorkGroupAssignShiftCompletedEventArgs>(prvShiftClient_ValidateWorkGroupAssignShiftCompleted);
            prvWorkGroupShiftExtend.PropertyChanged += new PropertyChangedEventHandler(prvWorkGroupShiftExtend_PropertyChanged);

            // The empty model is bound before any data loads, so the form starts blank and fills
            // in as later handlers set model properties.
            this.DataContext = prvWorkGroupShiftExtend;
            prvItemConverter = (Solmevel.Silverlight.Markup.ItemConverter)this.Resources["ItemConverter"];
        }

        #endregion  ctors and dtor

        #region Events Handler

        /// <summary>
        /// Starts the load chain: shift infos must arrive before organizations can be filtered or
        /// any shift looked up.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftClient.GetShiftInfosAsync(GlobalData.CurrentUser.Token);
        }

        /// <summary>
        /// Keeps dependent selections consistent. Changing organization clears everything below it,
        /// changing work group locks the list buttons until Verify reloads, and choosing a shift
        /// copies its details into the model.
        /// </summary>
        private void prvWorkGroupShiftExtend_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            WorkGroupShiftExtend t = sender as WorkGroupShiftExtend;
            // An organization change invalidates the chosen group, shift, date and loaded list, so
            // they are cleared before the filtered lists are rebuilt.
            if (e.PropertyName == "OrganizationID")
            {
                t.WorkGroupID = null;
                t.ShiftID = null;
                t.StartDate = null;

                t.FilteredWorkGroups = null;
                t.FilteredShifts = null;
                t.WorkGroupShifts = null;
                if (t.HasValidOrgan)
                {
                    // Only work groups of this organization whose ShiftTypeID is below 3 are
                    // offered; shifts come from prvShiftInfos, so this needs the initial load to
                    // have finished.
                    t.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == t.OrganizationID && n.ShiftTypeID < 3).ToList();
                    t.FilteredShifts = prvShiftInfos.Where(n => n.OrganizationID == t.OrganizationID).ToList();
                }
            }
            else if (e.PropertyName == "WorkGroupID")
            {
                // The loaded list belongs to the previous group, so add, edit, remove and cancel
                // stay disabled until Verify fetches the new group's rows.
                uxRemoveButton.IsEnabled = uxAddButton.IsEnabled = uxEditButton.IsEnabled = uxCancelButton.IsEnabled = false;
            }
            else if (e.PropertyName == "ShiftID")
            {
                // ResetMode sets ShiftID to null, which reaches this branch with no value and is
                // skipped.
                if (t.ShiftID.HasValue)
                {
                    // First requires the chosen id to be present in prvShiftInfos.
                    ShiftInfo i = prvShiftInfos.First(n => n.ShiftID == t.ShiftID);
                    prvWorkGroupShiftExtend.OrganizationID = i.OrganizationID;
                    prvWorkGroupShiftExtend.ShiftName = i.ShiftName;
                    // For weekly shifts the offset is set from the start date's weekday in the Add
                    // and Edit prompts, so manual entry is turned off.
                    if (i.ShiftMode == ShiftMode.Weekly)
                        uxOffsetNumericUpDown.IsEnabled = false;
                    else
                        uxOffsetNumericUpDown.IsEnabled = true;
                    // Offset ranges from 0 to Length - 1; for a shift of length 7 the maximum is
                    // 6.
                    uxOffsetNumericUpDown.Maximum = i.Length - 1;
                }


            }
        }

        #region Web Methods

        /// <summary>
        /// Second step of every save: the server's result decides whether to warn before Apply. The
        /// tuple built by ApplyAdd or ApplyEdit comes back through UserState unchanged.
        /// </summary>
        private void prvShiftClient_ValidateWorkGroupAssignShiftCompleted(object sender, ValidateWorkGroupAssignShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A non-empty result shows the UserShiftDutyDaysInHoliday warning, and the save
                // goes ahead only if the user answers Yes.
                if (e.Result.Count > 0)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.UserShiftDutyDaysInHoliday,
                        TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            Apply(e.UserState as Tuple<bool, WorkGroupShift>);
                        }
                    });
                }
                else
                {
                    Apply(e.UserState as Tuple<bool, WorkGroupShift>);
                }
            }
            else
            {
                // On a call error both the exception text and the generic connection message are
                // shown, and nothing is saved.
                SolmevelMessageBox.Show(e.Error.Message);
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Completes the load started in ChildWindow_Loaded.
        /// </summary>
        private void prvShiftClient_GetShiftInfosCompleted(object sender, GetShiftInfosCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single row with ShiftID -1 is treated as the service's fetch-failure marker,
                // so nothing is loaded.
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }

                // Keeps a shift if any of its WorkGroupIDs matches an authorized work group; for
                // example, a shift linked to groups 4 and 9 stays when only group 9 is authorized.
                prvShiftInfos = e.Result.Where(n => n.WorkGroupIDs.Any(m => GlobalData.AuthorizedWorkGroups.FirstOrDefault(k => k.WorkGroupID == m) != null)).ToList();
                prvItemConverter.Source = prvShiftInfos;
                // With exactly one authorized organization it is selected automatically, which
                // runs the OrganizationID branch of the property handler and fills the filtered
                // lists.
                if (GlobalData.AuthorizedOrganizations.Count == 1)
                    prvWorkGroupShiftExtend.OrganizationID = GlobalData.AuthorizedOrganizations[0].OrganizationID;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Answers the Verify button: on success it enables add, edit and remove and replaces the
        /// model's list with the group's rows.
        /// </summary>
        private void prvShiftClient_GetWorkGroupShiftsCompleted(object sender, GetWorkGroupShiftsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Uses the same -1 failure marker check as the shift info load.
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }
                uxAddButton.IsEnabled = uxEditButton.IsEnabled = uxRemoveButton.IsEnabled = true;
                prvWorkGroupShiftExtend.WorkGroupShifts = e.Result;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Mirrors a server-side removal in the local list so the remaining rows stay contiguous
        /// without a reload.
        /// </summary>
        private void prvShiftClient_RemoveWorkGroupShiftCompleted(object sender, RemoveWorkGroupShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The removed row comes back as UserState from uxRemoveButton_Click.
                    WorkGroupShift item = (WorkGroupShift)e.UserState;
                    // With one row left it must be the removed one, so the list is simply emptied.
                    if (prvWorkGroupShiftExtend.WorkGroupShifts.Count == 1)
                        prvWorkGroupShiftExtend.WorkGroupShifts.Clear();
                    else
                    {
                        // When the earliest row is removed, the row that started at its end date
                        // inherits its start; for example, removing [A,B] before [B,C] leaves
                        // [A,C].
                        if (prvWorkGroupShiftExtend.WorkGroupShifts.Min(n => n.StartDate) == item.StartDate)
                        {
                            prvWorkGroupShiftExtend.WorkGroupShifts.RemoveBy(n => n.WorkGroupShiftID == item.WorkGroupShiftID);
                            WorkGroupShift t = prvWorkGroupShiftExtend.WorkGroupShifts.FirstOrDefault(n => (n.StartDate == item.EndDate));
                            if (t != null)
                            {
                                t.StartDate = item.StartDate;
                            }
                        }
                        else
                        {
                            // Otherwise the row that ended at the removed row's start is stretched
                            // over the gap.
                            prvWorkGroupShiftExtend.WorkGroupShifts.RemoveBy(n => n.WorkGroupShiftID == item.WorkGroupShiftID);
                            WorkGroupShift t = prvWorkGroupShiftExtend.WorkGroupShifts.FirstOrDefault(n => (n.EndDate == item.StartDate));
                            if (t != null)
                            {
                                ShamsiDate startShamsi = ShamsiDate.FromGregorian(t.StartDate.Value);
                                // If the stretch would reach a later ShamsiDate year than the
                                // predecessor's start year, its end is capped at the date built
                                // from (1, 1, start year + 1). For example, a start in year Y and
                                // a removed end in year Y+2 cap at (1, 1, Y+1); otherwise the
                                // predecessor takes the removed row's end.
                                if (startShamsi.Year < ShamsiDate.FromGregorian(item.EndDate.Value).Year)
                                {
                                    t.EndDate = new ShamsiDate(1, 1, (ushort)(startShamsi.Year + 1)).ToDateTime();
                                }
                                else
                                {
                                    t.EndDate = item.EndDate;
                                }
                            }
                        }
                    }
                    // Called only after success, so a failed removal leaves the current mode as it
                    // was.
                    ResetMode();
                }
                else
                {
                    // The name of ErrorType is used as a resource key to pick the message shown.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Applies a successful edit to the local rows using prvOldStartDate, because the model
        /// already holds the new values.
        /// </summary>
        private void prvShiftClient_EditWorkGroupShiftCompleted(object sender, EditWorkGroupShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The edited row still holds its old start in the list, so an equal minimum
                    // means it was the earliest row and has no predecessor to adjust.
                    if (prvWorkGroupShiftExtend.WorkGroupShifts.Min(n => n.StartDate) == prvOldStartDate)
                    {
                        WorkGroupShift l = prvWorkGroupShiftExtend.WorkGroupShifts.First(n => n.WorkGroupShiftID == prvWorkGroupShiftExtend.WorkGroupShiftID);
                        l.ShiftID = prvWorkGroupShiftExtend.ShiftID;
                        l.ShiftName = prvWorkGroupShiftExtend.ShiftName;
                        l.StartDate = prvWorkGroupShiftExtend.StartDate;
                    }
                    else
                    {
                        // Otherwise the predecessor that ended at the old start now ends at the
                        // new start, keeping rows contiguous. First throws if no row ends exactly
                        // there, and the edited row's own EndDate is left unchanged.
                        prvWorkGroupShiftExtend.WorkGroupShifts.First(n => n.EndDate == prvOldStartDate).EndDate = prvWorkGroupShiftExtend.StartDate;

                        WorkGroupShift l = prvWorkGroupShiftExtend.WorkGroupShifts.First(n => n.WorkGroupShiftID == prvWorkGroupShiftExtend.WorkGroupShiftID);
                        l.StartDate = prvWorkGroupShiftExtend.StartDate;
                        l.ShiftID = prvWorkGroupShiftExtend.ShiftID;
                        l.ShiftName = prvWorkGroupShiftExtend.ShiftName;

                    }
                    ResetMode();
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
        /// Adds the new row locally once the server accepts it; e.Result.Value carries the new id
        /// as text and is parsed with int.Parse.
        /// </summary>
        private void prvShiftClient_AddWorkGroupShiftCompleted(object sender, AddWorkGroupShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // UserState is the row chosen by ApplyAdd and may be null. When that row
                    // starts on or before the new start, it is cut to end where the new row
                    // begins; for example, existing [A,C] with a new start B gives [A,B] and
                    // [B,C].
                    WorkGroupShift t = e.UserState as WorkGroupShift;
                    if (t != null && t.StartDate <= prvWorkGroupShiftExtend.StartDate.Value)
                        t.EndDate = prvWorkGroupShiftExtend.StartDate;
                    prvWorkGroupShiftExtend.WorkGroupShifts.Add(new WorkGroupShift
                    {
                        EndDate = prvWorkGroupShiftExtend.EndDate,
                        StartDate = prvWorkGroupShiftExtend.StartDate,
                        WorkGroupShiftID = int.Parse(e.Result.Value),
                        ShiftName = prvShiftInfos.First(n => n.ShiftID == prvWorkGroupShiftExtend.ShiftID).ShiftName,
                        ShiftID = prvWorkGroupShiftExtend.ShiftID,
                        Offset = prvWorkGroupShiftExtend.Offset,
                        OrganizationID = prvWorkGroupShiftExtend.OrganizationID
                    });
                    ResetMode();
                }
                else
                {
                    // ApplyAdd may have computed EndDate, so it is cleared here when the add
                    // fails.
                    prvWorkGroupShiftExtend.EndDate = null;
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                prvWorkGroupShiftExtend.EndDate = null;
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Last step of a save, reached from the validation handler. Item1 true means edit and
        /// false means add, and Item2 is the neighbouring row from ApplyAdd, passed on as the add
        /// call's UserState.
        /// </summary>
        private void Apply(Tuple<bool, WorkGroupShift> state)
        {
            WorkGroupShift assign = new WorkGroupShift()
            {

                EndDate = prvWorkGroupShiftExtend.EndDate,
                Offset = prvWorkGroupShiftExtend.Offset,
                OrganizationID = prvWorkGroupShiftExtend.OrganizationID,
                ShiftID = prvWorkGroupShiftExtend.ShiftID,
                ShiftName = prvWorkGroupShiftExtend.ShiftName,
                StartDate = prvWorkGroupShiftExtend.StartDate,
                WorkGroupShiftID = prvWorkGroupShiftExtend.WorkGroupShiftID
            };

            // Edit also sends prvOldStartDate, the start the row had before editing.
            if (state.Item1)
            {
                uxBusyIndicator.Show(TextResource.Resources.Updating);
                prvShiftClient.EditWorkGroupShiftAsync(GlobalData.CurrentUser.Token, assign,
                    prvWorkGroupShiftExtend.WorkGroupID.Value, prvOldStartDate);
            }
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.Inserting);
                prvShiftClient.AddWorkGroupShiftAsync(GlobalData.CurrentUser.Token, assign,
                    prvWorkGroupShiftExtend.WorkGroupID.Value, state.Item2);
            }
        }
        #endregion Web Methods


        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false closes the child window.
            DialogResult = false;
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A null Tag means idle, so the first click enters Add mode. Once EnableAddMode sets
            // the Tag, the next click validates and saves.
            if (uxAddButton.Tag == null)
            {
                EnableAddMode();
            }
            else
            {
                if (ValidateForm())
                {
                    // چنانچه الگوی شیفتی هفتگی باشد
                    if (prvShiftInfos.First(n => n.ShiftID == prvWorkGroupShiftExtend.ShiftID).ShiftMode == ShiftMode.Weekly)
                    {
                        // For weekly shifts that do not start on a Saturday, the user is prompted.
                        // Yes keeps the date and sets Offset, No moves the start back to the
                        // previous Saturday, and Cancel does nothing.
                        if (prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek != DayOfWeek.Saturday)
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.AssignUserShiftWeeklyDateInvalid, TextResource.Resources.Warning, MessageBoxButtons.YesNoCancel, r =>
                                {
                                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                    {
                                        // DayOfWeek counts Sunday as 0, so a Tuesday start (2)
                                        // gives Offset 3, the number of days after the preceding
                                        // Saturday.
                                        prvWorkGroupShiftExtend.Offset = (int)prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek + 1;
                                        ApplyAdd();
                                    }
                                    else if (r == Solmevel.Silverlight.Controls.DialogResult.No)
                                    {
                                        // Going back DayOfWeek + 1 days always lands on the
                                        // previous Saturday; for example, Tuesday (2) goes back 3
                                        // days. The moved date is checked again for clashes,
                                        // because ValidateForm only saw the old one.
                                        prvWorkGroupShiftExtend.StartDate =
                                            prvWorkGroupShiftExtend.StartDate.Value.AddDays(-((int)prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek + 1));
                                        if (prvWorkGroupShiftExtend.WorkGroupShifts.Any(n => n.StartDate == prvWorkGroupShiftExtend.StartDate.Value && n.WorkGroupShiftID != prvWorkGroupShiftExtend.WorkGroupShiftID))
                                            uxValidationSummary.Show(TextResource.Resources.OverlapInDateValues);
                                        else
                                            ApplyAdd();
                                    }
                                });
                        }
                        else
                        {
                            ApplyAdd();
                        }
                    }
                    else
                    {
                        ApplyAdd();
                    }
                }
            }
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same two-click pattern as Add. The first click copies the selected row into
            // the model and records its original start.
            if (uxEditButton.Tag == null)
            {
                if (uxWorkGroupShiftDataGrid.SelectedItems.Count > 0)
                {
                    WorkGroupShift sh = uxWorkGroupShiftDataGrid.SelectedItem as WorkGroupShift;
                    // Rows from an organization that has no loaded shift cannot be edited here.
                    if (prvShiftInfos.Any(n => n.OrganizationID == sh.OrganizationID))
                    {
                        prvWorkGroupShiftExtend.EndDate = sh.EndDate;
                        prvWorkGroupShiftExtend.StartDate = sh.StartDate;
                        prvWorkGroupShiftExtend.WorkGroupShiftID = sh.WorkGroupShiftID;
                        prvWorkGroupShiftExtend.ShiftID = sh.ShiftID;
                        prvWorkGroupShiftExtend.ShiftName = sh.ShiftName;
                        prvWorkGroupShiftExtend.Offset = sh.Offset;
                        prvWorkGroupShiftExtend.OrganizationID = sh.OrganizationID;
                        // Recorded before editing so the completion handler can locate the row's
                        // predecessor; .Value requires the row to have a start date.
                        prvOldStartDate = sh.StartDate.Value;
                        EnableEditMode();
                    }
                    else
                        SolmevelMessageBox.Show(TextResource.Resources.NotAccessAccordingToRole);
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                if (ValidateForm())
                {
                    // چنانچه الگوی شیفتی هفتگی باشد
                    if (prvShiftInfos.First(n => n.ShiftID == prvWorkGroupShiftExtend.ShiftID).ShiftMode == ShiftMode.Weekly)
                    {
                        // Applies the same weekly Saturday check as in uxAddButton_Click, ending
                        // in ApplyEdit instead of ApplyAdd.
                        if (prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek != DayOfWeek.Saturday)
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.AssignUserShiftWeeklyDateInvalid, TextResource.Resources.Warning, MessageBoxButtons.YesNoCancel, r =>
                                {
                                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                    {
                                        prvWorkGroupShiftExtend.Offset = (int)prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek + 1;
                                        ApplyEdit();
                                    }
                                    else if (r == Solmevel.Silverlight.Controls.DialogResult.No)
                                    {
                                        prvWorkGroupShiftExtend.StartDate =
                                            prvWorkGroupShiftExtend.StartDate.Value.AddDays(-((int)prvWorkGroupShiftExtend.StartDate.Value.DayOfWeek + 1));
                                        if (prvWorkGroupShiftExtend.WorkGroupShifts.Any(n => n.StartDate == prvWorkGroupShiftExtend.StartDate.Value && n.WorkGroupShiftID != prvWorkGroupShiftExtend.WorkGroupShiftID))
                                            uxValidationSummary.Show(TextResource.Resources.OverlapInDateValues);
                                        else
                                            ApplyEdit();
                                    }
                                });
                        }
                        else
                        {
                            ApplyEdit();
                        }
                    }
                    else
                    {
                        ApplyEdit();
                    }
                }
            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation first. The selected row is then sent both as the item to
            // remove and as UserState for the completion handler.
            if (uxWorkGroupShiftDataGrid.SelectedItems.Count > 0)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo,
                    r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            WorkGroupShift assign = uxWorkGroupShiftDataGrid.SelectedItem as WorkGroupShift;
                            uxBusyIndicator.Show(TextResource.Resources.Removing);
                            prvShiftClient.RemoveWorkGroupShiftAsync(GlobalData.CurrentUser.Token, assign,
                                prvWorkGroupShiftExtend.WorkGroupID.Value, assign);
                        }
                    });
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            ResetMode();
        }

        private void uxVerifyButton_Click(object sender, RoutedEventArgs e)
        {
            // Loads the assignments of the chosen work group; .Value throws if no work group is
            // selected.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftClient.GetWorkGroupShiftsAsync(GlobalData.CurrentUser.Token, prvWorkGroupShiftExtend.WorkGroupID.Value);
        }

        #endregion Events Handler

        #region Private Methods

        bool ValidateForm()
        {
            // Collects every problem so they are shown together; the method returns true only when
            // none were found.
            List<string> Errs = new List<string>();
            if (!prvWorkGroupShiftExtend.ShiftID.HasValue)
            {
                Errs.Add(TextResource.Resources.PleaseSelectShift);
            }

            if (!prvWorkGroupShiftExtend.StartDate.HasValue)
            {
                Errs.Add(TextResource.Resources.PleaseEnterStartDate);
            }
            else if (prvWorkGroupShiftExtend.StartDate.Value < GlobalData.Settings.ApplicationStartDate)
            {
                Errs.Add(TextResource.Resources.WorkGroupShiftStartDateLessThanApplicationStartDate);
            }
            else if (prvWorkGroupShiftExtend.WorkGroupShifts.Any(n => n.StartDate == prvWorkGroupShiftExtend.StartDate && n.WorkGroupShiftID != prvWorkGroupShiftExtend.WorkGroupShiftID))
            {
                Errs.Add(TextResource.Resources.OverlapInDateValues);
            }

            // Only temporary assignments are range-checked here, and a start equal to the end is
            // rejected too.
            if (prvWorkGroupShiftExtend.IsTemporary && prvWorkGroupShiftExtend.EndDate != null && prvWorkGroupShiftExtend.StartDate != null && prvWorkGroupShiftExtend.StartDate >= prvWorkGroupShiftExtend.EndDate)
            {
                Errs.Add(TextResource.Resources.InvalidRengeDate);
            }

            if (Errs.Count > 0)
                uxValidationSummary.Show(Errs.ToArray());
            else
                return true;


            return false;
        }

        void EnableEditMode()
        {
            // In Edit mode only the Edit button (now Save) and Cancel act. Organization, work
            // group and Verify are locked so the loaded list stays the one being edited.
            uxRemoveButton.IsEnabled = uxAddButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxStartDateBox.IsEnabled = true;
            uxShiftComboBox.IsEnabled = true;
            uxEditButton.Tag = true;
            uxEditButton.Content = TextResource.Resources.Save;
            uxOrganizationComboBox.IsEnabled = uxWorkGroupComboBox.IsEnabled = uxVerifyButton.IsEnabled = false;
        }

        void ResetMode()
        {
            // Returns the form to idle: it clears the date range, offset and shift, restores the
            // button captions, and clears both Tags so the next Add or Edit click enters its mode
            // again.
            uxOffsetNumericUpDown.IsEnabled = false;
            uxCancelButton.IsEnabled = false;
            uxRemoveButton.IsEnabled = true;
            uxAddButton.IsEnabled = true;
            uxEditButton.IsEnabled = true;
            prvWorkGroupShiftExtend.StartDate = prvWorkGroupShiftExtend.EndDate = null;
            prvWorkGroupShiftExtend.Offset = 0;
            prvWorkGroupShiftExtend.ShiftID = null;
            uxOffsetNumericUpDown.IsEnabled = false;
            uxStartDateBox.IsEnabled = false;
            uxEditButton.Tag = uxAddButton.Tag = null;
            uxOrganizationComboBox.IsEnabled = uxWorkGroupComboBox.IsEnabled = uxVerifyButton.IsEnabled = true;
            uxEditButton.Content = TextResource.Resources.Edit;
            uxAddButton.Content = TextResource.Resources.New;
            uxShiftComboBox.IsEnabled = false;
        }

        void EnableAddMode()
        {
            // Add-mode counterpart of EnableEditMode: the Add button becomes Save and its Tag
            // marks the mode.
            uxEditButton.IsEnabled = uxRemoveButton.IsEnabled = false;
            uxShiftComboBox.IsEnabled = uxCancelButton.IsEnabled = uxStartDateBox.IsEnabled = true;
            uxAddButton.Tag = true;
            uxAddButton.Content = TextResource.Resources.Save;
            uxOrganizationComboBox.IsEnabled = uxWorkGroupComboBox.IsEnabled = uxVerifyButton.IsEnabled = false;
        }


        void ApplyAdd()
        {
            // For a non-temporary addition, the end date is worked out from the loaded rows before
            // the server is asked to validate. The row found here travels on to
            // AddWorkGroupShiftCompleted.
            WorkGroupShift ws = null;
            if (!prvWorkGroupShiftExtend.IsTemporary)
            {
                prvWorkGroupShiftExtend.EndDate = null;
                // The earliest non-temporary row decides the case. If it starts after the new
                // start, the new row ends where that row begins; for example, a new start A before
                // an existing start B gives [A,B].
                ws = prvWorkGroupShiftExtend.WorkGroupShifts.OrderBy(n => n.StartDate).FirstOrDefault(n => !n.IsTemporary);
                if (ws != null)
                {
                    if ((ws.StartDate) > prvWorkGroupShiftExtend.StartDate.Value)
                    {
                        prvWorkGroupShiftExtend.EndDate = ws.StartDate;
                    }
                    else
                    {
                        // Otherwise the row spanning the new start lends its end date, and the
                        // completion handler later cuts that row to end at the new start.
                        ws = prvWorkGroupShiftExtend.WorkGroupShifts.FirstOrDefault(n => (n.StartDate) <= prvWorkGroupShiftExtend.StartDate && n.EndDate > prvWorkGroupShiftExtend.StartDate);
                        if (ws != null)
                        {
                            prvWorkGroupShiftExtend.EndDate = ws.EndDate;
                        }
                    }
                }

                if (prvWorkGroupShiftExtend.EndDate == null)
                {
                    // With no row to bound it, the end is the ShamsiDate built from (1, 1, start
                    // year + 1).
                    prvWorkGroupShiftExtend.EndDate = new ShamsiDate(1, 1, (ushort)(ShamsiDate.FromGregorian(prvWorkGroupShiftExtend.StartDate.Value).Year + 1)).ToDateTime();
                }
            }

            uxBusyIndicator.Show(TextResource.Resources.LoadingData);

            AssignShift assign = new AssignShift()
            {

                EndDate = prvWorkGroupShiftExtend.EndDate,
                IsTemporary = prvWorkGroupShiftExtend.IsTemporary,
                Offset = prvWorkGroupShiftExtend.Offset,
                OrganizationID = prvWorkGroupShiftExtend.OrganizationID,
                ShiftID = prvWorkGroupShiftExtend.ShiftID,
                ShiftName = prvWorkGroupShiftExtend.ShiftName,
                StartDate = prvWorkGroupShiftExtend.StartDate
            };
            // The shift's Length is sent to the server along with the assignment.
            byte len = prvShiftInfos.First(n => n.ShiftID == assign.ShiftID).Length;
            prvShiftClient.ValidateWorkGroupAssignShiftAsync(GlobalData.CurrentUser.Token, assign, len,
                prvWorkGroupShiftExtend.WorkGroupID.Value, new Tuple<bool, WorkGroupShift>(false, ws));
        }

        void ApplyEdit()
        {
            // Edit counterpart of ApplyAdd: the end date is sent as the model holds it, and no
            // neighbouring row is passed on.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);

            AssignShift assign = new AssignShift()
            {
                EndDate = prvWorkGroupShiftExtend.EndDate,
                IsTemporary = prvWorkGroupShiftExtend.IsTemporary,
                Offset = prvWorkGroupShiftExtend.Offset,
                OrganizationID = prvWorkGroupShiftExtend.OrganizationID,
                ShiftID = prvWorkGroupShiftExtend.ShiftID,
                ShiftName = prvWorkGroupShiftExtend.ShiftName,
                StartDate = prvWorkGroupShiftExtend.StartDate
            };

            byte len = prvShiftInfos.First(n => n.ShiftID == assign.ShiftID).Length;

            // Item1 set to true routes Apply to the edit call once validation returns.
            prvShiftClient.ValidateWorkGroupAssignShiftAsync(GlobalData.CurrentUser.Token, assign,
                len, prvWorkGroupShiftExtend.WorkGroupID.Value, new Tuple<bool, WorkGroupShift>(true, null));
        }

        #endregion Private Methods
    }
}
