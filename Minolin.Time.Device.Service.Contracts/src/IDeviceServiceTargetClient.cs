/*
 * Declares the client-side WCF contract for a device service, published under the contract name
 * IDeviceServiceTarget so that it binds to that service. Each operation but the last comes as a
 * blocking call plus a Begin/End pair. Callers pass the IAsyncResult returned by a Begin call to
 * its matching End method.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.Time.Device.Service
{
    [ServiceContract(Namespace = "http://www.contracts.example/time", Name = "IDeviceServiceTarget")]
    public interface IDeviceServiceTargetClient
    {
        [OperationContract]
        bool Notify(int deviceID, TrafficLog data);

        /// <summary>
        /// With AsyncPattern set, WCF maps BeginNotify and EndNotify to the same Notify operation,
        /// so the service sees one action either way.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginNotify(int deviceID, TrafficLog data, AsyncCallback callback, object asyncState);
        bool EndNotify(IAsyncResult result);

        [OperationContract]
        void NotifyConnectionState(int deviceID, DeviceConnectionState state);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginNotifyConnectionState(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState);
        void EndNotifyConnectionState(IAsyncResult result);

        [OperationContract]
        List<DeviceInfo> GetActiveDevices();

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetActiveDevices(AsyncCallback callback, object asyncState);
        List<DeviceInfo> EndGetActiveDevices(IAsyncResult result);

        [OperationContract]
        void SendMessage(string message, MessageType messageType);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSendMessage(string message, MessageType messageType, AsyncCallback callback, object asyncState);
        void EndSendMessage(IAsyncResult result);

        /// <summary>
        /// UpdateDeviceTraffic has no Begin/End pair, so it can only be called blocking.
        /// </summary>
        [OperationContract]
        void UpdateDeviceTraffic();
    }
}
