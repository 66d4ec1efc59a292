/*
 * Lets an operator view and change the dated chain of work-group assignments for one searched
 * user. Choosing a user in the search control loads that user's rows through the asynchronous user
 * service into an observable grid source. The Add, Edit and Remove buttons each send one
 * asynchronous request, and the matching Completed handler patches the local rows in place rather
 * than reloading them. Add and Edit take two clicks: the first enters an entry mode, marked by a
 * non-null Tag on the button, and the second validates and submits. One UserWorkGroup instance is
 * the window's DataContext; it holds every pending add or edit and is cleared by ResetMode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserChangeWorkGroup : ChildWindow
    {

        #region Fields

        /// <summary>
        /// Single service proxy whose completion events are wired once in the constructor, so every
        /// request sent from this window reports back to the handlers below.
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        /// <summary>
        /// Bound as the DataContext, so bindings in the markup read and write it. It holds the
        /// pending add or edit until ResetMode clears it after a success or a cancel.
        /// </summary>
        UserWorkGroup prvUserWorkGroup = new UserWorkGroup();
        /// <summary>
        /// Rows shown in the grid. The handlers treat permanent rows as a chain in which one row's
        /// EndDate equals the next row's StartDate, and they keep that chain contiguous when rows
        /// change.
        /// </summary>
        ObservableCollection<UserWorkGroup> prvUserWorkGroupGridSource;
        /// <summary>
        /// Set only when a user passes the checks in UserSearchControl_UserIDChanged, and sent with
        /// every add, edit and remove.
        /// </summary>
        int prvUserID;
        /// <summary>
        /// StartDate of the row being edited, captured on the first Edit click. The edit handler
        /// uses it to find the earlier neighbour whose EndDate must move.
        /// </summary>
        DateTime prvOldStartDate;
        /// <summary>
        /// Computed from the selected row's neighbours on the first Edit click and sent to the
        /// server on the second.
        /// </summary>
        bool prvHasDifferentShiftType;
        #endregion

        #region Ctor

        public UserChangeWorkGroup()
        {
            InitializeComponent();
            // Handlers are attached once here, for the lifetime of the window; attaching them
            // again would run each handler twice per result.
            prvUserClient.AddUserWorkGroupCompleted += new EventHandler<AddUserWorkGroupCompletedEventArgs>(prvUserClient_AddUserWorkGroupCompleted);
            prvUserClient.EditUserWorkGroupCompleted += new EventHandler<EditUserWorkGroupCompletedEventArgs>(prvUserClient_EditUserWorkGroupCompleted);
            prvUserClient.RemoveUserWorkGroupCompleted += new EventHandler<RemoveUserWorkGroupCompletedEventArgs>(prvUserClient_RemoveUserWorkGroupCompleted);
            prvUserClient.GetUserWorkGroupsCompleted += new EventHandler<GetUserWorkGroupsCompletedEventArgs>(prvUserClient_GetUserWorkGroupsCompleted);


            this.DataContext = prvUserWorkGroup;

            // Add, Edit and Remove stay disabled until a user is chosen and passes the checks.
            ChangeFormState(false);
        }

        #endregion

        #region Private Methods

        void prvUserClient_GetUserWorkGroupsCompleted(object sender, GetUserWorkGroupsCompletedEventArgs e)
        {
            // Hidden first, so the indicator clears on success, failure and connection error
            // alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single row with UserWorkGroupID -1 is treated as a fetch failure, and the grid
                // keeps whatever it showed before.
                if (e.Result.Count == 1 && e.Result[0].UserWorkGroupID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // The returned collection itself becomes the grid source, so later in-place
                    // changes appear in the grid directly.
                    prvUserWorkGroupGridSource = e.Result;
                    uxUserWorkGroupDataGrid.ItemsSource = prvUserWorkGroupGridSource;
                }
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);

        }

        void prvUserClient_RemoveUserWorkGroupCompleted(object sender, RemoveUserWorkGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The removed row is passed again as the final argument of
                    // RemoveUserWorkGroupAsync, and is read back here as UserState.
                    UserWorkGroup item = (UserWorkGroup)e.UserState;
                    // Temporary rows sit outside the chain, so removing one needs no neighbour
                    // adjustment.
                    if (item.IsTemporary)
                        prvUserWorkGroupGridSource.RemoveBy(n => n.UserWorkGroupID == item.UserWorkGroupID);
                    else
                    {
                        // With only one row there are no neighbours to adjust. Otherwise the gap
                        // left by the removed row is closed from one side.
                        if (prvUserWorkGroupGridSource.Count == 1)
                            prvUserWorkGroupGridSource.Clear();
                        else
                            if (prvUserWorkGroupGridSource.Min(n => n.StartDate) == item.StartDate)
                            {
                                // Removing the earliest row: the next row, which starts where the
                                // removed row ended, inherits its StartDate. Example: rows Jan–Mar
                                // and Mar–open; removing Jan–Mar makes the second row start in
                                // January.
                                prvUserWorkGroupGridSource.RemoveBy(n => n.UserWorkGroupID == item.UserWorkGroupID);
                                prvUserWorkGroupGridSource.First(n => n.StartDate == item.EndDate).StartDate = item.StartDate;
                            }
                            else
                            {
                                // Removing a later row: the previous row, which ends where the
                                // removed row started, is extended to the removed EndDate.
                                // Example: Jan–Mar, Mar–Jun, Jun–open; removing Mar–Jun leaves
                                // Jan–Jun and Jun–open.
                                prvUserWorkGroupGridSource.RemoveBy(n => n.UserWorkGroupID == item.UserWorkGroupID);
                                prvUserWorkGroupGridSource.First(n => n.EndDate == item.StartDate).EndDate = item.EndDate;
                            }
                    }
                }
                else
                {
                    // The failure's ErrorType name is used as a resource key to select the
                    // localized message.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        void prvUserClient_EditUserWorkGroupCompleted(object sender, EditUserWorkGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {

                    // prvUserWorkGroup still holds the submitted values here, because ResetMode
                    // runs only after the local rows are patched.
                    if (prvUserWorkGroup.IsTemporary)
                    {
                        // A temporary row is outside the chain, so only its own values are copied.
                        UserWorkGroup item = prvUserWorkGroupGridSource.First(n => n.UserWorkGroupID == prvUserWorkGroup.UserWorkGroupID);
                        item.StartDate = prvUserWorkGroup.StartDate;
                        item.EndDate = prvUserWorkGroup.EndDate;
                        item.WorkGroupID = prvUserWorkGroup.WorkGroupID;
                    }
                    else
                    {
                        // If the edited row was the earliest, judged by its old start date, there
                        // is no predecessor to adjust.
                        if (prvUserWorkGroupGridSource.Min(n => n.StartDate) == prvOldStartDate)
                        {
                            UserWorkGroup item = prvUserWorkGroupGridSource.First(n => n.UserWorkGroupID == prvUserWorkGroup.UserWorkGroupID);
                            item.WorkGroupID = prvUserWorkGroup.WorkGroupID;
                            // The grid shows the name, so it is looked up from the authorized work
                            // groups by the new id.
                            item.WorkGroupName = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvUserWorkGroup.WorkGroupID).WorkGroupName;
                            item.StartDate = prvUserWorkGroup.StartDate;
                        }
                        else
                        {
                            // The predecessor ended at the old StartDate, so it now ends at the
                            // new one. Example: the previous row ended 1 Mar and the edited row
                            // moves from 1 Mar to 15 Mar; the previous row now ends 15 Mar.
                            prvUserWorkGroupGridSource.First(n => n.EndDate == prvOldStartDate).EndDate = prvUserWorkGroup.StartDate;
                            UserWorkGroup item = prvUserWorkGroupGridSource.First(n => n.UserWorkGroupID == prvUserWorkGroup.UserWorkGroupID);
                            item.StartDate = prvUserWorkGroup.StartDate;
                            item.WorkGroupID = prvUserWorkGroup.WorkGroupID;
                            item.WorkGroupName = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvUserWorkGroup.WorkGroupID).WorkGroupName;
                        }
                    }

                    // Clears the bound entity and returns every button to its idle state.
                    ResetMode();
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        void prvUserClient_AddUserWorkGroupCompleted(object sender, AddUserWorkGroupCompletedEventArgs e)
        {

            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // A temporary row is appended as entered, using the id that the server returns
                    // as text in Result.Value.
                    if (prvUserWorkGroup.IsTemporary)
                    {
                        prvUserWorkGroupGridSource.Add(new UserWorkGroup()
                        {
                            EndDate = prvUserWorkGroup.EndDate,
                            IsTemporary = true,
                            StartDate = prvUserWorkGroup.StartDate,
                            UserWorkGroupID = int.Parse(e.Result.Value),
                            WorkGroupName = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvUserWorkGroup.WorkGroupID).WorkGroupName,
                            WorkGroupID = prvUserWorkGroup.WorkGroupID
                        });
                    }
                    else
                    {

                        // UserState carries the row sent with the request. If the new row starts
                        // on or after it, that row is split and now ends at the new StartDate. If
                        // the new row starts earlier, the row is left unchanged, because the new
                        // row's EndDate already meets it. Example: existing Jan–open, new from
                        // Apr: existing becomes Jan–Apr and the new row is Apr–open.
                        UserWorkGroup userWorkGroupData = (UserWorkGroup)e.UserState;
                        if (userWorkGroupData.StartDate <= prvUserWorkGroup.StartDate.Value)
                            userWorkGroupData.EndDate = prvUserWorkGroup.StartDate;

                        prvUserWorkGroupGridSource.Add(new UserWorkGroup()
                        {
                            EndDate = prvUserWorkGroup.EndDate,
                            StartDate = prvUserWorkGroup.StartDate,
                            UserWorkGroupID = int.Parse(e.Result.Value),
                            WorkGroupName = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvUserWorkGroup.WorkGroupID).WorkGroupName,
                            WorkGroupID = prvUserWorkGroup.WorkGroupID
                        });


                    }
                    ResetMode();
                }
                else
                {
                    // For a permanent add, EndDate was derived in uxAddButton_Click and is derived
                    // again on the next submit. The form stays in add mode because ResetMode is
                    // not called.
                    prvUserWorkGroup.EndDate = null;
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                prvUserWorkGroup.EndDate = null;
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }


        private void UserSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            // A null UserInfo leaves the form unchanged.
            if (e.UserInfo != null)
            {
                // Only users whose EmploymentStatusID is 3 can be edited. Any other value empties
                // the grid and keeps the buttons off.
                if (e.UserInfo.EmploymentStatusID != 3)
                {
                    uxUserWorkGroupDataGrid.ItemsSource = null;
                    ChangeFormState(false);
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.UserIsNotInService);

                }
                else
                {
                    // Buttons are turned off first, so they stay off if the self-edit check below
                    // rejects the user.
                    ChangeFormState(false);
                    // The signed-in user cannot change their own assignment while their RoleID is
                    // below 4.
                    if (e.UserInfo.PersonelCode == GlobalData.CurrentUser.PersonelCode
                        && e.UserInfo.RoleID < 4)
                    {
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CannotChagneSelfWorkGroup);
                    }
                    else
                    {
                        ChangeFormState(true);
                        prvUserID = e.UserInfo.UserID;
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                        // The work-group choices are limited to authorized groups in the searched
                        // user's organization.
                        uxWorkGroupComboBox.ItemsSource = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == e.UserInfo.OrganizationID);
                        prvUserClient.GetUserWorkGroupsAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID);
                    }
                }
            }
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo == null)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSearchTheUser);
            }
            else if (uxAddButton.Tag == null)
            {
                // The first click only enters add mode. Once Tag is set, the next click validates
                // and submits.
                EnableAddMode();
            }
            else if (ValidateForm())
            {
                UserWorkGroup firstUserWorkGroup = null;
                bool hasDifferentShiftType = false;
                // For a temporary add, firstUserWorkGroup stays null, and the entered EndDate is
                // sent as it is.
                if (!prvUserWorkGroup.IsTemporary)
                {
                    firstUserWorkGroup = prvUserWorkGroupGridSource.OrderBy(n => n.StartDate).First();
                    // A new start before the earliest row makes the new row the head of the chain,
                    // ending where that row begins.
                    if (firstUserWorkGroup.StartDate > prvUserWorkGroup.StartDate.Value)
                    {
                        prvUserWorkGroup.EndDate = firstUserWorkGroup.StartDate;
                        // Tells the server whether the new row and the row it borders have
                        // different shift types.
                        hasDifferentShiftType = firstUserWorkGroup.ShiftTypeID != prvUserWorkGroup.ShiftTypeID;
                    }
                    else
                    {
                        // Otherwise the new row falls inside an existing permanent row and takes
                        // that row's EndDate. A null EndDate counts as open-ended. The completion
                        // handler then shortens that row.
                        firstUserWorkGroup = prvUserWorkGroupGridSource.First(n => !n.IsTemporary && n.StartDate <= prvUserWorkGroup.StartDate
                            && (n.EndDate == null || n.EndDate >= prvUserWorkGroup.StartDate));
                        prvUserWorkGroup.EndDate = firstUserWorkGroup.EndDate;
                        hasDifferentShiftType = firstUserWorkGroup.ShiftTypeID != prvUserWorkGroup.ShiftTypeID;
                    }
                }

                // The indicator stays up until the completion handler hides it.
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Inserting);
                prvUserClient.AddUserWorkGroupAsync(GlobalData.CurrentUser.Token, prvUserWorkGroup, prvUserID, hasDifferentShiftType, firstUserWorkGroup);
            }
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {

            bool hasDifferentShiftType = false;

            if (uxUserSearchControl.UserInfo == null)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSearchTheUser);
            }
            else if (uxEditButton.Tag == null)
            {
                // The first click copies the selected row into the bound entity; the second click
                // validates and submits.
                if (uxUserWorkGroupDataGrid.SelectedItems.Count > 0)
                {
                    UserWorkGroup w = uxUserWorkGroupDataGrid.SelectedItem as UserWorkGroup;
                    // Rows whose work group is not in the current user's authorized list cannot be
                    // edited.
                    if (GlobalData.AuthorizedWorkGroups.Any(n => n.WorkGroupID == w.WorkGroupID))
                    {
                        // Neighbours are found by date. In C#, a comparison against a null EndDate
                        // or StartDate is false, so open-ended rows never match here. A different
                        // shift type on either side sets the flag.
                        UserWorkGroup prevUserWorkGroup = prvUserWorkGroupGridSource.LastOrDefault(n => n.EndDate <= w.StartDate);
                        if (prevUserWorkGroup != null)
                        {
                            if (prevUserWorkGroup.ShiftTypeID != w.ShiftTypeID)
                                hasDifferentShiftType = true;
                        }

                        UserWorkGroup nextUserWorkGroup = prvUserWorkGroupGridSource.FirstOrDefault(n => n.StartDate >= w.EndDate);
                        if (nextUserWorkGroup != null)
                        {
                            if (nextUserWorkGroup.ShiftTypeID != w.ShiftTypeID)
                                hasDifferentShiftType = true;
                        }
                        // Values are copied instead of binding the grid row, so a cancel leaves
                        // the row untouched.
                        prvUserWorkGroup.EndDate = w.EndDate;
                        prvUserWorkGroup.StartDate = w.StartDate;
                        prvUserWorkGroup.UserWorkGroupID = w.UserWorkGroupID;
                        prvUserWorkGroup.WorkGroupID = w.WorkGroupID;
                        prvUserWorkGroup.WorkGroupName = w.WorkGroupName;
                        prvOldStartDate = w.StartDate.Value;
                        prvHasDifferentShiftType = hasDifferentShiftType;
                        // The start date can be edited only when the row is not the earliest. The
                        // temporary flag is fixed to the row's own value.
                        EnableEditMode(prvUserWorkGroupGridSource.Min(n => n.StartDate) != w.StartDate, w.IsTemporary);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.NotAccessAccordingToRole);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
                }
            }
            else if (ValidateForm())
            {
                UserWorkGroup selectedUserWorkGroup = uxUserWorkGroupDataGrid.SelectedItem as UserWorkGroup;

                // When editing the earliest row, the start date must not fall before the
                // ProfileStartDate of the chosen work group.
                if (prvUserWorkGroupGridSource.Min(n => n.StartDate) == selectedUserWorkGroup.StartDate &&
                    GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvUserWorkGroup.WorkGroupID).ProfileStartDate > prvUserWorkGroup.StartDate)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.NewWorkGroupStartDateMustBeforeCurrentWorkGroup);
                }
                else
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                    // The old start date is sent along with the new values, and the completion
                    // handler uses the same value.
                    prvUserClient.EditUserWorkGroupAsync(GlobalData.CurrentUser.Token, prvUserWorkGroup, prvOldStartDate, prvUserID, prvHasDifferentShiftType);
                }
            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo == null)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSearchTheUser);
            }
            else if (prvUserWorkGroupGridSource.Count == 1)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CanNotRemove);
            }
            else if (uxUserWorkGroupDataGrid.SelectedItems.Count > 0)
            {
                // The request is sent only from the confirmation callback, and only when the
                // answer is Yes.
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo,
                    r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            // The selection is read when the user confirms, not when the button is
                            // clicked.
                            UserWorkGroup userWorkGroup = uxUserWorkGroupDataGrid.SelectedItem as UserWorkGroup;
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                            prvUserClient.RemoveUserWorkGroupAsync(GlobalData.CurrentUser.Token, userWorkGroup, prvUserID, userWorkGroup);
                        }
                    });
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Drops any pending values and leaves entry mode without calling the server.
            ResetMode();
        }

        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow.
            this.DialogResult = false;
        }
        /// <summary>
        /// Locks the controls that would mix another action into the pending edit. The start date
        /// box follows isEnableStartDate.
        /// </summary>
        private void EnableEditMode(bool isEnableStartDate, bool isTemporaryWorkGroup)
        {
            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxAddButton.IsEnabled = false;
            uxUserSearchControl.IsEnabled = false;
            uxIsTemporaryCheckBox.IsEnabled = false;
            uxIsTemporaryCheckBox.IsChecked = isTemporaryWorkGroup;
            uxWorkGroupComboBox.IsEnabled = true;
            uxStartDateBox.IsEnabled = isEnableStartDate;
            // A non-null Tag makes the next Edit click submit instead of loading a row.
            uxEditButton.Tag = true;
            uxEditButton.Content = Minolin.Time.TextResource.Resources.Save;
        }

        /// <summary>
        /// Called after each successful add or edit and on cancel. Because the entity is the
        /// DataContext, clearing its properties also clears the bound inputs.
        /// </summary>
        private void ResetMode()
        {
            uxRemoveButton.IsEnabled = true;
            uxCancelButton.IsEnabled = false;
            uxAddButton.IsEnabled = true;
            uxUserSearchControl.IsEnabled = true;
            uxEditButton.IsEnabled = true;
            prvUserWorkGroup.WorkGroupID = null;
            prvUserWorkGroup.UserWorkGroupID = 0;
            prvUserWorkGroup.StartDate = null;
            prvUserWorkGroup.EndDate = null;
            prvUserWorkGroup.IsTemporary = false;
            uxIsTemporaryCheckBox.IsChecked = false;
            uxIsTemporaryCheckBox.IsEnabled = false;
            uxStartDateBox.IsEnabled = false;
            uxWorkGroupComboBox.IsEnabled = false;
            // With both Tags null, the next Add or Edit click enters entry mode again.
            uxEditButton.Tag = uxAddButton.Tag = null;
            uxEditButton.Content = Minolin.Time.TextResource.Resources.Edit;
            uxAddButton.Content = Minolin.Time.TextResource.Resources.New;

        }
        /// <summary>
        /// Edit, Remove and the search are locked so that a pending add cannot be mixed with
        /// another action.
        /// </summary>
        private void EnableAddMode()
        {
            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxEditButton.IsEnabled = false;
            uxUserSearchControl.IsEnabled = false;
            uxAddButton.Tag = true;
            uxIsTemporaryCheckBox.IsEnabled = uxStartDateBox.IsEnabled = uxWorkGroupComboBox.IsEnabled = true;
            uxAddButton.Content = Minolin.Time.TextResource.Resources.Save;
        }

        /// <summary>
        /// Collects every failed rule before showing anything, so the summary lists all problems
        /// together. Returns true only when the list is empty.
        /// </summary>
        private bool ValidateForm()
        {
            List<string> validationErrors = new List<string>();
            if (prvUserWorkGroup.WorkGroupID == null)
            {
                validationErrors.Add(Minolin.Time.TextResource.Resources.PleaseSelectDestinationWorkGroup);
            }
            if (prvUserWorkGroup.StartDate == null)
            {
                validationErrors.Add(Minolin.Time.TextResource.Resources.PleaseEnterStartDate);
            }
            else
            {
                // No two permanent rows may share a start date. The row being edited is excluded
                // by its id; new rows have id 0.
                if (prvUserWorkGroupGridSource.Any(n => n.StartDate == prvUserWorkGroup.StartDate.Value && !n.IsTemporary
                    && n.UserWorkGroupID != prvUserWorkGroup.UserWorkGroupID))
                {
                    validationErrors.Add(Minolin.Time.TextResource.Resources.OverlapInDateValues);
                }
                // No assignment may start before the earliest existing row. Example: rows begin 1
                // Mar and the entry starts 20 Feb, so it is rejected.
                if (prvUserWorkGroup.StartDate < prvUserWorkGroupGridSource.Min(n => n.StartDate))
                {
                    validationErrors.Add(Minolin.Time.TextResource.Resources.CannotAssignWorkGroupBeforeEmploymentStartDate);
                }

            }
            // A temporary row needs an end date and must not overlap another temporary row. Two
            // ranges overlap when each starts on or before the other ends; for example, 1–10 Mar
            // and 10–20 Mar overlap on the 10th.
            if (prvUserWorkGroup.IsTemporary)
            {
                if (prvUserWorkGroup.EndDate == null)
                {
                    validationErrors.Add(Minolin.Time.TextResource.Resources.PleaseEnterEndDate);
                }
                else
                        if (prvUserWorkGroup.StartDate != null && (prvUserWorkGroupGridSource.Any(n => n.IsTemporary && n.EndDate >= prvUserWorkGroup.StartDate &&
                             n.StartDate <= prvUserWorkGroup.EndDate && (prvUserWorkGroup.UserWorkGroupID == 0 || !(n.UserWorkGroupID == prvUserWorkGroup.UserWorkGroupID)))))
                {
                    validationErrors.Add(Minolin.Time.TextResource.Resources.OverlapInDateValues);
                }
            }

            // The range must run strictly forward, so a start date equal to the end date is
            // rejected.
            if (prvUserWorkGroup.IsTemporary && prvUserWorkGroup.EndDate != null
                && prvUserWorkGroup.StartDate != null && prvUserWorkGroup.StartDate >= prvUserWorkGroup.EndDate)
            {
                validationErrors.Add(Minolin.Time.TextResource.Resources.InvalidRengeDate);
            }


            if (validationErrors.Count > 0)
            {
                uxValidationSummary.Show(validationErrors.ToArray());
            }
            else
                return true;
            return false;
        }

        /// <summary>
        /// Changes only the three action buttons; the entry controls are handled by the mode
        /// methods.
        /// </summary>
        private void ChangeFormState(bool isEnable)
        {
            uxAddButton.IsEnabled = isEnable;
            uxEditButton.IsEnabled = isEnable;
            uxRemoveButton.IsEnabled = isEnable;
        }
        #endregion
    }
}
