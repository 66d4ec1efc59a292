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

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        SEND = Send,
        WriteOnly = Send,
        RECEIVE = Receive,
        Read = Receive,
        ReadOnly = Receive,
        Normal = SendAndReceive,
        SYNC = SendAndReceive,
        NONE = None,
    }
}
