// The XxxCompletedEventArgs of the ActivationServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.ActivationServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Result reads slot 0 of the array the client's end delegate returned.
    /// RaiseExceptionIfNecessary first throws a TargetInvocationException wrapping Error when the
    /// call failed, or an InvalidOperationException when it was cancelled, so handlers check
    /// e.Error and e.Cancelled before reading Result.
    /// </summary>
    public class AcquireLockCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// This array is never indexed when the call failed or was cancelled, because the guard
        /// throws first.
        /// </summary>
        private object[] results;

        public AcquireLockCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Uses the same layout as the other operations: one Result at index 0, guarded the same way.
    /// </summary>
    public class CreateRegistryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CreateRegistryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Reading Result on a failed call throws instead of returning a default, so a handler that
    /// does not check Error breaks on any service error.
    /// </summary>
    public class GetActivationCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetActivationCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The value is cast to Result without a type check, so any other object at index 0 would throw
    /// InvalidCastException.
    /// </summary>
    public class GetSerialNoTwoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSerialNoTwoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// As with AcquireLock, an error here surfaces only when Result is read, not when the event is
    /// raised.
    /// </summary>
    public class ReleaseLockCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ReleaseLockCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }
}
