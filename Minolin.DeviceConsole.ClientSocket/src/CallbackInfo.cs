/*
 * Data contract for a callback registration: an application ID, the device IDs it covers, a
 * description, an address string and two flags, Status and HttpApi.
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
    public class CallbackInfo
    {
        [DataMember]
        public int ApplicationID { get; set; }

        /// <summary>
        /// If the sender omits this member, the data contract serializer leaves it null rather than
        /// an empty list.
        /// </summary>
        [DataMember]
        public List<int> DeviceIDs { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public bool Status { get; set; }

        [DataMember]
        public bool HttpApi { get; set; }
    }
}
