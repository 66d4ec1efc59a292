/*
 * Runs a device list screen that loads device types from the server, searches devices by optional
 * name, IP and type filters, removes devices, and loads the item list of whichever device is
 * selected. DeviceListControl sends each request as an asynchronous ClientSocketClass call and
 * handles the reply in a matching Completed handler that writes into DeviceSearchViewModel, the
 * control's DataContext. Every request shows uxBusyIndicator first, and every Completed handler
 * hides it before doing anything else. The view model stores values by property-name keys, and its
 * change notifications drive loading a device's items.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for DeviceListControl.xaml
    /// </summary>
    public partial class DeviceListControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor and kept for the control's lifetime, so the four
        /// Completed subscriptions made there stay in place when uxResetButton_Click replaces the
        /// view model.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Swapped for a new instance on reset; each replacement needs both the PropertyChanged
        /// subscription and the DataContext assignment, or selection would stop loading items and
        /// the bindings would keep showing the old instance.
        /// </summary>
        DeviceSearchViewModel prvViewModel;

        public DeviceListControl()
        {
            InitializeComponent();
            // The Completed handlers are attached before any request is sent, so the device-types
            // reply started at the end of the constructor cannot arrive unhandled.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new DeviceSearchViewModel();
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            DataContext = prvViewModel;
            prvClientSocket.GetDeviceTypesCompleted += prvClientSocket_GetDeviceTypesCompleted;
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.RemoveDeviceCompleted += prvClientSocket_RemoveDeviceCompleted;
            prvClientSocket.GetDeviceItemsCompleted += prvClientSocket_GetDeviceItemsCompleted;

            // The indicator is shown just before the first request;
            // prvClientSocket_GetDeviceTypesCompleted hides it whether the call succeeds, is
            // refused, or fails.
            uxBusyIndicator.Show();
            prvClientSocket.GetDeviceTypesAsync(App.Token);
        }


        /// <summary>
        /// Only changes to SelectedDevice matter here; a non-null selection starts loading that
        /// device's items. Clearing the selection sends nothing, so Items keeps the last device's
        /// list.
        /// </summary>
        private void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedDevice")
            {
                if (prvViewModel.SelectedDevice != null)
                {
                    uxBusyIndicator.Show();
                    prvClientSocket.GetDeviceItemsAsync(App.Token, prvViewModel.SelectedDevice.ID);
                }
            }
        }

        /// <summary>
        /// Three outcomes are handled: with no error and Result.Done, the items go to the view
        /// model; any other Result is turned into a message by App.GetMessage; a transport error is
        /// logged and a generic message is shown.
        /// </summary>
        void prvClientSocket_GetDeviceItemsCompleted(object sender, ClientSocketClass.GetDeviceItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                    prvViewModel.Items = e.Items;
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetDeviceItems", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// The Device removed on success is the one taken from e.UserState, not from
        /// SelectedDevice, so a selection changed while the request was in flight does not affect
        /// which row is removed.
        /// </summary>
        void prvClientSocket_RemoveDeviceCompleted(object sender, ClientSocketClass.RemoveDeviceCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                    prvViewModel.Devices.Remove((Device)e.UserState);
                else if (e.Result == Result.OldData)
                {
                    // Result.OldData means the server kept the device. If the user answers Yes,
                    // the matching row is updated in place with e.Device's name, IP, port and
                    // type, so the list shows the server's data without a new search.
                    if (ExMessageBoxWpf.ShowMessageBox(this, "در حین عملیات شما، کاربر دیگری دستگاه مورد نظر را ویرایش نمود.آیا می خواهید آخرین تغییرات را دریافت نمایید؟", "", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        // First throws InvalidOperationException if no device in Devices has
                        // e.Device.ID, so that row must still be in the list.
                        var Detested = prvViewModel.Devices.First(n => n.ID == e.Device.ID);
                        Detested.Name = e.Device.Name;
                        Detested.IP = e.Device.IP;
                        Detested.Port = e.Device.Port;
                        Detested.DeviceType.Name = e.Device.DeviceType.Name;
                        Detested.DeviceType.ID = e.Device.DeviceType.ID;
                    }
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RemoveDevice", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    // The device list is replaced and Items is cleared, because the items shown
                    // belonged to a device from the previous result set.
                    prvViewModel.Devices = e.Devices.ToObservableCollection();
                    prvViewModel.Items = null;
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetDevices", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        void prvClientSocket_GetDeviceTypesCompleted(object sender, ClientSocketClass.GetDeviceTypesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                    prvViewModel.DeviceTypes = e.DeviceTypes.ToObservableCollection();
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetDeviceTypes", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// The dialog's result is not used, and the list is not changed; a new device shows up only
        /// after the next search.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            bool? b = new DeviceWindow(null).ShowDialog();
        }

        /// <summary>
        /// Editing reuses DeviceWindow. On a true dialog result, the chosen values are copied into
        /// the selected Device in place rather than by searching again.
        /// </summary>
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedDevice != null)
            {
                var w = new DeviceWindow(prvViewModel.SelectedDevice);
                w.Title = "ویرایش دستگاه";
                bool? b = w.ShowDialog();
                if (b == true)
                {
                    prvViewModel.SelectedDevice.DeviceType.Name = w.ViewModel.SelectedDeviceType.Name;
                    prvViewModel.SelectedDevice.DeviceType.ID = w.ViewModel.SelectedDeviceType.ID;
                    prvViewModel.SelectedDevice.Name = w.ViewModel.DeviceName;
                    // IP and Port are nullable here, and .Value requires both to hold values
                    // whenever the dialog returns true.
                    prvViewModel.SelectedDevice.IP = w.ViewModel.IP.Value;
                    prvViewModel.SelectedDevice.Port = w.ViewModel.Port.Value;
                    prvViewModel.SelectedDevice.IsLocalDevice = w.ViewModel.IsLocal;
                }
            }
            else
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا دستگاهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

        }

        /// <summary>
        /// After the user confirms, the selected device is passed both by ref and as the final
        /// argument; the Completed handler reads it back from e.UserState.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedDevice != null)
            {
                if (ExMessageBoxWpf.ShowMessageBox(this, "آیا از حذف دستگاه اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    var Device = prvViewModel.SelectedDevice;
                    prvClientSocket.RemoveDeviceAsync(App.Token, ref Device, Device);
                }
            }
            else
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا دستگاهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }

        /// <summary>
        /// Each filter applies only when its check box is ticked. The checks run in order (name
        /// condition, name text, IP, type), and the first failure shows a warning and returns
        /// before any request is sent. Filters that are unticked stay null, as do the two arguments
        /// passed as defaults.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            int? DeviceTypeID = null;
            string DeviceName = null;
            string IP = null;

            // DeviceNameComboBox starts at -1 from the view model constructor, meaning no match
            // condition has been picked yet.
            if (prvViewModel.DeviceNameCheckBox && prvViewModel.DeviceNameComboBox < 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا شرط مربوط به جستجوی نام دستگاه را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            // A name made only of spaces counts as missing, though a name that passes is sent
            // untrimmed.
            if (prvViewModel.DeviceNameCheckBox && (prvViewModel.DeviceName == null || prvViewModel.DeviceName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام دستگاه را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }

            if (prvViewModel.DeviceNameCheckBox && prvViewModel.DeviceNameComboBox >= 0 && prvViewModel.DeviceName != null)
            {
                // The combo index selects where % markers go. For the name "ab": 0 gives "%ab%", 1
                // gives "ab%", and 2 gives "%ab". Any index above 2 leaves DeviceName null, so no
                // name filter is sent.
                switch (prvViewModel.DeviceNameComboBox)
                {
                    case 0:
                        DeviceName = "%" + prvViewModel.DeviceName + "%";
                        break;
                    case 1:
                        DeviceName = prvViewModel.DeviceName + "%";
                        break;
                    case 2:
                        DeviceName = "%" + prvViewModel.DeviceName;
                        break;
                }
            }

            // As with the name, the IP is checked after trimming but sent exactly as typed.
            if (prvViewModel.IPCheckBox && (prvViewModel.IP == null || prvViewModel.IP.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره آی پی را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.IPCheckBox && (prvViewModel.IP != null))
            {
                IP = prvViewModel.IP;
            }

            if (prvViewModel.DeviceTypeCheckBox && prvViewModel.SelectedDeviceType == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا نوع دستگاه را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.DeviceTypeCheckBox && prvViewModel.SelectedDeviceType != null)
            {
                DeviceTypeID = prvViewModel.SelectedDeviceType.ID;
            }

            uxBusyIndicator.Show();
            prvClientSocket.GetDevicesAsync(App.Token, DeviceName, default(byte?), DeviceTypeID, IP, default(bool?));
        }

        /// <summary>
        /// Pressing Enter runs the same validation and search as a click; the null arguments are
        /// fine because uxSearchButton_Click never reads them.
        /// </summary>
        private void uxSearchButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                uxSearchButton_Click(null, null);
        }

        /// <summary>
        /// Reset builds a new view model, which clears every filter, selection, device list and
        /// item list, and then reloads device types to fill its empty DeviceTypes.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel = new DeviceSearchViewModel();
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            DataContext = prvViewModel;

            uxBusyIndicator.Show();
            prvClientSocket.GetDeviceTypesAsync(App.Token);
        }


    }

    /// <summary>
    /// Each property stores its value through DataEntity's GetValue/SetValue under a string key
    /// equal to the property name. prvViewModel_PropertyChanged compares against the literal
    /// "SelectedDevice", so that key and the property name must stay in step.
    /// </summary>
    public class DeviceSearchViewModel : DataEntity
    {
        /// <summary>
        /// -1 marks the name condition as unchosen, and the search validation rejects that value
        /// when the name filter is ticked.
        /// </summary>
        public DeviceSearchViewModel()
        {
            DeviceNameComboBox = -1;
            SelectedDeviceType = null;
        }

        public ObservableCollection<Device> Devices
        {
            get { return GetValue<ObservableCollection<Device>>("Devices"); }
            set { SetValue("Devices", value); }
        }

        public Device SelectedDevice
        {
            get { return GetValue<Device>("SelectedDevice"); }
            set { SetValue("SelectedDevice", value); }
        }

        public bool DeviceTypeCheckBox
        {
            get { return GetValue<bool>("DeviceTypeCheckBox"); }
            set { SetValue("DeviceTypeCheckBox", value); }
        }

        public ObservableCollection<DeviceType> DeviceTypes
        {
            get { return GetValue<ObservableCollection<DeviceType>>("DeviceTypes"); }
            set { SetValue("DeviceTypes", value); }
        }

        public DeviceType SelectedDeviceType
        {
            get { return GetValue<DeviceType>("SelectedDeviceType"); }
            set { SetValue("SelectedDeviceType", value); }
        }

        public bool DeviceNameCheckBox
        {
            get { return GetValue<bool>("DeviceNameCheckBox"); }
            set { SetValue("DeviceNameCheckBox", value); }
        }

        /// <summary>
        /// Holds the combo box index: 0 is contains, 1 is starts with, 2 is ends with, and -1 is
        /// none, matching the switch in uxSearchButton_Click.
        /// </summary>
        public int DeviceNameComboBox
        {
            get { return GetValue<int>("DeviceNameComboBox"); }
            set { SetValue("DeviceNameComboBox", value); }
        }

        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue("DeviceName", value); }
        }

        public bool IPCheckBox
        {
            get { return GetValue<bool>("IPCheckBox"); }
            set { SetValue("IPCheckBox", value); }
        }

        public string IP
        {
            get { return GetValue<string>("IP"); }
            set { SetValue("IP", value); }
        }

        /// <summary>
        /// Set to null after each successful search and filled from GetDeviceItems replies for the
        /// selected device.
        /// </summary>
        public List<Item> Items
        {
            get { return GetValue<List<Item>>("Items"); }
            set { SetValue("Items", value); }
        }
    }

}
