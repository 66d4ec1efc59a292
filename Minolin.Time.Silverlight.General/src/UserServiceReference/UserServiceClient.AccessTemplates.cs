/*
 * Client-side proxy operations for a WCF user service, covering access templates, access lists,
 * sign-in and user lookups, all run through the event-based asynchronous pattern of ClientBase.
 * Most operations are a chain: a public XxxAsync method creates three delegates on first use and
 * caches them, then hands them to ClientBase.InvokeAsync with the call arguments packed into an
 * object array. InvokeAsync calls the OnBeginXxx delegate, which unpacks that array by position
 * and calls the explicit UserService.BeginXxx implementation, which forwards to base.Channel. When
 * the reply arrives, OnEndXxx calls EndXxx and wraps the single return value in a one-element
 * array, and OnXxxCompleted turns the resulting InvokeAsyncCompletedEventArgs into a typed event
 * args object and raises the XxxCompleted event if anyone subscribed. The position of each value
 * in the packed array is the contract between an XxxAsync method and its OnBeginXxx, so the two
 * must always be changed together.
 */
namespace Minolin.Time.Silverlight.General.UserServiceReference {
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
        /// <remarks/>
        /// Removes the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="templateID" type="int">The template ID.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void RemoveAccessTemplateAsync(byte[] token, int templateID, object userState) {
            // The begin delegate is built on the first call and kept in the field, so every later
            // RemoveAccessTemplateAsync call reuses the same instance instead of allocating a new
            // delegate each time.
            if ((this.onBeginRemoveAccessTemplateDelegate == null)) {
                this.onBeginRemoveAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveAccessTemplate);
            }
            // Same lazy caching for the end delegate, which InvokeAsync calls once the channel
            // reports that the remove call has finished.
            if ((this.onEndRemoveAccessTemplateDelegate == null)) {
                this.onEndRemoveAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveAccessTemplate);
            }
            // The completion callback is a SendOrPostCallback because InvokeAsync posts it through
            // the synchronization context captured when the call started, so the completed event
            // is raised on the caller's context rather than on the channel's I/O thread.
            if ((this.onRemoveAccessTemplateCompletedDelegate == null)) {
                this.onRemoveAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAccessTemplateCompleted);
            }
            // Packs token at index 0 and templateID at index 1; the begin delegate reads them back
            // by those positions, so swapping the order here without changing the reader would
            // break the cast. The userState object is not sent to the service; it travels through
            // InvokeAsync untouched and comes back as UserState in the completed event args, which
            // lets a caller tell apart overlapping calls.
            base.InvokeAsync(this.onBeginRemoveAccessTemplateDelegate, new object[] {
                        token,
                        templateID}, this.onEndRemoveAccessTemplateDelegate, this.onRemoveAccessTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation, so it can only be called through a UserService
        /// reference; EditorBrowsable Advanced hides it from normal IntelliSense lists so callers
        /// see the XxxAsync methods first. It adds nothing of its own and forwards straight to the
        /// channel, which calls callback when the reply arrives.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddAccessTemplate(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template, System.AsyncCallback callback, object asyncState) {
            // The channel returns the IAsyncResult that EndAddAccessTemplate later needs;
            // asyncState is passed through so InvokeAsync can match the reply to its own
            // bookkeeping.
            return base.Channel.BeginAddAccessTemplate(token, template, callback, asyncState);
        }
        
        /// <summary>
        /// A service fault or transport error surfaces as an exception thrown from this End call;
        /// when it is reached through InvokeAsync, ClientBase catches that exception and delivers
        /// it as Error in the completed event args instead of letting it escape.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndAddAccessTemplate(System.IAsyncResult result) {
            // Must be given the same IAsyncResult that BeginAddAccessTemplate returned, which
            // InvokeAsync guarantees when it drives the pair.
            return base.Channel.EndAddAccessTemplate(result);
        }
        
        /// <summary>
        /// Adapter with the BeginOperationDelegate signature: InvokeAsync only knows about an
        /// object array, so this unpacks it into typed values before starting the real call.
        /// </summary>
        private System.IAsyncResult OnBeginAddAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 must hold the token because AddAccessTemplateAsync packs it first; a value
            // of another type here would raise InvalidCastException.
            byte[] token = ((byte[])(inValues[0]));
            // A null template survives the cast as null and is forwarded as is; nothing in this
            // method checks it.
            Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template = ((Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate)(inValues[1]));
            // The cast of this to UserService is needed because BeginAddAccessTemplate is an
            // explicit interface member and is not reachable through the class type directly.
            return ((UserService)(this)).BeginAddAccessTemplate(token, template, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter with the EndOperationDelegate signature: InvokeAsync expects results as an
        /// object array, so the single Result value is wrapped in a one-element array that later
        /// arrives as e.Results.
        /// </summary>
        private object[] OnEndAddAccessTemplate(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndAddAccessTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the synchronization context captured by InvokeAsync, typically the UI thread, so
        /// handlers can touch UI objects directly. With no subscriber the result, including any
        /// error, is dropped silently.
        /// </summary>
        private void OnAddAccessTemplateCompleted(object state) {
            if ((this.AddAccessTemplateCompleted != null)) {
                // The cast is valid because InvokeAsync always hands this callback an
                // InvokeAsyncCompletedEventArgs as its state object.
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies the four pieces InvokeAsync collected, the results array, any caught
                // exception, the cancel flag and the caller's userState, into the typed args so
                // handlers can read the result without unpacking object arrays themselves.
                this.AddAccessTemplateCompleted(this, new AddAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// Adds the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="template" type="Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate">The template.</param>
        public void AddAccessTemplateAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template) {
            // Convenience overload that passes a null userState, so the completed event's
            // UserState will be null for calls made this way.
            this.AddAccessTemplateAsync(token, template, null);
        }
        
        /// <remarks/>
        /// adds the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="template" type="Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate">The template.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void AddAccessTemplateAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template, object userState) {
            // Each operation keeps its own trio of cached delegates, so starting an add never
            // touches the delegates of edit or remove.
            if ((this.onBeginAddAccessTemplateDelegate == null)) {
                this.onBeginAddAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginAddAccessTemplate);
            }
            if ((this.onEndAddAccessTemplateDelegate == null)) {
                this.onEndAddAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndAddAccessTemplate);
            }
            if ((this.onAddAccessTemplateCompletedDelegate == null)) {
                this.onAddAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAccessTemplateCompleted);
            }
            // Token goes at index 0 and template at index 1, matching the reads in
            // OnBeginAddAccessTemplate; a template of null is packed and forwarded as null.
            base.InvokeAsync(this.onBeginAddAccessTemplateDelegate, new object[] {
                        token,
                        template}, this.onEndAddAccessTemplateDelegate, this.onAddAccessTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the edit call to the channel with the same shape as the add call; the two
        /// differ only in which service operation the channel invokes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditAccessTemplate(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditAccessTemplate(token, template, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's Result for the edit; an exception thrown here is caught by
        /// InvokeAsync and reported through the completed event's Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndEditAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndEditAccessTemplate(result);
        }
        
        /// <summary>
        /// Reads the packed values back in the order EditAccessTemplateAsync wrote them, token
        /// first and template second.
        /// </summary>
        private System.IAsyncResult OnBeginEditAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template = ((Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate)(inValues[1]));
            // Goes through the interface cast so the explicit BeginEditAccessTemplate
            // implementation above is the one called.
            return ((UserService)(this)).BeginEditAccessTemplate(token, template, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the edit Result in a one-element array, the shape InvokeAsync passes on as
        /// e.Results.
        /// </summary>
        private object[] OnEndEditAccessTemplate(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndEditAccessTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises EditAccessTemplateCompleted on the captured context; with no handler attached
        /// nothing happens and the outcome is discarded.
        /// </summary>
        private void OnEditAccessTemplateCompleted(object state) {
            if ((this.EditAccessTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args carry the same results array built by OnEndEditAccessTemplate, so
                // the edit's Result is the array's only element.
                this.EditAccessTemplateCompleted(this, new EditAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// edits the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="template" type="Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate">The template.</param>
        public void EditAccessTemplateAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template) {
            // Shorthand for the three-argument overload with no userState.
            this.EditAccessTemplateAsync(token, template, null);
        }
        
        /// <remarks/>
        /// edits the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="template" type="Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate">The template.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void EditAccessTemplateAsync(byte[] token, Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate template, object userState) {
            // Lazy creation means the first EditAccessTemplateAsync call pays for building the
            // delegates and later calls do not.
            if ((this.onBeginEditAccessTemplateDelegate == null)) {
                this.onBeginEditAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditAccessTemplate);
            }
            if ((this.onEndEditAccessTemplateDelegate == null)) {
                this.onEndEditAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditAccessTemplate);
            }
            if ((this.onEditAccessTemplateCompletedDelegate == null)) {
                this.onEditAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditAccessTemplateCompleted);
            }
            // The array order, token then template, is what OnBeginEditAccessTemplate depends on;
            // both sides must change together.
            base.InvokeAsync(this.onBeginEditAccessTemplateDelegate, new object[] {
                        token,
                        template}, this.onEndEditAccessTemplateDelegate, this.onEditAccessTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Operation with only a token as input; the channel call carries nothing else besides the
        /// callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserAccessProfile(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserAccessProfile(token, callback, asyncState);
        }
        
        /// <summary>
        /// The reply is an ObservableCollection, a type that raises change notifications when items
        /// are added or removed, so it can be bound directly to a list control.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserAccessProfile> UserService.EndGetUserAccessProfile(System.IAsyncResult result) {
            return base.Channel.EndGetUserAccessProfile(result);
        }
        
        /// <summary>
        /// Only index 0 is read because GetUserAccessProfileAsync packs a one-element array holding
        /// just the token.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserAccessProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetUserAccessProfile(token, callback, asyncState);
        }
        
        /// <summary>
        /// Even a collection result is placed in a one-element array, so e.Results has length 1
        /// with the whole collection as its only item.
        /// </summary>
        private object[] OnEndGetUserAccessProfile(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserAccessProfile> retVal = ((UserService)(this)).EndGetUserAccessProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the captured context; if no handler is attached the fetched collection is
        /// dropped.
        /// </summary>
        private void OnGetUserAccessProfileCompleted(object state) {
            if ((this.GetUserAccessProfileCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers receive the collection through the typed args built from e.Results.
                this.GetUserAccessProfileCompleted(this, new GetUserAccessProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the user access profile.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        public void GetUserAccessProfileAsync(byte[] token) {
            // Calls the fuller overload with a null userState.
            this.GetUserAccessProfileAsync(token, null);
        }
        
        /// <remarks/>
        /// gets the user access profile.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetUserAccessProfileAsync(byte[] token, object userState) {
            // Same lazy cache pattern as the other operations, with fields dedicated to the access
            // profile query.
            if ((this.onBeginGetUserAccessProfileDelegate == null)) {
                this.onBeginGetUserAccessProfileDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserAccessProfile);
            }
            if ((this.onEndGetUserAccessProfileDelegate == null)) {
                this.onEndGetUserAccessProfileDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserAccessProfile);
            }
            if ((this.onGetUserAccessProfileCompletedDelegate == null)) {
                this.onGetUserAccessProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserAccessProfileCompleted);
            }
            // A one-element array, since the token is the only argument this operation sends.
            base.InvokeAsync(this.onBeginGetUserAccessProfileDelegate, new object[] {
                        token}, this.onEndGetUserAccessProfileDelegate, this.onGetUserAccessProfileCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Token-only query forwarded to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetAuthorizedAccessTemplate(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedAccessTemplate(token, callback, asyncState);
        }
        
        /// <summary>
        /// The service's answer is a collection of AccessTemplateInfo items rather than full
        /// AccessTemplate objects.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateInfo> UserService.EndGetAuthorizedAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedAccessTemplate(result);
        }
        
        /// <summary>
        /// Unpacks the single token packed by GetAuthorizedAccessTemplateAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAuthorizedAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetAuthorizedAccessTemplate(token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection so InvokeAsync can carry it as e.Results.
        /// </summary>
        private object[] OnEndGetAuthorizedAccessTemplate(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateInfo> retVal = ((UserService)(this)).EndGetAuthorizedAccessTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the posted callback on the captured context; no subscriber means no event.
        /// </summary>
        private void OnGetAuthorizedAccessTemplateCompleted(object state) {
            if ((this.GetAuthorizedAccessTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Builds typed args from the generic ones so subscribers get the
                // AccessTemplateInfo collection without casting.
                this.GetAuthorizedAccessTemplateCompleted(this, new GetAuthorizedAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the authorized access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        public void GetAuthorizedAccessTemplateAsync(byte[] token) {
            // No-userState overload; the completed event's UserState will be null.
            this.GetAuthorizedAccessTemplateAsync(token, null);
        }
        
        /// <remarks/>
        /// gets the authorized access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetAuthorizedAccessTemplateAsync(byte[] token, object userState) {
            // Delegates are created once and reused for every later call of this operation.
            if ((this.onBeginGetAuthorizedAccessTemplateDelegate == null)) {
                this.onBeginGetAuthorizedAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetAuthorizedAccessTemplate);
            }
            if ((this.onEndGetAuthorizedAccessTemplateDelegate == null)) {
                this.onEndGetAuthorizedAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetAuthorizedAccessTemplate);
            }
            if ((this.onGetAuthorizedAccessTemplateCompletedDelegate == null)) {
                this.onGetAuthorizedAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAuthorizedAccessTemplateCompleted);
            }
            // Starts the call with a one-element argument array holding the token.
            base.InvokeAsync(this.onBeginGetAuthorizedAccessTemplateDelegate, new object[] {
                        token}, this.onEndGetAuthorizedAccessTemplateDelegate, this.onGetAuthorizedAccessTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Token-only call whose reply is a collection of per-template user counts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetAccessTemplateUserCounts(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccessTemplateUserCounts(token, callback, asyncState);
        }
        
        /// <summary>
        /// The result type is AccessTemplateUserCount, distinct from the template info and profile
        /// types used by the neighbouring operations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateUserCount> UserService.EndGetAccessTemplateUserCounts(System.IAsyncResult result) {
            return base.Channel.EndGetAccessTemplateUserCounts(result);
        }
        
        /// <summary>
        /// Reads index 0 only, matching the one-element array packed in
        /// GetAccessTemplateUserCountsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAccessTemplateUserCounts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetAccessTemplateUserCounts(token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the counts collection in a one-element results array.
        /// </summary>
        private object[] OnEndGetAccessTemplateUserCounts(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateUserCount> retVal = ((UserService)(this)).EndGetAccessTemplateUserCounts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAccessTemplateUserCountsCompleted on the captured context when a handler
        /// exists.
        /// </summary>
        private void OnGetAccessTemplateUserCountsCompleted(object state) {
            if ((this.GetAccessTemplateUserCountsCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Passes Error and Cancelled through, so a handler must check Error before relying
                // on the result.
                this.GetAccessTemplateUserCountsCompleted(this, new GetAccessTemplateUserCountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the access template user counts.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        public void GetAccessTemplateUserCountsAsync(byte[] token) {
            // Delegates to the overload below with userState set to null.
            this.GetAccessTemplateUserCountsAsync(token, null);
        }
        
        /// <remarks/>
        /// gets the access template user counts.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetAccessTemplateUserCountsAsync(byte[] token, object userState) {
            // Lazy creation of the begin delegate for the counts query.
            if ((this.onBeginGetAccessTemplateUserCountsDelegate == null)) {
                this.onBeginGetAccessTemplateUserCountsDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetAccessTemplateUserCounts);
            }
            if ((this.onEndGetAccessTemplateUserCountsDelegate == null)) {
                this.onEndGetAccessTemplateUserCountsDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetAccessTemplateUserCounts);
            }
            if ((this.onGetAccessTemplateUserCountsCompletedDelegate == null)) {
                this.onGetAccessTemplateUserCountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccessTemplateUserCountsCompleted);
            }
            // Packs just the token; there are no other inputs to this query.
            base.InvokeAsync(this.onBeginGetAccessTemplateUserCountsDelegate, new object[] {
                        token}, this.onEndGetAccessTemplateUserCountsDelegate, this.onGetAccessTemplateUserCountsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Token-only call that returns a collection of Access items.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetAccesses(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccesses(token, callback, asyncState);
        }
        
        /// <summary>
        /// Any fault in fetching the accesses is thrown from this End call and captured by
        /// InvokeAsync into Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.Access> UserService.EndGetAccesses(System.IAsyncResult result) {
            return base.Channel.EndGetAccesses(result);
        }
        
        /// <summary>
        /// Unpacks the token written at index 0 by GetAccessesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAccesses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetAccesses(token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Access collection in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetAccesses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.Access> retVal = ((UserService)(this)).EndGetAccesses(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted to the captured context; a missing subscriber means the accesses are discarded.
        /// </summary>
        private void OnGetAccessesCompleted(object state) {
            if ((this.GetAccessesCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args are built from the same four values InvokeAsync collected for
                // this call.
                this.GetAccessesCompleted(this, new GetAccessesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the accesses.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        public void GetAccessesAsync(byte[] token) {
            // Passes a null userState so callers who do not need correlation can use the shorter
            // form.
            this.GetAccessesAsync(token, null);
        }
        
        /// <remarks/>
        /// gets the accesses.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetAccessesAsync(byte[] token, object userState) {
            // Creates and caches the begin delegate the first time accesses are requested.
            if ((this.onBeginGetAccessesDelegate == null)) {
                this.onBeginGetAccessesDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetAccesses);
            }
            if ((this.onEndGetAccessesDelegate == null)) {
                this.onEndGetAccessesDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetAccesses);
            }
            if ((this.onGetAccessesCompletedDelegate == null)) {
                this.onGetAccessesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccessesCompleted);
            }
            // Single-element argument array containing the token.
            base.InvokeAsync(this.onBeginGetAccessesDelegate, new object[] {
                        token}, this.onEndGetAccessesDelegate, this.onGetAccessesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one template by its integer ID, forwarded with the token to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetAccessTemplate(byte[] token, int accessTemplateID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccessTemplate(token, accessTemplateID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a single AccessTemplate rather than a collection, unlike the other query
        /// operations here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate UserService.EndGetAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndGetAccessTemplate(result);
        }
        
        /// <summary>
        /// Unpacks two values: the token at index 0 and the template ID at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // The ID was boxed as an int when GetAccessTemplateAsync built the array, so this
            // unboxing cast succeeds; for example 12 is stored as a boxed Int32 and comes back as
            // 12. A box of any other numeric type would make this cast throw.
            int accessTemplateID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetAccessTemplate(token, accessTemplateID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single AccessTemplate in a one-element array; a null template from the service
        /// is wrapped as null.
        /// </summary>
        private object[] OnEndGetAccessTemplate(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplate retVal = ((UserService)(this)).EndGetAccessTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the captured context only when GetAccessTemplateCompleted has a handler.
        /// </summary>
        private void OnGetAccessTemplateCompleted(object state) {
            if ((this.GetAccessTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args carry the template from e.Results along with any error and the
                // caller's userState.
                this.GetAccessTemplateCompleted(this, new GetAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="accessTemplateID" type="int">The access template ID.</param>
        public void GetAccessTemplateAsync(byte[] token, int accessTemplateID) {
            // Convenience form of the ID lookup with no userState.
            this.GetAccessTemplateAsync(token, accessTemplateID, null);
        }
        
        /// <remarks/>
        /// gets the access template.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="accessTemplateID" type="int">The access template ID.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetAccessTemplateAsync(byte[] token, int accessTemplateID, object userState) {
            // Per-operation cached delegates, so fetching a template by ID does not interfere with
            // the other queries' delegates.
            if ((this.onBeginGetAccessTemplateDelegate == null)) {
                this.onBeginGetAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetAccessTemplate);
            }
            if ((this.onEndGetAccessTemplateDelegate == null)) {
                this.onEndGetAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetAccessTemplate);
            }
            if ((this.onGetAccessTemplateCompletedDelegate == null)) {
                this.onGetAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccessTemplateCompleted);
            }
            // Token at index 0 and accessTemplateID at index 1; the int is boxed here and unboxed
            // in OnBeginGetAccessTemplate.
            base.InvokeAsync(this.onBeginGetAccessTemplateDelegate, new object[] {
                        token,
                        accessTemplateID}, this.onEndGetAccessTemplateDelegate, this.onGetAccessTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sign-in is the one operation here that takes no token; it sends a user name, the
        /// password bytes, an integer id and a text value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginSignIn(string userName, byte[] password, int id, string text, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSignIn(userName, password, id, text, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a Result, the same type used by the add and edit operations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.Result UserService.EndSignIn(System.IAsyncResult result) {
            return base.Channel.EndSignIn(result);
        }
        
        /// <summary>
        /// Unpacks four positional values, so the order userName, password, id, text in SignInAsync
        /// must match exactly.
        /// </summary>
        private System.IAsyncResult OnBeginSignIn(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            // The password is carried as a byte array; this method passes it on without inspecting
            // or altering it.
            byte[] password = ((byte[])(inValues[1]));
            // Unboxes the id; this works because SignInAsync boxed it from an int parameter.
            int id = ((int)(inValues[2]));
            // A null text casts to null and is forwarded unchanged.
            string text = ((string)(inValues[3]));
            return ((UserService)(this)).BeginSignIn(userName, password, id, text, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the sign-in Result in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndSignIn(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.Result retVal = ((UserService)(this)).EndSignIn(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SignInCompleted on the captured context; if nobody listens, the Result is lost
        /// and the caller never learns the outcome.
        /// </summary>
        private void OnSignInCompleted(object state) {
            if ((this.SignInCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // A failed sign-in call at the transport level arrives as Error here rather than
                // as an exception on the calling thread.
                this.SignInCompleted(this, new SignInCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// sign in.
        /// </remarks>
        /// <param name="userName" type="string">Name of the user.</param>
        /// <param name="password" type="byte[]">The password.</param>
        /// <param name="id" type="int">The id.</param>
        /// <param name="text" type="string">The text.</param>
        public void SignInAsync(string userName, byte[] password, int id, string text) {
            // Four-argument form that sends null as userState.
            this.SignInAsync(userName, password, id, text, null);
        }
        
        /// <remarks/>
        /// sign in.
        /// </remarks>
        /// <param name="userName" type="string">Name of the user.</param>
        /// <param name="password" type="byte[]">The password.</param>
        /// <param name="id" type="int">The id.</param>
        /// <param name="text" type="string">The text.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void SignInAsync(string userName, byte[] password, int id, string text, object userState) {
            // Lazy delegate creation for sign-in, mirroring the other operations.
            if ((this.onBeginSignInDelegate == null)) {
                this.onBeginSignInDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginSignIn);
            }
            if ((this.onEndSignInDelegate == null)) {
                this.onEndSignInDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndSignIn);
            }
            if ((this.onSignInCompletedDelegate == null)) {
                this.onSignInCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSignInCompleted);
            }
            // Packs four values in the exact order OnBeginSignIn reads them: indices 0 to 3 hold
            // userName, password, id and text.
            base.InvokeAsync(this.onBeginSignInDelegate, new object[] {
                        userName,
                        password,
                        id,
                        text}, this.onEndSignInDelegate, this.onSignInCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Filters the summaries by a byte organization ID and two optional integer IDs; null for
        /// either optional value is forwarded as null.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserSummaries(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserSummaries(token, organizationID, officeID, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of UserSummary items for the given filters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserSummary> UserService.EndGetUserSummaries(System.IAsyncResult result) {
            return base.Channel.EndGetUserSummaries(result);
        }
        
        /// <summary>
        /// Unpacks four values whose types must match how GetUserSummariesAsync boxed them.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserSummaries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // Unboxing must name the exact boxed type; because the array was built from a byte
            // parameter the box holds a Byte, so casting to byte succeeds, whereas casting that
            // same box to int would throw.
            byte organizationID = ((byte)(inValues[1]));
            // A null int? boxes to a null reference, and casting null back to int? gives an empty
            // nullable; a value such as 5 boxes as Int32 and unboxes to 5.
            System.Nullable<int> officeID = ((System.Nullable<int>)(inValues[2]));
            // Same nullable round trip as officeID, so a missing work group stays null all the way
            // to the channel.
            System.Nullable<int> workGroupID = ((System.Nullable<int>)(inValues[3]));
            return ((UserService)(this)).BeginGetUserSummaries(token, organizationID, officeID, workGroupID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the summaries collection in a one-element results array.
        /// </summary>
        private object[] OnEndGetUserSummaries(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.UserSummary> retVal = ((UserService)(this)).EndGetUserSummaries(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserSummariesCompleted on the captured context when a handler is attached.
        /// </summary>
        private void OnGetUserSummariesCompleted(object state) {
            if ((this.GetUserSummariesCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // Typed args built from the generic completion data for the summaries query.
                this.GetUserSummariesCompleted(this, new GetUserSummariesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the user summaries.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="organizationID" type="byte">The organization ID.</param>
        /// <param name="officeID" type="System.Nullable`1">The office ID.</param>
        /// <param name="workGroupID" type="System.Nullable`1">The work group ID.</param>
        public void GetUserSummariesAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID) {
            // Calls the five-argument overload with userState null.
            this.GetUserSummariesAsync(token, organizationID, officeID, workGroupID, null);
        }
        
        /// <remarks/>
        /// gets the user summaries.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="organizationID" type="byte">The organization ID.</param>
        /// <param name="officeID" type="System.Nullable`1">The office ID.</param>
        /// <param name="workGroupID" type="System.Nullable`1">The work group ID.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetUserSummariesAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, object userState) {
            // Cached begin delegate for the summaries query, built on first use.
            if ((this.onBeginGetUserSummariesDelegate == null)) {
                this.onBeginGetUserSummariesDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserSummaries);
            }
            if ((this.onEndGetUserSummariesDelegate == null)) {
                this.onEndGetUserSummariesDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserSummaries);
            }
            if ((this.onGetUserSummariesCompletedDelegate == null)) {
                this.onGetUserSummariesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserSummariesCompleted);
            }
            // Order is token, organizationID, officeID, workGroupID, matching indices 0 to 3 in
            // OnBeginGetUserSummaries; the byte and nullable values are boxed here.
            base.InvokeAsync(this.onBeginGetUserSummariesDelegate, new object[] {
                        token,
                        organizationID,
                        officeID,
                        workGroupID}, this.onEndGetUserSummariesDelegate, this.onGetUserSummariesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one user's profile by integer user ID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserProfile(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserProfile(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a single UserProfile for the requested user.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.UserProfile UserService.EndGetUserProfile(System.IAsyncResult result) {
            return base.Channel.EndGetUserProfile(result);
        }
        
        /// <summary>
        /// Reads the token at index 0 and the user ID at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // The user ID was boxed from an int in GetUserProfileAsync, so this unboxing cast
            // matches.
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetUserProfile(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the UserProfile in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetUserProfile(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.UserServiceReference.UserProfile retVal = ((UserService)(this)).EndGetUserProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserProfileCompleted on the captured context when subscribed.
        /// </summary>
        private void OnGetUserProfileCompleted(object state) {
            if ((this.GetUserProfileCompleted != null)) {
                System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.UserServiceReference.UserService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args expose the profile together with any error and the caller's
                // userState.
                this.GetUserProfileCompleted(this, new GetUserProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        /// gets the user profile.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userID" type="int">The user ID.</param>
        public void GetUserProfileAsync(byte[] token, int userID) {
            // Shorter overload that passes a null userState.
            this.GetUserProfileAsync(token, userID, null);
        }
        
        /// <remarks/>
        /// gets the user profile.
        /// </remarks>
        /// <param name="token" type="byte[]">The token.</param>
        /// <param name="userID" type="int">The user ID.</param>
        /// <param name="userState" type="object">State of the user.</param>
        public void GetUserProfileAsync(byte[] token, int userID, object userState) {
            // Lazy delegate creation for the profile lookup.
            if ((this.onBeginGetUserProfileDelegate == null)) {
                this.onBeginGetUserProfileDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserProfile);
            }
            if ((this.onEndGetUserProfileDelegate == null)) {
                this.onEndGetUserProfileDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserProfile);
            }
            if ((this.onGetUserProfileCompletedDelegate == null)) {
                this.onGetUserProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserProfileCompleted);
            }
            // Token at index 0 and userID at index 1, the order OnBeginGetUserProfile expects.
            base.InvokeAsync(this.onBeginGetUserProfileDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserProfileDelegate, this.onGetUserProfileCompletedDelegate, userState);
        }

        /// <summary>
        /// Looks up a user by a string personnel code instead of a numeric ID and forwards both
        /// values straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserCardex(byte[] token, string personelCode, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserCardex(token, personelCode, callback, asyncState);
        }

        /// <summary>
        /// Returns the same UserProfile type as GetUserProfile, so both lookups yield objects of
        /// one shape.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.UserServiceReference.UserProfile UserService.EndGetUserCardex(System.IAsyncResult result)
        {
            return base.Channel.EndGetUserCardex(result);
        }

        /// <summary>
        /// Reads the token at index 0 and the personnel code at index 1; a null code casts to null
        /// and is forwarded as is.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserCardex(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            byte[] token = ((byte[])(inValues[0]));
            string personelCode = ((string)(inValues[1]));
            // Goes through the UserService cast to reach the explicit BeginGetUserCardex
            // implementation above.
            return ((UserService)(this)).BeginGetUserCardex(token, personelCode, callback, asyncState);
        }

        /// <summary>
        /// Calls EndGetUserCardex through the interface and wraps the returned profile in a
        /// one-element array, the results shape InvokeAsync expects.
        /// </summary>
        private object[] OnEndGetUserCardex(System.IAsyncResult result)
        {
            // Any fault from the lookup is thrown here and, when run under InvokeAsync, is
            // captured as the completion's Error.
            Minolin.Time.Silverlight.General.UserServiceReference.UserProfile retVal = ((UserService)(this)).EndGetUserCardex(result);
            return new object[] {
                    retVal};
        }
    }
}
