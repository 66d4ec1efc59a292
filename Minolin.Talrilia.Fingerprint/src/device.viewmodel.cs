/*
 * Backs the add/edit device dialog. The constructor copies an existing DeviceItemModel into
 * editable nullable properties, and for a new item it applies default values. OK runs Validate,
 * which checks the entered values against each other and against the shared device collection.
 * Only if validation passes are the edits copied back into the original item and DialogResult set
 * to true. Validation failures go into ErrorItems, which also drives ErrorVisibility. CloseError
 * clears ErrorItems to hide the error panel again.
 */
using Minolin.Talrilia.Fingerprint.IPC;
using Solmevel;
using Solmevel.Presentation;
using Solmevel.Presentation.Markup;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Talrilia.Fingerprint
{
    /// <summary>
    /// ErrorVisibility is computed from ErrorItems, so it is declared as depending on that
    /// property.
    /// </summary>
    [Dependency(nameof(ErrorVisibility), nameof(ErrorItems))]
    public class DeviceViewModel : PresentationEntity
    {
        /// <summary>
        /// The dialog window that owns this view model, used only to set DialogResult.
        /// </summary>
        private DeviceWindow prvDeviceWindow;
        /// <summary>
        /// The item being edited, or a blank item for a new device. An ID of 0 is what marks the
        /// new-device case throughout this class.
        /// </summary>
        private DeviceItemModel prvOriginal;
        /// <summary>
        /// The full device list, used only to detect duplicate IDs, names and address/port pairs.
        /// </summary>
        private ObservableCollection<DeviceItemModel> prvDevices;
        /// <summary>
        /// Scratch list reused by every Validate call.
        /// </summary>
        private List<ErrorItemViewModel> prvErrorItems;

        #region Constructor
        public DeviceViewModel(DeviceWindow deviceWindow, DeviceItemModel original, ObservableCollection<DeviceItemModel> devices)
        {
            // The numeric IDs 0 to 3 are what DeviceTypeID stores. OK treats ID 3 specially.
            DeviceTypes = new List<NameIDPair>()
            {
                new NameIDPair(0, Properties.Resources.Talrilia),
                new NameIDPair(1, Properties.Resources.Welnebex),
                new NameIDPair(2, Properties.Resources.WelnebexFace),
                new NameIDPair(3, Properties.Resources.Tisa)
            };
            prvDevices = devices;
            prvErrorItems = new List<ErrorItemViewModel>();
            prvOriginal = original;
            // Load runs before the new-device defaults below, so for a new item the port of 5005
            // and ID of 1 overwrite whatever Load copied.
            Load(original);

            // A nonzero ID means an existing device is being edited.
            if (original.ID != 0)
            {
                Title = Properties.Resources.EditDevice;
            }
            else
            {
                Title = Properties.Resources.NewDevice;
                Port = 5005;
                ID = 1;
            }
            prvDeviceWindow = deviceWindow;
        }
        #endregion

        #region Properties
        public bool AutoTimeAdjust
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        
        public List<NameIDPair> DeviceTypes
        {
            get { return GetValue<List<NameIDPair>>(); }
            set { SetValue(value); }
        }

        public int? DeviceTypeID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        
        public uint? ID
        {
            get { return GetValue<uint?>(); }
            set { SetValue(value); }
        }

        public string Name
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public IPv4? IpAddress
        {
            get { return GetValue<IPv4?>(); }
            set { SetValue(value); }
        }

        public ushort? Port
        {
            get { return GetValue<ushort?>(); }
            set { SetValue(value); }
        }

        public string Title
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool PingDevice
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }


        #endregion
        #region Command
        /// <summary>
        /// A device type of 3 only triggers a message box. The edits are still saved and the dialog
        /// still closes.
        /// </summary>
        private void OK()
        {
            if (Validate())
            {
                if (DeviceTypeID == 3)
                {
                    MessageBox.Show(Properties.Resources.TisaVersionError);
                }
                //Save editing
                prvOriginal.Load(this);
                // Setting DialogResult closes the modal window and reports success to the caller.
                prvDeviceWindow.DialogResult = true;
            }
        }

        private void Cancel()
        {
            prvDeviceWindow.DialogResult = false;
        }

        #endregion
        #region Validation
        public List<ErrorItemViewModel> ErrorItems
        {
            get { return GetValue<List<ErrorItemViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Collapsed exactly when ErrorItems is null, so setting ErrorItems to null is what hides
        /// the error panel.
        /// </summary>
        public Visibility ErrorVisibility
        {
            get
            {
                return (ErrorItems == null) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        /// <summary>
        /// Collects every error in one pass instead of stopping at the first. When adding a device,
        /// duplicates are checked against all devices. When editing, the original item is excluded
        /// by reference so it does not clash with itself. For example, with an existing device
        /// named "Gate", entering " Gate " for a new device is trimmed to "Gate" and reported as a
        /// duplicate name.
        /// </summary>
        private bool Validate()
        {
            // The same list instance is reused across runs and a copy is handed to ErrorItems. It is cleared
            // first so errors from an earlier run do not pile up.
            prvErrorItems.Clear();

            //ID
            if (ID == null || ID == 0)
            {
                prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceID, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.InvalidDeviceID });
            }
            else
            {
                // prvOriginal.ID is checked rather than the edited ID, because the user may change
                // the ID field.
                if (prvOriginal.ID == 0)
                {//Add new device
                    if (prvDevices.Any(n => n.ID == ID))
                    {
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceID, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateDeviceID });
                    }
                }
                else
                {//Edit a device
                    if (prvDevices.Any(n => n.ID == ID && n != prvOriginal))
                    {
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceID, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateDeviceID });
                    }
                }
            }
            //Name
            if ((Name == null) || Name.Trim() == "")
            {
                prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceName, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.InvalidDeviceName });
            }
            else
            {
                // The trimmed name is written back to the property, so both the duplicate check
                // and a later save use it without surrounding spaces.
                Name = Name.Trim();
                if (prvOriginal.ID == 0)
                {//Add new device
                    if (prvDevices.Any(n => n.Name == Name))
                    {
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceName, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateDeviceName });
                    }
                }
                else
                {//Edit a device
                    if (prvDevices.Any(n => n.Name == Name && n != prvOriginal))
                    {
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceName, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateDeviceName });
                    }
                }
            }

            //Port Number
            if (Port == null || Port == 0)
            {
                prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.Port, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.InvalidPortNumber });
            }

            //Device type
            if (DeviceTypeID == null)
            {
                prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.DeviceType, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.InvalidDeviceType });
            }

            //IP address and port number
            if (IpAddress == null || !IpAddress.Value.IsValidForNodeAssignment)
            {
                prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.IpAddress, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.InvalidIpAddress });
            }
            else
            {
                if (prvOriginal.ID == 0)
                {//Add new device
                    // Any device with this address and port counts as a duplicate.
                    if (prvDevices.Any(n => n.IpAddress == IpAddress && n.Port == Port))
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.IpAddress, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateIpAddress });
                }
                else
                {//Edit a device
                    // Any other device with this address and port counts as a duplicate.
                    if (prvDevices.Any(n => n.IpAddress == IpAddress && n.Port == Port && n != prvOriginal))
                    {
                        prvErrorItems.Add(new ErrorItemViewModel() { Title = Minolin.Talrilia.Fingerprint.Properties.Resources.IpAddress, Description = Minolin.Talrilia.Fingerprint.Properties.Resources.DuplicateIpAddress });
                    }
                }
            }
            if (prvErrorItems.Count > 0)
            {
                // ErrorItems gets a new list instance, so later Clear calls on prvErrorItems do
                // not empty the list the UI is showing.
                ErrorItems = new List<ErrorItemViewModel>(prvErrorItems);
            }
            return (prvErrorItems.Count == 0);
        }

        /// <summary>
        /// Clearing ErrorItems collapses the error panel through ErrorVisibility.
        /// </summary>
        private void CloseError()
        {
            ErrorItems = null;
        }
        #endregion
    }
}
