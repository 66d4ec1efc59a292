/*
 * SubItem is a presentation entity that holds discount and count-limit settings for a whole
 * duration or for mornings, noons and evenings. It can nest further SubItems in SubSubItems.
 * GetDiscount resolves, for a given time of day, the discount, the count limit, whether the count
 * should reset and which time slot applies. Given a child index, it recurses one level into that
 * child and then applies this item's own overrides. OnPropertyChanged keeps the item-wide count
 * limit exclusive: switching it on clears and disables the limits on children and on the item's
 * own periods. The three *CountLimitedEnable getters are derived from IsCountLimited and
 * IsCountLimitedEnable.
 */
using System;
using System.Runtime.Serialization;
using Solmevel.Presentation;

namespace Minolin.CreditManagement.ClientSocket
{
    [Serializable]
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(SubItem))]
    [KnownType(typeof(ObservableCollection<SubItem>))]
    public class SubItem : PresentationEntity
    {
        /// <summary>
        /// By default an item applies to the whole duration, and its count-limit toggle can be
        /// edited. The nullable flags start as false rather than null; GetDiscount compares them
        /// with "== true", so either value means off.
        /// </summary>
        public SubItem()
        {
            IsAllDuration = true;
            IsCountLimitedEnable = true;
            AllEveningsHasDiscount = false;
            AllMornings = false;
            AllMorningsHasDiscount = false;
            AllNoons = false;
            AllNoonsHasDiscount = false;
            AllEvenings = false;
            HasDiscount = false;
            IsCountLimited = false;
            IsSelected = false;
            IsAllEveningsCountLimited = false;
            IsAllMorningsCountLimited = false;
            IsAllNoonsCountLimited = false;
        }

        /// <summary>
        /// Returns true when this item is selected and applies at the time given by the flags.
        /// subindex chooses a child in SubSubItems to consult. Outputs that no branch sets keep
        /// their defaults: discount and count null, isResetCount true and an empty time-of-day
        /// text.
        /// </summary>
        public bool GetDiscount(int? subindex, int? subindexcountupdate, bool isMorning, bool isEvening, bool isNoon, bool isCountDateMorning, bool isCountDateEvening, bool isCountDateNoon, out double? discount, out int? count, out bool isResetCount, out string subItemTimeOfDay)
        {
            double? tempdouble = null;
            // Stays true unless a child is consulted, so without a child the reset decision starts
            // from true.
            bool isAllDurationResetCount = true;
            bool isSubSubItemsClean = false;
            isResetCount = true;
            count = null;
            discount = null;
            subItemTimeOfDay = "";

            // IsSelected is nullable, and a null value is treated as not selected. The method then
            // returns false with every output at its default.
            if (IsSelected == true)
            {
                // The item-level discount is set first; a child's discount or a period discount
                // can replace it below.
                if (HasDiscount == true)
                {
                    discount = Discount;
                }
                
                // The child is called with both indexes null, so it evaluates its own period flags
                // instead of recursing further. SubSubItems must be non-null and subindex in
                // range. The child writes count and subItemTimeOfDay straight into this method's
                // outputs, and later steps may overwrite both.
                if (subindex != null)
                {
                    isSubSubItemsClean = this.SubSubItems[subindex.Value].GetDiscount(null, null, isMorning, isEvening, isNoon, isCountDateMorning, isCountDateEvening, isCountDateNoon, out tempdouble, out count, out isAllDurationResetCount, out subItemTimeOfDay);
                    // A child replaces the discount only if it returns one. For example, with
                    // HasDiscount true and Discount 10, a child returning null leaves 10.
                    if (tempdouble != null)
                    {
                        discount = tempdouble;
                    }
                }
                else
                {
                    // This applies only when no child is consulted. Morning is tested before
                    // evening and evening before noon, so if several flags are set, morning wins.
                    if (isMorning == true && AllMorningsHasDiscount == true)
                    {
                        discount = AllMorningsDiscount;
                    }
                    else if (isEvening == true && AllEveningsHasDiscount == true)
                    {
                        discount = AllEveningsDiscount;
                    }
                    else if (isNoon == true && AllNoonsHasDiscount == true)
                    {
                        discount = AllNoonsDiscount;
                    }
                }
                // Nullable equality: when both indexes are null they are equal, and the result is
                // the initial true. With subindex 2 and subindexcountupdate 2, the child's reset
                // decision is used. With 2 and 3 the count resets.
                if (subindexcountupdate == subindex)
                {
                    isResetCount = isAllDurationResetCount;
                }
                else
                {
                    isResetCount = true;
                }
                // An item-wide limit replaces any count from the child and always stops the reset.
                // The ushort? value is widened to int?.
                if (IsCountLimited == true)
                {
                    count = (int?)Count;
                    isResetCount = false;
                }
                else
                {
                    // The period limits are tested in the order noon, morning, evening, unlike the
                    // discount order. A matching period sets the count but stops the reset only
                    // when its isCountDate flag is true. If no period matches, count keeps the
                    // child's value or null.
                    if (IsAllNoonsCountLimited == true && isNoon == true)
                    {
                        count = (int?)AllNoonsCount;
                        if (isCountDateNoon == true)
                        {
                            isResetCount = false;
                        }
                    }
                    else if (IsAllMorningsCountLimited == true && isMorning == true)
                    {
                        count = (int?)AllMorningsCount;
                        if (isCountDateMorning == true)
                        {
                            isResetCount = false;
                        }
                    }
                    else if (IsAllEveningsCountLimited == true && isEvening == true)
                    {
                        count = (int?)AllEveningsCount;
                        if (isCountDateEvening == true)
                        {
                            isResetCount = false;
                        }
                    }
                }
                // This applies after the discount and count are computed and overrides any
                // time-of-day text returned by a child.
                if (IsAllDuration == true)
                {
                    subItemTimeOfDay = "AllDay";
                    return true;
                }
                else
                {
                    // With a child, the child's own result decides the return value, and its
                    // time-of-day text stands.
                    if (subindex != null)
                    {
                        return isSubSubItemsClean;
                    }
                    else
                    {
                        if (AllMornings == true && isMorning == true)
                        {
                            subItemTimeOfDay = "AllMornings";
                            return true;
                        }
                        else if (AllEvenings == true && isEvening == true)
                        {
                            subItemTimeOfDay = "AllEvenings";
                            return true;
                        }
                        else if (AllNoons == true && isNoon == true)
                        {
                            subItemTimeOfDay = "AllNoons";
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            else
                return false;
        }

        /// <summary>
        /// A cascade runs only when IsCountLimited changes, and it runs between
        /// DisablePropertyChanged and EnablePropertyChanged. The base handler is then called for
        /// every property.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "IsCountLimited")
            {
                DisablePropertyChanged();
                if (IsCountLimited == true)
                {
                    if (SubSubItems != null)
                    {
                        foreach (var item in SubSubItems)
                        {
                            // Each child loses its own count-limit toggle and every limit it had
                            // set, so a count limit exists only at the parent level.
                            item.IsCountLimitedEnable = false;
                            item.IsCountLimited = false;
                            item.IsAllEveningsCountLimited = false;
                            item.IsAllMorningsCountLimited = false;
                            item.IsAllNoonsCountLimited = false;
                        }
                        // The selected child is updated separately, for the case where it isn't an
                        // element of the collection. This runs only when SubSubItems is non-null.
                        if (SelectedSubSubItem != null)
                        {
                            SelectedSubSubItem.IsCountLimitedEnable = false;
                            SelectedSubSubItem.IsCountLimited = false;
                            SelectedSubSubItem.IsAllEveningsCountLimited = false;
                            SelectedSubSubItem.IsAllMorningsCountLimited = false;
                            SelectedSubSubItem.IsAllNoonsCountLimited = false;
                        }
                    }
                    // The item's own period limits are cleared, so the item-wide limit and the
                    // period limits are never on together.
                    IsAllEveningsCountLimited = false;
                    IsAllMorningsCountLimited = false;
                    IsAllNoonsCountLimited = false;
                }
                else
                {
                    // When the limit is turned off (false or null), the children can edit their
                    // toggles again. The flags cleared earlier are not restored.
                    if (SubSubItems != null)
                    {
                        foreach (var item in SubSubItems)
                        {
                            item.IsCountLimitedEnable = true;
                        }
                        if (SelectedSubSubItem != null)
                        {
                            SelectedSubSubItem.IsCountLimitedEnable = true;
                        }
                    }
                }
                EnablePropertyChanged();
            }
            base.OnPropertyChanged(arg);
        }

        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue<string>("Name", value); }
        }
        public string AllDurationTitle
        {
            get { return GetValue<string>("AllDurationTitle"); }
            set { SetValue<string>("AllDurationTitle", value); }
        }
        public bool? IsSelected
        {
            get { return GetValue<bool?>("IsSelected"); }
            set { SetValue<bool?>("IsSelected", value); }
        }
        public bool IsAllDuration
        {
            get { return GetValue<bool>("IsAllDuration"); }
            set { SetValue<bool>("IsAllDuration", value); }
        }

        /// <summary>
        /// The three derived Enable getters read this value, so its setter raises a change
        /// notification for each of them.
        /// </summary>
        public bool? IsCountLimited
        {
            get { return GetValue<bool?>("IsCountLimited"); }
            set
            {
                SetValue<bool?>("IsCountLimited", value);
                OnNotifyPropertyChanged("IsAllMorningsCountLimitedEnable");
                OnNotifyPropertyChanged("IsAllEveningsCountLimitedEnable");
                OnNotifyPropertyChanged("IsAllNoonsCountLimitedEnable");
            }
        }
        /// <summary>
        /// Also read by the derived Enable getters, so the same notifications are raised here.
        /// </summary>
        public bool IsCountLimitedEnable
        {
            get { return GetValue<bool>("IsCountLimitedEnable"); }
            set
            {
                SetValue<bool>("IsCountLimitedEnable", value);
                OnNotifyPropertyChanged("IsAllMorningsCountLimitedEnable");
                OnNotifyPropertyChanged("IsAllEveningsCountLimitedEnable");
                OnNotifyPropertyChanged("IsAllNoonsCountLimitedEnable");
            }
        }
        /// <summary>
        /// A ushort, so limits range from 0 to 65535; GetDiscount widens it to int?.
        /// </summary>
        public ushort? Count
        {
            get { return GetValue<ushort?>("Count"); }
            set { SetValue<ushort?>("Count", value); }
        }
        public bool? HasDiscount
        {
            get { return GetValue<bool?>("HasDiscount"); }
            set { SetValue<bool?>("HasDiscount", value); }
        }
        public double? Discount
        {
            get { return GetValue<double?>("Discount"); }
            set { SetValue<double?>("Discount", value); }
        }
        public bool? AllMornings
        {
            get { return GetValue<bool?>("AllMornings"); }
            set { SetValue<bool?>("AllMornings", value); }
        }
        public bool? IsAllMorningsCountLimited
        {
            get { return GetValue<bool?>("IsAllMorningsCountLimited"); }
            set { SetValue<bool?>("IsAllMorningsCountLimited", value); }
        }
        /// <summary>
        /// A computed value with no stored value. It is true only when IsCountLimited is false or
        /// null and IsCountLimitedEnable is true; for example, IsCountLimited true gives false
        /// whatever the toggle is.
        /// </summary>
        public bool IsAllMorningsCountLimitedEnable
        {
            get { return (IsCountLimited == false || IsCountLimited == null) ? IsCountLimitedEnable : false; }
        }
        public ushort? AllMorningsCount
        {
            get { return GetValue<ushort?>("AllMorningsCount"); }
            set { SetValue<ushort?>("AllMorningsCount", value); }
        }
        public bool? AllMorningsHasDiscount
        {
            get { return GetValue<bool?>("AllMorningsHasDiscount"); }
            set { SetValue<bool?>("AllMorningsHasDiscount", value); }
        }
        public double? AllMorningsDiscount
        {
            get { return GetValue<double?>("AllMorningsDiscount"); }
            set { SetValue<double?>("AllMorningsDiscount", value); }
        }
        public bool? AllEvenings
        {
            get { return GetValue<bool?>("AllEvenings"); }
            set { SetValue<bool?>("AllEvenings", value); }
        }
        public bool? IsAllEveningsCountLimited
        {
            get { return GetValue<bool?>("IsAllEveningsCountLimited"); }
            set { SetValue<bool?>("IsAllEveningsCountLimited", value); }
        }
        /// <summary>
        /// Uses the same rule as the morning getter, so all three periods are always enabled or
        /// disabled together.
        /// </summary>
        public bool IsAllEveningsCountLimitedEnable
        {
            get { return (IsCountLimited == false || IsCountLimited == null) ? IsCountLimitedEnable : false; }
        }
        public ushort? AllEveningsCount
        {
            get { return GetValue<ushort?>("AllEveningsCount"); }
            set { SetValue<ushort?>("AllEveningsCount", value); }
        }
        public bool? AllEveningsHasDiscount
        {
            get { return GetValue<bool?>("AllEveningsHasDiscount"); }
            set { SetValue<bool?>("AllEveningsHasDiscount", value); }
        }
        public double? AllEveningsDiscount
        {
            get { return GetValue<double?>("AllEveningsDiscount"); }
            set { SetValue<double?>("AllEveningsDiscount", value); }
        }
        public bool? AllNoons
        {
            get { return GetValue<bool?>("AllNoons"); }
            set { SetValue<bool?>("AllNoons", value); }
        }
        public bool? IsAllNoonsCountLimited
        {
            get { return GetValue<bool?>("IsAllNoonsCountLimited"); }
            set { SetValue<bool?>("IsAllNoonsCountLimited", value); }
        }
        /// <summary>
        /// Uses the same rule as the morning and evening getters.
        /// </summary>
        public bool IsAllNoonsCountLimitedEnable
        {
            get { return (IsCountLimited == false || IsCountLimited == null) ? IsCountLimitedEnable : false; }
        }
        public ushort? AllNoonsCount
        {
            get { return GetValue<ushort?>("AllNoonsCount"); }
            set { SetValue<ushort?>("AllNoonsCount", value); }
        }
        public bool? AllNoonsHasDiscount
        {
            get { return GetValue<bool?>("AllNoonsHasDiscount"); }
            set { SetValue<bool?>("AllNoonsHasDiscount", value); }
        }
        public double? AllNoonsDiscount
        {
            get { return GetValue<double?>("AllNoonsDiscount"); }
            set { SetValue<double?>("AllNoonsDiscount", value); }
        }
        /// <summary>
        /// These are the children read by GetDiscount through subindex and updated by the
        /// IsCountLimited cascade. They may be null.
        /// </summary>
        public ObservableCollection<SubItem> SubSubItems
        {
            get { return GetValue<ObservableCollection<SubItem>>("SubSubItems"); }
            set { SetValue<ObservableCollection<SubItem>>("SubSubItems", value); }
        }
        /// <summary>
        /// Updated by the cascade together with SubSubItems, but only when SubSubItems is non-null.
        /// </summary>
        public SubItem SelectedSubSubItem
        {
            get { return GetValue<SubItem>("SelectedSubSubItem"); }
            set { SetValue<SubItem>("SelectedSubSubItem", value); }
        }
    }
}
