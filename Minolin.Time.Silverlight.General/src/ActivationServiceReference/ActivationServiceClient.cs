/*
 * Client proxy for a remote activation service that runs on the WCF ClientBase. It exposes five
 * operations (GetSerialNoTwo, GetActivationCode, CreateRegistry, AcquireLock, ReleaseLock), plus
 * Open and Close, each in Begin/End form and in event-based Async form. An XAsync call caches
 * three delegates and hands its arguments as an object array to ClientBase.InvokeAsync.
 * InvokeAsync calls the OnBeginX adapter, later the OnEndX adapter to unpack the Result, and then
 * OnXCompleted, which raises the matching XCompleted event. The Begin/End contract members forward
 * to base.Channel, which CreateChannel supplies as the nested channel class; that class packs
 * arguments by position and invokes the operation by its name string.
 */
namespace Minolin.Time.Silverlight.General.ActivationServiceReference {
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members rather than into them. The
    /// class is both the ClientBase that owns the channel and itself an ActivationService, so
    /// callers can also use it through the contract interface for Begin/End calls.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ActivationServiceClient : System.ServiceModel.ClientBase<ActivationService>, ActivationService {
        
        /// <summary>
        /// Per-operation delegate cache: each XAsync method fills the three fields for its
        /// operation on first use (begin adapter, end adapter, completion callback) and reuses them
        /// on every later call. They stay null until that operation's Async method is first called.
        /// </summary>
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginGetSerialNoTwoDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndGetSerialNoTwoDelegate;
        
        /// <summary>
        /// Completion callback handed to InvokeAsync; it receives an InvokeAsyncCompletedEventArgs
        /// as its state object and turns it into the typed event.
        /// </summary>
        private System.Threading.SendOrPostCallback onGetSerialNoTwoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginGetActivationCodeDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndGetActivationCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetActivationCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginCreateRegistryDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndCreateRegistryDelegate;
        
        private System.Threading.SendOrPostCallback onCreateRegistryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginAcquireLockDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndAcquireLockDelegate;
        
        private System.Threading.SendOrPostCallback onAcquireLockCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginReleaseLockDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndReleaseLockDelegate;
        
        private System.Threading.SendOrPostCallback onReleaseLockCompletedDelegate;
        
        /// <summary>
        /// Open and Close get the same three-delegate caching as the service operations, so the
        /// client can also be opened and closed event-style.
        /// </summary>
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <summary>
        /// Uses the client configuration's default endpoint for the ActivationService contract. The
        /// other constructors pick a named endpoint configuration, optionally override its address,
        /// or take binding and address directly in code.
        /// </summary>
        public ActivationServiceClient() {
        }
        
        public ActivationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ActivationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ActivationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Bypasses configuration entirely; the binding passed here decides whether the
        /// CookieContainer property below can be set.
        /// </summary>
        public ActivationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Reads or replaces the HTTP cookie store of the inner channel, found by asking the
        /// channel for an IHttpCookieContainerManager. The getter returns null rather than throwing
        /// when the binding has no such manager. The setter throws InvalidOperationException in
        /// that case, so set it only with a binding that includes an
        /// HttpCookieContainerBindingElement.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// Raised once per completed GetSerialNoTwoAsync call with the Result, any error, the
        /// cancel flag and the userState passed in. If nothing is subscribed when the call
        /// completes, the outcome, including a failure, is not reported anywhere.
        /// </summary>
        public event System.EventHandler<GetSerialNoTwoCompletedEventArgs> GetSerialNoTwoCompleted;
        
        public event System.EventHandler<GetActivationCodeCompletedEventArgs> GetActivationCodeCompleted;
        
        public event System.EventHandler<CreateRegistryCompletedEventArgs> CreateRegistryCompleted;
        
        public event System.EventHandler<AcquireLockCompletedEventArgs> AcquireLockCompleted;
        
        public event System.EventHandler<ReleaseLockCompletedEventArgs> ReleaseLockCompleted;
        
        /// <summary>
        /// Open and Close events carry no result, only error, cancellation and userState, because
        /// their end adapters return null.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <summary>
        /// Explicit contract implementation that forwards to the channel from CreateChannel.
        /// EditorBrowsable Advanced keeps it out of default member listings. Pair each BeginX with
        /// the matching EndX on the returned IAsyncResult to get the Result or the fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ActivationService.BeginGetSerialNoTwo(string serial, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSerialNoTwo(serial, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ActivationService.EndGetSerialNoTwo(System.IAsyncResult result) {
            return base.Channel.EndGetSerialNoTwo(result);
        }
        
        /// <summary>
        /// Begin adapter for InvokeAsync: takes the serial from slot 0 of the array built by
        /// GetSerialNoTwoAsync, then calls the explicit interface member. The cast to
        /// ActivationService is needed because explicitly implemented members are not reachable
        /// through the class type.
        /// </summary>
        private System.IAsyncResult OnBeginGetSerialNoTwo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serial = ((string)(inValues[0]));
            return ((ActivationService)(this)).BeginGetSerialNoTwo(serial, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter: wraps the single Result in a one-element array, which becomes e.Results in
        /// the completion callback. Exceptions from EndGetSerialNoTwo are caught by InvokeAsync and
        /// surface as e.Error instead of propagating from here.
        /// </summary>
        private object[] OnEndGetSerialNoTwo(System.IAsyncResult result) {
            Result retVal = ((ActivationService)(this)).EndGetSerialNoTwo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Receives the InvokeAsyncCompletedEventArgs as state and copies Results, Error, Cancelled
        /// and UserState into the typed event args. When no handler is attached it does nothing,
        /// also for errors.
        /// </summary>
        private void OnGetSerialNoTwoCompleted(object state) {
            if ((this.GetSerialNoTwoCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSerialNoTwoCompleted(this, new GetSerialNoTwoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState, so handlers cannot tell overlapping calls apart by their
        /// state.
        /// </summary>
        public void GetSerialNoTwoAsync(string serial) {
            this.GetSerialNoTwoAsync(serial, null);
        }
        
        /// <summary>
        /// Event-based entry point: it returns at once, and the outcome arrives later through
        /// GetSerialNoTwoCompleted. The serial must sit at index 0 of the array, because
        /// OnBeginGetSerialNoTwo reads it from there.
        /// </summary>
        public void GetSerialNoTwoAsync(string serial, object userState) {
            if ((this.onBeginGetSerialNoTwoDelegate == null)) {
                this.onBeginGetSerialNoTwoDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginGetSerialNoTwo);
            }
            if ((this.onEndGetSerialNoTwoDelegate == null)) {
                this.onEndGetSerialNoTwoDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndGetSerialNoTwo);
            }
            if ((this.onGetSerialNoTwoCompletedDelegate == null)) {
                this.onGetSerialNoTwoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSerialNoTwoCompleted);
            }
            base.InvokeAsync(this.onBeginGetSerialNoTwoDelegate, new object[] {
                        serial}, this.onEndGetSerialNoTwoDelegate, this.onGetSerialNoTwoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same forwarding pattern as GetSerialNoTwo, for the GetActivationCode operation, which
        /// also takes one serial string and returns a Result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ActivationService.BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActivationCode(serial, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ActivationService.EndGetActivationCode(System.IAsyncResult result) {
            return base.Channel.EndGetActivationCode(result);
        }
        
        /// <summary>
        /// Reads the serial from slot 0 of the array built in GetActivationCodeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetActivationCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serial = ((string)(inValues[0]));
            return ((ActivationService)(this)).BeginGetActivationCode(serial, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array returned here is what GetActivationCodeCompletedEventArgs receives
        /// as its results.
        /// </summary>
        private object[] OnEndGetActivationCode(System.IAsyncResult result) {
            Result retVal = ((ActivationService)(this)).EndGetActivationCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetActivationCodeCompleted only if handlers exist; otherwise the Result or error
        /// is dropped.
        /// </summary>
        private void OnGetActivationCodeCompleted(object state) {
            if ((this.GetActivationCodeCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetActivationCodeCompleted(this, new GetActivationCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetActivationCodeAsync(string serial) {
            this.GetActivationCodeAsync(serial, null);
        }
        
        /// <summary>
        /// Caches the three delegates on the first call, then starts the operation; the completion
        /// event fires later, not before this method returns.
        /// </summary>
        public void GetActivationCodeAsync(string serial, object userState) {
            if ((this.onBeginGetActivationCodeDelegate == null)) {
                this.onBeginGetActivationCodeDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginGetActivationCode);
            }
            if ((this.onEndGetActivationCodeDelegate == null)) {
                this.onEndGetActivationCodeDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndGetActivationCode);
            }
            if ((this.onGetActivationCodeCompletedDelegate == null)) {
                this.onGetActivationCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActivationCodeCompleted);
            }
            base.InvokeAsync(this.onBeginGetActivationCodeDelegate, new object[] {
                        serial}, this.onEndGetActivationCodeDelegate, this.onGetActivationCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Three-argument operation; abilityLength travels as a byte, so callers can only pass
        /// values from 0 through 255.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ActivationService.BeginCreateRegistry(string serialOne, string serialThree, byte abilityLength, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateRegistry(serialOne, serialThree, abilityLength, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ActivationService.EndCreateRegistry(System.IAsyncResult result) {
            return base.Channel.EndCreateRegistry(result);
        }
        
        /// <summary>
        /// Slot positions must match CreateRegistryAsync: serialOne at 0, serialThree at 1,
        /// abilityLength at 2. Unboxing with (byte) only succeeds on a boxed byte. For example, a
        /// boxed int 5 in slot 2 throws InvalidCastException, while a boxed (byte)5 works.
        /// </summary>
        private System.IAsyncResult OnBeginCreateRegistry(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serialOne = ((string)(inValues[0]));
            string serialThree = ((string)(inValues[1]));
            byte abilityLength = ((byte)(inValues[2]));
            return ((ActivationService)(this)).BeginCreateRegistry(serialOne, serialThree, abilityLength, callback, asyncState);
        }
        
        private object[] OnEndCreateRegistry(System.IAsyncResult result) {
            Result retVal = ((ActivationService)(this)).EndCreateRegistry(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds CreateRegistryCompletedEventArgs from the one-element array returned by
        /// OnEndCreateRegistry.
        /// </summary>
        private void OnCreateRegistryCompleted(object state) {
            if ((this.CreateRegistryCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateRegistryCompleted(this, new CreateRegistryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateRegistryAsync(string serialOne, string serialThree, byte abilityLength) {
            this.CreateRegistryAsync(serialOne, serialThree, abilityLength, null);
        }
        
        public void CreateRegistryAsync(string serialOne, string serialThree, byte abilityLength, object userState) {
            if ((this.onBeginCreateRegistryDelegate == null)) {
                this.onBeginCreateRegistryDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginCreateRegistry);
            }
            if ((this.onEndCreateRegistryDelegate == null)) {
                this.onEndCreateRegistryDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndCreateRegistry);
            }
            if ((this.onCreateRegistryCompletedDelegate == null)) {
                this.onCreateRegistryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateRegistryCompleted);
            }
            // The array order here sets the slot indexes that OnBeginCreateRegistry reads.
            // Reordering one side without the other swaps the two serials or breaks the byte
            // unboxing.
            base.InvokeAsync(this.onBeginCreateRegistryDelegate, new object[] {
                        serialOne,
                        serialThree,
                        abilityLength}, this.onEndCreateRegistryDelegate, this.onCreateRegistryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Operation without arguments; it still returns a Result, obtained through EndAcquireLock.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ActivationService.BeginAcquireLock(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAcquireLock(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ActivationService.EndAcquireLock(System.IAsyncResult result) {
            return base.Channel.EndAcquireLock(result);
        }
        
        /// <summary>
        /// inValues is ignored: AcquireLockAsync passes null because there is nothing to unpack.
        /// </summary>
        private System.IAsyncResult OnBeginAcquireLock(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((ActivationService)(this)).BeginAcquireLock(callback, asyncState);
        }
        
        private object[] OnEndAcquireLock(System.IAsyncResult result) {
            Result retVal = ((ActivationService)(this)).EndAcquireLock(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAcquireLockCompleted(object state) {
            if ((this.AcquireLockCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.AcquireLockCompleted(this, new AcquireLockCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AcquireLockAsync() {
            this.AcquireLockAsync(null);
        }
        
        /// <summary>
        /// Passes null as the input array to InvokeAsync; that works because OnBeginAcquireLock
        /// never reads it.
        /// </summary>
        public void AcquireLockAsync(object userState) {
            if ((this.onBeginAcquireLockDelegate == null)) {
                this.onBeginAcquireLockDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginAcquireLock);
            }
            if ((this.onEndAcquireLockDelegate == null)) {
                this.onEndAcquireLockDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndAcquireLock);
            }
            if ((this.onAcquireLockCompletedDelegate == null)) {
                this.onAcquireLockCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAcquireLockCompleted);
            }
            base.InvokeAsync(this.onBeginAcquireLockDelegate, null, this.onEndAcquireLockDelegate, this.onAcquireLockCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Mirror of AcquireLock for the ReleaseLock operation. Nothing in this class pairs an
        /// acquire with a release or enforces an order between them.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ActivationService.BeginReleaseLock(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReleaseLock(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ActivationService.EndReleaseLock(System.IAsyncResult result) {
            return base.Channel.EndReleaseLock(result);
        }
        
        /// <summary>
        /// Like OnBeginAcquireLock, this ignores inValues, which ReleaseLockAsync passes as null.
        /// </summary>
        private System.IAsyncResult OnBeginReleaseLock(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((ActivationService)(this)).BeginReleaseLock(callback, asyncState);
        }
        
        private object[] OnEndReleaseLock(System.IAsyncResult result) {
            Result retVal = ((ActivationService)(this)).EndReleaseLock(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReleaseLockCompleted(object state) {
            if ((this.ReleaseLockCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ReleaseLockCompleted(this, new ReleaseLockCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReleaseLockAsync() {
            this.ReleaseLockAsync(null);
        }
        
        /// <summary>
        /// Same null-argument pattern as AcquireLockAsync; the Result arrives through
        /// ReleaseLockCompleted.
        /// </summary>
        public void ReleaseLockAsync(object userState) {
            if ((this.onBeginReleaseLockDelegate == null)) {
                this.onBeginReleaseLockDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginReleaseLock);
            }
            if ((this.onEndReleaseLockDelegate == null)) {
                this.onEndReleaseLockDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndReleaseLock);
            }
            if ((this.onReleaseLockCompletedDelegate == null)) {
                this.onReleaseLockCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReleaseLockCompleted);
            }
            base.InvokeAsync(this.onBeginReleaseLockDelegate, null, this.onEndReleaseLockDelegate, this.onReleaseLockCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Starts opening the client through the ICommunicationObject contract that ClientBase
        /// implements; the cast reaches its explicitly implemented BeginOpen.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because Open has no result; OnOpenCompleted therefore builds plain
        /// AsyncCompletedEventArgs and never reads e.Results.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Opens the client without blocking the caller. A failure to open is reported only through
        /// OpenCompleted's Error, and only if a handler is attached.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Close counterpart of OnBeginOpen, going through ICommunicationObject.BeginClose.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Ends the close and, like OnEndOpen, yields no results for the event.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ActivationService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Closes without blocking; the outcome, including any error, is reported through
        /// CloseCompleted.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ActivationService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ActivationService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Supplies the object behind base.Channel, so every explicit Begin/End member above ends
        /// up in ActivationServiceClientChannel.
        /// </summary>
        protected override ActivationService CreateChannel() {
            return new ActivationServiceClientChannel(this);
        }
        
        /// <summary>
        /// Channel that turns each typed call into ChannelBase.BeginInvoke/EndInvoke, using the
        /// operation name string and a positional argument array. Each name string must match an
        /// operation that the ActivationService contract declares, otherwise the call cannot be
        /// mapped to it.
        /// </summary>
        private class ActivationServiceClientChannel : System.ServiceModel.ClientBase<ActivationService>.ChannelBase<ActivationService>, ActivationService {
            
            public ActivationServiceClientChannel(System.ServiceModel.ClientBase<ActivationService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Builds a one-slot argument array in contract parameter order and starts the
            /// GetSerialNoTwo operation; callback and asyncState are passed through unchanged.
            /// </summary>
            public System.IAsyncResult BeginGetSerialNoTwo(string serial, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serial;
                System.IAsyncResult _result = base.BeginInvoke("GetSerialNoTwo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Passes an empty array because the operation has no out or ref parameters to fill,
            /// then casts the returned object to Result. Faults from the service surface as
            /// exceptions from this call.
            /// </summary>
            public Result EndGetSerialNoTwo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("GetSerialNoTwo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same one-argument shape as BeginGetSerialNoTwo, aimed at the GetActivationCode
            /// operation.
            /// </summary>
            public System.IAsyncResult BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serial;
                System.IAsyncResult _result = base.BeginInvoke("GetActivationCode", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Must be given the IAsyncResult returned by BeginGetActivationCode; the name string
            /// has to match the one used in Begin.
            /// </summary>
            public Result EndGetActivationCode(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("GetActivationCode", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Arguments go in the contract's parameter order: serialOne, serialThree, then
            /// abilityLength boxed as a byte.
            /// </summary>
            public System.IAsyncResult BeginCreateRegistry(string serialOne, string serialThree, byte abilityLength, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = serialOne;
                _args[1] = serialThree;
                _args[2] = abilityLength;
                System.IAsyncResult _result = base.BeginInvoke("CreateRegistry", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Empty array again: CreateRegistry returns its outcome only as the Result, with no
            /// out parameters.
            /// </summary>
            public Result EndCreateRegistry(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("CreateRegistry", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Empty argument array for an operation without parameters; only callback and
            /// asyncState are forwarded.
            /// </summary>
            public System.IAsyncResult BeginAcquireLock(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("AcquireLock", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAcquireLock(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AcquireLock", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same parameterless shape as BeginAcquireLock, for the ReleaseLock operation.
            /// </summary>
            public System.IAsyncResult BeginReleaseLock(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ReleaseLock", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Each End method passes the same operation name as its Begin, and the IAsyncResult
            /// must be the one that Begin returned.
            /// </summary>
            public Result EndReleaseLock(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ReleaseLock", _args, result)));
                return _result;
            }
        }
    }
}
