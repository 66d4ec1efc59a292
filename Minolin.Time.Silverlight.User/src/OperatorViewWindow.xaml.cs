/*
 * Edits an operator's role, access template and targets and saves them through the user service. A
 * given user, or one found with the search control, is loaded by SetUser, which fills the role and
 * template controls and asks the server for the user's current target IDs. FillTargets lists the
 * work groups, offices or organizations that the chosen role covers and selects those among the
 * current IDs. It runs again whenever the role changes and when the targets arrive. OK sends the
 * user, role, template and selected target IDs, and the window closes with true only when the
 * server reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// The operator form the operator list opens: the user (given, or searched for when none is
    /// given), the role, the access template and the targets the role covers (work groups for
    /// role 2, offices for 3, organizations for 4), saved with UpdateUserRoleAndAccessTemplate.
    /// </summary>
    public partial class OperatorViewWindow : ChildWindow
    {
        /// <summary>
        /// A single client whose two completion events are hooked in the constructor.
        /// </summary>
        private UserServiceClient prvUserClient = new UserServiceClient();

        /// <summary>
        /// Created in the constructor and never replaced, so the caller can read the edited values
        /// after DialogResult is true.
        /// </summary>
        public OperatorView OperatorView { get; private set; }

        public OperatorViewWindow(UserInfo user)
        {
            InitializeComponent();
            OperatorView = new OperatorView();
            prvUserClient.GetOperatorTargetsCompleted += prvUserClient_GetOperatorTargetsCompleted;
            prvUserClient.UpdateUserRoleAndAccessTemplateCompleted += prvUserClient_UpdateUserRoleAndAccessTemplateCompleted;
            // The search control appears only when no user was passed in, because then the form
            // must find one before OK can save.
            uxSearchControl.Visibility = user == null ? Visibility.Visible : Visibility.Collapsed;
            // The items are boxed bytes, which is why the selection handler can cast SelectedItem
            // straight to byte.
            uxRoleComboBox.ItemsSource = new byte[] { 1, 2, 3, 4, 5 };
            uxAccessTemplateComboBox.ItemsSource = GlobalData.AuthorizedAccessTemplates;
            if (user != null)
                SetUser(user);
        }

        private void SetUser(UserInfo user)
        {
            OperatorView.UserInfo = user;
            OperatorView.RoleID = user.RoleID;
            // A user whose template is not among the authorized ones gets null here, so OK then
            // asks for a template to be chosen.
            OperatorView.SelectedAccessTemplate = GlobalData.AuthorizedAccessTemplates == null ? null : GlobalData.AuthorizedAccessTemplates.FirstOrDefault(n => n.AccessTemplateID == user.AccessTemplateID);
            // When this changes the selection, the role handler runs and lists that role's targets
            // at once; which targets are selected is only settled when GetOperatorTargets
            // completes.
            uxRoleComboBox.SelectedItem = user.RoleID;
            uxAccessTemplateComboBox.SelectedItem = OperatorView.SelectedAccessTemplate;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvUserClient.GetOperatorTargetsAsync(GlobalData.CurrentUser.Token, user.UserID);
        }

        private void prvUserClient_GetOperatorTargetsCompleted(object sender, GetOperatorTargetsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // The server's IDs replace any earlier ones, and FillTargets then marks them in
                // the list.
                OperatorView.TargetIDs = e.Result;
                FillTargets();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Lists the targets of the chosen role, with the operator's current ones selected.
        /// </summary>
        private void FillTargets()
        {
            IEnumerable<KeyValuePair<int, string>> targets;
            // For example, role 3 lists the authorized offices. Roles 1 and 5, and any other
            // value, list nothing, so OK then sends an empty target set.
            switch (OperatorView.RoleID)
            {
                case 2:
                    targets = GlobalData.AuthorizedWorkGroups.Select(n => new KeyValuePair<int, string>(n.WorkGroupID, GlobalData.XmlConverter.Convert(n.WorkGroupName)));
                    break;
                case 3:
                    targets = GlobalData.AuthorizedOffices.Select(n => new KeyValuePair<int, string>(n.OfficeID, GlobalData.XmlConverter.Convert(n.OfficeName)));
                    break;
                case 4:
                    targets = GlobalData.AuthorizedOrganizations.Select(n => new KeyValuePair<int, string>(n.OrganizationID, GlobalData.XmlConverter.Convert(n.OrganizationName)));
                    break;
                default:
                    targets = Enumerable.Empty<KeyValuePair<int, string>>();
                    break;
            }
            // Copied to a list so the items exist once; the selection below compares them by key
            // against TargetIDs.
            uxTargetsListBox.ItemsSource = targets.ToList();
            // The selection is cleared first so no targets of the previous role stay picked. An ID
            // not among the listed items is never shown and so is not sent on OK.
            uxTargetsListBox.SelectedItems.Clear();
            foreach (var item in uxTargetsListBox.Items.Cast<KeyValuePair<int, string>>().Where(n => OperatorView.TargetIDs != null && OperatorView.TargetIDs.Contains(n.Key)))
                uxTargetsListBox.SelectedItems.Add(item);
        }

        private void uxSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            // A search that finds no user leaves the current user and targets unchanged.
            if (uxSearchControl.UserInfo != null)
                SetUser(uxSearchControl.UserInfo);
        }

        private void uxRoleComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared combo is ignored, so RoleID keeps its last value.
            if (uxRoleComboBox.SelectedItem != null)
            {
                OperatorView.RoleID = (byte)uxRoleComboBox.SelectedItem;
                FillTargets();
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // The template is read from the combo here, so a change in the combo counts even
            // without a selection handler.
            OperatorView.SelectedAccessTemplate = uxAccessTemplateComboBox.SelectedItem as AccessTemplateInfo;
            if (OperatorView.UserInfo == null)
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSearchTheUser);
            else if (OperatorView.RoleID == null || OperatorView.SelectedAccessTemplate == null)
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            else
            {
                // The saved targets are exactly what is selected in the list now, replacing what
                // the server sent.
                OperatorView.TargetIDs = new ObservableCollection<int>(uxTargetsListBox.SelectedItems.Cast<KeyValuePair<int, string>>().Select(n => n.Key));
                uxBusyIndicator.Show(TextResource.Resources.Updating);
                prvUserClient.UpdateUserRoleAndAccessTemplateAsync(GlobalData.CurrentUser.Token, OperatorView.UserInfo.UserID, OperatorView.RoleID.Value, OperatorView.SelectedAccessTemplate.AccessTemplateID, OperatorView.TargetIDs);
            }
        }

        private void prvUserClient_UpdateUserRoleAndAccessTemplateCompleted(object sender, UpdateUserRoleAndAccessTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Only success closes the form; a failure shows the text looked up by its
                // ErrorType name and leaves the form open for another try.
                if (e.Result.IsSucceeded)
                    this.DialogResult = true;
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel returns false, so the caller can ignore OperatorView.
            this.DialogResult = false;
        }
    }

    /// <summary>
    /// What the operator form edits and hands back to the operator list.
    /// </summary>
    public class OperatorView
    {
        public UserInfo UserInfo { get; set; }
        public byte? RoleID { get; set; }
        public AccessTemplateInfo SelectedAccessTemplate { get; set; }
        /// <summary>
        /// Null until the targets load or OK builds them from the list; FillTargets treats null as
        /// nothing selected.
        /// </summary>
        public ObservableCollection<int> TargetIDs { get; set; }
    }
}
