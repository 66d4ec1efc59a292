/*
 * Backs a paged device list screen: search filter inputs, selection-driven action button state,
 * paging counters and per-column visibility flags for the DeviceDataView rows held in SubItems.
 * Stored properties go through the base class GetValue and SetValue, keyed by property name, while
 * IsButtonCancel, StartRecord, EndRecord and the two navigation flags are computed on read.
 * OnSubPropertyChanged watches row changes of IsSelected and IsCancelSuported to recompute
 * IsButtonEnable and IsCancelSupport, whose setters also announce IsButtonCancel.
 * OnPropertyChanged mirrors each column flag into UserSetting.Instance. The Dependency attributes
 * pair the computed paging properties with TotalRecord and Page.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.Presentation;
using static Solmevel.ProgramHelper;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.DeviceConsole.UI
{
    [Dependency("EnableBackButton", "TotalRecord", "Page")]
    [Dependency("EnableNextButton", "TotalRecord", "Page")]
    [Dependency("StartRecord", "TotalRecord","Page")]
    [Dependency("EndRecord", "TotalRecord", "Page")]
    public class DeviceViewModel : SpecialDataEntity<DeviceDataView>
    {
        /// <summary>
        /// Creates empty Groups, DeviceTypes and Languages collections, then turns on ten of the
        /// fourteen column flags; Serial, DeviceCustomID, LastTimeConnected and
        /// LastTimeDisconnected are not set here.
        /// </summary>
        public DeviceViewModel()
        {
            Groups = new ObservableCollection<ItemTreeEntity>();
            DeviceTypes = new ObservableCollection<DeviceType>();
            Languages = new List<string>();
            // The column defaults are assigned between DisablePropertyChanged and
            // EnablePropertyChanged. OnPropertyChanged writes each column flag into
            // UserSetting.Instance, so whether these defaults reach the user settings depends on
            // what this pair suppresses.
            DisablePropertyChanged();

            DisplayColumnDeviceName = true;
            DisplayColumnDeviceType = true;
            DisplayColumnStatus = true;
            DisplayColumnDeviceGroup = true;
            DisplayColumnIpAddress = true;
            DisplayColumnDeviceVersion = true;
            DisplayColumnPersonalCount = true;
            DisplayColumnTrafficCount = true;
            DisplayColumnRemainedTraffic = true;
            DisplayColumnDescription = true;

            EnablePropertyChanged();
        }

        /// <summary>
        /// Filter inputs for the device search. Every stored property here uses nameof(...) as its
        /// key in the base store, so renaming a property also renames the key that its GetValue and
        /// SetValue share.
        /// </summary>
        public bool IsDeviceNameEnable 
        {
            get { return GetValue<bool>(nameof(IsDeviceNameEnable)); }
            set { SetValue(nameof(IsDeviceNameEnable), value); } 
        }

        public NameIDPair ConditionDeviceName
        {
            get { return GetValue<NameIDPair>(nameof(ConditionDeviceName)); }
            set { SetValue(nameof(ConditionDeviceName), value); }
        }

        public string PhraseDeviceName
        {
            get { return GetValue<string>(nameof(PhraseDeviceName)); }
            set { SetValue(nameof(PhraseDeviceName), value); }
        }

        public bool IsDeviceTypeEnable
        {
            get { return GetValue<bool>(nameof(IsDeviceTypeEnable)); }
            set { SetValue(nameof(IsDeviceTypeEnable), value); }
        }

        public bool IsGroupEnable
        {
            get { return GetValue<bool>(nameof(IsGroupEnable)); }
            set { SetValue(nameof(IsGroupEnable), value); }
        }

        public ObservableCollection<DeviceType> DeviceTypes
        {
            get { return GetValue<ObservableCollection<DeviceType>>(nameof(DeviceTypes)); }
            set { SetValue(nameof(DeviceTypes), value); }
        }

        public DeviceType SelectedDeviceType
        {
            get { return GetValue<DeviceType>(nameof(SelectedDeviceType)); }
            set { SetValue(nameof(SelectedDeviceType), value); }
        }

        /// <summary>
        /// Runs when a DeviceDataView in SubItems raises PropertyChanged. Only IsSelected and
        /// IsCancelSuported changes are acted on; any other property name goes straight to the base
        /// call. Both branches leave IsButtonEnable false whenever at least one selected row is
        /// busy. They leave IsCancelSupport true only when no selected row lacks cancel support.
        /// </summary>
        protected override void OnSubPropertyChanged(object instance, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // This is a direct cast, so an instance of any other type throws InvalidCastException
            // before any name check.
            var device = (DeviceDataView)instance;
            if (arg.PropertyName == nameof(device.IsSelected))
            {
                // Fast path for the row that changed: selecting a busy row disables the buttons
                // without a scan. Otherwise the full scan decides; for example, deselecting busy
                // row A while busy row B stays selected still gives false.
                if(device.IsSelected && device.DeviceResult.IsBusy)
                {
                    IsButtonEnable = false;
                }
                else
                {
                    if (this.SubItems.Any(n => n.DeviceResult.IsBusy && n.IsSelected))
                    {
                        IsButtonEnable = false;
                    }
                    else
                    {
                        IsButtonEnable = true;
                    }
                }

                // With nothing selected, Any returns false, so IsCancelSupport becomes true; a
                // single selected row with IsCancelSuported false makes it false.
                IsCancelSupport = !this.SubItems.Any(n => n.IsSelected && !n.IsCancelSuported);
            }
            // A row's cancel capability changed; this gives the same two results as above,
            // computed only from the full scan.
            if (arg.PropertyName == nameof(device.IsCancelSuported))
            {
                if (this.SubItems.Any(n => n.DeviceResult.IsBusy && n.IsSelected))
                {
                    IsButtonEnable = false;
                }
                else
                {
                    IsButtonEnable = true;
                }

                IsCancelSupport = !this.SubItems.Any(n => n.IsSelected && !n.IsCancelSuported);
            }
            // Forwarded for every property name, whether handled above or not.
            base.OnSubPropertyChanged(instance, arg);
        }

        public ObservableCollection<ItemTreeEntity> Groups
        {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>(nameof(Groups)); }
            set { SetValue(nameof(Groups), value); }
        }

        public ItemTreeEntity SelectedGroup
        {
            get { return GetValue<ItemTreeEntity>(nameof(SelectedGroup)); }
            set { SetValue(nameof(SelectedGroup), value); }
        }

        /// <summary>
        /// IsButtonCancel is computed from this value, so the setter raises its change notification
        /// too; IsCancelSupport's setter does the same.
        /// </summary>
        public bool IsButtonEnable
        {
            get { return GetValue<bool>(nameof(IsButtonEnable)); }
            set 
            { 
                SetValue(nameof(IsButtonEnable), value); 
                OnNotifyPropertyChanged(nameof(IsButtonCancel));
            }
        }

        public bool IsCancelSupport
        {
            get { return GetValue<bool>(nameof(IsCancelSupport)); }
            set
            {
                SetValue(nameof(IsCancelSupport), value);
                OnNotifyPropertyChanged(nameof(IsButtonCancel));
            }
        }

        /// <summary>
        /// True while the buttons are disabled but every selected row supports cancel. For example,
        /// one selected busy row with IsCancelSuported true gives IsButtonEnable false and
        /// IsCancelSupport true, so this is true.
        /// </summary>
        public bool IsButtonCancel => !IsButtonEnable && IsCancelSupport;

        public TimeSpan? Time
        {
            get { return GetValue<TimeSpan?>(nameof(Time)); }
            set { SetValue(nameof(Time), value); }
        }

        public DateTime? Date
        {
            get { return GetValue<DateTime?>(nameof(Date)); }
            set { SetValue(nameof(Date), value); }
        }

        public List<string> Languages
        {
            get { return GetValue<List<string>>(nameof(Languages)); }
            set { SetValue(nameof(Languages), value); }
        }

        public string Language
        {
            get { return GetValue<string>(nameof(Language)); }
            set { SetValue(nameof(Language), value); }
        }

        public bool IsDateCurrenSystem
        {
            get { return GetValue<bool>(nameof(IsDateCurrenSystem)); }
            set { SetValue(nameof(IsDateCurrenSystem), value); }
        }

        public bool IsTimeCurrentSystem
        {
            get { return GetValue<bool>(nameof(IsTimeCurrentSystem)); }
            set { SetValue(nameof(IsTimeCurrentSystem), value); }
        }

        /// <summary>
        /// Plain auto-property outside the base store, so setting it raises no change notification
        /// from this class. It is read by Page's setter, StartRecord and EnableNextButton.
        /// </summary>
        public bool IsLastPage { get; set; }

        public int Page
        {
            get { return GetValue<int>(nameof(Page)); }
            set
            {
                // On the last page only a positive value below the current page is accepted: with
                // Page 5, setting 4 works while 6 or 0 is ignored. When IsLastPage is false, any
                // value is stored, including 0 or negatives.
                if ((value > 0 && GetValue<int>(nameof(this.Page)) > value) || !this.IsLastPage)
                    SetValue(nameof(Page), value);
            }
        }

        public int TotalRecord
        {
            get { return GetValue<int>(nameof(TotalRecord)); }
            set { SetValue(nameof(TotalRecord), value); }
        }

        public int StartRecord
        {
            get
            {
                int SRecord = 0;
                // On the last page the start is counted back from the total: TotalRecord 45 with 5
                // rows shown gives 40. Otherwise it is (Page - 1) * CountOfPage with the page
                // index floored at 0: Page 3 with CountOfPage 20 gives 40, and Page 0 gives 0.
                if (this.IsLastPage)
                    SRecord = this.TotalRecord - SubItems.Count;
                else
                    SRecord = (this.Page - 1 >= 0 ? this.Page - 1 : 0) * this.CountOfPage;
                return SRecord;
            }
        }

        /// <summary>
        /// Start plus the rows currently loaded, e.g. 40 + 20 = 60. It uses SubItems.Count rather
        /// than CountOfPage, so a short page ends early.
        /// </summary>
        public int EndRecord 
        {
            get { return this.StartRecord + this.SubItems.Count; }
        }

        /// <summary>
        /// Page size used by StartRecord; it is also a plain auto-property with no notification.
        /// </summary>
        public int CountOfPage { get; set; }

        /// <summary>
        /// Next is enabled purely by IsLastPage; Back needs Page above 1.
        /// </summary>
        public bool EnableNextButton { get { return !this.IsLastPage; } }
        public bool EnableBackButton { get { return this.Page > 1; } }

        public int ConnectedCount
        {
            get { return GetValue<int>(nameof(ConnectedCount)); }
            set { SetValue(nameof(ConnectedCount), value); }
        }

        public int DisconnectedCount
        {
            get { return GetValue<int>(nameof(DisconnectedCount)); }
            set { SetValue(nameof(DisconnectedCount), value); }
        }

        public bool IncludeSubgroup
        {
            get { return GetValue<bool>(nameof(IncludeSubgroup)); }
            set { SetValue(nameof(IncludeSubgroup), value); }
        }

        /// <summary>
        /// Column visibility flags; OnPropertyChanged copies each change into UserSetting.Instance.
        /// </summary>
        public bool DisplayColumnDeviceName
        {
            get { return GetValue<bool>(nameof(DisplayColumnDeviceName)); }
            set { SetValue(nameof(DisplayColumnDeviceName), value); }
        }

        public bool DisplayColumnDeviceType
        {
            get { return GetValue<bool>(nameof(DisplayColumnDeviceType)); }
            set { SetValue(nameof(DisplayColumnDeviceType), value); }
        }

        public bool DisplayColumnStatus
        {
            get { return GetValue<bool>(nameof(DisplayColumnStatus)); }
            set { SetValue(nameof(DisplayColumnStatus), value); }
        }

        public bool DisplayColumnDeviceGroup
        {
            get { return GetValue<bool>(nameof(DisplayColumnDeviceGroup)); }
            set { SetValue(nameof(DisplayColumnDeviceGroup), value); }
        }

        public bool DisplayColumnIpAddress
        {
            get { return GetValue<bool>(nameof(DisplayColumnIpAddress)); }
            set { SetValue(nameof(DisplayColumnIpAddress), value); }
        }

        public bool DisplayColumnDeviceVersion
        {
            get { return GetValue<bool>(nameof(DisplayColumnDeviceVersion)); }
            set { SetValue(nameof(DisplayColumnDeviceVersion), value); }
        }

        public bool DisplayColumnPersonalCount
        {
            get { return GetValue<bool>(nameof(DisplayColumnPersonalCount)); }
            set { SetValue(nameof(DisplayColumnPersonalCount), value); }
        }

        public bool DisplayColumnTrafficCount
        {
            get { return GetValue<bool>(nameof(DisplayColumnTrafficCount)); }
            set { SetValue(nameof(DisplayColumnTrafficCount), value); }
        }

        public bool DisplayColumnRemainedTraffic
        {
            get { return GetValue<bool>(nameof(DisplayColumnRemainedTraffic)); }
            set { SetValue(nameof(DisplayColumnRemainedTraffic), value); }
        }

        public bool DisplayColumnDescription
        {
            get { return GetValue<bool>(nameof(DisplayColumnDescription)); }
            set { SetValue(nameof(DisplayColumnDescription), value); }
        }

        public bool DisplayColumnSerial
        {
            get { return GetValue<bool>(nameof(DisplayColumnSerial)); }
            set { SetValue(nameof(DisplayColumnSerial), value); }
        }

        public bool DisplayColumnDeviceCustomID
        {
            get { return GetValue<bool>(nameof(DisplayColumnDeviceCustomID)); }
            set { SetValue(nameof(DisplayColumnDeviceCustomID), value); }
        }

        public bool DisplayColumnLastTimeConnected
        {
            get { return GetValue<bool>(nameof(DisplayColumnLastTimeConnected)); }
            set { SetValue(nameof(DisplayColumnLastTimeConnected), value); }
        }

        public bool DisplayColumnLastTimeDisconnected
        {
            get { return GetValue<bool>(nameof(DisplayColumnLastTimeDisconnected)); }
            set { SetValue(nameof(DisplayColumnLastTimeDisconnected), value); }
        }

        /// <summary>
        /// Runs for every property change of this view model. Each column flag is written with its
        /// current value to its UserSetting.Instance counterpart, and other names pass to the base
        /// untouched.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // The setting names do not all match. DeviceName, DeviceType, Status, IpAddress and
            // similar flags map to Is...ForDevice members, while Serial, DeviceCustomID and the
            // two LastTime flags keep their DisplayColumn names.
            if (arg.PropertyName == nameof(DisplayColumnDeviceName))
            {
                UserSetting.Instance.IsDeviceNameForDevice = DisplayColumnDeviceName;
            }
            if (arg.PropertyName == nameof(DisplayColumnDeviceCustomID))
            {
                UserSetting.Instance.DisplayColumnDeviceCustomID = DisplayColumnDeviceCustomID;
            }
            if (arg.PropertyName == nameof(DisplayColumnSerial))
            {
                UserSetting.Instance.DisplayColumnSerial = DisplayColumnSerial;
            }
            if (arg.PropertyName == nameof(DisplayColumnDeviceType))
            {
                UserSetting.Instance.IsDeviceTypeForDevice = DisplayColumnDeviceType;
            }
            if (arg.PropertyName == nameof(DisplayColumnStatus))
            {
                UserSetting.Instance.IsStatusForDevice = DisplayColumnStatus;
            }
            if (arg.PropertyName == nameof(DisplayColumnIpAddress))
            {
                UserSetting.Instance.IsIpAddressForDevice = DisplayColumnIpAddress;
            }
            if (arg.PropertyName == nameof(DisplayColumnDeviceVersion))
            {
                UserSetting.Instance.IsDeviceVersionForDevice = DisplayColumnDeviceVersion;
            }
            if (arg.PropertyName == nameof(DisplayColumnPersonalCount))
            {
                UserSetting.Instance.IsPersonalCountForDevice = DisplayColumnPersonalCount;
            }
            if (arg.PropertyName == nameof(DisplayColumnTrafficCount))
            {
                UserSetting.Instance.IsTrafficCountForDevice = DisplayColumnTrafficCount;
            }
            if (arg.PropertyName == nameof(DisplayColumnRemainedTraffic))
            {
                UserSetting.Instance.IsRemainedTrafficForDevice = DisplayColumnRemainedTraffic;
            }
            if (arg.PropertyName == nameof(DisplayColumnDescription))
            {
                UserSetting.Instance.IsDescriptionForDevice = DisplayColumnDescription;
            }
            if (arg.PropertyName == nameof(DisplayColumnDeviceGroup))
            {
                UserSetting.Instance.IsDeviceGroupForDevice = DisplayColumnDeviceGroup;
            }
            if (arg.PropertyName == nameof(DisplayColumnLastTimeConnected))
            {
                UserSetting.Instance.DisplayColumnLastTimeConnected = DisplayColumnLastTimeConnected;
            }
            if (arg.PropertyName == nameof(DisplayColumnLastTimeDisconnected))
            {
                UserSetting.Instance.DisplayColumnLastTimeDisconnected = DisplayColumnLastTimeDisconnected;
            }
            // Base handling runs after the setting has been updated.
            base.OnPropertyChanged(arg);
        }
    }
}
