/*
 * Holds one transaction row for revoking: card, item name, date, amount and transaction id, with
 * most values kept through the DataEntity GetValue/SetValue store.
 */
using System;
using Solmevel;
using Minolin.CreditManagement.UI.UserControls;
using Solmevel.Presentation;

namespace Minolin.CreditManagement.UI
{
    public class RevokeTransactionItemViewModel : DataEntity
    {
        public int? CardID
        {
            get { return GetValue<int?>("CardID"); }
            set { SetValue<int?>("CardID", value); }
        }
        public string ItemName
        {
            get { return GetValue<string>("ItemName"); }
            set { SetValue<string>("ItemName", value); }
        }
        public DateTime? Date
        {
            get { return GetValue<DateTime?>("Date"); }
            set { SetValue<DateTime?>("Date", value); }
        }
        /// <summary>
        /// TransactionID is a plain auto-property, so unlike the other members it is not kept in
        /// that store.
        /// </summary>
        public int? TransactionID { get; set; }
        public long? Amount
        {
            get { return GetValue<long?>("Amount"); }
            set { SetValue<long?>("Amount", value); }
        }

        public RevokeTransactionItemViewModel()
        {

        }
        
    }
}
