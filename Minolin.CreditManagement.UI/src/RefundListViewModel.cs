/*
 * Holds the filter state for a refund transaction list: the loaded list and selected row, plus
 * flag, combo-box index and value fields for the card, customer, date, user and amount filters,
 * all kept through DataEntity's GetValue and SetValue. The two amount-enabled flags are computed
 * rather than stored, so the amount check box and combo box setters raise change notices for them
 * by name. A small EventArgs type carries a Card.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System.Collections.ObjectModel;
using System;

namespace Minolin.CreditManagement.UI
{
    public class RefundListViewModel : DataEntity
    {
        /// <summary>
        /// Index -1 means nothing is chosen in a combo box, so with AmountComboBox at -1 both
        /// amount-enabled flags stay false until a choice is made. The card radio option starts
        /// selected.
        /// </summary>
        public RefundListViewModel()
        {
            CardRadioButton = true;
            AmountComboBox = -1;
            CustomerFullNameComboBox = -1;
            UserFullNameComboBox = -1;
        }

        public ObservableCollection<RefundTransaction> RefundTransactions
        {
            get => GetValue<ObservableCollection<RefundTransaction>>();
            set => SetValue(value);
        }

        public RefundTransaction SelectedRefundTransAction
        {
            get => GetValue<RefundTransaction>();
            set => SetValue(value);
        }

        public bool CardRadioButton
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? CardID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int CustomerFullNameComboBox
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string CustomerFullName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool DateCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public DateTime? FromDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? ToDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public bool UserFullNameCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int UserFullNameComboBox
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string UserFullName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool AmountCheckBox
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                // The enabled flags depend on this value but have no setters of their own, so a
                // bound view rereads them only when notified here.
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
            set => SetValue(value);
        }

        public long? ToAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }
        /// <summary>
        /// Worked cases with AmountCheckBox on: index 1 or any index above 3 enables both bounds, 0
        /// and 3 enable only FromAmount, 2 enables only ToAmount, and -1 enables neither. With the
        /// check box off, both are false.
        /// </summary>
        public bool FromAmountEnabled
        {
            get
            {
                return AmountComboBox >= 0 && AmountComboBox != 2 && AmountCheckBox;
            }
        }
        public bool ToAmountEnabled
        {
            get
            {
                return AmountComboBox >= 0 && AmountComboBox != 0 && AmountComboBox != 3 && AmountCheckBox;
            }
        }
    }

    /// <summary>
    /// Card has a private setter, so its value is fixed by the constructor.
    /// </summary>
    public class CardChangeEventArgs : EventArgs
    {
        public Card Card { get; private set; }

        public CardChangeEventArgs(Card card)
        {
            Card = card;
        }
    }
}
