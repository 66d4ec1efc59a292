using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// پارامترهای تعیین روش محاسبه اعتبار
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(GiftCreditSpecificationType))]
    [KnownType(typeof(GiftCardExpirationSpecificationType))]
    [KnownType(typeof(CreditExpirationSpecificationType))]
    [KnownType(typeof(TransferCreditExpirationSpecificationType))]
    [KnownType(typeof(CreditExpirationStart))]
    [KnownType(typeof(CreditUsePriority))]
    [KnownType(typeof(Dictionary<long, long>))]
    [KnownType(typeof(Dictionary<long, int>))]
    public class GroupSetting : Solmevel.DataEntity
    {
        /// <summary>
        /// مبلغ هدیه شارژ به ازای شارژ  هر 1,000,000 تومان
        /// </summary>
        [DataMember]
        public long GiftCreditAmount
        {
            // Carries both [Serializable] and [DataContract]. The data contract serializer follows
            // the DataContract rules, so only [DataMember] members go on the wire. The KnownType
            // list covers the enums and the two dictionary shapes used below.
            get { return this.GetValue<long>(nameof(GiftCreditAmount)); }
            set { this.SetValue(nameof(GiftCreditAmount), value); }
        }
        /// <summary>
        /// روش زمانبندی هدیه شارژ
        /// </summary>
        [DataMember]
        public GiftCreditSpecificationType GiftCreditSpecificationType
        {
            get { return this.GetValue<GiftCreditSpecificationType>(nameof(GiftCreditSpecificationType)); }
            set { this.SetValue(nameof(GiftCreditSpecificationType), value); }
        }
        /// <summary>
        /// تاریخ شروع هدیه شارژ
        /// </summary>
        [DataMember]
        public DateTime? GiftCreditStartDate
        {
            // Start and end dates are both nullable. Nothing here checks that the start comes
            // before the end, or that both are set together.
            get { return this.GetValue<DateTime?>(nameof(GiftCreditStartDate)); }
            set { this.SetValue(nameof(GiftCreditStartDate), value); }
        }
        /// <summary>
        /// تاریخ پایان هدیه شارژ
        /// </summary>
        [DataMember]
        public DateTime? GiftCreditEndDate
        {
            get { return this.GetValue<DateTime?>(nameof(GiftCreditEndDate)); }
            set { this.SetValue(nameof(GiftCreditEndDate), value); }
        }
        /// <summary>
        /// روش انقضا هدیه شارژ
        /// </summary>
        [DataMember]
        public GiftCardExpirationSpecificationType GiftCardExpirationSpecificationType
        {
            get { return this.GetValue<GiftCardExpirationSpecificationType>(nameof(GiftCardExpirationSpecificationType)); }
            set { this.SetValue(nameof(GiftCardExpirationSpecificationType), value); }
        }
        /// <summary>
        /// تعداد روز انقضای اعتبار هدیه ای
        /// </summary>
        [DataMember]
        public int GiftCardExpirationDays
        {
            // Day counts are plain ints with no range check, so zero or negative values pass
            // through unchanged.
            get { return this.GetValue<int>(nameof(GiftCardExpirationDays)); }
            set { this.SetValue(nameof(GiftCardExpirationDays), value); }
        }
        /// <summary>
        /// نوع انقضا اعتبار نقدی 
        /// </summary>
        [DataMember]
        public CreditExpirationSpecificationType CreditExpirationSpecificationType
        {
            get { return this.GetValue<CreditExpirationSpecificationType>(nameof(CreditExpirationSpecificationType)); }
            set { this.SetValue(nameof(CreditExpirationSpecificationType), value); }
        }
        /// <summary>
        /// تعداد روز انقضای اعتبار نقدی
        /// </summary>
        [DataMember]
        public int CreditExpirationDays
        {
            // SpecialCreditGift and SpecialCreditExpiration are auto-properties. Unlike every
            // other member here, they bypass the GetValue/SetValue store and keep their values in
            // ordinary backing fields.
            get { return this.GetValue<int>(nameof(CreditExpirationDays)); }
            set { this.SetValue(nameof(CreditExpirationDays), value); }
        }
        /// <summary>
        /// موارد خاص هدیه شارژ
        /// </summary>
        [DataMember]
        public Dictionary<long,long> SpecialCreditGift { get; set; } 
        /// <summary>
        /// موارد خاص انقضاء
        /// </summary>
        [DataMember]
        public Dictionary<long,int> SpecialCreditExpiration { get; set; } 
    }   



   }
