/*
 * Provides the dialog for adding a new device or editing an existing one, talking to the device
 * service asynchronously through a socket client whose completion events drive the flow. In add
 * mode, Loaded fetches groups, whose reply fetches device types; in edit mode, groups come from
 * the caller and Loaded fetches types directly. Choosing a device type (by the user, or by the
 * type reply in edit mode) fetches that type's parameters. Save then sends an add or edit request,
 * and a successful reply closes the dialog with true. All bound state lives in DeviceWinViewModel,
 * whose properties are kept in named slots of Solmevel.DataEntity.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.DeviceConsole.UI {
    
    
    public partial class DeviceWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Bound view model; its SelectedDeviceType changes are watched by
        /// prvViewModel_PropertyChanged to load that type's parameters.
        /// </summary>
        private DeviceWinViewModel prvViewModel;

        /// <summary>
        /// Service client built once per window; every request's reply arrives through one of the
        /// Completed events wired in the constructor.
        /// </summary>
        private Minolin.DeviceConsole.ClientSocket.ClientSocketClass prvClientSocket;

        /// <summary>
        /// Null means add mode. Non-null means edit mode; this is the object that receives the
        /// saved values and that GetDevice returns.
        /// </summary>
        private Minolin.DeviceConsole.ClientSocket.Device prvDevice;

        public DeviceWindow() {
            this.InitializeComponent();
            // The service address comes from application settings, and the binding options come
            // from App.
            prvClientSocket = new Minolin.DeviceConsole.ClientSocket.ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new DeviceWinViewModel();
            // Subscribed before any property is set here; the handler reacts only to
            // SelectedDeviceType, so the assignments below do not trigger requests.
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            // A list of the system's time zones; the device's own time zone is later matched
            // against it by DisplayName.
            prvViewModel.TimeZones = System.TimeZoneInfo.GetSystemTimeZones().ToList();

            prvClientSocket.GetDeviceTypeParametersCompleted += prvClientSocket_GetDeviceTypeParametersCompleted;
            prvClientSocket.AddDeviceCompleted += prvClientSocketClass_AddDeviceCompleted;
            prvClientSocket.GetGroupCompleted += prvClientSocketClass_GetGroupCompleted;
            prvClientSocket.GetDeviceTypeCompleted += prvClientSocketClass_GetDeviceTypeCompleted;
            prvClientSocket.EditDeviceCompleted += prvClientSocketClass_EditDeviceCompleted;

            Loaded += DeviceWindow_Loaded;
            // Default for a new device. The editing constructor runs this constructor first and
            // then overwrites the flag with the device's value.
            prvViewModel.RealTimeTraffic = true;
        }


        /// <summary>
        /// Chains to the parameterless constructor, so the client, view model and event handlers
        /// exist before device data is copied. Passing a null device gives add mode, and the groups
        /// argument is then unused because Loaded requests groups from the service.
        /// </summary>
        public DeviceWindow(Minolin.DeviceConsole.ClientSocket.Device device, List<Minolin.DeviceConsole.ClientSocket.Group> groups) :
            this() {
            prvDevice = device;
            if (prvDevice != null) {
                prvViewModel.UpdatedDeviceTimePeriodically = prvDevice.UpdatedDeviceTimePeriodically;
                prvViewModel.DeviceName = prvDevice.Name;
                prvViewModel.DviceCustomID = prvDevice.DeviceCustomID;
                // A provisional list that labels each entry with its PlugInParameterID and leaves
                // ID at its default; the parameter reply replaces it with entries carrying real
                // IDs and descriptions.
                prvViewModel.Parameters = prvDevice.Parameters.Select(n => new DeviceParameterDataView {
                    Parameter = n.PlugInParameterID.ToString(), Value = n.Value
                }).ToObservableCollection();
                // The group tree is built from the caller's list using the "SubGroups" property
                // for children, with no per-node callback; InitializeGroup is applied afterwards
                // by the scan.
                prvViewModel.Groups = ItemTreeEntity.ConvertToItemTree<Minolin.DeviceConsole.ClientSocket.Group>(null, groups, "SubGroups", null).ToObservableCollection();
                prvViewModel.RealTimeTraffic = device.RealTimeTraffic;
                // The scan fills each node's ID and name, and it selects and expands the path to
                // the device's current group.
                ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, InitializeGroup);
            }
        }

        /// <summary>
        /// The busy indicator shown here stays up through any chained requests and is hidden by the
        /// handler of the last successful reply, or by an error handler.
        /// </summary>
        private void DeviceWindow_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            uxBusyIndicator.Show();
            if (prvDevice == null) {
                // Add mode: the group reply chains on to the device-type request, so groups are in
                // place before types arrive.
                prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
            }
            else {
                prvClientSocket.GetDeviceTypeAsync(App.Token, null, null);
                // The time-zone checkbox starts checked only when the device already has a time
                // zone.
                prvViewModel.HaveTimeZone = prvDevice?.TimeZone != null;
                // Matched by DisplayName so that the selection is an entry of the TimeZones list;
                // with no time zone or no match, it is null.
                prvViewModel.SeletcedTimeZone = prvViewModel.TimeZones.FirstOrDefault(n => n.DisplayName ==prvDevice?.TimeZone?.DisplayName);
            }
            // Assigned after the requests are started; the replies update the view model, which
            // the bindings then show.
            DataContext = prvViewModel;
        }


        /// <summary>
        /// Picking a type, whether the user does it or GetDeviceTypeCompleted does in edit mode,
        /// requests that type's parameter definitions. A null selection sends no request, so the
        /// current parameter list stays.
        /// </summary>
        private void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            var DeviceWinVM = sender as DeviceWinViewModel;
            if (e.PropertyName == nameof(DeviceWinVM.SelectedDeviceType)) {
                if (DeviceWinVM.SelectedDeviceType != null) {
                    uxBusyIndicator.Show();
                    prvClientSocket.GetDeviceTypeParametersAsync(App.Token, DeviceWinVM.SelectedDeviceType.ID, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the parameter grid from the type's parameter definitions. When editing, it
        /// keeps the device's stored values; when adding, it uses each definition's default.
        /// </summary>
        private void prvClientSocket_GetDeviceTypeParametersCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetDeviceTypeParametersCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Minolin.DeviceConsole.ClientSocket.Result.Success) {
                    if (prvDevice != null) {
                        // Each definition is matched to the device's parameters by
                        // PlugInParameterID, and a definition with no stored value gets "".
                        // Example: definitions with IDs 3 and 5, and a device holding only 3 =
                        // "abc", give rows 3 → "abc" and 5 → "".
                        prvViewModel.Parameters =
                            e.Parameters.Select(
                                p =>
                                    new DeviceParameterDataView {
                                        ID = p.ID,
                                        Parameter = p.Description,
                                        Value = prvDevice.Parameters.FirstOrDefault(dp => dp.PlugInParameterID == p.ID) !=
                                                null
                                            ? prvDevice.Parameters.FirstOrDefault(
                                                    dp => dp.PlugInParameterID == p.ID)
                                                .Value
                                            : ""
                                    }).ToObservableCollection();
                    } else {
                        prvViewModel.Parameters =
                            e.Parameters.Select(
                                p =>
                                    new DeviceParameterDataView {
                                        ID = p.ID,
                                        Parameter = p.Description,
                                        Value = p.DefaultValue
                                    }).ToObservableCollection();
                    }
                    uxBusyIndicator.Hide();
                }
                else {
                    // A service-side failure is shown with the message mapped from the result
                    // code, and the dialog is then closed with false, because the form cannot be
                    // filled without the parameters.
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result),
                        Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                        Presentation.Controls.MessageBoxFaButtons.OK,
                        Presentation.Controls.MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                    // Setting DialogResult throws when the window was not opened with ShowDialog;
                    // the empty catch keeps the handler from failing in that case.
                    try {
                        DialogResult = false;
                    } catch {
                    }
                }
            }
            else {
                // Error is set when the call itself failed (for example, on the connection), as
                // opposed to the service returning a non-success result.
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
                try {
                    DialogResult = false;
                } catch {
                }
            }
        }

        /// <summary>
        /// Closes the dialog with true once the service accepts the new device. On failure the
        /// message is shown and the window stays open, so the user can correct the data and save
        /// again.
        /// </summary>
        private void prvClientSocketClass_AddDeviceCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.AddDeviceCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Minolin.DeviceConsole.ClientSocket.Result.Success) {
                    uxBusyIndicator.Hide();
                    try {
                        DialogResult = true;
                    } catch {
                    }
                }
                else {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result),
                        Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                        Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                        Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// The edited Device was passed as the request's user state, so the reply can copy the
        /// saved values back onto prvDevice. The caller then sees them through GetDevice without a
        /// reload.
        /// </summary>
        private void prvClientSocketClass_EditDeviceCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.EditDeviceCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.Result == Minolin.DeviceConsole.ClientSocket.Result.Success) {
                    var dev = e.UserState as Minolin.DeviceConsole.ClientSocket.Device;
                    prvDevice.GroupID = dev.GroupID;
                    prvDevice.Name = dev.Name;
                    prvDevice.Parameters = dev.Parameters;
                    prvDevice.Status = dev.Status;
                    prvDevice.TypeID = dev.TypeID;
                    prvDevice.DeviceCustomID = dev.DeviceCustomID;
                    prvDevice.DeviceSerial = dev.DeviceSerial;
                    prvDevice.RealTimeTraffic = dev.RealTimeTraffic;
                    uxBusyIndicator.Hide();
                    // Set only after prvDevice has been updated, so a caller reading GetDevice
                    // after the dialog closes gets the new values.
                    DialogResult = true;
                }
                else {
                    // On failure prvDevice is left unchanged and the window stays open for another
                    // attempt.
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result),
                        Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                        Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                        Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                }
            }
            else {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Fills the type list. In edit mode it also selects the device's current type, which
        /// through the PropertyChanged handler starts the parameter request and shows the busy
        /// indicator again.
        /// </summary>
        private void prvClientSocketClass_GetDeviceTypeCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetDeviceTypeCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.ReturnedValue == Minolin.DeviceConsole.ClientSocket.Result.Success) {
                    prvViewModel.DeviceTypes = e.DeviceTypes.ToObservableCollection();
                    if (prvDevice != null) {
                        // FirstOrDefault yields null when the device's TypeID is not in the
                        // returned list; no parameter request follows in that case.
                        prvViewModel.SelectedDeviceType = prvViewModel.DeviceTypes.FirstOrDefault(n => n.ID == prvDevice.TypeID);
                    }
                    uxBusyIndicator.Hide();
                }
                else {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue),
                        Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                        Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                        Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    // Without device types nothing can be saved, so a failure closes the dialog
                    // with false.
                    uxBusyIndicator.Hide();
                    try {
                        DialogResult = false;
                    } catch {
                    }
                }
            }
            else {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
                try {
                    DialogResult = false;
                } catch {
                }
            }
        }

        /// <summary>
        /// Add mode only: builds the group tree and then chains the device-type request. The busy
        /// indicator therefore stays shown until GetDeviceTypeCompleted hides it.
        /// </summary>
        private void prvClientSocketClass_GetGroupCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.GetGroupCompletedEventArgs e) {
            if (e.Error == null) {
                if (e.ReturnedValue == Minolin.DeviceConsole.ClientSocket.Result.Success) {
                    // Unlike the editing constructor, InitializeGroup is passed here to the
                    // conversion as well as to the scan that follows.
                    prvViewModel.Groups = ItemTreeEntity.ConvertToItemTree<Minolin.DeviceConsole.ClientSocket.Group>(null, e.Groups, "SubGroups",InitializeGroup).ToObservableCollection();
                    ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, InitializeGroup);
                    prvClientSocket.GetDeviceTypeAsync(App.Token, null, null);
                }
                else {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue),
                        Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                        Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                        Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                    uxBusyIndicator.Hide();
                    try {
                        DialogResult = false;
                    } catch {
                    }
                }
            }
            else {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Error,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                uxBusyIndicator.Hide();
                try {
                    DialogResult = false;
                } catch {
                }
            }
        }

        /// <summary>
        /// Saving needs a non-empty name and a selected type; otherwise a warning is shown and
        /// nothing is sent.
        /// </summary>
        private void uxSaveButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(prvViewModel.DeviceName) && prvViewModel.SelectedDeviceType != null) {
                // A fresh Device is built from the form. Without a selected group, GroupID is
                // null; parameters carry the ID set by the parameter reply, paired with the edited
                // value.
                var dev = new Minolin.DeviceConsole.ClientSocket.Device() {
                    GroupID = prvViewModel.SelectedGroup == null ? null : prvViewModel.SelectedGroup.ObjectID,
                    DeviceCustomID = prvViewModel.DviceCustomID <= 0 ? default(int?) : prvViewModel.DviceCustomID,
                    Name = prvViewModel.DeviceName,
                    Parameters = prvViewModel.Parameters.Select(n => new Minolin.DeviceConsole.ClientSocket.DeviceParameter {
                        PlugInParameterID = n.ID,
                        Value = n.Value
                    }).ToList(),
                    TypeID = prvViewModel.SelectedDeviceType.ID,
                    RealTimeTraffic = prvViewModel.RealTimeTraffic,
                    UpdatedDeviceTimePeriodically = prvViewModel.UpdatedDeviceTimePeriodically
                };
                // When the checkbox is off, the new Device keeps its default TimeZone.
                if (prvViewModel.HaveTimeZone) {
                    dev.TimeZone = prvViewModel.SeletcedTimeZone;
                }
                uxBusyIndicator.Show();
                // Editing keeps the existing status and passes the old device, the new one, and
                // the new one again as user state, which EditDeviceCompleted reads back. Adding
                // always creates the device enabled.
                if (prvDevice != null) {
                    dev.Status = prvDevice.Status;
                    prvClientSocket.EditDeviceAsync(App.Token, prvDevice, dev, dev);
                }
                else {
                    dev.Status = true;
                    prvClientSocket.AddDeviceAsync(App.Token, dev, null);
                }
            }
            else {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, 
                    Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Information,
                    Minolin.Presentation.Controls.MessageBoxFaButtons.OK,
                    Minolin.Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Closes without saving; the try/catch covers a window that was not shown as a dialog.
        /// </summary>
        private void uxCancelButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                DialogResult = false;
            } catch {
            }
        }

        /// <summary>
        /// In add mode this stays null after a successful save, because AddDeviceCompleted never
        /// assigns prvDevice.
        /// </summary>
        public Minolin.DeviceConsole.ClientSocket.Device GetDevice() {
            return prvDevice;
        }

        /// <summary>
        /// Called per tree node with the source Group; the cast assumes every node comes from a
        /// Group. In edit mode it selects the node whose ID equals the device's GroupID, then walks
        /// Parentnode up to the root, expanding each ancestor so the selection is visible.
        /// </summary>
        private void InitializeGroup(object objectvalue,ItemTreeEntity item) {
            var obj = (Minolin.DeviceConsole.ClientSocket.Group) objectvalue;
            item.ObjectID = obj.ID;
            item.NameNode = obj.Name;
            if (prvDevice != null) {
                if (prvDevice.GroupID == obj.ID) {
                    prvViewModel.SelectedGroup = item;
                    item.IsSelected = true;
                    var parent = item.Parentnode;
                    while (parent != null) {
                        parent.IsExpended = true;
                        parent = parent?.Parentnode;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The dialog's bindable state. Each property reads and writes a slot in DataEntity under the
    /// string key given, so a getter and its setter must use the same key.
    /// </summary>
    public class DeviceWinViewModel : Solmevel.DataEntity {

        /// <summary>
        /// Nullable; on save, any value of 0 or less becomes null, while a null value stays null
        /// because the lifted comparison null &lt;= 0 is false.
        /// </summary>
        public int? DviceCustomID {
            get { return GetValue<int?>("DviceCustomID"); }
            set { SetValue("DviceCustomID", value); }
        }
        
        public string DeviceName {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue("DeviceName", value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.DeviceConsole.ClientSocket.DeviceType> DeviceTypes {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<Minolin.DeviceConsole.ClientSocket.DeviceType>>("DeviceTypes"); }
            set { SetValue("DeviceTypes", value); }
        }

        /// <summary>
        /// Replaced as a whole by the parameter reply each time the selected type changes, so
        /// values typed for one type are not carried over to another.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DeviceParameterDataView> Parameters {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<DeviceParameterDataView>>("Parameters"); }
            set { SetValue("Parameters", value); }
        }
        /// <summary>
        /// Root nodes of the group tree; nested groups hang off these nodes.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> Groups {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>>("Groups"); }
            set { SetValue("Groups", value); }
        }

        public List<TimeZoneInfo> TimeZones {
            get { return GetValue<List<TimeZoneInfo>>("TimeZones"); }
            set { SetValue("TimeZones", value); }
        }

        /// <summary>
        /// Set by the tree selection or by InitializeGroup; its ObjectID becomes the saved GroupID.
        /// </summary>
        public ItemTreeEntity SelectedGroup {
            get { return GetValue<ItemTreeEntity>("SelectedGroup"); }
            set { SetValue("SelectedGroup", value); }
        }
        
        /// <summary>
        /// The property the window watches: each non-null assignment loads parameters for the new
        /// type.
        /// </summary>
        public Minolin.DeviceConsole.ClientSocket.DeviceType SelectedDeviceType {
            get { return GetValue<Minolin.DeviceConsole.ClientSocket.DeviceType>("SelectedDeviceType"); }
            set { SetValue("SelectedDeviceType", value); }
        }

        /// <summary>
        /// Controls whether SeletcedTimeZone is written to the device on save.
        /// </summary>
        public bool HaveTimeZone {
            get { return GetValue<bool>("HaveTimeZone"); }
            set { SetValue("HaveTimeZone", value); }
        }
        
        public TimeZoneInfo SeletcedTimeZone {
            get { return GetValue<TimeZoneInfo>("SeletcedTimeZone"); }
            set { SetValue("SeletcedTimeZone", value); }
        }
        
        
        public bool RealTimeTraffic {
            get { return GetValue<bool>("RealTimeTraffic"); }
            set { SetValue("RealTimeTraffic", value); }
        }

        public bool UpdatedDeviceTimePeriodically {
            get { return GetValue<bool>("UpdatedDeviceTimePeriodically"); }
            set { SetValue("UpdatedDeviceTimePeriodically", value); }
        }
    }

    /// <summary>
    /// One row of the parameter grid, with a description label and an editable value.
    /// </summary>
    public class DeviceParameterDataView : Solmevel.DataEntity {
        /// <summary>
        /// A plain field outside the DataEntity slots; it holds the PlugInParameterID sent back on
        /// save.
        /// </summary>
        public int ID;
        public string Parameter {
            get { return GetValue<string>("Parameter"); }
            set { SetValue("Parameter", value); }
        }
        public string Value {
            get { return GetValue<string>("Value"); }
            set { SetValue("Value", value); }
        }
    }
}
#pragma warning restore 1591
