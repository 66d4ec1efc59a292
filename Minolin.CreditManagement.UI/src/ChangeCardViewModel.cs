/*
 * Holds the inputs of a card-change form: the card ID, customer name, a deactivate flag and the
 * card, all read and written through the inherited GetValue and SetValue. OrginalCustomer alone is
 * a plain auto-property, so its value bypasses that base-class storage.
 */
namespace Minolin.CreditManagement.UI
{
    public class ChangeCardViewModel : Solmevel.DataEntity
    {
        public ClientSocket.Customer OrginalCustomer
        {
            get;
            set;
        }
        public int? CardID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }
        public string CustomerName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool IsDeactivate
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public ClientSocket.Card Card
        {
            get => GetValue<ClientSocket.Card>();
            set => SetValue(value);
        }
    }
}
