/*
 * Holds the bound state of a charge list, its selected charge and its filter inputs for card,
 * customer, dates, user and amount. Stored properties read and write through the inherited
 * GetValue and SetValue pair. FromAmountEnabled and ToAmountEnabled are computed from the amount
 * checkbox and combo box, whose setters raise change notices for them.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.ObjectModel;

namespace Minolin.CreditManagement.UI
{
    public class ChargeListViewModel : DataEntity
    {
        public ChargeListViewModel()
        {
            CardRadioButton = true;

            // A combo index of -1 marks no choice, so both amount enabled flags stay false until
            // an amount option is picked.
            AmountComboBox = -1;
            CustomerFullNameComboBox = -1;
            UserFullNameComboBox = -1;
        }

        public ObservableCollection<ChargeTransaction> Charges
        {
            get { return GetValue<ObservableCollection<ChargeTransaction>>(); }
            set { SetValue(value); }
        }

        public ChargeTransaction SelectedCharge
        {
            get { return GetValue<ChargeTransaction>(); }
            set { SetValue(value); }
        }


        public bool CardRadioButton
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }


        public int? CardID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int CustomerFullNameComboBox
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string CustomerFullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool DateCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }


        public bool UserFullNameCheckBox
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public int UserFullNameComboBox
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string UserFullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }



        public bool AmountCheckBox
        {
            get { return GetValue<bool>(); }
            set
            {
                SetValue(value);
                // The two enabled flags have no setters and read this value, so their change must
                // be announced here for bound controls to refresh.
                OnNotifyPropertyChanged(nameof(FromAmountEnabled));
                OnNotifyPropertyChanged(nameof(ToAmountEnabled));
            }
        }

        public int AmountComboBox
        {
            get { return GetValue<int>(); }
            set
            {
                // Same reason as the checkbox setter: both flags depend on the selected index.
                SetValue(value);
                OnNotifyPropertyChanged(nameof(FromAmountEnabled));
                OnNotifyPropertyChanged(nameof(ToAmountEnabled));
            }
        }

        public long? FromAmount
        {
            get { return GetValue<long?>(); }
            set { SetValue(value); }
        }

        public long? ToAmount
        {
            get { return GetValue<long?>(); }
            set { SetValue(value); }
        }

        public bool FromAmountEnabled
        {
            // With the checkbox on, indices 0, 1 and 3 enable the lower bound and index 2 disables
            // it; index -1 always gives false.
            get { return AmountComboBox >= 0 && AmountComboBox != 2 && AmountCheckBox; }
        }

        public bool ToAmountEnabled
        {
            // With the checkbox on, indices 1 and 2 enable the upper bound while 0 and 3 disable
            // it, so index 1 is the only one among 0 to 3 that enables both.
            get { return AmountComboBox >= 0 && AmountComboBox != 0 && AmountComboBox != 3 && AmountCheckBox; }
        }
    }
}
