/*
 * Defines the WCF contract that the client calls over a named pipe for device work: clearing and
 * counting logs, reading connection states, reading and setting a device clock, refreshing devices
 * and reconnecting. Every operation returns a Task. The ones with a result return an
 * OperationResultData subclass, whose Result is read together with its payload.
 */
using Solmevel;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    [ServiceContract(Namespace = "http://www.devices.example/zk/client")]
    public interface IZkWcfService
    {
        [OperationContract]
        Task<OperationResultData> ClearLogs(int deviceID);

        [OperationContract]
        Task<GetDeviceStatesResultData> GetDeviceStates();

        /// <summary>
        /// Either date may be null, and the result carries only a Count, not the log entries.
        /// </summary>
        [OperationContract]
        Task<GetDeviceLogsResultData> GetDeviceLogs(int deviceID, DateTime? fromDate, DateTime? toDate);

        [OperationContract]
        Task UpdateDevices();

        [OperationContract]
        Task<GetDeviceDateTimeResultData> GetDeviceDateTime(int deviceID);
        [OperationContract]
        Task<OperationResultData> SetDeviceDateTime(int deviceID, DateTime dateTime);

        [OperationContract]
        Task CheckAndReconnect(int deviceID);
    }

    [DataContract(Namespace = "http://www.devices.example/zk/client/definition")]
    public enum OperationResult
    {
        [EnumMember]
        NotConnected,
        [EnumMember]
        TimeOut,
        [EnumMember]
        Success,
        [EnumMember]
        Error,
        [EnumMember]
        DataError,
    }

    /// <summary>
    /// These result classes have no DataContract attribute, so the data contract serializer handles
    /// them through their public read-write properties.
    /// </summary>
    public class OperationResultData
    {
        public OperationResult Result { get; set; }
    }
    public class GetDeviceDateTimeResultData:OperationResultData
    {
        public DateTime? DateTime { get; set; }
    }

    public class GetDeviceLogsResultData:OperationResultData
    {
        public int Count { get; set; }
    }
    public class GetDeviceStatesResultData : OperationResultData
    {
        public DeviceStateInfo[] DeviceInfoes { get; set; }
    }
}
