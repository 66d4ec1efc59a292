/*
 * Holds the completion-argument types for the client's calls and the host side of the application
 * callback contract. Each nested CompletedEventArgs class overrides SetValues to unpack a
 * positional object array: slot 0 holds the Result, or the page Stream for the HTML call, and
 * later slots hold the call's outputs. ApplicationCallback derives from WcfSingletonService and
 * maps each incoming callback to a .NET event. Each callback copies its private delegate field to
 * a local, raises the event with a new args object, and returns whatever the handlers wrote into
 * that object. The Begin/End asynchronous forms of the callbacks throw NotSupportedException.
 */
using Solmevel;
using Solmevel.ServiceModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Minolin.DeviceConsole.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Outcome of the license-info call; LicenseInfos has a private setter and is filled only
        /// through SetValues.
        /// </summary>
        public class GetLicenseInfosCompletedEventArgs : OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Minolin.DeviceConsole.ClientSocket.LicenseInfo> LicenseInfos
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            /// <summary>
            /// Unpacks by position: results[0] must be a Result and results[1] a
            /// List&lt;LicenseInfo&gt; or null. A shorter array throws IndexOutOfRangeException,
            /// and a wrong element type throws InvalidCastException.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                LicenseInfos = ((System.Collections.Generic.List<Minolin.DeviceConsole.ClientSocket.LicenseInfo>)(results[1]));
            }
        }

        /// <summary>
        /// Outcome of the update check: slot 0 holds the Result and slot 1 the UpdateFileUI list.
        /// </summary>
        public class CheckUpdateUICompletedEventArgs : OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Minolin.DeviceConsole.ClientSocket.UpdateFileUI> UpdateFileUIs
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                UpdateFileUIs = ((System.Collections.Generic.List<Minolin.DeviceConsole.ClientSocket.UpdateFileUI>)(results[1]));
            }
        }

        /// <summary>
        /// One part of an update file: UpdateFile holds this part's bytes and IsLastPart, read from
        /// slot 2, marks the final part.
        /// </summary>
        public class GetUpdateUICompletedEventArgs : OperationCompletedEventArgs
        {
            public byte[] UpdateFile
            {
                get;
                private set;
            }

            public bool IsLastPart
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                UpdateFile = ((byte[])(results[1]));
                // Unboxes slot 2 to bool, so that slot must hold a boxed bool; a null there throws
                // NullReferenceException.
                IsLastPart = ((bool)(results[2]));
            }
        }

        /// <summary>
        /// Login outcome: slot 0 holds the Result and slot 1 the Employee record.
        /// </summary>
        public class LoginEmployeeCompletedEventArgs : OperationCompletedEventArgs
        {
            public Minolin.DeviceConsole.ClientSocket.Employee Employee
            {
                get;
                private set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                this.Employee = ((Minolin.DeviceConsole.ClientSocket.Employee)(results[1]));
            }
        }

        /// <summary>
        /// Paged traffic-log outcome with four slots: the Result, the list of Traffic rows,
        /// TotalLogs and IsLastPage. Unlike the other args classes, every property here has a
        /// public setter.
        /// </summary>
        public class GetEmployeeTrafficLogsCompletedEventArgs : OperationCompletedEventArgs
        {
            public System.Collections.Generic.List<Traffic> TrafficLogs
            {
                get;
                set;
            }

            public int TotalLogs
            {
                get;
                set;
            }

            public bool IsLastPage
            {
                get;
                set;
            }

            public Result Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                TrafficLogs = ((System.Collections.Generic.List<Minolin.DeviceConsole.ClientSocket.Traffic>)(results[1]));
                // Slots 2 and 3 are unboxed to int and bool, so both must be present and non-null
                // or the cast throws.
                TotalLogs = ((int)(results[2]));
                IsLastPage = ((bool)(results[3]));
            }
        }

        /// <summary>
        /// Date-time conflict check outcome: slot 0 holds the Result and slot 1 the
        /// DateTimeConflict.
        /// </summary>
        public class CheckDateTimeConflictCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result
            {
                get;
                set;
            }

            public DateTimeConflict DateTimeConflict
            {
                get;
                private set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((Result)(results[0]));
                this.DateTimeConflict = ((Minolin.DeviceConsole.ClientSocket.DateTimeConflict)(results[1]));
            }
        }

        /// <summary>
        /// Has a single slot: results[0] is the page Stream, and no separate Result code is
        /// unpacked.
        /// </summary>
        public class HtmlPageCompletedEventArgs : OperationCompletedEventArgs
        {
            public System.IO.Stream Result
            {
                get;
                set;
            }

            protected override void SetValues(object[] results)
            {
                this.Result = ((System.IO.Stream)(results[0]));
            }
        }
    }

    /// <summary>
    /// Host side of IApplicationCallback. Handlers answer a callback by setting properties on the
    /// args object, and the callback method returns those values to the caller.
    /// </summary>
    public class ApplicationCallback : WcfSingletonService<IApplicationCallback, System.ServiceModel.BasicHttpBinding>, IApplicationCallback
    {
        /// <summary>
        /// Passes the address and the binding and service options to the base unchanged. Callbacks
        /// that arrive before any handler is attached get the no-handler behaviour of each method.
        /// </summary>
        public ApplicationCallback(string address, BindingOptionsClass bo, ServiceOptionsClass sc)
            : base(address, bo, sc)
        {
        }

        /// <summary>
        /// Backing delegate for OnTrafficReceived. The explicit add and remove accessors update it,
        /// and TrafficReceived reads it.
        /// </summary>
        EventHandler<OnTrafficReceivedEventArgs> prvOnTrafficReceived;

        public class OnTrafficReceivedEventArgs : HostOperationEventArgs
        {
            public OnTrafficReceivedEventArgs(Minolin.DeviceConsole.ClientSocket.Traffic traffic)
            {
                this.Traffic = traffic;
            }

            public Minolin.DeviceConsole.ClientSocket.Traffic Traffic
            {
                get;
                private set;
            }

            public Result ReturnValue
            {
                get;
                set;
            }
        }

        public event EventHandler<OnTrafficReceivedEventArgs> OnTrafficReceived
        {
            add
            {
                prvOnTrafficReceived += value;
            }
            remove
            {
                prvOnTrafficReceived -= value;
            }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check. A handler removed on another
        /// thread between the check and the call then cannot leave a null to invoke. With no
        /// handlers, the method returns without doing anything.
        /// </summary>
        void IApplicationCallback.TrafficReceived(Traffic traffic)
        {
            EventHandler<OnTrafficReceivedEventArgs> ev = prvOnTrafficReceived;
            if (ev != null)
            {
                OnTrafficReceivedEventArgs e = new OnTrafficReceivedEventArgs(traffic);
                ev(this, e);
            }
        }

        EventHandler<OnDeviceConnectionStateChangeEventArgs> prvOnDeviceConnectionStateChange;

        /// <summary>
        /// Carries the device ID and its new connection state to handlers, which set ReturnValue to
        /// answer the callback.
        /// </summary>
        public class OnDeviceConnectionStateChangeEventArgs : HostOperationEventArgs
        {
            public OnDeviceConnectionStateChangeEventArgs(int deviceID, DeviceConnectionState state)
            {
                this.state = state;
                this.DeviceID = deviceID;
            }

            public DeviceConnectionState state
            {
                get;
                private set;
            }

            public int DeviceID
            {
                get;
                private set;
            }

            public Result ReturnValue
            {
                get;
                set;
            }
        }

        public event EventHandler<OnDeviceConnectionStateChangeEventArgs> OnDeviceConnectionStateChange
        {
            add
            {
                prvOnDeviceConnectionStateChange += value;
            }
            remove
            {
                prvOnDeviceConnectionStateChange -= value;
            }
        }

        /// <summary>
        /// With handlers attached, they run in subscription order and the value in ReturnValue
        /// after the last one is returned. If none sets it, the default of Result is returned. With
        /// no handlers, it returns Result.NoHandler.
        /// </summary>
        Result IApplicationCallback.DeviceConnectionStateChange(int deviceID, DeviceConnectionState state)
        {
            EventHandler<OnDeviceConnectionStateChangeEventArgs> ev = prvOnDeviceConnectionStateChange;
            if (ev != null)
            {
                OnDeviceConnectionStateChangeEventArgs e = new OnDeviceConnectionStateChangeEventArgs(deviceID, state);
                ev(this, e);
                return e.ReturnValue;
            }
            else
                return Result.NoHandler;
        }

        EventHandler<OnEmployeePermissionEventArgs> prvOnEmployeePermission;

        /// <summary>
        /// The check's inputs (employee code, traffic and identification types, server time, device
        /// ID) are read-only. Handlers write the decision into Result and optional text into
        /// Message.
        /// </summary>
        public class OnEmployeePermissionEventArgs : HostOperationEventArgs
        {
            public OnEmployeePermissionEventArgs(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID)
            {
                this.TrafficType = trafficType;
                this.EmployeeCode = employeeCode;
                this.IdentificationType = identificationType;
                this.TimeOfServer = timeOfServer;
                this.DeviceID = deviceID;
            }

            public TrafficType TrafficType
            {
                get;
                private set;
            }

            public IdentificationType IdentificationType
            {
                get;
                private set;
            }

            public DateTime TimeOfServer
            {
                get;
                private set;
            }

            public long EmployeeCode
            {
                get;
                private set;
            }

            public int DeviceID
            {
                get;
                private set;
            }

            public string Message
            {
                get;
                set;
            }

            public bool Result
            {
                get;
                set;
            }
        }

        public event EventHandler<OnEmployeePermissionEventArgs> OnEmployeePermission
        {
            add
            {
                prvOnEmployeePermission += value;
            }
            remove
            {
                prvOnEmployeePermission -= value;
            }
        }

        /// <summary>
        /// With no handler attached, it returns true and a null message. With handlers, one that
        /// sets nothing yields false, the default of bool, and whatever Message last held.
        /// </summary>
        public bool EmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, out string message)
        {
            EventHandler<OnEmployeePermissionEventArgs> ev = prvOnEmployeePermission;
            if (ev != null)
            {
                OnEmployeePermissionEventArgs e = new OnEmployeePermissionEventArgs(employeeCode, trafficType, identificationType, timeOfServer, deviceID);
                ev(this, e);
                message = e.Message;
                return e.Result;
            }
            else
            {
                message = null;
                return true;
            }
        }

        /// <summary>
        /// The Begin/End pairs for both two-way callbacks throw NotSupportedException, so only
        /// DeviceConnectionStateChange and EmployeePermission produce answers.
        /// </summary>
        System.IAsyncResult IApplicationCallback.BeginDeviceConnectionStateChange(int deviceID, DeviceConnectionState state, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Result IApplicationCallback.EndDeviceConnectionStateChange(System.IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginEmployeePermission(long employeeCode, TrafficType trafficType, IdentificationType identificationType, DateTime timeOfServer, int deviceID, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public bool EndEmployeePermission(out string message, IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
