namespace Minolin.Time.Silverlight.General.ProcessServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProcessServiceClient : System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>, Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService {
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate onBeginProcessDelegate;
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate onEndProcessDelegate;
        
        private System.Threading.SendOrPostCallback onProcessCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ProcessServiceClient() {
        }
        
        public ProcessServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProcessServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container used when communicating with the service.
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an " +
                            "HttpCookieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// An event which is fired when the &lt;see cref="Process"/> operation completes.
        /// </summary>
        /// <remarks>
        /// This event is fired when the asynchronous operation set up by the &lt;see cref="ProcessAsync"/> method completes.
        /// There is no guarantee that this event will be raised in the same order in which the operations completed.
        /// </remarks>
        public event System.EventHandler<ProcessCompletedEventArgs> ProcessCompleted;
        
        /// <summary>
        /// An event that is raised when the service channel's Open operation completes.
        /// </summary>
        /// <remarks>
        /// This event is fired when the asynchronous operation set up by the &lt;see cref="OpenAsync()"/> and &lt;see cref="OpenAsync(object)"/> methods completes.
        /// </remarks>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <summary>
        /// An event that is raised when the service channel's Close operation completes.
        /// </summary>
        /// <remarks>
        /// This event is fired when the asynchronous operation set up by the &lt;see cref="CloseAsync()"/> and &lt;see cref="CloseAsync(object)"/> methods completes.
        /// </remarks>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService.BeginProcess(byte[] token, int userID, System.DateTime start, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProcess(token, userID, start, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService.EndProcess(System.IAsyncResult result) {
            return base.Channel.EndProcess(result);
        }
        
        private System.IAsyncResult OnBeginProcess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime start = ((System.DateTime)(inValues[2]));
            return ((Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService)(this)).BeginProcess(token, userID, start, callback, asyncState);
        }
        
        private object[] OnEndProcess(System.IAsyncResult result) {
            Minolin.Time.Silverlight.General.ProcessServiceReference.Result retVal = ((Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService)(this)).EndProcess(result);
            return new object[] {
                    retVal};
        }
        
        private void OnProcessCompleted(object state) {
            if ((this.ProcessCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ProcessCompleted(this, new ProcessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to Process.
        /// </summary>
        public void ProcessAsync(byte[] token, int userID, System.DateTime start) {
            this.ProcessAsync(token, userID, start, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to Process.
        /// </summary>
        public void ProcessAsync(byte[] token, int userID, System.DateTime start, object userState) {
            if ((this.onBeginProcessDelegate == null)) {
                this.onBeginProcessDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate(this.OnBeginProcess);
            }
            if ((this.onEndProcessDelegate == null)) {
                this.onEndProcessDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate(this.OnEndProcess);
            }
            if ((this.onProcessCompletedDelegate == null)) {
                this.onProcessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessCompleted);
            }
            base.InvokeAsync(this.onBeginProcessDelegate, new object[] {
                        token,
                        userID,
                        start}, this.onEndProcessDelegate, this.onProcessCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to open the channel.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to open the channel.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate(this.OnEndOpen);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to close the channel.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to close the channel.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService CreateChannel() {
            return new ProcessServiceClientChannel(this);
        }
        
        private class ProcessServiceClientChannel : System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>.ChannelBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService>, Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService {
            
            public ProcessServiceClientChannel(System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ProcessServiceReference.ProcessService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginProcess(byte[] token, int userID, System.DateTime start, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = start;
                System.IAsyncResult _result = base.BeginInvoke("Process", _args, callback, asyncState);
                return _result;
            }
            
            public Minolin.Time.Silverlight.General.ProcessServiceReference.Result EndProcess(System.IAsyncResult result) {
                object[] _args = new object[0];
                Minolin.Time.Silverlight.General.ProcessServiceReference.Result _result = ((Minolin.Time.Silverlight.General.ProcessServiceReference.Result)(base.EndInvoke("Process", _args, result)));
                return _result;
            }
        }
    }
}
