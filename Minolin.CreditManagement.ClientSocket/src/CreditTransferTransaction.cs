/*
 * Data-contract record of one credit transfer between two cards. Source and destination are each
 * described three ways, by card ID, card serial number and customer full name, and the sending
 * side must keep each triple consistent since nothing here cross-checks them. Values live in the
 * base entity's named slots via GetValue and SetValue, with key strings equal to the property
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    public class CreditTransferTransaction : Solmevel.DataEntity
    {
        [DataMember]
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue<int>("ID", value); }
        }

        [DataMember]
        public DateTime DateTime
        {
            get { return GetValue<DateTime>("DateTime"); }
            set { SetValue<DateTime>("DateTime", value); }
        }


        /// <summary>
        /// A 64-bit integer, so the amount is in whole units with no fraction.
        /// </summary>
        [DataMember]
        public long Amount
        {
            get { return GetValue<long>("Amount"); }
            set { SetValue<long>("Amount", value); }
        }


        /// <summary>
        /// Nullable; null serializes as no expiry date, distinct from any real date.
        /// </summary>
        [DataMember]
        public DateTime? TransferExpireDate
        {
            get { return GetValue<DateTime?>("TransferExpireDate"); }
            set { SetValue<DateTime?>("TransferExpireDate", value); }
        }


        /// <summary>
        /// The acting user appears as both a numeric ID and a full name, filled independently.
        /// </summary>
        [DataMember]
        public int UserID
        {
            get { return GetValue<int>("UserID"); }
            set { SetValue<int>("UserID", value); }
        }


        /// <summary>
        /// From and To members form pairs; swapping one side's ID without its serial number leaves
        /// a mixed record.
        /// </summary>
        [DataMember]
        public int FromCardID
        {
            get { return GetValue<int>("FromCardID"); }
            set { SetValue<int>("FromCardID", value); }
        }


        [DataMember]
        public int ToCardID
        {
            get { return GetValue<int>("ToCardID"); }
            set { SetValue<int>("ToCardID", value); }
        }


        [DataMember]
        public string FromCardSerialNumber
        {
            get { return GetValue<string>("FromCardSerialNumber"); }
            set { SetValue<string>("FromCardSerialNumber", value); }
        }


        [DataMember]
        public string ToCardSerialNumber
        {
            get { return GetValue<string>("ToCardSerialNumber"); }
            set { SetValue<string>("ToCardSerialNumber", value); }
        }


        [DataMember]
        public string FromCustomerFullName
        {
            get { return GetValue<string>("FromCustomerFullName"); }
            set { SetValue<string>("FromCustomerFullName", value); }
        }


        [DataMember]
        public string ToCustomerFullName
        {
            get { return GetValue<string>("ToCustomerFullName"); }
            set { SetValue<string>("ToCustomerFullName", value); }
        }


        [DataMember]
        public string UserFullName
        {
            get { return GetValue<string>("UserFullName"); }
            set { SetValue<string>("UserFullName", value); }
        }
    }
}
