// The XxxCompletedEventArgs of the ShiftServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.ShiftServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Handed to the Completed handler of an AddEmployeeTimeLine call. The base class keeps the
    /// error, the cancel flag and the caller's token. The results array keeps what the service sent
    /// back. A handler should check Error and Cancelled before it reads Result, because Result
    /// throws in both of those cases.
    /// </summary>
    public class AddEmployeeTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// This is the same array the proxy passes in, not a copy, because arrays are reference
        /// types. Anything written into that array afterwards shows through Result.
        /// </summary>
        private object[] results;

        /// <summary>
        /// exception is non-null when the call failed, and cancelled is true when it was stopped.
        /// userState is whatever object was passed to the matching Async call, so a handler can
        /// tell apart several calls in flight on one event.
        /// </summary>
        public AddEmployeeTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Typed as ShiftServiceReference.Result. That is a separate type from
        /// RequestServiceReference.Result because it lives in another namespace, so an object of
        /// one can't be cast to the other.
        /// </summary>
        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                // Throws a TargetInvocationException wrapping Error when Error is set, or an
                // InvalidOperationException when Cancelled is true. A failed call therefore never
                // hands back a stale or missing value.
                this.RaiseExceptionIfNecessary();
                // Only element 0 is read. A null element comes back as null, and an element of
                // another type throws InvalidCastException. A null or empty results array throws
                // before the cast is reached.
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same shape as the AddEmployeeTimeLine arguments, for AddGroupTimeLine: a single Result
    /// object taken from results[0].
    /// </summary>
    public class AddGroupTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// The base constructor fixes exception, cancelled and userState, and the base class
        /// exposes them read-only, so they can't change after the handler receives this object.
        /// </summary>
        public AddGroupTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                // The check runs on every read, not once, so after a failure each access to Result
                // throws again. Storing Result in a local does not avoid the first throw.
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for AddShift. Result is the service's Result object for that call.
    /// </summary>
    public class AddShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                // Result has no setter and no cache, so each read repeats the check and the cast.
                // Two reads return the same object as long as results[0] is unchanged.
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for AddUserShift, built like the other single-Result classes here.
    /// </summary>
    public class AddUserShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddUserShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                // When a call is both failed and cancelled, the Error check comes first. The
                // handler then sees the TargetInvocationException rather than the
                // InvalidOperationException.
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for AddWorkGroupShift, with one Result read from results[0].
    /// </summary>
    public class AddWorkGroupShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddWorkGroupShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for DeleteIrregularEmployees. The returned Result is the only outcome
    /// this class exposes.
    /// </summary>
    public class DeleteIrregularEmployeesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteIrregularEmployeesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// To handle a failed delete without checking Error first, read Result inside a try block.
        /// The caught TargetInvocationException has the original error as its InnerException.
        /// </summary>
        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// DeleteIrregularGroups counterpart of DeleteIrregularEmployees; the two classes differ only
    /// in name.
    /// </summary>
    public class DeleteIrregularGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteIrregularGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for DeleteUserTempShiftItems, read the same way as the other
    /// Result-returning calls.
    /// </summary>
    public class DeleteUserTempShiftItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteUserTempShiftItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for EditEmployeeTimeLine; EditGroupTimeLine below has the identical
    /// shape.
    /// </summary>
    public class EditEmployeeTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditEmployeeTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class EditGroupTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditGroupTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for EditShift. EditShiftWithoutProcess gets its own class of the same
    /// shape just below.
    /// </summary>
    public class EditShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class EditShiftWithoutProcessCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditShiftWithoutProcessCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for EditUserShift, and the next class serves EditWorkGroupShift the
    /// same way.
    /// </summary>
    public class EditUserShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditUserShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class EditWorkGroupShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditWorkGroupShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// First of the classes whose Result is a collection. GetEmployeeTimeLine's TimeLine rows
    /// arrive as one ObservableCollection in results[0].
    /// </summary>
    public class GetEmployeeTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetEmployeeTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The collection returned is the instance held in results, not a copy. Adding or removing
        /// items on it raises CollectionChanged, which any view bound to it picks up.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null element gives a null collection, not an empty one, so code that
                // enumerates Result must test for null first. The cast needs exactly
                // ObservableCollection<TimeLine>, and any other collection type throws.
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same TimeLine collection as GetEmployeeTimeLine, here for GetEmployeeTimeLineByGroupID.
    /// </summary>
    public class GetEmployeeTimeLineByGroupIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetEmployeeTimeLineByGroupIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// For GetGroupTimeLine. Its rows are the same TimeLine type the employee calls return.
    /// </summary>
    public class GetGroupTimeLineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetGroupTimeLineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Result is a collection of Irregular rows for GetIrregularEmployees. GetIrregularGroups,
    /// next, returns the same element type.
    /// </summary>
    public class GetIrregularEmployeesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetIrregularEmployeesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Each Irregular row carries ID, Date, LawID and a three-state Status.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular>)(this.results[0]));
            }
        }
    }

    public class GetIrregularGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetIrregularGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetOrganizationShiftInfos and GetShiftInfos both yield ShiftInfo collections and differ only
    /// in the operation that filled them.
    /// </summary>
    public class GetOrganizationShiftInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOrganizationShiftInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// ShiftInfo itself has no ShiftItems member. Only Shift, which GetShift returns, declares
        /// it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The only class here whose Result is a single data object rather than a Result or a
    /// collection: GetShift returns one Shift, which has ShiftInfo's members plus ShiftItems.
    /// </summary>
    public class GetShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Shift Result {
            get {
                this.RaiseExceptionIfNecessary();
                // If element 0 is null, Result is null, so the handler must test it before reading
                // ShiftItems.
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Shift)(this.results[0]));
            }
        }
    }

    public class GetShiftInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetShiftInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetUserShifts returns UserShift rows, each with its own UserShiftID alongside the nullable
    /// ShiftID.
    /// </summary>
    public class GetUserShiftsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserShiftsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupShifts returns WorkGroupShift rows, which carry WorkGroupShiftID and a nullable
    /// WorkGroupID.
    /// </summary>
    public class GetWorkGroupShiftsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupShiftsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for InsertIregularEmployees. Like the group version that follows, it
    /// returns one Result.
    /// </summary>
    public class InsertIregularEmployeesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public InsertIregularEmployeesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class InsertIregularGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public InsertIregularGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveShift, RemoveUserShift and RemoveWorkGroupShift each get their own class with the
    /// single Result.
    /// </summary>
    public class RemoveShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class RemoveUserShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    public class RemoveWorkGroupShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveWorkGroupShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion arguments for UpdateUserTempShiftItems, the counterpart of
    /// DeleteUserTempShiftItems above in shape.
    /// </summary>
    public class UpdateUserTempShiftItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateUserTempShiftItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.ShiftServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.ShiftServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ValidateUserAssignShift answers with a collection of DateTime values rather than a Result
    /// object.
    /// </summary>
    public class ValidateUserAssignShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ValidateUserAssignShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<System.DateTime> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast needs exactly ObservableCollection<DateTime>. A collection of DateTime?
                // or of another type throws InvalidCastException, while a null element yields
                // null.
                return ((System.Collections.ObjectModel.ObservableCollection<System.DateTime>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same DateTime collection, for ValidateWorkGroupAssignShift.
    /// </summary>
    public class ValidateWorkGroupAssignShiftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ValidateWorkGroupAssignShiftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<System.DateTime> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Like every Result getter here, it throws on a failed or cancelled call before
                // touching results. A null results array in that case therefore raises no
                // NullReferenceException.
                return ((System.Collections.ObjectModel.ObservableCollection<System.DateTime>)(this.results[0]));
            }
        }
    }
}
