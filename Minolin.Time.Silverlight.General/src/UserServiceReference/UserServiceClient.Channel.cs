/*
 * Exposes the UserService contract to callers in two forms: Begin/End pairs, and event-based
 * XxxAsync methods. Each XxxAsync method hands ClientBase.InvokeAsync three cached delegates. The
 * OnBegin delegate unpacks an object array of inputs and starts the call through the explicit
 * interface member. The OnEnd delegate finishes the call and wraps its return value in an object
 * array. The OnCompleted callback raises the matching XxxCompleted event with the packed result,
 * error, cancel flag and caller state. The explicit members forward to base.Channel, which
 * ClientBase builds through CreateChannel, so service calls end in the nested
 * UserServiceClientChannel; it sends positional argument arrays by operation name through
 * ChannelBase.BeginInvoke and EndInvoke.
 */
#pragma warning disable 1591

namespace Minolin.Time.Silverlight.General.UserServiceReference {
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
        
        /// <summary>
        /// Explicit interface member, so it can only be reached through a UserService reference,
        /// which is why OnBeginGetUserSummary casts this before calling it. The Advanced attribute
        /// hides it from the default member list in the editor, leaving GetUserSummaryAsync as the
        /// usual entry point. It adds nothing of its own; token and userID go straight to the
        /// channel's BeginInvoke.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserSummary(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserSummary(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// The result passed in must be the IAsyncResult returned by BeginGetUserSummary. A fault
        /// or communication error from the service is thrown here, inside EndInvoke. When the call
        /// was started by GetUserSummaryAsync, InvokeAsync catches that exception and reports it
        /// through the completed event's Error.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.UserSummary UserService.EndGetUserSummary(System.IAsyncResult result) {
            return base.Channel.EndGetUserSummary(result);
        }
        
        /// <summary>
        /// Begin delegate for InvokeAsync. inValues is exactly the array built in
        /// GetUserSummaryAsync, so index 0 must hold the token and index 1 the user ID. If the two
        /// sides disagree on order, the casts below throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserSummary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // Unboxing to int only works when the element is a boxed int; a boxed long, a boxed
            // short or a null element throws rather than converting.
            int userID = ((int)(inValues[1]));
            // The cast to UserService is required because the Begin member is implemented
            // explicitly and is not visible on the class type itself.
            return ((UserService)(this)).BeginGetUserSummary(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for InvokeAsync. It finishes the call and wraps the single UserSummary in a
        /// one-element array. InvokeAsync stores that array as Results, and
        /// OnGetUserSummaryCompleted passes it on to GetUserSummaryCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetUserSummary(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.UserSummary retVal = ((UserService)(this)).EndGetUserSummary(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync invokes after the End delegate has run. state is
        /// the InvokeAsyncCompletedEventArgs that InvokeAsync built, carrying the Results array,
        /// the Error, the Cancelled flag and the caller's userState.
        /// </summary>
        private void OnGetUserSummaryCompleted(object state) {
            // With no handler attached, the outcome, including any error, is dropped without
            // notice. A caller must subscribe to GetUserSummaryCompleted before the call finishes
            // in order to see the result.
            if ((this.GetUserSummaryCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers get this client as sender. They should check Error before reading the
                // typed result, because a failed call still arrives here through the same path.
                this.GetUserSummaryCompleted(this, new GetUserSummaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes null as userState; completions of several calls started
        /// this way carry no state to tell them apart.
        /// </summary>
        public void GetUserSummaryAsync(byte[] token, int userID) {
            this.GetUserSummaryAsync(token, userID, null);
        }
        
        /// <summary>
        /// Returns at once without waiting for the reply. On the first call each of the three
        /// delegates is created and stored in a field, and every later call on this client reuses
        /// them. InvokeAsync then starts OnBegin, feeds its IAsyncResult to OnEnd, and hands the
        /// outcome to OnGetUserSummaryCompleted. Example: GetUserSummaryAsync(t, 7, "row1") sends
        /// {t, 7} as inValues and later raises GetUserSummaryCompleted with UserState "row1".
        /// </summary>
        public void GetUserSummaryAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetUserSummaryDelegate == null)) {
                this.onBeginGetUserSummaryDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserSummary);
            }
            if ((this.onEndGetUserSummaryDelegate == null)) {
                this.onEndGetUserSummaryDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserSummary);
            }
            if ((this.onGetUserSummaryCompletedDelegate == null)) {
                this.onGetUserSummaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserSummaryCompleted);
            }
            // The order of this inputs array is the contract with OnBeginGetUserSummary, which
            // reads token from index 0 and userID from index 1.
            base.InvokeAsync(this.onBeginGetUserSummaryDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserSummaryDelegate, this.onGetUserSummaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same forwarding shape as the summary call, but keyed by a personnel code string instead
        /// of a numeric user ID. The Advanced attribute again keeps it out of the default member
        /// list.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserIdentity(byte[] token, string personnelCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserIdentity(token, personnelCode, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the UserIdentity read from the reply. Service faults are thrown from here and,
        /// for calls started by GetUserIdentityAsync, turn up in the completed event's Error.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.UserIdentity UserService.EndGetUserIdentity(System.IAsyncResult result) {
            return base.Channel.EndGetUserIdentity(result);
        }
        
        /// <summary>
        /// Unlike the int unboxing in the summary path, a cast to string accepts a null element.
        /// GetUserIdentityAsync(token, null) therefore reaches the channel with a null
        /// personnelCode instead of failing at this step.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserIdentity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string personnelCode = ((string)(inValues[1]));
            return ((UserService)(this)).BeginGetUserIdentity(token, personnelCode, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single UserIdentity in a one-element array so that InvokeAsync can carry it to
        /// OnGetUserIdentityCompleted as Results.
        /// </summary>
        private object[] OnEndGetUserIdentity(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.UserIdentity retVal = ((UserService)(this)).EndGetUserIdentity(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same relay as the summary completion, but it builds GetUserIdentityCompletedEventArgs so
        /// that handlers receive the identity in typed form.
        /// </summary>
        private void OnGetUserIdentityCompleted(object state) {
            // Skipped when nobody has subscribed, so the reply and any error are lost in that
            // case.
            if ((this.GetUserIdentityCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserIdentityCompleted(this, new GetUserIdentityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, like the other short overloads.
        /// </summary>
        public void GetUserIdentityAsync(byte[] token, string personnelCode) {
            this.GetUserIdentityAsync(token, personnelCode, null);
        }
        
        /// <summary>
        /// Lazily creates and caches its own three delegates, separate from the summary ones, so
        /// the two operations never share callbacks or completion events.
        /// </summary>
        public void GetUserIdentityAsync(byte[] token, string personnelCode, object userState) {
            if ((this.onBeginGetUserIdentityDelegate == null)) {
                this.onBeginGetUserIdentityDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserIdentity);
            }
            if ((this.onEndGetUserIdentityDelegate == null)) {
                this.onEndGetUserIdentityDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserIdentity);
            }
            if ((this.onGetUserIdentityCompletedDelegate == null)) {
                this.onGetUserIdentityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserIdentityCompleted);
            }
            // Inputs go in the order OnBeginGetUserIdentity reads them: token at index 0,
            // personnelCode at index 1.
            base.InvokeAsync(this.onBeginGetUserIdentityDelegate, new object[] {
                        token,
                        personnelCode}, this.onEndGetUserIdentityDelegate, this.onGetUserIdentityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Opening the client goes through the same InvokeAsync plumbing as a service call.
        /// inValues is null here and is never read; the call starts ICommunicationObject.BeginOpen
        /// on this client.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// Opening yields no value, so this returns null as Results. Only Error, Cancelled and
        /// UserState matter to OnOpenCompleted.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs rather than a typed subclass, because there is no
        /// result to hand over.
        /// </summary>
        private void OnOpenCompleted(object state) {
            // With no OpenCompleted handler, a failed open is not reported by this method.
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless form; the OpenCompleted event fires with a null UserState.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Lets callers open the client ahead of the first operation and learn the outcome through
        /// OpenCompleted. Its delegates are cached in their own fields, like those of the service
        /// operations.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            // null stands in for the inputs array because OnBeginOpen ignores it.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Mirrors OnBeginOpen for shutdown. It starts ICommunicationObject.BeginClose on this
        /// client and ignores inValues.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Close has no result either; returning null leaves the completion with only Error,
        /// Cancelled and UserState.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// Relays the close outcome to CloseCompleted subscribers, using the same untyped event
        /// arguments as the open path.
        /// </summary>
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless form that reports a null UserState to CloseCompleted.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Closes the client without blocking. Errors raised while closing reach CloseCompleted
        /// handlers through Error.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            // No inputs are passed, matching OnBeginClose, which never reads them.
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Factory that ClientBase calls to build the object behind base.Channel. Returning the
        /// nested channel class sends every explicit interface member above through its BeginInvoke
        /// and EndInvoke code.
        /// </summary>
        protected override UserService CreateChannel() {
            return new UserServiceClientChannel(this);
        }
        
        private partial class UserServiceClientChannel : System.ServiceModel.ClientBase<UserService>.ChannelBase<UserService>, UserService {
            
            /// <summary>
            /// Only ties this channel to its owning client through ChannelBase; it keeps no state
            /// of its own.
            /// </summary>
            public UserServiceClientChannel(System.ServiceModel.ClientBase<UserService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Each Begin method in this class fills an object array in the operation's parameter
            /// order and passes the operation name to BeginInvoke. ChannelBase uses that name to
            /// choose the operation in the contract, so it must match exactly. Here the token is
            /// the only argument.
            /// </summary>
            public System.IAsyncResult BeginGetAccessTemplateInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAccessTemplateInfos", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// End methods pass an empty array because none of these operations has out or ref
            /// parameters; EndInvoke would fill the array with them otherwise. The reply object is
            /// cast to the declared type, so a null reply gives null and a reply of another type
            /// throws InvalidCastException.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> EndGetAccessTemplateInfos(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo>)(base.EndInvoke("GetAccessTemplateInfos", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Two arguments: the token first, then the template ID boxed as an int. The array
            /// length must equal the number of parameters the operation expects.
            /// </summary>
            public System.IAsyncResult BeginRemoveAccessTemplate(byte[] token, int templateID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = templateID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveAccessTemplate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The IAsyncResult must come from BeginRemoveAccessTemplate. The operation name given
            /// to EndInvoke repeats the one used in Begin.
            /// </summary>
            public Result EndRemoveAccessTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveAccessTemplate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The AccessTemplate object travels in slot 1 and is serialized along with the rest of
            /// the message.
            /// </summary>
            public System.IAsyncResult BeginAddAccessTemplate(byte[] token, AccessTemplate template, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = template;
                System.IAsyncResult _result = base.BeginInvoke("AddAccessTemplate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result object from the reply.
            /// </summary>
            public Result EndAddAccessTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddAccessTemplate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The argument layout is identical to AddAccessTemplate; only the operation name
            /// string tells the two apart, so a mistyped name would send a different operation or
            /// none.
            /// </summary>
            public System.IAsyncResult BeginEditAccessTemplate(byte[] token, AccessTemplate template, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = template;
                System.IAsyncResult _result = base.BeginInvoke("EditAccessTemplate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Same cast pattern as EndAddAccessTemplate, under the EditAccessTemplate name.
            /// </summary>
            public Result EndEditAccessTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditAccessTemplate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Operation with the token as its only argument.
            /// </summary>
            public System.IAsyncResult BeginGetUserAccessProfile(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetUserAccessProfile", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The cast requires the deserialized reply to be an ObservableCollection of
            /// UserAccessProfile.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserAccessProfile> EndGetUserAccessProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserAccessProfile> _result = ((System.Collections.ObjectModel.ObservableCollection<UserAccessProfile>)(base.EndInvoke("GetUserAccessProfile", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Another token-only call. Its End method returns the same AccessTemplateInfo
            /// collection type as GetAccessTemplateInfos.
            /// </summary>
            public System.IAsyncResult BeginGetAuthorizedAccessTemplate(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAuthorizedAccessTemplate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The two operations share a result type, so the name string is the only thing that
            /// tells their replies apart.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> EndGetAuthorizedAccessTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo>)(base.EndInvoke("GetAuthorizedAccessTemplate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token-only request.
            /// </summary>
            public System.IAsyncResult BeginGetAccessTemplateUserCounts(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAccessTemplateUserCounts", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of AccessTemplateUserCount items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<AccessTemplateUserCount> EndGetAccessTemplateUserCounts(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<AccessTemplateUserCount> _result = ((System.Collections.ObjectModel.ObservableCollection<AccessTemplateUserCount>)(base.EndInvoke("GetAccessTemplateUserCounts", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token-only request.
            /// </summary>
            public System.IAsyncResult BeginGetAccesses(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAccesses", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of Access items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Access> EndGetAccesses(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Access> _result = ((System.Collections.ObjectModel.ObservableCollection<Access>)(base.EndInvoke("GetAccesses", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Fetches one template: the token goes in slot 0 and the template ID, boxed as an int,
            /// in slot 1.
            /// </summary>
            public System.IAsyncResult BeginGetAccessTemplate(byte[] token, int accessTemplateID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = accessTemplateID;
                System.IAsyncResult _result = base.BeginInvoke("GetAccessTemplate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single AccessTemplate, or null when the reply carries none.
            /// </summary>
            public AccessTemplate EndGetAccessTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                AccessTemplate _result = ((AccessTemplate)(base.EndInvoke("GetAccessTemplate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The only operation in this class whose first argument is not a token. The user name,
            /// password bytes, numeric id and text fill four slots in that order.
            /// </summary>
            public System.IAsyncResult BeginSignIn(string userName, byte[] password, int id, string text, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = password;
                _args[2] = id;
                _args[3] = text;
                System.IAsyncResult _result = base.BeginInvoke("SignIn", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The sign-in outcome comes back as a single Result object.
            /// </summary>
            public Result EndSignIn(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("SignIn", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Boxing a Nullable&lt;int&gt; that has no value stores a null reference, and one with
            /// a value stores the plain boxed int. Example: with officeID = null and workGroupID =
            /// 3, slot 2 holds null and slot 3 holds a boxed 3. organizationID is a non-nullable
            /// byte, so slot 1 always holds a boxed byte.
            /// </summary>
            public System.IAsyncResult BeginGetUserSummaries(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = organizationID;
                _args[2] = officeID;
                _args[3] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserSummaries", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of UserSummary items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserSummary> EndGetUserSummaries(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserSummary> _result = ((System.Collections.ObjectModel.ObservableCollection<UserSummary>)(base.EndInvoke("GetUserSummaries", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token and user ID, in that order.
            /// </summary>
            public System.IAsyncResult BeginGetUserProfile(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserProfile", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a UserProfile for the given user ID.
            /// </summary>
            public UserProfile EndGetUserProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                UserProfile _result = ((UserProfile)(base.EndInvoke("GetUserProfile", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Looks the user up by code string rather than by ID.
            /// </summary>
            public System.IAsyncResult BeginGetUserCardex(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = personelCode;
                System.IAsyncResult _result = base.BeginInvoke("GetUserCardex", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the same UserProfile type as GetUserProfile, again separated only by the
            /// operation name.
            /// </summary>
            public UserProfile EndGetUserCardex(System.IAsyncResult result) {
                object[] _args = new object[0];
                UserProfile _result = ((UserProfile)(base.EndInvoke("GetUserCardex", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Five slots: token, user ID, then three flags boxed as bool. The three flags share
            /// one type, so swapping two of them compiles and runs while sending different
            /// meanings, and only the order here keeps them straight.
            /// </summary>
            public System.IAsyncResult BeginGetUserInfoByUserID(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = underControl;
                _args[3] = underPosition;
                _args[4] = justDelegate;
                System.IAsyncResult _result = base.BeginInvoke("GetUserInfoByUserID", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single UserInfo.
            /// </summary>
            public UserInfo EndGetUserInfoByUserID(System.IAsyncResult result) {
                object[] _args = new object[0];
                UserInfo _result = ((UserInfo)(base.EndInvoke("GetUserInfoByUserID", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Six slots. Deleted is a Nullable&lt;bool&gt;: with no value its slot holds null,
            /// otherwise a boxed true or false. The other three flags are plain bools and always
            /// hold a value.
            /// </summary>
            public System.IAsyncResult BeginGetUserInfoByPersonelCode(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, System.Nullable<bool> Deleted, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = token;
                _args[1] = personelCode;
                _args[2] = underControl;
                _args[3] = underPosition;
                _args[4] = justDelegate;
                _args[5] = Deleted;
                System.IAsyncResult _result = base.BeginInvoke("GetUserInfoByPersonelCode", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Shares the UserInfo return type with EndGetUserInfoByUserID.
            /// </summary>
            public UserInfo EndGetUserInfoByPersonelCode(System.IAsyncResult result) {
                object[] _args = new object[0];
                UserInfo _result = ((UserInfo)(base.EndInvoke("GetUserInfoByPersonelCode", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// statusID is boxed as a byte and userID as an int. Their positions must match the
            /// operation's parameter order, or the service receives mismatched values.
            /// </summary>
            public System.IAsyncResult BeginUpdateStatus(byte[] token, byte statusID, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = statusID;
                _args[2] = userID;
                System.IAsyncResult _result = base.BeginInvoke("UpdateStatus", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result for the status change.
            /// </summary>
            public Result EndUpdateStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateStatus", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The deleted flag travels as a boxed bool in slot 2, after the user ID.
            /// </summary>
            public System.IAsyncResult BeginEditUserDeleted(byte[] token, int userID, bool deleted, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = deleted;
                System.IAsyncResult _result = base.BeginInvoke("EditUserDeleted", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndEditUserDeleted(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditUserDeleted", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token and user ID, in that order.
            /// </summary>
            public System.IAsyncResult BeginGetUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a User object, or null when the reply carries none.
            /// </summary>
            public User EndGetUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("GetUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Three slots: token, user ID, then work group ID, both IDs boxed as int. Swapping the
            /// two int arguments compiles and runs, but sends each ID in the other's place.
            /// </summary>
            public System.IAsyncResult BeginGetUserProfileLaw(byte[] token, int userID, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserProfileLaw", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to LawProfile.
            /// </summary>
            public LawProfile EndGetUserProfileLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                LawProfile _result = ((LawProfile)(base.EndInvoke("GetUserProfileLaw", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The User object in slot 1 is serialized into the request.
            /// </summary>
            public System.IAsyncResult BeginAddUser(byte[] token, User user, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = user;
                System.IAsyncResult _result = base.BeginInvoke("AddUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unlike most write operations here, the reply is a collection of Result rather than a
            /// single Result.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Result> EndAddUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Result> _result = ((System.Collections.ObjectModel.ObservableCollection<Result>)(base.EndInvoke("AddUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout as AddUser, but under the EditUser operation name.
            /// </summary>
            public System.IAsyncResult BeginEditUser(byte[] token, User user, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = user;
                System.IAsyncResult _result = base.BeginInvoke("EditUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Also returns a collection of Result.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Result> EndEditUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Result> _result = ((System.Collections.ObjectModel.ObservableCollection<Result>)(base.EndInvoke("EditUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token and user ID.
            /// </summary>
            public System.IAsyncResult BeginRemoveUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndRemoveUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Identifies the user by code string rather than by ID.
            /// </summary>
            public System.IAsyncResult BeginRecoverUser(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = personelCode;
                System.IAsyncResult _result = base.BeginInvoke("RecoverUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndRecoverUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RecoverUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Six slots. The three nullable filters become null references when empty.
            /// organizationID is a nullable byte here and comes last, unlike GetUserSummaries,
            /// where it is a plain byte in second place.
            /// </summary>
            public System.IAsyncResult BeginAdvanceSearchUser(byte[] token, SearchParameter parameter, string keyWord, System.Nullable<int> workGroupID, System.Nullable<int> officeID, System.Nullable<byte> organizationID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = token;
                _args[1] = parameter;
                _args[2] = keyWord;
                _args[3] = workGroupID;
                _args[4] = officeID;
                _args[5] = organizationID;
                System.IAsyncResult _result = base.BeginInvoke("AdvanceSearchUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of UserInfo items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserInfo> EndAdvanceSearchUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<UserInfo>)(base.EndInvoke("AdvanceSearchUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes a single work group ID, boxed as int.
            /// </summary>
            public System.IAsyncResult BeginGetUsersByWorkGroupID(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetUsersByWorkGroupID", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of UserInfo items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserInfo> EndGetUsersByWorkGroupID(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<UserInfo>)(base.EndInvoke("GetUsersByWorkGroupID", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token-only request.
            /// </summary>
            public System.IAsyncResult BeginGetOperatorCount(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetOperatorCount", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of OperatorCount items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<OperatorCount> EndGetOperatorCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<OperatorCount> _result = ((System.Collections.ObjectModel.ObservableCollection<OperatorCount>)(base.EndInvoke("GetOperatorCount", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The role ID is boxed as a byte, so the value must fit in 0 to 255 before the call is
            /// made.
            /// </summary>
            public System.IAsyncResult BeginGetOperatorInfosByRoleID(byte[] token, byte roleID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = roleID;
                System.IAsyncResult _result = base.BeginInvoke("GetOperatorInfosByRoleID", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of UserInfo items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserInfo> EndGetOperatorInfosByRoleID(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<UserInfo>)(base.EndInvoke("GetOperatorInfosByRoleID", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The collection of work group IDs is stored in slot 1 by reference and serialized
            /// when the message is sent.
            /// </summary>
            public System.IAsyncResult BeginGetUsersByWorkGroupIDs(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> workGroupIDs, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupIDs;
                System.IAsyncResult _result = base.BeginInvoke("GetUsersByWorkGroupIDs", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of UserInfo items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<UserInfo> EndGetUsersByWorkGroupIDs(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<UserInfo>)(base.EndInvoke("GetUsersByWorkGroupIDs", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The old and new passwords are both byte arrays, so swapping them compiles and runs
            /// without error; slot 1 must hold the old value and slot 2 the new one. The user ID
            /// comes last.
            /// </summary>
            public System.IAsyncResult BeginUpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = oldPassword;
                _args[2] = newPassword;
                _args[3] = userID;
                System.IAsyncResult _result = base.BeginInvoke("UpdatePassword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndUpdatePassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdatePassword", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token and user ID.
            /// </summary>
            public System.IAsyncResult BeginResetPassword(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("ResetPassword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndResetPassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ResetPassword", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Looks up a single User by code string.
            /// </summary>
            public System.IAsyncResult BeginGetUserByPersonelCode(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = personelCode;
                System.IAsyncResult _result = base.BeginInvoke("GetUserByPersonelCode", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a User, or null when the reply carries none.
            /// </summary>
            public User EndGetUserByPersonelCode(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("GetUserByPersonelCode", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Token and user ID.
            /// </summary>
            public System.IAsyncResult BeginGetUserEmploymentHistories(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserEmploymentHistories", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Reply cast to a collection of EmploymentHistory items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<EmploymentHistory> EndGetUserEmploymentHistories(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<EmploymentHistory> _result = ((System.Collections.ObjectModel.ObservableCollection<EmploymentHistory>)(base.EndInvoke("GetUserEmploymentHistories", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One EmploymentHistory for one user: the record sits in slot 1 and the user ID in
            /// slot 2.
            /// </summary>
            public System.IAsyncResult BeginAddEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = employment;
                _args[2] = userID;
                System.IAsyncResult _result = base.BeginInvoke("AddEmploymentHistory", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Result.
            /// </summary>
            public Result EndAddEmploymentHistory(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddEmploymentHistory", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One EmploymentHistory record together with a collection of user IDs in slot 2, so a
            /// single request covers several users.
            /// </summary>
            public System.IAsyncResult BeginAddEmploymentHistories(byte[] token, EmploymentHistory employment, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = employment;
                _args[2] = userIDs;
                System.IAsyncResult _result = base.BeginInvoke("AddEmploymentHistories", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Even with several users in the request, a single Result comes back rather than one
            /// per user.
            /// </summary>
            public Result EndAddEmploymentHistories(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddEmploymentHistories", _args, result)));
                return _result;
            }
        }
    }
}

#pragma warning restore 1591
