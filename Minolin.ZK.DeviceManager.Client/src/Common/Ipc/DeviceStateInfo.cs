/*
 * Carries one device's ID, connection state and IPv4 address as public DataMember fields, and
 * GetDeviceStates returns them as an array.
 */
using Solmevel;
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    [DataContract(Namespace = "http://www.devices.example/zk/client/entities")]
    public class DeviceStateInfo
    {
        [DataMember]
        public int DeviceID;
        [DataMember]
        public ConnectionState ConnectionState;
        [DataMember]
        public IPv4 IPAddress;
    }
}
