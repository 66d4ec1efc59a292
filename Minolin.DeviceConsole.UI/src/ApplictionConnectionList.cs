/*
 * Shows the client applications registered for callbacks and, for the selected one, the devices it
 * is linked to with each device's group name. Loading runs as a chain of asynchronous socket
 * calls, each started from the completion handler of the one before: groups, then devices page by
 * page, then applications. The flattened group list and the gathered device list are kept in
 * fields and joined on each selection change to build the device rows. Any error or non-OK result
 * shows a message and ends the chain, so later steps are not requested. Add, edit and delete act
 * on the view model's application list, and a deleted row is removed only after the server
 * confirms.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ApplictionConnectionList.xaml
    /// </summary>
    public partial class ApplictionConnectionList : UserControl
    {
        #region Private Fields
        /// <summary>
        /// Becomes the view's DataContext once the control has loaded.
        /// </summary>
        private AppConnectionViewModel prvViewModel;
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// The flattened group tree, used to name each device's group; it is null until the group
        /// reply arrives.
        /// </summary>
        private List<ItemTreeEntity> prvGroups;
        /// <summary>
        /// All devices gathered across pages; it is null until the first page arrives and is reset
        /// by Refresh.
        /// </summary>
        private List<Device> prvDivices;
        #endregion
        #region Constractor
        public ApplictionConnectionList()
        {
            InitializeComponent();

            prvViewModel = new AppConnectionViewModel();

            // One socket client serves every request of this control, and each completion goes to
            // the handler wired below.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetCallbacksCompleted += prvClientSocket_GetCallbacksCompleted;
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDeviceCompleted;
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.RemoveCalbackCompleted += prvClientSocket_RemoveCalbackCompleted;

            Loaded += ApplictionConnectionList_Loaded;
        }
        #endregion
        #region Private Methods
        private void ApplictionConnectionList_Loaded(object sender, RoutedEventArgs e)
        {
            // Groups are the first step of the load chain, so a null group list means that step
            // has not completed, as on the first load. A later Loaded event with groups in place
            // keeps the current data.
            if (prvGroups == null)
            {
                Refresh();
            }
            DataContext = prvViewModel;
        }

        private void prvClientSocket_RemoveCalbackCompleted(object sender, ClientSocketClass.RemoveCalbackCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // The row removed is whatever is selected when the reply arrives, and the
                    // shown device rows are cleared along with it.
                    if (prvViewModel.SelectedItemApplication != null)
                    {
                        prvViewModel.Applictions.Remove(prvViewModel.SelectedItemApplication);
                        prvViewModel.Devices?.Clear();
                    }

                    uxBusyIndicator.Hide();
                }
                else
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            
            }
        }

        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.OK)
                {
                    // Builds a tree from the returned groups and fills the node IDs and names
                    // through GroupInitialize. It then flattens the tree into a list that is
                    // searched by ID when naming device groups.
                    ObservableCollection<ItemTreeEntity> Groups = ItemTreeEntity.ConvertToItemTree<Group>(null, e.Groups, "SubGroups", null);
                    ItemTreeEntity.ScanningItemTree(Groups, GroupInitialize);

                    prvGroups = ItemTreeEntity.GetTreeToList(Groups).ToList();

                    // Starts device loading at page 1. The tuple's true marks the first page, so
                    // the handler replaces the list rather than appending. Its second item repeats
                    // the page number so the handler can ask for the next page.
                    prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, new System.Tuple<bool, int>(true, 1));
                    uxBusyIndicator.Show();

                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            uxBusyIndicator.Hide();
        }

        private void prvClientSocket_GetDeviceCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // The user state is the tuple sent with this request, and it tells which page
                    // this reply is for.
                    System.Tuple<bool,int> pramTuple = (System.Tuple<bool, int>)e.UserState;
                    if (pramTuple.Item1)
                    {
                        // The first page replaces any earlier list; later pages append, which
                        // relies on the list set by the first page.
                        prvDivices = e.Devices;
                    }
                    else
                    {
                        prvDivices.AddRange(e.Devices);
                    }

                    // Paging stops once the gathered count reaches TotalDevices. For example,
                    // with TotalDevices = 50, it stops at 50 or more and goes on to fetch the
                    // applications.
                    if (!(prvDivices.Count<e.TotalDevices))
                    {
                        // All devices are in, so the applications are requested last; their device
                        // IDs are matched against this list whenever the selection changes.
                        prvClientSocket.GetCallbacksAsync(App.Token, null, null);
                    }
                    else
                    {
                        // Asks for the next page; for example, after page 2 this sends 3 with the
                        // tuple (false, 3).
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, pramTuple.Item2 + 1, new System.Tuple<bool, int>(false, pramTuple.Item2 + 1));
                    }

                    uxBusyIndicator.Show();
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
            uxBusyIndicator.Hide();
        }

        private void prvClientSocket_GetCallbacksCompleted(object sender, ClientSocketClass.GetCallbacksCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // A null or empty reply leaves Applictions untouched, which after Refresh
                    // means null; the add button creates the collection in that case.
                    if (e.CallbackInfos != null && e.CallbackInfos.Count > 0)
                    {
                        prvViewModel.Applictions = Helper.ToObservableCollection(e.CallbackInfos);
                        // The count is set only here, from the loaded list.
                        prvViewModel.ApplictionCount = prvViewModel.Applictions.Count;
                    }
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
            uxBusyIndicator.Hide();
        }

        private void Application_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing can be shown before the device list has loaded or while no application is
            // selected.
            if (prvDivices == null)
                return;

            if (prvViewModel.SelectedItemApplication == null)
                return;

            if (prvViewModel.Devices != null)
            {
                prvViewModel.Devices.Clear();
            }

            if (prvViewModel.SelectedItemApplication != null)
            {
                List<Device> devices = new List<Device>();

                // Each ID is found by a linear search of all devices, and IDs with no matching
                // device are skipped. For example, DeviceIDs {3, 7} with only device 3 loaded
                // gives one row.
                foreach (int id in prvViewModel.SelectedItemApplication.DeviceIDs)
                {
                    Device d = (from dev in prvDivices
                                where dev.ID == id
                                select dev).FirstOrDefault();
                    if (d != null)
                    {
                        devices.Add(d);
                    }
                }

                // Without groups or matched devices, the collection stays as cleared above, or
                // null if none was ever made.
                if (prvGroups != null && devices.Count > 0)
                {
                    prvViewModel.Devices = new ObservableCollection<AppDeviceDataView>();

                    foreach (Device device in devices)
                    {
                        AppDeviceDataView d = new AppDeviceDataView();
                        d.DeviceName = device.Name;
                        d.DeviceId = device.ID;

                        // Group names come from the flattened tree, matched by ObjectID; a device
                        // whose group is not found shows the NoGroup resource text.
                        ItemTreeEntity g = prvGroups.FirstOrDefault(n => n.ObjectID == device.GroupID);
                        if (g != null)
                        {
                            d.GroupsName = g.NameNode;
                        }
                        else
                        {
                            d.GroupsName = Resource.Properties.Resources.NoGroup;
                        }

                        prvViewModel.Devices.Add(d);
                    }
                }
            }
        }
        #endregion
        #region Control Events
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing null opens the window without an existing application, and the loaded
            // devices are passed along.
            ApplictionConnectionWindow win = new ApplictionConnectionWindow(null, prvDivices);
            if (win.ShowDialog() == true)
            {
                CallbackInfo app = win.GetApplication();
                // Applictions is null when Refresh ran and no application came back, so the
                // collection is created before adding.
                if (prvViewModel.Applictions == null)
                {
                    prvViewModel.Applictions = new ObservableCollection<CallbackInfo>();
                }

                if (app != null)
                {
                    prvViewModel.Applictions.Add(app);
                    // Selecting the new entry makes it the current item for the edit and delete
                    // buttons.
                    prvViewModel.SelectedItemApplication = app;
                }
            }
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedItemApplication != null)
            {
                ApplictionConnectionWindow win = new ApplictionConnectionWindow(prvViewModel.SelectedItemApplication, prvDivices);
                if (win.ShowDialog() == true)
                {
                    CallbackInfo app = prvViewModel.SelectedItemApplication;
                    // Setting null first makes the next assignment a change from null to the
                    // edited item rather than a same-value set. The view then treats it as a fresh
                    // selection with possibly changed data.
                    prvViewModel.SelectedItemApplication = null;
                    prvViewModel.SelectedItemApplication = app;
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedItemApplication != null)
            {
                if (ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    // The row is not removed here; RemoveCalbackCompleted removes it only after
                    // the server answers OK.
                    prvClientSocket.RemoveCallbackAsync(App.Token, prvViewModel.SelectedItemApplication, null);
                    uxBusyIndicator.Show();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }
        #endregion

        #region ScanningTreeCall
        /// <summary>
        /// Passed to ScanningItemTree, this copies the group's ID and name onto the tree node; the
        /// cast throws InvalidCastException for a non-Group value.
        /// </summary>
        void GroupInitialize(object objectvalue, ItemTreeEntity item)
        {
            Group objectValue = (Group)objectvalue;
            item.ObjectID = objectValue.ID;
            item.NameNode = objectValue.Name;
        }
        #endregion

        #region Methods
        private void Refresh()
        {
            // Each collection is emptied before being dropped, and prvGroups is reset so a later
            // Loaded event also reloads.
            if (prvViewModel.Applictions != null)
            {
                prvViewModel.Applictions.Clear();
                prvViewModel.Applictions = null;
            }

            if (prvViewModel.Devices != null)
            {
                prvViewModel.Devices.Clear();
                prvViewModel.Devices = null;
            }

            if (prvDivices != null)
            {
                prvDivices.Clear();
                prvDivices = null;
            }

            if (prvGroups != null)
            {
                prvGroups.Clear();
                prvGroups = null;
            }

            // Starts the load chain with the groups request; the devices and applications follow
            // from its handlers.
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
            uxBusyIndicator.Show();
        }
        #endregion

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }
    }
}
