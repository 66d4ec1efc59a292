/*
 * Bindable values for one refund entry: the card ID, customer name, refund amount and Card record,
 * each kept through DataEntity's GetValue and SetValue. The nullable ID and amount let an empty
 * field stay unset.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;


namespace Minolin.CreditManagement.UI
{
    public class RefundTransactionViewModel : DataEntity
    {
        public int? CardID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public string CustomerFullName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public long? RefundAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public Card CardInfo
        {
            get => GetValue<Card>();
            set => SetValue(value);
        }
    }
}
