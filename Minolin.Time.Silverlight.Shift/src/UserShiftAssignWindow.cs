/*
 * Lets a user pick an employee, view that employee's shift assignments in a grid, and add, edit or
 * remove them through asynchronous shift service calls. A single UserShift buffer is bound as the
 * form's DataContext and holds whatever is being entered; the grid rows are changed only after the
 * server reports success. Adding and editing both go through ValidateForm, then ApplyAdd or
 * ApplyEdit, then a server validation call, whose completion handler issues the real add or edit
 * call. The Tag of the add and edit buttons marks whether that mode is active, and ResetMode
 * returns the form to idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using static Solmevel.Silverlight.Extension;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class UserShiftAssignWindow : ChildWindow
    {
        #region [ Field(s) ]
        /// <summary>
        /// Grid rows for the selected user. Non-temporary rows are kept as an unbroken chain, where
        /// each row's EndDate equals the next row's StartDate; the add, edit and remove handlers
        /// rely on this to find neighbours.
        /// </summary>
        private ObservableCollection<UserShift> prvUserShiftGridSource;
        /// <summary>
        /// Shift definitions for the user's organization, filtered to authorized work groups;
        /// several handlers call First on it by ShiftID, so it must be loaded before a shift is
        /// chosen.
        /// </summary>
        private ObservableCollection<ShiftInfo> prvShiftInfos;
        private ShiftServiceClient prvShiftClient = new ShiftServiceClient();
        /// <summary>
        /// Editing buffer bound to the form; it is a copy, so grid rows stay unchanged until the
        /// server confirms.
        /// </summary>
        private UserShift prvUserShift = new UserShift();
        /// <summary>
        /// StartDate of the row as it was when editing began, used after the edit to find the row
        /// that ends where this one started.
        /// </summary>
        private DateTime prvOldStartDate;
        private int prvUserID;
        /// <summary>
        /// Lower bound for any start date entered in ValidateForm.
        /// </summary>
        private DateTime prvEmploymentStartDate;
        #endregion

        #region [ Constructor(s) ]
        /// <summary>
        /// Subscribes every completion handler once on the shared client, so each async call
        /// started later reports back here; binding the buffer as DataContext lets the form's
        /// controls write into prvUserShift.
        /// </summary>
        public UserShiftAssignWindow()
        {
            InitializeComponent();
            prvShiftClient.GetOrganizationShiftInfosCompleted += new EventHandler<GetOrganizationShiftInfosCompletedEventArgs>(prvShiftClient_GetOrganizationShiftInfosCompleted);
            prvShiftClient.GetUserShiftsCompleted += new EventHandler<GetUserShiftsCompletedEventArgs>(prvShiftClient_GetUserShiftsCompleted);
            prvShiftClient.AddUserShiftCompleted += new EventHandler<AddUserShiftCompletedEventArgs>(prvShiftClient_AddUserShiftCompleted);
            prvShiftClient.EditUserShiftCompleted += new EventHandler<EditUserShiftCompletedEventArgs>(prvShiftClient_EditUserShiftCompleted);
            prvShiftClient.RemoveUserShiftCompleted += new EventHandler<RemoveUserShiftCompletedEventArgs>(prvShiftClient_RemoveUserShiftCompleted);
            prvShiftClient.ValidateUserAssignShiftCompleted += new EventHandler<ValidateUserAssignShiftCompletedEventArgs>(prvShiftClient_ValidateUserAssignShiftCompleted);
            prvUserShift.PropertyChanged += new PropertyChangedEventHandler(prvUserShift_PropertyChanged);
            DataContext = prvUserShift;
        }
        #endregion

        #region [ Event Handler(s) ]
        /// <summary>
        /// When a shift is chosen, fills in its OrganizationID and name and sets up the offset
        /// control; ShiftID set to null (as ResetMode does) skips all of this.
        /// </summary>
        private void prvUserShift_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UserShift sendUserShift = (sender as UserShift);
            if (e.PropertyName == "ShiftID")
            {
                if (sendUserShift.ShiftID.HasValue)
                {
                    // First throws if the chosen ID is not in prvShiftInfos, which the combo box
                    // is filled from.
                    ShiftInfo shiftInfo = prvShiftInfos.First(n => n.ShiftID == sendUserShift.ShiftID);
                    prvUserShift.OrganizationID = shiftInfo.OrganizationID;
                    prvUserShift.ShiftName = shiftInfo.ShiftName;
                    if (shiftInfo.ShiftMode == 0)
                        uxOffsetNumericUpDown.IsEnabled = false;
                    else
                    {
                        // Offsets run from 0 to Length - 1, e.g. 0 to 6 for a shift of length 7.
                        uxOffsetNumericUpDown.IsEnabled = true;                        
                        uxOffsetNumericUpDown.Maximum = shiftInfo.Length - 1;
                    }
                }
            }

        }
        /// <summary>
        /// Receives the server's check of a pending add or edit; UserState carries (isEdit, row to
        /// trim on add) as built in ApplyAdd or ApplyEdit.
        /// </summary>
        private void prvShiftClient_ValidateUserAssignShiftCompleted(object sender, ValidateUserAssignShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                Tuple<bool, UserShift> state = e.UserState as Tuple<bool, UserShift>;
                // A null list, a single date with year 1, a non-empty list and an empty list each
                // lead to a different outcome; only the last two go on to save.
                if (e.Result == null)
                    SolmevelMessageBox.Show(TextResource.Resources.AssignUserShiftStartDateMustBeAfterWorkGroupStartDate);
                else if (e.Result.Count == 1 && e.Result[0].Year == 1)
                    SolmevelMessageBox.Show(TextResource.Resources.CanNotAssignShiftToNonUniformShiftTypeWorkgroupRange);
                else if (e.Result.Count > 0)
                    SolmevelMessageBox.Show(TextResource.Resources.UserShiftDutyDaysInHoliday, TextResource.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, r =>
                        {
                            // Saving goes ahead only if the user accepts the warning about the
                            // dates returned.
                            if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                // Item1 true means the request came from ApplyEdit, which edits by
                                // the old start date; otherwise Item2 is passed as user state so
                                // the add handler can trim that row.
                                if (state.Item1)
                                    prvShiftClient.EditUserShiftAsync(GlobalData.CurrentUser.Token, prvUserShift, prvUserID, prvOldStartDate);
                                else
                                {
                                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                                    prvShiftClient.AddUserShiftAsync(GlobalData.CurrentUser.Token, prvUserShift, prvUserID, state.Item2);
                                }
                            }
                        });
                else
                {
                    // No dates returned, so the save goes ahead without asking.
                    if (state.Item1)
                        prvShiftClient.EditUserShiftAsync(GlobalData.CurrentUser.Token, prvUserShift, prvUserID, prvOldStartDate);
                    else
                    {
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                        prvShiftClient.AddUserShiftAsync(GlobalData.CurrentUser.Token, prvUserShift, prvUserID, state.Item2);
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(e.Error.Message);
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// Updates the grid after a removal so the non-temporary chain has no gap; the removed row
        /// comes back as UserState.
        /// </summary>
        private void prvShiftClient_RemoveUserShiftCompleted(object sender, RemoveUserShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserShift item = (UserShift)e.UserState;
                    // Temporary rows are not part of the chain, so they are just dropped.
                    if (item.IsTemporary)
                        prvUserShiftGridSource.RemoveBy(n => n.UserShiftID == item.UserShiftID);
                    else
                    {
                        // With a single row there is no neighbour to adjust.
                        if (prvUserShiftGridSource.Count == 1)
                            prvUserShiftGridSource.Clear();
                        else if (prvUserShiftGridSource.Where(n => !n.IsTemporary).Min(n => n.StartDate) == item.StartDate)
                        {
                            // Removing the earliest row: the row that started at its end now
                            // starts at its start. E.g. removing Jan1–Mar1 makes the row Mar1–Jun1
                            // become Jan1–Jun1.
                            prvUserShiftGridSource.RemoveBy(n => n.UserShiftID == item.UserShiftID);
                            UserShift eldestUserShift = prvUserShiftGridSource.FirstOrDefault(n => n.StartDate == item.EndDate);
                            if (eldestUserShift != null)
                                eldestUserShift.StartDate = item.StartDate;
                        }
                        else
                        {
                            // Removing a later row: the row ending at its start is stretched to
                            // its end. E.g. removing Mar1–Jun1 makes Jan1–Mar1 become Jan1–Jun1.
                            prvUserShiftGridSource.RemoveBy(n => n.UserShiftID == item.UserShiftID);
                            UserShift beforeUserShift = prvUserShiftGridSource.FirstOrDefault(n => n.EndDate == item.StartDate);
                            if (beforeUserShift != null)
                                beforeUserShift.EndDate = item.EndDate;
                        }
                    }
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }
        /// <summary>
        /// Applies a confirmed edit from the buffer to the matching grid row, keeping the chain
        /// joined.
        /// </summary>
        private void prvShiftClient_EditUserShiftCompleted(object sender, EditUserShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Temporary rows stand alone, so all edited fields are copied over.
                    if (prvUserShift.IsTemporary)
                    {
                        var item = prvUserShiftGridSource.First(n => n.UserShiftID == prvUserShift.UserShiftID);
                        item.StartDate = prvUserShift.StartDate;
                        item.EndDate = prvUserShift.EndDate;
                        item.ShiftID = prvUserShift.ShiftID;
                        item.Offset = prvUserShift.Offset;
                        item.ShiftName = prvUserShift.ShiftName;
                    }
                    else
                    {
                        // If the edited row was the earliest, only its own start moves; no earlier
                        // row needs to change.
                        if (prvUserShiftGridSource.Where(n => !n.IsTemporary).Min(n => n.StartDate) == prvOldStartDate)
                        {
                            var item = prvUserShiftGridSource.First(n => n.UserShiftID == prvUserShift.UserShiftID);
                            item.ShiftID = prvUserShift.ShiftID;
                            item.ShiftName = prvUserShift.ShiftName;
                            item.StartDate = prvUserShift.StartDate;
                        }
                        else
                        {
                            // Otherwise the row that ended at the old start now ends at the new
                            // start, so the chain stays joined.
                            prvUserShiftGridSource.First(n => n.EndDate == prvOldStartDate).EndDate = prvUserShift.StartDate;
                            var item = prvUserShiftGridSource.First(n => n.UserShiftID == prvUserShift.UserShiftID);
                            item.StartDate = prvUserShift.StartDate;
                            item.ShiftID = prvUserShift.ShiftID;
                            item.ShiftName = prvUserShift.ShiftName;
                        }
                    }
                    // Clears the buffer and leaves edit mode only after a successful edit; on
                    // failure the entered values remain for another try.
                    ResetMode();
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }
        /// <summary>
        /// Adds the confirmed row to the grid, using the new ID the server returns as text in
        /// Result.Value.
        /// </summary>
        private void prvShiftClient_AddUserShiftCompleted(object sender, AddUserShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    if (prvUserShift.IsTemporary)
                        prvUserShiftGridSource.Add(new UserShift
                        {
                            EndDate = prvUserShift.EndDate,
                            IsTemporary = true,
                            StartDate = prvUserShift.StartDate,
                            UserShiftID = int.Parse(e.Result.Value),
                            ShiftName=prvShiftInfos.First(n => n.ShiftID == prvUserShift.ShiftID).ShiftName,
                            ShiftID = prvUserShift.ShiftID,
                            Offset = prvUserShift.Offset,
                            OrganizationID = prvUserShift.OrganizationID
                        });
                    else
                    {
                        // This is the row found by ApplyAdd. When the new row is inserted after
                        // its start it is cut off at the new start; when the new row comes before
                        // it, it stays unchanged.
                        UserShift oldUserShift = (UserShift)e.UserState;
                        if (oldUserShift != null && oldUserShift.StartDate <= prvUserShift.StartDate.Value)
                            oldUserShift.EndDate = prvUserShift.StartDate;// آپديت تار يخ تمام
                        prvUserShiftGridSource.Add(new UserShift
                        {
                            EndDate = prvUserShift.EndDate,
                            StartDate = prvUserShift.StartDate,
                            UserShiftID = int.Parse(e.Result.Value),
                            ShiftName = prvShiftInfos.First(n => n.ShiftID == prvUserShift.ShiftID).ShiftName,
                            ShiftID = prvUserShift.ShiftID,
                            Offset = prvUserShift.Offset,
                            OrganizationID = prvUserShift.OrganizationID,
                        });
                    }
                    ResetMode();
                }
                else
                {
                    // EndDate is cleared on failure because ApplyAdd may have filled it in, and a
                    // retry must compute it again.
                    prvUserShift.EndDate = null;
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(e.Error.Message);
                prvUserShift.EndDate = null;
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// A single row with ShiftID -1 is handled as a fetch failure rather than as data.
        /// </summary>
        private void prvShiftClient_GetUserShiftsCompleted(object sender, GetUserShiftsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                {
                    // The returned collection becomes both the field and the grid source, so later
                    // changes to the field's rows show in the grid.
                    prvUserShiftGridSource = (e.Result == null ? null : e.Result);
                    uxUserShiftDataGrid.ItemsSource = prvUserShiftGridSource;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }
        /// <summary>
        /// Loads the shifts offered in the combo box; a single entry with ShiftID -1 is handled as
        /// a fetch failure.
        /// </summary>
        private void prvShiftClient_GetOrganizationShiftInfosCompleted(object sender, GetOrganizationShiftInfosCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                {
                    // Keeps a shift only if at least one of its WorkGroupIDs is among the current
                    // user's authorized work groups.
                    prvShiftInfos = (e.Result).Where(n => n.WorkGroupIDs.Any(m =>
                        GlobalData.AuthorizedWorkGroups.FirstOrDefault(k => k.WorkGroupID == m) != null)).ToObservableCollection();
                    uxShiftComboBox.ItemsSource = prvShiftInfos;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Checks the chosen employee against several conditions before loading data; only when all
        /// pass are the buttons enabled and both lists requested.
        /// </summary>
        private void uxUserSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            if (e.UserInfo != null)
            {
                // Below this status value the grid is cleared and the add, edit and remove buttons
                // are disabled.
                if (e.UserInfo.EmploymentStatusID < 3)
                {
                    uxUserShiftDataGrid.ItemsSource = null;
                    ChangeFormState(false);
                    SolmevelMessageBox.Show(TextResource.Resources.UserIsNotInService);
                }
                else
                {
                    // Blocks a user with RoleID below 4 from changing their own shifts.
                    if (e.UserInfo.PersonelCode == GlobalData.CurrentUser.PersonelCode
                        && e.UserInfo.RoleID < 4)
                        SolmevelMessageBox.Show(TextResource.Resources.CannotChangeSelfShift);
                    else if (GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == e.UserInfo.WorkGroupID.Value).ShiftTypeID == 3)
                        SolmevelMessageBox.Show(TextResource.Resources.CannotAssignShiftToUniformWorkGroups);
                    else
                    {

                        ChangeFormState(true);
                        // Passes 2 while two requests are started below; each of their completion
                        // handlers calls Hide.
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData, 2);
                        prvUserID = e.UserInfo.UserID;
                        // Value is read without a check, so it throws if the employee has no
                        // employment start date.
                        prvEmploymentStartDate = e.UserInfo.EmploymentStartDate.Value;
                        prvShiftClient.GetOrganizationShiftInfosAsync(GlobalData.CurrentUser.Token, e.UserInfo.OrganizationID);
                        prvShiftClient.GetUserShiftsAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID);
                    }
                }
            }
        }
        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion

        #region [ Method(s) ]
        /// <summary>
        /// Edit mode: the add, remove and temporary controls are locked so only shift and start
        /// date can change, and the edit button becomes Save; Tag true sends the next click to the
        /// save path.
        /// </summary>
        private void EnableEditMode()
        {
            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxAddButton.IsEnabled = false;
            uxUserSearchControl.IsEnabled = false;
            uxIsTemporaryCheckBox.IsEnabled = false;
            uxShiftComboBox.IsEnabled = uxStartDateBox.IsEnabled = true;
            uxEditButton.Tag = true;
            uxEditButton.Content = TextResource.Resources.Save;
        }
        /// <summary>
        /// Returns to idle: clears the buffer and inputs and sets both button Tags to null so the
        /// next click starts a new add or edit.
        /// </summary>
        private void ResetMode()
        {
            uxRemoveButton.IsEnabled = true;
            uxCancelButton.IsEnabled = false;
            uxAddButton.IsEnabled = true;
            uxUserSearchControl.IsEnabled = true;
            uxEditButton.IsEnabled = true;

            // Setting ShiftID to null raises PropertyChanged, but the handler ignores a null
            // ShiftID.
            prvUserShift.ShiftID = null;
            prvUserShift.StartDate = null;
            prvUserShift.EndDate = null;
            prvUserShift.IsTemporary = false;
            prvUserShift.Offset = 0;
            prvUserShift.ShiftName = string.Empty;

            uxIsTemporaryCheckBox.IsChecked = false;
            uxOffsetNumericUpDown.IsEnabled = false;
            uxIsTemporaryCheckBox.IsEnabled = false;
            uxStartDateBox.IsEnabled = false;
            uxStartDateBox.ClearValue();
            uxEndDateBox.ClearValue();
            uxShiftComboBox.IsEnabled = false;
            uxEditButton.Tag = uxAddButton.Tag = null;
            uxEditButton.Content = TextResource.Resources.Edit;
            uxAddButton.Content = TextResource.Resources.New;
        }
        /// <summary>
        /// Add mode: Tag true makes the next add click save instead of entering the mode again.
        /// </summary>
        private void EnableAddMode()
        {
            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxEditButton.IsEnabled = false;
            uxUserSearchControl.IsEnabled = false;
            uxAddButton.Tag = true;
            uxIsTemporaryCheckBox.IsEnabled = uxStartDateBox.IsEnabled = uxShiftComboBox.IsEnabled = true;
            uxAddButton.Content = TextResource.Resources.Save;
        }

        /// <summary>
        /// First click enters add mode, second click validates and saves.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo == null)
                SolmevelMessageBox.Show( TextResource.Resources.PleaseSearchTheUser);
            else if (uxAddButton.Tag == null)
                EnableAddMode();
            else
            {
                    if (ValidateForm())
                    {
                        // For ShiftMode 0 the start date is expected to be a Saturday; otherwise
                        // the user can keep the date and shift the offset (Yes), move the date
                        // back (No), or cancel.
                        if (prvShiftInfos.First(n => n.ShiftID == prvUserShift.ShiftID).ShiftMode == 0)
                            if (prvUserShift.StartDate.Value.DayOfWeek != DayOfWeek.Saturday)
                                SolmevelMessageBox.Show(TextResource.Resources.AssignUserShiftWeeklyDateInvalid, TextResource.Resources.Warning, MessageBoxButtons.YesNoCancel,
                                    r =>
                                    {
                                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                        {
                                            // Keeps the date and turns its weekday into an offset:
                                            // DayOfWeek runs Sunday 0 to Saturday 6, so Tuesday
                                            // (2) gives offset 3.
                                            prvUserShift.Offset = (int)prvUserShift.StartDate.Value.DayOfWeek + 1;
                                            ApplyAdd();
                                        }
                                        else if (r == Solmevel.Silverlight.Controls.DialogResult.No)
                                        {
                                            // Moves back to the previous Saturday: Tuesday (2)
                                            // goes back 3 days and Sunday (0) goes back 1. The new
                                            // date has to be checked again for a clash with
                                            // another row's start.
                                            prvUserShift.StartDate = prvUserShift.StartDate.Value.AddDays(-(int)prvUserShift.StartDate.Value.DayOfWeek - 1);
                                            if (prvUserShiftGridSource.Any(n => n.StartDate == prvUserShift.StartDate.Value &&
                                                !n.IsTemporary && n.UserShiftID != prvUserShift.UserShiftID))
                                                uxValidationSummary.Show(TextResource.Resources.OverlapInDateValues);
                                            else
                                                ApplyAdd();
                                        }
                                    });
                            else
                                ApplyAdd();
                        else
                            ApplyAdd();
                    }
            }
        }
        /// <summary>
        /// Mirrors uxAddButton_Click: first click loads the selected row into the buffer, second
        /// click validates and saves through ApplyEdit.
        /// </summary>
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo == null)
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
            else if (uxEditButton.Tag == null)
            {
                if (uxUserShiftDataGrid.SelectedItems.Count > 0)
                {
                    var sh = uxUserShiftDataGrid.SelectedItem as UserShift;
                    // Editing is allowed only if a loaded shift belongs to the row's organization.
                    if (prvShiftInfos.Any(n => n.OrganizationID == sh.OrganizationID))
                    {
                        prvUserShift.EndDate = sh.EndDate;
                        prvUserShift.StartDate = sh.StartDate;
                        prvUserShift.UserShiftID = sh.UserShiftID;
                        prvUserShift.ShiftID = sh.ShiftID;
                        prvUserShift.ShiftName = sh.ShiftName;
                        prvUserShift.IsTemporary = sh.IsTemporary;
                        prvUserShift.Offset = sh.Offset;
                        prvUserShift.OrganizationID = sh.OrganizationID;
                        // Recorded before any change so the edit handler can find the row that
                        // ends where this one began.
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
                    if (prvShiftInfos.First(n => n.ShiftID == prvUserShift.ShiftID).ShiftMode == 0)
                        if (prvUserShift.StartDate.Value.DayOfWeek != DayOfWeek.Saturday)
                            SolmevelMessageBox.Show(TextResource.Resources.AssignUserShiftWeeklyDateInvalid, TextResource.Resources.Warning, MessageBoxButtons.YesNoCancel,
                                 r =>
                                 {
                                     if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                     {
                                         // Same Saturday handling as in uxAddButton_Click, ending
                                         // in ApplyEdit.
                                         prvUserShift.Offset = (int)prvUserShift.StartDate.Value.DayOfWeek + 1;
                                         ApplyEdit();
                                     }
                                     else if (r == Solmevel.Silverlight.Controls.DialogResult.No)
                                     {
                                         prvUserShift.StartDate = prvUserShift.StartDate.Value.AddDays(-(int)prvUserShift.StartDate.Value.DayOfWeek - 1);
                                         if (prvUserShiftGridSource.Any(n => n.StartDate == prvUserShift.StartDate.Value &&
                                             !n.IsTemporary && n.UserShiftID != prvUserShift.UserShiftID))
                                             uxValidationSummary.Show(TextResource.Resources.OverlapInDateValues);
                                         else
                                             ApplyEdit();
                                     }
                                 });
                        else
                            ApplyEdit();
                    else
                        ApplyEdit();
                }
            }
        }
        /// <summary>
        /// Asks for confirmation, then removes the selected row on the server.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo == null)
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
            else if (uxUserShiftDataGrid.SelectedItems.Count > 0)
            {
                SolmevelMessageBox.Show( TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        UserShift userShift = uxUserShiftDataGrid.SelectedItem as UserShift;
                        uxBusyIndicator.Show( TextResource.Resources.Removing);
                        // The row is passed as user state so the completion handler knows which
                        // row to drop from the grid.
                        prvShiftClient.RemoveUserShiftAsync(GlobalData.CurrentUser.Token, userShift, prvUserID, userShift);
                    }
                });
            }
            else
                SolmevelMessageBox.Show( TextResource.Resources.PleaseSelectTheItem);
        }
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            ResetMode();
        }
        /// <summary>
        /// Check for enter valid properties
        /// </summary>
        /// <returns></returns>
        private bool ValidateForm()
        {
            // Gathers every failed rule and shows them together, returning true only when none
            // fail.
            List<string> errors = new List<string>();

            //1
            if (!prvUserShift.ShiftID.HasValue)
                errors.Add(TextResource.Resources.PleaseSelectShift);
            //2
            if (!prvUserShift.StartDate.HasValue)
                errors.Add(TextResource.Resources.PleaseEnterStartDate);
            else
                //5
                if (prvUserShift.StartDate.Value < prvEmploymentStartDate)
                    errors.Add(TextResource.Resources.UserShiftStartDateIsLessThanUserEmploymentStartDate);
                //3
                else if (prvUserShiftGridSource.Any(n => n.StartDate == prvUserShift.StartDate.Value &&
                                                         !n.IsTemporary &&
                                                         n.UserShiftID != prvUserShift.UserShiftID))
                    errors.Add(TextResource.Resources.OverlapInDateValues);
            //4
            if (prvUserShift.IsTemporary)
                if (!prvUserShift.EndDate.HasValue)
                    errors.Add(TextResource.Resources.PleaseEnterEndDate);
                else if (prvUserShift.StartDate.HasValue &&
                         prvUserShiftGridSource.Any(n => n.IsTemporary && n.UserShiftID != prvUserShift.UserShiftID && n.EndDate >= prvUserShift.StartDate && n.StartDate <= prvUserShift.EndDate))
                    errors.Add(TextResource.Resources.OverlapInDateValues);
            //5
            if (prvUserShift.IsTemporary && prvUserShift.EndDate != null && prvUserShift.StartDate != null && prvUserShift.StartDate >= prvUserShift.EndDate)
                errors.Add(TextResource.Resources.InvalidRengeDate);

            // On failure the summary is shown and the method falls through to return false.
            if (errors.Count > 0)
                uxValidationSummary.Show(errors.ToArray());
            else
                return true;

            return false;
        }
        /// <summary>
        /// Works out the EndDate for a non-temporary row so it fits into the chain, then asks the
        /// server to validate; the row to trim after saving goes through the Tuple.
        /// </summary>
        private void ApplyAdd()
        {
            UserShift oldUserShift = null;
            if (!prvUserShift.IsTemporary)
            {
                // Old UserShift
                oldUserShift = prvUserShiftGridSource.OrderBy(n => n.StartDate).FirstOrDefault(n => n.IsTemporary == false);

                // If the new row starts before the earliest row, it ends where that row starts and
                // no row is trimmed later.
                if (oldUserShift != null)
                    if (oldUserShift.StartDate > prvUserShift.StartDate.Value)
                        prvUserShift.EndDate = oldUserShift.StartDate;
                    else
                    {
                        //در صورت اضافه کردن در بین
                        oldUserShift = prvUserShiftGridSource.FirstOrDefault(n => n.IsTemporary == false &&
                            n.StartDate <= prvUserShift.StartDate && n.EndDate >= prvUserShift.StartDate);
                        // Inserting in the middle: the new row takes over the end of the row it
                        // falls inside, and the add handler then cuts that row off at the new
                        // start. E.g. with Mar1–Jun1, adding Apr1 gives Apr1–Jun1 and Mar1–Apr1.
                        if (oldUserShift != null && prvUserShift.StartDate < oldUserShift.EndDate)
                            prvUserShift.EndDate = oldUserShift.EndDate;
                    }

                // With no later row to end at, the end is set from a ShamsiDate built with 1, 1
                // and the Shamsi year after the start date's year.
                if (prvUserShift.EndDate == null)
                {
                    var shamsiStartDate = ShamsiDate.FromGregorian(prvUserShift.StartDate.Value);
                    var endDate = new ShamsiDate(1, 1, (ushort)(shamsiStartDate.Year + 1)).ToDateTime();
                    prvUserShift.EndDate = endDate;
                }
            }
            uxBusyIndicator.Show(TextResource.Resources.Inserting);

            AssignShift assign = new AssignShift
            {
                EndDate = prvUserShift.EndDate,
                IsTemporary = prvUserShift.IsTemporary,
                Offset = prvUserShift.Offset,
                OrganizationID = prvUserShift.OrganizationID,
                ShiftID = prvUserShift.ShiftID,
                ShiftName = prvUserShift.ShiftName,
                StartDate = prvUserShift.StartDate
            };
            // The shift's Length goes with the request; First throws if the ShiftID is not loaded.
            byte length = prvShiftInfos.First(n => n.ShiftID == assign.ShiftID).Length;

            prvShiftClient.ValidateUserAssignShiftAsync(GlobalData.CurrentUser.Token, assign, length, prvUserID,
                new Tuple<bool, UserShift>(false, oldUserShift));
        }
        /// <summary>
        /// Sends the buffer for server validation. true in the Tuple makes the completion handler
        /// call EditUserShiftAsync; the end-date adjustment happens in the edit completion handler
        /// instead.
        /// </summary>
        private void ApplyEdit()
        {
            uxBusyIndicator.Show(TextResource.Resources.Updating);

            AssignShift assign = new AssignShift
            {
                EndDate = prvUserShift.EndDate,
                IsTemporary = prvUserShift.IsTemporary,
                Offset = prvUserShift.Offset,
                OrganizationID = prvUserShift.OrganizationID,
                ShiftID = prvUserShift.ShiftID,
                ShiftName = prvUserShift.ShiftName,
                StartDate = prvUserShift.StartDate
            };
            byte length = prvShiftInfos.First(n => n.ShiftID == assign.ShiftID).Length;

            prvShiftClient.ValidateUserAssignShiftAsync(
                GlobalData.CurrentUser.Token,
                assign,
                length,
                prvUserID,
                new Tuple<bool, UserShift>(true, null));
        }
        /// <summary>
        /// Turns the add, edit and remove buttons on or off together.
        /// </summary>
        private void ChangeFormState(bool isEnable)
        {
            uxAddButton.IsEnabled = isEnable;
            uxEditButton.IsEnabled = isEnable;
            uxRemoveButton.IsEnabled = isEnable;
        }
        /// <summary>
        /// Opens the extend window for the row with the latest StartDate; nothing happens if no
        /// rows are loaded.
        /// </summary>
        private void uxExtendButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvUserShiftGridSource != null && prvUserShiftGridSource.Count > 0)
                new ExtendShiftWindow(prvUserShiftGridSource.OrderBy(n => n.StartDate).Last()).Show();
        }


        #endregion
    }
}
