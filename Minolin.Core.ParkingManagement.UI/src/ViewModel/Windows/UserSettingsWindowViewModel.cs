/*
 * Backs a user settings dialog that lets the user pick a parking, its entry and exit doors, the
 * relay and monitor devices on those doors, a LAN POS plug-in and connection fields, and then
 * saves them to UserSettings.Instanse. The constructor starts an async load of parkings and POS
 * plug-ins and fills in the saved choices. Each selection change goes through OnPropertyChanged,
 * which rebuilds the dependent door or device lists and re-selects the saved item in them. The
 * command bound to ButtonCommand runs Ok, which writes every selection back, saves, and raises
 * Close.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows
{
    [SerializationAttribute(SerializationType.Json)]
    public class UserSettingsWindowViewModel : DataEntity
    {
        /// <summary>
        /// UpdateList is async void, so the constructor returns before the parking request
        /// finishes; lists and selections fill in later and reach the view through change
        /// notifications.
        /// </summary>
        public UserSettingsWindowViewModel()
        {
            UpdateList();

            ButtonCommand = new RelayCommand(Ok);
        }

        /// <summary>
        /// Raised only by Ok, with a null sender and a DialogEventArgs built from true.
        /// </summary>
        public event global::System.EventHandler<DialogEventArgs> Close;

        [IgnoreSavingAttribute]
        public ICommand ButtonCommand { get; private set; }

        /// <summary>
        /// Like most properties below, the setter calls SetValue only when the new value differs
        /// from the current one by !=, which for these reference types compares references, not
        /// contents.
        /// </summary>
        public string ComPort
        {
            get => GetValue<string>();
            set
            {
                if (value != ComPort)
                {
                    SetValue(value);
                }
            }
        }

        public string BaudRate
        {
            get => GetValue<string>();
            set
            {
                if (value != BaudRate)
                {
                    SetValue(value);
                }
            }
        }

        public string PosPort
        {
            get => GetValue<string>();
            set
            {
                if (value != PosPort)
                {
                    SetValue(value);
                }
            }
        }

        public string PosIP
        {
            get => GetValue<string>();
            set
            {
                if (value != PosIP)
                {
                    SetValue(value);
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours this setter has no equality check; UpdateList loads a null saved
        /// value as false.
        /// </summary>
        public bool RegisterAutoLog { get => GetValue<bool>(); set => SetValue(value); }

        public Parking SelectedParking
        {
            get => GetValue<Parking>();
            set
            {
                if (value != SelectedParking)
                {
                    SetValue(value);
                }
            }
        }

        public ParkingDoor SelectedEnterDoor
        {
            get => GetValue<ParkingDoor>();
            set
            {
                if (value != SelectedEnterDoor)
                {
                    SetValue(value);
                }
            }
        }

        public ParkingDoor SelectedExitDoor
        {
            get => GetValue<ParkingDoor>();
            set
            {
                if (value != SelectedExitDoor)
                {
                    SetValue(value);
                }
            }
        }

        public Device SelectedExitDoorDevice
        {
            get => GetValue<Device>();
            set
            {
                if (value != SelectedExitDoorDevice)
                {
                    SetValue(value);
                }
            }
        }

        public Device SelectedEnterDoorDevice
        {
            get => GetValue<Device>();
            set
            {
                if (value != SelectedEnterDoorDevice)
                {
                    SetValue(value);
                }
            }
        }

        public PosType SelectedPos
        {
            get => GetValue<PosType>();
            set
            {
                if (value != SelectedPos)
                {
                    SetValue(value);
                }
            }
        }

        public Device SelectedExitDoorMonitor
        {
            get => GetValue<Device>();
            set
            {
                if (value != SelectedExitDoorMonitor)
                {
                    SetValue(value);
                }
            }
        }

        /// <summary>
        /// These collections are plain auto-properties, so replacing one raises nothing by itself;
        /// the code calls OnNotifyPropertyChanged after each replacement so bound controls refresh.
        /// </summary>
        public List<Parking> Parkings { get; set; }
        public ObservableCollection<ParkingDoor> EnterDoors { get; set; }
        public ObservableCollection<ParkingDoor> ExitDoors { get; set; }
        public ObservableCollection<Device> EnterDoorDevices { get; set; }
        public ObservableCollection<Device> ExitDoorDevices { get; set; }
        public ObservableCollection<Device> ExitDoorMonitors { get; set; }
        public ObservableCollection<PosType> PosPlugins { get; set; }
        public List<DeviceType> DeviceTypes { get; set; }

        /// <summary>
        /// Loads POS plug-ins synchronously, then awaits the parking list and restores saved
        /// choices; any exception after the await cannot reach the constructor because the method
        /// is async void.
        /// </summary>
        private async void UpdateList()
        {
            // When no plug-in is registered for ILanPosPlugIn, posPlugIn stays null, PosPlugins
            // stays null, and SelectedPos later resolves to null.
            Global.PlugInManager.PlugIns.TryGetValue(typeof(Minolin.Core.ParkingManagement.PlugIns.PlugIn.ILanPosPlugIn), out var posPlugIn);
            if (posPlugIn != null && Global.DeviceTypes != null)
            {
                // Inner join of device types to plug-in keys: with device types whose PluginKey
                // values are "A" and "B" and plug-in keys "B" and "C", one PosType results, with
                // Key "B" and the Name of the "B" device type.
                PosPlugins = Global.DeviceTypes.Join(posPlugIn.Keys, n => n.PluginKey, m => m, (a, b) => new PosType
                {
                    Key = b,
                    Name = a.Name
                }).ToObservableCollection();
            }
            var pt = Global.GetAsync<List<Parking>>("Parking?hasFloors=false");
            // Awaiting WhenAll on the single task only waits for it, so reading pt.Result below
            // does not block.
            await Task.WhenAll(pt);
            if (pt.Result.IsSuccess)
            {
                Parkings = pt.Result.Value;
                OnNotifyPropertyChanged(nameof(Parkings));
                DeviceTypes = Global.DeviceTypes?.ToList();
                // Parking must be chosen first: setting it runs the SelectedParking branch of
                // OnPropertyChanged, which builds the EnterDoors and ExitDoors searched on the
                // next two lines; if either list is still null, the door becomes null.
                SelectedParking = Parkings?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedParkingID);
                SelectedEnterDoor = EnterDoors?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedEnterDoorID);
                SelectedExitDoor = ExitDoors?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedExitDoorID);
                PosIP = UserSettings.Instanse.PosIP;
                PosPort = UserSettings.Instanse.PosPort;
                ComPort = UserSettings.Instanse.ComPort;
                BaudRate = UserSettings.Instanse.BaudRate;
                RegisterAutoLog = UserSettings.Instanse.RegisterAutoLog ?? false;
                // Relies on PosPlugins having been built before the await above; a saved key with
                // no matching plug-in gives null.
                SelectedPos = PosPlugins?.FirstOrDefault(n => n.Key == UserSettings.Instanse.PosKey);

            }
            else
            {
                // On failure none of the saved values are loaded, so the fields stay empty and
                // only the server message is shown.
                MessageBox.Show(pt.Result.Message);
            }

        }

        /// <summary>
        /// Rebuilds dependent lists when a selection changes; because it is async void, the device
        /// requests for entry and exit doors can overlap and finish in any order.
        /// </summary>
        protected override async void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == nameof(SelectedParking))
            {
                if (SelectedParking != null && SelectedParking.Doors != null)
                {
                    // A parking with null Doors leaves the previous door lists in place.
                    EnterDoors = new ObservableCollection<ParkingDoor>(SelectedParking.Doors
                    .Where(n => n.Type == ParkingDoor.DoorType.Entry));
                    // The placeholder door gets only a Name, so its ID keeps its default; the door
                    // branches below treat ID 0 as that placeholder being picked.
                    EnterDoors.Insert(0, new ParkingDoor()
                    {
                        Name = "هیچکدام"
                    });
                    OnNotifyPropertyChanged(nameof(EnterDoors));

                    ExitDoors = new ObservableCollection<ParkingDoor>(SelectedParking.Doors
                    .Where(n => n.Type == ParkingDoor.DoorType.Exit));
                    ExitDoors.Insert(0, new ParkingDoor()
                    {
                        Name = "هیچکدام"
                    });
                    OnNotifyPropertyChanged(nameof(ExitDoors));
                }
            }
            else if (arg.PropertyName == nameof(SelectedEnterDoor))
            {
                // Picking the placeholder clears the door, its relay and the relay list, so Ok
                // later saves null IDs for them.
                if (SelectedEnterDoor != null && SelectedEnterDoor.ID == 0)
                {
                    SelectedEnterDoor = null;
                    SelectedEnterDoorDevice = null;
                    EnterDoorDevices?.Clear();
                }
                // Devices are matched on the ID of the DeviceType record whose TypeID equals the
                // Relay enum value, not on the enum itself; with no DeviceTypes or no relay type,
                // no request is made and the old list remains.
                var typeID = DeviceTypes?.FirstOrDefault(n => n.TypeID == (int)Device.DeviceType.Relay)?.ID;
                if (SelectedEnterDoor != null && typeID != null)
                {
                    var res = await Global.GetAsync<ObservableCollection<Device>>($"Device?DoorID={SelectedEnterDoor.ID}");

                    if (res.IsSuccess && res.Value != null)
                    {
                        EnterDoorDevices = res.Value.Where(n => n.TypeID == typeID).ToObservableCollection();
                        OnNotifyPropertyChanged(nameof(EnterDoorDevices));
                        // Restores the saved relay only if it is among this door's relays,
                        // otherwise the selection becomes null.
                        SelectedEnterDoorDevice = EnterDoorDevices?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedEnterDoorRelayID);
                    }
                }

            }
            else if (arg.PropertyName == nameof(SelectedExitDoor))
            {
                // Picking the placeholder exit door also clears the monitor choice and list, which
                // only exit doors have.
                if (SelectedExitDoor != null && SelectedExitDoor.ID == 0)
                {
                    SelectedExitDoor = null;
                    SelectedExitDoorDevice = null;
                    ExitDoorDevices?.Clear();
                    SelectedExitDoorMonitor = null;
                    ExitDoorMonitors?.Clear();
                }
                var typeID = DeviceTypes?.FirstOrDefault(n => n.TypeID == (int)Device.DeviceType.Relay)?.ID;
                if (SelectedExitDoor != null && typeID != null)
                {
                    var res = await Global.GetAsync<ObservableCollection<Device>>($"Device?DoorID={SelectedExitDoor.ID}");

                    if (res.IsSuccess && res.Value != null)
                    {
                        ExitDoorDevices = res.Value.Where(n => n.TypeID == typeID).ToObservableCollection();
                        OnNotifyPropertyChanged(nameof(ExitDoorDevices));
                        SelectedExitDoorDevice = ExitDoorDevices?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedExitDoorRelayID);
                    }
                }
                // Monitors are found the same way as relays, with the Monitor enum value and a
                // second request for the same door.
                var typeIDD = DeviceTypes?.FirstOrDefault(n => n.TypeID == (int)Device.DeviceType.Monitor)?.ID;
                if (SelectedExitDoor != null && typeIDD != null)
                {
                    var res = await Global.GetAsync<ObservableCollection<Device>>($"Device?DoorID={SelectedExitDoor.ID}");

                    if (res.IsSuccess && res.Value != null)
                    {
                        ExitDoorMonitors = res.Value.Where(n => n.TypeID == typeIDD).ToObservableCollection();
                        OnNotifyPropertyChanged(nameof(ExitDoorMonitors));
                        SelectedExitDoorMonitor = ExitDoorMonitors?.FirstOrDefault(n => n.ID == UserSettings.Instanse.SelectedExitDoorMonitorID);
                        // Raises a notification for SelectedExitDoorMonitor on top of whatever
                        // SetValue does when the value changes.
                        OnNotifyPropertyChanged(nameof(SelectedExitDoorMonitor));
                    }
                }
            }

        }

        /// <summary>
        /// Copies every selection into the shared settings object, then saves it before closing, so
        /// a listener on Close sees the saved values.
        /// </summary>
        private void Ok()
        {
            UserSettings.Instanse.SelectedParkingID = SelectedParking?.ID;
            UserSettings.Instanse.SelectedEnterDoorID = SelectedEnterDoor?.ID;
            UserSettings.Instanse.SelectedExitDoorID = SelectedExitDoor?.ID;
            UserSettings.Instanse.SelectedEnterDoorName = SelectedEnterDoor?.Name;
            UserSettings.Instanse.SelectedExitDoorName = SelectedExitDoor?.Name;
            UserSettings.Instanse.SelectedEnterDoorRelayID = SelectedEnterDoorDevice?.ID;
            UserSettings.Instanse.SelectedExitDoorRelayID = SelectedExitDoorDevice?.ID;
            // Blank or whitespace-only text is stored as null, so "  " in PosIP saves null rather
            // than spaces.
            UserSettings.Instanse.PosIP = string.IsNullOrWhiteSpace(PosIP) ? null : PosIP;
            UserSettings.Instanse.PosPort = string.IsNullOrWhiteSpace(PosPort) ? null : PosPort;
            UserSettings.Instanse.ComPort = string.IsNullOrWhiteSpace(ComPort) ? null : ComPort;
            UserSettings.Instanse.BaudRate = string.IsNullOrWhiteSpace(BaudRate) ? null : BaudRate;
            // With no POS selected, or no LAN POS plug-in loaded, PosKey is saved as null.
            UserSettings.Instanse.PosKey = SelectedPos?.Key;
            UserSettings.Instanse.SelectedExitDoorMonitorID = SelectedExitDoorMonitor?.ID;
            UserSettings.Instanse.SaveData();
            Close?.Invoke(null, new DialogEventArgs(true));
        }
    }
}
