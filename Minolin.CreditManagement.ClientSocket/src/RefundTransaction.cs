/*
 * Data-contract record of one refund on a card, identified by serial number only, with no numeric
 * card ID as in ChargeTransaction. Alongside time, user and customer names, it splits the refunded
 * credit into three kinds (main, gift and transfer), each with its own amount and optional expiry
 * date, plus the dates when gift and main credit were first granted. Values are stored in the base
 * entity's named slots via GetValue and SetValue.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    public class RefundTransaction : Solmevel.DataEntity
    {
        [DataMember]
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue<int>("ID", value); }
        }

        [DataMember]
        public string CardSerialNumber
        {
            get { return GetValue<string>("CardSerialNumber"); }
            set { SetValue<string>("CardSerialNumber", value); }
        }

        [DataMember]
        public DateTime DateTime
        {
            get { return GetValue<DateTime>("DateTime"); }
            set { SetValue<DateTime>("DateTime", value); }
        }

        [DataMember]
        public string UserFullName
        {
            get { return GetValue<string>("UserFullName"); }
            set { SetValue<string>("UserFullName", value); }
        }


        [DataMember]
        public string CustomerFullName
        {
            get { return GetValue<string>("CustomerFullName"); }
            set { SetValue<string>("CustomerFullName", value); }
        }


        /// <summary>
        /// Gift, transfer and main credit each carry their own nullable expiry date, matching the
        /// three amount members below; null serializes as no date.
        /// </summary>
        [DataMember]
        public DateTime? GiftExpireDate
        {
            get { return GetValue<DateTime?>("GiftExpireDate"); }
            set { SetValue<DateTime?>("GiftExpireDate", value); }
        }


        [DataMember]
        public DateTime? TransferExpireDate
        {
            get { return GetValue<DateTime?>("TransferExpireDate"); }
            set { SetValue<DateTime?>("TransferExpireDate", value); }
        }


        [DataMember]
        public DateTime? CreditExpireDate
        {
            get { return GetValue<DateTime?>("CreditExpireDate"); }
            set { SetValue<DateTime?>("CreditExpireDate", value); }
        }


        /// <summary>
        /// First gift and first credit dates are nullable as well; there is no first date for
        /// transfer credit.
        /// </summary>
        [DataMember]
        public DateTime? FirstGiftDate
        {
            get { return GetValue<DateTime?>("FirstGiftDate"); }
            set { SetValue<DateTime?>("FirstGiftDate", value); }
        }


        [DataMember]
        public DateTime? FirstCreditDate
        {
            get { return GetValue<DateTime?>("FirstCreditDate"); }
            set { SetValue<DateTime?>("FirstCreditDate", value); }
        }


        /// <summary>
        /// Amounts are split by credit kind as 64-bit integers; no total is stored, so a caller
        /// sums CreditAmount, GiftCreditAmount and TransferCreditAmount itself, e.g. 500 + 200 + 0
        /// gives 700.
        /// </summary>
        [DataMember]
        public long CreditAmount
        {
            get { return GetValue<long>("CreditAmount"); }
            set { SetValue<long>("CreditAmount", value); }
        }


        [DataMember]
        public long GiftCreditAmount
        {
            get { return GetValue<long>("GiftCreditAmount"); }
            set { SetValue<long>("GiftCreditAmount", value); }
        }


        [DataMember]
        public long TransferCreditAmount
        {
            get { return GetValue<long>("TransferCreditAmount"); }
            set { SetValue<long>("TransferCreditAmount", value); }
        }
    }
}
