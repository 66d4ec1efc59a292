/*
 * Holds the editable state of one item and its device choices for a window. Every value is stored
 * in the DataEntity base through string-keyed GetValue and SetValue calls. When a change
 * notification for a selection or checkbox reaches OnPropertyChanged, the override fills in the
 * values that depend on it. The selected reader supplies the output list, the selected relay
 * supplies its relay indexes, the time-restricted checkbox sets ItemType and the wardrobe flag
 * sets SingleRelaySelection. Each key string must match its property name, because the override
 * compares notification names against those same strings.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
    public class ItemViewModel : DataEntity
    {
        /// <summary>
        /// Only stores the owning window; every other property stays unset until something assigns
        /// it.
        /// </summary>
        public ItemViewModel(ItemWindow itemWindow)
        {
            prvItemWindow = itemWindow;
        }
        ItemWindow prvItemWindow;

        /// <summary>
        /// Reacts to a change by its property name before handing the event to the base class; each
        /// branch only writes other properties, so a change to any name not listed here just passes
        /// through.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {            
            if (arg.PropertyName == "SelectedReader")
            {
                // The output code control is enabled on any reader change, including a change to
                // null.
                OutputCodeEnabled = true;
                // With a null reader the previous SupportedOutputs list stays in place.
                if (SelectedReader != null)
                {
                    // Reads the output list from the reader's device type, so a non-null
                    // SelectedReader must have Device and DeviceType set.
                    SupportedOutputs = SelectedReader.Device.DeviceType.SupportedOutputs;
                }
            }           
            if (arg.PropertyName == "SelectedRelay")
            {
                if (SelectedRelay != null)
                {
                    // Replaces the index list with the selected relay's own list; clearing the
                    // relay keeps the old list.
                    RelayIndexesList = SelectedRelay.RelayIndexesList;
                }
            }
            if (arg.PropertyName == "TimeRestrictedCardTypeIsChecked")
            {                
                // ItemType mirrors the checkbox: checked gives true, unchecked gives false.
                if (TimeRestrictedCardTypeIsChecked)
                {                    
                    ItemType = true;                   
                }
                else
                {
                    ItemType = false;
                }
            }
            
            // A null wardrobe value matches neither branch and leaves SingleRelaySelection as it
            // was.
            if (arg.PropertyName == "ItemHasWardrobe" && ItemHasWardrobe != null)
            {                
                // Wardrobe and single relay selection are kept opposite: true gives
                // SingleRelaySelection false, and false gives true.
                if ((bool)ItemHasWardrobe == true)
                {
                    SingleRelaySelection = false;                   
                }                
                else if ((bool)ItemHasWardrobe == false)
                {
                    SingleRelaySelection = true;
                }            
            }            
            // Runs only after the derived properties above have been assigned.
            base.OnPropertyChanged(arg);
        }

        #region Item Properties
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Nullable, so the amount can be left unset rather than forced to zero.
        /// </summary>
        public Nullable<Int64> Amount
        {
            get { return GetValue<Nullable<Int64>>("Amount"); }
            set { SetValue("Amount", value); }
        }
        
        public Nullable<Int64> MinimumCredit
        {
            get { return GetValue<Nullable<Int64>>("MinimumCredit"); }
            set { SetValue("MinimumCredit", value); }
        }

        public Nullable<TimeSpan> Duration
        {
            get { return GetValue<Nullable<TimeSpan>>("Duration"); }
            set { SetValue("Duration", value); }
        }

        public Nullable<TimeSpan> StartDelay
        {
            get { return GetValue<Nullable<TimeSpan>>("StartDelay"); }
            set { SetValue("StartDelay", value); }
        }

        /// <summary>
        /// Item the editor was given; null when there is none, which also decides
        /// SaveExitButtonVisibility.
        /// </summary>
        public Item OriginalItem
        {
            get { return GetValue<Item>("OriginalItem"); }
            set { SetValue("OriginalItem", value); }
        }

        public Visibility SaveExitButtonVisibility
        {
            get
            {
                // Computed on each read rather than stored: with OriginalItem null the button is
                // Visible, otherwise Collapsed.
                return OriginalItem == null ? Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }       

        #endregion

        #region GUI Properties
        public Group SelectedGroup
        {
            get { return GetValue<Group>("SelectedGroup"); }
            set { SetValue("SelectedGroup", value); }
        }

        public List<Group> Groups
        {
            get { return GetValue<List<Group>>("Groups"); }
            set { SetValue("Groups", value); }
        }

        /// <summary>
        /// Written by the time-restricted checkbox branch in OnPropertyChanged as well as by direct
        /// assignment.
        /// </summary>
        public bool ItemType
        {
            get { return GetValue<bool>("ItemType"); }
            set { SetValue("ItemType", value); }
        }

        public List<DeviceViewModel> Printers
        {
            get { return GetValue<List<DeviceViewModel>>("Printers"); }
            set { SetValue("Printers", value); }
        }

        public List<DeviceViewModel> Readers
        {
            get { return GetValue<List<DeviceViewModel>>("Readers"); }
            set { SetValue("Readers", value); }
        }

        public List<DeviceViewModel> Relays
        {
            get { return GetValue<List<DeviceViewModel>>("Relays"); }
            set { SetValue("Relays", value); }
        }

        public DeviceViewModel SelectedPrinter
        {
            get { return GetValue<DeviceViewModel>("SelectedPrinter"); }
            set { SetValue("SelectedPrinter", value); }
        }

        public DeviceViewModel SelectedReader
        {
            get { return GetValue<DeviceViewModel>("SelectedReader"); }
            set { SetValue("SelectedReader", value); }
        }

        public DeviceViewModel SelectedRelay
        {
            get { return GetValue<DeviceViewModel>("SelectedRelay"); }
            set { SetValue("SelectedRelay", value); }
        }

        /// <summary>
        /// Filled from SelectedRelay whenever a non-null relay is selected.
        /// </summary>
        public List<RelayDetailsViewModel> RelayIndexesList
        {
            get { return GetValue<List<RelayDetailsViewModel>>("RelayIndexesList"); }
            set { SetValue("RelayIndexesList", value); }
        }

        public RelayDetailsViewModel SelectedRelayIndex
        {
            get { return GetValue<RelayDetailsViewModel>("SelectedRelayIndex"); }
            set { SetValue("SelectedRelayIndex", value); }
        }

        public List<SupportedOutput> SupportedOutputs
        {
            get { return GetValue<List<SupportedOutput>>("SupportedOutputs"); }
            set { SetValue("SupportedOutputs", value); }
        }

        public SupportedOutput SelectedSupportedOutput
        {
            get { return GetValue<SupportedOutput>("SelectedSupportedOutput"); }
            set { SetValue("SelectedSupportedOutput", value); }
        }

        /// <summary>
        /// Byte-sized, so the index ranges from 0 to 255, or is null when unset.
        /// </summary>
        public Nullable<byte> RelayIndex
        {
            get { return GetValue<Nullable<byte>>("RelayIndex"); }
            set { SetValue("RelayIndex", value); }
        }

        public bool OutputCodeEnabled
        {
            get { return GetValue<bool>("OutputCodeEnabled"); }
            set { SetValue("OutputCodeEnabled", value); }
        }

        public bool TimeRestrictedCardTypeIsChecked
        {
            get { return GetValue<bool>("TimeRestrictedCardTypeIsChecked"); }
            set { SetValue("TimeRestrictedCardTypeIsChecked", value); }
        }

        public bool SingleRelaySelection
        {
            get { return GetValue<bool>("SingleRelaySelection"); }
            set { SetValue("SingleRelaySelection", value); }
        }

        public bool ExitCardReaderEnabled
        {
            get { return GetValue<bool>("ExitCardReaderEnabled"); }
            set { SetValue("ExitCardReaderEnabled", value); }
        }

        public DeviceViewModel SelectedExitReader
        {
            get { return GetValue<DeviceViewModel>("SelectedExitReader"); }
            set { SetValue("SelectedExitReader", value); }
        }

        public string AmountTitle
        {
            get { return GetValue<string>("AmountTitle"); }
            set { SetValue("AmountTitle", value); }
        }

        /// <summary>
        /// Three-state value: true, false or null; only true and false change SingleRelaySelection
        /// in OnPropertyChanged.
        /// </summary>
        public Nullable<bool> ItemHasWardrobe
        {
            get { return GetValue<Nullable<bool>>("ItemHasWardrobe"); }
            set { SetValue("ItemHasWardrobe", value); }
        }
        #endregion

       
    }
}
