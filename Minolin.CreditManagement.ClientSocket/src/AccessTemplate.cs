/*
 * Serializable entity pairing an ID and a name with a list of integer detail entries; each
 * property reads and writes a slot of the base DataEntity keyed by its own name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(List<int>))]
    public class AccessTemplate : Solmevel.DataEntity
    {
        [DataMember]
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue<int>("ID", value); }
        }

        [DataMember]
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue<string>("Name", value); }
        }

        [DataMember]
        public List<int> AccessTemplateDetails
        {
            get { return GetValue<List<int>>("AccessTemplateDetails"); }
            set { SetValue<List<int>>("AccessTemplateDetails", value); }
        }
    }
}
