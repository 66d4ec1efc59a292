/*
 * Holds the filter state for an item search screen. Each criterion pairs a check box flag with a
 * combo box index and the values it applies to, all stored through the base class's GetValue and
 * SetValue. The duration and amount setters raise change notifications for computed enabled flags,
 * so bound inputs turn on or off when the check box or index changes. Items and SelectedItem carry
 * the result list and the chosen entry.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Minolin.CreditManagement.UI
{
    public class ItemSearchViewModel : DataEntity
    {
        /// <summary>
        /// Every combo box starts at -1, which fails the &gt;= 0 test in each enabled flag, so
        /// range inputs stay disabled until an index is chosen. The status filter starts checked
        /// and true.
        /// </summary>
        public ItemSearchViewModel()
        {
            SelectedGroup = null;
            StatusCheckBox = true;
            DurationComboBox = -1;
            AmountComboBox = -1;
            NameComboBox = -1;
            Status = true;
        }
        public ObservableCollection<Item> Items { get => GetValue<ObservableCollection<Item>>(); set => SetValue(value); }
        public Item SelectedItem { get => GetValue<Item>(); set => SetValue(value); }

        public bool DurationCheckBox
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                // FromDurationEnabled and ToDurationEnabled are computed and have no stored value,
                // so without these notifications bound controls would keep a stale enabled state.
                OnNotifyPropertyChanged("FromDurationEnabled");
                OnNotifyPropertyChanged("ToDurationEnabled");
            }
        }
        public int DurationComboBox
        {
            get => GetValue<int>();
            set
            {
                SetValue(value);
                OnNotifyPropertyChanged("FromDurationEnabled");
                OnNotifyPropertyChanged("ToDurationEnabled");
            }
        }
        public TimeSpan? FromDuration
        {
            get => GetValue<TimeSpan?>();

            set => SetValue(value);
        }

        public TimeSpan? ToDuration
        {
            get => GetValue<TimeSpan?>();

            set => SetValue(value);
        }

        /// <summary>
        /// With the check box on, index 2 leaves only the upper bound usable, while index 1 enables
        /// both bounds.
        /// </summary>
        public bool FromDurationEnabled
        {
            get => DurationComboBox >= 0 && DurationComboBox != 2 && DurationCheckBox;
        }

        /// <summary>
        /// Indexes 0 and 3 leave only the lower bound usable, and -1 disables both.
        /// </summary>
        public bool ToDurationEnabled
        {
            get => DurationComboBox >= 0 && DurationComboBox != 0 && DurationComboBox != 3 && DurationCheckBox;
        }

        public bool AmountCheckBox
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                OnNotifyPropertyChanged("FromAmountEnabled");
                OnNotifyPropertyChanged("ToAmountEnabled");
            }
        }
        public int AmountComboBox
        {
            get => GetValue<int>();
            set
            {
                SetValue(value);
                OnNotifyPropertyChanged("FromAmountEnabled");
                OnNotifyPropertyChanged("ToAmountEnabled");
            }
        }
        public long? FromAmount
        {
            get => GetValue<long?>();

            set
            {
                SetValue(value);
            }
        }

        public long? ToAmount
        {
            get => GetValue<long?>();

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// These follow the same index rules as the duration bounds when AmountCheckBox is set: 0
        /// or 3 enables only FromAmount, 2 enables only ToAmount, and 1 enables both.
        /// </summary>
        public bool FromAmountEnabled
        {
            get => AmountComboBox >= 0 && AmountComboBox != 2 && AmountCheckBox;
        }

        public bool ToAmountEnabled
        {
            get => AmountComboBox >= 0 && AmountComboBox != 0 && AmountComboBox != 3 && AmountCheckBox;
        }

        /// <summary>
        /// The name, group and status criteria have no computed enabled flag, so their setters
        /// raise no extra notifications.
        /// </summary>
        public bool NameCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public int NameComboBox { get => GetValue<int>(); set => SetValue(value); }
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public bool GroupCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public List<Group> Groups
        { get => GetValue<List<Group>>(); set => SetValue(value); }

        public Group SelectedGroup
        { get => GetValue<Group>(); set => SetValue(value); }

        public bool StatusCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public bool Status
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
    }
}
