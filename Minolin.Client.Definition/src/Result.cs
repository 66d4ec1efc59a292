using System.Runtime.Serialization;

namespace Minolin.Client.Definition
{
    [DataContract(Namespace = "http://www.vendor.example/client/entities")]
    public enum Result : byte
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        DatabaseException = 1,
        [EnumMember]
        InvalidSerial = 2,
        [EnumMember]
        NotFound = 3,
        [EnumMember]
        AccessDenied = 4,
        /// <summary>
        /// Adding a code means adding an EnumMember, or clients cannot deserialize it.
        /// </summary>
        [EnumMember]
        InvalidPartID = 5,
        // The names the activation services (028, 109) answer with. Succeed and Ok are the
        // success code, which clients test as 0.
        [EnumMember]
        Succeed = Success,
        [EnumMember]
        Ok = Success,
        [EnumMember]
        InternalError = 6,
        [EnumMember]
        WrongSerialNoOne = 7,
        [EnumMember]
        WrongSerialNoThree = 8,
        [EnumMember]
        ServiceError = 9
    }
}
