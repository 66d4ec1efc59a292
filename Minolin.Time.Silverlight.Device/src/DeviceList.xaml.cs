/*
 * Shows zones with their device counts and lists the devices of the selected zone. It also adds,
 * edits, activates and removes devices through one asynchronous device service client. On load or
 * refresh, GetZoneDeviceUsedCount fills ZoneDeviceUsedCounts, whose setter builds ZoneCounts and
 * Zones. Choosing a zone raises PropertyChanged on SelectedZone, which fetches that zone's devices
 * into DeviceInfoes. Each service call shows the busy indicator first, and each completion handler
 * hides it. Add, edit and remove results are applied to the local collections and counts instead
 * of reloading from the server.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using System.Collections.ObjectModel;
using System.Linq;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.DeviceServiceReference;
using System.ComponentModel;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Device
{
    public partial class DeviceList : UserControl
    {
        /// <summary>
        /// One client serves every call in this control; its completion handlers are attached once,
        /// in the constructor.
        /// </summary>
        private Minolin.Time.Silverlight.General.DeviceServiceReference.DeviceServiceClient
            prvDeviceServiceClient =
                new Minolin.Time.Silverlight.General.DeviceServiceReference.
                    DeviceServiceClient();
        /// <summary>
        /// Bound as DataContext, so the grids read and write SelectedZone and SelectedDevice here;
        /// the handlers act on whatever is selected when they run.
        /// </summary>
        private DeviceListViewModel prvViewModel;
        
        public DeviceList()
        {            
            InitializeComponent();
            prvViewModel = new DeviceListViewModel();
            // Subscribing before DataContext is set means a SelectedZone set through binding is
            // already observed.
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);
            this.DataContext = prvViewModel;

            this.prvDeviceServiceClient.GetZoneDeviceUsedCountCompleted += new EventHandler<GetZoneDeviceUsedCountCompletedEventArgs>(prvDeviceServiceClient_GetZoneDeviceUsedCountCompleted);
            this.prvDeviceServiceClient.GetDeviceInfosByZoneIDCompleted += new EventHandler<GetDeviceInfosByZoneIDCompletedEventArgs>(prvDeviceServiceClient_GetDeviceInfosByZoneIDCompleted);
            this.prvDeviceServiceClient.UpdateDeviceStatusCompleted += new EventHandler<UpdateDeviceStatusCompletedEventArgs>(prvDeviceServiceClient_UpdateDeviceStatusCompleted);
            this.prvDeviceServiceClient.RemoveDeviceCompleted += new EventHandler<RemoveDeviceCompletedEventArgs>(prvDeviceServiceClient_RemoveDeviceCompleted);

        }

        /// <summary>
        /// On success, the selected device is dropped from the list and the selected zone's count
        /// goes down by one, so the zone grid stays in step without a reload.
        /// </summary>
        void prvDeviceServiceClient_RemoveDeviceCompleted(object sender, RemoveDeviceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.prvViewModel.DeviceInfoes.Remove(this.prvViewModel.SelectedDevice);
                    this.prvViewModel.SelectedZone.DeviceCount--;
                }
                else
                {
                    // The enum name of ErrorType is used as the resource key for the message text.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
            uxBusyIndicator.Hide();
        }

        void prvDeviceServiceClient_UpdateDeviceStatusCompleted(object sender, UpdateDeviceStatusCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // UserState carries the status that was requested, since it is passed as the
                    // last argument of UpdateDeviceStatusAsync, so the row is changed only after
                    // the server confirms.
                    this.prvViewModel.SelectedDevice.DevicStatus = (bool)e.UserState;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Only SelectedZone matters here. A non-null zone starts a device fetch answered in the
        /// GetDeviceInfosByZoneID handler, and a null zone empties the device grid at once.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedZone")
            {
                if (prvViewModel.SelectedZone != null)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvDeviceServiceClient.GetDeviceInfosByZoneIDAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedZone.ZoneID);
                }
                else
                {
                    this.prvViewModel.DeviceInfoes = null;
                }
            }
               
        }

        void prvDeviceServiceClient_GetDeviceInfosByZoneIDCompleted(object sender, GetDeviceInfosByZoneIDCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single item whose DeviceID is -1 is read as the service's failure marker
                // rather than as a real device.
                if (e.Result.Count == 1 && e.Result[0].DeviceID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException,null);
                }
                else
                {
                    this.prvViewModel.DeviceInfoes = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError,null);
            }
            uxBusyIndicator.Hide();
        }

        void prvDeviceServiceClient_GetZoneDeviceUsedCountCompleted(object sender, GetZoneDeviceUsedCountCompletedEventArgs e)
        {
            // Cleared first, even when the call fails, so devices of a zone from the old list are
            // not left showing.
            this.prvViewModel.DeviceInfoes = null;
            if (e.Error == null)
            {
                // Same failure convention as the device fetch: a single entry with ZoneID -1 means
                // the fetch failed.
                if (e.Result.Count == 1 && e.Result[0].ZoneID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, null);
                }
                else
                {
                    // This assignment runs the view model's setter, which joins the counts with
                    // the authorized zones and rebuilds Zones.
                    this.prvViewModel.ZoneDeviceUsedCounts = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
            uxBusyIndicator.Hide();
        }

        
        /// <summary>
        /// The group name is the OrganizationID value set by the grouping in DeviceListViewModel,
        /// matched with object.Equals because Name is typed as object. For example, three zones of
        /// a found organization give "Name (3)", and an unmatched group gives "&lt;Not Found&gt;
        /// (3)".
        /// </summary>
        void uxZoneDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            General.OrganizationServiceReference.Organization organization;

            organization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => object.Equals(n.OrganizationID, e.CollectionViewGroup.Name));

            if (organization != null)
            {
                e.HeaderText = GlobalData.XmlConverter.Convert(organization.OrganizationName) + " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
            }
            else
            {
                e.HeaderText = "<Not Found> (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
            }

        }

        /// <summary>
        /// Refreshes the cached Versions data first. The callback treats an empty array as success
        /// and then reloads zone counts, whose handler hides the indicator; any other result hides
        /// it here.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            GlobalClass.AsynchroniousRefreshData(DataType.Versions, n =>
            {
                if (n.Length == 0)
                {
                    prvDeviceServiceClient.GetZoneDeviceUsedCountAsync(GlobalData.CurrentUser.Token);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, null);
                    uxBusyIndicator.Hide();
                }
            });
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new device.
            DeviceWindow frm = new DeviceWindow(null);

            frm.Closed += (s, ee) =>
            {
                DeviceWindow wnd = (DeviceWindow)s;

                if (wnd.DialogResult.HasValue)
                {
                    if (wnd.DialogResult.Value)
                    {
                        // The new row is added only when the grid shows the zone the device was
                        // created in and the list is loaded. The zone's count is raised in any
                        // case.
                        if (this.prvViewModel.SelectedZone != null && this.prvViewModel.SelectedZone.ZoneID == wnd.Device.ZoneID && this.prvViewModel.DeviceInfoes != null)
                        {
                            this.prvViewModel.DeviceInfoes.Add(wnd.DeviceItem);
                        }

                        ZoneCountData zoneCount = this.prvViewModel.ZoneCounts.FirstOrDefault(n => n.ZoneID == wnd.Device.ZoneID);

                        if (zoneCount != null)
                        {
                            zoneCount.DeviceCount++;
                        }
                    }
                }

            };

            frm.Show();

        }

        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedDevice == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem, null);
            }
            else
            {
                // Passing the DeviceID opens the window on the existing device.
                DeviceWindow frm = new DeviceWindow(this.prvViewModel.SelectedDevice.DeviceID);

                frm.Closed += (s, ee) =>
                {
                    DeviceWindow wnd = (DeviceWindow)s;

                    if (wnd.DialogResult.HasValue)
                    {
                        if (wnd.DialogResult.Value)
                        {
                            // If the zone is unchanged, the edited values are copied into the
                            // existing row object. Otherwise the device has moved zones: the old
                            // count drops and the new one rises, and the row leaves this zone's
                            // list. For example, moving from a zone with 5 devices to one with 3
                            // gives 4 and 4.
                            if (this.prvViewModel.SelectedZone.ZoneID == wnd.Device.ZoneID)
                            {
                                DeviceInfo deviceInfo = wnd.DeviceItem;

                                this.prvViewModel.SelectedDevice.DeviceID = deviceInfo.DeviceID;
                                this.prvViewModel.SelectedDevice.DeviceIP = deviceInfo.DeviceIP;
                                this.prvViewModel.SelectedDevice.DeviceName = deviceInfo.DeviceName;
                                this.prvViewModel.SelectedDevice.DevicePort = deviceInfo.DevicePort;
                                this.prvViewModel.SelectedDevice.DeviceTypeName = deviceInfo.DeviceTypeName;
                                this.prvViewModel.SelectedDevice.DevicStatus = deviceInfo.DevicStatus;
                            }
                            else
                            {
                                this.prvViewModel.SelectedZone.DeviceCount--;
                                ZoneCountData zoneCount = this.prvViewModel.ZoneCounts.FirstOrDefault(n => n.ZoneID == wnd.Device.ZoneID);

                                if (zoneCount != null)
                                {
                                    zoneCount.DeviceCount++;
                                }

                                this.prvViewModel.DeviceInfoes.Remove(this.prvViewModel.SelectedDevice);
                            }
                        }
                    }

                };

                frm.Show();
            }
        }

        private void uxActivateButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedDevice == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem, null);
            }
            else
            {
                // The target status is the opposite of the current one. Activating goes straight
                // to the server, while deactivating first asks for a Yes.
                bool state = !this.prvViewModel.SelectedDevice.DevicStatus;

                if (state)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating);
                    // state is passed twice: once as the new status and once as UserState, which
                    // the completion handler writes back to the row.
                    this.prvDeviceServiceClient.UpdateDeviceStatusAsync(GlobalData.CurrentUser.Token, this.prvViewModel.SelectedDevice.DeviceID, state, state);
                }
                else
                {

                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmDeactive, TextResource.Resources.Warning,MessageBoxButtons.YesNo, r =>
                    {
                        if (r == DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Updating);
                            this.prvDeviceServiceClient.UpdateDeviceStatusAsync(GlobalData.CurrentUser.Token, this.prvViewModel.SelectedDevice.DeviceID, state, state);
                        }
                    });
                    
                }
            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedDevice == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem, null);
            }
            else
            {
                // Removal is sent only after the user answers Yes; the list and count change
                // later, in the RemoveDevice handler.
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning,MessageBoxButtons.YesNo, r =>
                {
                    if (r == DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.Deleting);
                        this.prvDeviceServiceClient.RemoveDeviceAsync(GlobalData.CurrentUser.Token, this.prvViewModel.SelectedDevice.DeviceID);
                    }
                });
            }

        }

        private void uxSettingButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxDeviceDataGrid.SelectedItems.Count > 0)
            {
                DeviceInfo selectedItem = uxDeviceDataGrid.SelectedItem as DeviceInfo;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem, null);
            }
        }

        private void uxSendPersonelButton_Click(object sender, RoutedEventArgs e)
        {


        }

        private void uxRetrievedPersonelButton_Click(object sender, RoutedEventArgs e)
        {
            new RetrievedPersonelWindow().Show();
           
        }

        private void uxRemovePersonelButton_Click(object sender, RoutedEventArgs e)
        {


        }

        /// <summary>
        /// No initial load happens while the user is logging off; otherwise zone counts are
        /// fetched, which starts the load chain.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (GlobalData.IsLoggingOff == false)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                this.prvDeviceServiceClient.GetZoneDeviceUsedCountAsync(GlobalData.CurrentUser.Token);
            }
        }
    }

    /// <summary>
    /// Holds the state shared by the list's grids and handlers; SelectedZone changes are watched by
    /// DeviceList to load devices.
    /// </summary>
    public class DeviceListViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Typed as object because it holds either a grouped PagedCollectionView or the plain
        /// ZoneCounts list, depending on role.
        /// </summary>
        public object Zones
        {
            get { return GetValue<object>("Zones"); }
            set { SetValue("Zones", value); }
        }

        public ZoneCountData SelectedZone
        {
            get { return GetValue<ZoneCountData>("SelectedZone"); }
            set { SetValue("SelectedZone", value); }
        }

        public ObservableCollection<General.DeviceServiceReference.DeviceInfo> DeviceInfoes
        {
            get { return GetValue<ObservableCollection<General.DeviceServiceReference.DeviceInfo>>("DeviceInfoes"); }
            set { SetValue("DeviceInfoes", value); }
        }

        public General.DeviceServiceReference.DeviceInfo SelectedDevice
        {
            get { return GetValue<General.DeviceServiceReference.DeviceInfo>("SelectedDevice"); }
            set { SetValue("SelectedDevice", value); }
        }

        /// <summary>
        /// Rebuilt only by the ZoneDeviceUsedCounts setter; the add and edit handlers then change
        /// DeviceCount on its items directly.
        /// </summary>
        public List<ZoneCountData> ZoneCounts { get; private set; }

        /// <summary>
        /// Write-only. Assigning null makes Join throw, which is why callers pass only a successful
        /// result.
        /// </summary>
        public ObservableCollection<General.DeviceServiceReference.ZoneDeviceUsedCount> ZoneDeviceUsedCounts
        {
            set
            {
                // This is an inner join on ZoneID, where m is a count row and n an authorized
                // zone. Zones missing from either side are left out: counts for zones 1, 2 and 5
                // with authorized zones 1 and 2 yield two entries.
                this.ZoneCounts = value.Join(GlobalData.AuthorizedZones, n => n.ZoneID, m => m.ZoneID, (m,n) => new ZoneCountData{
                     ZoneName = GlobalData.XmlConverter.Convert(n.ZoneName),
                     ZoneID = n.ZoneID,
                     DeviceCount = m.Count,
                     OrganizationID = n.OrganizationID
                }).ToList();

                // Roles above 3 get zones grouped by OrganizationID, labelled by
                // uxZoneDataGrid_GroupHeaderRequest; other roles get a flat list.
                if (GlobalData.CurrentUser.RoleID > 3)
                {
                    System.Windows.Data.PagedCollectionView source = new System.Windows.Data.PagedCollectionView(this.ZoneCounts);
                    source.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("OrganizationID"));
                    this.Zones = source;
                }
                else
                {
                    this.Zones = this.ZoneCounts;
                }
                
            }
        }
    }

    /// <summary>
    /// One row of the zone grid. DeviceCount starts from the server count and is then adjusted
    /// locally by the add, edit and remove handlers.
    /// </summary>
    public class ZoneCountData : NotifyPropertyChangedBase
    {
        public string ZoneName
        {
            get { return GetValue<string>("ZoneName"); }
            set { SetValue("ZoneName", value); }
        }

        public int ZoneID
        {
            get { return GetValue<int>("ZoneID"); }
            set { SetValue("ZoneID", value); }
        }

        public int DeviceCount
        {
            get { return GetValue<int>("DeviceCount"); }
            set { SetValue("DeviceCount", value); }
        }

        public byte OrganizationID
        {
            get { return GetValue<byte>("OrganizationID"); }
            set { SetValue("OrganizationID", value); }
        }
    }


}
