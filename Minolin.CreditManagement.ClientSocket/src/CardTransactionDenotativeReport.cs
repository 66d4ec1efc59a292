using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// گزارش به تفکیک نوع تراکنش
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(CardTransactionType))]
    public class CardTransactionDenotativeReport
    {        
        /// <summary>
        /// نوع تراکنش
        /// </summary>
        [DataMember]
        public CardTransactionType TransactionType { get; set; }
        /// <summary>
        /// کد تراکنش
        /// </summary>
        [DataMember]
        public int CodeTransaction { get; set; }
        /// <summary>
        /// مبلغ تراکنش
        /// </summary>
        [DataMember]
        public long? Amount { get; set; }
        /// <summary>
        /// تاریخ و زمان تراکنش
        /// </summary>
        [DataMember]
        public DateTime? DateTime { get; set; }
        /// <summary>
        /// مدت اعتبار استفاده از سیستم
        /// </summary>
        [DataMember]
        public short? ValidDuration { get; set; }
        /// <summary>
        /// کد تراکنش مبنا
        /// </summary>
        [DataMember]
        public int? ReferenceTransaction { get; set; }
        /// <summary>
        /// نام
        /// </summary>
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// نام خانوادگی
        /// </summary>
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// نام سیستم خرید
        /// </summary>
        [DataMember]
        public string ItemName { get; set; }
        /// <summary>
        /// کد کارت مبدا
        /// </summary>
        [DataMember]
        public string FormCard { get; set; }
        /// <summary>
        /// کد کارت مقصد
        /// </summary>
        [DataMember]
        public string ToCard { get; set; }
        /// <summary>
        /// کد سفارش خرید
        /// </summary>
        [DataMember]
        public int? BuffetPurchaseFactorID { get; set; }

    }
}
