// The XxxCompletedEventArgs of the LogInServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.LogInServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Completion data for Register. The base class keeps the error, the cancel flag and the user
    /// state, and this class adds only the array of values the call produced.
    /// </summary>
    public class RegisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// The constructor keeps this array by reference and does not copy it. Only index 0 is ever
        /// read, and it holds the operation's return value.
        /// </summary>
        private object[] results;

        public RegisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                // This runs before the array is touched. If Error is set, it throws
                // TargetInvocationException with Error as the inner exception. If Cancelled is
                // true, it throws InvalidOperationException. A handler should test both before
                // reading Result.
                this.RaiseExceptionIfNecessary();
                // This unboxes to bool, so a null at index 0 throws NullReferenceException rather
                // than reading as false.
                return ((bool)(this.results[0]));
            }
        }
    }

    public class RestartServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RestartServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Unqualified, Result here means LogInServiceReference.Result, the class of that name in
        /// this namespace, not the General reference's class.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The SignOut outcome comes back as a Result object. A refused sign-out is reported inside
    /// that object, not thrown.
    /// </summary>
    public class SignOutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SignOutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Like Register, this returns a plain bool. False is an ordinary answer, while a failed call
    /// shows up only as the exception the getter throws.
    /// </summary>
    public class UnregisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UnregisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    public class UpdateLastCheckInCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateLastCheckInCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // If the service returned no object, index 0 is null. Casting null to a class does
                // not throw, so the caller gets null.
                return ((Result)(this.results[0]));
            }
        }
    }
}
