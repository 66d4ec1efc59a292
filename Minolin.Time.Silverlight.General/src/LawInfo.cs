/*
 * Extends a Law received from the general service with per-assignment state: the current value,
 * the changed and default flags, and the start date. Setting any of these raises a property-change
 * notification. An instance is built from a Law and filled from either service's LawData through
 * LoadLawData. Explicit casts turn it back into a WorkGroupServiceReference or
 * UserServiceReference LawData, carrying only the assignment fields and the LawID.
 */
using Minolin.Time.Silverlight.General.GeneralServiceReference;

namespace Minolin.Time.Silverlight.General
{
    public class LawInfo : Law
    {
        private string prvCurrentValue;
        private bool prvIsChanged;
        private bool prvIsDefault;
        private System.DateTime prvStartDate;

        /// <summary>
        /// Casting out copies only the five fields that LawData holds; descriptive Law fields such
        /// as the name and group are not carried.
        /// </summary>
        public static explicit operator WorkGroupServiceReference.LawData(LawInfo lawInfo)
        {
            return new WorkGroupServiceReference.LawData
            {
                CurrentValue = lawInfo.CurrentValue,
                IsChanged = lawInfo.IsChanged,
                IsDefault = lawInfo.IsDefault,
                LawID = lawInfo.LawID,
                StartDate = lawInfo.StartDate
            };
        }

        public static explicit operator Minolin.Time.Silverlight.General.UserServiceReference.LawData(LawInfo lawInfo)
        {
            return new Minolin.Time.Silverlight.General.UserServiceReference.LawData
            {
                CurrentValue = lawInfo.CurrentValue,
                IsChanged = lawInfo.IsChanged,
                IsDefault = lawInfo.IsDefault,
                LawID = lawInfo.LawID,
                StartDate = lawInfo.StartDate
            };
        }

        /// <summary>
        /// Copies every descriptive field from the source Law and seeds CurrentValue with its
        /// DefaultValue, so a freshly built LawInfo holds the default until LoadLawData runs.
        /// </summary>
        public LawInfo(Law law)
        {
            ControlTypeID = law.ControlTypeID;
            DefaultValue = law.DefaultValue;
            CurrentValue = law.DefaultValue;
            Group = law.Group;
            IsPermanent = law.IsPermanent;
            IsSystemic = law.IsSystemic;
            LawID = law.LawID;
            LawName = law.LawName;
            LawTypeID = law.LawTypeID;
            ParentID = law.ParentID;
            UnitTypeID = law.UnitTypeID;
        }

        public string CurrentValue
        {
            get { return prvCurrentValue; }
            set
            {
                // A notification is raised only when the value actually differs, so assigning the
                // same value again triggers nothing.
                if (!Equals(prvCurrentValue, value))
                {
                    prvCurrentValue = value;
                    RaisePropertyChanged("CurrentValue");
                }
            }
        }
        public bool IsChanged
        {
            get
            {
                return prvIsChanged;
            }
            set
            {
                if (!prvIsChanged.Equals(value))
                {
                    prvIsChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        public bool IsDefault
        {
            get
            {
                return prvIsDefault;
            }
            set
            {
                if (!prvIsDefault.Equals(value))
                {
                    prvIsDefault = value;
                    RaisePropertyChanged("IsDefault");
                }
            }
        }
        public System.DateTime StartDate
        {
            get { return prvStartDate; }
            set
            {
                if (!Equals(prvStartDate, value))
                {
                    prvStartDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so loading raises no PropertyChanged events for the
        /// loaded values.
        /// </summary>
        public void LoadLawData(WorkGroupServiceReference.LawData lawData)
        {
            prvStartDate = lawData.StartDate;
            prvCurrentValue = lawData.CurrentValue;
            prvIsChanged = lawData.IsChanged;
            prvIsDefault = lawData.IsDefault;
        }

        /// <summary>
        /// Performs the same load as the work-group overload, but returns the instance so the call
        /// can be chained, for example right after constructing from a Law.
        /// </summary>
        public LawInfo LoadLawData(Minolin.Time.Silverlight.General.UserServiceReference.LawData lawData)
        {
            prvStartDate = lawData.StartDate;
            prvCurrentValue = lawData.CurrentValue;
            prvIsChanged = lawData.IsChanged;
            prvIsDefault = lawData.IsDefault;
            return this;
        }

    }
}
