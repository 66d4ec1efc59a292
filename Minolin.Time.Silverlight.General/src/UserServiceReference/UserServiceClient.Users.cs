/*
 * Runs the user service's remote operations asynchronously on top of WCF's ClientBase, with every
 * operation built from the same chain of helpers. A public XAsync method caches three delegates in
 * instance fields on first use. It packs its arguments into an object array and hands both to
 * ClientBase.InvokeAsync. The base class calls the OnBegin delegate, which unpacks the array by
 * position and starts the call through an explicit UserService Begin method that forwards to the
 * channel. When the reply arrives, the OnEnd delegate wraps the End result in a one-element array,
 * and the completion callback raises the matching Completed event with typed args.
 */
namespace Minolin.Time.Silverlight.General.UserServiceReference {
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
    
        /// <summary>
        /// Completion callback for GetUserCardex. The base class calls it after the end delegate
        /// has run or failed, passing the completed-event args it built as the state object.
        /// </summary>
        private void OnGetUserCardexCompleted(object state) {
            // When no handler is attached, the outcome is discarded, and so is any error. Handlers
            // therefore have to be subscribed before the call starts if its result matters.
            if ((this.GetUserCardexCompleted != null)) {
                // The cast relies on state being the InvokeAsyncCompletedEventArgs that
                // InvokeAsync supplies as the callback state. Any other object would throw
                // InvalidCastException here.
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the operation-specific args
                // type so handlers get a typed view. The sender is this client instance.
                this.GetUserCardexCompleted(this, new GetUserCardexCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without state. Because userState is null, a handler cannot tell this call apart
        /// from other GetUserCardex calls still in flight on the same client, since they all raise
        /// one shared event.
        /// </summary>
        public void GetUserCardexAsync(byte[] token, string personelCode) {
            this.GetUserCardexAsync(token, personelCode, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued. The outcome only arrives through
        /// GetUserCardexCompleted, with userState passed through unchanged to the event's
        /// UserState.
        /// </summary>
        public void GetUserCardexAsync(byte[] token, string personelCode, object userState) {
            // Each of the three delegates is created on the first call and kept in a field, so
            // later calls on this client reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetUserCardexDelegate == null)) {
                this.onBeginGetUserCardexDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserCardex);
            }
            if ((this.onEndGetUserCardexDelegate == null)) {
                // The end delegate turns the typed End result into the object array that later
                // shows up as e.Results.
                this.onEndGetUserCardexDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserCardex);
            }
            if ((this.onGetUserCardexCompletedDelegate == null)) {
                // ClientBase delivers completion as a SendOrPostCallback and posts it through the
                // AsyncOperation it creates when the call starts. That is why the event usually
                // arrives on the synchronization context of the calling thread.
                this.onGetUserCardexCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCardexCompleted);
            }
            // The order token, personelCode fixes the positions that the begin delegate reads.
            // Reordering the array without changing the reads would pass wrong values or fail when
            // they are unboxed.
            base.InvokeAsync(this.onBeginGetUserCardexDelegate, new object[] {
                        token,
                        personelCode}, this.onEndGetUserCardexDelegate, this.onGetUserCardexCompletedDelegate, userState);
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this member from default IntelliSense lists, steering
        /// callers toward the event-based GetUserInfoByUserIDAsync.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserInfoByUserID(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate, System.AsyncCallback callback, object asyncState) {
            // This explicit interface member only forwards to the channel proxy. It can be reached
            // only through a UserService reference, which is why the OnBegin helper casts this.
            return base.Channel.BeginGetUserInfoByUserID(token, userID, underControl, underPosition, justDelegate, callback, asyncState);
        }

        /// <summary>
        /// Under the IAsyncResult pattern, result must be the object returned by the matching Begin
        /// call. A result from a different operation is not valid input.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        UserInfo UserService.EndGetUserInfoByUserID(System.IAsyncResult result) {
            return base.Channel.EndGetUserInfoByUserID(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this begin delegate with the packed argument array. It must pass
        /// callback and asyncState through untouched, because the base class uses them to run the
        /// end delegate and the completion callback.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserInfoByUserID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A byte array cast never fails on null, so a null token passes through to the channel
            // call unchanged.
            byte[] token = ((byte[])(inValues[0]));
            // Unboxing needs the exact boxed type. The int packed by GetUserInfoByUserIDAsync
            // unboxes here, but a boxed long or short in this slot would throw
            // InvalidCastException.
            int userID = ((int)(inValues[1]));
            // Indices 2 to 4 hold the three flags in the order underControl, underPosition,
            // justDelegate. All three are bool, so swapping two of them in the packing array would
            // compile and unbox fine but silently send the values to the wrong parameters.
            bool underControl = ((bool)(inValues[2]));
            bool underPosition = ((bool)(inValues[3]));
            bool justDelegate = ((bool)(inValues[4]));
            // The cast to UserService is required to reach the explicit Begin implementation,
            // which cannot be called through the class type.
            return ((UserService)(this)).BeginGetUserInfoByUserID(token, userID, underControl, underPosition, justDelegate, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate. It finishes the call and wraps the single UserInfo in an array, because
        /// InvokeAsync carries every operation's results as object[].
        /// </summary>
        private object[] OnEndGetUserInfoByUserID(System.IAsyncResult result) {
            // If End throws, the exception leaves this method. The base class catches it and
            // reports it through e.Error instead of a result.
            UserInfo retVal = ((UserService)(this)).EndGetUserInfoByUserID(result);
            // Index 0 is the only slot. A null UserInfo is stored as a null element, not as an
            // empty array.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserInfoByUserIDCompleted once the base class posts completion. The args carry
        /// either the wrapped UserInfo or the failure.
        /// </summary>
        private void OnGetUserInfoByUserIDCompleted(object state) {
            // The subscriber check comes before the typed args are built, so nothing is allocated
            // for a call nobody listens to.
            if ((this.GetUserInfoByUserIDCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Error is set when the call failed. Handlers should test it, and Cancelled,
                // before they read the typed result.
                this.GetUserInfoByUserIDCompleted(this, new GetUserInfoByUserIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState, so completions of overlapping calls cannot be told apart
        /// by state.
        /// </summary>
        public void GetUserInfoByUserIDAsync(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate) {
            this.GetUserInfoByUserIDAsync(token, userID, underControl, underPosition, justDelegate, null);
        }
        
        /// <summary>
        /// The token and the three flags are packed exactly as given. Nothing on this path
        /// validates them before the begin delegate runs.
        /// </summary>
        public void GetUserInfoByUserIDAsync(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate, object userState) {
            // This helper shares the lazy-creation scheme of every operation here, but its
            // delegate fields belong to GetUserInfoByUserID only, so caching never crosses between
            // operations.
            if ((this.onBeginGetUserInfoByUserIDDelegate == null)) {
                this.onBeginGetUserInfoByUserIDDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserInfoByUserID);
            }
            if ((this.onEndGetUserInfoByUserIDDelegate == null)) {
                this.onEndGetUserInfoByUserIDDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserInfoByUserID);
            }
            if ((this.onGetUserInfoByUserIDCompletedDelegate == null)) {
                this.onGetUserInfoByUserIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoByUserIDCompleted);
            }
            // Worked example: with userID 42 and flags true, false, true, inValues becomes [token,
            // 42, true, false, true], and OnBeginGetUserInfoByUserID reads them back from indices
            // 0 to 4.
            base.InvokeAsync(this.onBeginGetUserInfoByUserIDDelegate, new object[] {
                        token,
                        userID,
                        underControl,
                        underPosition,
                        justDelegate}, this.onEndGetUserInfoByUserIDDelegate, this.onGetUserInfoByUserIDCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deleted is nullable and forwarded unchanged, so null, false and true arrive at the
        /// channel as three distinct values.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserInfoByPersonelCode(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, System.Nullable<bool> Deleted, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserInfoByPersonelCode(token, personelCode, underControl, underPosition, justDelegate, Deleted, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same UserInfo type as the lookup by user ID, so one handler shape can serve
        /// both lookups.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        UserInfo UserService.EndGetUserInfoByPersonelCode(System.IAsyncResult result) {
            return base.Channel.EndGetUserInfoByPersonelCode(result);
        }
        
        /// <summary>
        /// Unpacks six slots, the longest array among the begin helpers shown. Its last slot is a
        /// nullable value.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserInfoByPersonelCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // A null personelCode passes through the string cast as null. Only a non-string
            // element in this slot would throw.
            string personelCode = ((string)(inValues[1]));
            bool underControl = ((bool)(inValues[2]));
            bool underPosition = ((bool)(inValues[3]));
            bool justDelegate = ((bool)(inValues[4]));
            // Boxing a Nullable<bool> that has no value gives a null reference, and casting that
            // null back gives a Nullable<bool> with HasValue false. A boxed false or true comes
            // back as the same value. So all three states survive the trip through the object
            // array.
            System.Nullable<bool> Deleted = ((System.Nullable<bool>)(inValues[5]));
            // The eight arguments go to the explicit Begin in declaration order. Deleted sits just
            // before the callback pair.
            return ((UserService)(this)).BeginGetUserInfoByPersonelCode(token, personelCode, underControl, underPosition, justDelegate, Deleted, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the UserInfo found by personnel code in a one-element array for e.Results.
        /// </summary>
        private object[] OnEndGetUserInfoByPersonelCode(System.IAsyncResult result) {
            UserInfo retVal = ((UserService)(this)).EndGetUserInfoByPersonelCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Callback for the personnel-code lookup. It is scheduled only by
        /// GetUserInfoByPersonelCodeAsync.
        /// </summary>
        private void OnGetUserInfoByPersonelCodeCompleted(object state) {
            if ((this.GetUserInfoByPersonelCodeCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Produces GetUserInfoByPersonelCodeCompletedEventArgs, a different type from the
                // one the ID lookup produces, even though both carry a UserInfo.
                this.GetUserInfoByPersonelCodeCompleted(this, new GetUserInfoByPersonelCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Deleted has no default. Callers must pass null explicitly to leave it unset.
        /// </summary>
        public void GetUserInfoByPersonelCodeAsync(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, System.Nullable<bool> Deleted) {
            this.GetUserInfoByPersonelCodeAsync(token, personelCode, underControl, underPosition, justDelegate, Deleted, null);
        }
        
        /// <summary>
        /// The delegate fields checked below are dedicated to this operation. The same null-check
        /// caching pattern is repeated for each operation in the class.
        /// </summary>
        public void GetUserInfoByPersonelCodeAsync(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, System.Nullable<bool> Deleted, object userState) {
            if ((this.onBeginGetUserInfoByPersonelCodeDelegate == null)) {
                this.onBeginGetUserInfoByPersonelCodeDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserInfoByPersonelCode);
            }
            if ((this.onEndGetUserInfoByPersonelCodeDelegate == null)) {
                this.onEndGetUserInfoByPersonelCodeDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserInfoByPersonelCode);
            }
            if ((this.onGetUserInfoByPersonelCodeCompletedDelegate == null)) {
                this.onGetUserInfoByPersonelCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoByPersonelCodeCompleted);
            }
            // Worked example: for code "A1" with flags false, true, false and Deleted null,
            // inValues becomes [token, "A1", false, true, false, null]. Index 5 then unboxes to a
            // Nullable<bool> with no value.
            base.InvokeAsync(this.onBeginGetUserInfoByPersonelCodeDelegate, new object[] {
                        token,
                        personelCode,
                        underControl,
                        underPosition,
                        justDelegate,
                        Deleted}, this.onEndGetUserInfoByPersonelCodeDelegate, this.onGetUserInfoByPersonelCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// statusID is a byte, so only values 0 to 255 fit. An int variable has to be cast
        /// explicitly before it can be passed.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginUpdateStatus(byte[] token, byte statusID, int userID, System.AsyncCallback callback, object asyncState) {
            // Forwards the status change to the channel. The Result of the update is only
            // available through the End call.
            return base.Channel.BeginUpdateStatus(token, statusID, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndUpdateStatus(System.IAsyncResult result) {
            return base.Channel.EndUpdateStatus(result);
        }
        
        /// <summary>
        /// The argument order here is token, status, user, which differs from the order in
        /// EditUserDeleted (token, user, flag). Code copied between the two must keep each one's
        /// own indices.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // The element must be a boxed byte. UpdateStatusAsync types the parameter as byte, so
            // its packed value unboxes here, while a boxed int would throw.
            byte statusID = ((byte)(inValues[1]));
            int userID = ((int)(inValues[2]));
            return ((UserService)(this)).BeginUpdateStatus(token, statusID, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single Result from the update so it travels as e.Results.
        /// </summary>
        private object[] OnEndUpdateStatus(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndUpdateStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the UpdateStatus outcome. A failed call still raises the event, with Error set.
        /// </summary>
        private void OnUpdateStatusCompleted(object state) {
            if ((this.UpdateStatusCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateStatusCompleted(this, new UpdateStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without state. Overlapping status updates on one client then share a null
        /// UserState.
        /// </summary>
        public void UpdateStatusAsync(byte[] token, byte statusID, int userID) {
            this.UpdateStatusAsync(token, statusID, userID, null);
        }
        
        /// <summary>
        /// Lazily binds the three UpdateStatus delegates, then queues the call through InvokeAsync.
        /// </summary>
        public void UpdateStatusAsync(byte[] token, byte statusID, int userID, object userState) {
            if ((this.onBeginUpdateStatusDelegate == null)) {
                this.onBeginUpdateStatusDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginUpdateStatus);
            }
            if ((this.onEndUpdateStatusDelegate == null)) {
                this.onEndUpdateStatusDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndUpdateStatus);
            }
            if ((this.onUpdateStatusCompletedDelegate == null)) {
                this.onUpdateStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateStatusCompleted);
            }
            // Worked example: statusID 3 and userID 42 produce [token, (byte)3, 42]. Index 1 must
            // stay a boxed byte for the unboxing in OnBeginUpdateStatus to succeed.
            base.InvokeAsync(this.onBeginUpdateStatusDelegate, new object[] {
                        token,
                        statusID,
                        userID}, this.onEndUpdateStatusDelegate, this.onUpdateStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// deleted is a plain bool here, not nullable like the lookup filter, so only false or true
        /// can be sent.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditUserDeleted(byte[] token, int userID, bool deleted, System.AsyncCallback callback, object asyncState) {
            // Forwards to the channel. The returned IAsyncResult ties this call to its later
            // EndEditUserDeleted.
            return base.Channel.BeginEditUserDeleted(token, userID, deleted, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndEditUserDeleted(System.IAsyncResult result) {
            return base.Channel.EndEditUserDeleted(result);
        }
        
        /// <summary>
        /// Reads the user ID from slot 1 and the flag from slot 2, matching the order
        /// EditUserDeletedAsync packs them in.
        /// </summary>
        private System.IAsyncResult OnBeginEditUserDeleted(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            // A boxed bool unboxes directly. A null in this slot would throw, unlike the nullable
            // slot of the personnel-code lookup.
            bool deleted = ((bool)(inValues[2]));
            return ((UserService)(this)).BeginEditUserDeleted(token, userID, deleted, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Result of the deleted-flag change in a one-element array.
        /// </summary>
        private object[] OnEndEditUserDeleted(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndEditUserDeleted(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises EditUserDeletedCompleted through the base class's posted callback.
        /// </summary>
        private void OnEditUserDeletedCompleted(object state) {
            if ((this.EditUserDeletedCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditUserDeletedCompleted(this, new EditUserDeletedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState null.
        /// </summary>
        public void EditUserDeletedAsync(byte[] token, int userID, bool deleted) {
            this.EditUserDeletedAsync(token, userID, deleted, null);
        }
        
        /// <summary>
        /// Queues the flag change. The client does not know it succeeded until
        /// EditUserDeletedCompleted arrives without an Error.
        /// </summary>
        public void EditUserDeletedAsync(byte[] token, int userID, bool deleted, object userState) {
            if ((this.onBeginEditUserDeletedDelegate == null)) {
                this.onBeginEditUserDeletedDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditUserDeleted);
            }
            if ((this.onEndEditUserDeletedDelegate == null)) {
                this.onEndEditUserDeletedDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditUserDeleted);
            }
            if ((this.onEditUserDeletedCompletedDelegate == null)) {
                this.onEditUserDeletedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditUserDeletedCompleted);
            }
            // Worked example: userID 42 with deleted true packs as [token, 42, true].
            base.InvokeAsync(this.onBeginEditUserDeletedDelegate, new object[] {
                        token,
                        userID,
                        deleted}, this.onEndEditUserDeletedDelegate, this.onEditUserDeletedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a User rather than a UserInfo, so its handler receives a different model type
        /// from the lookups above.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUser(token, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        User UserService.EndGetUser(System.IAsyncResult result) {
            return base.Channel.EndGetUser(result);
        }
        
        /// <summary>
        /// Two-slot unpacking: the token first, then the int user ID.
        /// </summary>
        private System.IAsyncResult OnBeginGetUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUser(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the fetched User for transport as e.Results.
        /// </summary>
        private object[] OnEndGetUser(System.IAsyncResult result) {
            User retVal = ((UserService)(this)).EndGetUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Callback for GetUser. Its args type is GetUserCompletedEventArgs.
        /// </summary>
        private void OnGetUserCompleted(object state) {
            if ((this.GetUserCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCompleted(this, new GetUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetUserAsync(byte[] token, int userID) {
            this.GetUserAsync(token, userID, null);
        }
        
        /// <summary>
        /// Caches the GetUser delegates on first use and then queues the call.
        /// </summary>
        public void GetUserAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetUserDelegate == null)) {
                this.onBeginGetUserDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUser);
            }
            if ((this.onEndGetUserDelegate == null)) {
                this.onEndGetUserDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUser);
            }
            if ((this.onGetUserCompletedDelegate == null)) {
                this.onGetUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCompleted);
            }
            // Worked example: userID 7 packs as [token, 7], matching indices 0 and 1 read by
            // OnBeginGetUser.
            base.InvokeAsync(this.onBeginGetUserDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserDelegate, this.onGetUserCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes two int IDs, so passing them in the wrong order compiles and silently queries a
        /// different user and work group pair.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserProfileLaw(byte[] token, int userID, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserProfileLaw(token, userID, workGroupID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        LawProfile UserService.EndGetUserProfileLaw(System.IAsyncResult result) {
            // Returns a LawProfile, which is unwrapped from the result slot like every other End
            // result here.
            return base.Channel.EndGetUserProfileLaw(result);
        }
        
        /// <summary>
        /// Slot 1 is the user ID and slot 2 the work group ID. Both are boxed ints, so a swap would
        /// unbox without error.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserProfileLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            int workGroupID = ((int)(inValues[2]));
            return ((UserService)(this)).BeginGetUserProfileLaw(token, userID, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the LawProfile in a one-element array.
        /// </summary>
        private object[] OnEndGetUserProfileLaw(System.IAsyncResult result) {
            LawProfile retVal = ((UserService)(this)).EndGetUserProfileLaw(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserProfileLawCompleted with typed args built from the base-class state.
        /// </summary>
        private void OnGetUserProfileLawCompleted(object state) {
            if ((this.GetUserProfileLawCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserProfileLawCompleted(this, new GetUserProfileLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no state, forwarding null.
        /// </summary>
        public void GetUserProfileLawAsync(byte[] token, int userID, int workGroupID) {
            this.GetUserProfileLawAsync(token, userID, workGroupID, null);
        }
        
        /// <summary>
        /// Sets up the three GetUserProfileLaw delegates on first use and then invokes.
        /// </summary>
        public void GetUserProfileLawAsync(byte[] token, int userID, int workGroupID, object userState) {
            if ((this.onBeginGetUserProfileLawDelegate == null)) {
                this.onBeginGetUserProfileLawDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserProfileLaw);
            }
            if ((this.onEndGetUserProfileLawDelegate == null)) {
                this.onEndGetUserProfileLawDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserProfileLaw);
            }
            if ((this.onGetUserProfileLawCompletedDelegate == null)) {
                this.onGetUserProfileLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserProfileLawCompleted);
            }
            // Worked example: userID 42 and workGroupID 5 pack as [token, 42, 5]. Writing 5 first
            // would compile and query user 5 in group 42.
            base.InvokeAsync(this.onBeginGetUserProfileLawDelegate, new object[] {
                        token,
                        userID,
                        workGroupID}, this.onEndGetUserProfileLawDelegate, this.onGetUserProfileLawCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a whole User object. Its End returns a collection of Result rather than a single
        /// Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddUser(byte[] token, User user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUser(token, user, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Result> UserService.EndAddUser(System.IAsyncResult result) {
            // The collection comes back as one object, so it lands in the single result slot and
            // is not spread across the array.
            return base.Channel.EndAddUser(result);
        }
        
        /// <summary>
        /// The User reference is cast back from slot 1. Its contents are whatever the object holds
        /// when the channel call serializes it.
        /// </summary>
        private System.IAsyncResult OnBeginAddUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            User user = ((User)(inValues[1]));
            // A null user passes the cast unchanged and goes to the channel call as null.
            return ((UserService)(this)).BeginAddUser(token, user, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array holds the entire ObservableCollection&lt;Result&gt;. A null
        /// collection becomes a null element.
        /// </summary>
        private object[] OnEndAddUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Result> retVal = ((UserService)(this)).EndAddUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the AddUser outcome through AddUserCompletedEventArgs.
        /// </summary>
        private void OnAddUserCompleted(object state) {
            if ((this.AddUserCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddUserCompleted(this, new AddUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState null.
        /// </summary>
        public void AddUserAsync(byte[] token, User user) {
            this.AddUserAsync(token, user, null);
        }
        
        /// <summary>
        /// Queues the add. The caller's User object is referenced from the packed array until the
        /// begin delegate runs.
        /// </summary>
        public void AddUserAsync(byte[] token, User user, object userState) {
            if ((this.onBeginAddUserDelegate == null)) {
                this.onBeginAddUserDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginAddUser);
            }
            if ((this.onEndAddUserDelegate == null)) {
                this.onEndAddUserDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndAddUser);
            }
            if ((this.onAddUserCompletedDelegate == null)) {
                this.onAddUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserCompleted);
            }
            // Packs as [token, user]. The array holds a reference to the caller's User instance,
            // not a copy.
            base.InvokeAsync(this.onBeginAddUserDelegate, new object[] {
                        token,
                        user}, this.onEndAddUserDelegate, this.onAddUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same argument shape as AddUser, token and User, but with its own Begin, delegates and
        /// event, so the two never share completion handlers.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditUser(byte[] token, User user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditUser(token, user, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Result> UserService.EndEditUser(System.IAsyncResult result) {
            // Returns a collection of Result, as AddUser does.
            return base.Channel.EndEditUser(result);
        }
        
        /// <summary>
        /// Unpacks the token and the User to edit from slots 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginEditUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            User user = ((User)(inValues[1]));
            return ((UserService)(this)).BeginEditUser(token, user, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the edit's Result collection as the single element of e.Results.
        /// </summary>
        private object[] OnEndEditUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Result> retVal = ((UserService)(this)).EndEditUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises EditUserCompleted. It never raises AddUserCompleted, because each operation has
        /// its own callback.
        /// </summary>
        private void OnEditUserCompleted(object state) {
            if ((this.EditUserCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditUserCompleted(this, new EditUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without state, forwarding null.
        /// </summary>
        public void EditUserAsync(byte[] token, User user) {
            this.EditUserAsync(token, user, null);
        }
        
        /// <summary>
        /// Queues the edit through the cached EditUser delegates.
        /// </summary>
        public void EditUserAsync(byte[] token, User user, object userState) {
            if ((this.onBeginEditUserDelegate == null)) {
                this.onBeginEditUserDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditUser);
            }
            if ((this.onEndEditUserDelegate == null)) {
                this.onEndEditUserDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditUser);
            }
            if ((this.onEditUserCompletedDelegate == null)) {
                this.onEditUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditUserCompleted);
            }
            // Packs as [token, user], the same layout as AddUserAsync, read back by
            // OnBeginEditUser.
            base.InvokeAsync(this.onBeginEditUserDelegate, new object[] {
                        token,
                        user}, this.onEndEditUserDelegate, this.onEditUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only a user ID and returns a single Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUser(token, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndRemoveUser(System.IAsyncResult result) {
            return base.Channel.EndRemoveUser(result);
        }
        
        /// <summary>
        /// Reads the token and the int user ID from slots 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginRemoveUser(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the removal Result in a one-element array.
        /// </summary>
        private object[] OnEndRemoveUser(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndRemoveUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises RemoveUserCompleted when the removal finishes or fails.
        /// </summary>
        private void OnRemoveUserCompleted(object state) {
            if ((this.RemoveUserCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUserCompleted(this, new RemoveUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void RemoveUserAsync(byte[] token, int userID) {
            this.RemoveUserAsync(token, userID, null);
        }
        
        /// <summary>
        /// Queues the removal using the RemoveUser delegates, which are created on first call.
        /// </summary>
        public void RemoveUserAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginRemoveUserDelegate == null)) {
                this.onBeginRemoveUserDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveUser);
            }
            if ((this.onEndRemoveUserDelegate == null)) {
                this.onEndRemoveUserDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveUser);
            }
            if ((this.onRemoveUserCompletedDelegate == null)) {
                this.onRemoveUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserCompleted);
            }
            // Worked example: removing user 42 packs as [token, 42].
            base.InvokeAsync(this.onBeginRemoveUserDelegate, new object[] {
                        token,
                        userID}, this.onEndRemoveUserDelegate, this.onRemoveUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Identifies the user by personnel code rather than by ID, and returns one Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRecoverUser(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecoverUser(token, personelCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndRecoverUser(System.IAsyncResult result) {
            return base.Channel.EndRecoverUser(result);
        }
        
        /// <summary>
        /// Slot 1 is a string, so a null personnel code passes the cast unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginRecoverUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string personelCode = ((string)(inValues[1]));
            return ((UserService)(this)).BeginRecoverUser(token, personelCode, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the recover Result in a one-element array.
        /// </summary>
        private object[] OnEndRecoverUser(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndRecoverUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises RecoverUserCompleted with the typed args built from the base-class state.
        /// </summary>
        private void OnRecoverUserCompleted(object state) {
            if ((this.RecoverUserCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RecoverUserCompleted(this, new RecoverUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState null.
        /// </summary>
        public void RecoverUserAsync(byte[] token, string personelCode) {
            this.RecoverUserAsync(token, personelCode, null);
        }
        
        /// <summary>
        /// Queues the recover call through its cached delegates.
        /// </summary>
        public void RecoverUserAsync(byte[] token, string personelCode, object userState) {
            if ((this.onBeginRecoverUserDelegate == null)) {
                this.onBeginRecoverUserDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRecoverUser);
            }
            if ((this.onEndRecoverUserDelegate == null)) {
                this.onEndRecoverUserDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRecoverUser);
            }
            if ((this.onRecoverUserCompletedDelegate == null)) {
                this.onRecoverUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecoverUserCompleted);
            }
            // Worked example: code "A1" packs as [token, "A1"], matching the string read at index
            // 1.
            base.InvokeAsync(this.onBeginRecoverUserDelegate, new object[] {
                        token,
                        personelCode}, this.onEndRecoverUserDelegate, this.onRecoverUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Three of the filter arguments are nullable, and each is forwarded as given. A null keeps
        /// its no-value state rather than becoming zero.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAdvanceSearchUser(byte[] token, SearchParameter parameter, string keyWord, System.Nullable<int> workGroupID, System.Nullable<int> officeID, System.Nullable<byte> organizationID, System.AsyncCallback callback, object asyncState) {
            // Forwards all six inputs and the callback pair to the channel in declaration order.
            return base.Channel.BeginAdvanceSearchUser(token, parameter, keyWord, workGroupID, officeID, organizationID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns an ObservableCollection of UserInfo, the same item type the single-user lookups
        /// return.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserInfo> UserService.EndAdvanceSearchUser(System.IAsyncResult result) {
            // Hands back the search result from the channel. The IAsyncResult must be the one
            // returned by BeginAdvanceSearchUser.
            return base.Channel.EndAdvanceSearchUser(result);
        }
    }
}
