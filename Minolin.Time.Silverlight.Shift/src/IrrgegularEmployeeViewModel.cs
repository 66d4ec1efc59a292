using Solmevel.Silverlight;
using System;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using System.ComponentModel.DataAnnotations;

using Solmevel.Silverlight.Localization;
namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// Irregular employee view model for sheet.
    /// </summary>
    public class IrrgegularEmployeeViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Gets or sets the employee identifier.
        /// </summary>
        /// <value>The employee identifier.</value>
        public string EmployeeID
        {
            get { return GetValue<string>("EmployeeID"); }
            set { SetValue("EmployeeID", value); }
        }

        /// <summary>
        /// Gets or sets the start day. Sheet covers 7 days beginning with the start day.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate
        {
            get { return GetValue<DateTime>("StartDate"); }
            set { SetValue("StartDate", value); }
        }

        /// <summary>
        /// Gets or sets the date of each columns.
        /// </summary>
        /// <value>The days.</value>
        public ObservableCollection<ShamsiDate> Days
        {
            get { return GetValue<ObservableCollection<ShamsiDate>>("Days"); }
            set { SetValue("Days", value); }
        }
        /// <summary>
        /// Gets or sets the irregular groups.
        /// </summary>
        /// <value>The irregular groups.</value>
        public ObservableCollection<IrregularGroupModel> IrregularGroups 
        { 
            get { return GetValue<ObservableCollection<IrregularGroupModel>>("IrregularGroups"); }
            set { SetValue("IrregularGroups", value); }
        }

        /// <summary>
        /// Only a StartDate change rebuilds the columns; every other property name goes straight to
        /// the base.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            if (propertyName == "StartDate")
            {
                // Created on first use only. Later rebuilds reuse the same collection, so views
                // bound to Days keep their binding and see the Clear and Add calls.
                if (Days == null) Days = new ObservableCollection<ShamsiDate>();
                var start = ShamsiDate.FromGregorian(StartDate);
                // Clearing first keeps exactly seven entries however often StartDate changes.
                Days.Clear();
                // Column 0 is the start date itself; start + 6 is the last column.
                Days.Add(start);
                Days.Add(start + 1);
                Days.Add(start + 2);
                Days.Add(start + 3);
                Days.Add(start + 4);
                Days.Add(start + 5);
                Days.Add(start + 6);

            }
            // Called after the rebuild, so StartDate handlers find Days already refilled.
            base.OnNotifyPropertyChanged(propertyName);
        }
    }
}
