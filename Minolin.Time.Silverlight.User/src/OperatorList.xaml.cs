/*
 * Shows operator counts per role in an upper grid and, for the selected role, that role's
 * operators in a lower grid. Loading starts on Loaded unless a log-off is under way, or on
 * refresh. A refresh first refreshes organization data and then requests the counts. The count
 * completion fills the upper grid and, if a role was selected before the refresh, selects it again
 * and requests its operators. The prvIsLoading flag makes selection changes ignored while the
 * upper grid is reloaded. After the edit dialog closes, counts and the operator list are adjusted
 * locally rather than reloaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Linq;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// .مولفه برای مشاهده لیست کارمندان
    /// </summary> 
    public partial class OperatorList : UserControl
    {
        private UserServiceClient prvUserClient = new UserServiceClient();
        /// <summary>
        /// Holds the count rows bound to the upper grid. The edit handlers change Count values on
        /// these rows in place.
        /// </summary>
        private ObservableCollection<OperatorCount> prvOperatorGridSource;
        /// <summary>
        /// True from construction and from the start of a refresh until the count result is
        /// handled. While it is true, selection changes in the upper grid fetch nothing.
        /// </summary>
        private bool prvIsLoading;
        /// <summary>
        /// Holds the RoleID selected when refresh was pressed. A value of 0, which is also the
        /// default, means no role is to be selected again.
        /// </summary>
        private byte prvLastSelected;

        #region --------------------- Constructor --------------------------

        /// <summary>
        /// ایجاد یک نمونه جدید از مولفه مشاهده لیست کارمندان
        /// </summary>
        public OperatorList()
        {
            prvIsLoading = true;
            InitializeComponent();

            prvUserClient.GetOperatorCountCompleted += new EventHandler<GetOperatorCountCompletedEventArgs>(prvUserClient_GetOperatorCountCompleted);
            prvUserClient.GetOperatorInfosByRoleIDCompleted += new EventHandler<GetOperatorInfosByRoleIDCompletedEventArgs>(prvUserClient_GetOperatorInfosByRoleIDCompleted);
        }

        private void prvUserClient_GetOperatorInfosByRoleIDCompleted(object sender, GetOperatorInfosByRoleIDCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single row with WorkGroupID -1 is treated as a failure marker. The fetch error
                // is shown and the lower grid keeps its previous source.
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)//Company does not have any people. And applicant has been applied an external organiaztion list
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                    uxUsersDataGrid.ItemsSource = e.Result;
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.FetchException);

            // The indicator is hidden in every branch. This includes the case where it was left
            // showing by a count load that selected a role again.
            uxBusyIndicator.Hide();
        }

        private void prvUserClient_GetOperatorCountCompleted(object sender, GetOperatorCountCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single row with RoleID 255 marks a failed count fetch. Loading is ended and
                // the busy indicator hidden before returning.
                if (e.Result.Count == 1 && e.Result[0].RoleID == 255)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    uxBusyIndicator.Hide();
                    prvIsLoading = false;
                    return;
                }

                prvOperatorGridSource = e.Result;
                uxOperatorDataGrid.ItemsSource = prvOperatorGridSource;

                // Loading is cleared after the new source is bound, so later selection changes
                // fetch operators again.
                prvIsLoading = false;

                // A saved role means this load came from a refresh. Its operators are requested,
                // its row is selected, and the busy indicator stays shown until the operator fetch
                // completes.
                if (prvLastSelected != 0)
                {
                    prvUserClient.GetOperatorInfosByRoleIDAsync(GlobalData.CurrentUser.Token, prvLastSelected);
                    uxOperatorDataGrid.SelectedItem = prvOperatorGridSource.First(n => n.RoleID == prvLastSelected);
                    // Reset so that a later load without a refresh does not select the old role
                    // again.
                    prvLastSelected = 0;
                }
                else
                {
                    // With no saved role, nothing is selected and no operator fetch follows, so
                    // the indicator is hidden here.
                    uxOperatorDataGrid.SelectedItem = null;
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
                prvIsLoading = false;
            }
        }



        #endregion ----------------------- Constructor --------------------------/

        #region ------------------  Event Handlers ------------------

        #region --------------------- Buttons ---------------------
        /// <summary>
        /// .متد رویداد دکمه تغییر اطلاعات
        /// </summary> 
        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            // With a row selected in the lower grid, that operator is edited. Otherwise the dialog
            // opens without one, and its result may match a displayed operator or none.
            if (uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo item = uxUsersDataGrid.SelectedItem as UserInfo;
                OperatorViewWindow form = new OperatorViewWindow(item);
                form.Closed += (s, ee) =>
                    {
                        //Check for changes if user click cancel button then nothing changed
                        if (form.DialogResult.Value)
                        {
                            ObservableCollection<UserInfo> itemSource = uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>;
                            // A resulting RoleID of 1 removes the user from the displayed list and
                            // decrements its old role's count, without incrementing any other
                            // role.
                            if (form.OperatorView.RoleID == 1)
                            {
                                itemSource.Remove(item);

                                prvOperatorGridSource.First(n => n.RoleID == item.RoleID).Count--;
                            }
                            else
                            {
                                // If the role changed, the user leaves the list, which shows one
                                // role, and one count moves to the new role. For example, old role
                                // 3 with 5 users and new role 4 with 2 users become 4 and 3. If
                                // the role did not change, only the access template ID is copied
                                // onto the displayed item.
                                if (item.RoleID != form.OperatorView.RoleID.Value)//When Rule of the updated user is changed
                                {
                                    itemSource.Remove(item);//When updating roleID of user is changed
                                    prvOperatorGridSource.First(n => n.RoleID == item.RoleID).Count--;
                                    prvOperatorGridSource.First(n => n.RoleID == form.OperatorView.RoleID.Value).Count++;
                                }
                                else// When Rule of the updated user is not changed
                                    item.AccessTemplateID = form.OperatorView.SelectedAccessTemplate.AccessTemplateID;
                            }
                        }
                    };
                form.Show();
            }//If not selected any row user try for new operator
            else
            {
                OperatorViewWindow form = new OperatorViewWindow(null);
                form.Closed += (s, ee) =>
                    {
                        if (form.DialogResult.Value)
                        {
                            ObservableCollection<UserInfo> itemSource = uxUsersDataGrid.ItemsSource as ObservableCollection<UserInfo>;
                            // itemSource is null when no role is selected. The operator is then
                            // treated as not displayed.
                            if (itemSource != null && itemSource.Any(n => n.UserID == form.OperatorView.UserInfo.UserID))//When changed operator is one of the displayed operators
                            {
                                UserInfo item = itemSource.First(n => n.UserID == form.OperatorView.UserInfo.UserID);
                                if (item.RoleID != form.OperatorView.RoleID)
                                {
                                    itemSource.Remove(item);
                                    prvOperatorGridSource.First(n => n.RoleID == item.RoleID).Count--;
                                    prvOperatorGridSource.First(n => n.RoleID == form.OperatorView.RoleID.Value).Count++;
                                }
                                else
                                    item.AccessTemplateID = form.OperatorView.SelectedAccessTemplate.AccessTemplateID;
                            }
                            else//When changed operator is not one of the displayed operators
                            {
                                // For an operator not in the list, the new role's count is
                                // incremented. The role held in the dialog's UserInfo is
                                // decremented only if a count row exists for it.
                                prvOperatorGridSource.First(n => n.RoleID == form.OperatorView.RoleID.Value).Count++;
                                OperatorCount selectedSource = prvOperatorGridSource.FirstOrDefault(n => n.RoleID == form.OperatorView.UserInfo.RoleID);
                                if (selectedSource != null)
                                    selectedSource.Count--;
                            }
                        }
                    };
                form.Show();
            }
        }
        /// <summary>
        /// .متد رویداد دکمه بــــــروز
        /// </summary> 
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Remembers the selected role so the count completion can select it again and reload
            // its operators.
            prvLastSelected = 0;
            OperatorCount lastSelected = uxOperatorDataGrid.SelectedItem as OperatorCount;
            if (lastSelected != null)
                prvLastSelected = lastSelected.RoleID;

            uxUsersDataGrid.SelectedItem = null;
            uxOperatorDataGrid.ItemsSource = null;
            prvIsLoading = true;
            uxBusyIndicator.Show(TextResource.Resources.Preparing);
            // Organizations are refreshed first, and RefreshCallBack then requests the counts or
            // reports a failure.
            GlobalClass.AsynchroniousRefreshData(DataType.AllOrganizations, RefreshCallBack);
        }
        /// <summary>
        /// .متد رویداد صفحه مشکلات
        /// </summary> 
        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 works the same way as the edit button. The handler does not read its sender or
            // arguments.
            if (e.Key == Key.F2)
                uxEditbutton_Click(null, null);
        }

        private void RefreshCallBack(ClientResult[] results)
        {
            // A non-empty results array is treated as a failure and ends loading. An empty array
            // means success, so the counts are requested next.
            if (results.Length > 0)
            {
                SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                uxBusyIndicator.Hide();
                prvIsLoading = false;
            }
            else
                prvUserClient.GetOperatorCountAsync(GlobalData.CurrentUser.Token);
        }

        #endregion --------------------- Buttons ---------------------

        #region --------------------- Controls ---------------------
        /// <summary>
        /// .متد رویداد درخواست سر عنوان گروه جدول
        /// </summary> 
        private void uxOperatorDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // Groups are keyed by organization ID. The header shows the converted organization
            // name and the group size, for example "Name (4)", or "<NULL>" when no authorized
            // organization matches.
            Organization org = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => object.Equals(e.CollectionViewGroup.Name, n.OrganizationID));
            if (org == null)
                e.HeaderText = "<NULL>";
            else
                e.HeaderText = GlobalData.XmlConverter.Convert(org.OrganizationName) + " (" + e.CollectionViewGroup.ItemCount + ")";
        }
        /// <summary>
        /// .متد رویداد تغییر کنترل جدول
        /// </summary> 
        private void uxOperatorDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes made while the upper grid is being reloaded are ignored, so no
            // operator fetch starts then.
            if (prvIsLoading)
                return;

            // Clearing the selection empties the lower grid instead of fetching.
            if (uxOperatorDataGrid.SelectedItems.Count > 0)
            {
                OperatorCount selecteditem = uxOperatorDataGrid.SelectedItem as OperatorCount;
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvUserClient.GetOperatorInfosByRoleIDAsync(GlobalData.CurrentUser.Token, selecteditem.RoleID);
            }
            else
                uxUsersDataGrid.ItemsSource = null;
        }

        /// <summary>
        /// .متد رویداد که مقدار بگیرد
        /// </summary> 
        private void uxChangePasswordButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the reset-password window for the selected operator, or with null when no
            // operator is selected.
            if (uxUsersDataGrid.SelectedItems.Count > 0)
            {
                UserInfo item = uxUsersDataGrid.SelectedItem as UserInfo;
                UserResetPasswordWindow form = new UserResetPasswordWindow(item);
                form.Show();
            }
            else
            {
                UserResetPasswordWindow form = new UserResetPasswordWindow(null);
                form.Show();
            }
        }

        /// <summary>
        /// .متد رویداد که بار گذاری شود
        /// </summary> 
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Nothing is loaded while a log-off is in progress.
            if (!GlobalData.IsLoggingOff)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvUserClient.GetOperatorCountAsync(GlobalData.CurrentUser.Token);
            }
        }

        #endregion --------------------- Controls ---------------------

        #endregion ------------------ Event Handlers ------------------
    }


  

}
