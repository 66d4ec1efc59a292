/*
 * Data contract for the header of a card-paid buffet invoice: the card by id and serial number, an
 * optional customer with first and last name, the user, the purchase time, the price and the item
 * count. Each property reads and writes the base entity's store under its own name via nameof, so
 * a getter and its setter always use the same key. Without a Name on DataMember, the property
 * names are also the serialized member names.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Buffet purchase invoice paid from a card.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class BuffetPurchaseFactor : Solmevel.DataEntity
    {
        [DataMember]
        public int? ID
        {
            get { return this.GetValue<int?>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }

        [DataMember]
        public int CardID
        {
            get { return this.GetValue<int>(nameof(CardID)); }
            set { this.SetValue(nameof(CardID), value); }
        }

        [DataMember]
        public string SerialNumber
        {
            get { return this.GetValue<string>(nameof(SerialNumber)); }
            set { this.SetValue(nameof(SerialNumber), value); }
        }

        /// <summary>
        /// CustomerID is the only nullable id besides ID, so an invoice can hold a card without a
        /// customer id, while CardID and UserID are non-nullable ints.
        /// </summary>
        [DataMember]
        public int? CustomerID
        {
            get { return this.GetValue<int?>(nameof(CustomerID)); }
            set { this.SetValue(nameof(CustomerID), value); }
        }

        [DataMember]
        public string CustomerFirstName
        {
            get { return this.GetValue<string>(nameof(CustomerFirstName)); }
            set { this.SetValue(nameof(CustomerFirstName), value); }
        }

        [DataMember]
        public string CustomerLastName
        {
            get { return this.GetValue<string>(nameof(CustomerLastName)); }
            set { this.SetValue(nameof(CustomerLastName), value); }
        }

        [DataMember]
        public int UserID
        {
            get { return this.GetValue<int>(nameof(UserID)); }
            set { this.SetValue(nameof(UserID), value); }
        }

        /// <summary>
        /// PurchaseDateTime is a plain DateTime stored and returned as set; this class applies no
        /// time zone conversion.
        /// </summary>
        [DataMember]
        public DateTime PurchaseDateTime
        {
            get { return this.GetValue<DateTime>(nameof(PurchaseDateTime)); }
            set { this.SetValue(nameof(PurchaseDateTime), value); }
        }

        /// <summary>
        /// PurchasePrice is a long like BuffetItem.Price, and PurchasedItemCount is an int like
        /// BuffetPurchaseDetail.ItemCount, so header totals use the same types as items and lines.
        /// </summary>
        [DataMember]
        public long PurchasePrice
        {
            get { return this.GetValue<long>(nameof(PurchasePrice)); }
            set { this.SetValue(nameof(PurchasePrice), value); }
        }

        [DataMember]
        public int PurchasedItemCount
        {
            get { return this.GetValue<int>(nameof(PurchasedItemCount)); }
            set { this.SetValue(nameof(PurchasedItemCount), value); }
        }
    }
}
