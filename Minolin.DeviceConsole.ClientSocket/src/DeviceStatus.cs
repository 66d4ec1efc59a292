/*
 * Data contract pairing a device ID with its DeviceConnectionState, the same pair
 * ApplicationCallback's state-change callback receives as two arguments.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceStatus
    {
        [DataMember]
        public int DeviceID { get; set; }

        [DataMember]
        public DeviceConnectionState State { get; set; }
    }
}
