// The XxxCompletedEventArgs of the WorkGroupServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.WorkGroupServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Carries the outcome of an AddCalendar call to its completed handler. The base class holds
    /// the error, the cancel flag and the user state, and this class adds only the values the call
    /// returned.
    /// </summary>
    public class AddCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the returned values in the very array passed in, not a copy. Index 0 must hold the
        /// operation's return value, because that is the only slot the getter reads.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Hands exception, cancelled and userState to AsyncCompletedEventArgs unchanged. userState
        /// comes back as UserState, so a handler can tell which of several overlapping calls has
        /// finished.
        /// </summary>
        public AddCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Throws before any value is read: a TargetInvocationException wrapping Error when
                // the call failed, or an InvalidOperationException when it was cancelled. A
                // handler should therefore test Error and Cancelled before touching Result.
                this.RaiseExceptionIfNecessary();
                // The cast names the type Result, not this property; C# allows this when a member
                // shares its type's name. A Result whose IsSucceeded is false still comes back
                // normally here, because only Error or Cancelled makes the getter throw.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Carries the outcome of an AddUserTemporaryWorkGroup call. The server's verdict lives inside
    /// the returned Result, in IsSucceeded and ErrorType, and this class never inspects them.
    /// </summary>
    public class AddUserTemporaryWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddUserTemporaryWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Example: with results = { r }, a null Error and Cancelled false, the getter
                // hands back r itself. If Error is set instead, the getter throws and r is never
                // reached.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Carries the outcome of an AddWorkGroup call and has the same shape as the other Add, Edit
    /// and Remove arguments: a single Result read from index 0.
    /// </summary>
    public class AddWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            // The array is stored without any check. A null or empty array fails only later, when
            // Result is read and the base checks pass, with a NullReferenceException or an
            // IndexOutOfRangeException.
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // An element of another type at index 0 throws an InvalidCastException. A null
                // element comes back as null, so callers should check for null before reading
                // IsSucceeded.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Carries the outcome of an AddWorkGroupCalendar call, which links a calendar to a work group,
    /// as a single Result.
    /// </summary>
    public class AddWorkGroupCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddWorkGroupCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an AddWorkGroupProfile call as a single Result.
    /// </summary>
    public class AddWorkGroupProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddWorkGroupProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an EditCalendar call. As with the Add arguments, a failure on the
    /// server side is visible only through the fields of the returned Result.
    /// </summary>
    public class EditCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an EditWorkGroup call as a single Result.
    /// </summary>
    public class EditWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an EditWorkGroupCalendar call as a single Result.
    /// </summary>
    public class EditWorkGroupCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditWorkGroupCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an EditWorkGroupProfile call as a single Result.
    /// </summary>
    public class EditWorkGroupProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditWorkGroupProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// GetAuthorizedCalendars returns an ObservableCollection of CalendarInfo. Because it raises
    /// change notifications, it can be bound to a list control directly, and later additions or
    /// removals then show up in the control.
    /// </summary>
    public class GetAuthorizedCalendarsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedCalendarsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<CalendarInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Each read casts the same stored element, so reading Result twice yields the same
                // collection object. Changes made through one reference are seen through the
                // other.
                return ((System.Collections.ObjectModel.ObservableCollection<CalendarInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetAuthorizedWorkGroups yields the same element type, WorkGroupInfo, as GetWorkGroups
    /// further down. Only the operation that filled the list differs, so the same display code can
    /// serve both.
    /// </summary>
    public class GetAuthorizedWorkGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedWorkGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetCalendar returns a single Calendar rather than a list. The handler therefore gets one
    /// object, which is null if index 0 held null.
    /// </summary>
    public class GetCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Calendar Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Calendar)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetCurrentLaws shares its element type, LawData, with GetWorkGroupProfileLawValues, so code
    /// that shows law values can take either result.
    /// </summary>
    public class GetCurrentLawsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCurrentLawsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<LawData> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<LawData>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetUserTemporaryWorkGroups returns a collection of UserTemporaryWorkGroup rows, which are
    /// what the Add and Remove temporary-group operations change.
    /// </summary>
    public class GetUserTemporaryWorkGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserTemporaryWorkGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupCalendars returns the calendar links of work groups as WorkGroupCalendar items.
    /// </summary>
    public class GetWorkGroupCalendarsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupCalendarsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupInfo returns WorkGroupNameID items, not WorkGroupInfo. Code that handles the
    /// results of GetWorkGroups cannot take this list without mapping it.
    /// </summary>
    public class GetWorkGroupInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupProfile returns a single LawProfile object rather than a collection.
    /// </summary>
    public class GetWorkGroupProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public LawProfile Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LawProfile)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Carries LawData items, the same type as GetCurrentLaws, but for one work group's profile.
    /// </summary>
    public class GetWorkGroupProfileLawValuesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupProfileLawValuesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<LawData> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<LawData>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupProfiles returns a collection of WorkGroupProfile items.
    /// </summary>
    public class GetWorkGroupProfilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupProfilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroupUserCount returns a collection of WorkGroupUserCount items rather than a single
    /// number.
    /// </summary>
    public class GetWorkGroupUserCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupUserCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkGroups returns WorkGroupInfo items, like GetAuthorizedWorkGroups above.
    /// </summary>
    public class GetWorkGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Carries the outcome of a RemoveCalendar call as a single Result. The same rule holds here:
    /// read IsSucceeded from the Result, because this getter throws only on Error or cancellation.
    /// </summary>
    public class RemoveCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// The class name is used exactly as written. It must match the name the service proxy uses
    /// when it builds the arguments for this remove call.
    /// </summary>
    public class RemoveUserTemporaryWorkGrouCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserTemporaryWorkGrouCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of a RemoveWorkGroup call as a single Result.
    /// </summary>
    public class RemoveWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of a RemoveWorkGroupCalendar call as a single Result.
    /// </summary>
    public class RemoveWorkGroupCalendarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveWorkGroupCalendarCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of a RemoveWorkGroupProfile call as a single Result.
    /// </summary>
    public class RemoveWorkGroupProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveWorkGroupProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Carries the outcome of an UpdateWorkGroupStatus call as a single Result.
    /// </summary>
    public class UpdateWorkGroupStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateWorkGroupStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // As in every class here, the return value is taken from index 0 after the base
                // checks. An array built with the return value anywhere else would give the wrong
                // object or an InvalidCastException.
                return ((Result)(this.results[0]));
            }
        }
    }
}
