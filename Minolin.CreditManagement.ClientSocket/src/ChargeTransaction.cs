/*
 * Data-contract record of one charge on a card: identifiers, the card's serial number, time,
 * amount, an optional validity period and the full names of the user and customer. Every property
 * keeps its value in the base entity's named slots via GetValue and SetValue, keyed by a string
 * equal to the property name, so renaming a property without its key string splits the two apart.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    public class ChargeTransaction : Solmevel.DataEntity
    {
        [DataMember]
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue<int>("ID", value); }
        }

        [DataMember]
        public int CardID
        {
            get { return GetValue<int>("CardID"); }
            set { SetValue<int>("CardID", value); }
        }


        [DataMember]
        public string CardSerialNumber
        {
            get { return GetValue<string>("CardSerialNumber"); }
            set { SetValue<string>("CardSerialNumber", value); }
        }


        [DataMember]
        public DateTime DateTime
        {
            get { return GetValue<DateTime>("DateTime"); }
            set { SetValue<DateTime>("DateTime", value); }
        }


        /// <summary>
        /// A 64-bit integer, so amounts are whole units with no fractional part.
        /// </summary>
        [DataMember]
        public long Amount
        {
            get { return GetValue<long>("Amount"); }
            set { SetValue<long>("Amount", value); }
        }


        /// <summary>
        /// Nullable; null serializes as an absent duration, distinct from TimeSpan.Zero.
        /// </summary>
        [DataMember]
        public TimeSpan? ValidDuration
        {
            get { return GetValue<TimeSpan?>("ValidDuration"); }
            set { SetValue<TimeSpan?>("ValidDuration", value); }
        }


        [DataMember]
        public string UserFullName
        {
            get { return GetValue<string>("UserFullName"); }
            set { SetValue<string>("UserFullName", value); }
        }


        [DataMember]
        public string CustomerFullName
        {
            get { return GetValue<string>("CustomerFullName"); }
            set { SetValue<string>("CustomerFullName", value); }
        }
    }
}
