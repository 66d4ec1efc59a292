/*
 * Wraps one mission law and its coefficient child laws as a single editable item in a positional
 * list: index 0 is the header law, and indices 1 to 4 hold the in, out, official-holiday and
 * agreemental-holiday coefficients. Properties read and write those Law objects directly and raise
 * change notices. Clone gives a separate copy of the laws, AcceptChanges(source) copies values
 * across from another item, and AcceptChanges(ids) writes saved IDs into the laws before handing
 * the list to GlobalData.DefaultLaws.FillWith.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Setting
{
    public class MissionLawItem : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Positional store shared by every property; the coefficient properties index 1 to 4
        /// directly, so they throw ArgumentOutOfRangeException when fewer children are present.
        /// </summary>
        List<Law> prvItems;

        /// <summary>
        /// Compared with ParentID: this value or 0 exposes the coefficients, but only this value
        /// gets child IDs in AcceptChanges(ids).
        /// </summary>
        public static int HourlyMissionTypeID = 319;
        public static int DailyMissionTypeID = 340;

        public MissionLawItem()
        {
            // A new item starts with an unchecked header (DefaultValue "False") and four
            // coefficient laws defaulting to "0.01", none with a ParentID.
            prvItems = new List<Law>();
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.CheckBox, DefaultValue = "False", LawTypeID = (int)LawFilter.MissionLaws });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.InCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.OutCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.OfficialHolidayCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.AgreementalHolidayCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
        }

        public MissionLawItem(IEnumerable<Law> laws, Law law)
        {
            prvItems = new List<Law>();
            prvItems.Add(law);
            // Children keep the order they have in laws, and that order decides which child each
            // coefficient property reads; a law with no children leaves only the header.
            prvItems.AddRange(laws.Where(n=>n.ParentID == law.LawID));
        }

        public void AcceptChanges(MissionLawItem source)
        {
            // ParentID is copied first because each coefficient setter checks it; copied last, a
            // change from the daily to the hourly type would make the setters drop the incoming
            // coefficients.
            ParentID = source.ParentID;
            InCoefficient = source.InCoefficient;
            OutCoefficient = source.OutCoefficient;
            OfficialHolidayCoefficient = source.OfficialHolidayCoefficient;
            AgreementalHolidayCoefficient = source.AgreementalHolidayCoefficient;
            Title = source.Title;
        }

        /// <summary>
        /// Expects iDs[0] for the header and, for an hourly item, iDs[1] to iDs[4] for the
        /// coefficients in the same order, pointing each child's ParentID at the header's new ID.
        /// Other items read only iDs[0].
        /// </summary>
        public void AcceptChanges(List<int> iDs)
        {
            prvItems[0].LawID = iDs[0];
            
            
            if (ParentID == HourlyMissionTypeID)
            {
                prvItems[1].LawID = iDs[1];
                prvItems[1].ParentID = iDs[0];
                prvItems[2].LawID = iDs[2];
                prvItems[2].ParentID = iDs[0];
                prvItems[3].LawID = iDs[3];
                prvItems[3].ParentID = iDs[0];
                prvItems[4].LawID = iDs[4];
                prvItems[4].ParentID = iDs[0];
            }

            GlobalData.DefaultLaws.FillWith(prvItems);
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

        public float InCoefficient
        {
            // Parsed and formatted with the same GlobalClass.EnCultureInfo, so "0.01" reads back
            // as 0.01f whatever the current culture. For any other ParentID the getter returns 0,
            // and the setter ignores the value without a notice.
            get { return (ParentID == HourlyMissionTypeID || ParentID == 0) ? Single.Parse(prvItems[1].DefaultValue, GlobalClass.EnCultureInfo) : 0; }
            set
            {
                if (ParentID == HourlyMissionTypeID || ParentID == 0)
                {
                    prvItems[1].DefaultValue = value.ToString(GlobalClass.EnCultureInfo);
                    OnNotifyPropertyChanged("InCoefficient");
                }
            }
        }

        public float OutCoefficient
        {
            get { return (ParentID == HourlyMissionTypeID || ParentID == 0) ? Single.Parse(prvItems[2].DefaultValue, GlobalClass.EnCultureInfo) : 0; }
            set
            {
                if (ParentID == HourlyMissionTypeID || ParentID == 0)
                {
                    prvItems[2].DefaultValue = value.ToString(GlobalClass.EnCultureInfo);
                    OnNotifyPropertyChanged("OutCoefficient");
                }
            }
        }

        public float OfficialHolidayCoefficient
        {
            get { return (ParentID == HourlyMissionTypeID || ParentID == 0) ? Single.Parse(prvItems[3].DefaultValue, GlobalClass.EnCultureInfo) : 0; }
            set
            {
                if (ParentID == HourlyMissionTypeID || ParentID == 0)
                {
                    prvItems[3].DefaultValue = value.ToString(GlobalClass.EnCultureInfo);
                    OnNotifyPropertyChanged("OfficialHolidayCoefficient");
                }
            }
        }

        public float AgreementalHolidayCoefficient
        {
            get { return (ParentID == HourlyMissionTypeID || ParentID == 0) ? Single.Parse(prvItems[4].DefaultValue, GlobalClass.EnCultureInfo) : 0; }
            set
            {
                if (ParentID == HourlyMissionTypeID || ParentID == 0)
                {
                    prvItems[4].DefaultValue = value.ToString(GlobalClass.EnCultureInfo);
                    OnNotifyPropertyChanged("AgreementalHolidayCoefficient");
                }
            }
        }

        public int ParentID
        {
            // A null ParentID on the header reads as 0, which the coefficient properties treat
            // like the hourly type.
            get { return prvItems[0].ParentID.HasValue ? prvItems[0].ParentID.Value : 0; }
            set
            {
                prvItems[0].ParentID = value;
                OnNotifyPropertyChanged("ParentID");
            }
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

        public bool IsHourlyMission
        {
            get { return GetValue<bool>("IsHourlyMission"); }
            set { SetValue("IsHourlyMission", value); }
        }

        public bool IsEditMode
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the live list, so changes made through it alter this item.
        /// </summary>
        public List<Law> Items
        {
            get { return prvItems; }
        }

        public MissionLawItem Clone()
        {
            var item = new MissionLawItem();
            // Builds new Law objects copying seven fields, so editing the clone leaves this item's
            // laws untouched; IsEditMode and IsHourlyMission are not carried over.
            item.prvItems = prvItems.Select(n => new Law
            {
                LawID = n.LawID,
                DefaultValue = n.DefaultValue,
                UnitTypeID = n.UnitTypeID,
                ParentID = n.ParentID,
                LawName = n.LawName,
                ControlTypeID = n.ControlTypeID,
                LawTypeID = n.LawTypeID
            }).ToList();
            return item;
        }

        /// <summary>
        /// Appends after whatever is already in the list, so the coefficients land at indices 1 to
        /// 4 only when the list held just the header.
        /// </summary>
        public void AddSubItems()
        {
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.InCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.OutCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.OfficialHolidayCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
            prvItems.Add(new Law { ControlTypeID = (int)LawControlType.TextBox, LawName = Resources.AgreementalHolidayCoefficient, LawTypeID = (int)LawFilter.MissionLaws, DefaultValue = "0.01" });
        }

        public void RemoveSubItems()
        {
            // Passes a predicate matching laws with no ParentID, which covers the coefficients
            // added by AddSubItems.
            prvItems.RemoveBy(n => !n.ParentID.HasValue);
        }
    }
}
