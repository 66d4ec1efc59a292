/*
 * Lets the user assign one or more selected employees to groups shown in a checkable tree, and
 * saves each employee's new group list to the service. The constructor can take preselected
 * employees and works out which groups all of them share (checked) or only some share
 * (indeterminate). On load the group tree is fetched; if no employees were passed, the employee
 * summaries are fetched next. Saving sends one SetEmployeeGroup call per selected employee; each
 * success triggers a summary refetch to refresh that employee's Timestamp, and the window closes
 * with true once every refetch has returned. A name search swaps in a filtered clone of the tree,
 * and selections are copied back to the full tree by group ID.
 */
namespace Minolin.DeviceConsole.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Minolin.DeviceConsole.ClientSocket;
    using Minolin.Presentation.Controls;
    public partial class PersonnelGroupWindow : Window
    {
        /// <summary>
        /// Raises the group, save and summary completion events that drive the whole dialog;
        /// handlers are attached in the constructor before any request is sent.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private PerssonelGroupingVeiwModel prvViewModel;
        /// <summary>
        /// Set to the checked group IDs on save.
        /// </summary>
        private List<int> prvGroupIDs;
        /// <summary>
        /// Per group ID found among the passed employees, true when every employee belongs to it
        /// and false when only some do; InitializeGroup reads it to preselect tree nodes.
        /// </summary>
        private List<Tuple<int, bool>> prvFindGroups;
        /// <summary>
        /// Number of per-employee summary refetches still outstanding after a save; the window
        /// closes with true when it reaches zero.
        /// </summary>
        private int prvCount;
        /// <summary>
        /// The full group tree as first loaded. The view model's Groups may later be a filtered
        /// clone, so a reference comparison with this field tells whether a search filter is
        /// active.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> prvGroups;
        public PersonnelGroupWindow()
        {
            InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            this.prvViewModel = new PerssonelGroupingVeiwModel();
            this.prvClientSocket.GetGroupCompleted += this.prvClientSocket_GetGroupCompleted;
            this.prvClientSocket.SetEmployeeGroupCompleted += this.prvClientSocket_SetEmployeeGroupCompleted;
            this.prvClientSocket.GetSummaryEmployeesCompleted += this.prvClientSocket_GetSummaryEmployeesCompleted;
            this.Loaded += this.PersonnelGroupWindow_Loaded;
        }
        /// <summary>
        /// Employees given here become the list to edit, so the later full employee load is
        /// skipped.
        /// </summary>
        public PersonnelGroupWindow(List<EmployeeDataView> employees)
            : this()
        {
            if (employees != null)
            {
                this.prvViewModel.Employees = Helper.ToObservableCollection<EmployeeDataView>(employees);
                // Counts, per group ID, how many of the given employees belong to it.
                Dictionary<int, int> nStatistics = new Dictionary<int, int>();
                foreach (EmployeeDataView em in employees)
                {
                    foreach (int groupid in em.Original.GroupIDs)
                    {
                        if (nStatistics.ContainsKey(groupid))
                        {
                            nStatistics[groupid]++;
                        }
                        else
                        {
                            nStatistics.Add(groupid, 1);
                        }
                    }
                }
                if (this.prvGroupIDs == null)
                {
                    this.prvFindGroups = new List<Tuple<int, bool>>();

                }
                // Example with 3 employees: group 5 held by all 3 gives (5, true) and is shown
                // checked; group 7 held by 1 gives (7, false) and is shown indeterminate.
                foreach (KeyValuePair<int, int> item in nStatistics)
                {
                    if (item.Value == employees.Count)
                    {
                        this.prvFindGroups.Add(new Tuple<int, bool>(item.Key, true));
                    }
                    else
                    {
                        this.prvFindGroups.Add(new Tuple<int, bool>(item.Key, false));
                    }
                }
            }
        }
        private void PersonnelGroupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show();
            // The DataContext is set right after the request; the tree and employee list appear
            // through the view model once the completion handlers fill them.
            this.prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
            this.DataContext = this.prvViewModel;
        }
        private void prvClientSocket_GetSummaryEmployeesCompleted(object sender, ClientSocketClass.GetSummaryEmployeesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Counts down both the post-save refetches and the initial load response.
                this.prvCount--;
                if (e.Result == Result.Normal)
                {
                    // A user state of an employee ID marks a refetch after a save; only the
                    // Timestamp is copied, so the next save of that employee sends the current
                    // value.
                    if (e.UserState != null)
                    {
                        int employeeid = (int)e.UserState;
                        EmployeeDataView emOriginal = this.prvViewModel.Employees?.FirstOrDefault(n => n.Original.ID == employeeid);
                        if (e.Employees?.Count > 0 && emOriginal != null)
                        {
                            emOriginal.Original.Timestamp = e.Employees.First().Timestamp;
                        }
                    }
                    else if (this.prvViewModel.Employees == null)
                    {
                        this.prvViewModel.Employees = Helper.ToObservableCollection<EmployeeDataView>(from em in e.Employees select new EmployeeDataView(em));
                        this.uxBusyIndicator.Hide();
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    this.uxBusyIndicator.Hide();
                    // Setting DialogResult throws when the window was not opened with ShowDialog,
                    // hence the empty catch here and below.
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    {
                    }
                }
                if (this.prvCount == 0)
                {
                    try
                    {
                        this.DialogResult = true;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                this.uxBusyIndicator.Hide();
                try
                {
                    this.DialogResult = false;
                }
                catch
                {
                }
            }
        }
        private void prvClientSocket_SetEmployeeGroupCompleted(object sender, ClientSocketClass.SetEmployeeGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Normal)
                {
                    // The user state is the (employee ID, new group IDs) tuple passed in
                    // uxSaveButton_Click.
                    if (e.UserState != null)
                    {
                        var data = (Tuple<int, List<int>>)e.UserState;
                        EmployeeDataView emOriginal = this.prvViewModel.Employees.FirstOrDefault(n => n.Original.ID == data.Item1);
                        if (emOriginal != null)
                        {
                            // The local copy is updated only after the service accepts the change,
                            // then the summary is refetched for the new Timestamp; that response
                            // decrements prvCount.
                            emOriginal.Original.GroupIDs = data.Item2;
                            prvClientSocket.GetSummaryEmployeesAsync(App.Token, emOriginal.Original.ID, null, null, null, null, null, null, false, 1, emOriginal.Original.ID);
                        }
                    }
                }
                else
                {
                    var data = (Tuple<int, List<int>>)e.UserState;
                    // The key is "Result:EmployeeID", so the OnHiding callback set in
                    // uxSaveButton_Click can group failures by result kind and show one message
                    // per kind.
                    this.uxBusyIndicator.Hide(e.Result.ToString() + ":" + data.Item1.ToString(), Helper.GetMessage(e.Result));
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                this.uxBusyIndicator.Hide();
            }
        }
        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Normal)
                {
                    // Builds a root "all groups" node that is not part of the service data; its
                    // selection change cascades to the whole tree through SelectedAll.
                    ItemTreeEntity item = new ItemTreeEntity();
                    this.prvViewModel.Groups = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>();
                    item.NameNode = Resource.Properties.Resources.AllGroups;
                    item.ObjectTree = e.Groups;
                    item.IsAbleChange = true;
                    item.IsChildSelected = true;
                    item.IsExpended = true;
                    item.IsSelected = false;
                    item.CallFunctionWhenSeletedChange = SelectedAll;
                    // Converts the group hierarchy into tree nodes, following each group's
                    // SubGroups, and InitializeGroup then runs on every node.
                    item.Childnode = ItemTreeEntity.ConvertToItemTree<Group>(null, e.Groups, "SubGroups", null);
                    ItemTreeEntity.ScanningItemTree(item.Childnode, InitializeGroup);
                    this.prvViewModel.Groups.Add(item);
                    if (this.prvViewModel.Employees == null)
                    {
                        // Only reached when no employees were passed in; the summary handler
                        // recognises this call by its null user state.
                        this.prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, null, null, null, null, null, null, false, 1, null);
                        this.uxBusyIndicator.Show();
                    }
                    // Keeps the unfiltered tree so later searches and saves can refer back to it.
                    this.prvGroups = this.prvViewModel.Groups;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                try
                {
                    this.DialogResult = false;
                }
                catch
                {
                }
            }
            this.uxBusyIndicator.Hide();
        }
        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.Employees != null)
            {
                // Only employees ticked in the list are saved, not all employees shown.
                List<EmployeeDataView> employees = (from em in this.prvViewModel.Employees where em.IsSelected select em).ToList();
                if (employees.Count > 0)
                {
                    var groupsAfter = ItemTreeEntity.GetTreeToList(this.prvViewModel.Groups);
                    // Selections are always read from the full tree below the root; when a filter
                    // is active, the filtered tree's choices are first copied into it by ObjectID.
                    var groupsBeforList = ItemTreeEntity.GetTreeToList(this.prvGroups.First().Childnode);
                    if (this.prvGroups != this.prvViewModel.Groups)
                    {
                        foreach (ItemTreeEntity groupsBefor in groupsAfter)
                        {
                            // Skips the root and the "all groups" entries, whose IDs are not
                            // positive.
                            if (groupsBefor.ObjectID > 0)
                            {
                                groupsBeforList.First(n => n.ObjectID == groupsBefor.ObjectID).IsSelected = groupsBefor.IsSelected;
                            }
                        }
                    }
                    // Checked groups are assigned to every selected employee; indeterminate groups
                    // are kept only for employees who already had them.
                    List<int> dGroup = (from g in groupsBeforList where (g.IsSelected == true && g.ObjectID > 0) select g.ObjectID.Value).ToList();
                    List<int> nullGroup = (from g in groupsBeforList where (g.IsSelected == null && g.ObjectID > 0) select g.ObjectID.Value).ToList();
                    this.prvGroupIDs = dGroup;
                    // Registers a callback that runs when the busy indicator hides and collects
                    // the failures reported by the save handler, deduplicated by the part of the
                    // key before the colon.
                    uxBusyIndicator.OnHiding(new Action<Dictionary<string, object>>(
                        n =>
                        {
                            var dis = from gk in n
                                      group gk by gk.Key.Split(':').First();
                            if (dis.Count() > 0)
                            {
                                string message = string.Empty;
                                foreach(var dis2 in dis)
                                {
                                    message += dis2.First().Value?.ToString() + "\n";
                                }
                                ExMessageBoxWpf.ShowMessageBox(this, message, Resource.Properties.Resources.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                            }
                        }
                    ));
                    // Must be set before the requests go out, since each successful save leads to
                    // one refetch that decrements it.
                    this.prvCount = employees.Count;
                    foreach (EmployeeDataView employee in employees)
                    {
                        // Example: employee groups {2, 4, 9}, checked {4, 6}, indeterminate {2}
                        // gives {2} plus {4, 6} = {2, 4, 6}; group 9 is dropped because it is
                        // unchecked.
                        var grp = employee.Original.GroupIDs.Where(n => (nullGroup.Any(s => s == n) && !dGroup.Any(h => h == n))).ToList();
                        grp.AddRange(dGroup);
                        this.uxBusyIndicator.Show();
                        this.prvClientSocket.SetEmployeeGroupAsync(App.Token, employee.Original.ID, employee.Original.Timestamp, grp, new Tuple<int, List<int>>(employee.Original.ID, grp));
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Information);
                }
            }
        }
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Called for every node of the converted tree. It sets the name and ID, makes the node
        /// editable when the group has access, and preselects it from prvFindGroups.
        /// </summary>
        private void InitializeGroup(object objectvalue, ItemTreeEntity item)
        {
            var group = (Group)objectvalue;
            item.NameNode = group.Name;
            item.ObjectID = group.ID;
            if (group.HasAccess)
            {
                item.IsAbleChange = true;
            }
            // Parents with more than two children get a leading "all groups" entry with ID -1 that
            // sets all its siblings at once through TreeView_AllItemChanged.
            if (item.Childnode?.Count > 2)
            {
                if (item.Childnode.Any(n => (n.ObjectTree as Group).ID != -1))
                {
                    item.Childnode.Insert(0, new ItemTreeEntity()
                    {
                        CallFunctionWhenSeletedChange = TreeView_AllItemChanged,
                        NameNode = Resource.Properties.Resources.AllGroups,
                        ObjectTree = new Group() { ID = -1, Name = Resource.Properties.Resources.AllGroups },
                        IsAbleChange = true,
                        Parentnode = item
                    });
                }
            }
            if (this.prvFindGroups != null)
            {
                Tuple<int, bool> find = this.prvFindGroups.FirstOrDefault(g => g.Item1 == group.ID);
                if (find != null)
                {
                    item.IsExpended = true;
                    if (find.Item2)
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        // Null shows the node as indeterminate: only some of the passed employees
                        // are in this group.
                        item.IsSelected = null;
                    }
                }
            }
        }
        /// <summary>
        /// Handler of the ID -1 "all groups" entries: copies that entry's state to each editable
        /// sibling and leaves non-editable ones unchanged.
        /// </summary>
        private void TreeView_AllItemChanged(object sender, ItemTreeEntity e)
        {
            if (e != null)
            {
                foreach (ItemTreeEntity ite in e.Parentnode.Childnode)
                {
                    if (ite != e && ite.IsAbleChange)
                    {
                        ite.IsSelected = e.IsSelected;
                    }
                }
            }
        }
        /// <summary>
        /// Pushes each node's selection down to its editable children, recursively; a non-editable
        /// child is neither changed nor descended into.
        /// </summary>
        private void SelectedAll(object objectvalue, ItemTreeEntity item)
        {
            if (item.Childnode != null)
            {
                foreach (ItemTreeEntity ite in item.Childnode)
                {
                    if (ite.IsAbleChange)
                    {
                        ite.IsSelected = ite.Parentnode.IsSelected;
                        this.SelectedAll(null, ite);
                    }
                }
            }
        }
        /// <summary>
        /// With a search text, builds a separate tree of clones containing each group whose name
        /// contains the text (case-sensitive IndexOf) plus its chain of ancestors. With an empty
        /// text, restores the full tree after copying back selections made in the filtered view.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            SortedList<int, ItemTreeEntity> newdatagroups = new SortedList<int, ItemTreeEntity>();
            var groupsGood = ItemTreeEntity.GetTreeToList(this.prvGroups);
            string searchname = this.prvViewModel.GroupNameSearch ?? string.Empty;
            // Current selections by group ID, from whichever tree is shown, so the clones keep
            // what the user has already ticked.
            Dictionary<int, ItemTreeEntity> groupsBefore = ItemTreeEntity.GetTreeToList(this.prvViewModel.Groups)
                    .Where(n => n.ObjectID != -1).ToDictionary(n => n.ObjectID.GetValueOrDefault());
            if (!string.IsNullOrEmpty(searchname))
            {
                foreach (var item in groupsGood)
                {
                    if (item.NameNode?.IndexOf(searchname) >= 0)
                    {
                        if (newdatagroups.ContainsKey(item.ObjectID.GetValueOrDefault()) == false)
                        {
                            var Oitem = item;
                            ItemTreeEntity subitem = null;
                            // Walks from the match upward, cloning each ancestor and hanging the
                            // previous clone under it, until it reaches an ancestor already cloned
                            // or the top of the tree.
                            do
                            {
                                if (subitem != null)
                                {
                                    subitem.Parentnode = Oitem.Clone();
                                    subitem.Parentnode.Childnode = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>();
                                    subitem.Parentnode.Childnode.Add(subitem);
                                    subitem = subitem.Parentnode;
                                }
                                else
                                {
                                    subitem = Oitem.Clone();
                                    subitem.Childnode = null;
                                }
                                subitem.Parentnode = null;
                                if (groupsBefore.ContainsKey(subitem.ObjectID.GetValueOrDefault()))
                                {
                                    subitem.IsSelected = groupsBefore[subitem.ObjectID.GetValueOrDefault()].IsSelected;
                                }
                                Oitem = Oitem.Parentnode;
                                if (Oitem != null)
                                {
                                    // An ancestor that is already cloned receives the new chain,
                                    // and the walk stops there; a third child also gets an ID -1
                                    // "all groups" entry, as in InitializeGroup.
                                    if (newdatagroups.ContainsKey(Oitem.ObjectID.GetValueOrDefault()))
                                    {
                                        var belongtogroup = newdatagroups[Oitem.ObjectID.GetValueOrDefault()];
                                        if (belongtogroup.Childnode == null)
                                        {
                                            belongtogroup.Childnode = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>();
                                        }
                                        belongtogroup.Childnode.Add(subitem);
                                        if (belongtogroup.Childnode.Count > 2)
                                        {
                                            if (belongtogroup.Childnode[0].ObjectID != -1)
                                            {
                                                belongtogroup.Childnode.Insert(0,
                                                    new ItemTreeEntity()
                                                    {
                                                        ObjectID = -1,
                                                        CallFunctionWhenSeletedChange = TreeView_AllItemChanged,
                                                        NameNode = Resource.Properties.Resources.AllGroups,
                                                        ObjectTree = new Group() { ID = -1, Name = Resource.Properties.Resources.AllGroups },
                                                        IsAbleChange = true,
                                                        Parentnode = belongtogroup
                                                    });
                                            }
                                        }
                                        subitem.Parentnode = belongtogroup;
                                        Oitem = null;
                                    }
                                }
                                newdatagroups.Add(subitem.ObjectID.GetValueOrDefault(), subitem);
                            }
                            while (Oitem != null);
                        }
                    }
                }
                this.prvViewModel.Groups = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>();

                if (newdatagroups.Count > 0)
                {
                    // Nodes are keyed by ObjectID.GetValueOrDefault(); the root node built in
                    // GetGroupCompleted gets no ObjectID, so key 0 looks up its clone, which holds
                    // the whole filtered tree.
                    this.prvViewModel.Groups.Add(newdatagroups[0]);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Group + " " + Resource.Properties.Resources.NotFound);
                }
            }
            else
            {
                // Only when a filter is showing: selections made in the clones are written back to
                // the matching nodes of the full tree before it is shown again.
                if (this.prvGroups != this.prvViewModel.Groups)
                {
                    foreach (var groupsBefor in groupsBefore)
                    {
                        if (groupsBefor.Value.ObjectID > 0)
                        {
                            groupsGood.First(n => n.ObjectID == groupsBefor.Value.ObjectID).IsSelected = groupsBefor.Value.IsSelected;
                        }
                    }
                }
                this.prvViewModel.Groups = this.prvGroups;
            }
        }
        private void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            this.prvViewModel.GroupNameSearch = string.Empty;
        }
        private void uxGroupNameTextBox_Key(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the search box moves focus to the search button.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.uxSearchButton.Focus();
            }
        }
        private void uxGroupNameTextBox_Focus(object sender, RoutedEventArgs e)
        {
            // While the search box has focus, the search button becomes the default button, so
            // Enter runs the search.
            this.uxSearchButton.IsDefault = true;
        }
    }
    /// <summary>
    /// View model bound as the window's DataContext; each property is stored through the base
    /// GetValue/SetValue keyed by its name.
    /// </summary>
    class PerssonelGroupingVeiwModel : Solmevel.DataEntity
    {
        public System.Collections.ObjectModel.ObservableCollection<EmployeeDataView> Employees
        {
            get => GetValue<System.Collections.ObjectModel.ObservableCollection<EmployeeDataView>>(nameof(Employees));
            set => SetValue(nameof(Employees), value);
        }
        public System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> Groups
        {
            get => GetValue<System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>>(nameof(Groups));
            set => SetValue(nameof(Groups), value);
        }
        public string GroupNameSearch
        {
            get => GetValue<string>(nameof(GroupNameSearch));
            set => SetValue(nameof(GroupNameSearch), value);
        }
    }
}
