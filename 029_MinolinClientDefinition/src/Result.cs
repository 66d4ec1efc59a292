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
        InvalidPartID = 5
    }
}
