/*
 * Data contract enum comparing an employee's record on a device with the database, valued 0 to 4:
 * new, not matching the database, not matching the device, matched, or without any identification.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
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
        EmptyIdentification,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        Local = 5,
        /// <summary>
        /// Remote, like Local at 5, is EnumMember-marked and so can travel in serialized messages,
        /// while the unmarked aliases below only rename values 0 to 4 in code.
        /// </summary>
        [EnumMember]
        Remote = 6,
        NewInDev = NewEmployee,
        NotExist = NewEmployee,
        ExistDevNotExistDb = DontMatchWithDatabase,
        ExistDbNotExistDevice = DontMatchWithDevice,
        ExistWithoutDevice = DontMatchWithDevice,
        Exist = SuccessfulMatch,
        Successful = SuccessfulMatch,
        NoIdentification = EmptyIdentification,
        PersonalWithoutAnyIdentification = EmptyIdentification,
    }
}
