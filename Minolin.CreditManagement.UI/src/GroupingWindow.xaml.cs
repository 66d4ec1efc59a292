/*
 * Dialog that lists the groups of one Target kind and lets the user pick one. The constructor
 * requests the groups with the target flag passed as user state. The reply handler filters by that
 * same flag and, when a group ID was given, preselects the matching group. The choice stays
 * readable through the public ViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.Presentation;
using Solmevel.Presentation.Controls;
using Minolin.Presentation.Controls;
using Solmevel;
using Solmevel.ServiceModel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for GroupingWindow.xaml
    /// </summary>
    public partial class GroupingWindow : Window
    {
        ClientSocketClass prvClientSocket;
        public GroupingViewModel ViewModel { get; private set; }
        public GroupingWindow(bool target, int? groupID)
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            ViewModel = new GroupingViewModel { };
            DataContext = ViewModel;
            prvClientSocket.GetGroupsCompleted += new EventHandler<ClientSocketClass.GetGroupsCompletedEventArgs>(prvClientSocket_GetGroupsCompleted);
            uxBusyIndicator.Show();
            // The target value travels as user state; the completion handler casts e.UserState
            // back to bool to filter the groups.
            prvClientSocket.GetGroupsAsync(App.Token, target);
            // PreGroupID is assigned after the request starts and is read only when the reply is
            // handled.
            if (groupID.HasValue)
            {
                ViewModel.PreGroupID = groupID;
            }
        }



        #region prvClientSocket_GetGroupsCompleted
        void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    ViewModel.Groups = e.Groups.Where(n => n.Target == (bool)e.UserState).ToList();
                    if (ViewModel.PreGroupID != null)
                    {
                        // First throws if no loaded group has PreGroupID, so the given ID must
                        // belong to a group of the requested Target kind.
                        ViewModel.SelectedGroup = ViewModel.Groups.First(n => n.ID == ViewModel.PreGroupID.Value);
                    }
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                // Transport errors are logged at Debug level before the generic message is shown.
                Program.Logger.AddLog("Error in prvClientSocket_GetGroups", e.Error, LoggingLevel.Debug);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        #endregion

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

    public class GroupingViewModel : DataEntity
    {
        public List<Group> Groups
        {
            get { return GetValue<List<Group>>("Groups"); }
            set { SetValue("Groups", value); }
        }

        public Group SelectedGroup
        {
            get { return GetValue<Group>("SelectedGroup"); }
            set { SetValue("SelectedGroup", value); }
        }

        /// <summary>
        /// Plain auto-property, not stored through GetValue/SetValue like Groups and SelectedGroup.
        /// </summary>
        public int? PreGroupID { get; set; }
    }
}
