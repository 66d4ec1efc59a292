/*
 * Holds one detailed item report row for data contract serialization, adding timing fields to the
 * serial number, name, timestamp, total and discount.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class ItemTransactionDetailedDenotativeReport : DataEntity
    {
        [DataMember]
        public String SerialNumber { get; set; }

        [DataMember]
        public String FirstName { get; set; }

        [DataMember]
        public String LastName { get; set; }

        [DataMember]
        public DateTime? DateTime { get; set; }

        [DataMember]
        public Int64? TotalAmount { get; set; }

        [DataMember]
        public Int64 DiscountAmount { get; set; }

        /// <summary>
        /// StartTime and Duration are strings, while EndTime is TimeSpan? and IntDuration is
        /// Int32?. Callers comparing or summing times must convert between these forms themselves.
        /// </summary>
        [DataMember]
        public String StartTime { get; set; }

        [DataMember]
        public TimeSpan? EndTime { get; set; }

        [DataMember]
        public String Duration { get; set; }

        [DataMember]
        public Int32? IntDuration { get; set; }
    }
}
