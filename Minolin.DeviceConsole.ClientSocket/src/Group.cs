/*
 * Data contract for a group tree. Each Group has an ID, an optional ParentID, a name, child groups
 * in SubGroups, an access flag, a Scheduling and a public message. KnownType(Scheduling) lets the
 * serializer handle the Scheduling member.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(Scheduling))]
    public class Group
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int? ParentID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<Group> SubGroups { get; set; }

        [DataMember]
        public bool HasAccess { get; set; }

        [DataMember]
        public Scheduling Scheduling { get; set; }

        [DataMember]
        public string PublicMessage { get; set; }
    }
}
