// The XxxCompletedEventArgs of the RequestServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.RequestServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Hands the outcome of one AddRequest call to its completion handler. Reading Result throws
    /// when the call was cancelled or failed, so a handler checks Cancelled and Error first or
    /// reads Result inside a try.
    /// </summary>
    public class AddRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Kept as the same array the constructor received; nothing copies it, so later writes to
        /// that array show through Result.
        /// </summary>
        private object[] results;

        /// <summary>
        /// exception, cancelled and userState go to the base, which exposes them as Error,
        /// Cancelled and UserState; userState is whatever the caller passed when starting the call,
        /// so one handler can tell overlapping calls apart.
        /// </summary>
        public AddRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Throws InvalidOperationException when Cancelled is true, and otherwise a
                // TargetInvocationException wrapping Error when Error is not null; only with
                // neither does the getter touch the array, so results may be null in those two
                // cases.
                this.RaiseExceptionIfNecessary();
                // With no out parameters, index 0 is the return value. A null or empty array
                // throws here, an element of another type throws InvalidCastException, and a null
                // element returns null.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same shape as AddRequestCompletedEventArgs. The getter caches nothing, so each read of
    /// Result repeats the exception check and the cast.
    /// </summary>
    public class ApproveRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same arguments as every constructor here; the base keeps exception, cancelled and
        /// userState, and only the array stays in this class.
        /// </summary>
        public ApproveRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Only the call's own failure, passed in as Error, or a cancellation makes Result throw; a
    /// Result object that came back is returned as is, whatever it holds.
    /// </summary>
    public class CancelApproveRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CancelApproveRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// The type named Result here is looked up from RequestServiceReference and its enclosing
    /// namespaces, so it is not the ReportServiceReference.Result type.
    /// </summary>
    public class CancelReferRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CancelReferRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// CancelRevoke, Recover, Refer, Remove, Revoke and Update arguments share this exact body; a
    /// change to how Result is read has to be made in each.
    /// </summary>
    public class CancelRevokeRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CancelRevokeRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Result is a collection of RequestInfo, the same element type as
    /// GetRequestsByCategoryCompletedEventArgs, so one binding routine can take either; a null
    /// element at index 0 gives a null collection, which has to be checked before enumerating.
    /// </summary>
    public class GetMonthRequestsByCategoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetMonthRequestsByCategoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The cast must name the collection type placed at index 0; an ObservableCollection of another
    /// element type is a different type and fails the cast.
    /// </summary>
    public class GetParentTargetsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetParentTargetsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<ParentTarget> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ParentTarget>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// A single Request rather than a collection; a null element comes back as null.
    /// </summary>
    public class GetRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Request Result {
            // The getter is the only way to reach the array, so the exception check cannot be
            // skipped by a handler that wants the value.
            get {
                this.RaiseExceptionIfNecessary();
                return ((Request)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The attachment arrives as one in-memory array; a null element gives a null array, which
    /// differs from an array of length zero.
    /// </summary>
    public class GetRequestAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The array returned is the one held in results, not a copy, so changes a handler
                // makes to its bytes are seen by later reads.
                return ((byte[])(this.results[0]));
            }
        }
    }

    public class GetRequestCategoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Categories arrive as an ObservableCollection, so controls bound to the list update when
        /// items are later added or removed on the client.
        /// </summary>
        public GetRequestCategoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestCategory> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestCategory>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// A single RequestData, whereas GetRequestDatas and GetSearchRequestData return collections of
    /// the same type.
    /// </summary>
    public class GetRequestDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public RequestData Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RequestData)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// A collection of RequestDataInfo; GetRequestTrakingsCompletedEventArgs returns the same
    /// element type.
    /// </summary>
    public class GetRequestDataInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestDataInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestDataInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestDataInfo>)(this.results[0]));
            }
        }
    }

    public class GetRequestDatasCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestDatasCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestData> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestData>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Despite the singular name, Result is a collection of RequestTargetInfo.
    /// </summary>
    public class GetRequestTargetInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestTargetInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestTargetInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestTargetInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Elements are RequestTrackingInfo, unlike GetRequestTrakingsCompletedEventArgs below, whose
    /// elements are RequestDataInfo.
    /// </summary>
    public class GetRequestTrackingInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestTrackingInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestTrackingInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestTrackingInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Result here is a collection of RequestDataInfo, not RequestTrackingInfo; assigning it to a
    /// variable typed for tracking infos is a compile error, while a wrong cast in the getter would
    /// throw InvalidCastException only when Result is read.
    /// </summary>
    public class GetRequestTrakingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestTrakingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestDataInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestDataInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Each Result read calls RaiseExceptionIfNecessary again, so a cancelled call throws on every
    /// read, not just the first.
    /// </summary>
    public class GetRequestTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<RequestType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestType>)(this.results[0]));
            }
        }
    }

    public class GetRequestsByCategoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetRequestsByCategoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same element type as the month variant above; the two differ only in which event they
        /// belong to.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RequestInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestInfo>)(this.results[0]));
            }
        }
    }

    public class GetSearchRequestDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSearchRequestDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Search results use the same RequestData collection type as
        /// GetRequestDatasCompletedEventArgs.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<RequestData> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RequestData>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Elements are TrafficInfo, a different type from the Traffic elements of
    /// GetTrafficsCompletedEventArgs.
    /// </summary>
    public class GetShiftItemTrafficsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetShiftItemTrafficsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<TrafficInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TrafficInfo>)(this.results[0]));
            }
        }
    }

    public class GetTrafficsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetTrafficsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A cast to a collection of the wrong element type throws InvalidCastException here, when
        /// Result is read, not when the event args are built.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Traffic> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Traffic>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// A single InOutControl rather than a collection of them.
    /// </summary>
    public class GetUsersInVacationMissionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUsersInVacationMissionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public InOutControl Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InOutControl)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Holds no state beyond the results array and the base's Error, Cancelled and UserState.
    /// </summary>
    public class RecoverRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RecoverRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    public class ReferRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// ReferRequest, like the other state-changing calls, yields a Result; a handler that never
        /// reads Result and never checks Error lets a failed call pass without any exception.
        /// </summary>
        public ReferRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    public class RemoveRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// When Cancelled is true, Result throws InvalidOperationException even if a filled array
        /// was supplied.
        /// </summary>
        public RemoveRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Result is read from the array when the getter runs, not when the args are built, so a
    /// handler that never reads Result never triggers the cast.
    /// </summary>
    public class RevokeRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RevokeRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Like the others, the constructor accepts any array without checking its length or element
    /// types; a mismatch shows up only on the first Result read.
    /// </summary>
    public class UpdateRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The last of the Result-returning arguments; it reads index 0 exactly like
        /// AddRequestCompletedEventArgs.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }
}
