/*
 * Shows the service's group tree and lets the operator add, edit or remove a group. Every change
 * leads to a full reload through GetGroupAsync, so the tree always shows the service's copy rather
 * than local edits. Loading and removing are asynchronous: a request shows the busy indicator, and
 * the matching Completed handler hides it and checks the outcome through Succeeded. Add and edit
 * are modal GroupWindow dialogs, and a reload follows only when the dialog returns true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// The group management tab: shows the service's group tree and adds, edits and removes groups
    /// through GroupWindow and RemoveGroup.
    /// </summary>
    public partial class GroupList : UserControl
    {
        /// <summary>
        /// One client per control; both completion handlers are attached once here, so each request
        /// reports back through them.
        /// </summary>
        private readonly ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds only the top-level groups, with subgroups nested inside. It starts empty so All
        /// and GroupWindow work before the first load completes.
        /// </summary>
        private List<Group> prvGroups = new List<Group>();

        public GroupList()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.RemoveGroupCompleted += prvClientSocket_RemoveGroupCompleted;
            // Loaded can fire again when the control is put back into the visual tree, and each
            // time it reloads the groups.
            Loaded += (s, e) => LoadGroups();
        }

        /// <summary>
        /// Null when nothing is selected or the selected item is not a Group.
        /// </summary>
        private Group SelectedGroup => uxGroupsTreeView.SelectedItem as Group;

        /// <summary>
        /// Flattens the tree depth-first with each parent before its children, treating null
        /// SubGroups as empty. Example: A with children B and C, where B holds D, gives A, B, D, C.
        /// </summary>
        private static IEnumerable<Group> All(IEnumerable<Group> groups)
        {
            return groups.SelectMany(n => new[] { n }.Concat(All(n.SubGroups ?? new List<Group>())));
        }

        private void LoadGroups()
        {
            uxBusyIndicator.Show();
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
        }

        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            // Hidden before the outcome is checked, so a failure doesn't leave the indicator
            // showing.
            uxBusyIndicator.Hide();
            if (!Succeeded(e.Error, e.ReturnedValue))
                return;
            // A null list becomes empty so that prvGroups never becomes null for All and the
            // dialogs.
            prvGroups = e.Groups ?? new List<Group>();
            uxGroupsTreeView.ItemsSource = prvGroups;
        }

        private void prvClientSocket_RemoveGroupCompleted(object sender, ClientSocketClass.RemoveGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (Succeeded(e.Error, e.Result))
                LoadGroups();
        }

        /// <summary>
        /// A transport error is logged and shown as a generic connection message before the result
        /// is looked at. Any result other than Succeed is shown through Helper.GetMessage. Only a
        /// clean success returns true.
        /// </summary>
        private bool Succeeded(System.Exception error, Result result)
        {
            if (error != null)
            {
                Program.Logger.AddLog("GroupList", error);
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConnectinonError, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            if (result != Result.Succeed)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            return true;
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            LoadGroups();
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // The current selection, which may be null, goes in the same position where editing
            // passes the group's parent.
            if (new GroupWindow(null, SelectedGroup, prvGroups).ShowDialog() == true)
                LoadGroups();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            var group = SelectedGroup;
            if (group == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_SelectOneItem, Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                return;
            }
            // Finds the parent by searching the whole flattened tree for ParentID; the result is
            // null for a top-level group or an unknown ID.
            var parent = All(prvGroups).FirstOrDefault(n => n.ID == group.ParentID);
            if (new GroupWindow(group, parent, prvGroups).ShowDialog() == true)
                LoadGroups();
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var group = SelectedGroup;
            if (group == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_SelectOneItem, Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                return;
            }
            // Only a Yes answer goes on to remove the group; any other answer leaves it untouched.
            if (ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConfirmDeleteSelectedItems, Res.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) != MessageResult.Yes)
                return;
            uxBusyIndicator.Show();
            prvClientSocket.RemoveGroupAsync(App.Token, group, null);
        }
    }
}
