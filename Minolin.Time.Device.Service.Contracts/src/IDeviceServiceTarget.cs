/*
 * Declares the WCF contract a receiver implements to take per-device traffic logs and connection
 * changes, list active devices and accept messages.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.Time.Device.Service
{
    [ServiceContractAttribute(Namespace = "http://www.contracts.example/time")]
    public interface IDeviceServiceTarget
    {
        /// <summary>
        /// Returns a bool, unlike IDeviceManager's operations, which report a DeviceErrorType.
        /// </summary>
        [OperationContract]
        bool Notify(int deviceID, TrafficLog data);

        [OperationContract]
        void NotifyConnectionState(int deviceID, DeviceConnectionState state);

        [OperationContract]
        List<DeviceInfo> GetActiveDevices();

        [OperationContract]
        void SendMessage(string message, MessageType messageType);

        [OperationContract]
        void UpdateDeviceTraffic();
    }
}
