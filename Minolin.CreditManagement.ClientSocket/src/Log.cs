/*
 * Data-contract audit record: who acted (first, last and user name), on what entity and with which
 * action code, when, from which IP address and computer, plus free-text description. As in the
 * other entities, each property stores its value in a base DataEntity slot keyed by the property
 * name.
 */
using System;
using System.Runtime.Serialization;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    public class Log : Solmevel.DataEntity
    {
        #region Properties
        /// <summary>
        /// 64-bit, unlike the int IDs of the other entities shown.
        /// </summary>
        [DataMember]
        public long ID
        {
            get { return GetValue<long>("ID"); }
            set { SetValue<long>("ID", value); }
        }

        [DataMember]
        public string FirstName
        {
            get { return GetValue<string>("FirstName"); }
            set { SetValue<string>("FirstName", value); }
        }

        [DataMember]
        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue<string>("LastName", value); }
        }

        [DataMember]
        public string UserName
        {
            get { return GetValue<string>("UserName"); }
            set { SetValue<string>("UserName", value); }
        }


        /// <summary>
        /// EntityID and ActionID are plain integers; this class fixes no mapping from number to
        /// meaning.
        /// </summary>
        [DataMember]
        public int EntityID
        {
            get { return GetValue<int>("EntityID"); }
            set { SetValue<int>("EntityID", value); }
        }


        [DataMember]
        public int ActionID
        {
            get { return GetValue<int>("ActionID"); }
            set { SetValue<int>("ActionID", value); }
        }


        [DataMember]
        public DateTime DateTime
        {
            get { return GetValue<DateTime>("DateTime"); }
            set { SetValue<DateTime>("DateTime", value); }
        }


        /// <summary>
        /// Kept as text, so no address parsing or validation happens here.
        /// </summary>
        [DataMember]
        public string IPAddress
        {
            get { return GetValue<string>("IPAddress"); }
            set { SetValue<string>("IPAddress", value); }
        }


        [DataMember]
        public string ComputerName
        {
            get { return GetValue<string>("ComputerName"); }
            set { SetValue<string>("ComputerName", value); }
        }


        [DataMember]
        public string Description
        {
            get { return GetValue<string>("Description"); }
            set { SetValue<string>("Description", value); }
        }
        #endregion
    }
}
