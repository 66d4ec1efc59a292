/*
 * Declares the WCF contract that clients of the service call: six task-returning operations that
 * address a device by serial number, plus the data contracts that report each device's connection
 * state. The data contracts take their XML namespace from Definition.Namespace, so they serialize
 * under the same namespace as the other IPC types that use that constant.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Minolin.Welnebex.DeviceManager.Server.Common.Ipc
{
    /// <summary>
    /// The service's named-pipe operations: as 027's, with devices known by serial number.
    /// </summary>
    [ServiceContract]
    public interface IZkWcfService
    {
        /// <summary>
        /// Each operation returns a Task, so the service can answer the call asynchronously while
        /// the client awaits it.
        /// </summary>
        [OperationContract]
        Task<BaseResult> ClearLogs(string SerialNumber);

        [OperationContract]
        Task<DeviceStateResult> GetDeviceStates();

        [OperationContract]
        Task<TrafficResult> GetDeviceLogs(string SerialNumber, DateTime? fromDate, DateTime? toDate);

        [OperationContract]
        Task<BaseResult> UpdateDevices();

        [OperationContract]
        Task<DeviceDateTimeResult> GetDeviceDateTime(string SerialNumber);

        [OperationContract]
        Task<BaseResult> SetDeviceDateTime(string SerialNumber, DateTime dateTime);
    }

    /// <summary>
    /// Only members marked [DataMember] cross the pipe; an unmarked property would be left at its
    /// default on the other side.
    /// </summary>
    [DataContract(Namespace = Minolin.ZK.DeviceManager.Server.Common.Ipc.Definition.Namespace)]
    public class DeviceStateInfo
    {
        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public ConnectionState ConnectionState { get; set; }
    }

    [DataContract(Namespace = Minolin.ZK.DeviceManager.Server.Common.Ipc.Definition.Namespace)]
    public class DeviceStateResult : BaseResult
    {
        [DataMember]
        public List<DeviceStateInfo> DeviceInfos { get; set; }
    }

    /// <summary>
    /// A device's WebSocket is open (Connected) or not (CouldNotConnect).
    /// </summary>
    [DataContract(Namespace = Minolin.ZK.DeviceManager.Server.Common.Ipc.Definition.Namespace)]
    public enum ConnectionState
    {
        /// <summary>
        /// In a [DataContract] enum only values marked [EnumMember] can be serialized, so a new
        /// value needs this attribute too or sending it fails.
        /// </summary>
        [EnumMember]
        Connected,

        [EnumMember]
        CouldNotConnect
    }
}
