/*
 * Holds one per-transaction item report row for data contract serialization: serial number, name,
 * timestamp and the same five amounts as the item aggregate row.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class ItemTransactionDenotativeReport : DataEntity
    {
        [DataMember]
        public String SerialNumber { get; set; }

        [DataMember]
        public String FirstName { get; set; }

        [DataMember]
        public String LastName { get; set; }

        /// <summary>
        /// This property named DateTime hides the type name inside the class, so new code here must
        /// write System.DateTime to reach the type.
        /// </summary>
        [DataMember]
        public DateTime? DateTime { get; set; }

        [DataMember]
        public Int64? TotalAmount { get; set; }

        [DataMember]
        public Int64? CreditAmount { get; set; }

        [DataMember]
        public Int64? GiftCreditAmount { get; set; }

        [DataMember]
        public Int64? TransferAmount { get; set; }

        [DataMember]
        public Int64 DiscountAmount { get; set; }
    }
}
