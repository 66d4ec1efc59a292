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
        [EnumMember]
        NoHandler = 8,
        /// <summary>
        /// The names the device service, its plug-ins and the web back end use for the values
        /// above. They carry no EnumMember, so each travels under the name it stands for.
        /// </summary>
        NoError = Success,
        None = Success,
        NotImplemented = NotSupported,
        ConnectionError = DeviceConnection,
        Disconnected = DeviceConnection,
        OperationFailed = DeviceError,
        DeviceNotFound = NotFound,
        PlugInWithDeviceIDNotFound = NotFound,
        InvalidParameter = OutOfRange,
        ServiceIsStopping = IsStopping
    }
}
