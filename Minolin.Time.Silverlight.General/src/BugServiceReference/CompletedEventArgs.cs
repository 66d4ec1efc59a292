// The XxxCompletedEventArgs of the BugServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.BugServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// AddBug's completion arguments: results holds what the completion callback passed, and slot 0
    /// is the int the operation returned.
    /// </summary>
    public class AddBugCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// The array is kept as given. It is only indexed after the base class has confirmed that
        /// the call neither failed nor was cancelled.
        /// </summary>
        private object[] results;

        public AddBugCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                // RaiseExceptionIfNecessary throws InvalidOperationException when Cancelled is
                // true, and a TargetInvocationException wrapping Error when the call failed. A
                // failed call therefore never looks like a returned 0.
                this.RaiseExceptionIfNecessary();
                // This unboxes slot 0. A null there throws NullReferenceException, and a boxed
                // value of another numeric type throws InvalidCastException rather than being
                // converted.
                return ((int)(this.results[0]));
            }
        }
    }

    public class EditBugCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditBugCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The check comes first, as in AddBug, so results is never touched when Error is
                // set.
                return ((int)(this.results[0]));
            }
        }
    }

    public class EditBugStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditBugStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same unboxing rule as AddBug: the slot must hold a boxed int exactly.
                return ((int)(this.results[0]));
            }
        }
    }

    public class GetBugCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetBugCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.BugServiceReference.Bug Result {
            get {
                this.RaiseExceptionIfNecessary();
                // This is a reference cast, so a null slot gives a null Bug instead of throwing.
                // Callers need their own null check.
                return ((Minolin.Time.Silverlight.General.BugServiceReference.Bug)(this.results[0]));
            }
        }
    }

    public class GetBugStatusesListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetBugStatusesListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<BugStatusList> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same instance is returned on every read. A change made by one handler is
                // seen by every later reader of these arguments.
                return ((System.Collections.ObjectModel.ObservableCollection<BugStatusList>)(this.results[0]));
            }
        }
    }

    public class GetBugsListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetBugsListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<BugList> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Like GetBug, a null slot passes through as a null collection rather than
                // throwing.
                return ((System.Collections.ObjectModel.ObservableCollection<BugList>)(this.results[0]));
            }
        }
    }

    public class RemoveBugCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveBugCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Reading Result on a cancelled call throws before the cast, never returning 0.
                return ((int)(this.results[0]));
            }
        }
    }

    public class TestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public TestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same shape as the other int-returning operations: check first, then unbox
                // slot 0.
                return ((int)(this.results[0]));
            }
        }
    }
}
