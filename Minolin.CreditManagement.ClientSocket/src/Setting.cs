using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// KnownType registers the enums and both dictionary types with DataContractSerializer. This
    /// lets them be read where the declared type does not name them. SpecialCreditGift and
    /// SpecialCreditExpiration are plain auto-properties. They live in the object itself, not in
    /// the GetValue/SetValue store, and stay null unless set or received.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(GiftCreditSpecificationType))]
    [KnownType(typeof(GiftCardExpirationSpecificationType))]
    [KnownType(typeof(CreditExpirationSpecificationType))]
    [KnownType(typeof(TransferCreditExpirationSpecificationType))]
    [KnownType(typeof(CreditExpirationStart))]
    [KnownType(typeof(CreditUsePriority))]
    [KnownType(typeof(Dictionary<long, int>))]
    [KnownType(typeof(Dictionary<long, long>))]
    public class Setting : Solmevel.DataEntity
    {
        /// <summary>
        /// مقدار پیش فرض اعتبار هدیه
        /// </summary>
        [DataMember]
        public long GiftCreditAmount
        {
            get { return GetValue<long>("GiftCreditAmount"); }
            set { SetValue<long>("GiftCreditAmount", value); }
        }
        /// <summary>
        /// نحوه تعیین مدت اعتبار هدیه:1:دستی، 2:استفاده از تاریخ ثابت
        /// </summary>
        [DataMember]
        public GiftCreditSpecificationType GiftCreditSpecificationType
        {
            get { return GetValue<GiftCreditSpecificationType>("GiftCreditSpecificationType"); }
            set { SetValue<GiftCreditSpecificationType>("GiftCreditSpecificationType", value); }
        }
        /// <summary>
        /// تاریخ شروع اعتبار هدیه
        /// </summary>
        [DataMember]
        public DateTime? GiftCreditStartDate
        {
            // Nullable, so null is sent when no start date is set. GiftCreditEndDate follows the
            // same rule.
            get { return GetValue<DateTime?>("GiftCreditStartDate"); }
            set { SetValue<DateTime?>("GiftCreditStartDate", value); }
        }
        /// <summary>
        /// تاریخ پایان اعتبار هدیه
        /// </summary>
        [DataMember]
        public DateTime? GiftCreditEndDate
        {
            get { return GetValue<DateTime?>("GiftCreditEndDate"); }
            set { SetValue<DateTime?>("GiftCreditEndDate", value); }
        }
        /// <summary>
        /// نحوه تعیین مدت اعتبار کارت:1:دستی، 2:استفاده از تاریخ ثابت
        /// </summary>
        [DataMember]
        public GiftCardExpirationSpecificationType GiftCardExpirationSpecificationType
        {
            get { return GetValue<GiftCardExpirationSpecificationType>("GiftCardExpirationSpecificationType"); }
            set { SetValue<GiftCardExpirationSpecificationType>("GiftCardExpirationSpecificationType", value); }
        }
        /// <summary>
        /// تعداد روز مجاز استفاده از اعتبار هدیه در صورت استفاده از گزینه دوم روش تعیین مدت اعتبار کارت
        /// </summary>
        [DataMember]
        public int GiftCardExpirationDays
        {
            get { return GetValue<int>("GiftCardExpirationDays"); }
            set { SetValue<int>("GiftCardExpirationDays", value); }
        }
        /// <summary>
        /// نحوه تعیین مدت اعتبار:1:دستی، 2:استفاده از تاریخ ثابت
        /// </summary>
        [DataMember]
        public CreditExpirationSpecificationType CreditExpirationSpecificationType
        {
            get { return GetValue<CreditExpirationSpecificationType>("CreditExpirationSpecificationType"); }
            set { SetValue<CreditExpirationSpecificationType>("CreditExpirationSpecificationType", value); }
        }
        /// <summary>
        /// تعداد روز مجاز جهت استفاده از اعتبار
        /// </summary>
        [DataMember]
        public int CreditExpirationDays
        {
            // This and the other day counts are plain ints, e.g. 30 for thirty days. Nothing in
            // this class bounds their range.
            get { return GetValue<int>("CreditExpirationDays"); }
            set { SetValue<int>("CreditExpirationDays", value); }
        }
        /// <summary>
        /// روش استفاده از اعتبار واریزی
        /// </summary>
        [DataMember]
        public TransferCreditExpirationSpecificationType TransferCreditExpirationSpecificationType
        {
            get { return GetValue<TransferCreditExpirationSpecificationType>("TransferCreditExpirationSpecificationType"); }
            set { SetValue<TransferCreditExpirationSpecificationType>("TransferCreditExpirationSpecificationType", value); }
        }
        /// <summary>
        /// در صورت ست شدن روش استفاده از اعتبار واریزی به روش محدود مدت دار آیا واریز اعتبار از وضعیت محدود به نامحدود هم امکان پذیر است
        /// </summary>
        [DataMember]
        public bool TransferLimitedToUnlimitedAllowed
        {
            get { return GetValue<bool>("TransferLimitedToUnlimitedAllowed"); }
            set { SetValue<bool>("TransferLimitedToUnlimitedAllowed", value); }
        }
        /// <summary>
        /// تعداد روز مجاز استفاده از اعتبار واریزی
        /// </summary>
        [DataMember]
        public int TransferCreditExpirationDays
        {
            get { return GetValue<int>("TransferCreditExpirationDays"); }
            set { SetValue<int>("TransferCreditExpirationDays", value); }
        }
        /// <summary>
        /// نحوه احتساب تاریخ شروع مجاز استفاده از اعتبار:1:از وقت شارژ،2:استفاده از تاریخ ثابت
        /// </summary>
        [DataMember]
        public CreditExpirationStart CreditExpirationStart
        {
            get { return GetValue<CreditExpirationStart>("CreditExpirationStart"); }
            set { SetValue<CreditExpirationStart>("CreditExpirationStart", value); }
        }
        /// <summary>
        /// اولویت استفاده از اعتبار:1:هدیه_اعتبار-واریز ، 2:واریز_هدیه_اعتبار
        /// </summary>
        [DataMember]
        public CreditUsePriority CreditUsePriority
        {
            get { return GetValue<CreditUsePriority>("CreditUsePriority"); }
            set { SetValue<CreditUsePriority>("CreditUsePriority", value); }
        }
        /// <summary>
        /// در صورت خالی شدن کارت امکان برگرداندن اعتبار واریزی وجود دارد
        /// </summary>
        [DataMember]
        public bool ReturnCardCreditIsAllowed
        {
            get { return GetValue<bool>("ReturnCardCreditIsAllowed"); }
            set { SetValue<bool>("ReturnCardCreditIsAllowed", value); }
        }
        /// <summary>
        /// برگرداندن اعتبار به کارت پس از منقضی شدن آن
        /// </summary>
        [DataMember]
        public bool ExtensionCreditAfterExpirationIsAllowed
        {
            get { return GetValue<bool>("ExtensionCreditAfterExpirationIsAllowed"); }
            set { SetValue<bool>("ExtensionCreditAfterExpirationIsAllowed", value); }
        }
        /// <summary>
        /// تاریخ شروع اعتبار تخفیف
        /// </summary>
        [DataMember]
        public DateTime DiscountStartDate
        {
            // Not nullable, unlike the gift credit dates. A discount without a configured start
            // still sends a DateTime value.
            get { return GetValue<DateTime>("DiscountStartDate"); }
            set { SetValue<DateTime>("DiscountStartDate", value); }
        }
        /// <summary>
        /// تاریخ پایان اعتبار تخفیف
        /// </summary>
        [DataMember]
        public DateTime DiscountEndDate
        {
            get { return GetValue<DateTime>("DiscountEndDate"); }
            set { SetValue<DateTime>("DiscountEndDate", value); }
        }
        /// <summary>
        /// درصد تخفیف
        /// </summary>
        [DataMember]
        public float DiscountPercent
        {
            get { return GetValue<float>("DiscountPercent"); }
            set { SetValue<float>("DiscountPercent", value); }
        }
        /// <summary>
        /// دوره اعمال تخفیف
        /// </summary>
        [DataMember]
        public bool DiscountPeriod
        {
            // A bool. The span of the discount is held in DiscountStartDate and DiscountEndDate.
            get { return GetValue<bool>("DiscountPeriod"); }
            set { SetValue<bool>("DiscountPeriod", value); }
        }

        /// <summary>
        /// فوق العاده های اعتبار هدیه
        /// </summary>
        [DataMember]
        public Dictionary<long, long> SpecialCreditGift { get; set; }
        /// <summary>
        /// فوق العاده های دوره انقضا اعتبار
        /// </summary>
        [DataMember]
        public Dictionary<long, int> SpecialCreditExpiration { get; set; }

        /// <summary>
        /// This member and the next two are auto-properties. They are stored in fields, not through
        /// GetValue/SetValue. As a byte, the count ranges from 0 to 255.
        /// </summary>
        [DataMember]
        public byte MaxWrongPasswordCount { get; set; }

        /// <summary>
        /// DataContractSerializer writes a TimeSpan as an xs:duration, e.g. 15 minutes as PT15M.
        /// </summary>
        [DataMember]
        public TimeSpan UserLockDuration { get; set; }

        [DataMember]
        public TimeSpan ResetFailCountDuration { get; set; }

        /// <summary>
        /// The six meal bounds are TimeSpans. Read as a time of day, 07:30 is
        /// TimeSpan.FromHours(7.5) and is sent as PT7H30M.
        /// </summary>
        [DataMember]
        public TimeSpan MorningFrom
        {
            get { return GetValue<TimeSpan>("MorningFrom"); }
            set { SetValue<TimeSpan>("MorningFrom", value); }
        }
        [DataMember]
        public TimeSpan MorningTo
        {
            get { return GetValue<TimeSpan>("MorningTo"); }
            set { SetValue<TimeSpan>("MorningTo", value); }
        }
        [DataMember]
        public TimeSpan NoonFrom
        {
            get { return GetValue<TimeSpan>("NoonFrom"); }
            set { SetValue<TimeSpan>("NoonFrom", value); }
        }
        [DataMember]
        public TimeSpan NoonTo
        {
            get { return GetValue<TimeSpan>("NoonTo"); }
            set { SetValue<TimeSpan>("NoonTo", value); }
        }
        [DataMember]
        public TimeSpan EveningFrom
        {
            get { return GetValue<TimeSpan>("EveningFrom"); }
            set { SetValue<TimeSpan>("EveningFrom", value); }
        }
        [DataMember]
        public TimeSpan EveningTo
        {
            get { return GetValue<TimeSpan>("EveningTo"); }
            set { SetValue<TimeSpan>("EveningTo", value); }
        }

        [DataMember]
        public DateTime AdvancedSchedulingStartDate
        {
            get { return GetValue<DateTime>("AdvancedSchedulingStartDate"); }
            set { SetValue<DateTime>("AdvancedSchedulingStartDate", value); }
        }
        /// <summary>
        /// The int carries no unit in this contract, so sender and receiver must agree on one.
        /// </summary>
        [DataMember]
        public int MinItemTransactionInterval
        {
            get { return GetValue<int>("MinItemTransactionInterval"); }
            set { SetValue<int>("MinItemTransactionInterval", value); }
        }
        [DataMember]
        public bool KeepTemporalCreditAfterCreditExpiration
        {
            get { return GetValue<bool>("KeepTemporalCreditAfterCreditExpiration"); }
            set { SetValue<bool>("KeepTemporalCreditAfterCreditExpiration", value); }
        }
        [DataMember]
        public bool IsBuffetPurchaseOnlyFromMainCredit
        {
            get { return GetValue<bool>("IsBuffetPurchaseOnlyFromMainCredit"); }
            set { SetValue<bool>("IsBuffetPurchaseOnlyFromMainCredit", value); }
        }

        [DataMember]
        public string CompanyName
        {
            get { return GetValue<string>("CompanyName"); }
            set { SetValue<string>("CompanyName", value); }
        }

    }
}
