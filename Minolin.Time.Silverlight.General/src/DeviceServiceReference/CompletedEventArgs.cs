// The XxxCompletedEventArgs of the DeviceServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.DeviceServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// AddDevice returns a collection of Result values rather than a single one. Completing without
    /// an exception says nothing about the individual entries, so a caller inspects each of them.
    /// </summary>
    public class AddDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The type argument Result names the Result type even inside a property also named Result,
        /// because C# resolves names in type positions to types.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Result> Result {
            get {
                // This throws when Error is set or Cancelled is true, so results is only indexed
                // after a completed call.
                this.RaiseExceptionIfNecessary();
                // A reference cast: a null slot yields a null collection, and a slot of another
                // type throws InvalidCastException.
                return ((System.Collections.ObjectModel.ObservableCollection<Result>)(this.results[0]));
            }
        }
    }

    public class EditDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Result> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same rule as AddDevice: a null collection passes through unchanged.
                return ((System.Collections.ObjectModel.ObservableCollection<Result>)(this.results[0]));
            }
        }
    }

    public class GetAuthorizedDevicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedDevicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceTree> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The returned collection is the stored instance itself. Handlers of the same
                // event share it.
                return ((System.Collections.ObjectModel.ObservableCollection<DeviceTree>)(this.results[0]));
            }
        }
    }

    public class GetConnectedDevicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetConnectedDevicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// This holds bare ints rather than device objects. The whole collection is cast by
        /// reference, so no per-item unboxing happens here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<int>)(this.results[0]));
            }
        }
    }

    public class GetConsoleTrafficLogsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetConsoleTrafficLogsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A property named Result of type Result is allowed by C#'s rule for a member that shares
        /// its type's name. Here it is a single Result, not a collection.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null slot gives a null Result, so callers check for null before reading its
                // members.
                return ((Result)(this.results[0]));
            }
        }
    }

    public class GetDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Device Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A reference cast: a null slot yields a null Device instead of throwing.
                return ((Device)(this.results[0]));
            }
        }
    }

    public class GetDeviceByUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDeviceByUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceTree> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same element type as GetAuthorizedDevices, so both results can feed the same
                // DeviceTree handling.
                return ((System.Collections.ObjectModel.ObservableCollection<DeviceTree>)(this.results[0]));
            }
        }
    }

    public class GetDeviceInfosByZoneIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDeviceInfosByZoneIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The elements are DeviceInfo, the flat per-device record with type name and
                // address, not Device.
                return ((System.Collections.ObjectModel.ObservableCollection<DeviceInfo>)(this.results[0]));
            }
        }
    }

    public class GetDeviceParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDeviceParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceParameter> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The elements are DeviceParameter, matching the type of Device.Parameters.
                return ((System.Collections.ObjectModel.ObservableCollection<DeviceParameter>)(this.results[0]));
            }
        }
    }

    public class GetDeviceTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDeviceTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null slot passes through as a null collection, as elsewhere in this file.
                return ((System.Collections.ObjectModel.ObservableCollection<DeviceType>)(this.results[0]));
            }
        }
    }

    public class GetDevicesByZoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDevicesByZoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Device> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Each element is a full Device, including its own Parameters collection.
                return ((System.Collections.ObjectModel.ObservableCollection<Device>)(this.results[0]));
            }
        }
    }

    public class GetTrafficLogsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficLogsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A single Result, checked by RaiseExceptionIfNecessary before the cast like the
                // other operations.
                return ((Result)(this.results[0]));
            }
        }
    }

    public class GetZoneDeviceUsedCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetZoneDeviceUsedCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // One ZoneDeviceUsedCount per element. Each pairs a ZoneID with a Count.
                return ((System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount>)(this.results[0]));
            }
        }
    }

    public class RemoveDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A single Result: a cancelled call throws on read instead of returning null.
                return ((Result)(this.results[0]));
            }
        }
    }

    public class UpdateDeviceStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateDeviceStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same pattern as RemoveDevice: check, then a reference cast of slot 0.
                return ((Result)(this.results[0]));
            }
        }
    }
}
