/*
 * Wraps one leave law and its two child laws as an editable item in a positional list: index 0 is
 * the header, whose Caption holds the Work flag, index 1 the duration and its unit, and index 2
 * the maximum count and its interval unit. The overridden OnNotifyPropertyChanged ties the units
 * together: any DurationUnitTypeID notice clears the interval and rebuilds FilteredIntervalTypes.
 * Clone copies the laws into an item built without defaults, and AcceptChanges(ids) assigns saved
 * IDs before handing the list to GlobalData.DefaultLaws.FillWith.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using System.Windows;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Setting
{
    public class VacationLawItem: NotifyPropertyChangedBase
    {
        List<Law> prvItems;

        /// <summary>
        /// Only instances made through this constructor, including those from the list-based one,
        /// listen to PropertyChanging; clones do not.
        /// </summary>
        public VacationLawItem()
            : this(true)
        {
            PropertyChanging += VacationLawItem_PropertyChanging;
        }

        void VacationLawItem_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "Title")
            {
                OnNotifyPropertyChanged("TitleEx");
            }
        }

        /// <summary>
        /// With isNew, the default laws are created and a DurationUnitTypeID notice is raised, so
        /// the override resets MaxOccuringInterval to 0 and fills FilteredIntervalTypes for the
        /// starting unit 0. Clone passes false, leaving prvItems null until it assigns its own
        /// list.
        /// </summary>
        VacationLawItem(bool isNew)
        {
            if (isNew)
            {
                prvItems = new List<Law>();
                prvItems.Add(new Law { ControlTypeID = (int)LawControlType.CheckBox, DefaultValue = "False", LawTypeID = (int)LawFilter.LeaveLaws });
                prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBoxWithUnit, LawName = Resources.Duration, LawTypeID = (int)LawFilter.LeaveLaws, DefaultValue = "1", UnitTypeID = 0 });
                prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBoxWithUnit, LawName = Resources.MaxCount, LawTypeID = (int)LawFilter.LeaveLaws, DefaultValue = "1", UnitTypeID = 0 });
                OnNotifyPropertyChanged("DurationUnitTypeID");
            }
            FilteredDurationTypes = GlobalData.LawUnitTypes.Where(n => !n.IsTimeInterval && n.UnitTypeID != 1 && n.UnitTypeID != 12).ToList();
        }

        public VacationLawItem(IEnumerable<Law> laws, Law law)
            : this()
        {
            // By now this() has built default laws and interval lists from unit 0; they are
            // replaced here by the loaded law and the children whose ParentID matches its LawID,
            // in their order within laws.
            prvItems = new List<Law>();
            prvItems.Add(law);
            prvItems.AddRange(laws.Where(n => n.ParentID == law.LawID));
        }

        public void AcceptChanges(VacationLawItem source)
        {
            // DurationUnitTypeID must be set before MaxOccuringInterval: its notice resets the
            // interval to 0, so the reverse order would lose the copied interval.
            Duration = source.Duration;
            DurationUnitTypeID = source.DurationUnitTypeID;
            MaxOccuringInterval = source.MaxOccuringInterval;
            MaxOccuringTimes = source.MaxOccuringTimes;
            Title = source.Title;
            Work = source.Work;
        }

        /// <summary>
        /// Needs at least three IDs: iDs[0] for the header, and iDs[1] and iDs[2] for the duration
        /// and count laws, whose ParentID then points at the header.
        /// </summary>
        public void AcceptChanges(List<int> iDs)
        {
            prvItems[0].LawID = iDs[0];
            prvItems[1].LawID = iDs[1];
            prvItems[1].ParentID = iDs[0];
            prvItems[2].LawID = iDs[2];
            prvItems[2].ParentID = iDs[0];

            GlobalData.DefaultLaws.FillWith(prvItems);
        }

        public bool Work
        {
            get
            {
                // An empty Caption is first replaced with "true", so Work defaults to true; this
                // write raises no change notice. The setter stores "True" or "False", which
                // Boolean.Parse reads back.
                if (String.IsNullOrEmpty(prvItems[0].Caption))
                {
                    prvItems[0].Caption = "true";
                }
                return Boolean.Parse(prvItems[0].Caption);
            }
            set
            {
                prvItems[0].Caption = value.ToString();
                OnNotifyPropertyChanged("Work");
            }
        }

        public Visibility WorkVisibility
        {
            // Shown for duration units above 2; a null UnitTypeID compares false and collapses it.
            get { return prvItems[1].UnitTypeID > 2 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public int Duration
        {
            // Parsed and formatted with the current culture; non-numeric text throws
            // FormatException.
            get { return Int32.Parse(prvItems[1].DefaultValue); }
            set
            {
                prvItems[1].DefaultValue = value.ToString();
                OnNotifyPropertyChanged("Duration");
            }
        }

        public byte DurationUnitTypeID
        {
            // Throws InvalidOperationException if the duration law has no UnitTypeID.
            get { return prvItems[1].UnitTypeID.Value; }
            set
            {
                prvItems[1].UnitTypeID = value;
                OnNotifyPropertyChanged("DurationUnitTypeID");
                OnNotifyPropertyChanged("WorkVisibility");
            }
        }

        public byte MaxOccuringInterval
        {
            get { return prvItems[2].UnitTypeID.Value; }
            set
            {
                prvItems[2].UnitTypeID = value;
                OnNotifyPropertyChanged("MaxOccuringInterval");
            }
        }

        public byte MaxOccuringTimes
        {
            // Byte.Parse limits the stored count to 0–255; larger text throws OverflowException.
            get { return Byte.Parse(prvItems[2].DefaultValue); }
            set
            {
                prvItems[2].DefaultValue = value.ToString();
                OnNotifyPropertyChanged("MaxOccuringTimes");
            }
        }

        public string Title
        {
            get { return prvItems[0].LawName; }
            set
            {
                prvItems[0].LawName = value;
                OnNotifyPropertyChanged("Title");
            }
        }

        public string TitleEx
        {
            get { return GlobalData.XmlConverter.Convert(Title); }
        }

        public int LawID
        {
            get { return prvItems[0].LawID; }
            set
            {
                prvItems[0].LawID = value;
                OnNotifyPropertyChanged("LawID");
            }
        }

        public List<Law> Items
        {
            get { return prvItems; }
        }

        public List<LawUnitType> FilteredDurationTypes
        {
            get { return GetValue<List<LawUnitType>>("FilteredDurationTypes"); }
            set { SetValue("FilteredDurationTypes", value); }
        }

        public List<LawUnitType> FilteredIntervalTypes
        {
            get { return GetValue<List<LawUnitType>>("FilteredIntervalTypes"); }
            set { SetValue("FilteredIntervalTypes", value); }
        }

        public VacationLawItem Clone()
        {
            var item = new VacationLawItem(false);
            item.prvItems = prvItems.Select(n => new Law
            {
                LawID = n.LawID,
                DefaultValue = n.DefaultValue,
                UnitTypeID = n.UnitTypeID,
                ParentID = n.ParentID,
                LawName = n.LawName,
                ControlTypeID = n.ControlTypeID,
                LawTypeID = n.LawTypeID,
                Caption = n.Caption
            }).ToList();

            // The private constructor raised no DurationUnitTypeID notice, so the interval list is
            // built here from the copied unit, while MaxOccuringInterval keeps its copied value.
            if (item.DurationUnitTypeID == (int)UnitType.Day)
            {
                item.FilteredIntervalTypes = GlobalData.LawUnitTypes.Where(n => n.IsTimeInterval && n.UnitTypeID < 8).ToList();
            }
            else
            {
                item.FilteredIntervalTypes = GlobalData.LawUnitTypes.Where(n => n.IsTimeInterval && n.UnitTypeID > 5).ToList();
            }

            return item;
        }

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            // Example: switching the duration to Month clears MaxOccuringInterval, whose own
            // notice does not re-enter this branch, and leaves only interval types with IDs above
            // 7; Day keeps IDs below 8, and any other unit keeps IDs above 5.
            if (propertyName == "DurationUnitTypeID")
            {
                MaxOccuringInterval = 0;
                if (DurationUnitTypeID == (int)UnitType.Day)
                {
                    FilteredIntervalTypes = GlobalData.LawUnitTypes.Where(n => n.IsTimeInterval && n.UnitTypeID < 8).ToList();
                }
                else if (DurationUnitTypeID == (int)UnitType.Month)
                {
                    FilteredIntervalTypes = GlobalData.LawUnitTypes.Where(n => n.IsTimeInterval && n.UnitTypeID > 7).ToList();
                }
                else
                {
                    FilteredIntervalTypes = GlobalData.LawUnitTypes.Where(n => n.IsTimeInterval && n.UnitTypeID > 5).ToList();
                }
            }
        }
    }
}
