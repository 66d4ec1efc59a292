/*
 * Forwards callback calls to an application endpoint over a BasicHttpBinding channel. Each method
 * passes its arguments unchanged to base.Channel and returns whatever the channel gives back, with
 * no logic of its own. TrafficReceived and DeviceConnectionStateChange are implemented explicitly,
 * so they can only be called through an IApplicationCallback reference. The Begin/End pairs follow
 * the asynchronous pattern, where each End call takes the IAsyncResult its own Begin call
 * returned.
 */
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System;

namespace Minolin.DeviceConsole.Service
{
    public class ApplicationCallback : WcfClientBase<IApplicationCallback, System.ServiceModel.BasicHttpBinding>,
        IApplicationCallback
    {
        /// <summary>
        /// The address and binding options go straight to the base client constructor together with
        /// a fixed false flag.
        /// </summary>
        public ApplicationCallback(string address, BindingOptionsClass bindingOptions)
            : base(address, false, bindingOptions)
        {
        }

        void IApplicationCallback.TrafficReceived(Traffic traffic)
        {
            base.Channel.TrafficReceived(traffic);
        }

        Result IApplicationCallback.DeviceConnectionStateChange(int deviceID, DeviceConnectionState state)
        {
            return base.Channel.DeviceConnectionStateChange(deviceID, state);
        }

        public IAsyncResult BeginDeviceConnectionStateChange(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeviceConnectionStateChange(deviceID, state, callback, asyncState);
        }
        public Result EndDeviceConnectionStateChange(IAsyncResult result)
        {
            return base.Channel.EndDeviceConnectionStateChange(result);
        }

        /// <summary>
        /// The remote call fills message, not this class.
        /// </summary>
        public bool EmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, out string message)
        {
            return base.Channel.EmployeePermission(employeeCode, trafficType, identificationType, timeOfServer, deviceID, out message);
        }

        public IAsyncResult BeginEmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEmployeePermission(employeeCode, trafficType, identificationType, timeOfServer, deviceID, callback, asyncState);
        }

        /// <summary>
        /// The out message comes before the IAsyncResult here, while in the synchronous
        /// EmployeePermission it is the last parameter.
        /// </summary>
        public bool EndEmployeePermission(out string message, IAsyncResult result)
        {
            return base.Channel.EndEmployeePermission(out message, result);
        }
    }
}
