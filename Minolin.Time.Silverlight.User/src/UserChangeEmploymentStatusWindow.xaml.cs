/*
 * A dialog that changes employment records, either for one user found through the search control
 * (tab 0) or by adding one period to several users of a work group (tab 1). On the single-user
 * path, picking a user loads that user's employment histories. The latest period decides the state
 * (suspended, ended or active) and which actions are offered. Changing the action pre-fills the
 * dates. OK validates the input and sends one add, edit, expire-date or remove call, and its
 * completion stores UserEmployment and closes with DialogResult true. On the group path, the
 * organization filters the work groups, Search loads the group's users, and OK adds one period for
 * every selected user. Every call goes through the single prvUserClient, and both tabs share
 * prvEmploymentExtended for dates, type and offered actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserChangeEmploymentStatusWindow : ChildWindow
    {
        /// <summary>
        /// Completion handlers are attached once, here, because the asynchronous proxy returns
        /// results only through these events. InitializeComponent must run before the converter is
        /// read, because "EmploymentConverter" is a resource defined in the XAML.
        /// </summary>
        public UserChangeEmploymentStatusWindow()
        {
            InitializeComponent();

            prvUserClient.GetUserEmploymentHistoriesCompleted += prvUserClient_GetUserEmploymentHistoriesCompleted;
            prvUserClient.AddEmploymentHistoryCompleted += prvUserClient_AddEmploymentHistoryCompleted;
            prvUserClient.AddEmploymentHistoriesCompleted += prvUserClient_AddEmploymentHistoriesCompleted;
            prvUserClient.EditEmploymentHistoryCompleted += prvUserClient_EditEmploymentHistoryCompleted;
            prvUserClient.EditEmploymentHistoryExpireDateCompleted += prvUserClient_EditEmploymentHistoryExpireDateCompleted;
            prvUserClient.RemoveEmploymentHistoryCompleted += prvUserClient_RemoveEmploymentHistoryCompleted;
            prvUserClient.GetUserEmploymentsCompleted += prvUserClient_GetUserEmploymentsCompleted;

            prvEmploymentExtended.PropertyChanged += prvEmploymentExtended_PropertyChanged;
            prvGroupEmploymentExtended.PropertyChanged += prvGroupEmploymentExtended_PropertyChanged;
            prvListResourceConverter = (Solmevel.Silverlight.Markup.ListResourceConverter)Resources["EmploymentConverter"];
        }

        /// <summary>
        /// When the organization changes, the work-group list is rebuilt from
        /// GlobalData.AuthorizedWorkGroups, keeping only groups of that organization.
        /// </summary>
        void prvGroupEmploymentExtended_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as GroupEmploymentExtended;

            if (e.PropertyName == "OrganizationID") // update filtered workgroups
            {
                item.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == item.OrganizationID.Value).ToList();
                // Clearing the selection stops a work group of the previous organization from
                // staying selected, so uxSearchButton_Click refuses to search until a new group is
                // picked.
                item.WorkGroupID = null;
            }
        }

        #region properties

        /// <summary>
        /// Set only by the single-user completions, just before DialogResult becomes true: the
        /// user's ID paired with the byte parsed from the server result. The group path closes
        /// without touching it, and Cancel leaves it as it was.
        /// </summary>
        public Tuple<int, byte> UserEmployment { get; private set; }

        #endregion

        #region events

        #region Service events

        /// <summary>
        /// Pre-fills the date fields from the latest period, which was loaded into OldStartDate and
        /// OldEndDate. The state is chosen in the same order as in OK validation and dispatch, so
        /// all three places must change together. Example: in the suspended state with action 1,
        /// the start is cleared and the end keeps OldEndDate, so the user must type a new start.
        /// </summary>
        void prvEmploymentExtended_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as EmploymentExtended;

            if (e.PropertyName == "EmploymentActionID")
            {
                if (prvEmploymentExtended.IsExpired) // suspended
                {
                    if (item.EmploymentActionID == 1)
                    {
                        item.StartDate = null;
                        item.EndDate = item.OldEndDate;
                    }
                    else
                    {
                        item.StartDate = item.OldStartDate;
                        item.EndDate = item.OldEndDate;
                    }
                }
                else
                {
                    // If OldEndDate is null, the lifted comparison is false and the active branch
                    // runs.
                    if (item.OldEndDate < DateTime.Today) // ended
                    {
                        // In the ended state, both dates are blanked whatever the action, so new
                        // values must be entered.
                        item.StartDate = item.EndDate = null;
                    }
                    else
                    {
                        // Action 3 keeps the old start but leaves the end empty for the user to
                        // enter.
                        if (item.EmploymentActionID == 3)
                        {
                            item.StartDate = item.OldStartDate;
                            item.EndDate = null;
                        }
                        else // active
                        {
                            item.StartDate = item.OldStartDate;
                            item.EndDate = item.OldEndDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern as the other single-user completions. The busy indicator is hidden
        /// first in every case. A transport error shows the connection message. A server-side
        /// failure shows the resource string named after ErrorType. A success records
        /// UserEmployment and closes the dialog.
        /// </summary>
        void prvUserClient_RemoveEmploymentHistoryCompleted(object sender, RemoveEmploymentHistoryCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // e.Result.Value must be numeric text in the byte range 0–255 for byte.Parse.
                    UserEmployment = new Tuple<int, byte>(prvEmploymentExtended.UserID, byte.Parse(e.Result.Value));
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Completion of the expire-date update, sent for suspended actions other than 1 and 3 and
        /// for active actions other than 1, 2 and 4. It follows the same pattern as the remove
        /// completion.
        /// </summary>
        void prvUserClient_EditEmploymentHistoryExpireDateCompleted(object sender, EditEmploymentHistoryExpireDateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserEmployment = new Tuple<int, byte>(prvEmploymentExtended.UserID, byte.Parse(e.Result.Value));
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Completion of the period edit. The dispatch in OKButton_Click sends it for several state
        /// and action pairs; the result is handled the same way as the remove completion.
        /// </summary>
        void prvUserClient_EditEmploymentHistoryCompleted(object sender, EditEmploymentHistoryCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserEmployment = new Tuple<int, byte>(prvEmploymentExtended.UserID, byte.Parse(e.Result.Value));
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Group completion: a success calls Close() instead of setting DialogResult, and
        /// UserEmployment is not updated.
        /// </summary>
        void prvUserClient_AddEmploymentHistoriesCompleted(object sender, AddEmploymentHistoriesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    Close();
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Completion of the single-period insert, sent for suspended action 1 and for ended
        /// actions other than 1.
        /// </summary>
        void prvUserClient_AddEmploymentHistoryCompleted(object sender, AddEmploymentHistoryCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserEmployment = new Tuple<int, byte>(prvEmploymentExtended.UserID, byte.Parse(e.Result.Value));
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Loads the picked user's histories and turns the latest one into the state that drives
        /// the action list, the date pre-fill and validation.
        /// </summary>
        void prvUserClient_GetUserEmploymentHistoriesCompleted(object sender, GetUserEmploymentHistoriesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // The service reports a failed fetch as a single record with EmploymentTypeID 255,
                // so that shape is shown as a fetch error instead of being bound.
                if (e.Result.Count == 1 && e.Result[0].EmploymentTypeID == 255)
                        SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                {
                    // Sorting by StartDate and taking the last item selects the period that starts
                    // latest, whatever order the server returned.
                    EmploymentHistory last = e.Result.OrderBy(n => n.StartDate).Last();

                    // A present ExpireDate is what marks the suspended state used in every later
                    // branch.
                    prvEmploymentExtended.IsExpired = last.ExpireDate.HasValue;
                    prvEmploymentExtended.OldStartDate = last.StartDate;
                    prvEmploymentExtended.OldEndDate = last.EndDate;
                    prvEmploymentExtended.ExpireDate = last.ExpireDate;
                    prvEmploymentExtended.EmploymentTypeID = last.EmploymentTypeID;
                    // The histories are stored before FilterSingleUserActions, because its active
                    // branch counts them to decide whether action 2 is offered.
                    prvEmploymentExtended.EmploymentHistories = e.Result;

                    FilterSingleUserActions();

                    // Bound last, so the bindings see the fully filled model and the filtered
                    // actions.
                    DataContext = prvEmploymentExtended;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Loads the users of the chosen work group for the group tab. A single record with UserID
        /// -1 is the service's fetch-failure shape.
        /// </summary>
        void prvUserClient_GetUserEmploymentsCompleted(object sender, GetUserEmploymentsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // On success the Users list is replaced, so any earlier selections and overlap
                // messages are dropped.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                    prvGroupEmploymentExtended.Users =
                        e.Result.Select(n => new GroupEmploymentExtended.UserExtended
                        {
                            EmploymentStatusID = n.EmploymentStatusID,
                            FirstName = n.FirstName,
                            LastName = n.LastName,
                            OfficeID = n.OfficeID,
                            PersonelCode = n.PersonelCode,
                            UserID = n.UserID,
                            EndDate = n.EndDate
                        }).ToList();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        #endregion

        #region UI events

        /// <summary>
        /// The selected tab decides the path. Every check adds to one error list, so the user sees
        /// all problems at once, and a service call is made only when the list is empty.
        /// </summary>
        void OKButton_Click(object sender, RoutedEventArgs e)
        {
            var errors = new List<string>();

            if (uxTabControl.SelectedIndex == 0) // employment
            {
                // VALIDATION 1
                if (prvEmploymentExtended.StartDate == null)
                    errors.Add(TextResource.Resources.PleaseEnterStartDate);

                if (prvEmploymentExtended.EndDate == null)
                    errors.Add(TextResource.Resources.PleaseEnterEndDate);

                // Equal dates fail too: a start and end both on 10 March adds this error.
                if (prvEmploymentExtended.StartDate != null && prvEmploymentExtended.EndDate != null && prvEmploymentExtended.StartDate >= prvEmploymentExtended.EndDate)
                    errors.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);

                // VALIDATION 2
                if (prvEmploymentExtended.UserID == 0)
                    errors.Add(TextResource.Resources.PleaseSearchTheUser);
                else
                {
                    // WorkGroupProfileStartDate is set in uxSearchControl_UserIDChanged from the
                    // user's work group.
                    if (prvEmploymentExtended.StartDate != null && prvEmploymentExtended.StartDate.Value < prvEmploymentExtended.WorkGroupProfileStartDate)
                        errors.Add(TextResource.Resources.EmploymentStartDateLessThanProfileStartDate);

                    if (prvEmploymentExtended.IsExpired) // suspended
                    {
                        if (prvEmploymentExtended.EmploymentActionID == 1)
                        {
                            // For suspended action 1, the new start must fall strictly after
                            // ExpireDate and before the end. Example: with ExpireDate 1 May, a
                            // start of 1 May is rejected and 2 May passes.
                            if (prvEmploymentExtended.StartDate >= prvEmploymentExtended.EndDate || prvEmploymentExtended.StartDate <= prvEmploymentExtended.ExpireDate)
                                errors.Add(TextResource.Resources.OverlapInDateValues);
                        }
                        else if (prvEmploymentExtended.EmploymentActionID == 3 && prvEmploymentExtended.EndDate > DateTime.Today)
                            errors.Add(TextResource.Resources.InvalidDisconnectedCooperationDate);
                    }
                    else
                    {
                        // In the ended state, only action 2 has a date rule.
                        if (prvEmploymentExtended.OldEndDate < DateTime.Today)
                        {
                            if (prvEmploymentExtended.EmploymentActionID == 2)
                            {
                                // The new period may start on OldEndDate but must end after it.
                                // Example: with an old end of 31 Jan, a start of 30 Jan is
                                // rejected, while 31 Jan to 28 Feb passes.
                                if ((prvEmploymentExtended.StartDate < prvEmploymentExtended.OldEndDate) || (prvEmploymentExtended.EndDate <= prvEmploymentExtended.OldEndDate))
                                    errors.Add(TextResource.Resources.OverlapInDateValues);
                            }
                        }
                        else
                        {
                            // In the active state, action 3 needs an end after OldStartDate, and
                            // action 4 rejects an end later than today.
                            if (prvEmploymentExtended.EmploymentActionID == 3 && prvEmploymentExtended.EndDate <= prvEmploymentExtended.OldStartDate)
                                errors.Add(TextResource.Resources.OverlapInDateValues);
                            else if (prvEmploymentExtended.EmploymentActionID == 4 && prvEmploymentExtended.EndDate > DateTime.Today)
                                errors.Add(TextResource.Resources.InvalidDisconnectedCooperationDate);
                        }
                    }
                }

                if (errors.Count > 0)
                    uxValidationSummery.Show(errors.ToArray());
                else
                {
                    // Maps each state and action to one service call and the matching busy text.
                    // The completion handler for that call closes the dialog.
                    if (prvEmploymentExtended.IsExpired) // suspended
                    {
                        if (prvEmploymentExtended.EmploymentActionID == 1)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Inserting);
                            // EmploymentTypeID comes from the latest loaded history; the
                            // single-user tab does not validate it.
                            prvUserClient.AddEmploymentHistoryAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, prvEmploymentExtended.UserID);
                        }
                        else if (prvEmploymentExtended.EmploymentActionID == 3)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Updating);
                            // OldStartDate is passed as the key that identifies which stored
                            // period is replaced.
                            prvUserClient.EditEmploymentHistoryAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, prvEmploymentExtended.UserID, prvEmploymentExtended.OldStartDate.Value);
                        }
                        else
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Updating);
                            // Passing null as the expire date clears the suspension on the period
                            // that starts at OldStartDate.
                            prvUserClient.EditEmploymentHistoryExpireDateAsync(GlobalData.CurrentUser.Token, prvEmploymentExtended.UserID, prvEmploymentExtended.OldStartDate.Value, null);
                        }
                    }
                    else
                    {
                        // In the ended state, action 1 rewrites the latest period and every other
                        // action inserts a new one.
                        if (prvEmploymentExtended.OldEndDate < DateTime.Today)
                        {
                            if (prvEmploymentExtended.EmploymentActionID == 1)
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Updating);
                                prvUserClient.EditEmploymentHistoryAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, prvEmploymentExtended.UserID, prvEmploymentExtended.OldStartDate.Value);
                            }
                            else
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Inserting);
                                prvUserClient.AddEmploymentHistoryAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, prvEmploymentExtended.UserID);
                            }
                        }
                        else
                        {
                            // In the active state, actions 1 and 4 rewrite the period, action 2
                            // removes it, and any other action sets only its expire date.
                            if (prvEmploymentExtended.EmploymentActionID == 1 || prvEmploymentExtended.EmploymentActionID == 4)
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Updating);
                                prvUserClient.EditEmploymentHistoryAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, prvEmploymentExtended.UserID, prvEmploymentExtended.OldStartDate.Value);
                            }
                            else if (prvEmploymentExtended.EmploymentActionID == 2)
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Removing);
                                // The period to remove is identified by the user's ID and
                                // OldStartDate.
                                prvUserClient.RemoveEmploymentHistoryAsync(GlobalData.CurrentUser.Token, prvEmploymentExtended.OldStartDate.Value, prvEmploymentExtended.UserID);
                            }
                            else
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Updating);
                                prvUserClient.EditEmploymentHistoryExpireDateAsync(GlobalData.CurrentUser.Token, prvEmploymentExtended.UserID, prvEmploymentExtended.OldStartDate.Value, prvEmploymentExtended.EndDate); // update expire date instead of start and end date
                            }
                        }
                    }
                }
            }
            else // group employment
            {
                // VALIDATION 1
                if (prvGroupEmploymentExtended.WorkGroupID == null)
                    errors.Add(TextResource.Resources.PleaseSelectWorkGroup);

                // The group tab reuses prvEmploymentExtended for dates and type. The type is
                // checked here because no loaded history supplies it.
                if (prvEmploymentExtended.StartDate == null)
                    errors.Add(TextResource.Resources.PleaseEnterStartDate);

                if (prvEmploymentExtended.EndDate == null)
                    errors.Add(TextResource.Resources.PleaseEnterEndDate);

                if (prvEmploymentExtended.StartDate != null && prvEmploymentExtended.EndDate != null && prvEmploymentExtended.StartDate >= prvEmploymentExtended.EndDate)
                    errors.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);

                if (prvEmploymentExtended.EmploymentTypeID == null)
                    errors.Add(TextResource.Resources.InsertEmployeeType);

                // VALIDATION 2
                if (prvGroupEmploymentExtended.Users == null || !prvGroupEmploymentExtended.Users.Any(n => n.IsSelected))
                    errors.Add(TextResource.Resources.PleaseSelectAtLeastOneUser);
                else
                {
                    // A selected user whose EndDate is on or after the new start is flagged on its
                    // own row through Message, and one summary error is added. Example: an end of
                    // 31 Mar against a start of 31 Mar is flagged.
                    if (prvEmploymentExtended.StartDate != null)
                    {
                        bool existsInvalidDates = false;
                        foreach (var item in prvGroupEmploymentExtended.Users.Where(n => n.IsSelected))
                            if (item.EndDate >= prvEmploymentExtended.StartDate)
                            {
                                item.Message = TextResource.Resources.OverlapInDateValues;
                                existsInvalidDates = true;
                            }

                        if (existsInvalidDates)
                            errors.Add(TextResource.Resources.OverlapInDateValues);
                    }
                }

                if (errors.Count > 0)
                    uxValidationSummery.Show(errors.ToArray());
                else
                {
                    // One EmploymentHistory is sent together with the IDs of the selected users,
                    // wrapped in the ObservableCollection type that the proxy signature takes.
                    uxBusyIndicator.Show(TextResource.Resources.Inserting);
                    prvUserClient.AddEmploymentHistoriesAsync(GlobalData.CurrentUser.Token, new EmploymentHistory { EmploymentTypeID = prvEmploymentExtended.EmploymentTypeID.Value, EndDate = prvEmploymentExtended.EndDate.Value, StartDate = prvEmploymentExtended.StartDate.Value }, new ObservableCollection<int>(prvGroupEmploymentExtended.Users.Where(n => n.IsSelected).Select(n => n.UserID)));
                }
            }
        }

        /// <summary>
        /// Closes without a service call; UserEmployment keeps whatever value it had.
        /// </summary>
        void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// A null UserInfo resets the model. Otherwise the user is checked against the signed-in
        /// user and the histories are requested; the busy indicator is hidden in the completion.
        /// </summary>
        void uxSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            if (e.UserInfo != null)
            {
                // Blocks a signed-in user with a role ID below 4 from changing their own history;
                // they are matched by personnel code.
                if (e.UserInfo.PersonelCode == GlobalData.CurrentUser.PersonelCode && e.UserInfo.RoleID < 4)
                    SolmevelMessageBox.Show(TextResource.Resources.CannotChangeSelfEmploymentHistory);
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvEmploymentExtended.UserID = e.UserInfo.UserID;
                    // First requires the user's work group to be in AuthorizedWorkGroups. Its
                    // profile start date feeds the start-date check in OKButton_Click.
                    prvEmploymentExtended.WorkGroupProfileStartDate = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == e.UserInfo.WorkGroupID.Value).ProfileStartDate;
                    prvUserClient.GetUserEmploymentHistoriesAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID);
                }
            }
            else
                prvEmploymentExtended.Clear();
        }

        /// <summary>
        /// Users are loaded only for a chosen work group; the result arrives in
        /// prvUserClient_GetUserEmploymentsCompleted.
        /// </summary>
        void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvGroupEmploymentExtended.WorkGroupID == null)
                uxValidationSummery.Show(TextResource.Resources.PleaseSelectWorkGroup);
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvUserClient.GetUserEmploymentsAsync(GlobalData.CurrentUser.Token, prvGroupEmploymentExtended.WorkGroupID.Value);
            }
        }

        /// <summary>
        /// Offers the actions for the single user's state: suspended when the latest period has an
        /// expire date, ended when its end date has passed, otherwise active. Used on the initial
        /// load and when the single tab is selected again.
        /// </summary>
        private void FilterSingleUserActions()
        {
            if (prvEmploymentExtended.IsExpired) // suspended
            {
                prvEmploymentExtended.FilteredActions = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair(this, "EmploymentActionSuspended");
                // The converter is pointed at the same resource list as the offered actions, so
                // the displayed names match the IDs.
                prvListResourceConverter.ResourceName = "EmploymentActionSuspended";
            }
            else if (prvEmploymentExtended.OldEndDate < DateTime.Today) // ended
            {
                prvEmploymentExtended.FilteredActions = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair(this, "EmploymentActionEnded");
                prvListResourceConverter.ResourceName = "EmploymentActionEnded";
            }
            else // active
            {
                // The names are copied into a List so one entry can be removed without changing
                // the generated source.
                List<Solmevel.Silverlight.Markup.NameIDPair> gg = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair(this, "EmploymentActionActive").ToList();

                if (prvEmploymentExtended.EmploymentHistories != null && prvEmploymentExtended.EmploymentHistories.Count == 1)
                    gg.RemoveBy(n => n.ID == 2); // remove employment status for first and only employment history

                prvEmploymentExtended.FilteredActions = gg;
                prvListResourceConverter.ResourceName = "EmploymentActionActive";
            }
        }

        /// <summary>
        /// Switching tabs swaps the shared action list, because the group tab overwrites
        /// FilteredActions and the converter's resource.
        /// </summary>
        void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl item = sender as TabControl;

            if (item.SelectedIndex == 0)
            {
                // Returning to tab 0 with a loaded user rebuilds that user's actions; without a
                // user the model is cleared.
                if (prvEmploymentExtended.UserID > 0)
                    FilterSingleUserActions();
                else
                    prvEmploymentExtended.Clear();
            }
            else if (item.SelectedIndex == 1)
            {
                // group employment does not have active or suspended
                prvEmploymentExtended.FilteredActions = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair(this, "EmploymentActionEnded");
                // The rest of the window stays bound to prvEmploymentExtended for dates and type,
                // while the group tab item binds to the group model.
                prvListResourceConverter.ResourceName = "EmploymentActionEnded";

                // set bindings
                DataContext = prvEmploymentExtended;
                uxGroupEmploymentTabItem.DataContext = prvGroupEmploymentExtended;
            }
        }

        /// <summary>
        /// Only users with EmploymentStatusID 1 are touched, so the selection of other users is
        /// never changed by this button.
        /// </summary>
        void uxSelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvGroupEmploymentExtended.Users != null && prvGroupEmploymentExtended.Users.Count > 0)
                prvGroupEmploymentExtended.Users.Where(n => n.EmploymentStatusID == 1).ForEach(n => n.IsSelected = true);
        }

        /// <summary>
        /// Clears the selection only for users with EmploymentStatusID 1, the same set that Select
        /// All marks.
        /// </summary>
        void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvGroupEmploymentExtended.Users != null && prvGroupEmploymentExtended.Users.Count > 0)
                prvGroupEmploymentExtended.Users.Where(n => n.EmploymentStatusID == 1).ForEach(n => n.IsSelected = false);
        }

        /// <summary>
        /// The IDs of unselected users are captured first, because the next step clears the
        /// selection. Example: with A selected, B unselected and C unselected but with status 2, A
        /// becomes unselected, B becomes selected and C stays unselected.
        /// </summary>
        void uxSelectReverseButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvGroupEmploymentExtended.Users != null && prvGroupEmploymentExtended.Users.Count > 0)
            {
                List<int> list = prvGroupEmploymentExtended.Users.Where(n => !n.IsSelected).Select(n => n.UserID).ToList();
                prvGroupEmploymentExtended.Users.Where(n => n.EmploymentStatusID == 1).ForEach(n => n.IsSelected = false);
                prvGroupEmploymentExtended.Users.Where(n => n.EmploymentStatusID == 1 && list.Any(m => m == n.UserID)).ForEach(n => n.IsSelected = true);
            }
        }

        #endregion

        #endregion

        #region privates

        /// <summary>
        /// The converter comes from the XAML resources in the constructor and is retargeted by
        /// FilterSingleUserActions and TabControl_SelectionChanged.
        /// </summary>
        Solmevel.Silverlight.Markup.ListResourceConverter prvListResourceConverter;
        /// <summary>
        /// One proxy is shared by every call, so the constructor's event subscriptions cover all of
        /// them.
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        /// <summary>
        /// Holds the single-user state and, on the group tab, the shared dates, type and actions.
        /// </summary>
        EmploymentExtended prvEmploymentExtended = new EmploymentExtended();
        GroupEmploymentExtended prvGroupEmploymentExtended = new GroupEmploymentExtended();

        #endregion
    }
}
