/*
 * Wraps a remote service contract, reached over a BasicHttpBinding at the address given to the
 * constructor, in a client whose methods each forward to the base class's Channel. Each operation
 * has a blocking call, and all but UpdateDeviceTraffic also have a Begin/End pair passed straight
 * to the channel plus an ...Async method. That method hands InvokeAsync a begin delegate, an end
 * delegate, a completion event, the caller's userState and an argument array. The end delegates
 * return either null or a one-element array holding the result, which the nested event-args
 * classes read back from index 0.
 */
#pragma warning disable 1591

namespace Minolin.Time.Device.Service {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Xml.Serialization;

    public class DeviceServiceTargetClient : Solmevel.ServiceModel.WcfClientBase<Minolin.Time.Device.Service.IDeviceServiceTargetClient, System.ServiceModel.BasicHttpBinding>, Minolin.Time.Device.Service.IDeviceServiceTargetClient {

        /// <summary>
        /// Only passes the address to the base class; the binding type comes from the second
        /// generic argument above.
        /// </summary>
        public DeviceServiceTargetClient(string remoteAddress) : base(remoteAddress) {
        }

        public event System.EventHandler<Solmevel.ServiceModel.OperationCompletedEventArgs> SendMessageCompleted;

        public void SendMessage(string message, MessageType messageType) {
            base.Channel.SendMessage(message, messageType);
        }

        public void SendMessageAsync(string message, MessageType messageType, object userState) {

            // The begin delegate receives the argument array built at the end of this call as a,
            // plus the callback and state as b and c; the casts rely on message sitting at index 0
            // and messageType at index 1.
            this.InvokeAsync(delegate(object[] a, System.AsyncCallback b, object c)
                {
                    return base.Channel.BeginSendMessage(
                            ((string)(a[0])), 
                            ((MessageType)(a[1])), 
                            b, c);
                }, delegate(System.IAsyncResult n) {
                    base.Channel.EndSendMessage(n);
                    // SendMessage has no result, so null is returned and SendMessageCompleted
                    // handlers get the plain OperationCompletedEventArgs with no ReturnedValue.
                    return null;
            }
            , this.SendMessageCompleted
            , userState, 
            new object[] {
                    message,
                    messageType});
        }


        public System.IAsyncResult BeginSendMessage(string message, MessageType messageType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMessage(message, messageType, callback, asyncState);
        }

        public void EndSendMessage(System.IAsyncResult result) {
            base.Channel.EndSendMessage(result);
        }

        public event System.EventHandler<GetActiveDevicesCompletedEventArgs> GetActiveDevicesCompleted;

        public System.Collections.Generic.List<DeviceInfo> GetActiveDevices() {
            return base.Channel.GetActiveDevices();
        }

        public void GetActiveDevicesAsync() {
            // Same as the overload below with a null userState.
            this.GetActiveDevicesAsync(null);
        }

        public void GetActiveDevicesAsync(object userState) {

            // GetActiveDevices takes no arguments, so the delegate ignores a and an empty array is
            // passed below.
            this.InvokeAsync(delegate(object[] a, System.AsyncCallback b, object c)
                {
                    return base.Channel.BeginGetActiveDevices(b, c);
                }, delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<DeviceInfo> result = base.Channel.EndGetActiveDevices(n);
                    // The list is wrapped in a one-element array because
                    // GetActiveDevicesCompletedEventArgs.SetValues reads results[0] as a
                    // List<DeviceInfo>; changing the array's length or order breaks that cast.
                    return new object[] {result};
            }
            , this.GetActiveDevicesCompleted
            , userState, 
            new object[0]);
        }


        public System.IAsyncResult BeginGetActiveDevices(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActiveDevices(callback, asyncState);
        }

        public System.Collections.Generic.List<DeviceInfo> EndGetActiveDevices(System.IAsyncResult result) {
            return base.Channel.EndGetActiveDevices(result);
        }
        
        public event System.EventHandler<Solmevel.ServiceModel.OperationCompletedEventArgs> NotifyConnectionStateCompleted;

        public void NotifyConnectionState(int deviceID, DeviceConnectionState state) {
            base.Channel.NotifyConnectionState(deviceID, state);
        }

        public void NotifyConnectionStateAsync(int deviceID, DeviceConnectionState state, object userState) {

            // deviceID is boxed into the object array below, so the unboxing cast to int works
            // only while the array keeps it at index 0 as an int.
            this.InvokeAsync(delegate(object[] a, System.AsyncCallback b, object c)
                {
                    return base.Channel.BeginNotifyConnectionState(
                            ((int)(a[0])), 
                            ((DeviceConnectionState)(a[1])), 
                            b, c);
                }, delegate(System.IAsyncResult n) {
                    // As with SendMessage, null is returned because this operation yields no
                    // value.
                    base.Channel.EndNotifyConnectionState(n);
                    return null;
            }
            , this.NotifyConnectionStateCompleted
            , userState, 
            new object[] {
                    deviceID,
                    state});
        }


        public System.IAsyncResult BeginNotifyConnectionState(int deviceID, DeviceConnectionState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNotifyConnectionState(deviceID, state, callback, asyncState);
        }

        public void EndNotifyConnectionState(System.IAsyncResult result) {
            base.Channel.EndNotifyConnectionState(result);
        }
        
        public event System.EventHandler<NotifyCompletedEventArgs> NotifyCompleted;

        public bool Notify(int deviceID, TrafficLog trafficLog) {
            return base.Channel.Notify(deviceID, trafficLog);
        }

        public void NotifyAsync(int deviceID, TrafficLog trafficLog, object userState) {

            this.InvokeAsync(delegate(object[] a, System.AsyncCallback b, object c)
                {
                    return base.Channel.BeginNotify(
                            ((int)(a[0])), 
                            ((TrafficLog)(a[1])), 
                            b, c);
                }, delegate(System.IAsyncResult n) {
                    // The bool is boxed into a one-element array for
                    // NotifyCompletedEventArgs.SetValues to unbox from index 0.
                    bool result = base.Channel.EndNotify(n);
                    return new object[] {result};
            }
            , this.NotifyCompleted
            , userState, 
            new object[] {
                    deviceID,
                    trafficLog});
        }


        public System.IAsyncResult BeginNotify(int deviceID, TrafficLog trafficLog, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNotify(deviceID, trafficLog, callback, asyncState);
        }

        public bool EndNotify(System.IAsyncResult result) {
            return base.Channel.EndNotify(result);
        }
        
        /// <summary>
        /// Only a blocking form exists here, so callers wait for the reply and get no completion
        /// event.
        /// </summary>
        public void UpdateDeviceTraffic() {
            base.Channel.UpdateDeviceTraffic();
        }
        
        public class GetActiveDevicesCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs {

            /// <summary>
            /// Reads only index 0; an empty array throws IndexOutOfRangeException, while a null
            /// element just leaves ReturnedValue null.
            /// </summary>
            protected override void SetValues(object[] results) {
                this.ReturnedValue = ((System.Collections.Generic.List<DeviceInfo>)(results[0]));
            }

            public System.Collections.Generic.List<DeviceInfo> ReturnedValue {
                get;
                set;
            }
        }
        
        public class NotifyCompletedEventArgs : Solmevel.ServiceModel.OperationCompletedEventArgs {

            protected override void SetValues(object[] results) {
                // Unboxing assumes a bool at index 0; a null element would throw
                // NullReferenceException and an empty array IndexOutOfRangeException.
                this.ReturnedValue = ((bool)(results[0]));
            }

            public bool ReturnedValue {
                get;
                set;
            }
        }
    }
}

#pragma warning restore 1591
