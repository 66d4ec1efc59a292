/*
 * Holds bindable state for a view: a selected user, a collection of shifts with its selected
 * shift, a work-day list with its selected day, two selected items and three button-enabled flags.
 * Most properties store their values through the base class's GetValue and SetValue under a string
 * key, and the class has no logic of its own.
 */
using Solmevel.Silverlight;
using System.Collections.Generic;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.Shift
{
    public class UserTempShiftViewModel : NotifyPropertyChangedBase
    {        
        public UserInfo SelectedUserInfo
        {
            // Getter and setter must use the same key string, here the property name, or reads
            // would not see writes.
            get { return GetValue<UserInfo>("SelectedUserInfo"); }
            set { SetValue("SelectedUserInfo", value); }
        }

        public ShiftInfo SelectedShift
        {
            get { return GetValue<ShiftInfo>("SelectedShift"); }
            set { SetValue("SelectedShift", value); }
        }

        /// <summary>
        /// Items added to or removed from this collection are reported by the collection itself,
        /// while replacing the whole collection goes through SetValue.
        /// </summary>
        public ObservableCollection<ShiftInfo> Shifts
        {
            get { return GetValue<ObservableCollection<ShiftInfo>>("Shifts"); }
            set { SetValue("Shifts", value); }
        }
        
        /// <summary>
        /// Being a plain List, in-place changes to its items raise no notification, so only
        /// assigning a new list goes through SetValue.
        /// </summary>
        public List<NameIDPair> WorkDays
        {
            get { return GetValue<List<NameIDPair>>("WorkDays"); }
            set { SetValue("WorkDays", value); }
        }

        public NameIDPair SelectedWorkDay
        {
            get { return GetValue<NameIDPair>("SelectedWorkDay"); }
            set { SetValue("SelectedWorkDay", value); }
        }

        /// <summary>
        /// These two auto-properties bypass SetValue, so assigning them raises nothing from this
        /// class.
        /// </summary>
        public InternalShiftItem SelectedShiftItem { get; set; }
        public InternalWorkItem SelectedWorkItem { get; set; }

        public bool NextButtonEnabled
        {
            get { return GetValue<bool>("NextButtonEnabled"); }
            set { SetValue("NextButtonEnabled", value); }
        }

        public bool PreButtonEnabled
        {
            get { return GetValue<bool>("PreButtonEnabled"); }
            set { SetValue("PreButtonEnabled", value); }
        }

        public bool CurrentButtonEnabled
        {
            get { return GetValue<bool>("CurrentButtonEnabled"); }
            set { SetValue("CurrentButtonEnabled", value); }
        }

    }
}
