/*
 * Holds the fields of a card charge form, keeping most values in the keyed store inherited from
 * DataEntity through GetValue and SetValue, under keys spelled like the property names. Setting
 * End also sets ExitCancelText, so the button label follows the transaction state. The constructor
 * sets End to true, so the label is filled in from the start.
 */
using System;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;


namespace Minolin.CreditManagement.UI
{
    public class ChargeTransactionViewModel : DataEntity
    {
        public ChargeTransactionViewModel()
        {
            // Goes through the End setter rather than a field, so ExitCancelText is assigned too.
            End = true;
        }
        public int? CardID
        {
            get { return this.GetValue<int?>("CardID"); }
            set { this.SetValue("CardID", value); }
        }

        public string CustomerFullName
        {
            get { return this.GetValue<string>("CustomerFullName"); }
            set { this.SetValue("CustomerFullName", value); }
        }


        public long? Amount
        {
            get { return this.GetValue<long?>("Amount"); }
            set { this.SetValue("Amount", value); }
        }

        public long? CreditAmount
        {
            get { return this.GetValue<long?>("CreditAmount"); }
            set { this.SetValue("CreditAmount", value); }
        }

        public string CreditExpireDate
        {
            get { return this.GetValue<string>("CreditExpireDate"); }
            set { this.SetValue("CreditExpireDate", value); }
        }

        /// <summary>
        /// These two and CreditValidDuration are plain auto-properties, kept outside the keyed
        /// store, so SetValue is never called for them.
        /// </summary>
        public DateTime? FirstExpireDate { get; set; }
        public DateTime? CreditExpirationDate { get; set; }
        public long? GiftCreditAmount
        {
            get { return this.GetValue<long?>("GiftCreditAmount"); }
            set { this.SetValue("GiftCreditAmount", value); }
        }

        public string GiftExpireDate
        {
            get { return this.GetValue<string>("GiftExpireDate"); }
            set { this.SetValue("GiftExpireDate", value); }
        }
        public int? CreditValidDuration { get; set; }

        public Card CardInfo
        {
            get { return this.GetValue<Card>("CardInfo"); }
            set { this.SetValue("CardInfo", value); }
        }

        public bool End
        {
            get { return this.GetValue<bool>("End"); }
            set
            {
                // True picks the first label and false the second; the label is set before End
                // itself is stored.
                if (value == true)
                    ExitCancelText = "انصراف";
                else
                    ExitCancelText = "خروج";
                this.SetValue("End", value);
            }
        }

        public string ExitCancelText
        {
            get { return this.GetValue<string>("ExitCancelText"); }
            set { this.SetValue("ExitCancelText", value); }
        }
    }
}
