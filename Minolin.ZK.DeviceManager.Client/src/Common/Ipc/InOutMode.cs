/*
 * Lists the in/out modes an attendance log can carry, from Enter at 0 to Normal at 5.
 */
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    [DataContract(Namespace = "http://www.devices.example/zk/client/definition")]
    public enum InOutMode
    {
        [EnumMember]
        Enter = 0x00,
        [EnumMember]
        Exit = 0x01,
        [EnumMember]
        Vacation = 0x02,
        [EnumMember]
        Mission = 0x03,
        [EnumMember]
        Service = 0x04,
        [EnumMember]
        Normal = 0x05,
    }
}
