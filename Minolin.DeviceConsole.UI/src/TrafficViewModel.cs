/*
 * Holds the state behind a paged traffic-log view: the filter inputs (date range, personnel code,
 * device, group, validity type), the current page's rows in SubItems, paging counters, and eleven
 * column-visibility flags. Most properties read and write a keyed store through GetValue and
 * SetValue. StartRecord, EndRecord and the two button flags are computed from Page, TotalRecord,
 * IsLastPage and the current row count. OnPropertyChanged reacts by property name: each column
 * flag is copied into UserSetting.Instance, and a change to Devices or SelectedGroup rebuilds
 * FilteredDevice. Nothing in this class sets IsLastPage, so whoever loads a page into SubItems
 * must keep it and TotalRecord in step.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Each attribute ties one computed property to the two stored properties TotalRecord and Page.
    /// </summary>
    [Solmevel.Presentation.DependencyAttribute("EnableBackButton", new string[] { "TotalRecord", "Page" })]
    [Solmevel.Presentation.DependencyAttribute("EnableNextButton", new string[] { "TotalRecord", "Page" })]
    [Solmevel.Presentation.DependencyAttribute("StartRecord", new string[] { "TotalRecord", "Page" })]
    [Solmevel.Presentation.DependencyAttribute("EndRecord", new string[] { "TotalRecord", "Page" })]
    public class TrafficViewModel : SpecialDataEntity<TrafficDateView>
    {
        public TrafficViewModel()
        {
            // SubItems starts as an empty collection. Clone later replaces it with the source
            // instance's collection.
            base.SubItems = new Solmevel.Presentation.ObservableCollection<TrafficDateView>();
            // The validity choices come from a named entry in the Resources class. The First call
            // below throws InvalidOperationException if that list is empty, so the resource must
            // hold at least one entry.
            this.TrafficLogValidityTypes = Minolin.Presentation.Markup.ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "TrafficLogValidityTypes");
            this.SelectedTrafficLogValidityType = this.TrafficLogValidityTypes.First();

            // The eleven column flags are all set to true between DisablePropertyChanged and
            // EnablePropertyChanged. OnPropertyChanged below is what copies each flag into
            // UserSetting.Instance.
            this.DisablePropertyChanged();
            this.IsPersonnelCodeForTraffic = true;
            this.IsFullNameForTraffic = true;
            this.IsDateForTraffic = true;
            this.IsTimeForTraffic = true;
            this.IsDeviceNameForTraffic = true;
            this.IsTrafficTypeForTraffic = true;
            this.IsTrafficCodeForTraffic = true;
            this.IsIdentificationTypeForTraffic = true;
            this.IsValidityTypeForTraffic = true;
            this.IsTransferTrafficForTraffic = true;
            this.IsDeviceTypeNameForTraffic = true;
            this.EnablePropertyChanged();
        }

        public Boolean IsDateEnabled
        {
            get
            {
                return this.GetValue<Boolean>("IsDateEnabled");
            }
            set
            {
                this.SetValue("IsDateEnabled", value);
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return this.GetValue<DateTime?>("StartDate");
            }
            set
            {
                this.SetValue("StartDate", value);
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.GetValue<DateTime?>("EndDate");
            }
            set
            {
                this.SetValue("EndDate", value);
            }
        }

        public Int64? PersonnelCode
        {
            get
            {
                return this.GetValue<Int64?>("PersonnelCode");
            }
            set
            {
                this.SetValue("PersonnelCode", value);
            }
        }

        // Full device list. FilteredDevice is rebuilt from it whenever this property or
        // SelectedGroup changes.
        public ObservableCollection<Device> Devices
        {
            get
            {
                return this.GetValue<ObservableCollection<Device>>("Devices");
            }
            set
            {
                this.SetValue("Devices", value);
            }
        }

        public Device SelectedDevice
        {
            get
            {
                return this.GetValue<Device>("SelectedDevice");
            }
            set
            {
                this.SetValue("SelectedDevice", value);
            }
        }

        public NameIDPair SelectedTrafficLogValidityType
        {
            get
            {
                return this.GetValue<NameIDPair>("SelectedTrafficLogValidityType");
            }
            set
            {
                this.SetValue("SelectedTrafficLogValidityType", value);
            }
        }

        public System.Collections.Generic.List<NameIDPair> TrafficLogValidityTypes
        {
            get
            {
                return this.GetValue<System.Collections.Generic.List<NameIDPair>>("TrafficLogValidityTypes");
            }
            set
            {
                this.SetValue("TrafficLogValidityTypes", value);
            }
        }

        public TrafficDateView SelectedTraffic
        {
            get
            {
                return this.GetValue<TrafficDateView>("SelectedTraffic");
            }
            set
            {
                this.SetValue("SelectedTraffic", value);
            }
        }

        // IsLastPage is a plain auto-property outside the keyed store. Page's setter, StartRecord,
        // EndRecord and EnableNextButton all branch on it.
        public Boolean IsLastPage { get; set; }

        /// <summary>
        /// Start from 1 to ...
        /// </summary>
        public Int32 Page
        {
            get
            {
                return this.GetValue<Int32>("Page");
            }
            set
            {
                // When IsLastPage is false, any value is stored. When it is true, only a positive
                // value below the current page is stored. Example: on the last page with Page 5,
                // setting 4 moves back, while setting 6 is ignored and Page stays 5.
                if ((value > 0 && this.GetValue<Int32>("Page") > value) || !IsLastPage)
                {
                    this.SetValue("Page", value);
                }
            }
        }

        /// <summary>
        /// Number of all records.
        /// </summary>
        public Int32 TotalRecord
        {
            get
            {
                return this.GetValue<Int32>("TotalRecord");
            }
            set
            {
                this.SetValue("TotalRecord", value);
            }
        }

        /// <summary>
        /// Start count from 0
        /// </summary>
        public Int32 StartRecord
        {
            get
            {
                Int32 startRecord = 0;

                // On the last page the start is counted back from the total. For example,
                // TotalRecord 53 with 3 rows shown gives 50.
                if (this.IsLastPage)
                {
                    startRecord = this.TotalRecord - this.SubItems.Count;
                }
                else
                {
                    // On other pages the current row count serves as the page size, and Page - 1
                    // is clamped at 0. For example, Page 3 with 25 rows gives 2 × 25 = 50, and
                    // Page 0 gives 0.
                    startRecord = (this.Page - 1 >= 0 ? this.Page - 1 : 0) * this.SubItems.Count;
                }
                return startRecord;
            }
        }

        /// <summary>
        /// Start count from 0
        /// </summary>
        public Int32 EndRecord
        {
            get
            {
                Int32 endRecord = 0;

                 // On the last page the end is TotalRecord itself. Otherwise it is Page times the
                 // row count, so Page 3 with 25 rows gives 75, one past the last index when
                 // StartRecord is 50.
                 if (this.IsLastPage)
                {
                    endRecord = this.TotalRecord;
                }
                else
                {
                    endRecord = this.Page * this.SubItems.Count;
                }
                return endRecord;
            }
        }

        public Boolean EnableNextButton
        {
            get
            {
                // Next stays enabled until the loader marks the page as the last one.
                return !this.IsLastPage;
            }
        }

        public Boolean EnableBackButton
        {
            get
            {
                // Back is disabled on page 1, and also for any Page of 0 or below.
                return this.Page > 1;
            }
        }

        public Int32? DeviceID
        {
            get
            {
                // Null when no device is selected; otherwise the selected device's ID.
                if (this.SelectedDevice == null)
                    return null;
                else
                    return this.SelectedDevice.ID;
            }
        }

        public Boolean IsPersonnelCodeForTraffic 
        {
            get
            {
                return this.GetValue<Boolean>("IsPersonnelCodeForTraffic");
            }
            set
            {
                this.SetValue("IsPersonnelCodeForTraffic", value);
            }
        }
        public Boolean IsFullNameForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsFullNameForTraffic");
            }
            set
            {
                this.SetValue("IsFullNameForTraffic", value);
            }
        }
        public Boolean IsDateForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsDateForTraffic");
            }
            set
            {
                this.SetValue("IsDateForTraffic", value);
            }
        }
        public Boolean IsTimeForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsTimeForTraffic");
            }
            set
            {
                this.SetValue("IsTimeForTraffic", value);
            }
        }
        public Boolean IsDeviceNameForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsDeviceNameForTraffic");
            }
            set
            {
                this.SetValue("IsDeviceNameForTraffic", value);
            }
        }

        public Boolean IsDeviceTypeNameForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsDeviceTypeNameForTraffic");
            }
            set
            {
                this.SetValue("IsDeviceTypeNameForTraffic", value);
            }
        }

        public Boolean IsTrafficTypeForTraffic 
        {
            get
            {
                return this.GetValue<Boolean>("IsTrafficTypeForTraffic");
            }
            set
            {
                this.SetValue("IsTrafficTypeForTraffic", value);
            }
        }
        public Boolean IsTrafficCodeForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsTrafficCodeForTraffic");
            }
            set
            {
                this.SetValue("IsTrafficCodeForTraffic", value);
            }
        }
        public Boolean IsIdentificationTypeForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsIdentificationTypeForTraffic");
            }
            set
            {
                this.SetValue("IsIdentificationTypeForTraffic", value);
            }
        }
        public Boolean IsValidityTypeForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsValidityTypeForTraffic");
            }
            set
            {
                this.SetValue("IsValidityTypeForTraffic", value);
            }
        }
        public Boolean IsTransferTrafficForTraffic
        {
            get
            {
                return this.GetValue<Boolean>("IsTransferTrafficForTraffic");
            }
            set
            {
                this.SetValue("IsTransferTrafficForTraffic", value);
            }
        }

        public Boolean OnlyNonTransferredTraffic
        {
            get
            {
                return this.GetValue<Boolean>("OnlyNonTransferredTraffic");
            }
            set
            {
                this.SetValue("OnlyNonTransferredTraffic", value);
            }
        }

        public ObservableCollection<Device> FilteredDevice
        {
            get
            {
                return this.GetValue<ObservableCollection<Device>>("FilteredDevice");
            }
            set
            {
                this.SetValue("FilteredDevice", value);
            }
        }

        public ObservableCollection<ItemTreeEntity> Groups
        {
            get
            {
                return this.GetValue<ObservableCollection<ItemTreeEntity>>("Groups");
            }
            set
            {
                this.SetValue("Groups", value);
            }
        }

        public ItemTreeEntity SelectedGroup
        {
            get
            {
                return this.GetValue<ItemTreeEntity>("SelectedGroup");
            }
            set
            {
                this.SetValue("SelectedGroup", value);
            }
        }

        // Compares the property name against each handled case in turn. The base handler is always
        // called last, so UserSetting and FilteredDevice are already updated when the base runs.
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "IsPersonnelCodeForTraffic")
            {
                // Each column flag is mirrored into the shared UserSetting instance as soon as its
                // change notification arrives here.
                UserSetting.Instance.IsPersonnelCodeForTraffic = this.IsPersonnelCodeForTraffic;
            }
            if (arg.PropertyName == "SelectedGroup")
            {
                if (this.SelectedGroup != null)
                {
                    // Keeps only the devices whose GroupID equals the group's ObjectID. Devices
                    // must already be set, because Where throws ArgumentNullException on a null
                    // source.
                    this.FilteredDevice = this.Devices.Where(n => n.GroupID == this.SelectedGroup.ObjectID).ToObservableCollection();
                }
                else
                {
                    // With no group selected, FilteredDevice refers to the same Devices collection
                    // instance, not a copy.
                    this.FilteredDevice = this.Devices;
                }
            }
            if (arg.PropertyName == "IsFullNameForTraffic")
            {
                UserSetting.Instance.IsFullNameForTraffic = this.IsFullNameForTraffic;
            }
            if (arg.PropertyName == "IsDateForTraffic")
            {
                UserSetting.Instance.IsDateForTraffic = this.IsDateForTraffic;
            }
            if (arg.PropertyName == "IsTimeForTraffic")
            {
                UserSetting.Instance.IsTimeForTraffic = this.IsTimeForTraffic;
            }
            if (arg.PropertyName == "IsDeviceNameForTraffic")
            {
                UserSetting.Instance.IsDeviceNameForTraffic = this.IsDeviceNameForTraffic;
            }
            if (arg.PropertyName == "IsTrafficTypeForTraffic")
            {
                UserSetting.Instance.IsTrafficTypeForTraffic = this.IsTrafficTypeForTraffic;
            }
            if (arg.PropertyName == "IsTrafficCodeForTraffic")
            {
                UserSetting.Instance.IsTrafficCodeForTraffic = this.IsTrafficCodeForTraffic;
            }
            if (arg.PropertyName == "IsIdentificationTypeForTraffic")
            {
                UserSetting.Instance.IsIdentificationTypeForTraffic = this.IsIdentificationTypeForTraffic;
            }
            if (arg.PropertyName == "IsValidityTypeForTraffic")
            {
                UserSetting.Instance.IsValidityTypeForTraffic = this.IsValidityTypeForTraffic;
            }
            if (arg.PropertyName == "IsTransferTrafficForTraffic")
            {
                UserSetting.Instance.IsTransferTrafficForTraffic = this.IsTransferTrafficForTraffic;
            }
            if (arg.PropertyName == "IsDeviceTypeNameForTraffic")
            {
                UserSetting.Instance.IsDeviceTypeNameForTraffic = this.IsDeviceTypeNameForTraffic;
            }
            if (arg.PropertyName == "Devices")
            {
                // A new device list resets FilteredDevice to the whole list, even if a group is
                // still selected.
                this.FilteredDevice = this.Devices;
            }
            base.OnPropertyChanged(arg);
        }

        // Copies the date filter, devices, validity selection, rows and selected row into a fresh
        // instance. The column flags come from the new instance's constructor. Page, TotalRecord,
        // IsLastPage, PersonnelCode, Groups, SelectedGroup and OnlyNonTransferredTraffic are not
        // copied.
        public TrafficViewModel Clone()
        {
            TrafficViewModel vm = new TrafficViewModel();
            vm.IsDateEnabled = this.IsDateEnabled;
            vm.StartDate = this.StartDate;
            vm.EndDate = this.EndDate;
            // Devices and SubItems are assigned by reference, so both instances share the same
            // collections and see each other's changes to them.
            vm.Devices = this.Devices;
            vm.SelectedDevice = this.SelectedDevice;
            vm.SelectedTrafficLogValidityType = this.SelectedTrafficLogValidityType;
            vm.SubItems = this.SubItems;
            vm.SelectedTraffic = this.SelectedTraffic;

            return vm;
        }


    }
}
