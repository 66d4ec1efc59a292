/*
 * Holds the filter state and result list for a credit transfer screen. Every stored property reads
 * and writes through the GetValue/SetValue pair inherited from DataEntity, keyed by the property's
 * own name. The only computed properties are FromAmountEnabled and ToAmountEnabled, derived from
 * AmountCheckBox and AmountComboBox. Those two setters announce the computed flags, so bound
 * controls refresh whenever either input changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solmevel;
using System.Linq.Expressions;
using System.Windows.Media.Animation;
using Solmevel.ServiceModel;
using System.ServiceModel;
using System.Collections.ObjectModel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public class TransferListViewModel : DataEntity
    {
        /// <summary>
        /// Starts with CardRadioButton set and the three combo indexes at -1.
        /// </summary>
        public TransferListViewModel()
        {
            CardRadioButton = true;
            // At -1, both FromAmountEnabled and ToAmountEnabled stay false, whatever
            // AmountCheckBox holds.
            AmountComboBox = -1;
            CustomerFullNameComboBox = -1;
            UserFullNameComboBox = -1;
        }

        public ObservableCollection<CreditTransferTransaction> CreditTransferList
        {
            get { return GetValue<ObservableCollection<CreditTransferTransaction>>(nameof(CreditTransferList)); }
            set { SetValue(nameof(CreditTransferList), value); }
        }
        public CreditTransferTransaction SelectedCreditTransfer
        {
            get { return GetValue<CreditTransferTransaction>(nameof(SelectedCreditTransfer)); }
            set { SetValue(nameof(SelectedCreditTransfer), value); }
        }

        public bool CardRadioButton
        {
            get { return GetValue<bool>(nameof(CardRadioButton)); }
            set { SetValue(nameof(CardRadioButton), value); }
        }
        public int? FromCardID
        {
            get { return GetValue<int?>(nameof(FromCardID)); }
            set { SetValue(nameof(FromCardID), value); }
        }
        public int? ToCardID
        {
            get { return GetValue<int?>(nameof(ToCardID)); }
            set { SetValue(nameof(ToCardID), value); }
        }
        public int CustomerFullNameComboBox
        {
            get { return GetValue<int>(nameof(CustomerFullNameComboBox)); }
            set { SetValue(nameof(CustomerFullNameComboBox), value); }
        }
        public string CustomerFullName
        {
            get { return GetValue<string>(nameof(CustomerFullName)); }
            set { SetValue(nameof(CustomerFullName), value); }
        }

        public bool DateCheckBox
        {
            get { return GetValue<bool>(nameof(DateCheckBox)); }
            set { SetValue(nameof(DateCheckBox), value); }
        }
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>(nameof(FromDate)); }
            set { SetValue(nameof(FromDate), value); }
        }
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>(nameof(ToDate)); }
            set { SetValue(nameof(ToDate), value); }
        }

        public bool UserFullNameCheckBox
        {
            get { return GetValue<bool>(nameof(UserFullNameCheckBox)); }
            set { SetValue(nameof(UserFullNameCheckBox), value); }
        }
        public int UserFullNameComboBox
        {
            get { return GetValue<int>(nameof(UserFullNameComboBox)); }
            set { SetValue(nameof(UserFullNameComboBox), value); }
        }
        public string UserFullName
        {
            get { return GetValue<string>(nameof(UserFullName)); }
            set { SetValue(nameof(UserFullName), value); }
        }

        /// <summary>
        /// Changing this can flip the computed amount flags, so the setter also raises
        /// notifications for them.
        /// </summary>
        public bool AmountCheckBox
        {
            get { return GetValue<bool>(nameof(AmountCheckBox)); }
            set
            {
                SetValue(nameof(AmountCheckBox), value);
                // FromAmountEnabled and ToAmountEnabled have no stored value of their own, so
                // their change must be raised here by hand. Without it, bound controls would keep
                // a stale enabled state.
                this.OnNotifyPropertyChanged(nameof(FromAmountEnabled));
                this.OnNotifyPropertyChanged(nameof(ToAmountEnabled));
            }
        }
        public int AmountComboBox
        {
            get { return GetValue<int>(nameof(AmountComboBox)); }
            set
            {
                // The value is stored before the notifications are raised, so listeners that read
                // the flags see the new index.
                SetValue(nameof(AmountComboBox), value);
                this.OnNotifyPropertyChanged(nameof(FromAmountEnabled));
                this.OnNotifyPropertyChanged(nameof(ToAmountEnabled));
            }
        }
        public long? FromAmount
        {
            get { return GetValue<long?>(nameof(FromAmount)); }
            set { SetValue(nameof(FromAmount), value); }
        }
        public long? ToAmount
        {
            get { return GetValue<long?>(nameof(ToAmount)); }
            set { SetValue(nameof(ToAmount), value); }
        }

        /// <summary>
        /// True only when AmountCheckBox is set and the index is non-negative and not 2. With the
        /// box checked, indexes 0, 1, 3 and anything from 4 up give true, while 2 and -1 give
        /// false.
        /// </summary>
        public bool FromAmountEnabled
        {
            get { return (AmountComboBox >= 0 && AmountComboBox != 2 && AmountCheckBox); }
        }
        /// <summary>
        /// Excludes indexes 0 and 3 as well as negatives. With the box checked, index 0 enables
        /// only the lower bound, 1 enables both, 2 enables only the upper bound, and 3 enables only
        /// the lower bound.
        /// </summary>
        public bool ToAmountEnabled
        {
            get { return (AmountComboBox >= 0 && AmountComboBox != 0 && AmountComboBox != 3 && AmountCheckBox); }
        }
    }
}
