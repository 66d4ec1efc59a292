/*
 * Callback contract with three operations: one reports a traffic record, one a device connection
 * state change, and one asks whether an employee may pass at a device. Each sync operation is also
 * exposed as a JSON PUT with wrapped request and response bodies. DeviceConnectionStateChange and
 * EmployeePermission also declare Begin/End pairs in the async pattern, and their End methods
 * carry no OperationContract attribute.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.ClientSocket
{
    [ServiceContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientcallback")]
    public interface IApplicationCallback
    {
        /// <summary>
        /// One-way, so the sender gets no reply or fault from the handler and does not wait for it
        /// to finish.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [WebInvoke(Method = "PUT",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        void TrafficReceived(Traffic traffic);

        [OperationContract]
        [WebInvoke(Method = "PUT",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        Result DeviceConnectionStateChange(int deviceID, DeviceConnectionState state);

        /// <summary>
        /// The Begin method takes the same arguments as the sync operation, followed by the
        /// callback and the caller's state object.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeviceConnectionStateChange(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState);

        Result EndDeviceConnectionStateChange(IAsyncResult result);

        [OperationContract]
        [WebInvoke(Method = "PUT",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        bool EmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, out string message);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, AsyncCallback callback, object asyncState);

        /// <summary>
        /// The out message comes before the IAsyncResult, so End returns the sync operation's out
        /// value ahead of the result handle.
        /// </summary>
        bool EndEmployeePermission(out string message, IAsyncResult result);
    }
}
