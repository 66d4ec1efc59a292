/*
 * Client-side calls for employment histories, user work groups and law profiles, each offered in
 * two forms on one ClientBase-derived client. The explicit Begin/End interface members pass their
 * arguments straight to the WCF channel. The public *Async methods pack their arguments into an
 * object array and hand it to ClientBase.InvokeAsync, together with three cached delegates.
 * InvokeAsync calls the OnBegin* helper, which casts the array back by index and calls the
 * interface Begin member; when the call ends, the OnEnd* helper wraps the single return value in a
 * one-element array, and the On*Completed callback raises a typed Completed event with it. The
 * array order written in each *Async method must match the indices read in its OnBegin* helper.
 */
namespace Minolin.Time.Silverlight.General.UserServiceReference {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Browser;
    using Solmevel.Silverlight.Localization;
    using Solmevel.Silverlight.Controls;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Minolin.Silverlight.Framework;
    using Solmevel.Silverlight;
    

    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {

        /// <summary>
        /// Explicit interface member, reachable only through a UserService reference, which is why
        /// the OnBegin* helpers cast this to UserService. The EditorBrowsable Advanced attribute
        /// hides it from default IntelliSense listings, so callers see AddEmploymentHistoriesAsync
        /// first. The callback and asyncState pass through untouched, and the returned IAsyncResult
        /// must later go to EndAddEmploymentHistories.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddEmploymentHistories(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.AsyncCallback callback, object asyncState) {
            // base.Channel is the typed channel ClientBase builds for UserService; the token, the
            // EmploymentHistory and the whole userIDs collection go out in one request.
            return base.Channel.BeginAddEmploymentHistories(token, employment, userIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of the pair: pass it the IAsyncResult from BeginAddEmploymentHistories.
        /// A communication or service fault is thrown from here rather than returned as a value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndAddEmploymentHistories(System.IAsyncResult result) {
            return base.Channel.EndAddEmploymentHistories(result);
        }
        
        /// <summary>
        /// BeginOperationDelegate target invoked by ClientBase.InvokeAsync. inValues is the array
        /// built in AddEmploymentHistoriesAsync, so index 0 is the token, 1 the EmploymentHistory
        /// and 2 the user ID collection; reordering either side makes these casts throw
        /// InvalidCastException before anything is sent.
        /// </summary>
        private System.IAsyncResult OnBeginAddEmploymentHistories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Reference-type casts accept null, so a null token, employment or userIDs reaches the
            // channel as null instead of failing here.
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment = ((Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> userIDs = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            // The cast to UserService is needed to reach the explicit interface member, so both
            // the event-based and the Begin/End paths share a single route into base.Channel.
            return ((UserService)(this)).BeginAddEmploymentHistories(token, employment, userIDs, callback, asyncState);
        }
        
        /// <summary>
        /// EndOperationDelegate target, called by ClientBase once the channel signals completion.
        /// The returned array becomes InvokeAsyncCompletedEventArgs.Results, so index 0 holds the
        /// Result that AddEmploymentHistoriesCompletedEventArgs receives. If
        /// EndAddEmploymentHistories throws, the array is never built and ClientBase reports the
        /// exception as the event's Error instead.
        /// </summary>
        private object[] OnEndAddEmploymentHistories(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndAddEmploymentHistories(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// SendOrPostCallback that ClientBase posts through the asynchronous operation it creates
        /// in InvokeAsync, so it runs on the synchronization context that was current when
        /// AddEmploymentHistoriesAsync was called; in Silverlight that is usually the UI thread.
        /// </summary>
        private void OnAddEmploymentHistoriesCompleted(object state) {
            // With no subscriber, the result and any error are dropped without notice; attach the
            // handler before calling the Async method, because the call may complete at any time
            // afterwards.
            if ((this.AddEmploymentHistoriesCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase passes to every
                // completion callback; the cast holds as long as this method is only wired through
                // InvokeAsync.
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the typed args, so handlers
                // read the Result without casting the raw object array.
                this.AddEmploymentHistoriesCompleted(this, new AddEmploymentHistoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes null as userState, so handlers cannot tell overlapping
        /// calls apart by UserState.
        /// </summary>
        public void AddEmploymentHistoriesAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, System.Collections.ObjectModel.ObservableCollection<int> userIDs) {
            this.AddEmploymentHistoriesAsync(token, employment, userIDs, null);
        }
        
        /// <summary>
        /// Event-based entry point. It returns at once, and the outcome arrives only through
        /// AddEmploymentHistoriesCompleted. Several calls may be in flight together, sharing the
        /// same cached delegates; pass a distinct userState to match each completion to its
        /// request.
        /// </summary>
        public void AddEmploymentHistoriesAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, System.Collections.ObjectModel.ObservableCollection<int> userIDs, object userState) {
            // The three delegates are created on the first call and reused afterwards, so later
            // calls only allocate the argument array.
            if ((this.onBeginAddEmploymentHistoriesDelegate == null)) {
                this.onBeginAddEmploymentHistoriesDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginAddEmploymentHistories);
            }
            if ((this.onEndAddEmploymentHistoriesDelegate == null)) {
                this.onEndAddEmploymentHistoriesDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndAddEmploymentHistories);
            }
            if ((this.onAddEmploymentHistoriesCompletedDelegate == null)) {
                this.onAddEmploymentHistoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddEmploymentHistoriesCompleted);
            }
            // The element order here defines the indices OnBeginAddEmploymentHistories reads:
            // token at 0, employment at 1, userIDs at 2. userState is attached to the operation
            // and comes back in the completed event.
            base.InvokeAsync(this.onBeginAddEmploymentHistoriesDelegate, new object[] {
                        token,
                        employment,
                        userIDs}, this.onEndAddEmploymentHistoriesDelegate, this.onAddEmploymentHistoriesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member for editing one employment history. Besides the new
        /// EmploymentHistory, it carries the user ID and the old start date, passed unchanged to
        /// the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditEmploymentHistory(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, int userID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditEmploymentHistory(token, employment, userID, oldStartDate, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginEditEmploymentHistory; pass it the IAsyncResult from that call.
        /// The Result it returns is what EditEmploymentHistoryCompletedEventArgs exposes later.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndEditEmploymentHistory(System.IAsyncResult result) {
            return base.Channel.EndEditEmploymentHistory(result);
        }
        
        /// <summary>
        /// Unpacks four values in the order EditEmploymentHistoryAsync wrote them. Indices 2 and 3
        /// are unboxed value types, so each element must be exactly a boxed int or a boxed
        /// DateTime: a boxed long at index 2, or null at either index, throws instead of
        /// converting.
        /// </summary>
        private System.IAsyncResult OnBeginEditEmploymentHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment = ((Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory)(inValues[1]));
            int userID = ((int)(inValues[2]));
            System.DateTime oldStartDate = ((System.DateTime)(inValues[3]));
            return ((UserService)(this)).BeginEditEmploymentHistory(token, employment, userID, oldStartDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single Result so that ClientBase sees every operation's return in the same
        /// object[] form; the event args take it from index 0.
        /// </summary>
        private object[] OnEndEditEmploymentHistory(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndEditEmploymentHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context like the other completion callbacks; with
        /// no EditEmploymentHistoryCompleted subscriber, nothing is reported.
        /// </summary>
        private void OnEditEmploymentHistoryCompleted(object state) {
            if ((this.EditEmploymentHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditEmploymentHistoryCompleted(this, new EditEmploymentHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so the completed event carries no request marker.
        /// </summary>
        public void EditEmploymentHistoryAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, int userID, System.DateTime oldStartDate) {
            this.EditEmploymentHistoryAsync(token, employment, userID, oldStartDate, null);
        }
        
        /// <summary>
        /// Same lazy-delegate pattern as AddEmploymentHistoriesAsync, but with its own three cached
        /// delegates, so completions of different operations never cross.
        /// </summary>
        public void EditEmploymentHistoryAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.EmploymentHistory employment, int userID, System.DateTime oldStartDate, object userState) {
            if ((this.onBeginEditEmploymentHistoryDelegate == null)) {
                this.onBeginEditEmploymentHistoryDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditEmploymentHistory);
            }
            if ((this.onEndEditEmploymentHistoryDelegate == null)) {
                this.onEndEditEmploymentHistoryDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditEmploymentHistory);
            }
            if ((this.onEditEmploymentHistoryCompletedDelegate == null)) {
                this.onEditEmploymentHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditEmploymentHistoryCompleted);
            }
            // userID and oldStartDate are boxed here and unboxed in OnBeginEditEmploymentHistory.
            // For example, userID 42 becomes a boxed int that unboxes cleanly at index 2, but
            // adding or moving an element here without changing the reader breaks those casts.
            base.InvokeAsync(this.onBeginEditEmploymentHistoryDelegate, new object[] {
                        token,
                        employment,
                        userID,
                        oldStartDate}, this.onEndEditEmploymentHistoryDelegate, this.onEditEmploymentHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member for removing an employment history. Its parameter order is token,
        /// startDate, userID, the reverse of the edit operations, where userID comes before the
        /// date.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveEmploymentHistory(byte[] token, System.DateTime startDate, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveEmploymentHistory(token, startDate, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginRemoveEmploymentHistory, returning the service's Result for the
        /// removal or throwing its fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndRemoveEmploymentHistory(System.IAsyncResult result) {
            return base.Channel.EndRemoveEmploymentHistory(result);
        }
        
        /// <summary>
        /// Reads startDate from index 1 and userID from index 2, matching
        /// RemoveEmploymentHistoryAsync. If they were swapped in only one place, a boxed DateTime
        /// would be unboxed as int and throw InvalidCastException before any request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveEmploymentHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.DateTime startDate = ((System.DateTime)(inValues[1]));
            int userID = ((int)(inValues[2]));
            return ((UserService)(this)).BeginRemoveEmploymentHistory(token, startDate, userID, callback, asyncState);
        }
        
        /// <summary>
        /// As in the other End helpers, a thrown exception skips the array and shows up as Error in
        /// RemoveEmploymentHistoryCompleted.
        /// </summary>
        private object[] OnEndRemoveEmploymentHistory(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndRemoveEmploymentHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises RemoveEmploymentHistoryCompleted with the typed args, and only when a handler is
        /// attached.
        /// </summary>
        private void OnRemoveEmploymentHistoryCompleted(object state) {
            if ((this.RemoveEmploymentHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveEmploymentHistoryCompleted(this, new RemoveEmploymentHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void RemoveEmploymentHistoryAsync(byte[] token, System.DateTime startDate, int userID) {
            this.RemoveEmploymentHistoryAsync(token, startDate, userID, null);
        }
        
        /// <summary>
        /// Starts the removal without blocking; the three delegates are created on the first call
        /// and reused afterwards.
        /// </summary>
        public void RemoveEmploymentHistoryAsync(byte[] token, System.DateTime startDate, int userID, object userState) {
            if ((this.onBeginRemoveEmploymentHistoryDelegate == null)) {
                this.onBeginRemoveEmploymentHistoryDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveEmploymentHistory);
            }
            if ((this.onEndRemoveEmploymentHistoryDelegate == null)) {
                this.onEndRemoveEmploymentHistoryDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveEmploymentHistory);
            }
            if ((this.onRemoveEmploymentHistoryCompletedDelegate == null)) {
                this.onRemoveEmploymentHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveEmploymentHistoryCompleted);
            }
            // The order token, startDate, userID is what OnBeginRemoveEmploymentHistory depends on
            // when it reads indices 0 to 2.
            base.InvokeAsync(this.onBeginRemoveEmploymentHistoryDelegate, new object[] {
                        token,
                        startDate,
                        userID}, this.onEndRemoveEmploymentHistoryDelegate, this.onRemoveEmploymentHistoryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member that changes only the expire date of the employment history
        /// identified by userID and oldStartDate. expireDate is nullable, so null is an accepted
        /// value and is passed to the channel as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditEmploymentHistoryExpireDate(byte[] token, int userID, System.DateTime oldStartDate, System.Nullable<System.DateTime> expireDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditEmploymentHistoryExpireDate(token, userID, oldStartDate, expireDate, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginEditEmploymentHistoryExpireDate, returning the service's Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndEditEmploymentHistoryExpireDate(System.IAsyncResult result) {
            return base.Channel.EndEditEmploymentHistoryExpireDate(result);
        }
        
        /// <summary>
        /// Index 3 may be null. Boxing a DateTime? without a value gives a null reference, and
        /// unboxing null to Nullable&lt;DateTime&gt; gives an empty nullable rather than throwing,
        /// so a null expireDate round-trips; a boxed DateTime unboxes to a nullable with HasValue
        /// true.
        /// </summary>
        private System.IAsyncResult OnBeginEditEmploymentHistoryExpireDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime oldStartDate = ((System.DateTime)(inValues[2]));
            System.Nullable<System.DateTime> expireDate = ((System.Nullable<System.DateTime>)(inValues[3]));
            return ((UserService)(this)).BeginEditEmploymentHistoryExpireDate(token, userID, oldStartDate, expireDate, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result as the single element the event args read from index 0.
        /// </summary>
        private object[] OnEndEditEmploymentHistoryExpireDate(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndEditEmploymentHistoryExpireDate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the expire-date change; nothing is raised without subscribers.
        /// </summary>
        private void OnEditEmploymentHistoryExpireDateCompleted(object state) {
            if ((this.EditEmploymentHistoryExpireDateCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditEmploymentHistoryExpireDateCompleted(this, new EditEmploymentHistoryExpireDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState; expireDate may itself be null here.
        /// </summary>
        public void EditEmploymentHistoryExpireDateAsync(byte[] token, int userID, System.DateTime oldStartDate, System.Nullable<System.DateTime> expireDate) {
            this.EditEmploymentHistoryExpireDateAsync(token, userID, oldStartDate, expireDate, null);
        }
        
        /// <summary>
        /// Event-based entry point for the expire-date change, with its own cached delegates.
        /// </summary>
        public void EditEmploymentHistoryExpireDateAsync(byte[] token, int userID, System.DateTime oldStartDate, System.Nullable<System.DateTime> expireDate, object userState) {
            if ((this.onBeginEditEmploymentHistoryExpireDateDelegate == null)) {
                this.onBeginEditEmploymentHistoryExpireDateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditEmploymentHistoryExpireDate);
            }
            if ((this.onEndEditEmploymentHistoryExpireDateDelegate == null)) {
                this.onEndEditEmploymentHistoryExpireDateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditEmploymentHistoryExpireDate);
            }
            if ((this.onEditEmploymentHistoryExpireDateCompletedDelegate == null)) {
                this.onEditEmploymentHistoryExpireDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditEmploymentHistoryExpireDateCompleted);
            }
            // The order here is token, userID, oldStartDate, expireDate, which differs from
            // EditEmploymentHistoryAsync, where the user ID follows the employment object.
            base.InvokeAsync(this.onBeginEditEmploymentHistoryExpireDateDelegate, new object[] {
                        token,
                        userID,
                        oldStartDate,
                        expireDate}, this.onEndEditEmploymentHistoryExpireDateDelegate, this.onEditEmploymentHistoryExpireDateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member that reads employments by workGroupID; it is the only operation
        /// here keyed on a work group rather than a user.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserEmployments(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserEmployments(token, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// Unlike the add, edit and remove operations, this returns an ObservableCollection of
        /// UserEmployment instead of a Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserEmployment> UserService.EndGetUserEmployments(System.IAsyncResult result) {
            return base.Channel.EndGetUserEmployments(result);
        }
        
        /// <summary>
        /// Reads the token and the boxed workGroupID from the two-element array
        /// GetUserEmploymentsAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserEmployments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUserEmployments(token, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// The whole collection becomes the single element of Results, which
        /// GetUserEmploymentsCompletedEventArgs reads from index 0.
        /// </summary>
        private object[] OnEndGetUserEmployments(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserEmployment> retVal = ((UserService)(this)).EndGetUserEmployments(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context, so a handler started from the UI thread can bind the
        /// returned collection to controls directly.
        /// </summary>
        private void OnGetUserEmploymentsCompleted(object state) {
            if ((this.GetUserEmploymentsCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserEmploymentsCompleted(this, new GetUserEmploymentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetUserEmploymentsAsync(byte[] token, int workGroupID) {
            this.GetUserEmploymentsAsync(token, workGroupID, null);
        }
        
        /// <summary>
        /// Event-based entry point for reading employments; the delegates are cached on the first
        /// call.
        /// </summary>
        public void GetUserEmploymentsAsync(byte[] token, int workGroupID, object userState) {
            if ((this.onBeginGetUserEmploymentsDelegate == null)) {
                this.onBeginGetUserEmploymentsDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserEmployments);
            }
            if ((this.onEndGetUserEmploymentsDelegate == null)) {
                this.onEndGetUserEmploymentsDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserEmployments);
            }
            if ((this.onGetUserEmploymentsCompletedDelegate == null)) {
                this.onGetUserEmploymentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserEmploymentsCompleted);
            }
            // Two elements, token then workGroupID, matching the indices in
            // OnBeginGetUserEmployments.
            base.InvokeAsync(this.onBeginGetUserEmploymentsDelegate, new object[] {
                        token,
                        workGroupID}, this.onEndGetUserEmploymentsDelegate, this.onGetUserEmploymentsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member that reads the work groups of one user by userID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserWorkGroups(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserWorkGroups(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns an ObservableCollection of UserWorkGroup, which becomes the completed event's
        /// result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup> UserService.EndGetUserWorkGroups(System.IAsyncResult result) {
            return base.Channel.EndGetUserWorkGroups(result);
        }
        
        /// <summary>
        /// Index 1 must be a boxed int; any other boxed numeric type throws on unboxing.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserWorkGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUserWorkGroups(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the collection in a one-element array for ClientBase.
        /// </summary>
        private object[] OnEndGetUserWorkGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup> retVal = ((UserService)(this)).EndGetUserWorkGroups(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserWorkGroupsCompleted only when a handler is attached.
        /// </summary>
        private void OnGetUserWorkGroupsCompleted(object state) {
            if ((this.GetUserWorkGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserWorkGroupsCompleted(this, new GetUserWorkGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetUserWorkGroupsAsync(byte[] token, int userID) {
            this.GetUserWorkGroupsAsync(token, userID, null);
        }
        
        /// <summary>
        /// Event-based entry point; shares no delegates with GetUserEmploymentsAsync, even though
        /// both take a token and an int.
        /// </summary>
        public void GetUserWorkGroupsAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetUserWorkGroupsDelegate == null)) {
                this.onBeginGetUserWorkGroupsDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserWorkGroups);
            }
            if ((this.onEndGetUserWorkGroupsDelegate == null)) {
                this.onEndGetUserWorkGroupsDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserWorkGroups);
            }
            if ((this.onGetUserWorkGroupsCompletedDelegate == null)) {
                this.onGetUserWorkGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserWorkGroupsCompleted);
            }
            // Order: token, then userID.
            base.InvokeAsync(this.onBeginGetUserWorkGroupsDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserWorkGroupsDelegate, this.onGetUserWorkGroupsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member that adds a UserWorkGroup for a user. isChangeUserShift is a plain
        /// flag passed through without any handling on this side.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddUserWorkGroup(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUserWorkGroup(token, userWorkGroup, userID, isChangeUserShift, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginAddUserWorkGroup, returning the service's Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndAddUserWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndAddUserWorkGroup(result);
        }
        
        /// <summary>
        /// Index 3 is unboxed as bool, so the array must hold a boxed bool there, never null.
        /// </summary>
        private System.IAsyncResult OnBeginAddUserWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup = ((Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup)(inValues[1]));
            int userID = ((int)(inValues[2]));
            bool isChangeUserShift = ((bool)(inValues[3]));
            return ((UserService)(this)).BeginAddUserWorkGroup(token, userWorkGroup, userID, isChangeUserShift, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result for AddUserWorkGroupCompletedEventArgs at index 0.
        /// </summary>
        private object[] OnEndAddUserWorkGroup(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndAddUserWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback; nothing is raised without subscribers.
        /// </summary>
        private void OnAddUserWorkGroupCompleted(object state) {
            if ((this.AddUserWorkGroupCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddUserWorkGroupCompleted(this, new AddUserWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void AddUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift) {
            this.AddUserWorkGroupAsync(token, userWorkGroup, userID, isChangeUserShift, null);
        }
        
        /// <summary>
        /// Event-based entry point for adding a work group.
        /// </summary>
        public void AddUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift, object userState) {
            if ((this.onBeginAddUserWorkGroupDelegate == null)) {
                this.onBeginAddUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginAddUserWorkGroup);
            }
            if ((this.onEndAddUserWorkGroupDelegate == null)) {
                this.onEndAddUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndAddUserWorkGroup);
            }
            if ((this.onAddUserWorkGroupCompletedDelegate == null)) {
                this.onAddUserWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserWorkGroupCompleted);
            }
            // Order: token, userWorkGroup, userID, isChangeUserShift.
            base.InvokeAsync(this.onBeginAddUserWorkGroupDelegate, new object[] {
                        token,
                        userWorkGroup,
                        userID,
                        isChangeUserShift}, this.onEndAddUserWorkGroupDelegate, this.onAddUserWorkGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member for editing a user's work group. It takes five arguments, with
        /// oldStartDate placed before userID, unlike AddUserWorkGroup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditUserWorkGroup(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, System.DateTime oldStartDate, int userID, bool isChangeUserShift, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditUserWorkGroup(token, userWorkGroup, oldStartDate, userID, isChangeUserShift, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginEditUserWorkGroup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndEditUserWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndEditUserWorkGroup(result);
        }
        
        /// <summary>
        /// Reads five indices. Indices 2, 3 and 4 are a DateTime, an int and a bool, each unboxed
        /// exactly, so the order in EditUserWorkGroupAsync must match.
        /// </summary>
        private System.IAsyncResult OnBeginEditUserWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup = ((Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup)(inValues[1]));
            System.DateTime oldStartDate = ((System.DateTime)(inValues[2]));
            int userID = ((int)(inValues[3]));
            bool isChangeUserShift = ((bool)(inValues[4]));
            return ((UserService)(this)).BeginEditUserWorkGroup(token, userWorkGroup, oldStartDate, userID, isChangeUserShift, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result as the single element of Results.
        /// </summary>
        private object[] OnEndEditUserWorkGroup(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndEditUserWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises EditUserWorkGroupCompleted on the captured context when a handler is attached.
        /// </summary>
        private void OnEditUserWorkGroupCompleted(object state) {
            if ((this.EditUserWorkGroupCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditUserWorkGroupCompleted(this, new EditUserWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void EditUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, System.DateTime oldStartDate, int userID, bool isChangeUserShift) {
            this.EditUserWorkGroupAsync(token, userWorkGroup, oldStartDate, userID, isChangeUserShift, null);
        }
        
        /// <summary>
        /// Event-based entry point for editing a work group.
        /// </summary>
        public void EditUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, System.DateTime oldStartDate, int userID, bool isChangeUserShift, object userState) {
            if ((this.onBeginEditUserWorkGroupDelegate == null)) {
                this.onBeginEditUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditUserWorkGroup);
            }
            if ((this.onEndEditUserWorkGroupDelegate == null)) {
                this.onEndEditUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditUserWorkGroup);
            }
            if ((this.onEditUserWorkGroupCompletedDelegate == null)) {
                this.onEditUserWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditUserWorkGroupCompleted);
            }
            // Order: token, userWorkGroup, oldStartDate, userID, isChangeUserShift, matching
            // indices 0 to 4 in OnBeginEditUserWorkGroup.
            base.InvokeAsync(this.onBeginEditUserWorkGroupDelegate, new object[] {
                        token,
                        userWorkGroup,
                        oldStartDate,
                        userID,
                        isChangeUserShift}, this.onEndEditUserWorkGroupDelegate, this.onEditUserWorkGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member for removing a work group. Unlike RemoveEmploymentHistory, it
        /// identifies the entry by the whole UserWorkGroup object rather than by a start date.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveUserWorkGroup(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUserWorkGroup(token, userWorkGroup, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half of BeginRemoveUserWorkGroup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndRemoveUserWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndRemoveUserWorkGroup(result);
        }
        
        /// <summary>
        /// Index 1 is a reference cast, so a null UserWorkGroup is passed on as null; index 2 must
        /// be a boxed int.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveUserWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup = ((Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup)(inValues[1]));
            int userID = ((int)(inValues[2]));
            return ((UserService)(this)).BeginRemoveUserWorkGroup(token, userWorkGroup, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result for RemoveUserWorkGroupCompletedEventArgs.
        /// </summary>
        private object[] OnEndRemoveUserWorkGroup(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndRemoveUserWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback; nothing is raised without subscribers.
        /// </summary>
        private void OnRemoveUserWorkGroupCompleted(object state) {
            if ((this.RemoveUserWorkGroupCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUserWorkGroupCompleted(this, new RemoveUserWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void RemoveUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID) {
            this.RemoveUserWorkGroupAsync(token, userWorkGroup, userID, null);
        }
        
        /// <summary>
        /// Event-based entry point for removing a work group.
        /// </summary>
        public void RemoveUserWorkGroupAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.UserWorkGroup userWorkGroup, int userID, object userState) {
            if ((this.onBeginRemoveUserWorkGroupDelegate == null)) {
                this.onBeginRemoveUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveUserWorkGroup);
            }
            if ((this.onEndRemoveUserWorkGroupDelegate == null)) {
                this.onEndRemoveUserWorkGroupDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveUserWorkGroup);
            }
            if ((this.onRemoveUserWorkGroupCompletedDelegate == null)) {
                this.onRemoveUserWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserWorkGroupCompleted);
            }
            // Order: token, userWorkGroup, userID.
            base.InvokeAsync(this.onBeginRemoveUserWorkGroupDelegate, new object[] {
                        token,
                        userWorkGroup,
                        userID}, this.onEndRemoveUserWorkGroupDelegate, this.onRemoveUserWorkGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member that reads the law profiles of one user by userID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserLawProfiles(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserLawProfiles(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Completion half, returning an ObservableCollection of UserLawProfile, or throwing the
        /// service's fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserLawProfile> UserService.EndGetUserLawProfiles(System.IAsyncResult result) {
            return base.Channel.EndGetUserLawProfiles(result);
        }
        
        /// <summary>
        /// Unpacks the token and the boxed userID in the same two-element layout as the other
        /// per-user reads.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserLawProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUserLawProfiles(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the collection in a one-element array, the same form the other End helpers give
        /// ClientBase.
        /// </summary>
        private object[] OnEndGetUserLawProfiles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserLawProfile> retVal = ((UserService)(this)).EndGetUserLawProfiles(result);
            return new object[] {
                    retVal};
        }
    }
}
