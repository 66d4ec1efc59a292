/*
 * Holds one user's data for a Silverlight view: ID, names, personnel code, a selection flag, a
 * start date, an enabled flag and three Visibility values. Every property except EmploymentEndDate
 * reads and writes through the inherited GetValue and SetValue, keyed by a string equal to the
 * property name.
 */
using Solmevel.Silverlight;
using System;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Process
{
    public class UserItem : NotifyPropertyChangedBase
    {
        public int UserID
        {
            // Getter and setter must pass the same key, or reads would return a different entry
            // from the one writes update.
            get { return GetValue<int>("UserID"); }
            set { SetValue<int>("UserID", value); }
        }

        /// <summary>
        /// First name of person
        /// </summary>
        public string FirstName
        {
            get { return GetValue<string>("FirstName"); }
            set { SetValue<string>("FirstName", value); }
        }

        /// <summary>
        /// Last name of person
        /// </summary>
        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue<string>("LastName", value); }
        }

        public bool Select
        {
            get { return GetValue<bool>("Select"); }
            set { SetValue<bool>("Select", value); }
        }

        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue<string>("PersonelCode", value); }
        }

        /// <summary>
        /// Nullable, so the date may be left empty, unlike EmploymentEndDate.
        /// </summary>
        public Nullable<DateTime> FromDate
        {
            get { return GetValue<Nullable<DateTime>>("FromDate"); }
            set { SetValue<Nullable<DateTime>>("FromDate", value); }
        }

        public bool IsEnabled
        {
            get { return GetValue<bool>("IsEnabled"); }
            set { SetValue<bool>("IsEnabled", value); }
        }

        /// <summary>
        /// A plain auto-property, so assignments bypass SetValue and the base class's keyed store.
        /// </summary>
        public DateTime EmploymentEndDate { get; set; }

        /// <summary>
        /// Each of the three Visibility values is set on its own, and nothing here keeps them
        /// mutually exclusive.
        /// </summary>
        public Visibility InProgressVisibility
        {
            get { return GetValue<Visibility>("InProgressVisibility"); }
            set { SetValue<Visibility>("InProgressVisibility", value); }
        }
        public Visibility DoneVisibility
        {
            get { return GetValue<Visibility>("DoneVisibility"); }
            set { SetValue<Visibility>("DoneVisibility", value); }
        }
        public Visibility UpdateHistoryVisibility
        {
            get { return GetValue<Visibility>("UpdateHistoryVisibility"); }
            set { SetValue<Visibility>("UpdateHistoryVisibility", value); }
        }
    }
}
