using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Members travel by name, so a new state must be deployed on both sides before it is sent.
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum DeviceConnectionState
    {
        [EnumMember]
        Disconnected,

        [EnumMember]
        Disconnecting,

        [EnumMember]
        Connecting,

        [EnumMember]
        Connected,

        [EnumMember]
        Reconnecting,

        /// <summary>
        /// Members from here on report failure states.
        /// </summary>
        [EnumMember]
        WrongPassword,

        [EnumMember]
        WrongDevice,

        [EnumMember]
        AccessDenied,

        [EnumMember]
        WithoutLicense,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        NoAccess = AccessDenied,
        NoPlugInLicense = WithoutLicense,
    }
}
