/*
 * Add-or-edit dialog for one operator, with form fields, an access-template choice, a null-access
 * flag and a checkable group tree, all bound through prvViewModel. On load it asks the server for
 * groups, builds the tree, and only then asks for access templates. Save validates the form, reads
 * the ticked group IDs from the full tree and calls AddOperatorAsync or EditOperatorAsync. A
 * successful edit is followed by GetOperatorsAsync so that prvCurrentOperator is refreshed before
 * the dialog closes with true. A name search shows pruned copies of the tree while prvGroups keeps
 * the full one, and ticks are copied back to it before saving or leaving the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Minolin.Presentation.Controls;
using System.Collections.ObjectModel;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for OperatorWindow.xaml
    /// </summary>
    public partial class OperatorWindow : Window
    {
        /// <summary>
        /// One client per window. Its completion events are wired in the constructor and drive
        /// every server step in this class.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private AddOperatorViewModel prvViewModel;
        /// <summary>
        /// Null means add mode. It is set by the edit constructor, replaced by the server's
        /// operator after a successful add, and supplies ID, password and active and locked flags
        /// when an edit is sent.
        /// </summary>
        private Operator prvCurrentOperator;
        /// <summary>
        /// Full group tree built by GetGroupCompleted. It is the same collection reference as
        /// prvViewModel.Groups until a search swaps in a filtered copy, and
        /// CopyShownTicksToFullTree uses that difference to tell the two apart.
        /// </summary>
        private ObservableCollection<ItemTreeEntity> prvGroups;
        /// <summary>
        /// Sets up add mode and subscribes the completion handlers. No request is sent until
        /// OperatorWindow_Loaded, so every handler is attached before any reply can arrive.
        /// </summary>
        public OperatorWindow()
        {
            InitializeComponent();
            prvViewModel = new AddOperatorViewModel();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            
            prvViewModel.IsAccessTemplateEnable = true;
            prvClientSocket.EditOperatorCompleted += prvClientSocket_EditOperatorCompleted;
            prvClientSocket.AddOperatorCompleted += prvClientSocket_AddOperatorCompleted;
            prvClientSocket.GetOperatorsCompleted += prvClientSocket_GetOperatorsCompleted;
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.GetAccessTemplateCompleted += prvClientSocket_GetAccessTemplateCompleted;
            this.Loaded += OperatorWindow_Loaded;
        }

        /// <summary>
        /// Runs the default constructor first. With a non-null operator it switches to edit mode:
        /// it fills the names, disables both password boxes and preselects the operator's template
        /// from the given list. GetAccessTemplateCompleted later replaces that list with the
        /// server's list.
        /// </summary>
        public OperatorWindow(Operator operatorselected, List<Group> groups, List<AccessTemplate> accesstemplate) : this()
        {
            prvCurrentOperator = operatorselected;
            if (prvCurrentOperator != null)
            {
                prvViewModel.FirstName = prvCurrentOperator.FirstName;
                prvViewModel.LastName = prvCurrentOperator.LastName;
                prvViewModel.UserName = prvCurrentOperator.UserName;
                uxPasswordBox.IsEnabled = false;
                uxConfirmPasswordBox.IsEnabled = false;
                // Operators editing their own record cannot change their own access template.
                if (prvCurrentOperator.ID == App.CurrentOperator.ID)
                {
                    prvViewModel.IsAccessTemplateEnable = false;
                }
                else
                {
                    prvViewModel.IsAccessTemplateEnable = true;
                }

                // The null-access checkbox is offered only when the logged-in operator has null
                // access. Otherwise IsHasNullAccess is not filled from the edited operator.
                if (App.CurrentOperator.HasNullAccess)
                {
                    prvViewModel.IsHasNullAccessEnable = true;
                    prvViewModel.IsHasNullAccess = prvCurrentOperator.HasNullAccess;
                }

                prvViewModel.AccessTemplates = Helper.ToObservableCollection(accesstemplate);
                if (prvCurrentOperator != null)
                {
                    prvViewModel.SelectedItem = prvViewModel.AccessTemplates.FirstOrDefault(n => n.ID == prvCurrentOperator.AccessTemplateID);
                }
            }
        }

        /// <summary>
        /// Starts the load chain, which requests groups here and templates from GetGroupCompleted.
        /// DataContext is set only now, after the constructors have filled the view model.
        /// </summary>
        private void OperatorWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //بدست آوردن گروه
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true);

            uxBusyIndicator.Show();
            // Applies the same rule as the edit constructor, so add mode also offers the checkbox
            // only to null-access operators.
            prvViewModel.IsHasNullAccessEnable = App.CurrentOperator.HasNullAccess;
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Last step of an edit. It copies the server's current values, including Timestamp, into
        /// prvCurrentOperator field by field, keeping its ID, and then closes the dialog.
        /// </summary>
        private void prvClientSocket_GetOperatorsCompleted(object sender, ClientSocketClass.GetOperatorsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    // GetOperatorsAsync was filtered by this operator's ID, so only the first
                    // result is used.
                    var perator = e.Operators.FirstOrDefault();

                    if (perator != null)
                    {
                        prvCurrentOperator.AccessTemplateID = perator.AccessTemplateID;
                        prvCurrentOperator.FirstName = perator.FirstName;
                        prvCurrentOperator.GroupIDs = perator.GroupIDs;
                        prvCurrentOperator.IsActive = perator.IsActive;
                        prvCurrentOperator.IsLocked = perator.IsLocked;
                        prvCurrentOperator.LastName = perator.LastName;
                        prvCurrentOperator.Password = perator.Password;
                        prvCurrentOperator.Timestamp = perator.Timestamp;
                        prvCurrentOperator.UserName = perator.UserName;
                        prvCurrentOperator.HasNullAccess = perator.HasNullAccess;
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "Operator window line 134", Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    }


                    // The dialog closes with true here even when no operator came back, after the
                    // error box has been shown.
                    DialogResult = true;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A successful edit does not close the dialog yet, because the operator is first re-read
        /// through GetOperatorsAsync. The busy indicator is hidden here while that read is still
        /// pending.
        /// </summary>
        private void prvClientSocket_EditOperatorCompleted(object sender, ClientSocketClass.EditOperatorCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    prvClientSocket.GetOperatorsAsync(App.Token,prvCurrentOperator.ID,null,null,null,null,null,prvCurrentOperator.ID);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// In add mode a success closes the dialog with true and keeps the operator returned by the
        /// server.
        /// </summary>
        private void prvClientSocket_AddOperatorCompleted(object sender, ClientSocketClass.AddOperatorCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    DialogResult = true;
                    prvCurrentOperator = e.Operator;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Final step of loading. It replaces the templates with the server list and reselects the
        /// edited operator's one by AccessTemplateID. With no match, SelectedItem becomes null and
        /// save reports missing data.
        /// </summary>
        private void prvClientSocket_GetAccessTemplateCompleted(object sender, ClientSocketClass.GetAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successful)
                {
                    prvViewModel.AccessTemplates = Helper.ToObservableCollection(e.AccessTemplates);
                    if (prvCurrentOperator != null)
                    {
                        prvViewModel.SelectedItem = prvViewModel.AccessTemplates.FirstOrDefault(n => n.ID == prvCurrentOperator.AccessTemplateID);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    // WPF throws InvalidOperationException when DialogResult is set on a window
                    // not opened with ShowDialog. The empty catch ignores that, leaving the window
                    // open with the error already shown.
                    try
                    {
                        DialogResult = false;
                    }
                    catch { }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                try
                {
                    DialogResult = false;
                }
                catch { }
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Builds a single "All groups" root whose children mirror the server's hierarchy through
        /// the SubGroups property. In edit mode it ticks the operator's groups, and it then
        /// requests access templates.
        /// </summary>
        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Successful)
                {
                    ItemTreeEntity ite = new ItemTreeEntity();
                    prvViewModel.Groups = new ObservableCollection<ItemTreeEntity>();
                    ite.NameNode = Minolin.DeviceConsole.Resource.Properties.Resources.AllGroups;
                    ite.ObjectTree = e.Groups;
                    ite.IsAbleChange = true;
                    ite.IsChildSelected = true;
                    ite.IsExpended = true;
                    ite.IsSelected = false;
                    // Ticking or unticking the root pushes the value down to every descendant
                    // through SelectedAll.
                    ite.CallFunctionWhenSeletedChange = SelectedAll;
                    ite.Childnode = ItemTreeEntity.ConvertToItemTree<Group>(null, e.Groups, "SubGroups", null);
                    // InitializeGroup runs on each node, setting its group ID and name, adding
                    // "All groups" rows under larger child lists and setting whether the node can
                    // be changed.
                    ItemTreeEntity.ScanningItemTree(ite.Childnode,InitializeGroup);
                    // Flat list of every node, so that GroupIDs can be matched by ObjectID at any
                    // depth.
                    var FlatGroup = ItemTreeEntity.GetTreeToList(ite.Childnode);
                    if (prvCurrentOperator != null)
                    {
                        long and = DateTime.Now.Ticks;
                        // Joins the operator's GroupIDs with tree nodes by ObjectID. Each select
                        // calls an inline function only for its side effects, and ToList forces
                        // them all to run. Each matched node is ticked and expanded, and when
                        // someone else is being edited it becomes changeable if its group
                        // HasAccess. IDs with no node are dropped.
                        var groups2 = (from pg in prvCurrentOperator.GroupIDs
                                       join lg in FlatGroup on pg equals lg.ObjectID
                                       select (
                                       new Func<int, bool>(g =>
                                       {
                                           lg.IsSelected = true;
                                           lg.IsExpended = true;
                                           if(prvCurrentOperator.ID != App.CurrentOperator.ID)
                                           {
                                               Group grouppage = (Group)lg.ObjectTree;
                                               if (grouppage != null)
                                               {
                                                   if(grouppage.HasAccess)
                                                   {
                                                       lg.IsAbleChange = true;
                                                   }
                                               }
                                           }
                                           return true;
                                       }))(pg)).ToList();
                        long and2 =DateTime.Now.Ticks - and;
                    }
                    prvViewModel.Groups.Add(ite);
                    // Keeps this collection reference as the full tree. A later search replaces
                    // prvViewModel.Groups but not this field.
                    prvGroups = prvViewModel.Groups;
                    // Templates are requested only once the tree is built, so a group failure
                    // stops loading here.
                    prvClientSocket.GetAccessTemplateAsync(App.Token, null, null, true);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    try
                    {
                        DialogResult = false;
                    }
                    catch { }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                try
                {
                    DialogResult = false;
                }
                catch { }
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Validates the form, then sends an add or an edit. Each failing check overwrites
        /// ErrString, so only the last failure is shown. For example, empty names plus mismatched
        /// passwords show the mismatch message, unless the group check below replaces it.
        /// </summary>
        private void uxSaveOperatorButton_Click(object sender, RoutedEventArgs e)
        {
            var ErrString = "";
            if (prvViewModel.SelectedItem == null)
            {
                ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;

            }
            if (string.IsNullOrEmpty(prvViewModel.FirstName))
            {
                ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;

            }
            if (string.IsNullOrEmpty(prvViewModel.LastName))
            {
                ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;

            }
            // Passwords are checked only for new operators. In edit mode the boxes are disabled
            // and the stored password is sent instead.
            if (prvCurrentOperator == null)
            {
                if (string.IsNullOrEmpty(uxPasswordBox.Password))
                {
                    ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;

                }
                else if (string.IsNullOrEmpty(uxConfirmPasswordBox.Password))
                {
                    ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;

                }
                else if (uxConfirmPasswordBox.Password != uxPasswordBox.Password)
                {
                    ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_RepeatlyPasswordIsDifference;

                }
            }
          

            // Ticks shown in a filtered search tree are first copied onto the full tree, and the
            // first root is then read from the full tree.
            CopyShownTicksToFullTree();
            // prvGroups is null only when the tree never loaded, and then the shown collection is
            // read instead.
            ItemTreeEntity group = (prvGroups ?? prvViewModel.Groups).FirstOrDefault();
            List<int> groupIDs=new List<int>();
            if(group != null)
            {
                var GroupList = ItemTreeEntity.GetTreeToList(group.Childnode).ToList();
                // ObjectID > 0 keeps real groups only, because the root has no ID and the "All
                // groups" rows carry -1.
                groupIDs = (from n in GroupList where  n.IsSelected == true && n.ObjectID > 0 select (n.ObjectID.Value) ).ToList();
            }
            // Having no ticked group is accepted only when null access is checked.
            if ((groupIDs == null || groupIDs.Count <= 0) && prvViewModel.IsHasNullAccess == false)
            {
                ErrString = Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData;
        
            }

            if (string.IsNullOrEmpty(ErrString))
            {
                var NewOperator = new Operator();
                NewOperator.FirstName = prvViewModel.FirstName;
                NewOperator.LastName = prvViewModel.LastName;
                NewOperator.UserName = prvViewModel.UserName;
                NewOperator.Password = uxPasswordBox.Password;
                NewOperator.IsLocked = false;
                NewOperator.IsActive = true;
                // SelectedItem cannot be null here, since a null one sets ErrString above.
                NewOperator.AccessTemplateID = prvViewModel.SelectedItem.ID;
                NewOperator.GroupIDs = groupIDs;
                NewOperator.HasNullAccess = prvViewModel.IsHasNullAccess;
                if (prvCurrentOperator == null)
                {
                    // The stored operator comes back through AddOperatorCompleted.
                    prvClientSocket.AddOperatorAsync(App.Token,ref NewOperator);
                }
                else
                {
                    // An edit keeps the stored password and the active and locked flags, since the
                    // form cannot change them.
                    NewOperator.Password = prvCurrentOperator.Password;
                    NewOperator.IsActive = prvCurrentOperator.IsActive;
                    NewOperator.IsLocked = prvCurrentOperator.IsLocked;
                    prvClientSocket.EditOperatorAsync(App.Token,prvCurrentOperator,NewOperator);
                    NewOperator.ID = prvCurrentOperator.ID;

                }
                // The add or edit completion handler hides the indicator again.
                uxBusyIndicator.Show();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, ErrString, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// Callback that ScanningItemTree runs on each node of the group tree. It casts objectvalue
        /// to the node's Group.
        /// </summary>
        private void InitializeGroup(object objectvalue,ItemTreeEntity item)
        {
            var objecttypevalue = ((Group)objectvalue);
            item.ObjectID = objecttypevalue.ID;
            item.NameNode = objecttypevalue.Name;
            // A node with three or more children gets an "All groups" row with ID -1 inserted
            // first, whose tick TreeView_AllItemChanged copies to its siblings. For example, three
            // subgroups become four rows, while one or two children get no such row.
            if(item.Childnode?.Count > 2)
            {
                if(item.Childnode.Any(n => (n.ObjectTree as Group).ID != -1))
                {
                    item.Childnode.Insert(0, new ItemTreeEntity { CallFunctionWhenSeletedChange = TreeView_AllItemChanged, NameNode = Resource.Properties.Resources.AllGroups, ObjectTree = new Group() { ID = -1, Name = Resource.Properties.Resources.AllGroups }, IsAbleChange = true, Parentnode = item });
                }
            }
            // Only real groups take IsAbleChange from HasAccess, and not when operators edit their
            // own record. In that case IsAbleChange keeps whatever value the tree was built with.
            if(item.ObjectID > 0)
            {
                if(prvCurrentOperator != null)
                {
                    if (prvCurrentOperator.ID != App.CurrentOperator.ID)
                        item.IsAbleChange = objecttypevalue.HasAccess;

                }
                else

                    item.IsAbleChange = objecttypevalue.HasAccess;
            }

        }

        /// <summary>
        /// Uses the same guarded DialogResult set as the load failures, so the close attempt cannot
        /// throw.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch { }
        }

        /// <summary>
        /// Handler of an "All groups" row. It copies the row's tick to each sibling under the same
        /// parent and does not itself walk deeper levels.
        /// </summary>
        private void TreeView_AllItemChanged(object sender,ItemTreeEntity e)
        {
            if(e != null)
            {
                foreach(var item in e.Parentnode.Childnode)
                {
                    if(item != e)
                    {
                        item.IsSelected = e.IsSelected;
                    }

                }
            }
        }


        /// <summary>
        /// Root handler. It gives each child its parent's tick and recurses, so the whole tree ends
        /// up with the root's value.
        /// </summary>
        private void SelectedAll(object objectvalue, ItemTreeEntity item)
        {
            if(item.Childnode != null)
            {
                foreach(var citem in item.Childnode)
                {
                    citem.IsSelected = citem.Parentnode.IsSelected;
                    SelectedAll(null, citem);
                }
            }
        }

        /// <summary>
        /// When a filtered search tree is on screen, copies each shown tick onto the node of the
        /// full tree (prvGroups) with the same ObjectID. Nodes without an ID (the root) and the
        /// "All groups" rows with ID -1 are skipped. Every shown ID is found, since a search
        /// always copies its nodes from the full tree.
        /// </summary>
        private void CopyShownTicksToFullTree()
        {
            // The references differ only after a search has replaced the shown collection. With
            // the full tree on screen, or no tree loaded yet, there is nothing to copy.
            if (prvGroups != null && prvGroups != prvViewModel.Groups)
            {
                var fullGroups = ItemTreeEntity.GetTreeToList(prvGroups);
                foreach (var shownGroup in ItemTreeEntity.GetTreeToList(prvViewModel.Groups))
                {
                    if (shownGroup.ObjectID > 0)
                    {
                        var originalGroup = fullGroups.FirstOrDefault(n => n.ObjectID == shownGroup.ObjectID);
                        if (originalGroup != null)
                        {
                            originalGroup.IsSelected = shownGroup.IsSelected;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows copies of each node whose name contains the text, together with their ancestors up
        /// to a parentless node. IndexOf here is case-sensitive and uses the current culture. A
        /// copy takes its tick from the shown tree when that tree holds the same ObjectID, so ticks
        /// made in an earlier filtered view carry over; otherwise it keeps the full tree's tick.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            var flatListOutput = new ObservableCollection<ItemTreeEntity>();
            var flatGroups = ItemTreeEntity.GetTreeToList(prvGroups);
            string search = prvViewModel.GroupNameSearch ?? string.Empty;
            // "All groups" rows never match. The root, having no ID, can match by name.
            var flatlistSearch = (from n in flatGroups where n.NameNode?.IndexOf(search) >= 0 && n.ObjectID !=-1 select (n)).ToList();

            var flatGroupViewModel = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
            if (!string.IsNullOrEmpty(search))
            {

                foreach (var item in flatlistSearch)
                {
                    ItemTreeEntity NextItem = new ItemTreeEntity();
                    ItemTreeEntity currentItem = item;
                    // Walks from the match upward. Each uncopied node is copied and added, and an
                    // empty parent is prepared holding the copy, which the next step fills in.
                    // When an already copied ancestor is reached, the new chain is hung under it
                    // and the walk stops. For example, root>A>{B,C} with matches B and C gives
                    // root'>A'>{B',C'}, because C's walk meets A' and adds C' to it.
                    while (currentItem != null)
                    {
                        // Copies are found by ObjectID. The root's missing ID matches the copied
                        // root, since two nulls compare equal.
                        var value = flatListOutput.FirstOrDefault(s => s.ObjectID == currentItem.ObjectID);
                        if (value == null)
                        {
                            NextItem.ObjectID = currentItem.ObjectID;
                            NextItem.CallFunctionWhenSeletedChange = currentItem.CallFunctionWhenSeletedChange;
                            NextItem.IsAbleChange = currentItem.IsAbleChange;
                            NextItem.IsChildSelected = currentItem.IsChildSelected;
                            NextItem.IsEditVisibel = currentItem.IsEditVisibel;
                            NextItem.IsExpended = currentItem.IsExpended;
                            NextItem.IsSelected = currentItem.IsSelected;
                            NextItem.NameNode = currentItem.NameNode;
                            NextItem.ObjectTree = currentItem.ObjectTree;
                            var Selectedvalue = flatGroupViewModel.FirstOrDefault(n => n.ObjectID == NextItem.ObjectID);
                            if(Selectedvalue != null)
                            {
                                NextItem.IsSelected = Selectedvalue.IsSelected;
                            }
                            currentItem = currentItem.Parentnode;
                            flatListOutput.Add(NextItem);
                            if (currentItem != null)
                            {
                                NextItem.Parentnode = new ItemTreeEntity();
                                NextItem.Parentnode.Childnode = new ObservableCollection<ItemTreeEntity>();
                                NextItem.Parentnode.Childnode.Add(NextItem);
                                NextItem = NextItem.Parentnode;
                            }
                        }
                        else
                        {
                            if (value.Childnode == null)
                            {
                                value.Childnode = new ObservableCollection<ItemTreeEntity>();
                            }
                            // The prepared parent is dropped here, and its single child joins the
                            // existing copy's children.
                            value.Childnode.Add(NextItem.Childnode.First());
                            currentItem = null;
                        }
                    }
                }

                // Copies left without a parent become the top-level items shown.
                prvViewModel.Groups = Helper.ToObservableCollection(flatListOutput.Where(n => n.Parentnode == null));

            }
            else
            {
            
                // Returning from a filtered tree copies its ticks onto the original nodes before
                // showing the full tree again.
                CopyShownTicksToFullTree();
                prvViewModel.Groups = prvGroups;
            }
        }

        /// <summary>
        /// Only empties the search text. The full tree returns when uxSearchButton_Click runs with
        /// empty text.
        /// </summary>
        private void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.GroupNameSearch = "";
        }

        /// <summary>
        /// Moving focus to the search button takes focus from the text box on Return.
        /// </summary>
        private void uxGroupNameTextBox_Key(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                uxSearchButton.Focus();
            }
        }

        /// <summary>
        /// While the box has focus, Enter activates the search button as the window's default
        /// button. Nothing here resets IsDefault afterwards.
        /// </summary>
        private void uxGroupNameTextBox_Focus(object sender, RoutedEventArgs e)
        {
            uxSearchButton.IsDefault = true;
        }

    }
}
