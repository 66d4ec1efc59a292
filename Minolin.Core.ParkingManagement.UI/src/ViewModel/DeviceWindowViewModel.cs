/*
 * Backs a dialog for creating or editing a device. The constructor starts an asynchronous load of
 * parkings and device types from the server, caches them in Global, and fills the fields from an
 * existing device if one is given. A PropertyChanged handler rebuilds the parameter list when the
 * device type changes and the door list when the parking changes. OK checks the input, builds a
 * definition Device and posts it if it is new or puts it if it exists, then raises CloseWindow
 * with true; Cancel raises it with false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;


using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;
using Minolin.Core.ParkingManagement.UI.Classes;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class DeviceWindowViewModel : ObservableObject
    {
        #region Properties

        [ObservableProperty]
        private string _Name;
        /// <summary>
        /// Written by hand so that PropertyChanged fires only when the value actually changes; each
        /// change makes the handler rebuild DeviceParameters.
        /// </summary>
        private DeviceType _SelectedDeviceType;
        public DeviceType SelectedDeviceType
        {
            get => _SelectedDeviceType;
            set
            {
                if (_SelectedDeviceType != value)
                {
                    _SelectedDeviceType = value;
                    OnPropertyChanged(nameof(SelectedDeviceType));
                }
            }
        }
        [ObservableProperty]
        private ParkingDoor _SelectedParkingDoor;
        [ObservableProperty]
        private Parking _SelectedParking;
        [ObservableProperty]
        private bool _IsLocal;
        /// <summary>
        /// Null means a new device: OK then sends ID 0 and uses POST instead of PUT.
        /// </summary>
        public Device? Device { get; set; }

        public ObservableCollection<DeviceParameter> DeviceParameters { get; set; } = new();
        #endregion
        #region BusyIndicator
        public BusyIndicator BusyIndicator { get; set; }
        #endregion
        #region LoadDataFromServer

        /// <summary>
        /// Relative paths passed to Global.GetAsync, PostAsync and PutAsync.
        /// </summary>
        private readonly string ParkingPath = "Parking";
        private readonly string DeviceTypePath = "DeviceType";
        private readonly string DevicePath = "Device";
        #endregion
        /// <summary>
        /// UpdateLists is async void, so the constructor goes on at its first await and subscribes
        /// the handler before the loaded device's values are assigned; those assignments therefore
        /// reach the handler.
        /// </summary>
        public DeviceWindowViewModel(Device? device, BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            UpdateLists(device);
            PropertyChanged += DeviceWindowViewModel_PropertyChanged;
        }
        private void DeviceWindowViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(SelectedDeviceType))
            {
                // Needs the plugin parameters to be loaded; otherwise the existing parameter list
                // stays as it is.
                if (SelectedDeviceType != null && Global.PlugInParameters != null)
                {
                    // Update parameter lists when device type is selected
                    DeviceParameters?.Clear();
                    // Keeps only the plugin parameters whose DeviceTypeID matches the selected
                    // type, wrapping each with the current device ID, which is null for a new
                    // device.
                    DeviceParameters?.AddRange(
                        Global.PlugInParameters
                            .Where(n => n.DeviceTypeID == SelectedDeviceType.ID)
                            .Select(n => new DeviceParameter(Device?.ID, n))
                    );
                    OnPropertyChanged(nameof(DeviceParameters));
                }
            }
            else if(e.PropertyName == nameof(SelectedParking))
            {
                // If the parking or its Doors is null, ParkingDoors keeps its previous contents.
                if(SelectedParking != null)
                   if(SelectedParking?.Doors != null)
                   {
                    ParkingDoors = new ObservableCollection<ParkingDoor>(SelectedParking.Doors);
                    OnPropertyChanged(nameof(ParkingDoors));
                   }
            }
        }

        private async void UpdateLists(Device? device)
        {
            // The busy indicator covers only the parking request, not the device type request.
            BusyIndicator.Show();
            var result = await Global.GetAsync<ObservableCollection<Parking>>(ParkingPath);
            BusyIndicator.Hide();
            // A null Value leaves Parkings unset, so the parking list stays empty.
            if (result.Value != null)
            {
                Global.Parkings = result.Value;
                Parkings = Global.Parkings;
                OnPropertyChanged(nameof(Parkings));
            }
            // Device types are fetched once and then read from Global for later dialogs.
            if(Global.DeviceTypes == null)
            {
                var result1 = await Global.GetAsync<ObservableCollection<DeviceType>>(DeviceTypePath);
                if (result1.Value != null)
                {
                    Global.DeviceTypes = result1.Value;
                    DeviceTypes = Global.DeviceTypes;
                    OnPropertyChanged(nameof(DeviceTypes));
                }
            }
            else
            {
                DeviceTypes = Global.DeviceTypes;
                OnPropertyChanged(nameof(DeviceTypes));
            }
            if (device != null)
            {
                Device = device;
                Name = device.Name;
                IsLocal = device.IsLocal;
                SelectedDeviceType = Global.DeviceTypes?.Where(n => n.ID == device.TypeID).FirstOrDefault();
                // The parking is found by which one contains the device's door; for example, if
                // DoorID is 7 and parking B has door 7, B is selected and the handler loads B's
                // doors.
                SelectedParking = Global.Parkings?.Where(p => p.Doors != null && p.Doors.Any(n => n.ID == device.DoorID)).FirstOrDefault();
                OnPropertyChanged(nameof(SelectedParking));
                // Runs after SelectedParking is set, so it looks up the door in the parking that
                // was just found.
                SelectedParkingDoor = SelectedParking?.Doors?.Where(n =>  n.ID == device.DoorID).FirstOrDefault();
                OnPropertyChanged(nameof(SelectedParkingDoor));
                if (device.Parameters != null)
                {
                    DeviceParameters.Clear();
                    // The list is refilled from device.Parameters through DeepClone rather than
                    // from the plugin defaults.
                    DeviceParameters.AddRange(device.Parameters.DeepClone());
                }
                if (DeviceTypes != null)
                {
                    SelectedDeviceType = DeviceTypes.FirstOrDefault(n => n.ID == device.TypeID);
                }
            }
        }
        #region CollectionLists
        public ObservableCollection<Parking>? Parkings { get; set; }
        public ObservableCollection<ParkingDoor>? ParkingDoors { get; set; }
        public ObservableCollection<DeviceType>? DeviceTypes { get; set; }
        #endregion
        #region Window Events
        /// <summary>
        /// Raised with sender null; the argument is true after a successful save and false on
        /// cancel.
        /// </summary>
        public event EventHandler<DialogEventArgs> CloseWindow;
        [RelayCommand]
        private async Task OK()
        {
            // The checks run in order and stop at the first failure, so the user sees only one
            // message at a time.
            if (string.IsNullOrWhiteSpace(Name))
            {
                MessageBox.Show("نام دستگاه نمی تواند خالی باشد");
                return;
            }
            if (SelectedDeviceType == null)
            {
                MessageBox.Show("یک نوع را انتخاب کنید");
                return;
            }
            if (SelectedParking == null)
            {
                MessageBox.Show("یک پارکینگ را انتخاب کنید");
                return;
            }
            if (SelectedParkingDoor == null)
            {
                MessageBox.Show("یک درب را انتخاب کنید");
                return;
            }
            // Each parameter carries Device?.ID ?? 0, so a new device sends 0 as its parameter
            // owner ID.
            Minolin.ParkingManagement.Definition.Device device = new Minolin.ParkingManagement.Definition.Device(
                Device!= null ? Device.ID : 0,
                SelectedParkingDoor.ID,
                SelectedDeviceType!.ID,
                Name!,
                IsLocal,
                DeviceParameters?.Select(n => new Minolin.ParkingManagement.Definition.DeviceParameter(
                    Device?.ID ?? 0,
                    n.ParameterID,
                    n.ParameterValue)).ToList()
                );
            if (Device == null)
            {
                BusyIndicator.Show();
                var result = await Global.PostAsync<long>(device, DevicePath);
                BusyIndicator.Hide();
                if (result.IsSuccess)
                {
                    // The server returns the new ID, which is copied into a new record with a with
                    // expression; Device is then rebuilt from it so the caller can read the saved
                    // device after the window closes.
                    device = device with { ID = result.Value };
                    Device = new Model.Device(device);
                    CloseWindow?.Invoke(null, new DialogEventArgs(true));
                }
                else
                {
                    // The window stays open so the user can correct the input and retry.
                    MessageBox.Show(result.Message);
                }
            }
            else
            {
                BusyIndicator.Show();
                // The long value in the PUT result is not used; only IsSuccess decides the
                // outcome.
                var result = await Global.PutAsync<long>(device, DevicePath);
                BusyIndicator.Hide();
                if (result.IsSuccess)
                {
                    Device = new Model.Device(device);
                    CloseWindow?.Invoke(null, new DialogEventArgs(true));
                }
                else
                {
                    MessageBox.Show(result.Message);
                }
            }
        }
        [RelayCommand]
        private void Cancel()
        {
            CloseWindow?.Invoke(null, new DialogEventArgs(false));
        }
        #endregion
    }
}
