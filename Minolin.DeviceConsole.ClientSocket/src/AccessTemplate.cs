/*
 * Data contract for a named access template: an integer ID, a name, a list of detail entries and a
 * byte-array timestamp. Every property is a DataMember, so all four are sent when the template is
 * serialized.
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
    public class AccessTemplate
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<AccessTemplateDetail> AccessTemplateDetails { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }
    }
}
