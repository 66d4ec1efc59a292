/*
 * Dialog for creating a new group or editing an existing one, covering its name, public message,
 * parent in the group tree and schedule. The constructors fill a GroupWindowViewModel from the
 * passed group and group list, and the Loaded handler makes it the DataContext. uxSaveButton_Click
 * builds a Group from the view model and starts AddGroupAsync or EditGroupAsync on a
 * ClientSocketClass, then shows the busy indicator. The matching completion handler hides the
 * indicator and reports any error; on success it stores the result in prvGroup and sets
 * DialogResult. Callers read the outcome through GetGroup after the dialog closes.
 */
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel.ServiceModel;
using Solmevel.Presentation;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for GroupWindow.xaml
    /// </summary>
    public partial class GroupWindow : Window
    {
        /// <summary>
        /// One socket is created per window and serves both the add call and the edit call; its
        /// completion events are wired once, in the parameterless constructor.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private GroupWindowViewModel prvViewModel;
        /// <summary>
        /// Holds the group being edited, and null means the window adds a new group. After a
        /// successful add it holds the created group, so GetGroup returns that instead.
        /// </summary>
        private Group prvGroup;
        /// <summary>
        /// This group's node is preselected as the parent in the tree. After a successful add, the
        /// new group is also appended to this group's SubGroups.
        /// </summary>
        private Group prvParentGroup;
        /// <summary>
        /// Sets up the socket, an empty view model and the event handlers. The view model only
        /// becomes the DataContext once the window has loaded.
        /// </summary>
        public GroupWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass
                (
                ApplicationSettings.Instance.ServiceCommunicationAddress,
                App.BindingOptions);
            prvViewModel = new GroupWindowViewModel();
            prvClientSocket.AddGroupCompleted += new EventHandler<ClientSocketClass.AddGroupCompletedEventArgs>(prvClientSocket_AddGroupCompleted);
            prvClientSocket.EditGroupCompleted += new EventHandler<ClientSocketClass.EditGroupCompletedEventArgs>(prvClientSocket_EditGroupCompleted);
            this.Loaded += new RoutedEventHandler(AddGroupsWindow_Loaded);
        }

        /// <summary>
        /// Pass null as group for add mode. parent picks the tree node to preselect, and Groups is
        /// the hierarchy offered for choosing a parent. Because this runs after the parameterless
        /// constructor, prvViewModel already exists here.
        /// </summary>
        public GroupWindow(Group group, Group parent, List<Group> Groups) : this()
        {
           
            this.prvGroup = group;
            this.prvParentGroup = parent;
            prvViewModel.Groups =
                Helper.ToObservableCollection(ItemTreeEntity.ConvertToItemTree(null, Groups, "SubGroups", null));
            // Walks the built tree and calls InitializeGroup for each node it visits. That call
            // fills in names and IDs, sorts the children and selects the parent node.
            ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, new ScanningTreeCall(InitializeGroup));
            if (prvGroup != null)
            {
                prvViewModel.GroupName = prvGroup.Name;
                if (prvGroup.Scheduling != null)
                {
                    // The value goes through the ScheduleState setter. A combined value falls to
                    // its default case and is stored unchanged, while a single flag is merged into
                    // the still-empty state; with separate bits, a lone DailyOnce becomes
                    // Unlimited|DailyOnce.
                    prvViewModel.ScheduleState = prvGroup.Scheduling.Type;
                    if (prvViewModel.ScheduleState.HasValue)
                    {
                        // Only the fields that belong to the set flags are copied into the view
                        // model; all other fields keep their defaults.
                        if ((prvViewModel.ScheduleState.Value & ScheduleType.Weekly) == ScheduleType.Weekly)
                        {
                            prvViewModel.StartDate = prvGroup.Scheduling.StartDate;
                        }
                        if ((prvViewModel.ScheduleState.Value & ScheduleType.TimeInterval) == ScheduleType.TimeInterval)
                        {
                            prvViewModel.DayCount = prvGroup.Scheduling.DayCount;
                        }
                        // DailyOnce and DailyCount are treated as alternatives. DailyOnce loads
                        // the first stored time into Time, or the default TimeSpan if the list is
                        // empty; otherwise every stored time becomes a TimeCalss row.
                        if ((prvViewModel.ScheduleState.Value & ScheduleType.DailyOnce) == ScheduleType.DailyOnce)
                        {
                            prvViewModel.Time = prvGroup.Scheduling.Times.FirstOrDefault();
                        }else if((prvViewModel.ScheduleState.Value & ScheduleType.DailyCount)== ScheduleType.DailyCount)
                        {
                            foreach (var item in prvGroup.Scheduling.Times)
                            {
                                // Counter is the current row count plus one, so three stored times
                                // are numbered 1, 2 and 3.
                                prvViewModel.Times.Add(new TimeCalss()
                                {
                                    Time = item,
                                    Counter = prvViewModel.Times.Count+1
                                });
                            }
                            // Times is filled before TimeCount is set, so when this change reaches
                            // the view model's TimeCount handling the counts already match.
                            // Setting TimeCount to 3 first would add 3 blank rows, and the loop
                            // would then make 6.
                            prvViewModel.TimeCount = prvGroup.Scheduling.Times.Count;
                        }
                    }
                }
                // Only edit mode changes the title; add mode keeps the window's default title.
                this.Title = Minolin.DeviceConsole.Resource.Properties.Resources.EditGroup;
            }
        }

        private void AddGroupsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = this.prvViewModel;
        }

        /// <summary>
        /// Runs once per tree node, where objectvalue is the Group behind that node. It copies the
        /// group's name and ID and re-sorts the children by name. If the group's ID matches the
        /// parent group, it selects that node and expands every ancestor so the selection is
        /// visible.
        /// </summary>
        private void InitializeGroup(object objectvalue, ItemTreeEntity item)
        {
            Group group = (Group)objectvalue;
            item.NameNode = group.Name;
            item.ObjectID = group.ID;
            // The children are replaced with a new collection sorted by group name; a node with
            // null children keeps null.
            item.Childnode = item.Childnode == null ? null : Helper.ToObservableCollection(item.Childnode.OrderBy(n => (n.ObjectTree as Group).Name));

            if (this.prvParentGroup != null)
            {
                if (prvParentGroup.ID == group.ID)
                {
                    this.prvViewModel.SelectedGroup = item;
                    item.IsSelected = true;
                    var parent = item.Parentnode;
                    // Walks up to the root, expanding each ancestor on the way.
                    while (parent != null)
                    {
                        parent.IsExpended = true;
                        parent = parent?.Parentnode;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the reply to EditGroupAsync. On success it copies the edited fields from the
        /// Group passed as user state into the existing prvGroup object, so callers holding that
        /// object see the changes; its ID is left as it was. A duplicate name gets an information
        /// box, any other result gets the text from Helper.GetMessage, and a transport error gets a
        /// connection message.
        /// </summary>
        private void prvClientSocket_EditGroupCompleted(object sender, ClientSocketClass.EditGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    Group SelectedGroup = (Group)e.UserState;
                    if (prvGroup != null && SelectedGroup != null)
                    {
                        this.prvGroup.Name = SelectedGroup.Name;
                        this.prvGroup.Scheduling = SelectedGroup.Scheduling;
                        this.prvGroup.ParentID = SelectedGroup.ParentID;
                        this.prvGroup.HasAccess = SelectedGroup.HasAccess;
                        this.prvGroup.PublicMessage = SelectedGroup.PublicMessage;
                        // Closes the dialog with a true result; the caller then reads the updated
                        // object through GetGroup.
                        this.DialogResult = true;
                        
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "Add Group Line 164", Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    }
                }
                else if (e.Result== Result.RecordDoesNotAddBecauseOfDuplication)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_DuplicatedName, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
                 else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            // The indicator is hidden on every path, including all error paths.
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Handles the reply to AddGroupAsync. On success it appends the group returned by the
        /// service to the parent's SubGroups, creating the list if it is null, and stores it in
        /// prvGroup for GetGroup. Error replies are reported the same way as in the edit handler.
        /// </summary>
        private void prvClientSocket_AddGroupCompleted(object sender, ClientSocketClass.AddGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    if(prvParentGroup!=null)
                    {
                        if (prvParentGroup.SubGroups == null)
                        {
                            prvParentGroup.SubGroups = new List<Group>();
                        }
                        prvParentGroup.SubGroups.Add(e.Group);
                    }
                    prvGroup = e.Group;
                    // Any exception from setting DialogResult is swallowed, so the new group stays
                    // recorded. WPF throws when a window that was not opened with ShowDialog sets
                    // DialogResult.
                    try
                    {
                        this.DialogResult = true;
                    }
                    catch
                    { }
                }
                else if(e.Result == Result.RecordDoesNotAddBecauseOfDuplication)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_DuplicatedName, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Checks the input, builds a new Group from the view model and sends it as an add or an
        /// edit. An empty name shows an error and sends nothing. The new object always gets
        /// HasAccess set to true, and it is passed both as the payload and as the user state, which
        /// the edit handler reads back from e.UserState.
        /// </summary>
        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(prvViewModel.GroupName))
            {
                var addGroup = new Group { Name = prvViewModel.GroupName,HasAccess=true};               
                addGroup.PublicMessage = this.prvViewModel.PublicMessage;
                
                if (prvViewModel.ScheduleState.HasValue)
                {
                    addGroup.Scheduling = new Scheduling();
                    addGroup.Scheduling.Type = prvViewModel.ScheduleState.Value;

                    // Detail fields are copied only when Weekly is set; otherwise the type is
                    // reset to plain Unlimited and all other flags are dropped. For example,
                    // Weekly|DailyCount copies StartDate and the row times, while
                    // Unlimited|DailyOnce is sent as Unlimited with no times.
                    if ((addGroup.Scheduling.Type & ScheduleType.Weekly) == ScheduleType.Weekly)
                    {
                        var firstDate=prvViewModel.StartDate;
                        // A missing start date stops the save before any request is made, so the
                        // busy indicator is never shown.
                        if(!firstDate.HasValue)
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_InvalidDate);
                            return;
                        }
                        addGroup.Scheduling.StartDate = prvViewModel.StartDate.Value;
                        if ((addGroup.Scheduling.Type & ScheduleType.TimeInterval) == ScheduleType.TimeInterval)
                        {
                            addGroup.Scheduling.DayCount = prvViewModel.DayCount;
                        }

                        if ((addGroup.Scheduling.Type & ScheduleType.DailyOnce) == ScheduleType.DailyOnce)
                        {
                            addGroup.Scheduling.Times = new List<TimeSpan>() { prvViewModel.Time };
                        }
                        else if ((addGroup.Scheduling.Type & ScheduleType.DailyCount) == ScheduleType.DailyCount)
                        {
                            addGroup.Scheduling.Times = prvViewModel.Times.Select(n => n.Time).ToList();
                        }
                    }
                    else
                    {
                    addGroup.Scheduling.Type = ScheduleType.Unlimited;
                    }
                }
                else
                {
                    // Even when no schedule is chosen, a Scheduling object is still sent, with a
                    // null Type.
                    addGroup.Scheduling = new Scheduling() { Type = new ScheduleType?() };
                }

                if (this.prvGroup == null)
                {

                    // With no node selected, ParentID keeps its default value.
                    if (this.prvViewModel.SelectedGroup != null)
                    {
                        addGroup.ParentID = this.prvViewModel.SelectedGroup.ObjectID;
                    }

                    prvClientSocket.AddGroupAsync
                        (
                        App.Token,
                        addGroup,
                        addGroup);
                }
                else
                {
                    if (this.prvViewModel.SelectedGroup != null)
                    {
                        addGroup.ParentID = this.prvViewModel.SelectedGroup.ObjectID;
                    }
                    // A group cannot become its own parent: if the selected node is the edited
                    // group itself, its existing ParentID is kept.
                    if (addGroup.ParentID == prvGroup.ID)
                    {
                        addGroup.ParentID = prvGroup.ParentID;
                    }
                    // Sends both the original group and the new values. The original object is
                    // updated only after the service reports success.
                    prvClientSocket.EditGroupAsync
                        (
                        App.Token,
                        prvGroup,
                        addGroup,
                        addGroup);
                }
                // Shown only after a request has started; both completion handlers hide it again.
                this.uxBusyIndicator.Show();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Returns the edited group or the newly created one. It returns null if the window was in
        /// add mode and no add succeeded.
        /// </summary>
        public Group GetGroup()
        {
            return this.prvGroup;
        }
    }
}
