/*
 * Wraps remote user-service operations in the event-based asynchronous pattern on top of
 * ClientBase. Each public ...Async method packs its arguments into an object array and hands
 * ClientBase.InvokeAsync three delegates, which it caches in fields. InvokeAsync calls the
 * OnBegin... delegate, which unpacks the array by position and calls the explicit UserService
 * Begin method, and that method forwards to the WCF channel. When the reply arrives, the OnEnd...
 * delegate calls the matching End method and wraps its return value in a one-element array. The
 * On...Completed callback then raises the operation's Completed event with that array, any error,
 * the cancel flag and the caller's user state.
 */
namespace Minolin.Time.Silverlight.General.UserServiceReference {
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
        
        /// <summary>
        /// Unpacks the array built by the seven-argument AdvanceSearchUserAsync. Each index must
        /// match the position where the value was placed, or a cast throws InvalidCastException
        /// before any request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginAdvanceSearchUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            SearchParameter parameter = ((SearchParameter)(inValues[1]));
            string keyWord = ((string)(inValues[2]));
            // A null in slot 3 unboxes to a Nullable<int> with no value, so the filter can be left
            // unset. A boxed 12 unboxes to 12.
            System.Nullable<int> workGroupID = ((System.Nullable<int>)(inValues[3]));
            System.Nullable<int> officeID = ((System.Nullable<int>)(inValues[4]));
            // The slot holds a boxed byte or null, because the Async method's parameter is
            // Nullable<byte>. A boxed int such as 3 would not unbox to Nullable<byte> and would
            // throw.
            System.Nullable<byte> organizationID = ((System.Nullable<byte>)(inValues[5]));
            // The cast to UserService reaches the interface's Begin method. The callback and
            // asyncState come from InvokeAsync, which uses them to learn when the request has
            // finished.
            return ((UserService)(this)).BeginAdvanceSearchUser(token, parameter, keyWord, workGroupID, officeID, organizationID, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the request completes. EndAdvanceSearchUser returns the user list or throws
        /// the call's exception, and InvokeAsync records a thrown exception as Error in the
        /// completion arguments.
        /// </summary>
        private object[] OnEndAdvanceSearchUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserInfo> retVal = ((UserService)(this)).EndAdvanceSearchUser(result);
            // The list is wrapped in a one-element array because InvokeAsync carries results as
            // object[]. The completed event args receive this same array as Results.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback through the synchronization context captured when the
        /// call started, so the handlers run on that context rather than on the channel's thread.
        /// </summary>
        private void OnAdvanceSearchUserCompleted(object state) {
            // When nothing has subscribed, the result is dropped without notice, including any
            // error.
            if ((this.AdvanceSearchUserCompleted != null)) {
                // The cast holds because this method is handed to InvokeAsync only as its
                // completion callback, and InvokeAsync passes an InvokeAsyncCompletedEventArgs.
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Results stays null when the End call threw, so handlers need to check Error
                // before reading the result.
                this.AdvanceSearchUserCompleted(this, new AdvanceSearchUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state. Concurrent AdvanceSearchUser calls started this way cannot be
        /// told apart by UserState in their completed events.
        /// </summary>
        public void AdvanceSearchUserAsync(byte[] token, SearchParameter parameter, string keyWord, System.Nullable<int> workGroupID, System.Nullable<int> officeID, System.Nullable<byte> organizationID) {
            this.AdvanceSearchUserAsync(token, parameter, keyWord, workGroupID, officeID, organizationID, null);
        }
        
        /// <summary>
        /// Returns immediately. The outcome arrives later only through the
        /// AdvanceSearchUserCompleted event.
        /// </summary>
        public void AdvanceSearchUserAsync(byte[] token, SearchParameter parameter, string keyWord, System.Nullable<int> workGroupID, System.Nullable<int> officeID, System.Nullable<byte> organizationID, object userState) {
            // The three delegates are built on the first call and reused by every later call on
            // this client instance.
            if ((this.onBeginAdvanceSearchUserDelegate == null)) {
                this.onBeginAdvanceSearchUserDelegate = new BeginOperationDelegate(this.OnBeginAdvanceSearchUser);
            }
            if ((this.onEndAdvanceSearchUserDelegate == null)) {
                this.onEndAdvanceSearchUserDelegate = new EndOperationDelegate(this.OnEndAdvanceSearchUser);
            }
            if ((this.onAdvanceSearchUserCompletedDelegate == null)) {
                this.onAdvanceSearchUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdvanceSearchUserCompleted);
            }
            // The order of this array defines the indexes that OnBeginAdvanceSearchUser reads, so
            // adding or reordering a parameter means changing both places. userState travels with
            // the operation and comes back as UserState.
            base.InvokeAsync(this.onBeginAdvanceSearchUserDelegate, new object[] {
                        token,
                        parameter,
                        keyWord,
                        workGroupID,
                        officeID,
                        organizationID}, this.onEndAdvanceSearchUserDelegate, this.onAdvanceSearchUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member, hidden from editor completion by
        /// EditorBrowsableState.Advanced. It is reachable only through a UserService reference,
        /// which is why the On... helpers cast this.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUsersByWorkGroupID(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            // Channel is the client's underlying proxy. The callback fires when the reply arrives
            // or the call fails.
            return base.Channel.BeginGetUsersByWorkGroupID(token, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult returned by the matching Begin call. It returns the work group's
        /// users or throws the exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserInfo> UserService.EndGetUsersByWorkGroupID(System.IAsyncResult result) {
            return base.Channel.EndGetUsersByWorkGroupID(result);
        }
        
        /// <summary>
        /// Unboxing slot 1 as int requires a boxed int exactly. GetUsersByWorkGroupIDAsync ensures
        /// this through its parameter type.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersByWorkGroupID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUsersByWorkGroupID(token, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// The array shape matches what GetUsersByWorkGroupIDCompletedEventArgs is built from in
        /// OnGetUsersByWorkGroupIDCompleted.
        /// </summary>
        private object[] OnEndGetUsersByWorkGroupID(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserInfo> retVal = ((UserService)(this)).EndGetUsersByWorkGroupID(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUsersByWorkGroupIDCompleted on the captured context. Without a subscriber, the
        /// result and any error are discarded.
        /// </summary>
        private void OnGetUsersByWorkGroupIDCompleted(object state) {
            if ((this.GetUsersByWorkGroupIDCompleted != null)) {
                // The state is the InvokeAsyncCompletedEventArgs that InvokeAsync builds from the
                // OnEndGetUsersByWorkGroupID array, or from the exception when that End call
                // threw.
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersByWorkGroupIDCompleted(this, new GetUsersByWorkGroupIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the three-argument overload, with a null user state.
        /// </summary>
        public void GetUsersByWorkGroupIDAsync(byte[] token, int workGroupID) {
            this.GetUsersByWorkGroupIDAsync(token, workGroupID, null);
        }
        
        /// <summary>
        /// Starts the request and returns at once. The result arrives through
        /// GetUsersByWorkGroupIDCompleted.
        /// </summary>
        public void GetUsersByWorkGroupIDAsync(byte[] token, int workGroupID, object userState) {
            // Lazy creation of the cached delegates means the first call per client allocates them
            // and later calls reuse them.
            if ((this.onBeginGetUsersByWorkGroupIDDelegate == null)) {
                this.onBeginGetUsersByWorkGroupIDDelegate = new BeginOperationDelegate(this.OnBeginGetUsersByWorkGroupID);
            }
            if ((this.onEndGetUsersByWorkGroupIDDelegate == null)) {
                this.onEndGetUsersByWorkGroupIDDelegate = new EndOperationDelegate(this.OnEndGetUsersByWorkGroupID);
            }
            if ((this.onGetUsersByWorkGroupIDCompletedDelegate == null)) {
                this.onGetUsersByWorkGroupIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersByWorkGroupIDCompleted);
            }
            // Index 0 is the token and index 1 the work group ID, which is the layout
            // OnBeginGetUsersByWorkGroupID expects.
            base.InvokeAsync(this.onBeginGetUsersByWorkGroupIDDelegate, new object[] {
                        token,
                        workGroupID}, this.onEndGetUsersByWorkGroupIDDelegate, this.onGetUsersByWorkGroupIDCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards directly to the channel, with token as the only request argument.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetOperatorCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatorCount(token, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of OperatorCount values, or throws the exception raised by the
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<OperatorCount> UserService.EndGetOperatorCount(System.IAsyncResult result) {
            return base.Channel.EndGetOperatorCount(result);
        }
        
        /// <summary>
        /// The array has a single slot. Reading any further index would throw
        /// IndexOutOfRangeException.
        /// </summary>
        private System.IAsyncResult OnBeginGetOperatorCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetOperatorCount(token, callback, asyncState);
        }
        
        /// <summary>
        /// Even a single collection is wrapped in an array, so the completion path is the same as
        /// for the other operations.
        /// </summary>
        private object[] OnEndGetOperatorCount(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<OperatorCount> retVal = ((UserService)(this)).EndGetOperatorCount(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers receive GetOperatorCountCompletedEventArgs built from the results array, error,
        /// cancel flag and user state.
        /// </summary>
        private void OnGetOperatorCountCompleted(object state) {
            if ((this.GetOperatorCountCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOperatorCountCompleted(this, new GetOperatorCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the overload below.
        /// </summary>
        public void GetOperatorCountAsync(byte[] token) {
            this.GetOperatorCountAsync(token, null);
        }
        
        /// <summary>
        /// Only the token is sent. The three cached delegates follow the same create-once rule as
        /// the other operations.
        /// </summary>
        public void GetOperatorCountAsync(byte[] token, object userState) {
            if ((this.onBeginGetOperatorCountDelegate == null)) {
                this.onBeginGetOperatorCountDelegate = new BeginOperationDelegate(this.OnBeginGetOperatorCount);
            }
            if ((this.onEndGetOperatorCountDelegate == null)) {
                this.onEndGetOperatorCountDelegate = new EndOperationDelegate(this.OnEndGetOperatorCount);
            }
            if ((this.onGetOperatorCountCompletedDelegate == null)) {
                this.onGetOperatorCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOperatorCountCompleted);
            }
            // The one-element array must keep the token at index 0 for OnBeginGetOperatorCount.
            base.InvokeAsync(this.onBeginGetOperatorCountDelegate, new object[] {
                        token}, this.onEndGetOperatorCountDelegate, this.onGetOperatorCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// roleID is a byte, so role values are limited to the range 0 to 255 on this side of the
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetOperatorInfosByRoleID(byte[] token, byte roleID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatorInfosByRoleID(token, roleID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the operators for the role as UserInfo items, or throws the exception raised by
        /// the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserInfo> UserService.EndGetOperatorInfosByRoleID(System.IAsyncResult result) {
            return base.Channel.EndGetOperatorInfosByRoleID(result);
        }
        
        /// <summary>
        /// The boxed role must be unboxed as byte. A boxed int such as 2 in slot 1 would throw
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetOperatorInfosByRoleID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte roleID = ((byte)(inValues[1]));
            return ((UserService)(this)).BeginGetOperatorInfosByRoleID(token, roleID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection for InvokeAsync, and InvokeAsync passes it on as Results.
        /// </summary>
        private object[] OnEndGetOperatorInfosByRoleID(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserInfo> retVal = ((UserService)(this)).EndGetOperatorInfosByRoleID(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Skipped entirely when no handler is attached to GetOperatorInfosByRoleIDCompleted.
        /// </summary>
        private void OnGetOperatorInfosByRoleIDCompleted(object state) {
            if ((this.GetOperatorInfosByRoleIDCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOperatorInfosByRoleIDCompleted(this, new GetOperatorInfosByRoleIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state.
        /// </summary>
        public void GetOperatorInfosByRoleIDAsync(byte[] token, byte roleID) {
            this.GetOperatorInfosByRoleIDAsync(token, roleID, null);
        }
        
        /// <summary>
        /// Returns at once. The operator list is delivered through
        /// GetOperatorInfosByRoleIDCompleted.
        /// </summary>
        public void GetOperatorInfosByRoleIDAsync(byte[] token, byte roleID, object userState) {
            if ((this.onBeginGetOperatorInfosByRoleIDDelegate == null)) {
                this.onBeginGetOperatorInfosByRoleIDDelegate = new BeginOperationDelegate(this.OnBeginGetOperatorInfosByRoleID);
            }
            if ((this.onEndGetOperatorInfosByRoleIDDelegate == null)) {
                this.onEndGetOperatorInfosByRoleIDDelegate = new EndOperationDelegate(this.OnEndGetOperatorInfosByRoleID);
            }
            if ((this.onGetOperatorInfosByRoleIDCompletedDelegate == null)) {
                this.onGetOperatorInfosByRoleIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOperatorInfosByRoleIDCompleted);
            }
            // The byte roleID is boxed as byte here, which is what the unboxing cast in
            // OnBeginGetOperatorInfosByRoleID requires.
            base.InvokeAsync(this.onBeginGetOperatorInfosByRoleIDDelegate, new object[] {
                        token,
                        roleID}, this.onEndGetOperatorInfosByRoleIDDelegate, this.onGetOperatorInfosByRoleIDCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole collection of work group IDs in one request. The client adds no check
        /// for a null or empty collection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUsersByWorkGroupIDs(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> workGroupIDs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsersByWorkGroupIDs(token, workGroupIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Returns users for the given work groups as one collection, or throws the exception
        /// raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserInfo> UserService.EndGetUsersByWorkGroupIDs(System.IAsyncResult result) {
            return base.Channel.EndGetUsersByWorkGroupIDs(result);
        }
        
        /// <summary>
        /// The collection is passed by reference through the array, so the instance that reaches
        /// the channel is the caller's own object.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsersByWorkGroupIDs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // A cast of null to a reference type succeeds, so a null collection reaches the
            // channel unchanged.
            System.Collections.ObjectModel.ObservableCollection<int> workGroupIDs = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[1]));
            return ((UserService)(this)).BeginGetUsersByWorkGroupIDs(token, workGroupIDs, callback, asyncState);
        }
        
        /// <summary>
        /// The returned collection becomes element 0 of the results array.
        /// </summary>
        private object[] OnEndGetUsersByWorkGroupIDs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserInfo> retVal = ((UserService)(this)).EndGetUsersByWorkGroupIDs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUsersByWorkGroupIDsCompleted on the context captured when the call started.
        /// </summary>
        private void OnGetUsersByWorkGroupIDsCompleted(object state) {
            if ((this.GetUsersByWorkGroupIDsCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersByWorkGroupIDsCompleted(this, new GetUsersByWorkGroupIDsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the three-argument overload, with a null user state.
        /// </summary>
        public void GetUsersByWorkGroupIDsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> workGroupIDs) {
            this.GetUsersByWorkGroupIDsAsync(token, workGroupIDs, null);
        }
        
        /// <summary>
        /// The delegates are cached per client, and each call builds a fresh argument array.
        /// </summary>
        public void GetUsersByWorkGroupIDsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> workGroupIDs, object userState) {
            if ((this.onBeginGetUsersByWorkGroupIDsDelegate == null)) {
                this.onBeginGetUsersByWorkGroupIDsDelegate = new BeginOperationDelegate(this.OnBeginGetUsersByWorkGroupIDs);
            }
            if ((this.onEndGetUsersByWorkGroupIDsDelegate == null)) {
                this.onEndGetUsersByWorkGroupIDsDelegate = new EndOperationDelegate(this.OnEndGetUsersByWorkGroupIDs);
            }
            if ((this.onGetUsersByWorkGroupIDsCompletedDelegate == null)) {
                this.onGetUsersByWorkGroupIDsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersByWorkGroupIDsCompleted);
            }
            // Keep the token at index 0 and the collection at index 1 to match
            // OnBeginGetUsersByWorkGroupIDs.
            base.InvokeAsync(this.onBeginGetUsersByWorkGroupIDsDelegate, new object[] {
                        token,
                        workGroupIDs}, this.onEndGetUsersByWorkGroupIDsDelegate, this.onGetUsersByWorkGroupIDsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Old and new passwords travel as byte arrays alongside the token and the user ID. The
        /// client changes neither array before sending them.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginUpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePassword(token, oldPassword, newPassword, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's Result for the change, or throws the exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndUpdatePassword(System.IAsyncResult result) {
            return base.Channel.EndUpdatePassword(result);
        }
        
        /// <summary>
        /// Reads four slots in the order token, old password, new password, user ID. Swapping the
        /// two password indexes would still pass the casts but would send the values reversed.
        /// </summary>
        private System.IAsyncResult OnBeginUpdatePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte[] oldPassword = ((byte[])(inValues[1]));
            byte[] newPassword = ((byte[])(inValues[2]));
            int userID = ((int)(inValues[3]));
            return ((UserService)(this)).BeginUpdatePassword(token, oldPassword, newPassword, userID, callback, asyncState);
        }
        
        /// <summary>
        /// The Result object becomes element 0 of the array handed to
        /// UpdatePasswordCompletedEventArgs.
        /// </summary>
        private object[] OnEndUpdatePassword(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndUpdatePassword(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, the outcome of the password change is not reported anywhere.
        /// </summary>
        private void OnUpdatePasswordCompleted(object state) {
            if ((this.UpdatePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePasswordCompleted(this, new UpdatePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the five-argument overload.
        /// </summary>
        public void UpdatePasswordAsync(byte[] token, byte[] oldPassword, byte[] newPassword, int userID) {
            this.UpdatePasswordAsync(token, oldPassword, newPassword, userID, null);
        }
        
        /// <summary>
        /// Returns before the password change is applied. Its outcome arrives through
        /// UpdatePasswordCompleted.
        /// </summary>
        public void UpdatePasswordAsync(byte[] token, byte[] oldPassword, byte[] newPassword, int userID, object userState) {
            if ((this.onBeginUpdatePasswordDelegate == null)) {
                this.onBeginUpdatePasswordDelegate = new BeginOperationDelegate(this.OnBeginUpdatePassword);
            }
            if ((this.onEndUpdatePasswordDelegate == null)) {
                this.onEndUpdatePasswordDelegate = new EndOperationDelegate(this.OnEndUpdatePassword);
            }
            if ((this.onUpdatePasswordCompletedDelegate == null)) {
                this.onUpdatePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePasswordCompleted);
            }
            // The order of this array is the order in which OnBeginUpdatePassword reads its slots,
            // with both byte arrays placed before the boxed int.
            base.InvokeAsync(this.onBeginUpdatePasswordDelegate, new object[] {
                        token,
                        oldPassword,
                        newPassword,
                        userID}, this.onEndUpdatePasswordDelegate, this.onUpdatePasswordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Only the token and the user ID are sent, with no old password.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginResetPassword(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetPassword(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's Result for the reset, or throws the exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndResetPassword(System.IAsyncResult result) {
            return base.Channel.EndResetPassword(result);
        }
        
        /// <summary>
        /// Slot 1 must hold a boxed int, which ResetPasswordAsync provides through its parameter
        /// type.
        /// </summary>
        private System.IAsyncResult OnBeginResetPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginResetPassword(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result so that InvokeAsync can pass it along as Results.
        /// </summary>
        private object[] OnEndResetPassword(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndResetPassword(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ResetPasswordCompleted on the captured context when a handler is attached.
        /// </summary>
        private void OnResetPasswordCompleted(object state) {
            if ((this.ResetPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.ResetPasswordCompleted(this, new ResetPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the three-argument overload, with a null user state.
        /// </summary>
        public void ResetPasswordAsync(byte[] token, int userID) {
            this.ResetPasswordAsync(token, userID, null);
        }
        
        /// <summary>
        /// Starts the reset and returns at once. The outcome is delivered through
        /// ResetPasswordCompleted.
        /// </summary>
        public void ResetPasswordAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginResetPasswordDelegate == null)) {
                this.onBeginResetPasswordDelegate = new BeginOperationDelegate(this.OnBeginResetPassword);
            }
            if ((this.onEndResetPasswordDelegate == null)) {
                this.onEndResetPasswordDelegate = new EndOperationDelegate(this.OnEndResetPassword);
            }
            if ((this.onResetPasswordCompletedDelegate == null)) {
                this.onResetPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetPasswordCompleted);
            }
            // The token goes at index 0 and the user ID at index 1, as OnBeginResetPassword
            // expects.
            base.InvokeAsync(this.onBeginResetPasswordDelegate, new object[] {
                        token,
                        userID}, this.onEndResetPasswordDelegate, this.onResetPasswordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Looks up a single user by the personelCode string. The client passes the string to the
        /// channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserByPersonelCode(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserByPersonelCode(token, personelCode, callback, asyncState);
        }
        
        /// <summary>
        /// Returns one User rather than a collection, or throws the exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User UserService.EndGetUserByPersonelCode(System.IAsyncResult result) {
            return base.Channel.EndGetUserByPersonelCode(result);
        }
        
        /// <summary>
        /// A null string in slot 1 passes the cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserByPersonelCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string personelCode = ((string)(inValues[1]));
            return ((UserService)(this)).BeginGetUserByPersonelCode(token, personelCode, callback, asyncState);
        }
        
        /// <summary>
        /// The single User becomes element 0 of the results array.
        /// </summary>
        private object[] OnEndGetUserByPersonelCode(System.IAsyncResult result) {
            User retVal = ((UserService)(this)).EndGetUserByPersonelCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers receive GetUserByPersonelCodeCompletedEventArgs built from that array, the
        /// error, the cancel flag and the user state.
        /// </summary>
        private void OnGetUserByPersonelCodeCompleted(object state) {
            if ((this.GetUserByPersonelCodeCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserByPersonelCodeCompleted(this, new GetUserByPersonelCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the overload below.
        /// </summary>
        public void GetUserByPersonelCodeAsync(byte[] token, string personelCode) {
            this.GetUserByPersonelCodeAsync(token, personelCode, null);
        }
        
        /// <summary>
        /// Returns at once. The user arrives through GetUserByPersonelCodeCompleted.
        /// </summary>
        public void GetUserByPersonelCodeAsync(byte[] token, string personelCode, object userState) {
            if ((this.onBeginGetUserByPersonelCodeDelegate == null)) {
                this.onBeginGetUserByPersonelCodeDelegate = new BeginOperationDelegate(this.OnBeginGetUserByPersonelCode);
            }
            if ((this.onEndGetUserByPersonelCodeDelegate == null)) {
                this.onEndGetUserByPersonelCodeDelegate = new EndOperationDelegate(this.OnEndGetUserByPersonelCode);
            }
            if ((this.onGetUserByPersonelCodeCompletedDelegate == null)) {
                this.onGetUserByPersonelCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserByPersonelCodeCompleted);
            }
            // Index 0 is the token and index 1 the code, matching OnBeginGetUserByPersonelCode.
            base.InvokeAsync(this.onBeginGetUserByPersonelCodeDelegate, new object[] {
                        token,
                        personelCode}, this.onEndGetUserByPersonelCodeDelegate, this.onGetUserByPersonelCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests the employment history entries of one user, identified by userID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserEmploymentHistories(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserEmploymentHistories(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the entries as an ObservableCollection&lt;EmploymentHistory&gt;, or throws the
        /// exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<EmploymentHistory> UserService.EndGetUserEmploymentHistories(System.IAsyncResult result) {
            return base.Channel.EndGetUserEmploymentHistories(result);
        }
        
        /// <summary>
        /// Reads the token and the boxed int user ID, in the order GetUserEmploymentHistoriesAsync
        /// placed them.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserEmploymentHistories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUserEmploymentHistories(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the collection for InvokeAsync, which passes it on as Results.
        /// </summary>
        private object[] OnEndGetUserEmploymentHistories(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<EmploymentHistory> retVal = ((UserService)(this)).EndGetUserEmploymentHistories(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber to GetUserEmploymentHistoriesCompleted, the histories and any error
        /// are discarded.
        /// </summary>
        private void OnGetUserEmploymentHistoriesCompleted(object state) {
            if ((this.GetUserEmploymentHistoriesCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserEmploymentHistoriesCompleted(this, new GetUserEmploymentHistoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the three-argument overload, with a null user state.
        /// </summary>
        public void GetUserEmploymentHistoriesAsync(byte[] token, int userID) {
            this.GetUserEmploymentHistoriesAsync(token, userID, null);
        }
        
        /// <summary>
        /// Starts the request and returns immediately. The cached delegates are reused after the
        /// first call.
        /// </summary>
        public void GetUserEmploymentHistoriesAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetUserEmploymentHistoriesDelegate == null)) {
                this.onBeginGetUserEmploymentHistoriesDelegate = new BeginOperationDelegate(this.OnBeginGetUserEmploymentHistories);
            }
            if ((this.onEndGetUserEmploymentHistoriesDelegate == null)) {
                this.onEndGetUserEmploymentHistoriesDelegate = new EndOperationDelegate(this.OnEndGetUserEmploymentHistories);
            }
            if ((this.onGetUserEmploymentHistoriesCompletedDelegate == null)) {
                this.onGetUserEmploymentHistoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserEmploymentHistoriesCompleted);
            }
            // The argument array must stay in the order token, user ID.
            base.InvokeAsync(this.onBeginGetUserEmploymentHistoriesDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserEmploymentHistoriesDelegate, this.onGetUserEmploymentHistoriesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends one EmploymentHistory object together with the ID of the user it is added to.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddEmploymentHistory(token, employment, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's Result for the insert, or throws the exception raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndAddEmploymentHistory(System.IAsyncResult result) {
            return base.Channel.EndAddEmploymentHistory(result);
        }
        
        /// <summary>
        /// Reads three slots: the token, the EmploymentHistory (a null reference passes the cast)
        /// and the boxed int user ID.
        /// </summary>
        private System.IAsyncResult OnBeginAddEmploymentHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            EmploymentHistory employment = ((EmploymentHistory)(inValues[1]));
            int userID = ((int)(inValues[2]));
            return ((UserService)(this)).BeginAddEmploymentHistory(token, employment, userID, callback, asyncState);
        }
        
        /// <summary>
        /// The Result becomes element 0 of the array given to
        /// AddEmploymentHistoryCompletedEventArgs.
        /// </summary>
        private object[] OnEndAddEmploymentHistory(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndAddEmploymentHistory(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises AddEmploymentHistoryCompleted on the captured context only when a handler is
        /// attached.
        /// </summary>
        private void OnAddEmploymentHistoryCompleted(object state) {
            if ((this.AddEmploymentHistoryCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddEmploymentHistoryCompleted(this, new AddEmploymentHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the four-argument overload.
        /// </summary>
        public void AddEmploymentHistoryAsync(byte[] token, EmploymentHistory employment, int userID) {
            this.AddEmploymentHistoryAsync(token, employment, userID, null);
        }
        
        /// <summary>
        /// Returns before the history entry is stored. The outcome arrives through
        /// AddEmploymentHistoryCompleted.
        /// </summary>
        public void AddEmploymentHistoryAsync(byte[] token, EmploymentHistory employment, int userID, object userState) {
            if ((this.onBeginAddEmploymentHistoryDelegate == null)) {
                this.onBeginAddEmploymentHistoryDelegate = new BeginOperationDelegate(this.OnBeginAddEmploymentHistory);
            }
            if ((this.onEndAddEmploymentHistoryDelegate == null)) {
                this.onEndAddEmploymentHistoryDelegate = new EndOperationDelegate(this.OnEndAddEmploymentHistory);
            }
            if ((this.onAddEmploymentHistoryCompletedDelegate == null)) {
                this.onAddEmploymentHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddEmploymentHistoryCompleted);
            }
            // The order token, employment, user ID must match the indexes read in
            // OnBeginAddEmploymentHistory.
            base.InvokeAsync(this.onBeginAddEmploymentHistoryDelegate, new object[] {
                        token,
                        employment,
                        userID}, this.onEndAddEmploymentHistoryDelegate, this.onAddEmploymentHistoryCompletedDelegate, userState);
        }
    }
}
