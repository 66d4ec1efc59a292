using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    /// <summary>
    /// Shared result code for every operation, where Success is 0 and any other value is a failure.
    /// </summary>
    [DataContract(Namespace = "http://www.contracts.example/time/entities")]
    [Serializable]
    public enum DeviceErrorType : byte
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        NotSupported = 1,
        [EnumMember]
        DeviceConnection = 2,
        [EnumMember]
        Timeout = 3,
        [EnumMember]
        DeviceError = 4,
        [EnumMember]
        NotFound = 5,
        [EnumMember]
        IsStopping = 6,
        [EnumMember]
        OutOfRange = 7,
        /// <summary>
        /// NoHandler is the last value, 8.
        /// </summary>
        [EnumMember]
        NoHandler = 8
    }
}
