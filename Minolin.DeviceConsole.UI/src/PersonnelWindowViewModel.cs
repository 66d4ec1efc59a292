/*
 * Backs a personnel editing window with a view model holding the person's details, group tree,
 * identification types and device list, plus small entities for per-category identification
 * requests. The view model keeps the tri-state AllItems in step with the devices' IsSelectedDevice
 * values in both directions. Setting AllItems pushes the value to each device that can be admin,
 * and a change on any device recomputes AllItems. To do this it subscribes to every device, and to
 * the Devices collection, whenever the Devices property changes. CategoreDeviceClinet raises
 * EventRequest carrying the kind of identification requested.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI.PlugIn;
using Minolin.Presentation.Markup;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace Minolin.DeviceConsole.UI
{
    public class PersonnelWindowViewModel : DataEntity
    {
        public PersonnelWindowViewModel()
        {
            // Fills the identification type choices once, from the IdentificationTypes entry of
            // the Resources class, wrapped in an observable collection so bindings see later
            // changes.
            IdentificationTypes = Helper.ToObservableCollection(ResourceUtility.CreateNameIDPair(typeof(Resource.Properties.Resources)
                , "IdentificationTypes", ExtractType.Sequential, '/', 1));
        }

        public String FullName
        {
            get { return GetValue<String>("FullName"); }
            set { SetValue<String>("FullName", value); }
        }

        public Int64? PersonnelCode
        {
            get { return GetValue<Int64?>("PersonnelCode"); }
            set { SetValue<Int64?>("PersonnelCode", value); }
        }

        public String AddressFile
        {
            get { return GetValue<String>("AddressFile"); }
            set { SetValue<String>("AddressFile", value); }
        }

        public ObservableCollection<ItemTreeEntity> Groups
        {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>("Groups"); }
            set { SetValue<ObservableCollection<ItemTreeEntity>>("Groups", value); }
        }

        public ItemTreeEntity SeletedGroup
        {
            get { return GetValue<ItemTreeEntity>("SeletedGroup"); }
            set { SetValue<ItemTreeEntity>("SeletedGroup", value); }
        }

        public Boolean IsAdmin
        {
            get { return GetValue<Boolean>("IsAdmin"); }
            set { SetValue<Boolean>("IsAdmin", value); }
        }

        public Boolean CanChangeGroup
        {
            get { return GetValue<Boolean>("CanChangeGroup"); }
            set { SetValue<Boolean>("CanChangeGroup", value); }
        }

        public Boolean EnablePresonelcode
        {
            get { return GetValue<Boolean>("EnablePresonelcode"); }
            set { SetValue<Boolean>("EnablePresonelcode", value); }
        }

        public Boolean Inclusive
        {
            get { return GetValue<Boolean>("Inclusive"); }
            set { SetValue<Boolean>("Inclusive", value); }
        }

        public ImageSource Image
        {
            get { return GetValue<ImageSource>("Image"); }
            set { SetValue<ImageSource>("Image", value); }
        }

        public String Browse
        {
            get { return GetValue<String>("Browse"); }
            set { SetValue<String>("Browse", value); }
        }

        public ObservableCollection<DeviceAmin> Devices
        {
            get { return GetValue<ObservableCollection<DeviceAmin>>("Devices"); }
            set { SetValue<ObservableCollection<DeviceAmin>>("Devices", value); }
        }

        public ObservableCollection<NameIDPair> IdentificationTypes
        {
            get { return GetValue<ObservableCollection<NameIDPair>>("IdentificationTypes"); }
            set { SetValue<ObservableCollection<NameIDPair>>("IdentificationTypes", value); }
        }

        public NameIDPair SelectedIdentificationType
        {
            get { return GetValue<NameIDPair>("SelectedIdentificationType"); }
            set { SetValue<NameIDPair>("SelectedIdentificationType", value); }
        }

        public String PersonalMessage
        {
            get { return GetValue<String>("PersonalMessage"); }
            set { SetValue<String>("PersonalMessage", value); }
        }

        public ObservableCollection<CategoreDeviceClinet> CategoreDeviceClinet
        {
            get { return GetValue<ObservableCollection<CategoreDeviceClinet>>("CategoreDeviceClinet"); }
            set { SetValue<ObservableCollection<CategoreDeviceClinet>>("CategoreDeviceClinet", value); }
        }

        public ObservableCollection<CategoreDeviceClinet> IdentificatonInfos
        {
            get { return GetValue<ObservableCollection<CategoreDeviceClinet>>("IdentificatonInfos"); }
            set { SetValue<ObservableCollection<CategoreDeviceClinet>>("IdentificatonInfos", value); }
        }

        public Nullable<Boolean> AllItems
        {
            get { return GetValue<Nullable<Boolean>>("AllItems"); }
            set { SetValue<Nullable<Boolean>>("AllItems", value); }
        }

        public String GroupNameSearch
        {
            get { return GetValue<String>("GroupNameSearch"); }
            set { SetValue<String>("GroupNameSearch", value); }
        }

        /// <summary>
        /// Stays true except while OnPropertyChanged is pushing AllItems to the devices. While it
        /// is false, device_PropertyChanged skips recomputing AllItems, so a half-updated device
        /// list cannot overwrite the value being applied.
        /// </summary>
        private Boolean prvLock = true;

        /// <summary>
        /// Reacts to AllItems and Devices before calling the base implementation, so device updates
        /// and subscriptions are already in place when the base runs.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "AllItems")
            {
                // A null AllItems is the mixed state the devices produce themselves. Setting it to
                // null leaves every device as it is.
                if (AllItems.HasValue)
                {
                    if (Devices != null)
                    {
                        prvLock = false;
                        foreach (DeviceAmin item in Devices)
                        {
                            // Devices that cannot be admin are neither changed here nor counted
                            // when AllItems is recomputed.
                            if (item.IsCanBeAdmin)
                                item.IsSelectedDevice = AllItems.Value;
                        }
                        prvLock = true;
                    }
                }
            }
            if (arg.PropertyName == "Devices")
            {
                if (Devices != null)
                {
                    // Subscribing to the collection covers devices added or removed later, while
                    // the loop below covers devices already in the new collection.
                    Devices.CollectionChanged += Devices_CollectionChanged;
                    foreach (DeviceAmin item in Devices)
                    {
                        item.PropertyChanged += device_PropertyChanged;
                    }
                }
            }
            base.OnPropertyChanged(arg);
        }

        /// <summary>
        /// Keeps the per-device subscriptions matching the collection's contents. Only Add and
        /// Remove are handled, and other actions are ignored.
        /// </summary>
        private void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (DeviceAmin item in e.NewItems)
                    {
                        item.PropertyChanged += device_PropertyChanged;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (DeviceAmin item in e.OldItems)
                    {
                        item.PropertyChanged -= device_PropertyChanged;
                    }
                    break;
            }
        }

        /// <summary>
        /// Recomputes AllItems only when a device's IsSelectedDevice changes and the flag prvLock
        /// is not held.
        /// </summary>
        private void device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelectedDevice")
            {
                if (Devices != null && prvLock)
                {
                    // A null IsSelectedDevice counts as unselected, and only devices with
                    // IsCanBeAdmin count at all. For example, with A admin-capable and true, B
                    // admin-capable and false, and C not capable and true, the result is null.
                    // With only C true it is false, because no capable device is selected. With A
                    // and B both true it is true. With no capable devices, both Any checks in the
                    // first test fail and the second branch sets false.
                    if (Devices.Any(n => n.IsCanBeAdmin && n.IsSelectedDevice.HasValue && n.IsSelectedDevice.Value)
                        && Devices.Any(n => n.IsCanBeAdmin && (!n.IsSelectedDevice.HasValue || !n.IsSelectedDevice.Value)))
                        AllItems = null;
                    else if (!Devices.Any(n => n.IsCanBeAdmin && n.IsSelectedDevice.HasValue && n.IsSelectedDevice.Value))
                        AllItems = false;
                    else
                        AllItems = true;
                }
            }
        }
    }

    /// <summary>
    /// One category row whose four request methods each raise EventRequest with a different
    /// DeviceIdentificationType. The methods do not consult the IsEnable flags.
    /// </summary>
    public class CategoreDeviceClinet : PresentationEntity
    {
        public int CategoryID { get; set; }

        public String CategoryName
        {
            get { return GetValue<String>("CategoryName"); }
            set { SetValue<String>("CategoryName", value); }
        }

        public Boolean IsEnableFingerprint
        {
            get { return GetValue<Boolean>("IsEnableFingerprint"); }
            set { SetValue<Boolean>("IsEnableFingerprint", value); }
        }
        public Boolean IsEnableCard
        {
            get { return GetValue<Boolean>("IsEnableCard"); }
            set { SetValue<Boolean>("IsEnableCard", value); }
        }
        public Boolean IsEnableFace
        {
            get { return GetValue<Boolean>("IsEnableFace"); }
            set { SetValue<Boolean>("IsEnableFace", value); }
        }
        public Boolean IsEnableIris
        {
            get { return GetValue<Boolean>("IsEnableIris"); }
            set { SetValue<Boolean>("IsEnableIris", value); }
        }
        public event EventHandler<EventRequestArgs> EventRequest;

        public void CardRequest()
        {
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation. The other three request
            // methods use the same pattern.
            EventHandler<EventRequestArgs> eventRequet = EventRequest;
            if (eventRequet != null)
            {
                eventRequet(this, new EventRequestArgs(DeviceIdentificationType.Card));
            }
        }


        public void FingerprintRequest()
        {
            EventHandler<EventRequestArgs> eventRequet = EventRequest;
            if (eventRequet != null)
            {
                eventRequet(this, new EventRequestArgs(DeviceIdentificationType.Fingerprint));
            }
        }

        public void FaceRequest()
        {
            EventHandler<EventRequestArgs> eventRequet = EventRequest;
            if (eventRequet != null)
            {
                eventRequet(this, new EventRequestArgs(DeviceIdentificationType.Face));
            }
        }
        public void EyeRequest()
        {
            EventHandler<EventRequestArgs> eventRequet = EventRequest;
            if (eventRequet != null)
            {
                eventRequet(this, new EventRequestArgs(DeviceIdentificationType.Eye));
            }
        }
    }

    public class DeviceAmin : DataEntity
    {
        /// <summary>
        /// The isAdminDevice argument defaults to false and may be null, giving the device an unset
        /// selection.
        /// </summary>
        public DeviceAmin(String name, Boolean canBeAdmin, Device device, Nullable<Boolean> isAdminDevice = false)
        {
            Name = name;
            IsCanBeAdmin = canBeAdmin;
            Device = device;
            // Setting this in the constructor happens before the device is placed in a view
            // model's Devices, so it cannot trigger an AllItems recomputation.
            IsSelectedDevice = isAdminDevice;
        }

        /// <summary>
        /// Fixed at construction, since the setter is private.
        /// </summary>
        public Device Device { get; private set; }

        public String Name
        {
            get { return GetValue<String>("Name"); }
            private set { SetValue<String>("Name", value); }
        }

        public Boolean IsCanBeAdmin
        {
            get { return GetValue<Boolean>("IsCanBeAdmin"); }
            set { SetValue<Boolean>("IsCanBeAdmin", value); }
        }

        public Nullable<Boolean> IsSelectedDevice
        {
            get { return GetValue<Nullable<Boolean>>("IsSelectedDevice"); }
            set { SetValue<Nullable<Boolean>>("IsSelectedDevice", value); }
        }
    }

    /// <summary>
    /// Plain holder pairing a plug-in key with a local device and its identification types. Nothing
    /// shown here fills or reads these fields.
    /// </summary>
    public class Plugin
    {
        public String PlugInKey;

        public ILocalDevice Device;

        public List<PlugIn.IdentificationType> IdentificationTypes;
    }

    /// <summary>
    /// Carries the requested identification kind to EventRequest handlers. The value cannot change
    /// after construction because the setter is private.
    /// </summary>
    public class EventRequestArgs : EventArgs
    {
        public EventRequestArgs(DeviceIdentificationType identificationType)
        {
            IdentificationType = identificationType;
        }

        public DeviceIdentificationType IdentificationType { get; private set; }
    }
}
