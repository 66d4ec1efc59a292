using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Members travel by name; adding one requires both service and clients to know it.
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum ExistenceState
    {
        [EnumMember]
        NewEmployee,

        [EnumMember]
        DontMatchWithDatabase,

        [EnumMember]
        DontMatchWithDevice,

        [EnumMember]
        SuccessfulMatch,

        [EnumMember]
        EmptyIdentification
    }
}
