/*
 * Lets an operator pick a user and maintain that user's law profiles: dated sets of law values
 * shown as rows in a grid. Every server call goes through the single UserServiceClient
 * asynchronously; handlers that start a call show the busy indicator, and the matching Completed
 * handler hides it, reports errors, and patches the local grid collection instead of reloading it.
 * Rows without ExpireDate form a chain in which each row's EndDate equals the next row's
 * StartDate, and the add, edit and remove handlers keep that chain contiguous. The Tag of the add
 * and edit buttons tells a first click (enter the mode) from a second click (save), and ResetMode
 * clears both Tags along with the shared form model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.GeneralServiceReference;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserChangeLawProfileWindow : ChildWindow
    {
        #region Private Fields
        /// <summary>
        /// One proxy serves every request; its Completed events are wired once in the constructor,
        /// so each call's result arrives in the matching handler below.
        /// </summary>
        private UserServiceClient prvUserClient = new UserServiceClient();
        /// <summary>
        /// The form model set as DataContext. It is reused for every mode and mutated in place,
        /// never replaced. It holds the selected row's UserProfileID, the searched UserID, the
        /// entered dates and OldStartDate, which is the start date as loaded and is used to find
        /// the neighbouring row on edit.
        /// </summary>
        private UserLawProfileExtend prvUserLawProfile = new UserLawProfileExtend();
        /// <summary>
        /// The grid's rows, kept so completion handlers can patch them locally; it is null until
        /// profiles load, and is set back to null when a user may not change their own profile.
        /// </summary>
        private ObservableCollection<UserLawProfile> prvUserLawProfileGridSource;
        /// <summary>
        /// Employment start of the searched user; while it is null, the lifted comparisons against
        /// it are false, so no before-employment check fires.
        /// </summary>
        private DateTime? prvEmploymentStartDate;
        #endregion

        #region Constructor
        public UserChangeLawProfileWindow()
        {
            InitializeComponent();

            prvUserClient.GetUserLawProfilesCompleted += new EventHandler<GetUserLawProfilesCompletedEventArgs>(prvUserClient_GetUserLawProfilesCompleted);
            prvUserClient.GetUserProfileLawValuesCompleted += new EventHandler<GetUserProfileLawValuesCompletedEventArgs>(prvUserClient_GetUserProfileLawValuesCompleted);
            prvUserClient.AddUserLawProfileCompleted += new EventHandler<AddUserLawProfileCompletedEventArgs>(prvUserClient_AddUserLawProfileCompleted);
            prvUserClient.EditUserLawProfileCompleted += new EventHandler<EditUserLawProfileCompletedEventArgs>(prvUserClient_EditUserLawProfileCompleted);
            prvUserClient.RemoveUserLawProfileCompleted += new EventHandler<RemoveUserLawProfileCompletedEventArgs>(prvUserClient_RemoveUserLawProfileCompleted);

            // Set once; later code changes this same instance and never assigns a new model.
            DataContext = prvUserLawProfile;

            // Add, edit and remove stay disabled until a permitted user is found through
            // UserSearchControl_UserIDChanged.
            ChangeFormState(false);
        }
        #endregion

        #region Web Service Handler
        void prvUserClient_GetUserLawProfilesCompleted(object sender, GetUserLawProfilesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error is null)
            {
                // A single row with UserProfileID -1 is how the service signals a failed fetch, so
                // it is reported instead of shown.
                if (e.Result.Count == 1 && e.Result[0].UserProfileID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // Rows are sorted by StartDate only on load; rows added later are appended at
                    // the end.
                    prvUserLawProfileGridSource = e.Result.OrderBy(n => n.StartDate).ToObservableCollection();
                    uxLawProfileDataGrid.ItemsSource = prvUserLawProfileGridSource;
                }
            }
            else
            {
                // e.Error is set when the call itself failed, as opposed to the service reporting
                // a failure inside its result.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Fills the law editor either for a selected grid row or for a date typed in add mode;
        /// e.UserState carries the caller's Tuple of start date, expire date, and whether the
        /// editor opens for a new profile.
        /// </summary>
        void prvUserClient_GetUserProfileLawValuesCompleted(object sender, GetUserProfileLawValuesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error is null)
            {
                if (e.Result.Count == 1 && e.Result[0].LawID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    var arg = (Tuple<DateTime?, DateTime?, bool>)e.UserState;
                    prvUserLawProfile.StartDate = arg.Item1;
                    // OldStartDate keeps the loaded start so an edit can tell whether the start
                    // moved and can find the row that ended at the old start. Item1 is not null
                    // here: the selection path reads item.StartDate.Value and the search path
                    // checks HasValue before calling.
                    prvUserLawProfile.OldStartDate = arg.Item1.Value;
                    prvUserLawProfile.ExpireDate = arg.Item2;

                    // Inner join on LawID: only default laws that have a returned value appear, in
                    // DefaultLaws order; each LawInfo starts from the default definition and is
                    // then loaded with the user's value.
                    var initialValues = GlobalData.DefaultLaws
                        .Join(e.Result, l => l.LawID, l => l.LawID, (a, b) =>
                        {
                            var law = new LawInfo(a);
                            law.LoadLawData(b);
                            return law;
                        })
                        .ToList();
                    uxLawControl.ItemSource = initialValues;

                    // In add mode the start date locks and the values become editable; a selected
                    // row is shown read-only until Edit is clicked.
                    if (arg.Item3) { EnableSearchMode(); }
                    else { uxLawControl.ContentEnabled = false; }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Runs after a confirmed delete; e.UserState is the row passed as user state in
        /// uxRemoveButton_Click, so the chain can be repaired around it locally.
        /// </summary>
        void prvUserClient_RemoveUserLawProfileCompleted(object sender, RemoveUserLawProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error is null)
            {
                if (e.Result.IsSucceeded)
                {
                    var item = e.UserState as UserLawProfile;

                    // Temporary rows sit outside the chain, and a single remaining permanent row
                    // has no neighbour to absorb its range, so both are simply removed.
                    if (item.ExpireDate.HasValue || prvUserLawProfileGridSource.Count(n => !n.ExpireDate.HasValue) == 1)
                        prvUserLawProfileGridSource.RemoveBy(n => n.UserProfileID == item.UserProfileID);
                    else
                    {
                        // Earliest permanent start, used to tell whether the removed row opens the
                        // chain.
                        var minStartdate = prvUserLawProfileGridSource.Where(n => !n.ExpireDate.HasValue).Min(n => n.StartDate);
                        // Removing the first row lets the next row take over its start: with
                        // Jan–Mar and Mar–open, removing Jan–Mar leaves Jan–open.
                        if (minStartdate == item.StartDate)
                        {
                            prvUserLawProfileGridSource.RemoveBy(n => n.UserProfileID == item.UserProfileID);
                            prvUserLawProfileGridSource.First(n => !n.ExpireDate.HasValue && n.StartDate == item.EndDate).StartDate = item.StartDate;
                        }
                        else
                        {
                            // Otherwise the previous row stretches to the removed row's end: with
                            // Jan–Mar, Mar–Jun and Jun–open, removing Mar–Jun leaves Jan–Jun and
                            // Jun–open.
                            prvUserLawProfileGridSource.RemoveBy(n => n.UserProfileID == item.UserProfileID);
                            prvUserLawProfileGridSource.First(n => !n.ExpireDate.HasValue && n.EndDate == item.StartDate).EndDate = item.EndDate;
                        }
                    }

                    // Clears the form and the editor; any SelectionChanged raised by clearing the
                    // selection finds no UserLawProfile and fetches nothing.
                    ResetMode();
                    uxLawProfileDataGrid.SelectedItem = null;
                }
                else
                {
                    // The service returns an error code whose name is the resource key of the
                    // message to show.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Patches the edited row in the grid after the service accepts the change.
        /// </summary>
        void prvUserClient_EditUserLawProfileCompleted(object sender, EditUserLawProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error is null)
            {
                if (e.Result.IsSucceeded)
                {
                    // A temporary row has no neighbours to adjust, so only its own start, end and
                    // expire dates are copied; EndDate mirrors ExpireDate, as in the add handler.
                    if (prvUserLawProfile.IsTemporary)
                    {
                        var model = prvUserLawProfileGridSource.First(n => n.UserProfileID == prvUserLawProfile.UserProfileID);
                        model.StartDate = prvUserLawProfile.StartDate;
                        model.EndDate = prvUserLawProfile.ExpireDate;
                        model.ExpireDate = prvUserLawProfile.ExpireDate;
                    }
                    else
                    {
                        var minStartDate = prvUserLawProfileGridSource.Where(n => !n.ExpireDate.HasValue).Min(n => n.StartDate);
                        // When the edited row is the earliest one, no row ends where it starts, so
                        // only its own StartDate moves. The minimum is taken over permanent rows
                        // only.
                        if (minStartDate == prvUserLawProfile.OldStartDate)
                        {
                            var model = prvUserLawProfileGridSource.First(n => n.UserProfileID == prvUserLawProfile.UserProfileID);
                            model.StartDate = prvUserLawProfile.StartDate;
                        }
                        else
                        {
                            // Otherwise the row that ended at the old start is moved to end at the
                            // new start, which keeps the chain contiguous: with Jan–Mar and
                            // Mar–open, moving the second row to Apr gives Jan–Apr and Apr–open.
                            prvUserLawProfileGridSource.First(n => !n.ExpireDate.HasValue && n.EndDate == prvUserLawProfile.OldStartDate).EndDate = prvUserLawProfile.StartDate;
                            var model = prvUserLawProfileGridSource.First(n => n.UserProfileID == prvUserLawProfile.UserProfileID);
                            model.StartDate = prvUserLawProfile.StartDate;

                        }
                    }
                    ResetMode();
                    uxLawProfileDataGrid.SelectedItem = null;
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
        /// Adds the new row locally; e.Result.Value carries the new profile's ID as text, which is
        /// parsed into UserProfileID.
        /// </summary>
        void prvUserClient_AddUserLawProfileCompleted(object sender, AddUserLawProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error is null)
            {
                if (e.Result.IsSucceeded)
                {
                    if (prvUserLawProfile.IsTemporary)
                    {
                        // Temporary rows take their ExpireDate as their EndDate and leave the
                        // chain alone.
                        prvUserLawProfileGridSource.Add(new UserLawProfile()
                        {
                            EndDate = prvUserLawProfile.ExpireDate,
                            StartDate = prvUserLawProfile.StartDate,
                            ExpireDate = prvUserLawProfile.ExpireDate,
                            UserProfileID = int.Parse(e.Result.Value)
                        });
                    }
                    else
                    {
                        // With no permanent rows yet, the new row keeps the model's EndDate, which
                        // ResetMode clears, so it becomes open-ended.
                        if (prvUserLawProfileGridSource.Any(n => !n.ExpireDate.HasValue))
                        {
                            // The variable holds the earliest permanent row. A new start before it
                            // makes the new row the head of the chain, ending where that row
                            // begins: with earliest Mar and new Jan, the result is Jan–Mar.
                            var lastLaw = prvUserLawProfileGridSource.Where(n => !n.ExpireDate.HasValue).OrderBy(n => n.StartDate).First();
                            if (lastLaw.StartDate > prvUserLawProfile.StartDate)
                            {
                                prvUserLawProfile.EndDate = lastLaw.StartDate;
                            }
                            else
                            {
                                // Otherwise the first permanent row whose range holds the new
                                // start is split: with Jan–Mar and new start Feb, the new row
                                // takes Feb–Mar and the old row is cut to Jan–Feb. If that row is
                                // open-ended, the new row gets a null EndDate.
                                lastLaw = prvUserLawProfileGridSource.First(n => !n.ExpireDate.HasValue
                                    && n.StartDate <= prvUserLawProfile.StartDate
                                    && (!n.EndDate.HasValue || n.EndDate >= prvUserLawProfile.StartDate));
                                prvUserLawProfile.EndDate = lastLaw.EndDate;
                                lastLaw.EndDate = prvUserLawProfile.StartDate;
                            }
                        }

                        // Permanent rows are added without ExpireDate, which keeps them in the
                        // chain for later edits and removals.
                        prvUserLawProfileGridSource.Add(new UserLawProfile() { EndDate = prvUserLawProfile.EndDate, StartDate = prvUserLawProfile.StartDate, UserProfileID = int.Parse(e.Result.Value) });
                    }
                    // Clears the dates and Tags so the next Add click starts a fresh add mode.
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
        #endregion

        #region Event Handlers
        private void UserSearchControl_UserIDChanged(object sender, Controls.ResultEventArgs e)
        {
            if (e.UserInfo is not null)
            {
                // ResetMode re-enables add, edit and remove, so the refusals below must call
                // ChangeFormState(false) after it.
                ResetMode();
                // Only EmploymentStatusID 3 proceeds; any other status clears the grid and shows
                // the not-in-service message.
                if (e.UserInfo.EmploymentStatusID != 3)
                {
                    uxLawProfileDataGrid.ItemsSource = null;
                    ChangeFormState(false);
                    SolmevelMessageBox.Show(TextResource.Resources.UserIsNotInService);
                }
                else
                {
                    prvEmploymentStartDate = e.UserInfo.EmploymentStartDate;
                    // A user whose PersonelCode matches CurrentUser and whose RoleID is below 4 is
                    // refused, and the kept grid source is dropped as well.
                    if (e.UserInfo.PersonelCode == GlobalData.CurrentUser.PersonelCode && e.UserInfo.RoleID < 4)
                    {
                        prvUserLawProfileGridSource = null;
                        uxLawProfileDataGrid.ItemsSource = null;
                        ChangeFormState(false);
                        SolmevelMessageBox.Show(TextResource.Resources.CannotChangeSelfLaw);
                    }
                    else
                    {
                        ChangeFormState(true);

                        // UserID is stored before the fetch because later value loads, validation
                        // and add calls read it from the model.
                        prvUserLawProfile.UserID = e.UserInfo.UserID;
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                        prvUserClient.GetUserLawProfilesAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the law values of the clicked row read-only; the false in the tuple keeps the
        /// editor disabled in the completion handler.
        /// </summary>
        private void uxLawProfileDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxLawProfileDataGrid.SelectedItem is UserLawProfile item)
            {
                // ResetMode runs first because it clears the dates and the editor; it does not
                // clear UserProfileID, which is set here for a later edit.
                ResetMode();
                prvUserLawProfile.UserProfileID = item.UserProfileID;

                var arg = new Tuple<DateTime?, DateTime?, bool>(item.StartDate, item.ExpireDate, false);
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                // The fourth argument passes whether the row has an ExpireDate; the tuple comes
                // back as e.UserState.
                prvUserClient.GetUserProfileLawValuesAsync(GlobalData.CurrentUser.Token, prvUserLawProfile.UserID, item.StartDate.Value, item.ExpireDate.HasValue, arg);
            }
        }

        /// <summary>
        /// Two-click button: the first click (Tag null) enters add mode, and the second validates
        /// and saves.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo is null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
            }
            else if (uxAddButton.Tag is null)
                EnableAddMode();
            else
            {
                if (ValidateForm(false))
                {
                    // The editor's source is the List built in the values completion handler, so
                    // this cast holds once Search has loaded values.
                    var laws = uxLawControl.ItemSource as List<LawInfo>;

                    // When nothing changed there is nothing to save, so NoChanges is shown
                    // instead.
                    if (laws.Any(n => n.IsChanged))
                    {
                        List<string> errorMessages = new();

                        // All laws, changed or not, are parsed by control type and checked
                        // together against CurrentUser's ShiftTypeID; failures fill errorMessages.
                        if (GlobalClass.ValidateLaws(laws.ToDictionary(n => n.LawID, n => GlobalClass.Parse(n.CurrentValue, n.ControlTypeID)), GlobalData.CurrentUser.ShiftTypeID, errorMessages))
                        {
                            // Only changed laws are sent; StartDate is non-null because
                            // ValidateForm required it.
                            var values = laws.Where(n => n.IsChanged).Select(n => (LawData)n).ToObservableCollection();

                            uxBusyIndicator.Show(TextResource.Resources.Inserting);
                            prvUserClient.AddUserLawProfileAsync(GlobalData.CurrentUser.Token,
                                new LawProfile() { StartDate = prvUserLawProfile.StartDate.Value, Laws = values },
                                prvUserLawProfile.ExpireDate, prvUserLawProfile.UserID);
                        }
                        else
                        {
                            uxValidationSummary.Show(errorMessages.ToArray());
                        }
                    }
                    else
                        SolmevelMessageBox.Show(TextResource.Resources.NoChanges);
                }
            }
        }

        /// <summary>
        /// Same two-click pattern as Add: the first click needs a selected row and unlocks the
        /// editor and dates, and the second saves.
        /// </summary>
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo is null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
            }
            else if (uxEditButton.Tag is null)
            {
                if (uxLawProfileDataGrid.SelectedItems.Count > 0)
                    EnableEditMode();
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                }
            }
            else
            {
                //Validation
                if (ValidateForm(true))
                {
                    // Only changed values are sent, but a moved start date alone is enough to
                    // save.
                    var values = new ObservableCollection<LawData>(
                            uxLawControl.ItemSource.Cast<LawInfo>()
                            .Where(n => n.IsChanged).Select(n => (LawData)n)
                    );

                    if ((values.Count > 0)
                        || (prvUserLawProfile.OldStartDate != prvUserLawProfile.StartDate))
                    {
                        uxBusyIndicator.Show(TextResource.Resources.Updating);
                        // ProfileID is the UserProfileID stored when the row was selected.
                        prvUserClient.EditUserLawProfileAsync(GlobalData.CurrentUser.Token, new LawProfile()
                        {
                            StartDate = prvUserLawProfile.StartDate.Value,
                            Laws = values,
                            ProfileID = prvUserLawProfile.UserProfileID
                        }, prvUserLawProfile.ExpireDate);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.NoChanges);
                    }
                }
            }
        }

        /// <summary>
        /// In add mode, loads the values in effect at the typed start date; the true in the tuple
        /// opens them for editing and locks the start date.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvUserLawProfile.StartDate.HasValue)
            {
                // A null employment start makes this comparison false, so the call proceeds.
                if (prvUserLawProfile.StartDate < prvEmploymentStartDate)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.CannotAssignBeforeEmploymentStartDate);
                }
                else
                {
                    var arg = new Tuple<DateTime?, DateTime?, bool>(prvUserLawProfile.StartDate, null, true);
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvUserClient.GetUserProfileLawValuesAsync(GlobalData.CurrentUser.Token, prvUserLawProfile.UserID, prvUserLawProfile.StartDate.Value, false, arg);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterDate);
            }
        }

        /// <summary>
        /// Captures the selected row before the confirmation dialog and passes it both as the
        /// profile to remove and as user state, so the completion handler can repair the chain
        /// around it.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxUserSearchControl.UserInfo is null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
                return;
            }

            if (uxLawProfileDataGrid.SelectedItems.Count > 0)
            {
                UserLawProfile item = uxLawProfileDataGrid.SelectedItem as UserLawProfile;
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo,
                    r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Removing);
                            prvUserClient.RemoveUserLawProfileAsync(GlobalData.CurrentUser.Token, item, item);
                        }
                    });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            ResetMode();
            // Clearing the selection means a later click on any row, including the previous one,
            // raises SelectionChanged again.
            uxLawProfileDataGrid.SelectedIndex = -1;
        }

        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the ChildWindow with a false result.
            this.DialogResult = false;
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Collects every failed rule into one summary and returns true only when none failed. When
        /// isEditMode is true, the overlap checks are skipped; they compare against existing rows,
        /// and those rows include the one being edited.
        /// </summary>
        bool ValidateForm(bool isEditMode)
        {
            List<string> errorMessages = new();
            if (prvUserLawProfile.UserID == 0)
            {
                errorMessages.Add(TextResource.Resources.PleaseSearchTheUser);
            }
            if (!prvUserLawProfile.StartDate.HasValue)
            {
                errorMessages.Add(TextResource.Resources.PleaseEnterStartDate);
            }
            else
            {
                // Adding a permanent row whose StartDate equals that of an existing permanent row
                // is an overlap; when that fires, the employment-start check below is skipped.
                if (!prvUserLawProfile.ExpireDate.HasValue && !isEditMode
                    && prvUserLawProfileGridSource.Any(n => n.StartDate == prvUserLawProfile.StartDate && n.ExpireDate.HasValue == false))
                {
                    errorMessages.Add(TextResource.Resources.OverlapInDateValues);
                }
                else if (prvUserLawProfile.StartDate < prvEmploymentStartDate)
                {
                    errorMessages.Add(TextResource.Resources.CannotAssignBeforeEmploymentStartDate);
                }
            }

            if (prvUserLawProfile.ExpireDate.HasValue && prvUserLawProfile.StartDate.HasValue)
            {
                if (!isEditMode)
                {
                    // A new temporary range overlaps any temporary row when the two inclusive
                    // ranges meet: existing Mar 1–10 and new Mar 10–20 collide because Mar 10 >=
                    // Mar 10 and Mar 1 <= Mar 20. Permanent rows are ignored here.
                    if (prvUserLawProfileGridSource.Any(n =>
                    {
                        if (n.ExpireDate.HasValue && n.ExpireDate >= prvUserLawProfile.StartDate)
                        {
                            if (n.StartDate <= prvUserLawProfile.ExpireDate.Value)
                            {
                                return true;
                            }
                        }
                        return false;
                    }))
                    {
                        errorMessages.Add(TextResource.Resources.OverlapInDateValues);
                    }
                }

                // The expire date must fall strictly after the start; equal dates are rejected.
                if (prvUserLawProfile.StartDate >= prvUserLawProfile.ExpireDate.Value)
                {
                    errorMessages.Add(TextResource.Resources.InvalidRengeDate);
                }
            }

            if (errorMessages.Count > 0)
            {
                uxValidationSummary.Show(errorMessages.ToArray());
            }
            else
                return true;

            return false;
        }
        /// <summary>
        /// Enters edit mode: Tag marks the next Edit click as a save, and the values and both dates
        /// unlock. Switching user, adding, removing and searching stay blocked until save or
        /// cancel.
        /// </summary>
        void EnableEditMode()
        {
            uxEditButton.Tag = true;
            uxSearchButton.IsEnabled = false;
            uxLawControl.ContentEnabled = true;
            uxAddButton.IsEnabled = uxRemoveButton.IsEnabled = false;
            uxEditButton.Content = TextResource.Resources.Save;
            uxCancelButton.IsEnabled = true;
            uxUserSearchControl.IsEnabled = false;
            uxStartDateBox.IsEnabled = uxExpireDateBox.IsEnabled = true;
        }

        /// <summary>
        /// Returns the window to browsing. It clears the model's three dates and the editor,
        /// re-enables the action buttons and user search, and clears both Tags so Add and Edit
        /// restart their two-click cycle. UserID and UserProfileID are left untouched.
        /// </summary>
        void ResetMode()
        {
            uxRemoveButton.IsEnabled = true;
            uxCancelButton.IsEnabled = false;
            uxUserSearchControl.IsEnabled = true;
            prvUserLawProfile.EndDate = prvUserLawProfile.StartDate = prvUserLawProfile.ExpireDate = null;
            uxStartDateBox.IsEnabled = uxExpireDateBox.IsEnabled = false;
            uxAddButton.IsEnabled = uxEditButton.IsEnabled = uxRemoveButton.IsEnabled = true;
            uxSearchButton.IsEnabled = false;
            uxEditButton.Tag = uxAddButton.Tag = null;
            uxEditButton.Content = TextResource.Resources.Edit;
            uxAddButton.Content = TextResource.Resources.New;

            uxLawControl.ItemSource = null;
            uxLawControl.ContentEnabled = false;

        }

        /// <summary>
        /// Enters add mode: clears the date boxes and the editor, locks every other action except
        /// Cancel, and lets the user type dates before Search loads values.
        /// </summary>
        void EnableAddMode()
        {
            uxSearchButton.IsEnabled = true;
            uxStartDateBox.DateValue = null;
            uxExpireDateBox.DateValue = null;
            uxAddButton.IsEnabled = false;
            uxEditButton.IsEnabled = false;
            uxLawControl.ItemSource = null;
            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxUserSearchControl.IsEnabled = false;
            uxAddButton.Tag = true;
            uxExpireDateBox.IsEnabled = uxStartDateBox.IsEnabled = true;
            uxAddButton.Content = TextResource.Resources.Save;
        }

        /// <summary>
        /// Called after Search loads values: the start date locks so it stays the date the values
        /// were loaded for, Add re-enables for the save click, and the values become editable.
        /// </summary>
        void EnableSearchMode()
        {
            uxStartDateBox.IsEnabled = false;
            uxAddButton.IsEnabled = true;
            uxLawControl.ContentEnabled = true;
        }

        /// <summary>
        /// Turns Add, Edit and Remove on or off together; it is used to block them until a
        /// permitted user is loaded.
        /// </summary>
        void ChangeFormState(bool isEnable)
        {
            uxAddButton.IsEnabled = isEnable;
            uxEditButton.IsEnabled = isEnable;
            uxRemoveButton.IsEnabled = isEnable;
        }
        #endregion
    }
}
