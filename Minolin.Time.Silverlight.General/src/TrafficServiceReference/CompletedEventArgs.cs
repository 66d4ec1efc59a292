// The XxxCompletedEventArgs of the TrafficServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.TrafficServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Hands the outcome of an AddTraffic call to its Completed handler; the base class keeps the
    /// error, the cancel flag and the caller's user state, and this class adds only the returned
    /// values.
    /// </summary>
    public class AddTrafficCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Only results is stored here; if it is null, reading Result throws NullReferenceException
        /// once the error and cancel checks pass.
        /// </summary>
        public AddTrafficCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Throws before any cast when the call failed or was cancelled: a set Error comes
                // back wrapped in a TargetInvocationException and a cancel raises
                // InvalidOperationException, so a handler should test Error and Cancelled before
                // reading Result.
                this.RaiseExceptionIfNecessary();
                // Element 0 holds the operation's return value; a null element gives a null
                // Result, while an element of another type throws InvalidCastException.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same pattern as AddTrafficCompletedEventArgs, with the payload typed as a collection of
    /// UserTrafficInfo rows.
    /// </summary>
    public class GetTrafficPanelDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficPanelDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The collection instance from the array is returned, not a copy, so edits a
                // handler makes are seen by every later read of Result.
                return ((System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo>)(this.results[0]));
            }
        }
    }

    public class GetTrafficPanelUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficPanelUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Unlike the list-returning operations, this one carries a single TrafficDayInfoShiftItem,
    /// which is null when element 0 is null.
    /// </summary>
    public class GetTrafficShiftItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficShiftItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public TrafficDayInfoShiftItem Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TrafficDayInfoShiftItem)(this.results[0]));
            }
        }
    }

    public class GetTrafficUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Each read repeats the exception check and the cast; nothing is cached, so reading Result
        /// twice costs two checks and returns the same object.
        /// </summary>
        public TrafficUser Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TrafficUser)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetTrafficUsers and GetTrafficPanelUsers both return user lists but of different element
    /// types, TrafficUser and TrafficPanelUser, so their casts are not interchangeable.
    /// </summary>
    public class GetTrafficUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<TrafficUser> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TrafficUser>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Result here is a collection of TrafficImport rows, each with its device, personnel code,
    /// time and type.
    /// </summary>
    public class GetUserAllTrafficsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserAllTrafficsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<TrafficImport> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TrafficImport>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ImportTraffic and ImportTraffics both return a Result, so their two event-args classes
    /// differ only in name.
    /// </summary>
    public class ImportTrafficCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ImportTrafficCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    public class ImportTrafficsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ImportTrafficsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // A handler reading this after a cancel gets InvalidOperationException from this
                // check rather than a Result.
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }
}
