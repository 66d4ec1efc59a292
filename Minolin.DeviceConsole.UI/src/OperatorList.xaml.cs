/*
 * Code-behind for a WPF user control that lists operators fetched from a service, lets the user
 * filter them, and sends unlock, status-change, password-reset, delete and log-clear requests.
 * Each request goes out as an asynchronous call on one socket client, and a completion handler
 * wired in the constructor reports any failure and hides the busy indicator. The first load runs a
 * fixed chain: groups are fetched, then access templates, so that operator rows built later can
 * turn template IDs into names and group IDs into hierarchical paths. Calls aimed at one operator
 * pass its ID as user state, and that tells the completion handler to patch a single row instead
 * of rebuilding the list. The raw operator list and the view-model rows are kept side by side and
 * matched by operator ID.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation;
using Minolin.Presentation.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Minolin.DeviceConsole.UI
{
    public partial class OperatorList : UserControl
    {
        /// <summary>
        /// The one client used for every service call from this control; its completed events are
        /// subscribed once in the constructor, so each reply reaches the handlers below.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Set as DataContext on load; it holds the filter state, the group tree and flat group
        /// list, the access templates and the grid rows in SubItems.
        /// </summary>
        OperatorViewModel prvViewModel;
        /// <summary>
        /// Operators from the last full fetch; grid rows are matched back to these by ID. It is
        /// null until a full list arrives and again after Refresh, and the action buttons check it
        /// before acting.
        /// </summary>
        System.Collections.Generic.List<Operator> prvOperators;
        /// <summary>
        /// Raw groups from the last successful group fetch, also handed to the operator dialog; it
        /// stays null until that reply arrives, and Loaded uses this to decide whether to start the
        /// fetch chain.
        /// </summary>
        System.Collections.Generic.List<Group> prvGroups;

        /// <summary>
        /// Creates the view model and the client, then wires every completion handler before any
        /// call can be made; loading data is left to the Loaded event.
        /// </summary>
        public OperatorList()
        {
            InitializeComponent();
            prvViewModel = new OperatorViewModel();
            // The service address comes from application settings and the binding options from the
            // application object.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            this.prvClientSocket.GetOperatorsCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.GetOperatorsCompletedEventArgs>(this.prvClientSocket_GetOperatorsCompleted);
            this.prvClientSocket.RemoveOperatorCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.RemoveOperatorCompletedEventArgs>(this.prvClientSocket_RemoveOperatorCompleted);
            this.prvClientSocket.GetGroupCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs>(this.prvClientSocket_GetGroupCompleted);
            this.prvClientSocket.GetAccessTemplateCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.GetAccessTemplateCompletedEventArgs>(this.prvClientSocket_GetAccessTemplateCompleted);
            this.prvClientSocket.SetOperatorStatusCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.SetOperatorStatusCompletedEventArgs>(this.prvClientSocket_SetOperatorStatusCompleted);
            this.prvClientSocket.ResetPasswordCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.ResetPasswordCompletedEventArgs>(this.prvClientSocket_ResetPasswordCompleted);
            this.prvClientSocket.UnlockOperatorCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.UnlockOperatorCompletedEventArgs>(this.prvClientSocket_UnlockOperatorCompleted);
            this.prvClientSocket.ClearServiceLogCompleted += new System.EventHandler<ClientSocket.ClientSocketClass.ClearServiceLogCompletedEventArgs>(this.prvClientSocket_ClearServiceLogCompleted);
            // WPF can raise Loaded more than once for the same control, so the handler guards
            // against starting the fetch chain again.
            this.Loaded += new RoutedEventHandler(OperatorList_Loaded);
        }

        private void OperatorList_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a load with no groups yet starts the chain; prvGroups is set only on a
            // successful group fetch, so after a failed fetch the next Loaded tries again.
            if (prvGroups == null) Refresh();
            // DataContext is assigned after Refresh has set IsNotLocked and IsActive to true, so
            // the bindings first see those default filter values.
            this.DataContext = prvViewModel;
            // When no name condition is chosen, the first entry of the combo box's list becomes
            // the default; FirstOrDefault leaves it null if that list is empty.
            if (prvViewModel.ConditionLastName == null)
                prvViewModel.ConditionLastName = (uxLastNameConditionComboBox.ItemsSource as System.Collections.Generic.List<Presentation.Markup.NameIDPair>).FirstOrDefault();
            if (prvViewModel.ConditionFirstName == null)
                prvViewModel.ConditionFirstName = (uxFirstNameConditionComboBox.ItemsSource as System.Collections.Generic.List<Presentation.Markup.NameIDPair>).FirstOrDefault();
        }

        /// <summary>
        /// Clearing the log returns nothing to show, so only a non-success result or a transport
        /// error produces a message; the busy indicator from the clear button is hidden in every
        /// case.
        /// </summary>
        private void prvClientSocket_ClearServiceLogCompleted(object sender, ClientSocket.ClientSocketClass.ClearServiceLogCompletedEventArgs e)
        {
            // A set Error means the call itself failed and is reported as a connection error;
            // otherwise Result carries the service's status code, which Helper turns into a
            // message.
            if (e.Error == null)
            {
                if (e.Result != ClientSocket.Result.Success)
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A successful status change is followed by a fetch of that one operator, so its row shows
        /// the new status and the cached operator gets a fresh Timestamp.
        /// </summary>
        private void prvClientSocket_SetOperatorStatusCompleted(object sender, ClientSocket.ClientSocketClass.SetOperatorStatusCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    if (e.UserState != null)
                    {
                        // UserState holds the operator ID passed by the change-status button;
                        // sending it as both the ID filter and the user state makes
                        // GetOperatorsCompleted take its single-row branch.
                        int oid = (int)e.UserState;
                        prvClientSocket.GetOperatorsAsync(App.Token, oid, null, null, null, null, null, oid);
                    }
                }
                else ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            // The follow-up fetch is still pending here; its own handler hides the indicator again
            // when it completes.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Same flow as the status change: on success only the unlocked operator is fetched again,
        /// so its row loses the locked status text.
        /// </summary>
        private void prvClientSocket_UnlockOperatorCompleted(object sender, ClientSocket.ClientSocketClass.UnlockOperatorCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    if (e.UserState != null)
                    {
                        // The ID comes from the unlock button's user state and is passed twice, as
                        // filter and as user state, so the reply patches only that row.
                        int oid = (int)e.UserState;
                        prvClientSocket.GetOperatorsAsync(App.Token, oid, null, null, null, null, null, oid);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A password reset changes nothing shown in the list, so only failures are reported and no
        /// refetch follows.
        /// </summary>
        private void prvClientSocket_ResetPasswordCompleted(object sender, ClientSocket.ClientSocketClass.ResetPasswordCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != ClientSocket.Result.Success)
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// On success the deleted operator is dropped from both the grid rows and the cache,
        /// located by the ID sent as user state; the list is not fetched again.
        /// </summary>
        private void prvClientSocket_RemoveOperatorCompleted(object sender, ClientSocket.ClientSocketClass.RemoveOperatorCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    if (e.UserState != null)
                    {
                        int id = (int)e.UserState;
                        // Row and cached operator are separate objects linked only by ID, so each
                        // is looked up in its own collection before removal.
                        var Oper = prvOperators.FirstOrDefault(O => O.ID == id);
                        var OpView = prvViewModel.SubItems.FirstOrDefault(O => O.OperatorID == id);
                        prvViewModel.SubItems.Remove(OpView);
                        prvOperators.Remove(Oper);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Last step of the load chain; it stores the templates that operator rows use to turn
        /// AccessTemplateID into a display name, and no operator fetch follows it.
        /// </summary>
        private void prvClientSocket_GetAccessTemplateCompleted(object sender, ClientSocket.ClientSocketClass.GetAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    // The collection is replaced rather than filled; rows built while it is null
                    // get a null template name.
                    prvViewModel.AccseeTemplates = e.AccessTemplates.ToObservableCollection<AccessTemplate>();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Middle step of the load chain: it builds the group tree and flat list, then asks for
        /// access templates.
        /// </summary>
        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // This reply exposes its status as ReturnedValue rather than Result.
                if (e.ReturnedValue == ClientSocket.Result.Success)
                {
                    prvGroups = e.Groups;
                    // Builds the tree from each group's nested SubGroups, passing SelectedItem,
                    // which reacts only to nodes whose IsSelected is true.
                    prvViewModel.Groups = ItemTreeEntity.ConvertToItemTree<Group>(null, e.Groups, "SubGroups", SelectedItem);
                    // GroupInit is handed to the tree scan; for each node it copies the group's ID
                    // and Name, and the search filter and group-name joins depend on that
                    // ObjectID.
                    ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, GroupInit);
                    // Flattened tree ordered by group ID; operator rows join their GroupIDs
                    // against this list, so it has to exist before operators are displayed.
                    prvViewModel.GroupsList = ItemTreeEntity.GetTreeToList(prvViewModel.Groups).OrderBy(o => o.ObjectID).ToObservableCollection();
                    // Chains the template fetch with the same token, which keeps the order groups
                    // first, templates second.
                    prvClientSocket.GetAccessTemplateAsync(App.Token, null, null, true);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Handles two kinds of reply: with user state (an operator ID) it patches that one row and
        /// its cached operator; without user state it replaces the cache and rebuilds every row.
        /// </summary>
        private void prvClientSocket_GetOperatorsCompleted(object sender, ClientSocket.ClientSocketClass.GetOperatorsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    if (e.UserState != null)
                    {
                        int ID = (int)e.UserState;
                        var view = prvViewModel.SubItems.FirstOrDefault(n => n.OperatorID == ID);
                        // A single-operator fetch still returns a list, and only its first entry
                        // is used.
                        var income = e.Operators.FirstOrDefault();
                        var format = prvOperators.FirstOrDefault(O => O.ID == ID);
                        // The patch runs only when the row, the reply and the cached operator all
                        // exist; otherwise the reply changes nothing.
                        if (view != null && income != null && format != null)
                        {
                            // The status resource is split on '/' and needs at least three parts:
                            // index 0 for active, 1 for inactive, 2 for locked, with locked taking
                            // precedence. For example IsLocked false with IsActive true picks
                            // index 0, and IsLocked true picks index 2 whatever IsActive is.
                            string[] statuses = Resource.Properties.Resources.OperatorStatuses.Split('/');
                            if (statuses.Length > 2) view.Status = income.IsLocked ? statuses[2] : income.IsActive ? statuses[0] : statuses[1];
                            else ExMessageBoxWpf.ShowMessageBox(this, " Resource error line 264", Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                            
                            // Copying Timestamp keeps the cache current for the next status change
                            // or password reset, both of which send it back to the service.
                            format.IsActive = income.IsActive;
                            format.Timestamp = income.Timestamp;
                        }
                    }
                    else
                    {
                        // Full reload: the returned list becomes the cache and every row is
                        // rebuilt from it.
                        System.Collections.Generic.List<Operator> operators = e.Operators;
                        if(this.prvViewModel!=null)
                        {
                            // The cache is replaced with the list from this reply, so rows and
                            // cache always come from the same response.
                            prvOperators = operators;
                            string[] statuses= Resource.Properties.Resources.OperatorStatuses.Split('/');

                            // A new collection is assigned before the status check, so with a
                            // status resource of fewer than three parts the grid ends up empty.
                            prvViewModel.SubItems = new Solmevel.Presentation.ObservableCollection<OperatorDataView>();
                            if (statuses.Length > 2)
                            {
                                foreach (var oPerator in operators)
                                {
                                    // Each row copies the display fields; the template name is
                                    // looked up in the loaded templates and stays null if they
                                    // have not arrived or no ID matches.
                                    var opv = new OperatorDataView()
                                    {
                                        FirstName = oPerator.FirstName,
                                        LastName = oPerator.LastName,
                                        UserName = oPerator.UserName,
                                        OperatorID = oPerator.ID,
                                        Status = oPerator.IsLocked ? statuses[2] : oPerator.IsActive ? statuses[0] : statuses[1],
                                        AccessTemplate = prvViewModel.AccseeTemplates == null ? null : prvViewModel.AccseeTemplates.Where(a => a.ID == oPerator.AccessTemplateID).Select(a => a.Name).FirstOrDefault()
                                    };

                                    // Join keeps only IDs present in GroupsList and follows the
                                    // order of the operator's GroupIDs; for example GroupIDs [5,
                                    // 9] with only group 5 loaded yields one path. Operators
                                    // without GroupIDs keep the row's default Groups.
                                    if (oPerator.GroupIDs != null)
                                        opv.Groups = (oPerator.GroupIDs as System.Collections.Generic.IEnumerable<int>).Join(prvViewModel.GroupsList, 
                                            p => p, g=> g.ObjectID, (s, k) => k.HierarchicalNameNode).ToObservableCollection<string>();
                                    prvViewModel.SubItems.Add(opv);
                                }
                            }
                            else ExMessageBoxWpf.ShowMessageBox(this, " Resource error line 264", Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                        }
                    }
                    // The count is refreshed after either branch; a single-row patch leaves it
                    // unchanged.
                    prvViewModel.OperatorCount = prvViewModel.SubItems.Count;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Opens an empty operator dialog modally; its result is not read, so a new operator shows
        /// up only after the next search or full fetch.
        /// </summary>
        private void uxAddOperatorButton_Click(object sender, RoutedEventArgs e)
        {
            OperatorWindow OpWin = new OperatorWindow();
            OpWin.ShowDialog();
        }

        /// <summary>
        /// Unlocking needs a selected row and a loaded cache, and the signed-in operator cannot be
        /// unlocked from here.
        /// </summary>
        private void uxUnlockButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null && prvOperators!=null)
            {
                // The target is read from the view model's SelectedOperator, not from the grid's
                // SelectedItem.
                if (prvViewModel.SelectedOperator.OperatorID != App.CurrentOperator.ID)
                {
                    if (ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmUnlock, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        // The operator ID is sent as the target and again as user state, which the
                        // unlock handler uses to refresh that row.
                        prvClientSocket.UnlockOperatorAsync(App.Token, prvViewModel.SelectedOperator.OperatorID, prvViewModel.SelectedOperator.OperatorID);
                        uxBusyIndicator.Show();
                    }
                }
                else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CannotChangeYourStatus, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        /// <summary>
        /// Opens the dialog on the cached Operator that matches the selected row, with the raw
        /// groups and a list copy of the templates, or an empty list when none are loaded.
        /// </summary>
        private void uxEditOperationButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null && prvOperators!=null)
            {
                var opd = prvOperators.FirstOrDefault(O => O.ID == (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID);
                OperatorWindow win = new OperatorWindow(opd, prvGroups, prvViewModel.AccseeTemplates?.ToList() ?? new System.Collections.Generic.List<AccessTemplate>());
                // ShowDialog returns a nullable bool, and only an explicit true updates the row.
                if (win.ShowDialog() == true)
                {
                    // operatorChange is the same object handed to the dialog, so the row is
                    // refreshed from that cached instance's current fields.
                    var operatorChange = opd;
                    string[] statuses = Resource.Properties.Resources.OperatorStatuses.Split('/');

                    // The row fields are rewritten only when the status resource has at least
                    // three parts, the same check the fetch handler makes.
                    if (statuses.Length > 2)
                    {
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID = operatorChange.ID;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).FirstName = operatorChange.FirstName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).LastName = operatorChange.LastName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).UserName = operatorChange.UserName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).AccessTemplate = prvViewModel.AccseeTemplates?.Where(a => a.ID == operatorChange.AccessTemplateID).Select(a => a.Name).FirstOrDefault();
                        
                        // Group paths are recomputed with the same join the fetch handler uses.
                        if ( operatorChange.GroupIDs != null)
                            (uxOperatorDataGrid.SelectedItem as OperatorDataView).Groups = (operatorChange.GroupIDs as System.Collections.Generic.IEnumerable<int>).Join(prvViewModel.GroupsList, 
                                p=> p, g=> g.ObjectID,  (s, k) => k.HierarchicalNameNode).ToObservableCollection<string>();
                    }
                }
            }else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        /// <summary>
        /// Builds filters from the enabled criteria and starts a list fetch; filters left unset are
        /// sent as null, and with no user state the reply rebuilds the whole list.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            int? GroupID = null;
            string firstName = null, lastName = null;
            bool? isLocked = null;
            if (prvViewModel.IsGroupEnable)
            {
                // With the group filter on but no group picked, 0 is sent instead of null.
                if (prvViewModel.SelectedItemGroup != null)
                    GroupID = prvViewModel.SelectedItemGroup.ObjectID;
                else GroupID = 0;
            }

            if (prvViewModel.IsFirstNameEnable)
            {
                // Name filters become patterns with % as the wildcard, chosen by condition ID: 1
                // contains, 2 starts with, 3 ends with. For example phrase 'an' with ID 2 sends
                // 'an%'. Any other ID leaves the filter null.
                if (!string.IsNullOrEmpty(prvViewModel.PhraseFirstName) && prvViewModel.ConditionFirstName!=null)
                    switch (prvViewModel.ConditionFirstName.ID)
                    {
                        case 1: firstName = string.Format("%{0}%", prvViewModel.PhraseFirstName); break;
                        case 2: firstName = string.Format("{0}%", prvViewModel.PhraseFirstName); break;
                        case 3: firstName = string.Format("%{0}", prvViewModel.PhraseFirstName); break;
                        
                    }else {
                    // An enabled name filter with an empty phrase or no condition stops the search
                    // before anything is sent.
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }

            if (this.prvViewModel.IsLastNameEnable)
            {
                if (!string.IsNullOrEmpty(prvViewModel.PhraseLastName) && prvViewModel.ConditionLastName != null)
                    switch (prvViewModel.ConditionLastName.ID)
                    {
                        case 1: lastName = string.Format("%{0}%", prvViewModel.PhraseLastName); break;
                        case 2: lastName = string.Format("{0}%", prvViewModel.PhraseLastName); break;
                        case 3: lastName = string.Format("%{0}", prvViewModel.PhraseLastName); break;
                    }else{
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }
            // IsNotLocked is inverted into the service's isLocked: true sends false, false sends
            // true, and null sends null.
            if (prvViewModel.IsNotLocked != null)
                isLocked = prvViewModel.IsNotLocked == null ? null : new bool?(!prvViewModel.IsNotLocked.Value);
            // IsActive is passed through unchanged, and the ID filter is null so every matching
            // operator comes back.
            prvClientSocket.GetOperatorsAsync(App.Token, null, firstName, lastName, prvViewModel.IsActive, isLocked, GroupID);
            uxBusyIndicator.Show();
        }

        /// <summary>
        /// Deletes the selected operator after confirmation; the signed-in operator cannot be
        /// deleted.
        /// </summary>
        private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null && prvOperators!=null)
            {
                if ((uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID != App.CurrentOperator.ID)
                {
                    if (ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        var opd = prvOperators.FirstOrDefault(n => n.ID == (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID);
                        // The whole cached Operator is sent along with its ID as user state, and
                        // the remove handler uses that ID to drop the row.
                        prvClientSocket.RemoveOperatorAsync(App.Token, opd, opd.ID);
                    }
                }
                else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CannotRemoveYourself, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        /// <summary>
        /// Toggles IsActive on the selected operator; confirmation is asked only when deactivating
        /// an active operator, and activation goes ahead directly.
        /// </summary>
        private void uxChangeStatusButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null && prvOperators!=null)
            {
                if ((uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID != App.CurrentOperator.ID)
                {
                    var opd = prvOperators.FirstOrDefault(O => O.ID == (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID);
                    MessageResult result = opd.IsActive ? ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmChangeStatus, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) : MessageResult.Yes;
                    if (result == MessageResult.Yes)
                    {
                        // Sends the cached Timestamp with the negated flag and the ID as user
                        // state; the reply handler then fetches the operator again to refresh
                        // both.
                        prvClientSocket.SetOperatorStatusAsync(App.Token, opd.ID, opd.Timestamp, !opd.IsActive, opd.ID);
                        uxBusyIndicator.Show();
                    }
                }
                else  ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CannotChangeYourStatus, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        /// <summary>
        /// Resets the selected operator's password after confirmation, sending the cached
        /// operator's ID and Timestamp.
        /// </summary>
        private void uxResetPassword_Click(object sender, RoutedEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null)
            {
                if (ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmResetPassword, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    // The cached operator is found by the view model's SelectedOperator ID.
                    var opd = prvOperators.FirstOrDefault(O => O.ID == prvViewModel.SelectedOperator.OperatorID);
                    prvClientSocket.ResetPasswordAsync(App.Token, opd.ID, opd.Timestamp);
                    uxBusyIndicator.Show();
                }
            }else ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
        }

        /// <summary>
        /// Tree callback that copies a group's ID and Name onto its node; ObjectID is what the
        /// search filter and the group-name joins match on.
        /// </summary>
        private void GroupInit(Object objectvalue, ItemTreeEntity item)
        {
            Group i = (Group)objectvalue;
            item.ObjectID = i.ID;
            item.NameNode = i.Name;
        }

        /// <summary>
        /// For a selected node, records it as the search group and builds a display path by walking
        /// up through the parents, leaf first. For example node C under B under A gives 'C/B/A'.
        /// </summary>
        private void SelectedItem(Object objectvalue, ItemTreeEntity item)
        {
            if (item.IsSelected != null && item.IsSelected.Value)
            {
                prvViewModel.SelectedItemGroup = item;
                prvViewModel.Text = "";
                do
                {
                    // The separator goes in only after the first name, so a root node alone gives
                    // just its name.
                    if (!string.IsNullOrEmpty(prvViewModel.Text)) prvViewModel.Text += "/";
                    prvViewModel.Text += item.NameNode;
                    item = item.Parentnode;
                } while (item != null);
                prvViewModel.IsClosePupop = false;
            }
        }

        /// <summary>
        /// Clears every filter and selection and empties both the cache and the grid rows, but
        /// keeps the loaded groups and templates; unlike Refresh it leaves IsNotLocked and IsActive
        /// null.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.IsAccessTemplateEnable = false;
            prvViewModel.IsClosePupop = false;
            prvViewModel.IsFirstNameEnable = false;
            prvViewModel.IsGroupEnable = false;
            prvViewModel.IsLastNameEnable = false;
            prvViewModel.IsNotLocked = null;
            prvViewModel.IsActive = null;
            prvViewModel.IsSearchSubGroups = false;
            prvViewModel.IsUserNameEnable = false;
            prvViewModel.SelectedItemGroup = null;
            prvViewModel.SelectedOperator = null;
            prvViewModel.SeletedItemAccess = null;
            prvViewModel.ConditionFirstName = null;
            prvViewModel.ConditionLastName = null;
            prvViewModel.ConditionUserName = null;
            // The cache is emptied rather than set to null, so it stays non-null for the action
            // buttons' checks.
            if (prvOperators != null) prvOperators.Clear();
            prvViewModel.SubItems.Clear();
            prvViewModel.PhraseFirstName = "";
            prvViewModel.PhraseLastName = "";
            prvViewModel.PhraseUserName = "";
            prvViewModel.Text = "";
         }

        /// <summary>
        /// Asks for confirmation, then clears the service log; its handler only reports failures.
        /// </summary>
        private void uxDeleteSeviceLogButton_Click(object sender, RoutedEventArgs e)
        {
            if (ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmClearLogs, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
            {
                prvClientSocket.ClearServiceLogAsync(App.Token);
                uxBusyIndicator.Show();
            }

        }

        /// <summary>
        /// Resets the control for the load chain: it empties and drops the cached templates,
        /// groups, operators and flat group list, sets the default filters to active and not
        /// locked, then requests groups.
        /// </summary>
        private void Refresh()
        {
            if (prvViewModel.AccseeTemplates != null)
            {
                // Each collection is cleared before being dropped, so anything still holding the
                // old instance sees it empty.
                prvViewModel.AccseeTemplates.Clear();
                prvViewModel.AccseeTemplates = null;
            }
            if (prvViewModel.Groups != null)
            {
                prvViewModel.Groups.Clear();
                prvViewModel.Groups = null;
            }
            if (prvOperators != null)
            {
                prvOperators.Clear();
                prvOperators = null;
            }
            if (prvViewModel.GroupsList != null)
            {
                prvViewModel.GroupsList.Clear();
                prvViewModel.GroupsList = null;
            }
            prvViewModel.IsNotLocked = true;
            prvViewModel.IsActive = true;
            uxBusyIndicator.Show();
            // Starts the chain; GetGroupCompleted requests templates next, and operators are not
            // fetched here.
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true);
        }

        private void uxOperatorDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Fetches with every filter null and no user state, so the reply replaces the cache and
        /// rebuilds all rows.
        /// </summary>
        private void uxReceiveAll_Click(object sender, RoutedEventArgs e)
        {
            prvClientSocket.GetOperatorsAsync(App.Token, null, null, null, null, null, null);
            uxBusyIndicator.Show();
        }

        /// <summary>
        /// Double-click runs the same edit as the edit button, but without checking the cache or
        /// warning when nothing is selected.
        /// </summary>
        private void uxOperatorDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (uxOperatorDataGrid.SelectedItem != null)
            {
                var opd = prvOperators.FirstOrDefault(O => O.ID == (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID);
                OperatorWindow win = new OperatorWindow(opd, prvGroups,prvViewModel.AccseeTemplates?.ToList() ?? new System.Collections.Generic.List<AccessTemplate>());
                if (win.ShowDialog()==true)
                {
                    var operatorChange = opd;
                    string[] statuses = Resource.Properties.Resources.OperatorStatuses.Split('/');

                    if (statuses.Length > 2)
                    {
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).OperatorID = operatorChange.ID;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).FirstName = operatorChange.FirstName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).LastName = operatorChange.LastName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).UserName = operatorChange.UserName;
                        (uxOperatorDataGrid.SelectedItem as OperatorDataView).AccessTemplate = prvViewModel.AccseeTemplates?.Where(a => a.ID == operatorChange.AccessTemplateID).Select(a => a.Name).FirstOrDefault();

                        if (operatorChange.GroupIDs != null)
                            (uxOperatorDataGrid.SelectedItem as OperatorDataView).Groups = (operatorChange.GroupIDs as System.Collections.Generic.IEnumerable<int>).Join(prvViewModel.GroupsList,
                                p => p, gl => gl.ObjectID, (gp, gl) => gl.HierarchicalNameNode).ToObservableCollection<string>();
                    }
                }
            }
        }
    }
}
