namespace Minolin.Time.Silverlight.General.LogInServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LogInServiceClient : System.ServiceModel.DuplexClientBase<LogInService>, LogInService {
        
        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginRegisterDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndRegisterDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginUnregisterDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndUnregisterDelegate;
        
        private System.Threading.SendOrPostCallback onUnregisterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginUpdateLastCheckInDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndUpdateLastCheckInDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateLastCheckInCompletedDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginSignOutDelegate;
        
        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndSignOutDelegate;
        
        private System.Threading.SendOrPostCallback onSignOutCompletedDelegate;

        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginRestartServiceDelegate;

        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndRestartServiceDelegate;

        private System.Threading.SendOrPostCallback onRestartServiceCompletedDelegate;

        private bool useGeneratedCallback;
        
        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public LogInServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        public LogInServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }

        public LogInServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public LogInServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public LogInServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        public LogInServiceClient(string endpointConfigurationName) : 
                this(new LogInServiceClient.LogInServiceClientCallback(), endpointConfigurationName) {
        }

        private LogInServiceClient(LogInServiceClient.LogInServiceClientCallback callbackImpl, string endpointConfigurationName) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl), endpointConfigurationName) {
            this.useGeneratedCallback = true;
            callbackImpl.Initialize(this);
        }

        public LogInServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new LogInServiceClient.LogInServiceClientCallback(), binding, remoteAddress) {
        }

        private LogInServiceClient(LogInServiceClient.LogInServiceClientCallback callbackImpl, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl), binding, remoteAddress) {
            this.useGeneratedCallback = true;
            callbackImpl.Initialize(this);
        }

        public LogInServiceClient() : 
                this(new LogInServiceClient.LogInServiceClientCallback()) {
        }

        private LogInServiceClient(LogInServiceClient.LogInServiceClientCallback callbackImpl) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl)) {
            this.useGeneratedCallback = true;
            callbackImpl.Initialize(this);
        }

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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains a" +
                            "n HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<RegisterCompletedEventArgs> RegisterCompleted;
        
        public event System.EventHandler<UnregisterCompletedEventArgs> UnregisterCompleted;
        
        public event System.EventHandler<UpdateLastCheckInCompletedEventArgs> UpdateLastCheckInCompleted;
        
        public event System.EventHandler<SignOutCompletedEventArgs> SignOutCompleted;

        public event System.EventHandler<RestartServiceCompletedEventArgs> RestartServiceCompleted;

        public event System.EventHandler<OnTrafficReceivedEventArgs> OnTrafficReceived;

        public event System.EventHandler<NotifyConnectionStateReceivedEventArgs> NotifyConnectionStateReceived;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LogInService.BeginRegister(int userID, System.Nullable<int> zoneID, byte organizationID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegister(userID, zoneID, organizationID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool LogInService.EndRegister(System.IAsyncResult result) {
            return base.Channel.EndRegister(result);
        }
        
        private System.IAsyncResult OnBeginRegister(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            int userID = ((int)(inValues[0]));
            System.Nullable<int> zoneID = ((System.Nullable<int>)(inValues[1]));
            byte organizationID = ((byte)(inValues[2]));
            return ((LogInService)(this)).BeginRegister(userID, zoneID, organizationID, callback, asyncState);
        }
        
        private object[] OnEndRegister(System.IAsyncResult result) {
            bool retVal = ((LogInService)(this)).EndRegister(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterCompleted(object state) {
            if ((this.RegisterCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterAsync(int userID, System.Nullable<int> zoneID, byte organizationID) {
            this.RegisterAsync(userID, zoneID, organizationID, null);
        }
        
        public void RegisterAsync(int userID, System.Nullable<int> zoneID, byte organizationID, object userState) {
            if ((this.onBeginRegisterDelegate == null)) {
                this.onBeginRegisterDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginRegister);
            }
            if ((this.onEndRegisterDelegate == null)) {
                this.onEndRegisterDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndRegister);
            }
            if ((this.onRegisterCompletedDelegate == null)) {
                this.onRegisterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDelegate, new object[] {
                        userID,
                        zoneID,
                        organizationID}, this.onEndRegisterDelegate, this.onRegisterCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LogInService.BeginUnregister(int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnregister(userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool LogInService.EndUnregister(System.IAsyncResult result) {
            return base.Channel.EndUnregister(result);
        }
        
        private System.IAsyncResult OnBeginUnregister(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            int userID = ((int)(inValues[0]));
            return ((LogInService)(this)).BeginUnregister(userID, callback, asyncState);
        }
        
        private object[] OnEndUnregister(System.IAsyncResult result) {
            bool retVal = ((LogInService)(this)).EndUnregister(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUnregisterCompleted(object state) {
            if ((this.UnregisterCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.UnregisterCompleted(this, new UnregisterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UnregisterAsync(int userID) {
            this.UnregisterAsync(userID, null);
        }
        
        public void UnregisterAsync(int userID, object userState) {
            if ((this.onBeginUnregisterDelegate == null)) {
                this.onBeginUnregisterDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginUnregister);
            }
            if ((this.onEndUnregisterDelegate == null)) {
                this.onEndUnregisterDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndUnregister);
            }
            if ((this.onUnregisterCompletedDelegate == null)) {
                this.onUnregisterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnregisterCompleted);
            }
            base.InvokeAsync(this.onBeginUnregisterDelegate, new object[] {
                        userID}, this.onEndUnregisterDelegate, this.onUnregisterCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LogInService.BeginUpdateLastCheckIn(int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateLastCheckIn(userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result LogInService.EndUpdateLastCheckIn(System.IAsyncResult result) {
            return base.Channel.EndUpdateLastCheckIn(result);
        }
        
        private System.IAsyncResult OnBeginUpdateLastCheckIn(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            int userID = ((int)(inValues[0]));
            return ((LogInService)(this)).BeginUpdateLastCheckIn(userID, callback, asyncState);
        }
        
        private object[] OnEndUpdateLastCheckIn(System.IAsyncResult result) {
            Result retVal = ((LogInService)(this)).EndUpdateLastCheckIn(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateLastCheckInCompleted(object state) {
            if ((this.UpdateLastCheckInCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateLastCheckInCompleted(this, new UpdateLastCheckInCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateLastCheckInAsync(int userID) {
            this.UpdateLastCheckInAsync(userID, null);
        }
        
        public void UpdateLastCheckInAsync(int userID, object userState) {
            if ((this.onBeginUpdateLastCheckInDelegate == null)) {
                this.onBeginUpdateLastCheckInDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginUpdateLastCheckIn);
            }
            if ((this.onEndUpdateLastCheckInDelegate == null)) {
                this.onEndUpdateLastCheckInDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndUpdateLastCheckIn);
            }
            if ((this.onUpdateLastCheckInCompletedDelegate == null)) {
                this.onUpdateLastCheckInCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateLastCheckInCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateLastCheckInDelegate, new object[] {
                        userID}, this.onEndUpdateLastCheckInDelegate, this.onUpdateLastCheckInCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LogInService.BeginSignOut(int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSignOut(userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result LogInService.EndSignOut(System.IAsyncResult result) {
            return base.Channel.EndSignOut(result);
        }
        
        private System.IAsyncResult OnBeginSignOut(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            int userID = ((int)(inValues[0]));
            return ((LogInService)(this)).BeginSignOut(userID, callback, asyncState);
        }
        
        private object[] OnEndSignOut(System.IAsyncResult result) {
            Result retVal = ((LogInService)(this)).EndSignOut(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSignOutCompleted(object state) {
            if ((this.SignOutCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.SignOutCompleted(this, new SignOutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SignOutAsync(int userID) {
            this.SignOutAsync(userID, null);
        }
        
        public void SignOutAsync(int userID, object userState) {
            if ((this.onBeginSignOutDelegate == null)) {
                this.onBeginSignOutDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginSignOut);
            }
            if ((this.onEndSignOutDelegate == null)) {
                this.onEndSignOutDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndSignOut);
            }
            if ((this.onSignOutCompletedDelegate == null)) {
                this.onSignOutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSignOutCompleted);
            }
            base.InvokeAsync(this.onBeginSignOutDelegate, new object[] {
                        userID}, this.onEndSignOutDelegate, this.onSignOutCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LogInService.BeginRestartService(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartService(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result LogInService.EndRestartService(System.IAsyncResult result) {
            return base.Channel.EndRestartService(result);
        }

        private System.IAsyncResult OnBeginRestartService(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((LogInService)(this)).BeginRestartService(callback, asyncState);
        }

        private object[] OnEndRestartService(System.IAsyncResult result) {
            Result retVal = ((LogInService)(this)).EndRestartService(result);
            return new object[] {
                    retVal};
        }

        private void OnRestartServiceCompleted(object state) {
            if ((this.RestartServiceCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartServiceCompleted(this, new RestartServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestartServiceAsync() {
            this.RestartServiceAsync(null);
        }

        public void RestartServiceAsync(object userState) {
            if ((this.onBeginRestartServiceDelegate == null)) {
                this.onBeginRestartServiceDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginRestartService);
            }
            if ((this.onEndRestartServiceDelegate == null)) {
                this.onEndRestartServiceDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndRestartService);
            }
            if ((this.onRestartServiceCompletedDelegate == null)) {
                this.onRestartServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartServiceCompleted);
            }
            base.InvokeAsync(this.onBeginRestartServiceDelegate, null, this.onEndRestartServiceDelegate, this.onRestartServiceCompletedDelegate, userState);
        }

        private void OnOnTrafficReceived(object state) {
            if ((this.OnTrafficReceived != null)) {
                object[] results = ((object[])(state));
                this.OnTrafficReceived(this, new OnTrafficReceivedEventArgs(results, null, false, null));
            }
        }

        private void OnNotifyConnectionStateReceived(object state) {
            if ((this.NotifyConnectionStateReceived != null)) {
                object[] results = ((object[])(state));
                this.NotifyConnectionStateReceived(this, new NotifyConnectionStateReceivedEventArgs(results, null, false, null));
            }
        }

        private void VerifyCallbackEvents() {
            if (((this.useGeneratedCallback == false) 
                        && ((this.OnTrafficReceived != null) 
                        || (this.NotifyConnectionStateReceived != null)))) {
                throw new System.InvalidOperationException("Callback events cannot be used when the callback InstanceContext is specified." +
                        " Please choose between specifying the callback InstanceContext or subscribing" +
                        " to the callback events.");
            }
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogInService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<LogInService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<LogInService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override LogInService CreateChannel() {
            return new LogInServiceClientChannel(this);
        }

        private class LogInServiceClientCallback : LogInServiceCallback {
            
            private LogInServiceClient proxy;
            
            public void Initialize(LogInServiceClient proxy) {
                this.proxy = proxy;
            }

            public void OnTraffic(TrafficCallbackData traffic) {
                this.proxy.OnOnTrafficReceived(new object[] {
                        traffic});
            }

            public void NotifyConnectionState(int deviceID, DeviceConnectionState state) {
                this.proxy.OnNotifyConnectionStateReceived(new object[] {
                        deviceID,
                        state});
            }
        }

        private class LogInServiceClientChannel : System.ServiceModel.ClientBase<LogInService>.ChannelBase<LogInService>, LogInService {
            
            public LogInServiceClientChannel(System.ServiceModel.DuplexClientBase<LogInService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginRegister(int userID, System.Nullable<int> zoneID, byte organizationID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = userID;
                _args[1] = zoneID;
                _args[2] = organizationID;
                System.IAsyncResult _result = base.BeginInvoke("Register", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndRegister(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Register", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUnregister(int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userID;
                System.IAsyncResult _result = base.BeginInvoke("Unregister", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndUnregister(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Unregister", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateLastCheckIn(int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userID;
                System.IAsyncResult _result = base.BeginInvoke("UpdateLastCheckIn", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateLastCheckIn(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateLastCheckIn", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSignOut(int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userID;
                System.IAsyncResult _result = base.BeginInvoke("SignOut", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndSignOut(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("SignOut", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginRestartService(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("RestartService", _args, callback, asyncState);
                return _result;
            }

            public Result EndRestartService(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RestartService", _args, result)));
                return _result;
            }
        }
    }
    
    public class OnTrafficReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        public OnTrafficReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TrafficCallbackData traffic {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TrafficCallbackData)(this.results[0]));
            }
        }
    }
    
    public class NotifyConnectionStateReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        public NotifyConnectionStateReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int deviceID {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }

        public DeviceConnectionState state {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeviceConnectionState)(this.results[1]));
            }
        }
    }
}
