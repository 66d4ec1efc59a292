/*
 * Holds one user transaction report row for data contract serialization. It records the type,
 * code, amount, time, validity and a reference transaction, plus the From and To names and cards.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(UserTransactionType))]
    public class UserTransactionDenotativeReport : DataEntity
    {
        [DataMember]
        public UserTransactionType TransactionType { get; set; }

        [DataMember]
        public Int32? CodeTransaction { get; set; }

        [DataMember]
        public Int64? Amount { get; set; }

        [DataMember]
        public DateTime? DateTime { get; set; }

        /// <summary>
        /// Int16? caps the value at 32767 and keeps null distinct from zero.
        /// </summary>
        [DataMember]
        public Int16? ValidDuration { get; set; }

        [DataMember]
        public Int32? ReferenceTransaction { get; set; }

        [DataMember]
        public String FromFirstName { get; set; }

        [DataMember]
        public String FromLastName { get; set; }

        [DataMember]
        public String ToFirstName { get; set; }

        [DataMember]
        public String ToLastName { get; set; }

        /// <summary>
        /// FormCard keeps this spelling because the member name is its wire name; correcting it
        /// changes the contract.
        /// </summary>
        [DataMember]
        public String FormCard { get; set; }

        [DataMember]
        public String ToCard { get; set; }
    }
}
