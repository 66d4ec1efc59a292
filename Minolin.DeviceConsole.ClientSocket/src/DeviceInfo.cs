/*
 * Data contract reporting a device's firmware and device version strings, its traffic, new-traffic
 * and user counts, and its IP address and port. Every numeric member is nullable, so any count or
 * the port can be left unset, and the port as ushort ranges from 0 to 65535.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceInfo
    {
        [DataMember]
        public string FirmwareVersion { get; set; }

        [DataMember]
        public string DeviceVersion { get; set; }

        [DataMember]
        public int? TrafficCount { get; set; }

        [DataMember]
        public int? NewTrafficCount { get; set; }

        [DataMember]
        public int? UserCount { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public ushort? Port { get; set; }
    }
}
