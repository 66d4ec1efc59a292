using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Serialized by name, so renaming breaks existing clients and stored data.
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum DeviceIdentificationType
    {
        [EnumMember]
        Password,

        [EnumMember]
        Card,

        [EnumMember]
        Fingerprint,

        [EnumMember]
        Face,

        [EnumMember]
        Iris
    }
}
