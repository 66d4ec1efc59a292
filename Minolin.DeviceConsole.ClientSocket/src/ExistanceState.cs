/*
 * Declares a data-contract enum whose five members carry fixed numbers and names for
 * serialization.
 */
namespace Minolin.DeviceConsole.ClientSocket
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum ExistanceState
    {
        /// <summary>
        /// Each member needs EnumMember to be serialized by the data contract serializer.
        /// </summary>
        [EnumMember]
        NewEmployee = 0,
        [EnumMember]
        DontMatchWithDatabase = 1,
        [EnumMember]
        DontMatchWithDevice = 2,
        [EnumMember]
        SuccessfulMatch = 3,
        [EnumMember]
        EmptyIdentification = 4
    }
}
