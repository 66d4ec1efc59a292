/*
 * SpecialDataEntity keeps a tri-state "select all" flag (IsAllChecked) and a running SelectedCount
 * in step with the IsSelected flags of its SubItems. The scope is a subset (prvInternallySelected)
 * when that subset is non-empty, and otherwise the whole SubItems list. The subset is replaced as
 * a whole by SelectedCommand's event and is changed item by item when an item toggles
 * InternallyIsSelected. Handlers are detached from the old SubItems list and the old
 * SelectedCommand when those properties are about to change, and attached to the new ones
 * afterwards. Bulk updates are wrapped in DisablePropertyChanged/EnablePropertyChanged, and the
 * IsSelected handler does nothing while IsPropertyChangedDisabled() is true, so those changes are
 * not counted twice.
 */
using Solmevel.Presentation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using Minolin.DeviceConsole.Resource.Properties;

namespace Minolin.DeviceConsole.UI
{
    [MonitorSubItemPropertyChange("SubItems")]
    public class SpecialDataEntity<T> : PresentationEntity where T : SpecialSubItemEntity
    {
        /// <summary>
        /// An empty subset means every operation applies to the whole SubItems list.
        /// </summary>
        private ObservableCollection<T> prvInternallySelected = new ObservableCollection<T>();
        /// <summary>
        /// Raised after SelectedCommand replaces the subset. It carries a copy made by ToList, so
        /// handlers cannot change the internal collection.
        /// </summary>
        public event EventHandler<SelectNewEventArgs<T>> OnSubItemChange;

        public SpecialDataEntity()
        {
            // The subscription to SelectedEventChanged is made in the SelectedCommand branch of
            // OnPropertyChanged, not here.
            SelectedCommand = new SelectedCommand<T>();
        }

        protected override void OnPropertyChanging(Solmevel.PropertyChangingEventArgs arg)
        {
            if (arg.PropertyName == "SubItems")
            {
                // Detaching from the old list stops a list that is about to be replaced from still
                // changing SelectedCount.
                if (SubItems != null)
                {
                    SubItems.CollectionChanged -= SubItems_CollectionChanged;
                }
                if (arg.Value != null)
                {
                    // Seeds the internal selection with items of the incoming list already flagged
                    // InternallyIsSelected; the previous entries are dropped.
                    prvInternallySelected.Clear();
                    prvInternallySelected.AddRange(((ObservableCollection<T>)arg.Value).Where(n => n.InternallyIsSelected));
                    SelectedCount = 0;
                }
            }
            else if (arg.PropertyName == "SelectedCommand")
            {
                if (SelectedCommand != null)
                {
                    SelectedCommand.SelectedEventChanged -= SelectedCommand_SelectedEventChanged;
                }
            }

            base.OnPropertyChanging(arg);
        }

        /// <summary>
        /// The subset becomes the command's list, and IsAllChecked shows its common IsSelected
        /// value. For example, [true, true] gives true and [true, false] gives null. An empty list
        /// leaves IsAllChecked unchanged.
        /// </summary>
        private void SelectedCommand_SelectedEventChanged(object sender, SelectedEventArgs<T> e)
        {
            prvInternallySelected = new ObservableCollection<T>();
            prvInternallySelected.AddRange(e.List);
            DisablePropertyChanged();
            if (prvInternallySelected.Count > 0)
            {
                if (prvInternallySelected.Any(n => n.IsSelected != prvInternallySelected[0].IsSelected))
                {
                    IsAllChecked = null;
                }
                else
                {
                    IsAllChecked = prvInternallySelected[0].IsSelected;
                }
            }
            EnablePropertyChanged();
            OnSubItemChange?.Invoke(this, new SelectNewEventArgs<T>(prvInternallySelected.ToList()));
        }

        /// <summary>
        /// A definite IsAllChecked (true or false) is pushed down to the items in scope, and
        /// SelectedCount is adjusted to match. Null means a mixed state and changes nothing.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "IsAllChecked")
            {
                if (IsAllChecked.HasValue)
                {
                    DisablePropertyChanged();
                    if (prvInternallySelected.Count == 0)
                    {
                        if (SubItems != null)
                        {
                            foreach (SpecialSubItemEntity item in SubItems)
                            {
                                item.IsSelected = IsAllChecked.Value;
                            }
                            // Sets the count to the whole list size when checking all, and to zero
                            // when unchecking all.
                            SelectedCount = IsAllChecked.Value ? SubItems.Count : 0;
                        }
                    }
                    else
                    {
                        // With a subset, only items whose state actually flips change the count.
                        // For example, checking all on a subset of 3 with 1 already selected adds
                        // 2.
                        foreach (SpecialSubItemEntity item in prvInternallySelected)
                        {
                            if (item.IsSelected != IsAllChecked.Value)
                            {
                                if (IsAllChecked.Value)
                                {
                                    SelectedCount++;
                                }
                                else
                                {
                                    SelectedCount--;
                                }
                            }
                            item.IsSelected = IsAllChecked.Value;
                        }
                    }
                    if (prvInternallySelected.Any(n => n.IsSelected != IsAllChecked.Value))
                    {
                        IsAllChecked = null;
                    }
                    EnablePropertyChanged();
                }
            }
            else if (arg.PropertyName == "SelectedCommand")
            {
                if (SelectedCommand != null)
                {
                    // Pairs with the detach in OnPropertyChanging, so only the current command's
                    // event reaches this entity.
                    SelectedCommand.SelectedEventChanged += SelectedCommand_SelectedEventChanged;
                }
            }
            else if (arg.PropertyName == "SubItems")
            {
                if (SubItems != null)
                {
                    // Pairs with the detach in OnPropertyChanging, so only the current list
                    // reports removals and resets.
                    SubItems.CollectionChanged += SubItems_CollectionChanged;
                }
            }

            base.OnPropertyChanged(arg);
        }

        private void SubItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove and Reset change SelectedCount. Add, Replace and Move leave it as it is.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removing the last item forces the count to 0. Otherwise the count drops by
                    // one for each removed item that was selected, so removing 2 selected items
                    // out of 5 subtracts 2.
                    if (SubItems.Count == 0)
                    {
                        SelectedCount = 0;
                    }
                    else
                    {
                        foreach (var item in e.OldItems)
                        {
                            if(((T)item).IsSelected)
                            {
                                SelectedCount--;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    SelectedCount = 0;
                    break;
                default:
                    break;
            }
        }

        protected override void OnSubPropertyChanged(object instance, PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "InternallyIsSelected")
            {
                T item = (T)instance;
                // Toggling InternallyIsSelected on an item adds it to the subset or removes it,
                // which changes the scope that later select-all operations use.
                if (item.InternallyIsSelected)
                {
                    prvInternallySelected.Add(item);
                }
                else
                {
                    prvInternallySelected.Remove(item);
                }
            }
            else if (arg.PropertyName == "IsSelected")
            {
                // Skipped during bulk updates, which adjust SelectedCount themselves.
                if (!IsPropertyChangedDisabled())
                {
                    if (((T)instance).IsSelected)
                    {
                        SelectedCount++;
                    }
                    else
                    {
                        SelectedCount--;
                    }
                    ObservableCollection<T> target;

                    // The changed item belongs to this scope, so the target list is never empty
                    // when target[0] is read.
                    if (prvInternallySelected.Count == 0)
                    {
                        target = SubItems;
                    }
                    else
                    {
                        target = prvInternallySelected;
                    }

                    DisablePropertyChanged();

                    // IsAllChecked is recomputed from the scope: one shared value gives that
                    // value, and a mix gives null.
                    if (target.Any(n => n.IsSelected != target[0].IsSelected))
                    {
                        IsAllChecked = null;
                    }
                    else
                    {
                        IsAllChecked = target[0].IsSelected;
                    }
                    EnablePropertyChanged();
                }

            }

            base.OnSubPropertyChanged(instance, arg);
        }

        public SelectedCommand<T> SelectedCommand
        {
            get { return GetValue<SelectedCommand<T>>("SelectedCommand"); }
            set { SetValue("SelectedCommand", value); }
        }

        /// <summary>
        /// True when every item in scope is selected, false when none is, and null when they are
        /// mixed.
        /// </summary>
        public bool? IsAllChecked
        {
            get { return GetValue<bool?>("IsAllChecked"); }
            set { SetValue("IsAllChecked", value); }
        }

        public ObservableCollection<T> SubItems
        {
            get { return GetValue<ObservableCollection<T>>("SubItems"); }
            set { SetValue("SubItems", value); }
        }

        /// <summary>
        /// Kept up to date step by step through increments and resets, not recounted from the list.
        /// </summary>
        public int SelectedCount
        {
            get { return GetValue<int>("SelectedCount"); }
            set { SetValue("SelectedCount", value); }
        }
    }



    /// <summary>
    /// Base class for the items. InternallyIsSelected marks membership of the subset, and
    /// IsSelected is the checked state that is counted.
    /// </summary>
    public abstract class SpecialSubItemEntity : PresentationEntity
    {
        public bool InternallyIsSelected
        {
            get { return GetValue<bool>("InternallyIsSelected"); }
            set { SetValue("InternallyIsSelected", value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue("IsSelected", value); }
        }

        public Progress IsInProgress
        {
            get { return GetValue<Progress>("IsInProgress"); }
            set { SetValue("IsInProgress", value); }
        }

    }





    
}
