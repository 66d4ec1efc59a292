/*
 * Wraps one card record for display and editing. The constructor hands the record to the inherited
 * LoadObject and keeps the record itself in CardDataModel. Every property, including
 * CardDataModel, reads and writes through the inherited GetValue and SetValue.
 */
using System;

namespace Minolin.CreditManagement.UI
{
    public class CardsViewModel : Solmevel.Presentation.PresentationEntity
    {
        public CardsViewModel(ClientSocket.Card card)
        {
            // With a null card, LoadObject is skipped and CardDataModel gets a new empty Card
            // instead, so CardDataModel is never null after construction.
            if (card != null)
            {
                LoadObject(card);
                CardDataModel = card;
            }
            else
            {
                CardDataModel = new ClientSocket.Card();
            }

        }
        public ClientSocket.Card CardDataModel
        {
            get => GetValue<ClientSocket.Card>();
            set => SetValue(value);
        }

        public int ID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string SerialNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool Status
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ClientSocket.Group Group
        {
            get => GetValue<ClientSocket.Group>();
            set => SetValue(value);
        }

        public string CustomerFullName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// CreditData is a separate ClientSocket object held by the wrapper, not a set of copied
        /// numbers.
        /// </summary>
        public ClientSocket.CardCreditData CreditData
        {
            get => GetValue<ClientSocket.CardCreditData>();
            set => SetValue(value);
        }

        public DateTime? EntryDatetime
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public int? ItemID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public string ValidityExtentionResult
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

    }
}
