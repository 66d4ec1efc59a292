/*
 * Shows work groups with their user counts in one grid and the users of the selected group in a
 * second grid, and lets the current user add, edit, remove, activate or move users through dialogs
 * and service calls. Loading starts in UserControl_Loaded with a work group count request. Its
 * completion fills WorkGroupGridSource, and selecting a row in that grid requests the group's
 * users. Each service call is asynchronous: a click handler shows the busy indicator and starts
 * the call, and the matching Completed handler hides it and patches both grids in place instead of
 * reloading them. prvIsLoading and prvLastSelected coordinate the reload path so that selection
 * changes during a refresh do not request users.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;

using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserList : UserControl
    {
        /// <summary>
        /// Both service clients live as long as the control. Their Completed events are wired once
        /// in the constructor, so every async call made on them returns to the handlers below.
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        /// <summary>
        /// True while the work group grid is being filled or refilled.
        /// uxWorkGroupDataGrid_SelectionChanged returns early while it is set, so selection changes
        /// caused by replacing ItemsSource do not request users.
        /// </summary>
        bool prvIsLoading;
        /// <summary>
        /// Work group ID remembered by a refresh so the same group can be reselected and its users
        /// reloaded once the counts arrive. 0 means there is nothing to restore, and the field is
        /// reset to 0 after use.
        /// </summary>
        int prvLastSelected;
        /// <summary>
        /// Rows of the work group grid. The add, remove and move handlers change UserCount on these
        /// items directly, so the counts stay current without a new request.
        /// </summary>
        public ObservableCollection<WorkGroupUserCountInfo> WorkGroupGridSource { get; private set; }

        #region Constructors

        public UserList() : this(false) { }

        /// <summary>
        /// prvIsLoading is set before InitializeComponent, so any selection events raised while the
        /// grids are built are ignored until the first count load completes.
        /// </summary>
        public UserList(bool isWizardMode)
        {
            prvIsLoading = true;
            InitializeComponent();
            #region Service Client Handlers
            prvWorkGroupClient.GetWorkGroupUserCountCompleted += prvWorkGroupClient_GetWorkGroupUserCountCompleted;
            prvUserClient.GetUsersByWorkGroupIDCompleted += prvUserClient_GetUsersByWorkGroupIDCompleted;
            prvUserClient.RemoveUserCompleted += prvUserClient_RemoveUserCompleted;
            prvUserClient.UpdateStatusCompleted += prvUserClient_UpdateStatusCompleted;
            prvUserClient.RemoveUserFromDBCompleted += PrvUserClient_RemoveUserFromDBCompleted;
            #endregion
            // The button that deletes a user from the database stays visible only when the current
            // user's UserID equals Int32.MinValue. Any other ID collapses it.
            if (GlobalData.CurrentUser.UserID != Int32.MinValue)
            {
                this.uxRemoveUserFromDBButton.Visibility = Visibility.Collapsed;
            }
            // In wizard mode the editing, status and user-management buttons below are collapsed.
            // The add button is not touched here.
            if (isWizardMode)
            {
                this.uxEditButton.Visibility = this.uxRemoveButton.Visibility = Visibility.Collapsed;
                this.uxActivateButton.Visibility = Visibility.Collapsed;
                this.uxChangePasswordButton.Visibility = Visibility.Collapsed;
                this.uxSearchButton.Visibility = Visibility.Collapsed;
                this.uxEmploymentHistoryButton.Visibility = Visibility.Collapsed;
                this.uxActivateButton.Visibility = Visibility.Collapsed;
                this.uxChangeUserProfileButton.Visibility = Visibility.Collapsed;
                this.uxChangeOrganButton.Visibility = Visibility.Collapsed;
                this.uxChangeWorkGroupButton.Visibility = Visibility.Collapsed;
            }
            // The profile button is enabled only when the automation product ability is on and the
            // user's access profile has a granted Change_Automation_User_Profiles entry. If either
            // is missing, the button is disabled.
            if (GlobalData.ProductAblities[(int)ProductAblityEnum.AutomationSystem] &&
                GlobalData.UserAccessProfile.FirstOrDefault(n => n.AccessID == (int)AccessEnum.Change_Automation_User_Profiles && n.IsGranted) != null)
            {
                this.uxChangeUserProfileButton.IsEnabled = true;
            }
            else
            {
                this.uxChangeUserProfileButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Completion of RemoveUserFromDBAsync. e.UserState is the UserInfo passed as the third
        /// argument in uxRemoveUserFromDBButton_Click, so the same object can be removed from the
        /// users grid by reference.
        /// </summary>
        private void PrvUserClient_RemoveUserFromDBCompleted(object sender, RemoveUserFromDBCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserInfo usr = e.UserState as UserInfo;
                    (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).Remove(usr);
                    // Decrements the count of the user's group row. First throws when no row
                    // matches, including when the user's WorkGroupID is null.
                    this.WorkGroupGridSource.First(n => n.WorkGroupID == usr.WorkGroupID.GetValueOrDefault() && usr.WorkGroupID.HasValue).UserCount--;
                }
                else
                {
                    // A failure reported by the server shows one fixed message here.
                    // prvUserClient_RemoveUserCompleted instead looks up its message by error
                    // type.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.RemoveFullUserFailedHasRequest);
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Completion of UpdateStatusAsync from uxActivateButton_Click. On success the local item
        /// is changed rather than read again from the server.
        /// </summary>
        void prvUserClient_UpdateStatusCompleted(object sender, UpdateStatusCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserInfo user = e.UserState as UserInfo;
                    // Mirrors the status that was requested: Pending or Suspended becomes Active,
                    // and anything else becomes Pending. For example, for an Active user the
                    // button sent Pending, and this line sets Pending.
                    user.UserStatusID = (byte)(user.UserStatusID == (byte)UserStatus.Pending || user.UserStatusID == (byte)UserStatus.Suspended ? UserStatus.Active : UserStatus.Pending);
                }
                else SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Completion of GetWorkGroupUserCountAsync, called from UserControl_Loaded and
        /// RefreshCallBack. A result of exactly one item whose WorkGroupID is -1 is treated as a
        /// fetch failure, and loading ends without filling the grid.
        /// </summary>
        void prvWorkGroupClient_GetWorkGroupUserCountCompleted(object sender, GetWorkGroupUserCountCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                    uxBusyIndicator.Hide();
                    prvIsLoading = false;
                }
                else
                {
                    // The join keeps only groups present both in GlobalData.AuthorizedWorkGroups
                    // and in the server result. It takes the name and organization from the first
                    // and UserCount from the second, so a group missing on either side gets no
                    // row.
                    WorkGroupGridSource = new ObservableCollection<WorkGroupUserCountInfo>(GlobalData.AuthorizedWorkGroups.Join(e.Result, n => n.WorkGroupID, m => m.WorkGroupID, (n, m) => new WorkGroupUserCountInfo()
                    {
                        OrganizationID = n.OrganizationID,
                        UserCount = m.UserCount,
                        WorkGroupID = n.WorkGroupID,
                        WorkGroupName = GlobalData.XmlConverter.Convert(n.WorkGroupName)
                    }).ToList());
                    // Roles at or above Supporter see groups grouped by OrganizationID through a
                    // PagedCollectionView, whose headers come from
                    // uxWorkGroupDataGrid_GroupHeaderRequest. Lower roles get the flat collection.
                    if (GlobalData.CurrentUser.RoleID >= (byte)RoleEnum.Supporter)
                    {
                        PagedCollectionView pcv = new PagedCollectionView(WorkGroupGridSource);
                        pcv.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
                        uxWorkGroupDataGrid.ItemsSource = pcv;
                    }
                    else uxWorkGroupDataGrid.ItemsSource = WorkGroupGridSource;
                    // Loading ends here, before the selection is restored. As a result,
                    // uxWorkGroupDataGrid_SelectionChanged no longer ignores the selection change
                    // made below.
                    prvIsLoading = false;
                    // After a refresh with a group selected, that group's users are requested
                    // again and its row is reselected. The busy indicator then stays up until
                    // prvUserClient_GetUsersByWorkGroupIDCompleted hides it. Without a remembered
                    // group, the selection is cleared and the indicator is hidden here.
                    if (prvLastSelected != 0)
                    {
                        prvUserClient.GetUsersByWorkGroupIDAsync(GlobalData.CurrentUser.Token, prvLastSelected);
                        uxWorkGroupDataGrid.SelectedItem = WorkGroupGridSource.FirstOrDefault(n => n.WorkGroupID == prvLastSelected);
                        prvLastSelected = 0;
                    }
                    else
                    {
                        uxWorkGroupDataGrid.SelectedItem = null;
                        uxBusyIndicator.Hide();
                    }
                }
            }
            else
            {
                // A connection error also ends loading, so later selections are handled again.
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
                prvIsLoading = false;
            }
        }

        /// <summary>
        /// Fills the users grid with the returned list, using the same single-item -1 failure
        /// convention as the count request. The busy indicator is hidden in every path. The add,
        /// remove, status and move handlers later read this ItemsSource as
        /// ObservableCollection&lt;UserInfo&gt;.
        /// </summary>
        void prvUserClient_GetUsersByWorkGroupIDCompleted(object sender, GetUsersByWorkGroupIDCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                    this.uxUsersDataGrid.ItemsSource = e.Result;

            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Completion of RemoveUserAsync, where UserState carries the removed UserInfo from
        /// uxRemoveButton_Click. On success the user leaves the grid and its group's count drops by
        /// one. On failure the message is looked up in the resources by the name of
        /// e.Result.ErrorType.
        /// </summary>
        void prvUserClient_RemoveUserCompleted(object sender, RemoveUserCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserInfo user = e.UserState as UserInfo;
                    (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).Remove(user);
                    WorkGroupGridSource.First(n => n.WorkGroupID == user.WorkGroupID.GetValueOrDefault() && user.WorkGroupID.HasValue).UserCount--;
                }
                else
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Opens UserWindow with null, that is, for a new user. On OK the new user's group count
        /// rises, and the user is appended to the users grid only when that group is the one
        /// currently selected.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            UserWindow form = new UserWindow(null);
            form.Closed += (s, ee) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value)
                {
                    WorkGroupGridSource.First(n => n.WorkGroupID == form.ExtendedUser.WorkGroupID).UserCount++;
                    var grdItem = this.uxWorkGroupDataGrid.SelectedItem as WorkGroupUserCountInfo;
                    // The new row is built from form.ExtendedUser. PersonelCode is zero-padded to
                    // MaxPersonelCodeLength digits, so 42 with a length of 5 gives "00042". Status
                    // is Active. Employment status is Probablity if the end date is before today,
                    // Contractual if the start date is after today, and otherwise Permanent.
                    if (grdItem != null && grdItem.WorkGroupID == form.ExtendedUser.WorkGroupID)
                    {
                        (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).Add(new UserInfo()
                        {
                            FirstName = form.ExtendedUser.FirstName,
                            LastName = form.ExtendedUser.LastName,
                            OfficeID = form.ExtendedUser.OfficeID,
                            OrganizationID = form.ExtendedUser.OrganizationID,
                            PersonelCode = form.ExtendedUser.PersonelCode.Value.ToString("D" + GlobalData.Settings.MaxPersonelCodeLength),
                            PositionID = form.ExtendedUser.PositionID,
                            RoleID = form.ExtendedUser.RoleID,
                            ThumbImage = form.ExtendedUser.ThumbImage,
                            UserID = form.ExtendedUser.UserID,
                            UserStatusID = (byte)UserStatus.Active,
                            WorkGroupID = form.ExtendedUser.WorkGroupID,
                            ZoneID = form.ExtendedUser.ZoneID,
                            EmploymentStatusID = form.ExtendedUser.EmploymentEndDate < DateTime.Today ? (byte)EmploymentStatus.Probablity : form.ExtendedUser.EmploymentStartDate > DateTime.Today ? (byte)EmploymentStatus.Contractual : (byte)EmploymentStatus.Permanent
                        });
                    }
                }
            };
            form.Show();
        }

        /// <summary>
        /// Edits the selected user in UserWindow. On OK the fields of the same UserInfo object are
        /// overwritten in place, so the grid shows them without a reload. UserStatusID and
        /// EmploymentStatusID are left as they were.
        /// </summary>
        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxUsersDataGrid.SelectedItems.Count > 0)
            {
                var tmpitem = this.uxUsersDataGrid.SelectedItem as UserInfo;
                UserWindow form = new UserWindow(tmpitem);
                form.Closed += (s, ee) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        tmpitem.FirstName = form.ExtendedUser.FirstName;
                        tmpitem.LastName = form.ExtendedUser.LastName;
                        tmpitem.OfficeID = form.ExtendedUser.OfficeID;
                        tmpitem.OrganizationID = form.ExtendedUser.OrganizationID;
                        tmpitem.PersonelCode = form.ExtendedUser.PersonelCode.Value.ToString("D" + GlobalData.Settings.MaxPersonelCodeLength);
                        tmpitem.PositionID = form.ExtendedUser.PositionID;
                        tmpitem.RoleID = form.ExtendedUser.RoleID;
                        tmpitem.ThumbImage = form.ExtendedUser.ThumbImage;
                        tmpitem.UserID = form.ExtendedUser.UserID;
                        tmpitem.WorkGroupID = form.ExtendedUser.WorkGroupID;
                        tmpitem.ZoneID = form.ExtendedUser.ZoneID;
                    }
                };
                form.Show();
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
        }

        /// <summary>
        /// Asks for confirmation before RemoveUserAsync and passes the selected UserInfo as user
        /// state, so prvUserClient_RemoveUserCompleted can find it. Comparing UserID with the
        /// current user keeps users from removing themselves.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo u = this.uxUsersDataGrid.SelectedItem as UserInfo;
                if (u.UserID != (GlobalData.CurrentUser as UserInfo).UserID)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                            prvUserClient.RemoveUserAsync(GlobalData.CurrentUser.Token, u.UserID, u);
                        }
                    });
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CannotRemoveYourself);
                }
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
        }

        /// <summary>
        /// With a user selected, this toggles status. Pending or Suspended users are activated at
        /// once, Active users are set to Pending after confirmation, and any other status does
        /// nothing. The current user's own status cannot be changed.
        /// </summary>
        private void uxActivateButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo item = this.uxUsersDataGrid.SelectedItem as UserInfo;
                if (item.UserID == (GlobalData.CurrentUser as UserInfo).UserID)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CannotChagneSelfStatus);
                    return;
                }
                if (item.UserStatusID == (byte)UserStatus.Pending || item.UserStatusID == (byte)UserStatus.Suspended)
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                    this.prvUserClient.UpdateStatusAsync(GlobalData.CurrentUser.Token, (byte)UserStatus.Active, item.UserID, item);
                }
                else if (item.UserStatusID == (byte)UserStatus.Active)
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmDeactive, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                            this.prvUserClient.UpdateStatusAsync(GlobalData.CurrentUser.Token, (byte)UserStatus.Pending, item.UserID, item);
                        }
                    });
            }
            else
            {
                // Without a selection, UserChangeStatusWindow chooses the user itself. On OK, the
                // matching user in the loaded list, if any, gets the chosen StatusID.
                UserChangeStatusWindow form = new UserChangeStatusWindow();
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        // A users list to patch exists only when a group is selected.
                        // FirstOrDefault leaves the list unchanged when the changed user belongs
                        // to another group.
                        if (this.uxWorkGroupDataGrid.SelectedItems.Count > 0)
                        {
                            UserInfo tmpst = (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).FirstOrDefault(n => n.UserID == form.UserID);
                            if (tmpst != null)
                            {
                                tmpst.UserStatusID = form.StatusID;
                            }
                        }
                    }
                };
                form.Show();
            }
        }

        /// <summary>
        /// Remembers the selected group in prvLastSelected, empties the work group grid and sets
        /// prvIsLoading. It then refreshes the cached work group data through
        /// GlobalClass.AsynchroniousRefreshData, and RefreshCallBack continues the chain.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            prvLastSelected = 0;
            WorkGroupUserCountInfo wgc = this.uxWorkGroupDataGrid.SelectedItem as WorkGroupUserCountInfo;
            if (wgc != null)
            {
                prvLastSelected = wgc.WorkGroupID;
            }
            this.uxUsersDataGrid.SelectedItem = null;
            this.uxWorkGroupDataGrid.ItemsSource = null;
            prvIsLoading = true;
            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Preparing);
            GlobalClass.AsynchroniousRefreshData(DataType.WorkGroup, new Action<ClientResult[]>(this.RefreshCallBack));
        }

        /// <summary>
        /// An empty results array counts as success and requests fresh user counts. Any entries
        /// mean the refresh failed, so loading ends here with an error message.
        /// </summary>
        void RefreshCallBack(ClientResult[] results)
        {
            if (results.Length == 0)
            {
                this.prvWorkGroupClient.GetWorkGroupUserCountAsync(GlobalData.CurrentUser.Token);
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                uxBusyIndicator.Hide();
                prvIsLoading = false;
            }
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            new UserSearchWindow().Show();
        }

        /// <summary>
        /// Opens the password window for the selected user, or with null when no user is selected.
        /// </summary>
        private void uxChangePasswordButton_Click(object sender, RoutedEventArgs e)
        {
            UserResetPasswordWindow frm;
            if (this.uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo ui = this.uxUsersDataGrid.SelectedItem as UserInfo;
                frm = new UserResetPasswordWindow(ui);
            }
            else
                frm = new UserResetPasswordWindow(null);
            frm.Show();
        }

        /// <summary>
        /// F2 acts as the edit button. The edit handler does not use its sender or arguments, so
        /// nulls are passed.
        /// </summary>
        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                this.uxEditbutton_Click(null, null);
        }

        /// <summary>
        /// Group names are OrganizationID values, and object.Equals compares them with each
        /// authorized organization's ID. The header is the converted organization name followed by
        /// the item count, so a group of three rows ends in " (3)". Unmatched groups show
        /// "&lt;NULL&gt;".
        /// </summary>
        private void uxWorkGroupDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            Organization owg = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => object.Equals(e.CollectionViewGroup.Name, n.OrganizationID));
            if (owg != null)
            {
                e.HeaderText = GlobalData.XmlConverter.Convert(owg.OrganizationName) + " (" + e.CollectionViewGroup.ItemCount +")";
            }
            else
                e.HeaderText = "<NULL>";
        }

        /// <summary>
        /// Does nothing while prvIsLoading is set. Selecting a group requests its users, and
        /// clearing the selection empties the users grid immediately.
        /// </summary>
        private void uxWorkGroupDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (prvIsLoading)
                return;
            if (this.uxWorkGroupDataGrid.SelectedItems.Count > 0)
            {
                WorkGroupUserCountInfo wog = (this.uxWorkGroupDataGrid.SelectedItem as WorkGroupUserCountInfo);
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                prvUserClient.GetUsersByWorkGroupIDAsync(GlobalData.CurrentUser.Token, wog.WorkGroupID);
            }
            else
                this.uxUsersDataGrid.ItemsSource = null;
        }

        /// <summary>
        /// On close, whatever the dialog result, UserEmployment updates the matching loaded user:
        /// Item1 is the user ID and Item2 the status. This happens only when both the list and the
        /// tuple are present.
        /// </summary>
        private void uxEmploymentHistoryButton_Click(object sender, RoutedEventArgs e)
        {
            UserChangeEmploymentStatusWindow form = new UserChangeEmploymentStatusWindow();
            form.Closed += (s, ee) =>
            {
                ObservableCollection<UserInfo> mdluser = this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>;
                if (mdluser != null && form.UserEmployment != null)
                {
                    var tmp = mdluser.FirstOrDefault(n => n.UserID == form.UserEmployment.Item1);
                    if (tmp != null)
                    {
                        tmp.EmploymentStatusID = form.UserEmployment.Item2;
                    }
                }
            };
            form.Show();
        }

        private void uxChangeWorkGroupButton_Click(object sender, RoutedEventArgs e)
        {
            new UserChangeWorkGroup().Show();
        }

        private void uxChangeOrganButton_Click(object sender, RoutedEventArgs e)
        {
            // The move is reflected locally only when ExpireDate is today or earlier. Then
            // form.WorkGroupID loses one user and form.UserInfo.WorkGroupID gains one. If the
            // selected group is the one left, the user is removed from the list. If it is the one
            // joined, form.UserInfo is added.
            UserChangeOrganWindow form = new UserChangeOrganWindow();
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value)
                {
                    if (form.ExpireDate <= DateTime.Today)
                    {
                        WorkGroupGridSource.First(n => n.WorkGroupID == form.WorkGroupID).UserCount--;
                        WorkGroupGridSource.First(n => n.WorkGroupID == form.UserInfo.WorkGroupID).UserCount++;
                        if (this.uxWorkGroupDataGrid.SelectedItems.Count > 0)
                        {
                            var selectedItem = this.uxWorkGroupDataGrid.SelectedItems[0] as WorkGroupUserCountInfo;
                            if (selectedItem.WorkGroupID == form.WorkGroupID)
                            {
                                (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).RemoveBy(n => n.UserID == form.UserInfo.UserID);
                            }
                            else if (selectedItem.WorkGroupID == form.UserInfo.WorkGroupID)
                            {
                                (this.uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>).Add(form.UserInfo);
                            }
                        }
                    }
                }
            };
            form.Show();
        }

        private void uxChangeUserProfileButton_Click(object sender, RoutedEventArgs e)
        {
            new UserChangeLawProfileWindow().Show();
        }

        private void uxUserReviveButton_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        private void uxUserImportButton_Click(object sender, RoutedEventArgs e)
        {
            new UserImportWizardWindow().Show();
        }

        /// <summary>
        /// Skips loading while logging off and in the designer. Otherwise it starts the work group
        /// count request that feeds prvWorkGroupClient_GetWorkGroupUserCountCompleted.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GlobalData.IsLoggingOff)
                if (!DesignerProperties.GetIsInDesignMode(new UserControl()))
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                    prvWorkGroupClient.GetWorkGroupUserCountAsync(GlobalData.CurrentUser.Token);
                }
        }

        /// <summary>
        /// Confirms, then calls RemoveUserFromDBAsync with the selected UserInfo as user state.
        /// PrvUserClient_RemoveUserFromDBCompleted uses that state to update the users grid and its
        /// group's count.
        /// </summary>
        private void uxRemoveUserFromDBButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo u = this.uxUsersDataGrid.SelectedItem as UserInfo;
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                        prvUserClient.RemoveUserFromDBAsync(GlobalData.CurrentUser.Token, u.UserID, u);
                    }
                });
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
        }
    }
}
