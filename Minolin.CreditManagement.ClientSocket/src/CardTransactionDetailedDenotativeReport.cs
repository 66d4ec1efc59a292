using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Not a DataEntity. These are plain auto-properties stored in ordinary fields. StartTime and
    /// Duration are strings, while EndTime is a TimeSpan? and IntDuration holds the duration as
    /// whole minutes (90 for an hour and a half). Sorting or arithmetic should use IntDuration
    /// rather than parsing Duration.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(CardTransactionType))]
    public class CardTransactionDetailedDenotativeReport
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
        public int TransactionCode { get; set; }
        /// <summary>
        /// مبلغ تراکنش
        /// </summary>
        [DataMember]
        public long? Amount { get; set; }
        /// <summary>
        /// زمان ثبت
        /// </summary>
        [DataMember]
        public DateTime? DateTime { get; set; }
        /// <summary>
        ///  نام سیستم
        /// </summary>
        [DataMember]
        public string ItemName { get; set; }
        /// <summary>
        /// ساعت ورود
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }
        /// <summary>
        /// ساعت خروج
        /// </summary>
        [DataMember]
        public TimeSpan? EndTime { get; set; }
        /// <summary>
        /// مدت زمان حضور
        /// </summary>
        [DataMember]
        public string Duration { get; set; }  
        /// <summary>
        /// مدت زمان حضور - دقیقه
        /// </summary>
        [DataMember]
        public int? IntDuration { get; set; }  
        /// <summary>
        ///  نام و نام خانوادگی
        /// </summary>
        [DataMember]
        public string CustomerFullName { get; set; }
    }
}
