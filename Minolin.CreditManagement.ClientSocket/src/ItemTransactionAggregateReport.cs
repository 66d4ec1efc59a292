/*
 * Holds one per-item aggregate report row for data contract serialization: an item name, a total,
 * and credit, gift credit, transfer and discount amounts, all 64-bit integers.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class ItemTransactionAggregateReport : DataEntity
    {
        [DataMember]
        public String ItemName { get; set; }

        [DataMember]
        public Int64? TotalAmount { get; set; }

        [DataMember]
        public Int64? CreditAmount { get; set; }

        [DataMember]
        public Int64? GiftCreditAmount { get; set; }

        [DataMember]
        public Int64? TransferAmount { get; set; }

        /// <summary>
        /// Non-nullable, so an unset discount serializes as 0 rather than null.
        /// </summary>
        [DataMember]
        public Int64 DiscountAmount { get; set; }
    }
}
