/*
 * Holds the two card IDs, both customers' full names, the source card's credit and the transfer
 * amount, each read and written through the base entity's GetValue and SetValue under its own
 * property name.
 */
namespace Minolin.CreditManagement.UI
{
    public class TransferTransactionViewModel : Solmevel.DataEntity
    {
        /// <summary>
        /// Both card IDs are nullable, so either can hold null as well as a card number.
        /// </summary>
        public int? FromCardID { get => GetValue<int?>(nameof(FromCardID)); set => SetValue(nameof(FromCardID), value); }

        public int? ToCardID { get => GetValue<int?>(nameof(ToCardID)); set => SetValue(nameof(ToCardID), value); }

        public string FromCustomerFullName { get => GetValue<string>(nameof(FromCustomerFullName)); set => SetValue(nameof(FromCustomerFullName), value); }

        public string ToCustomerFullName { get => GetValue<string>(nameof(ToCustomerFullName)); set => SetValue(nameof(ToCustomerFullName), value); }

        /// <summary>
        /// Credit and amount use nullable long rather than int.
        /// </summary>
        public long? SourceCardCreditAmount { get => GetValue<long?>(nameof(SourceCardCreditAmount)); set => SetValue(nameof(SourceCardCreditAmount), value); }

        public long? Amount { get => GetValue<long?>(nameof(Amount)); set => SetValue(nameof(Amount), value); }
    }
}
