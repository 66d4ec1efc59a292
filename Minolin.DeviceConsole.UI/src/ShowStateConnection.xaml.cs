/*
 * Shows each device with its group path, its parameters and its connection state, filled by a
 * chain of asynchronous service calls. RefreshForm resets all state and asks for groups. The
 * groups reply builds a name tree and asks for the first page of devices, and each device reply
 * adds rows and asks for the next page until the count from the first reply is reached. Group
 * paths are then written, parameters are requested once per device type, and connection states are
 * requested for all device IDs. The handlers share the device list, the group tree and the view
 * model, and return early when a refresh has set these to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Solmevel;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ShowStateConnection.xaml
    /// </summary>
    public partial class ShowStateConnection : UserControl
    {
        #region Fields
        /// <summary>
        /// Service client created once in the constructor; all four completion handlers are
        /// attached to it, so every reply arrives at this control.
        /// </summary>
        private ClientSocketClass prvClientSokect;
        /// <summary>
        /// Bound as the DataContext on load; its DeviceDataView holds one row per device, and every
        /// handler finds a row by device ID.
        /// </summary>
        private ShowStateConnectionViewModel prvViewModel;
        /// <summary>
        /// Every device fetched so far, in page order; it is null between a refresh and the first
        /// device reply, and later handlers check that to drop stale replies.
        /// </summary>
        private List<Device> prvDevices;
        /// <summary>
        /// Group tree built from the groups reply; it stays null until that reply arrives, and
        /// Loaded uses that to decide whether to fetch.
        /// </summary>
        private ObservableCollection<ItemTreeEntity> prvGroups;
        /// <summary>
        /// The device whose group path is being built; it is set just before each tree scan because
        /// IntDeviceGroup receives only the tree node and reads the device from here.
        /// </summary>
        private Device prvDevice;
        #endregion

        #region Constructer
        public ShowStateConnection()
        {
            #region Components Initialization
            InitializeComponent();
            #endregion

            #region Object Creation
            // Address and binding options come from app-wide settings; the handlers below are
            // attached before any call is made so no reply is missed.
            prvClientSokect = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new ShowStateConnectionViewModel();
            #endregion

            #region Account Events
            prvClientSokect.GetDevicesCompleted += prvClientSokect_GetDevicesCompleted;
            prvClientSokect.GetDeviceConnectionStateCompleted += prvClientSokect_GetDeviceConnectionStateCompleted;
            prvClientSokect.GetGroupCompleted += prvClientSokect_GetGroupCompleted;
            prvClientSokect.GetDeviceTypeParametersCompleted += prvClientSokect_GetDeviceTypeParametersCompleted;
            #endregion

            #region Event
            Loaded += ShowStateConnection_Loaded;
            #endregion
        }

        #endregion

        #region Events Methods
        private void ShowStateConnection_Loaded(object sender, RoutedEventArgs e)
        {
            // Fetching only while the group tree is null means a control that is loaded again
            // keeps its data instead of fetching it again.
            if (prvGroups == null)
            {
                RefreshForm();
            }
            DataContext = prvViewModel;
        }

        private void prvClientSokect_GetDeviceTypeParametersCompleted(object sender, ClientSocketClass.GetDeviceTypeParametersCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The request passes the device type ID as its user state, so this reply can
                    // be matched to the devices of that type.
                    int deviceTypeID = (int)e.UserState;
                    // A refresh between request and reply leaves these null, and the late reply is
                    // dropped.
                    if (prvDevices == null || prvViewModel.DeviceDataView == null)
                        return;
                    List<Device> dvs = prvDevices.Where((n) => n.TypeID == deviceTypeID).ToList();
                    foreach (Device dev in dvs)
                    {
                        // First throws if no row has this ID; rows and prvDevices are filled
                        // together from the same replies, so each device has a row.
                        DeviceStateDataView dp = prvViewModel.DeviceDataView.First((dv) => dv.ID == dev.ID);
                        // Keeps only the type's parameters that this device has, taking the value
                        // from the device's first entry with that parameter ID; type parameters 1,
                        // 2 and 3 with device entries for 1 and 3 give two rows.
                        dp.Parameters = e.Parameters.Where((n) => dev.Parameters.Any((dvi) => dvi.PlugInParameterID == n.ID)).Select(
                            (n) => new DeviceParameterDataView()
                            {
                                ID = n.ID,
                                Parameter = n.Description,
                                Value = dev.Parameters.First((i) => i.PlugInParameterID == n.ID).Value
                            }).ToObservableCollection();
                    }
                }
            }
        }

        private void prvClientSokect_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Success)
                {

                    // Turns the groups and their SubGroups into a tree, then InitializeGroup sets
                    // each node's ID and name from its group.
                    prvGroups = ItemTreeEntity.ConvertToItemTree<Minolin.DeviceConsole.ClientSocket.Group>(null, e.Groups, "SubGroups", null);
                    ItemTreeEntity.ScanningItemTree(prvGroups, InitializeGroup);

                    // Page 1 is requested with the tuple (first page, expected count 0, page 1);
                    // the real count is not known until this reply.
                    prvClientSokect.GetDevicesAsync(App.Token, null, null, null, null, 1, new Tuple<bool, int, int>(true, 0, 1));
                    // Right after a refresh prvDevices is null, so this call writes no group
                    // names; names are written when paging ends.
                    PutGroupNameDevice();
                }
            }
        }
        private void prvClientSokect_GetDeviceConnectionStateCompleted(object sender, ClientSocketClass.GetDeviceConnectionStateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    if (prvViewModel.DeviceDataView == null)
                        return;
                    // A row with no status in the reply shows "UnKnow"; a state not listed in the
                    // switch leaves the row as it was.
                    foreach (DeviceStateDataView devicedw in prvViewModel.DeviceDataView)
                    {
                        DeviceStatus deviceStatus = e.DeviceStatuses.FirstOrDefault(d => d.DeviceID == devicedw.ID);
                        if(deviceStatus != null)
                        {
                            switch(deviceStatus.State)
                            {
                                case DeviceConnectionState.Disconnected:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.Disconnected; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.Disconnecting:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.Disconnecting; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.Connecting:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.Connecting; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.Connected:
                                    // Connected is the only state that sets 3; every other listed
                                    // state sets 1, and the unknown case leaves the number
                                    // unchanged.
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.Connected; devicedw.ConectionStateByte = 3;
                                    break;
                                case DeviceConnectionState.Reconnecting:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.Reconnecting; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.WrongPassword:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.WrongPassword; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.WrongDevice:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.WrongDevice; devicedw.ConectionStateByte = 1;
                                    break;
                                case DeviceConnectionState.AccessDenied:
                                    devicedw.ConnectionState = Minolin.DeviceConsole.Resource.Properties.Resources.AccessDenied; devicedw.ConectionStateByte = 1;
                                    break;
                            }
                        }
                        else
                            devicedw.ConnectionState = "UnKnow";
                    }
                }
            }
        }

        private void prvClientSokect_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    Tuple<bool, int, int> tuple = (Tuple<bool, int, int>)e.UserState;

                    // The first page replaces the rows and the device list; the count check below
                    // runs only on later pages, so a successful first reply always leads to a
                    // request for page 2.
                    if (tuple.Item1)
                    {
                        prvViewModel.DeviceDataView = e.Devices.Select(
                        n => new DeviceStateDataView()
                        {
                            ID = n.ID,
                            DeviceName = n.Name,
                            ConnectionState = n.Status ? "" : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive
                        }).ToObservableCollection<DeviceStateDataView>();
                        prvDevices = e.Devices;
                        // The first page was page 1; the tuple carries (first page?, expected
                        // count, page just requested), so each reply asks for the next page. The
                        // expected count is the total the first reply reports.
                        prvClientSokect.GetDevicesAsync(App.Token, null, null, null, null, tuple.Item3 + 1, new Tuple<bool, int, int>(false, e.TotalDevices, tuple.Item3 + 1));
                    }
                    else
                    {
                        // A refresh while pages are still arriving nulls these, and the rest of
                        // the old paging chain stops here.
                        if (prvDevices == null || prvViewModel.DeviceDataView == null)
                            return;
                        e.Devices.ForEach(n => prvViewModel.DeviceDataView.Add(
                        new DeviceStateDataView()
                        {
                            ID = n.ID,
                            DeviceName = n.Name,
                            ConnectionState = n.Status ? "" : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive
                        }));
                        // With a total of 3, page 1 bringing 2 devices and page 2 bringing 1, the
                        // list reaches 3, 3 >= 3 holds, and paging stops.
                        prvDevices.AddRange(e.Devices);
                        // Paging stops once every device the first reply counted is in.
                        if (prvDevices.Count >= tuple.Item2)
                        {
                            PutGroupNameDevice();
                            // Each distinct type ID is requested once, so types 4, 4 and 7 give
                            // two requests; the type ID is also passed as the user state read back
                            // in the parameters handler.
                            IEnumerable<int> DevicesDataTypeID = prvDevices.GroupBy((d) => d.TypeID).Select((d) => d.Key);
                            foreach(int devType in DevicesDataTypeID)
                            {
                                prvClientSokect.GetDeviceTypeParametersAsync(App.Token, devType, devType);
                            }
                            // One request covers every device ID; its reply updates the existing
                            // rows in place.
                            prvClientSokect.GetDeviceConnectionStateAsync(App.Token, prvDevices.Select((n) => n.ID).ToList(), null);
                        }
                        else
                            prvClientSokect.GetDevicesAsync(App.Token, null, null, null, null, tuple.Item3 + 1, new Tuple<bool, int, int>(false, tuple.Item2, tuple.Item3 + 1));
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Writes each row's group name: devices with a group get the path from the tree, and the
        /// rest get the NoGroup text.
        /// </summary>
        private void PutGroupNameDevice()
        {
            if (prvDevices != null && prvGroups != null)
            {
                if (prvDevices.Count > 0 && prvDevices.Count > 0)
                {
                    foreach (var device in prvDevices)
                    {
                        if (device.GroupID != null)
                        {
                            // Must be set before the scan, since IntDeviceGroup reads the device
                            // from this field.
                            prvDevice = device;
                            ItemTreeEntity.ScanningItemTree(prvGroups, IntDeviceGroup);
                        }
                        else
                        {
                            // First throws when no row has this ID; rows are built from the same
                            // replies as prvDevices.
                            DeviceStateDataView targetdevice = prvViewModel.DeviceDataView.First((d) => d.ID == device.ID);
                            targetdevice.GroupName = Minolin.DeviceConsole.Resource.Properties.Resources.NoGroup;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Called for each tree node after the tree is built; the node's object is a Group, whose
        /// ID and name the node keeps for matching and for building paths.
        /// </summary>
        private void InitializeGroup(object objectvalue, ItemTreeEntity item)
        {
            Group group = (Group)objectvalue;
            item.ObjectID = group.ID;
            item.NameNode = group.Name;
        }
        /// <summary>
        /// Called for every node in the tree; only the node whose ObjectID equals the current
        /// device's GroupID writes a name.
        /// </summary>
        private void IntDeviceGroup(object objectvalue, ItemTreeEntity item)
        {
            if (prvDevice.GroupID == item.ObjectID)
            {
                DeviceStateDataView targetdevice = prvViewModel.DeviceDataView.First((d) => d.ID == prvDevice.ID);
                targetdevice.GroupName = "";
                // Walks from the matched node up to the root, so the path reads from the device's
                // own group outward: group Floor1 under SiteA gives "", then "Floor1", then
                // "Floor1/SiteA".
                do
                {
                    // The slash goes only before the second and later names, so the path never
                    // starts with one.
                    if (!string.IsNullOrEmpty(targetdevice.GroupName))
                    {
                        targetdevice.GroupName += "/";
                    }
                    targetdevice.GroupName += item.NameNode;
                    item = item.Parentnode;
                } while (item != null);
            }
        }
        #endregion

        #region Helper
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            RefreshForm();
        }
        /// <summary>
        /// Collections are cleared before being nulled so bound views empty at once, and the nulled
        /// fields make late later-page, parameter and state replies return early; the groups
        /// request then starts the whole chain again.
        /// </summary>
        public void RefreshForm()
        {
            prvDevice = null;
            if(prvGroups != null)
            {
                prvGroups.Clear();
                prvGroups = null;
            }
            if (prvViewModel != null && prvViewModel.DeviceDataView != null)
            {
                prvViewModel.DeviceDataView.Clear();
                prvViewModel.DeviceDataView = null;
            }
            if (prvDevices != null)
            {
                prvDevices.Clear();
                prvDevices = null;
            }
            prvClientSokect.GetGroupAsync(App.Token, null, null, null, true);
        }
        #endregion
    }
}
