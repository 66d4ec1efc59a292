/*
 * Holds one card transaction aggregate report row for data contract serialization. The contract
 * namespace and the property names define the wire shape, so renaming either breaks exchange with
 * peers.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class CardTransactionAggregateReport : DataEntity
    {
        [DataMember]
        public CardTransactionType TransactionType { get; set; }

        [DataMember]
        public String SerialNumber { get; set; }

        [DataMember]
        public String FirstName { get; set; }

        [DataMember]
        public String LastName { get; set; }

        [DataMember]
        public Int64? Amount { get; set; }
    }
}
