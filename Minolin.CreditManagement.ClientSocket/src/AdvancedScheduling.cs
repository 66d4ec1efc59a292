/*
 * Models a scheduling setting for a presentation entity with five modes: None, SpecialMonths,
 * Monthly, Weekly and Daily. Each mode builds a tree of SubItem rows, where periods hold day
 * cells, for a view to bind to. OnPropertyChanged keeps the mode flags, ScheduleType, SubItems,
 * DurationTitle and the add/remove button states in step, whichever of them is changed first.
 * OnExecuteCommand takes a multi-selection of day cells and builds one aggregate cell.
 * subitem_PropertyChanged copies edits made on that aggregate to every selected cell through the
 * shared Items list. GetDiscount converts Gregorian times to Shamsi dates, maps the current moment
 * to one period and day cell, and asks that SubItem for its discount, count, reset flag and
 * time-of-day label.
 */
namespace Minolin.CreditManagement.ClientSocket
{
    using Solmevel.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Solmevel.Presentation;

    /// <summary>
    /// The KnownType attributes list the nested types that appear in the serialized graph, so the
    /// data contract serializer can resolve SubItem, its collection and the ScheduleType enum when
    /// reading this entity back.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(ScheduleType))]
    [KnownType(typeof(SubItem))]
    [KnownType(typeof(ObservableCollection<SubItem>))]
    public class AdvancedScheduling : PresentationEntity
    {
        /// <summary>
        /// Display labels used for DurationTitle and item titles. Day, Month and Week end with a
        /// space because a period or day number is appended to them, as in Month + "2".
        /// </summary>
        private const string All = "همه";
        private const string EntireMonth = "کل ماه";
        private const string Day = "روز ";
        private const string Months = "ماهها";
        private const string Month = "ماه ";
        private const string Week = "هفته ";
        private const string Weeks = "هفته ها";
        private const string EntireWeek = "کل هفته";
        private const string Days = "روز ها";
        private const string EntireDay = "کل روز";

        public AdvancedScheduling()
        {
            // A new instance starts in None mode with the All title and a null SubItems, which
            // matches the state the None branch of OnPropertyChanged and Reset produce.
            this.None = true;
            this.DurationTitle = All;
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            // The base notification runs first. All property writes in the rest of this handler
            // sit between DisablePropertyChanged and the EnablePropertyChanged at the end, so any
            // new write added here must stay inside that bracket.
            base.OnPropertyChanged(arg);
            this.DisablePropertyChanged();
            // Each mode branch runs only when its flag becomes true. Setting a flag to false does
            // nothing here, so switching away from a mode relies on the new mode's branch
            // replacing SubItems and on the ScheduleType switch further down clearing the other
            // flags.
            if (arg.PropertyName == "SpecialMonths" && SpecialMonths)
            {
                this.ScheduleType = ScheduleType.SpecialMonths;
                var list = new ObservableCollection<SubItem>();
                // Month lengths come from the current Shamsi year through ShamsiDate.Today, so a
                // month whose length varies between years gets this year's cell count. The outer
                // loop always yields exactly 12 periods, one per month, which GetDiscount's
                // SpecialMonths case indexes by month number.
                var today = ShamsiDate.Today;
                for (byte i = 1; i < 13; ++i)
                {
                    var subItem = new SubItem();
                    subItem.Name = ShamsiDate.GetMonthName(i);
                    subItem.AllDurationTitle = EntireMonth;
                    // Cells are numbered from 1 to the month's length, and each title is the Day
                    // label plus that number.
                    Byte DaysInMonth = ShamsiDate.DaysInMonth(i, today.Year);
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    for(int j = 1; j <= DaysInMonth; j++)
                    {
                        var subsubItem = new SubItem();
                        subsubItem.Name = j.ToString();
                        subsubItem.AllDurationTitle = Day + j.ToString();
                        subItem.SubSubItems.Add(subsubItem);
                    }
                    list.Add(subItem);
                }
                this.SubItems = list;
                this.DurationTitle = Months;
            }
            else if(arg.PropertyName == "Monthly" && Monthly)
            {
                // Monthly mode starts with two numbered periods. Each has a fixed 31 day cells
                // regardless of the real month length, and Add appends further periods with the
                // same layout.
                this.ScheduleType = ScheduleType.Monthly;
                var list = new ObservableCollection<SubItem>();
                for (byte i = 1; i <= 2; ++i)
                {
                    var subItem = new SubItem();
                    subItem.Name = Month + i.ToString();
                    subItem.AllDurationTitle = EntireMonth;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    for (int j = 1; j <= 31; j++)
                    {
                        var subsubItem = new SubItem();
                        subsubItem.Name = j.ToString();
                        subsubItem.AllDurationTitle = Day + j.ToString();
                        subItem.SubSubItems.Add(subsubItem);
                    }
                    list.Add(subItem);
                }
                // The new list is hooked before SubItems is replaced, and the old list is
                // unhooked. Without the unhook, a remove command raised on a discarded list would
                // still renumber the current SubItems.
                list.ItemCommandExecute += list_ItemCommandExecute;
                if (this.SubItems != null)
                    this.SubItems.ItemCommandExecute -= list_ItemCommandExecute;
                this.SubItems = list;
                this.DurationTitle = Months;
            }
            else if(arg.PropertyName == "Weekly" && Weekly) 
            {
                this.ScheduleType = ScheduleType.Weekly;
                var list = new ObservableCollection<SubItem>();
                for (byte i = 1; i <= 2; ++i)
                {
                    var subItem = new SubItem();
                    subItem.Name = Week + i.ToString();
                    subItem.AllDurationTitle = EntireWeek;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    // Seven cells are built per week, for day-of-week indexes 0 through 6. The
                    // cell Name is the first character of the day name and AllDurationTitle is the
                    // full name.
                    for (byte j = 0; j < 7; j++)
                    {
                        var subsubItem = new SubItem();
                        subsubItem.Name = ShamsiDate.GetDayOfWeekName(j)[0].ToString();
                        subsubItem.AllDurationTitle = ShamsiDate.GetDayOfWeekName(j);
                        subItem.SubSubItems.Add(subsubItem);
                    }
                    list.Add(subItem);
                }
                list.ItemCommandExecute += list_ItemCommandExecute;
                if (this.SubItems != null)
                    this.SubItems.ItemCommandExecute -= list_ItemCommandExecute;
                this.SubItems = list;
                this.DurationTitle = Weeks;
            }
            else if(arg.PropertyName == "Daily" &&  Daily)
            {
                // Daily mode starts with two day periods. Each holds a single cell that repeats
                // the period's name.
                this.ScheduleType = ScheduleType.Daily;
                var list = new ObservableCollection<SubItem>();
                for (byte i = 1; i <= 2; ++i)
                {
                    var subItem = new SubItem();
                    subItem.Name = Day + i.ToString();
                    subItem.AllDurationTitle = EntireDay;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();

                    // The one cell is preselected and set as SelectedSubSubItem, and IsAllDuration
                    // is set to false. A day period is therefore editable directly, without going
                    // through a multi-selection.
                    var subsubItem = new SubItem();
                    subsubItem.Name = subItem.Name;
                    subsubItem.AllDurationTitle = subItem.Name;
                    subsubItem.IsSelected = true;

                    subItem.IsAllDuration = false;
                    subItem.SelectedSubSubItem = subsubItem;
                    subItem.SubSubItems.Add(subsubItem);

                    list.Add(subItem);
                }
                list.ItemCommandExecute += list_ItemCommandExecute;
                if (this.SubItems != null)
                    this.SubItems.ItemCommandExecute -= list_ItemCommandExecute;
                this.SubItems = list;
                this.DurationTitle = Days;
            }
            else if(arg.PropertyName == "None" && None)
            {
                // None clears SubItems entirely. GetDiscount's None case never touches SubItems,
                // so a null list is expected here.
                this.ScheduleType = ScheduleType.None;
                this.SubItems = null;
                this.DurationTitle = All;
            }

            // Periods can be added only in modes whose period count is free. SpecialMonths is
            // fixed at 12, and None has no periods.
            this.AddButtonEnabled = Monthly || Weekly || Daily;

            // Removal needs more than one period, so at least one always remains. Right after
            // switching to Monthly there are two periods, so this is true; after removing one it
            // turns false.
            this.RemoveButtonEnabled =
                (Monthly || Weekly || Daily) &&
                this.SubItems != null && this.SubItems.Count > 1;

            // This is the reverse direction: when ScheduleType itself is assigned, the matching
            // flag is set true and the other four false. The mode radio flags then agree with the
            // enum whichever of them changed first.
            if(arg.PropertyName == "ScheduleType")
            {
                switch(this.ScheduleType)
                {
                    // An enum value outside these five cases leaves the flags unchanged.
                    case ScheduleType.None:
                        this.SpecialMonths = false;
                        this.Monthly = false;
                        this.Weekly = false;
                        this.Daily = false;
                        this.None = true;
                        break;
                    case ScheduleType.SpecialMonths:
                        this.SpecialMonths = true;
                        this.Monthly = false;
                        this.Weekly = false;
                        this.Daily = false;
                        this.None = false;
                        break;
                    case ScheduleType.Monthly:
                        this.SpecialMonths = false;
                        this.Monthly = true;
                        this.Weekly = false;
                        this.Daily = false;
                        this.None = false;
                        break;
                    case ScheduleType.Weekly:
                        this.SpecialMonths = false;
                        this.Monthly = false;
                        this.Weekly = true;
                        this.Daily = false;
                        this.None = false;
                        break;
                    case ScheduleType.Daily:
                        this.SpecialMonths = false;
                        this.Monthly = false;
                        this.Weekly = false;
                        this.Daily = true;
                        this.None = false;
                        break;
                }
            }

            this.EnablePropertyChanged();
        }

        /// <summary>
        /// Runs when a period raises an item command. Only the remove command is handled: it
        /// renumbers the remaining periods from 1 and recomputes whether removing is still allowed.
        /// </summary>
        private void list_ItemCommandExecute(object sender, ItemCommandExecuteEventArgs e)
        {
            if(e.Parameters.Equals("Command:Remove"))
            {
                var count = 0;
                // Example: after Monthly periods named with 1, 2 and 3, removing the second leaves
                // two periods that are renamed to Month 1 and Month 2. This assumes the removed
                // item is already gone from SubItems when the event arrives.
                foreach (var subItem in this.SubItems)
                {
                    count++;
                    // SpecialMonths and None have no case here, so their period names are left as
                    // they were.
                    switch (this.ScheduleType)
                    {
                        case ScheduleType.Monthly:
                            subItem.Name = Month + count.ToString();
                            break;
                        case ScheduleType.Weekly:
                            subItem.Name = Week + count.ToString();
                            break;
                        case ScheduleType.Daily:
                            subItem.Name = Day + count.ToString();
                            break;
                    }
                }
                // This repeats the rule used in OnPropertyChanged: removal stays enabled only
                // while more than one period remains.
                this.RemoveButtonEnabled =
                    (Monthly || Weekly || Daily) &&
                    this.SubItems.Count > 1;
            }
        }

        /// <summary>
        /// Receives the day cells the user selected in the current period as a non-null IList of
        /// SubItem, and it needs SelectedSubItem to be set. It builds one aggregate cell that shows
        /// each property's shared value and becomes SelectedSubSubItem, so edits made on it can be
        /// copied to all selected cells.
        /// </summary>
        protected override void OnExecuteCommand(object parameters)
        {
            if (parameters != null &&
                this.SelectedSubItem != null)
            {
                // The previous aggregate is unhooked first, so edits on a stale aggregate no
                // longer reach the new selection.
                if (this.SelectedSubItem.SelectedSubSubItem != null)
                {
                    this.SelectedSubItem.SelectedSubSubItem.PropertyChanged -= subitem_PropertyChanged;
                }
                var list = parameters as System.Collections.IList;
                // The selection is copied into a new list, so Items keeps the same cells even if
                // the source list changes afterwards.
                var listSubItems = new List<SubItem>(list.Cast<SubItem>());
                var allDurationsubSubItem = new SubItem();
                // For each property, nulls are folded to false or 0 before CheckAll compares the
                // values. A null cell and a false cell therefore count as equal. Example:
                // IsSelected values [true, null] become [true, false], so the aggregate gets null,
                // meaning mixed.
                allDurationsubSubItem.IsSelected = this.CheckAll(listSubItems.Select(n => n.IsSelected.HasValue ? n.IsSelected.Value : false).ToList());
                allDurationsubSubItem.AllEvenings = this.CheckAll(listSubItems.Select(n => n.AllEvenings.HasValue ? n.AllEvenings.Value : false).ToList());

                allDurationsubSubItem.IsAllEveningsCountLimited = this.CheckAll(listSubItems.Select(n => n.IsAllEveningsCountLimited.HasValue ? n.IsAllEveningsCountLimited.Value : false).ToList());
                allDurationsubSubItem.IsAllMorningsCountLimited = this.CheckAll(listSubItems.Select(n => n.IsAllMorningsCountLimited.HasValue ? n.IsAllMorningsCountLimited.Value : false).ToList());
                allDurationsubSubItem.IsAllNoonsCountLimited = this.CheckAll(listSubItems.Select(n => n.IsAllNoonsCountLimited.HasValue ? n.IsAllNoonsCountLimited.Value : false).ToList());
                allDurationsubSubItem.AllEveningsCount = this.CheckAll(listSubItems.Select(n => n.AllEveningsCount.HasValue ? n.AllEveningsCount.Value : (UInt16)0).ToList());
                allDurationsubSubItem.AllMorningsCount = this.CheckAll(listSubItems.Select(n => n.AllMorningsCount.HasValue ? n.AllMorningsCount.Value : (UInt16)0).ToList());
                allDurationsubSubItem.AllNoonsCount = this.CheckAll(listSubItems.Select(n => n.AllNoonsCount.HasValue ? n.AllNoonsCount.Value : (UInt16)0).ToList());
                allDurationsubSubItem.AllEveningsDiscount = this.CheckAll(listSubItems.Select(n => n.AllEveningsDiscount.HasValue ? n.AllEveningsDiscount.Value : 0).ToList());
                allDurationsubSubItem.AllEveningsHasDiscount = this.CheckAll(listSubItems.Select(n => n.AllEveningsHasDiscount.HasValue ? n.AllEveningsHasDiscount.Value : false).ToList());
                allDurationsubSubItem.AllMornings = this.CheckAll(listSubItems.Select(n => n.AllMornings.HasValue ? n.AllMornings.Value : false).ToList());
                allDurationsubSubItem.AllMorningsDiscount = this.CheckAll(listSubItems.Select(n => n.AllMorningsDiscount.HasValue ? n.AllMorningsDiscount.Value : 0).ToList());
                allDurationsubSubItem.AllMorningsHasDiscount = this.CheckAll(listSubItems.Select(n => n.AllMorningsHasDiscount.HasValue ? n.AllMorningsHasDiscount.Value : false).ToList());
                allDurationsubSubItem.AllNoons = this.CheckAll(listSubItems.Select(n => n.AllNoons.HasValue ? n.AllNoons.Value : false).ToList());
                allDurationsubSubItem.AllNoonsDiscount = this.CheckAll(listSubItems.Select(n => n.AllNoonsDiscount.HasValue ? n.AllNoonsDiscount.Value : 0).ToList());
                allDurationsubSubItem.AllNoonsHasDiscount = this.CheckAll(listSubItems.Select(n => n.AllNoonsHasDiscount.HasValue ? n.AllNoonsHasDiscount.Value : false).ToList());
                allDurationsubSubItem.Discount = this.CheckAll(listSubItems.Select(n => n.Discount.HasValue ? n.Discount.Value : 0).ToList());
                allDurationsubSubItem.Count = this.CheckAll(listSubItems.Select(n => n.Count.HasValue ? n.Count.Value : (ushort)0).ToList());
                allDurationsubSubItem.HasDiscount = this.CheckAll(listSubItems.Select(n => n.HasDiscount.HasValue ? n.HasDiscount.Value : false).ToList());
                allDurationsubSubItem.IsCountLimited = this.CheckAll(listSubItems.Select(n => n.IsCountLimited.HasValue ? n.IsCountLimited.Value : false).ToList());
                // When the selected cells disagree on IsAllDuration, the aggregate falls back to
                // true instead of staying null.
                allDurationsubSubItem.IsAllDuration = this.CheckAll(listSubItems.Select(n => n.IsAllDuration).ToList()) ?? true;
                // If the period itself is count-limited, the aggregate's count-limit toggle is
                // disabled. This is set before the handler is attached below, so it is not copied
                // to the cells at this point.
                if (this.SelectedSubItem.IsCountLimited == true)
                    allDurationsubSubItem.IsCountLimitedEnable = false;
                // Two or more cells get a fixed multi-selection title. One cell reuses its own
                // AllDurationTitle. An empty selection leaves the title unset.
                if (listSubItems.Count > 1)
                    allDurationsubSubItem.AllDurationTitle = "چندین روز";
                else if(listSubItems.Count > 0)
                    allDurationsubSubItem.AllDurationTitle = listSubItems[0].AllDurationTitle;

                // Items is set before the aggregate is hooked up, because subitem_PropertyChanged
                // loops over Items. The handler is attached last, so the CheckAll assignments
                // above do not fan out to the cells.
                this.Items = listSubItems;
                this.SelectedSubItem.SelectedSubSubItem = allDurationsubSubItem;
                allDurationsubSubItem.PropertyChanged += subitem_PropertyChanged;
            }
            base.OnExecuteCommand(parameters);
        }

        /// <summary>
        /// Appends one period in the layout of the current mode and numbers it after the existing
        /// ones. SubItems must be non-null, which holds in Monthly, Weekly and Daily after
        /// OnPropertyChanged has built the list.
        /// </summary>
        private void Add()
        {
            var subItem = new SubItem();
            switch (this.ScheduleType)
            {
                case ScheduleType.Monthly:
                    // The new period's number is the current count plus one. Example: with two
                    // periods present, the new one becomes Month 3 and gets 31 day cells.
                    subItem.Name = Month + (this.SubItems.Count + 1).ToString();
                    subItem.AllDurationTitle = EntireMonth;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    for (int j = 1; j <= 31; j++)
                    {
                        var subsubItem = new SubItem();
                        subsubItem.Name = j.ToString();
                        subsubItem.AllDurationTitle = Day + j.ToString();
                        subItem.SubSubItems.Add(subsubItem);
                    }
                    break;
                case ScheduleType.Weekly:
                    subItem.Name = Week + (this.SubItems.Count + 1).ToString();
                    subItem.AllDurationTitle = EntireWeek;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    for (byte j = 0; j < 7; j++)
                    {
                        var subsubItem = new SubItem();
                        subsubItem.Name = ShamsiDate.GetDayOfWeekName(j)[0].ToString();
                        subsubItem.AllDurationTitle = ShamsiDate.GetDayOfWeekName(j);
                        subItem.SubSubItems.Add(subsubItem);
                    }
                    break;
                case ScheduleType.Daily:
                {
                    // A new day period gets one preselected cell, set as its SelectedSubSubItem,
                    // just like the periods built in OnPropertyChanged.
                    subItem.Name = Day + (this.SubItems.Count + 1).ToString();
                    subItem.AllDurationTitle = EntireDay;
                    subItem.SubSubItems = new ObservableCollection<SubItem>();
                    var subsubItem = new SubItem();
                    subsubItem.Name = subItem.Name;
                    subsubItem.AllDurationTitle = subItem.Name;
                    subsubItem.IsSelected = true;
                    subItem.SelectedSubSubItem = subsubItem;
                    subItem.SubSubItems.Add(subsubItem);
                    break;
                }
            }
            this.SubItems.Add(subItem);

            // Adding a period makes the count at least two, so removal becomes available in any of
            // the three resizable modes.
            this.RemoveButtonEnabled =
                (Monthly || Weekly || Daily) &&
                this.SubItems.Count > 1;
        }

        /// <summary>
        /// Returns to None mode. Setting None goes through the setter, whose change is handled by
        /// the None branch of OnPropertyChanged. SelectedSubItem is cleared last, so no period
        /// stays selected after SubItems is dropped.
        /// </summary>
        public void Reset()
        {
            this.SubItems = null;
            this.None = true;
            this.DurationTitle = All;
            this.SelectedSubItem = null;
        }

        /// <summary>
        /// Sender is the aggregate cell built by OnExecuteCommand. Each known property name copies
        /// the aggregate's current value, including null, to every cell in Items. Example: setting
        /// Discount to 10 on the aggregate gives every selected cell a Discount of 10. It reads
        /// through SelectedSubItem.SelectedSubSubItem, so SelectedSubItem must still point at the
        /// period the aggregate was built for.
        /// </summary>
        private void subitem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                foreach (var item in Items)
                {
                    item.IsSelected = this.SelectedSubItem.SelectedSubSubItem.IsSelected;
                }
            }

            if (e.PropertyName == "AllEvenings")
            {
                foreach (var item in Items)
                    item.AllEvenings = this.SelectedSubItem.SelectedSubSubItem.AllEvenings;
            }

            if (e.PropertyName == "AllEveningsDiscount")
            {
                foreach (var item in Items)
                    item.AllEveningsDiscount = this.SelectedSubItem.SelectedSubSubItem.AllEveningsDiscount;
            }

            if (e.PropertyName == "AllEveningsHasDiscount")
            {
                foreach (var item in Items)
                    item.AllEveningsHasDiscount = this.SelectedSubItem.SelectedSubSubItem.AllEveningsHasDiscount;
            }

            if (e.PropertyName == "AllMornings")
            {
                foreach (var item in Items)
                    item.AllMornings = this.SelectedSubItem.SelectedSubSubItem.AllMornings;
            }

            if (e.PropertyName == "AllMorningsDiscount")
            {
                foreach (var item in Items)
                    item.AllMorningsDiscount = this.SelectedSubItem.SelectedSubSubItem.AllMorningsDiscount;
            }

            if (e.PropertyName == "AllMorningsHasDiscount")
            {
                foreach (var item in Items)
                    item.AllMorningsHasDiscount = this.SelectedSubItem.SelectedSubSubItem.AllMorningsHasDiscount;
            }

            if (e.PropertyName == "AllNoons")
            {
                foreach (var item in Items)
                    item.AllNoons = this.SelectedSubItem.SelectedSubSubItem.AllNoons;
            }

            if (e.PropertyName == "AllNoonsDiscount")
            {
                foreach (var item in Items)
                    item.AllNoonsDiscount = this.SelectedSubItem.SelectedSubSubItem.AllNoonsDiscount;
            }

            if (e.PropertyName == "AllNoonsHasDiscount")
            {
                foreach (var item in Items)
                    item.AllNoonsHasDiscount = this.SelectedSubItem.SelectedSubSubItem.AllNoonsHasDiscount;
            }

            if (e.PropertyName == "Discount")
            {
                foreach (var item in Items)
                    item.Discount = this.SelectedSubItem.SelectedSubSubItem.Discount;
            }

            if (e.PropertyName == "HasDiscount")
            {
                foreach (var item in Items)
                    item.HasDiscount = this.SelectedSubItem.SelectedSubSubItem.HasDiscount;
            }

            if (e.PropertyName == "Count")
            {
                foreach (var item in Items)
                    item.Count = this.SelectedSubItem.SelectedSubSubItem.Count;
            }

            // Setting IsAllDuration on the aggregate applies the same all-duration choice to every
            // selected cell at once.
            if (e.PropertyName == "IsAllDuration")
            {
                foreach (var item in Items)
                    item.IsAllDuration = this.SelectedSubItem.SelectedSubSubItem.IsAllDuration;
            }

            if (e.PropertyName == "IsCountLimited")
            {
                foreach (var item in Items)
                    item.IsCountLimited = this.SelectedSubItem.SelectedSubSubItem.IsCountLimited;
            }

            // This copies later changes to the enable state. The initial disable set in
            // OnExecuteCommand happens before the handler is attached, so it is never copied by
            // this block.
            if (e.PropertyName == "IsCountLimitedEnable")
            {
                foreach (var item in Items)
                    item.IsCountLimitedEnable = this.SelectedSubItem.SelectedSubSubItem.IsCountLimitedEnable;
            }

            if (e.PropertyName == "IsAllEveningsCountLimited")
            {
                foreach (var item in Items)
                    item.IsAllEveningsCountLimited = this.SelectedSubItem.SelectedSubSubItem.IsAllEveningsCountLimited;
            }

            if (e.PropertyName == "IsAllMorningsCountLimited")
            {
                foreach (var item in Items)
                    item.IsAllMorningsCountLimited = this.SelectedSubItem.SelectedSubSubItem.IsAllMorningsCountLimited;
            }

            if (e.PropertyName == "IsAllNoonsCountLimited")
            {
                foreach (var item in Items)
                    item.IsAllNoonsCountLimited = this.SelectedSubItem.SelectedSubSubItem.IsAllNoonsCountLimited;
            }

            if (e.PropertyName == "AllEveningsCount")
            {
                foreach (var item in Items)
                    item.AllEveningsCount = this.SelectedSubItem.SelectedSubSubItem.AllEveningsCount;
            }

            if (e.PropertyName == "AllMorningsCount")
            {
                foreach (var item in Items)
                    item.AllMorningsCount = this.SelectedSubItem.SelectedSubSubItem.AllMorningsCount;
            }

            if (e.PropertyName == "AllNoonsCount")
            {
                foreach (var item in Items)
                    item.AllNoonsCount = this.SelectedSubItem.SelectedSubSubItem.AllNoonsCount;
            }
        }

        /// <summary>
        /// Returns the single value the list shares, or null when the values differ. Examples:
        /// [true, true] gives true, [true, false] gives null, and [3, 3, 3] gives 3. An empty list
        /// gives a non-null default, false for bools and 0 for numbers, not null.
        /// </summary>
        private Nullable<T> CheckAll<T>(List<T> v) where T: struct
        {
            if (v.Count > 0)
            {
                var f = v.FirstOrDefault();
                var r = v.Any(n => !n.Equals(f));
                if (!r)
                    return f;
                else
                    return null;
            }
            else
                return default(T);
        }

        /// <summary>
        /// Decides whether the schedule grants a discount at nowDateTime. It first finds which of
        /// up to three daily time windows in daySpan contain now and the last count update. It then
        /// picks the period and day cell for the current mode and delegates to SubItem.GetDiscount.
        /// isResetCount is true whenever the last update falls outside the current unit: month,
        /// week, day or no update at all.
        /// </summary>
        public bool GetDiscount(DateTime startAdvancedScheduling, DateTime nowDateTime, DateTime? lastUpdateDateCount, Dictionary<int, Tuple<TimeSpan, TimeSpan>> daySpan, out double? discountValue, out int? count, out bool isResetCount, out string subItemTimeOfDay)
        {
            // All calendar arithmetic below uses Shamsi dates converted from the Gregorian inputs.
            var startDate = ShamsiDate.FromGregorian(startAdvancedScheduling);
            var nowDate = ShamsiDate.FromGregorian(nowDateTime);
            ShamsiDate? lastUpdateDate = null;

            // Window flags for now and for the last update. daySpan key 1 sets the first flag, key
            // 2 sets the third flag and key 3 sets the second flag, and they are passed to
            // SubItem.GetDiscount in first, second, third order.
            bool firstPeriod = false;
            bool secondPeriod = false;
            bool thirdPeriod = false;
            
            bool firstPeriodLastUpdateDate = false;
            bool secondPeriodLastUpdateDate = false;
            bool thirdPeriodLastUpdateDate = false;
            
            // The start is compared with the system clock, not with nowDateTime. A start in the
            // future yields no discount, null values, a count reset and an empty time-of-day
            // label.
            if (startAdvancedScheduling > DateTime.Now)
            {
                subItemTimeOfDay = "";
                discountValue = null;
                count = null;
                isResetCount = true;
                return false;
            }

            // A null daySpan throws NullReferenceException with its own message. An empty
            // dictionary, or missing keys, leaves the matching window flags false.
            if(daySpan != null)
            {
                if (daySpan.Count > 0)
                {
                    if (daySpan.ContainsKey(1))
                    {
                        // An end earlier than the start marks a window that crosses midnight. The
                        // time matches if it is after the start or at or before the end. Example:
                        // a 22:00 to 06:00 window matches 23:30 through the first clause and 05:00
                        // through the second clause.
                        if (daySpan[1].Item2 < daySpan[1].Item1)
                        {
                            if ((daySpan[1].Item1 < nowDateTime.TimeOfDay && TimeSpan.FromDays(1) >= nowDateTime.TimeOfDay) || daySpan[1].Item2 >= nowDateTime.TimeOfDay)
                            {
                                firstPeriod = true;
                            }
                        }
                        else if (daySpan[1].Item1 < nowDateTime.TimeOfDay && daySpan[1].Item2 >= nowDateTime.TimeOfDay)
                        {
                            // For a window within one day, the start is exclusive and the end
                            // inclusive. Example: 08:00 to 12:00 matches 12:00 but not 08:00.
                            firstPeriod = true;
                        }
                    }

                    if (daySpan.ContainsKey(2))
                    {
                        if (daySpan[2].Item2 < daySpan[2].Item1)
                        {
                            if ((daySpan[2].Item1 < nowDateTime.TimeOfDay && TimeSpan.FromDays(1) >= nowDateTime.TimeOfDay) || daySpan[2].Item2 >= nowDateTime.TimeOfDay)
                            {
                                thirdPeriod = true;
                            }
                        }
                        else if (daySpan[2].Item1 < nowDateTime.TimeOfDay && daySpan[2].Item2 >= nowDateTime.TimeOfDay)
                        {
                            thirdPeriod = true;
                        }
                    }

                    if (daySpan.ContainsKey(3))
                    {
                        if (daySpan[3].Item2 < daySpan[3].Item1)
                        {
                            if ((daySpan[3].Item1 < nowDateTime.TimeOfDay && TimeSpan.FromDays(1) >= nowDateTime.TimeOfDay) || daySpan[3].Item2 >= nowDateTime.TimeOfDay)
                            {
                                secondPeriod = true;
                            }
                        }
                        else if (daySpan[3].Item1 < nowDateTime.TimeOfDay && daySpan[3].Item2 >= nowDateTime.TimeOfDay)
                        {
                            secondPeriod = true;
                        }
                    }
                }
            }
            else throw new NullReferenceException("daySpan can not be null");

            // The last update is converted once here and reused by every mode's reset test below.
            if (lastUpdateDateCount != null)
            {
                lastUpdateDate = ShamsiDate.FromGregorian(lastUpdateDateCount.Value);
            }

            // The same window tests are applied to the last update's time of day, so the SubItem
            // can compare the window now falls in with the window the count was last updated in.
            if (daySpan != null && lastUpdateDateCount != null)
            {
                if (daySpan.Count > 0)
                {
                    if (daySpan.ContainsKey(1))
                    {
                        if (daySpan[1].Item2 < daySpan[1].Item1)
                        {
                            if ((daySpan[1].Item1 < lastUpdateDateCount.Value.TimeOfDay && TimeSpan.FromDays(1) >= lastUpdateDateCount.Value.TimeOfDay) || daySpan[1].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                            {
                                firstPeriodLastUpdateDate = true;
                            }
                        }
                        else if (daySpan[1].Item1 < lastUpdateDateCount.Value.TimeOfDay && daySpan[1].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                        {
                            firstPeriodLastUpdateDate = true;
                        }
                    }

                    if (daySpan.ContainsKey(2))
                    {
                        if (daySpan[2].Item2 < daySpan[2].Item1)
                        {
                            if ((daySpan[2].Item1 < lastUpdateDateCount.Value.TimeOfDay && TimeSpan.FromDays(1) >= lastUpdateDateCount.Value.TimeOfDay) || daySpan[2].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                            {
                                thirdPeriodLastUpdateDate = true;
                            }
                        }
                        else if (daySpan[2].Item1 < lastUpdateDateCount.Value.TimeOfDay && daySpan[2].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                        {
                            thirdPeriodLastUpdateDate = true;
                        }
                    }

                    if (daySpan.ContainsKey(3))
                    {
                        if (daySpan[3].Item2 < daySpan[3].Item1)
                        {
                            if ((daySpan[3].Item1 < lastUpdateDateCount.Value.TimeOfDay && TimeSpan.FromDays(1) >= lastUpdateDateCount.Value.TimeOfDay) || daySpan[3].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                            {
                                secondPeriodLastUpdateDate = true;
                            }
                        }
                        else if (daySpan[3].Item1 < lastUpdateDateCount.Value.TimeOfDay && daySpan[3].Item2 >= lastUpdateDateCount.Value.TimeOfDay)
                        {
                            secondPeriodLastUpdateDate = true;
                        }
                    }
                }
            }

            int index = 0;
            bool has = false;
            bool subItemIsResetCount;
            switch (this.ScheduleType)
            {
                // None grants every moment with no discount value or count, always resets the
                // count, and reports the AllDay label.
                case ScheduleType.None:
                    discountValue = null;
                    count = null;
                    isResetCount = true;
                    subItemTimeOfDay = "AllDay";
                    return true;

                // This relies on the 12 periods built for SpecialMonths: the period is the current
                // Shamsi month minus one and the cell is the day minus one. Example: month 3, day
                // 15 uses SubItems[2] and cell 14. The last update passes only its day index.
                case ScheduleType.SpecialMonths:
                    int? lastUpdateDateIndexMonth = null;
                    if (lastUpdateDateCount != null)
                    {
                        lastUpdateDateIndexMonth = lastUpdateDate.Value.Day - 1;
                    }
                    has = SubItems[nowDate.Month - 1].GetDiscount(nowDate.Day - 1, lastUpdateDateIndexMonth, firstPeriod, secondPeriod, thirdPeriod, firstPeriodLastUpdateDate, secondPeriodLastUpdateDate, thirdPeriodLastUpdateDate, out discountValue, out count, out subItemIsResetCount, out subItemTimeOfDay);
                    
                    // The SubItem's own reset verdict is kept only when the last update was in the
                    // same Shamsi year and month as now. Otherwise the count resets.
                    if (lastUpdateDateCount != null)
                    {
                        if (nowDate.Year == lastUpdateDate.Value.Year && nowDate.Month == lastUpdateDate.Value.Month)
                        {
                            isResetCount = subItemIsResetCount;
                        }
                        else
                        {
                            isResetCount = true;
                        }
                    }
                    else
                    {
                        isResetCount = true;
                    }
                    return has;

                case ScheduleType.Monthly:
                    // Periods cycle by whole months elapsed since the start month. Example: a
                    // start in year 1402 month 11 and now in 1403 month 2 give 12 + (2 - 11) = 3.
                    // With two periods, 3 % 2 = 1, so the second period applies.
                    index = (nowDate.Year - startDate.Year) * 12 + (nowDate.Month - startDate.Month);
                    index = index % SubItems.Count;
                    int? lastUpdateDateIndex = null;
                    if (lastUpdateDateCount != null)
                    {
                        lastUpdateDateIndex = lastUpdateDate.Value.Day - 1;
                    }
                    has = SubItems[index].GetDiscount(nowDate.Day - 1, lastUpdateDateIndex, firstPeriod, secondPeriod, thirdPeriod, firstPeriodLastUpdateDate, secondPeriodLastUpdateDate, thirdPeriodLastUpdateDate, out discountValue, out count, out subItemIsResetCount, out subItemTimeOfDay);
                    if (lastUpdateDateCount != null)
                    {
                        if (nowDate.Year == lastUpdateDate.Value.Year && nowDate.Month == lastUpdateDate.Value.Month)
                        {
                            isResetCount = subItemIsResetCount;
                        }
                        else
                        {
                            isResetCount = true;
                        }
                    }
                    else
                    {
                        isResetCount = true;
                    }
                    return has;

                case ScheduleType.Weekly:
                    // startDate is moved back to the first day of its week, so the week boundaries
                    // line up with the weekly cells.
                    startDate -= (int)startDate.DayOfWeek;
                    // Days since that week start give both the week number and the day within the
                    // week. Example: 17 days gives week 2 and day 3. With two periods, 2 % 2 = 0,
                    // so the first period's cell 3 is used.
                    var dayNumber = (nowDate - startDate).Days;
                    index = dayNumber / 7;
                    var indextemp = dayNumber % 7;
                    index = index % SubItems.Count;
                    int? lastUpdateDateIndexWeek = null;
                    if (lastUpdateDateCount != null)
                    {
                        // Only the last update's day within the week is passed on, counted from
                        // the same aligned week start.
                        lastUpdateDateIndexWeek = (lastUpdateDate.Value - startDate).Days % 7;
                    }
                    has = SubItems[index].GetDiscount(indextemp, lastUpdateDateIndexWeek, firstPeriod, secondPeriod, thirdPeriod, firstPeriodLastUpdateDate, secondPeriodLastUpdateDate, thirdPeriodLastUpdateDate, out discountValue, out count, out subItemIsResetCount, out subItemTimeOfDay);
                    
                    if (lastUpdateDateCount != null)
                    {
                        // A reset is skipped only if the last update is in the same year, the same
                        // month and the same week number since the start. A week that spans two
                        // months therefore resets at the month change.
                        var lastUpdateDateIndexWeek2 = (lastUpdateDate.Value - startDate).Days / 7;
                        var index2 = dayNumber / 7;
                        
                        if (nowDate.Year == lastUpdateDate.Value.Year && nowDate.Month == lastUpdateDate.Value.Month && lastUpdateDateIndexWeek2 == index2)
                        {
                            isResetCount = subItemIsResetCount;
                        }
                        else
                        {
                            isResetCount = true;
                        }
                    }
                    else
                    {
                        isResetCount = true;
                    }
                    return has;

                case ScheduleType.Daily:
                    // Periods cycle by whole days since the start. Example: 5 days with two
                    // periods gives index 1. The period's single cell decides, with null day
                    // indexes because the cell stands for the whole day.
                    index = (nowDate - startDate).Days % SubItems.Count;
                    has = this.SubItems[index].SubSubItems[0].GetDiscount(null, null, firstPeriod, secondPeriod, thirdPeriod, firstPeriodLastUpdateDate, secondPeriodLastUpdateDate, thirdPeriodLastUpdateDate, out discountValue, out count, out subItemIsResetCount, out subItemTimeOfDay);
                    if (lastUpdateDateCount != null)
                    {
                        // The count carries over only when the last update was on the same Shamsi
                        // date as now.
                        if (nowDate == lastUpdateDate.Value)
                        {
                            isResetCount = subItemIsResetCount;
                        }
                        else
                        {
                            isResetCount = true;
                        }
                    }
                    else
                    {
                        isResetCount = true;
                    }
                    // Besides the cell's answer, the period itself must be selected. An unset
                    // IsSelected counts as not selected.
                    return (this.SubItems[index].IsSelected ?? false) && has;
            }

            // Reached only for a ScheduleType value outside the five handled cases. It returns no
            // discount, a zero count and a count reset.
            count = 0;
            discountValue = 0;
            isResetCount = true;
            subItemTimeOfDay = "";
            return false;
        }


        /// <summary>
        /// Date and Time, like all properties below, are stored through GetValue and SetValue under
        /// their own name. That name is the PropertyName that OnPropertyChanged tests, so renaming
        /// a key breaks the mode logic.
        /// </summary>
        public DateTime Date
        {
            get { return this.GetValue<DateTime>("Date"); }
            set { this.SetValue("Date", value); }
        }

        public TimeSpan Time
        {
            get { return this.GetValue<TimeSpan>("Time"); }
            set { this.SetValue("Time", value); }
        }

        /// <summary>
        /// These mode flags act as radio choices. OnPropertyChanged sets exactly one of them true
        /// when ScheduleType changes, and rebuilds SubItems when one of them becomes true.
        /// </summary>
        public bool SpecialMonths
        {
            get { return this.GetValue<bool>("SpecialMonths"); }
            set { this.SetValue("SpecialMonths", value); }
        }

        public bool Monthly
        {
            get { return this.GetValue<bool>("Monthly"); }
            set { this.SetValue("Monthly", value); }
        }

        public bool Weekly
        {
            get { return this.GetValue<bool>("Weekly"); }
            set { this.SetValue("Weekly", value); }
        }

        public bool Daily
        {
            get { return this.GetValue<bool>("Daily"); }
            set { this.SetValue("Daily", value); }
        }

        public bool None
        {
            get { return this.GetValue<bool>("None"); }
            set { this.SetValue("None", value); }
        }

        /// <summary>
        /// This is the enum the schedule logic reads. GetDiscount and the command handlers switch
        /// on it rather than on the flags.
        /// </summary>
        public ScheduleType ScheduleType
        {
            get { return this.GetValue<ScheduleType>("ScheduleType"); }
            set { this.SetValue("ScheduleType", value); }
        }

        /// <summary>
        /// This is the header text shown for the current mode's periods, taken from the label
        /// constants above.
        /// </summary>
        public String DurationTitle
        {
            get { return this.GetValue<String>("DurationTitle"); }
            set { this.SetValue("DurationTitle", value); }
        }

        public Boolean AddButtonEnabled
        {
            get { return this.GetValue<Boolean>("AddButtonEnabled"); }
            set { this.SetValue("AddButtonEnabled", value); }
        }

        /// <summary>
        /// Recomputed after every mode change, add and remove. It is true only in a resizable mode
        /// with more than one period.
        /// </summary>
        public Boolean RemoveButtonEnabled
        {
            get { return this.GetValue<Boolean>("RemoveButtonEnabled"); }
            set { this.SetValue("RemoveButtonEnabled", value); }
        }

        /// <summary>
        /// SubItems is replaced as a whole collection on each mode change and is null in None mode.
        /// Code that indexes it must check the mode first, as GetDiscount does.
        /// </summary>
        public ObservableCollection<SubItem> SubItems
        {
            get { return this.GetValue<ObservableCollection<SubItem>>("SubItems"); }
            set { this.SetValue("SubItems", value); }
        }

        /// <summary>
        /// The period whose cells are being edited. OnExecuteCommand needs it and sets its
        /// SelectedSubSubItem to the aggregate cell.
        /// </summary>
        public SubItem SelectedSubItem
        {
            get { return this.GetValue<SubItem>("SelectedSubItem"); }
            set { this.SetValue("SelectedSubItem", value); }
        }

        /// <summary>
        /// Items is a plain property outside the GetValue store, so changing it raises no
        /// notification. It holds the cells from the last multi-selection that
        /// subitem_PropertyChanged writes to.
        /// </summary>
        public List<SubItem> Items { get; set; }
    }
}
