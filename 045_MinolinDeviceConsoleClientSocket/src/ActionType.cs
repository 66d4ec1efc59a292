using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Enum values travel by member name, so renaming a member breaks existing peers.
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum ActionType
    {
        [EnumMember]
        Send,

        [EnumMember]
        Receive,

        [EnumMember]
        SendAndReceive,

        [EnumMember]
        None,
    }
}
