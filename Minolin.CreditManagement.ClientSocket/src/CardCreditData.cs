using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// مشخصات اعتبار کارت
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class CardCreditData : Solmevel.DataEntity
    {
        /// <summary>
        /// مبلغ اعتبار هدیه
        /// </summary>
        [DataMember]
        public long GiftCreditAmount
        {
            // Holds three balances (gift, transfer and cash), each with its own nullable expiry
            // date. All amounts are long, so sums of large balances do not overflow an int.
            get { return GetValue<long>(nameof(GiftCreditAmount)); }
            set { SetValue(nameof(GiftCreditAmount), value); }
        }
        /// <summary>
        /// تاریخ انقضا هدیه شارژ
        /// </summary>
        [DataMember]
        public DateTime? GiftExpireDate
        {
            get { return GetValue<DateTime?>(nameof(GiftExpireDate)); }
            set { SetValue(nameof(GiftExpireDate), value); }
        }
        /// <summary>
        /// مبلغ اعتبار حساب انتقالی
        /// </summary>
        [DataMember]
        public long TransferCreditAmount
        {
            // The transfer balance and its expiry are separate members. Setting one never updates
            // the other.
            get { return GetValue<long>(nameof(TransferCreditAmount)); }
            set { SetValue(nameof(TransferCreditAmount), value); }
        }        
        /// <summary>
        /// تاریخ انقضا حساب انتقالی
        /// </summary>
        [DataMember]
        public DateTime? TransferExpireDate
        {
            get { return GetValue<DateTime?>(nameof(TransferExpireDate)); }
            set { SetValue(nameof(TransferExpireDate), value); }
        }
        /// <summary>
        /// مبلغ اعتبار نقدی
        /// </summary>
        [DataMember]
        public long CreditAmount
        {
            get { return GetValue<long>(nameof(CreditAmount)); }
            set { SetValue(nameof(CreditAmount), value); }
        }        
        /// <summary>
        /// تاریخ انقضا اعتبار حساب نقدی
        /// </summary>
        [DataMember]
        public DateTime? CreditExpireDate
        {
            // Null is distinct from any real expiry date. Readers must not treat an unset date as
            // already expired, or as never expiring, without a rule that says so.
            get { return GetValue<DateTime?>(nameof(CreditExpireDate)); }
            set { SetValue(nameof(CreditExpireDate), value); }
        }
        /// <summary>
        /// تاریخ اولین شارژ وارد شده به کارت
        /// </summary>
        [DataMember]
        public DateTime? FirstCreditDate
        {
            // Both first-date members are nullable, so a card that has not yet been charged can
            // leave them unset.
            get { return GetValue<DateTime?>(nameof(FirstCreditDate)); }
            set { SetValue(nameof(FirstCreditDate), value); }
        }        
        /// <summary>
        /// تاریخ اولین هدیه شارژ وارد شده به کارت
        /// </summary>
        [DataMember]
        public DateTime? FirstGiftDate
        {
            get { return GetValue<DateTime?>(nameof(FirstGiftDate)); }
            set { SetValue(nameof(FirstGiftDate), value); }
        }        
            /// <summary>
        /// کپی یک نمونه از این شیء
        /// </summary>
        /// <returns></returns>
        public CardCreditData Clone()
        {
            // Copies all eight members into a new instance through its setters. Every value is a
            // long or a DateTime?, so the copy shares no mutable state with the source. A property
            // added to this class must also be added here, or Clone will not carry it over.
            var result = new CardCreditData()
            {
                GiftCreditAmount = this.GiftCreditAmount,
                GiftExpireDate = this.GiftExpireDate,
                TransferCreditAmount = this.TransferCreditAmount,
                TransferExpireDate = this.TransferExpireDate,
                CreditAmount = this.CreditAmount,
                CreditExpireDate = this.CreditExpireDate,
                FirstCreditDate = this.FirstCreditDate,
                FirstGiftDate = this.FirstGiftDate
            };
            // The copy is a fresh object, so changing it leaves this instance untouched.
            return result;
        }        
    }    
}
