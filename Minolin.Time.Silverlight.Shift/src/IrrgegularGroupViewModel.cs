/*
 * Holds view-model state for a weekly grid of irregular work days, organised by group or employee.
 * IrrgegularGroupViewModel keeps a start date. Whenever a StartDate change passes through its
 * override, it rebuilds Days as seven consecutive Shamsi dates beginning at that date. Each
 * IrregularGroupModel carries its row of IrregularDayModel cells. A cell stores nullable work,
 * overtime and rest ranges and three flags: IsAssign gates the other two, and IsRest and
 * IsMiddelOverWork switch each other off. Auto-properties such as SelectedItem, GroupID, ID,
 * IndexDay and IndexGroup do not go through GetValue/SetValue and raise no change notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;

namespace Minolin.Time.Silverlight.Shift
{
    public class IrrgegularGroupViewModel : NotifyPropertyChangedBase
    {
        public IrrgegularGroupViewModel()
        {
            // Today is the default start date. IrregularGroups gets an empty collection here, but
            // IrregularEmployees is not created in the constructor.
            StartDate = DateTime.Today;
            IrregularGroups = new ObservableCollection<IrregularGroupModel>();
        }

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            // The base handling runs first. Days is then replaced by a new collection rather than
            // edited in place, so views must react to the Days property change, not to collection
            // changes.
            base.OnNotifyPropertyChanged(propertyName);

            if (propertyName == "StartDate")
            {
                ShamsiDate shamsiStartDate = ShamsiDate.FromGregorian(StartDate);
                // Seven entries make one week. A start date d gives d, d + 1 … d + 6 through
                // ShamsiDate's + operator.
                Days = new ObservableCollection<ShamsiDate>()
                           {
                               shamsiStartDate,
                               shamsiStartDate + 1,
                               shamsiStartDate + 2,
                               shamsiStartDate + 3,
                               shamsiStartDate + 4,
                               shamsiStartDate + 5,
                               shamsiStartDate + 6 
                           };
            }
        }

        public DateTime StartDate
        {
            get { return this.GetValue<DateTime>("StartDate"); }
            set { this.SetValue<DateTime>("StartDate", value); }
        }

        public ObservableCollection<ShamsiDate> Days
        {
            get { return this.GetValue<ObservableCollection<ShamsiDate>>("Days"); }
            set { this.SetValue<ObservableCollection<ShamsiDate>>("Days", value); }
        }
        public ObservableCollection<IrregularGroupModel> IrregularGroups
        {
            get { return this.GetValue<ObservableCollection<IrregularGroupModel>>("IrregularGroups"); }
            set { this.SetValue<ObservableCollection<IrregularGroupModel>>("IrregularGroups", value); }
        }
        public ObservableCollection<IrregularGroupModel> IrregularEmployees
        {
            get { return this.GetValue<ObservableCollection<IrregularGroupModel>>("IrregularEmployees"); }
            set { this.SetValue<ObservableCollection<IrregularGroupModel>>("IrregularEmployees", value); }
        }
        /// <summary>
        /// This is a plain property, so setting it raises no change notification.
        /// </summary>
        public IrregularDayModel SelectedItem { get; set; }

        public int TabIndex
        {
            get { return this.GetValue<int>("TabIndex"); }
            set { this.SetValue<int>("TabIndex", value); }
        }
        public string Title
        {
            get { return this.GetValue<string>("Title"); }
            set { this.SetValue<string>("Title", value); }
        }
    }

    public class IrregularGroupModel : NotifyPropertyChangedBase
    {
        public int GroupID { get; set; }
        public string Name
        {
            get { return this.GetValue<string>("Name"); }
            set { this.SetValue<string>("Name", value); }
        }
        public string PersonelCode
        {
            get { return this.GetValue<string>("PersonelCode"); }
            set { this.SetValue<string>("PersonelCode", value); }
        }
        public ObservableCollection<IrregularDayModel> IrregularDays
        {
            get { return this.GetValue<ObservableCollection<IrregularDayModel>>("IrregularDays"); }
            set { this.SetValue<ObservableCollection<IrregularDayModel>>("IrregularDays", value); }
        }
    }

    public class IrregularDayModel : NotifyPropertyChangedBase
    {
        public int? ID { get; set; }

        public TimeSpan? StartOverTime
        {
            get { return this.GetValue<TimeSpan?>("StartOverTime"); }
            set { this.SetValue<TimeSpan?>("StartOverTime", value); }
        }

        public TimeSpan? EndOverTime
        {
            get { return this.GetValue<TimeSpan?>("EndOverTime"); }
            set { this.SetValue<TimeSpan?>("EndOverTime", value);}
        }

        public TimeSpan? StarWork
        {
            get { return this.GetValue<TimeSpan?>("StarWork"); }
            set { this.SetValue<TimeSpan?>("StarWork", value);}
        }

        public TimeSpan? EndWork
        {
            get { return this.GetValue<TimeSpan?>("EndWork"); }
            set { this.SetValue<TimeSpan?>("EndWork", value);}
        }

        public TimeSpan? StartMiddelOverWork
        {
            get { return this.GetValue<TimeSpan?>("StartMiddelOverWork"); }
            set { this.SetValue<TimeSpan?>("StartMiddelOverWork", value);}
        }

        public TimeSpan? EndMiddelOverWork
        {
            get { return this.GetValue<TimeSpan?>("EndMiddelOverWork"); }
            set { this.SetValue<TimeSpan?>("EndMiddelOverWork", value);}
        }

        public TimeSpan? StartRest
        {
            get { return this.GetValue<TimeSpan?>("StartRest"); }
            set { this.SetValue<TimeSpan?>("StartRest", value);}
        }

        public TimeSpan? EndRest
        {
            get { return this.GetValue<TimeSpan?>("EndRest"); }
            set { this.SetValue<TimeSpan?>("EndRest", value);}
        }

        public bool IsMiddelOverWork
        {
            // While IsAssign is false the getter reports false whatever was stored. The stored
            // value shows again once IsAssign becomes true.
            get { return IsAssign ? this.GetValue<bool>("IsMiddelOverWork") : IsAssign; }
            set
            {
                // Setting true clears IsRest. Setting false leaves IsRest alone, so the two
                // setters never call each other back and forth.
                if (IsRest && value)
                {
                    IsRest = false;
                }
                this.SetValue<bool>("IsMiddelOverWork", value);
            }
        }

        public bool IsRest
        {
            get { return IsAssign ? this.GetValue<bool>("IsRest") : IsAssign; }
            set
            {
                // This mirrors IsMiddelOverWork: turning IsRest on turns IsMiddelOverWork off.
                if (IsMiddelOverWork && value)
                {
                    IsMiddelOverWork = false;
                }
                this.SetValue<bool>("IsRest", value);
            }
        }

        public bool IsAssign
        {
            get { return this.GetValue<bool>("IsAssign"); }
            set
            {
                this.SetValue<bool>("IsAssign", value);
            }
        }

        /// <summary>
        /// IsMiddelOverWork and IsRest both read IsAssign, so a change to IsAssign also raises
        /// notifications for those two, letting bound views re-read them. They are raised before
        /// IsAssign's own notification.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            if (propertyName == "IsAssign")
            {
                OnNotifyPropertyChanged("IsMiddelOverWork");
                OnNotifyPropertyChanged("IsRest");
            }
            base.OnNotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Plain auto-properties holding the cell's day and group indexes; setting them raises no
        /// notification.
        /// </summary>
        public int IndexDay { get; set; }
        public int IndexGroup { get; set; }


        public Brush Background
        {
            get { return this.GetValue<Brush>("Background"); }
            set { this.SetValue<Brush>("Background", value); }
        }
    }
}
