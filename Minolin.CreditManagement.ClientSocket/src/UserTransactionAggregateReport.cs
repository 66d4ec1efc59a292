/*
 * Holds one per-user aggregate report row for data contract serialization: a transaction type, a
 * name and a nullable total. KnownType registers UserTransactionType with the serializer.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(UserTransactionType))]
    public class UserTransactionAggregateReport : DataEntity
    {
        [DataMember]
        public UserTransactionType TransactionType { get; set; }

        [DataMember]
        public String FirstName { get; set; }

        [DataMember]
        public String LastName { get; set; }

        [DataMember]
        public Int64? Amount { get; set; }
    }
}
