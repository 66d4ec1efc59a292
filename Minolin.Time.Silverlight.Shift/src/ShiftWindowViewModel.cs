/*
 * Holds the state of a shift editing window. Most values go through the base class's GetValue and
 * SetValue under a string key equal to the property name. ShiftTypeID sets IsPeriodical.
 * IsPeriodical, IsShiftItemSelected and the item count of the wrapped shift control together
 * decide ShiftItemApplyButtonEnabled. Each work group row carries its own selection flag.
 */
using System;
using Minolin.Time.Silverlight.Controls;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight.Shift
{
    public class ShiftWindowViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Kept only so that ShiftItemApplyButtonEnabled can read how many shift items the control
        /// holds.
        /// </summary>
        private readonly ShiftControlEx prvShift;
        /// <summary>
        /// The three day counters start at 1 instead of the int default of 0.
        /// </summary>
        public ShiftWindowViewModel(ShiftControlEx shift)
        {
            prvShift = shift;
            WorkItemEndDay = 1;
            WorkItemStartDay = 1;
            ShiftItemDay = 1;
        }

        public int? ShiftTypeID
        {
            get { return GetValue<int?>("ShiftTypeID"); }
            set
            {
                SetValue("ShiftTypeID", value);

                // Type 1 clears IsPeriodical and type 2 sets it. Null or any other value stores
                // the ID but leaves IsPeriodical as it was.
                if (value == 1)
                    IsPeriodical = false;
                else if (value == 2)
                    IsPeriodical = true;
            }
        }

        public bool? IsPeriodical
        {
            get { return GetValue<bool?>("IsPeriodical"); }
            set
            {
                SetValue("IsPeriodical", value);
                // ShiftItemApplyButtonEnabled has no setter and is computed partly from this
                // value, so it is announced again here.
                OnNotifyPropertyChanged("ShiftItemApplyButtonEnabled");
            }
        }

        public DateTime? ShiftItemStart
        {
            get { return GetValue<DateTime?>("ShiftItemStart"); }
            set
            { SetValue("ShiftItemStart", value); }
        }

        public DateTime? ShiftItemEnd
        {
            get { return GetValue<DateTime?>("ShiftItemEnd"); }
            set
            { SetValue("ShiftItemEnd", value); }
        }

        /// <summary>
        /// The int day properties read back through GetValue&lt;int&gt;, so each relies on the
        /// constructor having stored a value.
        /// </summary>
        public int ShiftItemDay
        {
            get { return GetValue<int>("ShiftItemDay"); }
            set { SetValue("ShiftItemDay", value); }
        }

        public int WorkItemStartDay
        {
            get { return GetValue<int>("WorkItemStartDay"); }
            set { SetValue("WorkItemStartDay", value); }

        }

        public DateTime? WorkItemStart
        {
            get { return GetValue<DateTime?>("WorkItemStart"); }
            set
            { SetValue("WorkItemStart", value); }
        }

        public int WorkItemEndDay
        {
            get { return GetValue<int>("WorkItemEndDay"); }
            set { SetValue("WorkItemEndDay", value); }
        }

        public DateTime? WorkItemEnd
        {
            get { return GetValue<DateTime?>("WorkItemEnd"); }
            set
            { SetValue("WorkItemEnd", value); }
        }

        public byte? WorkTypeID
        {
            get { return GetValue<byte?>("WorkTypeID"); }
            set { SetValue("WorkTypeID", value); }
        }

        public byte? OrganizationID
        {
            get { return GetValue<byte?>("OrganizationID"); }
            set { SetValue("OrganizationID", value); }
        }

        public string ShiftName
        {
            get { return GetValue<string>("ShiftName"); }
            set { SetValue("ShiftName", value); }
        }

        /// <summary>
        /// Unlike the keyed properties, this is a plain auto-property, and its setter raises no
        /// notification in this class.
        /// </summary>
        public int ShiftID { get; set; }

        public bool IsWorkItemSelected
        {
            get { return GetValue<bool>("IsWorkItemSelected"); }
            set { SetValue("IsWorkItemSelected", value); }
        }

        public bool IsShiftItemSelected
        {
            get { return GetValue<bool>("IsShiftItemSelected"); }
            set
            {
                SetValue("IsShiftItemSelected", value);
                // The apply-button state also depends on the selection, so it is re-announced when
                // the selection changes.
                OnNotifyPropertyChanged("ShiftItemApplyButtonEnabled");

            }
        }

        public bool ShiftItemApplyButtonEnabled
        {
            get
            {
                // If IsPeriodical is null, then null == true is false and the button is off. If it
                // is true with no shift items, the button is on. If it is true with 3 items and
                // none selected, the button is off.
                return ((prvShift.ShiftItems.Count == 0 || IsShiftItemSelected) && IsPeriodical == true);
            }
        }

        /// <summary>
        /// A plain auto-property, so changes made after binding are not announced.
        /// </summary>
        public bool WorkGroupEnabled { get; set; }

        /// <summary>
        /// Holds the service-reference Shift object as is, outside the keyed store.
        /// </summary>
        public Minolin.Time.Silverlight.General.ShiftServiceReference.Shift Shift { get; set; }

        public ObservableCollection<ShiftWorkGroupDetail> WorkGroups
        {
            get { return GetValue<ObservableCollection<ShiftWorkGroupDetail>>("WorkGroups"); }
            set { SetValue<ObservableCollection<ShiftWorkGroupDetail>>("WorkGroups", value); }
        }

        public string SelectedWorkGroupNames
        {
            get { return GetValue<string>("SelectedWorkGroupNames"); }
            set { SetValue<string>("SelectedWorkGroupNames", value); }
        }
    }

    /// <summary>
    /// One row in the work group list. Selection and name go through the keyed store, while the ID
    /// is a plain property.
    /// </summary>
    public class ShiftWorkGroupDetail : NotifyPropertyChangedBase
    {
        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue("IsSelected", value); }
        }

        public string WorkGroupName
        {
            get { return GetValue<string>("WorkGroupName"); }
            set { SetValue("WorkGroupName", value); }
        }

        public int WorkGroupID { get; set; }
    }
}
