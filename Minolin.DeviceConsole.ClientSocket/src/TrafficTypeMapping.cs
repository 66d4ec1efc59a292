/*
 * Data contract mapping a traffic type, given by a nullable byte ID and a nullable int code, to a
 * required CustomTrafficTypeCode. Traffic carries a member of that name as int?.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class TrafficTypeMapping
    {
        [DataMember]
        public byte? TrafficTypeID { get; set; }

        [DataMember]
        public int? TrafficTypeCode { get; set; }

        [DataMember]
        public int CustomTrafficTypeCode { get; set; }
    }
}
