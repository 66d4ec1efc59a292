/*
 * Wraps one item shown by a LawControl. The item's current value, changed flag and default flag
 * live in the owning control and are exposed here as bindable properties. Setting IsDefault on a
 * non-permanent item writes the flag to the control. When the flag is true, it also resets the
 * value to DefaultValue, marks the item changed and sets the flag on every item whose ParentID
 * equals this LawID. Editing CurrentValue does the reverse, marking the item changed and no longer
 * default.
 */
using System.Linq;
using Solmevel.Silverlight;
using System.ComponentModel;

namespace Minolin.Time.Silverlight.Controls
{
    public class LawItem : NotifyPropertyChangedBase
    {
        public LawItem(LawControl parent, object item)
        {
            prvParent = parent;
            Item = item;
            // Stores the control's flag directly, so the setter's reset and cascade don't run
            // during construction.
            SetValue("IsDefault", parent.GetIsDefault(item));
        }
        LawControl prvParent;

        public object Item { get; private set; }

        #region Law data

        public int LawTypeID { get; set; }

        public int LawID { get; set; }

        public string LawName { get; set; }

        public int? ParentID { get; set; }

        public int ControlTypeID { get; set; }

        public string DefaultValue { get; set; }

        public bool IsPermanent { get; set; }

        public int? Group { get; set; }

        #endregion

        #region ItemProperty
        public bool IsDefault
        {
            get
            {
                return GetValue<bool>("IsDefault");
            }
            set
            {
                if (!IsPermanent)
                {
                    SetValue("IsDefault", value);

                    prvParent.SetIsDefault(Item, value);

                    if (value)
                    {
                        prvParent.SetCurrentValue(Item, DefaultValue);
                        OnNotifyPropertyChanged("CurrentValue");
                        IsChanged = true;

                        var items = prvParent.LawItems.Where(n => n.ParentID == LawID);
                        
                        foreach (var item in items)
                        {
                            // Goes through the same setter, so the cascade continues down through
                            // grandchildren.
                            item.IsDefault = true;
                        }
                    }
                }
                else
                {
                    // Permanent items store false and leave the control's flag and value
                    // untouched.
                    SetValue("IsDefault", false);
                }
            }
        }

        public bool IsChanged
        {
            set
            {
                prvParent.SetIsChanged(Item, value);
            }
        }

        public string CurrentValue
        {
            get
            {
                return prvParent.GetCurrentValue(Item);
            }
            set
            {
                prvParent.SetCurrentValue(Item, value);

                IsChanged = true;
                // Clearing the flag only writes false to the control. The reset and cascade run
                // only for true.
                IsDefault = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets only the local bindable flag, with no write to the control, no value reset and no
        /// cascade.
        /// </summary>
        internal bool SafeIsDefault
        {
            set
            {
                if (!IsPermanent)
                {
                    SetValue("IsDefault", value);
                }
                else
                {
                    SetValue("IsDefault", false);
                }
            }
        }
    }
}
