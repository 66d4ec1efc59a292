// The XxxCompletedEventArgs of the UserServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.UserServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Delivers the outcome of AddAccessTemplate to its completion handler as a single Result,
    /// taken from the first slot of the array the constructor receives.
    /// </summary>
    public class AddAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Kept as the array reference passed in, not a copy; its length is never checked, so
        /// reading Result against an empty array throws IndexOutOfRangeException once the error
        /// checks have passed.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The exception, the cancelled flag and the caller's userState are handed to
        /// AsyncCompletedEventArgs, which exposes them as Error, Cancelled and UserState; only the
        /// results array is stored here.
        /// </summary>
        public AddAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Throws a TargetInvocationException wrapping Error when the call failed, or an
                // InvalidOperationException when it was cancelled, so the array is read only after
                // a successful completion.
                this.RaiseExceptionIfNecessary();
                // Inside a cast the name Result is resolved as a type, not as this property, and
                // the lookup runs through UserServiceReference and its enclosing namespaces, so
                // the sibling TrafficServiceReference.Result is not the type used here.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes AddEmploymentHistories; despite the plural operation name, the value is one Result
    /// rather than a collection like the ones AddUser and EditUser expose.
    /// </summary>
    public class AddEmploymentHistoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddEmploymentHistoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Because this throws on failure or cancellation, a handler that reads Result
                // without first checking e.Error and e.Cancelled turns a server fault into an
                // exception raised inside the handler itself.
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes AddEmploymentHistory with one Result, the same shape as the batch variant above,
    /// so handlers for both can share code that reads a single outcome.
    /// </summary>
    public class AddEmploymentHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddEmploymentHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes AddUser; the value is an ObservableCollection&lt;Result&gt;, so a handler gets a
    /// list of outcomes to walk through instead of one object to test.
    /// </summary>
    public class AddUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// The results array is kept untouched and only read when Result is accessed, not when
        /// these event args are built.
        /// </summary>
        public AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Result> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null in slot 0 casts to a null collection, not an empty one, so iterating it
                // throws NullReferenceException; an element of any other type throws
                // InvalidCastException here.
                return ((ObservableCollection<Result>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes AddUserLawProfile with a single Result read from slot 0.
    /// </summary>
    public class AddUserLawProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddUserLawProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes AddUserWorkGroup with a single Result read from slot 0.
    /// </summary>
    public class AddUserWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddUserWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes AdvanceSearchUser with an ObservableCollection&lt;UserInfo&gt;, the same type
    /// returned by GetOperatorInfosByRoleID, GetUsersByWorkGroupID and GetUsersByWorkGroupIDs, so
    /// one list-handling routine can serve all four.
    /// </summary>
    public class AdvanceSearchUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AdvanceSearchUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The collection is returned as stored in the array, so a handler that adds or
                // removes items changes the same instance that any later read of Result returns.
                return ((ObservableCollection<UserInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes ChangeUserOrganization with a single Result.
    /// </summary>
    public class ChangeUserOrganizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ChangeUserOrganizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditAccessTemplate with a single Result, the same shape as AddAccessTemplate and
    /// RemoveAccessTemplate.
    /// </summary>
    public class EditAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditEmploymentHistory with a single Result.
    /// </summary>
    public class EditEmploymentHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditEmploymentHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditEmploymentHistoryExpireDate with the same single Result as
    /// EditEmploymentHistory, but as a distinct args type, so a handler typed for one event cannot
    /// take the other's args.
    /// </summary>
    public class EditEmploymentHistoryExpireDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditEmploymentHistoryExpireDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditUser; like AddUser, the value is an ObservableCollection&lt;Result&gt;, so
    /// code shared between the add and edit paths can process both replies the same way.
    /// </summary>
    public class EditUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Result> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // For a cancelled call RaiseExceptionIfNecessary throws before this cast, so a
                // cancelled edit never hands back a collection at all.
                return ((ObservableCollection<Result>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes EditUserDeleted with a single Result.
    /// </summary>
    public class EditUserDeletedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditUserDeletedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditUserLawProfile with a single Result.
    /// </summary>
    public class EditUserLawProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditUserLawProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes EditUserWorkGroup with a single Result.
    /// </summary>
    public class EditUserWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditUserWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes GetAccessTemplate with one AccessTemplate instead of a Result, so there is no
    /// Result wrapper here; a failed or cancelled call shows up only through Error and Cancelled.
    /// </summary>
    public class GetAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// RaiseExceptionIfNecessary runs on each read of this property, not once, so on a failed
        /// call every access throws again rather than returning a cached value.
        /// </summary>
        public AccessTemplate Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AccessTemplate)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetAccessTemplateInfos with an ObservableCollection&lt;AccessTemplateInfo&gt;, the
    /// same type GetAuthorizedAccessTemplate returns.
    /// </summary>
    public class GetAccessTemplateInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAccessTemplateInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<AccessTemplateInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<AccessTemplateInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetAccessTemplateUserCounts with an
    /// ObservableCollection&lt;AccessTemplateUserCount&gt;.
    /// </summary>
    public class GetAccessTemplateUserCountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAccessTemplateUserCountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<AccessTemplateUserCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<AccessTemplateUserCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetAccesses with an ObservableCollection&lt;Access&gt;.
    /// </summary>
    public class GetAccessesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAccessesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<Access> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<Access>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetAuthorizedAccessTemplate; despite the singular name the value is a collection
    /// of AccessTemplateInfo, not one AccessTemplate as GetAccessTemplate returns.
    /// </summary>
    public class GetAuthorizedAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<AccessTemplateInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<AccessTemplateInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetOperatorCount with an ObservableCollection&lt;OperatorCount&gt;, a list rather
    /// than a single number.
    /// </summary>
    public class GetOperatorCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOperatorCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<OperatorCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<OperatorCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetOperatorInfosByRoleID with an ObservableCollection&lt;UserInfo&gt;.
    /// </summary>
    public class GetOperatorInfosByRoleIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOperatorInfosByRoleIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetOperatorTargets with an ObservableCollection&lt;int&gt;; the integers carry no
    /// type of their own here, so their meaning comes from the service contract.
    /// </summary>
    public class GetOperatorTargetsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOperatorTargetsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<int> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // ObservableCollection<int> is a reference type, so a null slot casts to null
                // without error; only an element of another type throws InvalidCastException.
                return ((ObservableCollection<int>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUser with one User object.
    /// </summary>
    public class GetUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public User Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserAccessProfile with an ObservableCollection&lt;UserAccessProfile&gt;.
    /// </summary>
    public class GetUserAccessProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserAccessProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserAccessProfile> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserAccessProfile>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserByPersonelCode with one User, the same type GetUser returns, so both
    /// lookups can feed the same display code.
    /// </summary>
    public class GetUserByPersonelCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserByPersonelCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public User Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserCardex with a UserProfile, the same type GetUserProfile returns.
    /// </summary>
    public class GetUserCardexCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserCardexCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserProfile Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserProfile)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserEmploymentHistories with an ObservableCollection&lt;EmploymentHistory&gt;.
    /// </summary>
    public class GetUserEmploymentHistoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserEmploymentHistoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<EmploymentHistory> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<EmploymentHistory>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserEmployments with an ObservableCollection&lt;UserEmployment&gt;, a type
    /// distinct from EmploymentHistory.
    /// </summary>
    public class GetUserEmploymentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserEmploymentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserEmployment> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserEmployment>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserIdentity with one UserIdentity.
    /// </summary>
    public class GetUserIdentityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserIdentityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserIdentity Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserIdentity)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserInfoByPersonelCode with a UserInfo rather than the User that
    /// GetUserByPersonelCode returns.
    /// </summary>
    public class GetUserInfoByPersonelCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserInfoByPersonelCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserInfo)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserInfoByUserID with one UserInfo.
    /// </summary>
    public class GetUserInfoByUserIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserInfoByUserIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserInfo)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserLawProfiles with an ObservableCollection&lt;UserLawProfile&gt;.
    /// </summary>
    public class GetUserLawProfilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserLawProfilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserLawProfile> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserLawProfile>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserProfile with one UserProfile.
    /// </summary>
    public class GetUserProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserProfile Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserProfile)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserProfileLaw with one LawProfile, not a UserLawProfile of the kind
    /// GetUserLawProfiles lists.
    /// </summary>
    public class GetUserProfileLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserProfileLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes GetUserProfileLawValues with an ObservableCollection&lt;LawData&gt;.
    /// </summary>
    public class GetUserProfileLawValuesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserProfileLawValuesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<LawData> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<LawData>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserSummaries with an ObservableCollection&lt;UserSummary&gt;; GetUserSummary
    /// below returns a single UserSummary of the same type.
    /// </summary>
    public class GetUserSummariesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserSummariesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserSummary> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserSummary>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserSummary with one UserSummary.
    /// </summary>
    public class GetUserSummaryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserSummaryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserSummary Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserSummary)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUserWorkGroups with an ObservableCollection&lt;UserWorkGroup&gt;.
    /// </summary>
    public class GetUserWorkGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserWorkGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserWorkGroup> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserWorkGroup>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUsersByWorkGroupID with an ObservableCollection&lt;UserInfo&gt;.
    /// </summary>
    public class GetUsersByWorkGroupIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUsersByWorkGroupIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes GetUsersByWorkGroupIDs with an ObservableCollection&lt;UserInfo&gt;, the same
    /// result type as the single-ID lookup above.
    /// </summary>
    public class GetUsersByWorkGroupIDsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUsersByWorkGroupIDsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObservableCollection<UserInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObservableCollection<UserInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes ImportUsersBaseInfos with one Result for the whole import, unlike AddUser's
    /// collection of Results.
    /// </summary>
    public class ImportUsersBaseInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ImportUsersBaseInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RecoverUser with a single Result.
    /// </summary>
    public class RecoverUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RecoverUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveAccessTemplate with a single Result.
    /// </summary>
    public class RemoveAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveEmploymentHistory with a single Result.
    /// </summary>
    public class RemoveEmploymentHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveEmploymentHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveUser with a single Result; RemoveUserFromDB below is a separate operation
    /// with its own args type.
    /// </summary>
    public class RemoveUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveUserFromDB with a single Result.
    /// </summary>
    public class RemoveUserFromDBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserFromDBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveUserLawProfile with a single Result.
    /// </summary>
    public class RemoveUserLawProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserLawProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes RemoveUserWorkGroup with a single Result.
    /// </summary>
    public class RemoveUserWorkGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveUserWorkGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes ResetPassword with a single Result.
    /// </summary>
    public class ResetPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResetPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes SignIn with a single Result; when the call fails or is cancelled, reading it
    /// throws, so a sign-in handler has to check Error before treating the reply as an answer.
    /// </summary>
    public class SignInCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public SignInCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // For a cancelled call this throws InvalidOperationException rather than returning
                // null, so a handler cannot tell cancellation from a reply by testing the value
                // for null.
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completes UpdatePassword with a single Result.
    /// </summary>
    public class UpdatePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdatePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes UpdateStatus with a single Result.
    /// </summary>
    public class UpdateStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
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
    /// Completes UpdateUserRoleAndAccessTemplate; one Result is returned for the combined
    /// operation.
    /// </summary>
    public class UpdateUserRoleAndAccessTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateUserRoleAndAccessTemplateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Same single-slot read as every class here: only slot 0 is used, and any further
                // entries in the array are ignored.
                return ((Result)(this.results[0]));
            }
        }
    }
}
