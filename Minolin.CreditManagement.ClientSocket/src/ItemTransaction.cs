/*
 * One purchase-system transaction: its own key, date, amount, and the keys of the card and item
 * involved. Card and item are referenced by plain int keys rather than embedded objects, so this
 * contract needs no KnownType attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// تراکنش های سیستم خرید
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class ItemTransaction : Solmevel.DataEntity
    {
        /// <summary>
        /// کد تراکنش در سیستم خرید
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// تاریخ تراکنش
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            // Date is a non-nullable DateTime, unlike the DateTime? fields of the report types, so
            // this record always carries a date value.
            get { return this.GetValue<DateTime>(nameof(Date)); }
            set { this.SetValue(nameof(Date), value); }
        }
        /// <summary>
        /// مبلغ 
        /// </summary>
        [DataMember]
        public long Amount
        {
            // Amount is a long, matching the long amounts in CardCreditData and Item.Amount.
            get { return this.GetValue<long>(nameof(Amount)); }
            set { this.SetValue(nameof(Amount), value); }
        }
        /// <summary>
        /// کلید کارت
        /// </summary>
        [DataMember]
        public int CardID
        {
            get { return this.GetValue<int>(nameof(CardID)); }
            set { this.SetValue(nameof(CardID), value); }
        }
        /// <summary>
        /// کلید سیستم خرید
        /// </summary>
        [DataMember]
        public int ItemID
        {
            get { return this.GetValue<int>(nameof(ItemID)); }
            set { this.SetValue(nameof(ItemID), value); }
        }


    }
}
