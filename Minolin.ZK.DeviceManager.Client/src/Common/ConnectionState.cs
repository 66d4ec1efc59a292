/*
 * Names the states a device connection can be in, numbered 0 to 4.
 */
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Client.Common
{
    [DataContract(Namespace = "http://www.devices.example/http://www.devices.example/zk/client/definition")]
    public enum ConnectionState
    {
        /// <summary>
        /// Unknown is zero, so a DeviceStateInfo whose ConnectionState field is never assigned
        /// reads as Unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0x00,
        [EnumMember]
        Disconnected = 0x01,
        [EnumMember]
        Connecting = 0x02,
        [EnumMember]
        Connected = 0x03,
        [EnumMember]
        IncorrectPassword = 0x04,
    }
}
