#pragma warning disable 1591

namespace Minolin.Time.Silverlight.General.ReportServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReportServiceClient : System.ServiceModel.ClientBase<ReportService>, ReportService {
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportTemplateInfosDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportTemplateInfosDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTemplateInfosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportTemplateDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginAddReportTemplateDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndAddReportTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onAddReportTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginEditReportTemplateDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndEditReportTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onEditReportTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportInfosDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportInfosDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportInfosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportOutputsDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportOutputsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportOutputsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportOutputInfosDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportOutputInfosDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportOutputInfosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginRemoveReportTemplateDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndRemoveReportTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveReportTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportUsersDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportTemplateInfoByReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportTemplateInfoByReportDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTemplateInfoByReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetExportTemplateDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetExportTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onGetExportTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginLoadReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndLoadReportDelegate;
        
        private System.Threading.SendOrPostCallback onLoadReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginLoadRequestReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndLoadRequestReportDelegate;
        
        private System.Threading.SendOrPostCallback onLoadRequestReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginLoadAttentanceReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndLoadAttentanceReportDelegate;
        
        private System.Threading.SendOrPostCallback onLoadAttentanceReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginLoadInOutReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndLoadInOutReportDelegate;
        
        private System.Threading.SendOrPostCallback onLoadInOutReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ReportServiceClient() {
        }
        
        public ReportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetReportTemplateInfosCompletedEventArgs> GetReportTemplateInfosCompleted;
        
        public event System.EventHandler<GetReportTemplateCompletedEventArgs> GetReportTemplateCompleted;
        
        public event System.EventHandler<AddReportTemplateCompletedEventArgs> AddReportTemplateCompleted;
        
        public event System.EventHandler<EditReportTemplateCompletedEventArgs> EditReportTemplateCompleted;
        
        public event System.EventHandler<GetReportInfosCompletedEventArgs> GetReportInfosCompleted;
        
        public event System.EventHandler<GetReportOutputsCompletedEventArgs> GetReportOutputsCompleted;
        
        public event System.EventHandler<GetReportOutputInfosCompletedEventArgs> GetReportOutputInfosCompleted;
        
        public event System.EventHandler<RemoveReportTemplateCompletedEventArgs> RemoveReportTemplateCompleted;
        
        public event System.EventHandler<GetReportUsersCompletedEventArgs> GetReportUsersCompleted;
        
        public event System.EventHandler<GetReportTemplateInfoByReportCompletedEventArgs> GetReportTemplateInfoByReportCompleted;
        
        public event System.EventHandler<GetExportTemplateCompletedEventArgs> GetExportTemplateCompleted;
        
        public event System.EventHandler<LoadReportCompletedEventArgs> LoadReportCompleted;
        
        public event System.EventHandler<LoadRequestReportCompletedEventArgs> LoadRequestReportCompleted;
        
        public event System.EventHandler<LoadAttentanceReportCompletedEventArgs> LoadAttentanceReportCompleted;
        
        public event System.EventHandler<LoadInOutReportCompletedEventArgs> LoadInOutReportCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportTemplateInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTemplateInfos(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> ReportService.EndGetReportTemplateInfos(System.IAsyncResult result) {
            return base.Channel.EndGetReportTemplateInfos(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTemplateInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((ReportService)(this)).BeginGetReportTemplateInfos(token, callback, asyncState);
        }
        
        private object[] OnEndGetReportTemplateInfos(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> retVal = ((ReportService)(this)).EndGetReportTemplateInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTemplateInfosCompleted(object state) {
            if ((this.GetReportTemplateInfosCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTemplateInfosCompleted(this, new GetReportTemplateInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTemplateInfosAsync(byte[] token) {
            this.GetReportTemplateInfosAsync(token, null);
        }
        
        public void GetReportTemplateInfosAsync(byte[] token, object userState) {
            if ((this.onBeginGetReportTemplateInfosDelegate == null)) {
                this.onBeginGetReportTemplateInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportTemplateInfos);
            }
            if ((this.onEndGetReportTemplateInfosDelegate == null)) {
                this.onEndGetReportTemplateInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportTemplateInfos);
            }
            if ((this.onGetReportTemplateInfosCompletedDelegate == null)) {
                this.onGetReportTemplateInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTemplateInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTemplateInfosDelegate, new object[] {
                        token}, this.onEndGetReportTemplateInfosDelegate, this.onGetReportTemplateInfosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportTemplate(byte[] token, int reportTemplateID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTemplate(token, reportTemplateID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportTemplate ReportService.EndGetReportTemplate(System.IAsyncResult result) {
            return base.Channel.EndGetReportTemplate(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int reportTemplateID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginGetReportTemplate(token, reportTemplateID, callback, asyncState);
        }
        
        private object[] OnEndGetReportTemplate(System.IAsyncResult result) {
            ReportTemplate retVal = ((ReportService)(this)).EndGetReportTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTemplateCompleted(object state) {
            if ((this.GetReportTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTemplateCompleted(this, new GetReportTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTemplateAsync(byte[] token, int reportTemplateID) {
            this.GetReportTemplateAsync(token, reportTemplateID, null);
        }
        
        public void GetReportTemplateAsync(byte[] token, int reportTemplateID, object userState) {
            if ((this.onBeginGetReportTemplateDelegate == null)) {
                this.onBeginGetReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportTemplate);
            }
            if ((this.onEndGetReportTemplateDelegate == null)) {
                this.onEndGetReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportTemplate);
            }
            if ((this.onGetReportTemplateCompletedDelegate == null)) {
                this.onGetReportTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTemplateDelegate, new object[] {
                        token,
                        reportTemplateID}, this.onEndGetReportTemplateDelegate, this.onGetReportTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginAddReportTemplate(byte[] token, ReportTemplate reportTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddReportTemplate(token, reportTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndAddReportTemplate(System.IAsyncResult result) {
            return base.Channel.EndAddReportTemplate(result);
        }
        
        private System.IAsyncResult OnBeginAddReportTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ReportTemplate reportTemplate = ((ReportTemplate)(inValues[1]));
            return ((ReportService)(this)).BeginAddReportTemplate(token, reportTemplate, callback, asyncState);
        }
        
        private object[] OnEndAddReportTemplate(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndAddReportTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddReportTemplateCompleted(object state) {
            if ((this.AddReportTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddReportTemplateCompleted(this, new AddReportTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddReportTemplateAsync(byte[] token, ReportTemplate reportTemplate) {
            this.AddReportTemplateAsync(token, reportTemplate, null);
        }
        
        public void AddReportTemplateAsync(byte[] token, ReportTemplate reportTemplate, object userState) {
            if ((this.onBeginAddReportTemplateDelegate == null)) {
                this.onBeginAddReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginAddReportTemplate);
            }
            if ((this.onEndAddReportTemplateDelegate == null)) {
                this.onEndAddReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndAddReportTemplate);
            }
            if ((this.onAddReportTemplateCompletedDelegate == null)) {
                this.onAddReportTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddReportTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginAddReportTemplateDelegate, new object[] {
                        token,
                        reportTemplate}, this.onEndAddReportTemplateDelegate, this.onAddReportTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginEditReportTemplate(byte[] token, ReportTemplate reportTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditReportTemplate(token, reportTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndEditReportTemplate(System.IAsyncResult result) {
            return base.Channel.EndEditReportTemplate(result);
        }
        
        private System.IAsyncResult OnBeginEditReportTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ReportTemplate reportTemplate = ((ReportTemplate)(inValues[1]));
            return ((ReportService)(this)).BeginEditReportTemplate(token, reportTemplate, callback, asyncState);
        }
        
        private object[] OnEndEditReportTemplate(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndEditReportTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditReportTemplateCompleted(object state) {
            if ((this.EditReportTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditReportTemplateCompleted(this, new EditReportTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditReportTemplateAsync(byte[] token, ReportTemplate reportTemplate) {
            this.EditReportTemplateAsync(token, reportTemplate, null);
        }
        
        public void EditReportTemplateAsync(byte[] token, ReportTemplate reportTemplate, object userState) {
            if ((this.onBeginEditReportTemplateDelegate == null)) {
                this.onBeginEditReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginEditReportTemplate);
            }
            if ((this.onEndEditReportTemplateDelegate == null)) {
                this.onEndEditReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndEditReportTemplate);
            }
            if ((this.onEditReportTemplateCompletedDelegate == null)) {
                this.onEditReportTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditReportTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginEditReportTemplateDelegate, new object[] {
                        token,
                        reportTemplate}, this.onEndEditReportTemplateDelegate, this.onEditReportTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportInfos(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ReportInfo> ReportService.EndGetReportInfos(System.IAsyncResult result) {
            return base.Channel.EndGetReportInfos(result);
        }
        
        private System.IAsyncResult OnBeginGetReportInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((ReportService)(this)).BeginGetReportInfos(token, callback, asyncState);
        }
        
        private object[] OnEndGetReportInfos(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ReportInfo> retVal = ((ReportService)(this)).EndGetReportInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportInfosCompleted(object state) {
            if ((this.GetReportInfosCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportInfosCompleted(this, new GetReportInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportInfosAsync(byte[] token) {
            this.GetReportInfosAsync(token, null);
        }
        
        public void GetReportInfosAsync(byte[] token, object userState) {
            if ((this.onBeginGetReportInfosDelegate == null)) {
                this.onBeginGetReportInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportInfos);
            }
            if ((this.onEndGetReportInfosDelegate == null)) {
                this.onEndGetReportInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportInfos);
            }
            if ((this.onGetReportInfosCompletedDelegate == null)) {
                this.onGetReportInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportInfosDelegate, new object[] {
                        token}, this.onEndGetReportInfosDelegate, this.onGetReportInfosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportOutputs(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportOutputs(token, reportID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TemplateOutput> ReportService.EndGetReportOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetReportOutputs(result);
        }
        
        private System.IAsyncResult OnBeginGetReportOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int reportID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginGetReportOutputs(token, reportID, callback, asyncState);
        }
        
        private object[] OnEndGetReportOutputs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<TemplateOutput> retVal = ((ReportService)(this)).EndGetReportOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportOutputsCompleted(object state) {
            if ((this.GetReportOutputsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportOutputsCompleted(this, new GetReportOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportOutputsAsync(byte[] token, int reportID) {
            this.GetReportOutputsAsync(token, reportID, null);
        }
        
        public void GetReportOutputsAsync(byte[] token, int reportID, object userState) {
            if ((this.onBeginGetReportOutputsDelegate == null)) {
                this.onBeginGetReportOutputsDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportOutputs);
            }
            if ((this.onEndGetReportOutputsDelegate == null)) {
                this.onEndGetReportOutputsDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportOutputs);
            }
            if ((this.onGetReportOutputsCompletedDelegate == null)) {
                this.onGetReportOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportOutputsDelegate, new object[] {
                        token,
                        reportID}, this.onEndGetReportOutputsDelegate, this.onGetReportOutputsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportOutputInfos(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportOutputInfos(token, reportID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo> ReportService.EndGetReportOutputInfos(System.IAsyncResult result) {
            return base.Channel.EndGetReportOutputInfos(result);
        }
        
        private System.IAsyncResult OnBeginGetReportOutputInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int reportID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginGetReportOutputInfos(token, reportID, callback, asyncState);
        }
        
        private object[] OnEndGetReportOutputInfos(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo> retVal = ((ReportService)(this)).EndGetReportOutputInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportOutputInfosCompleted(object state) {
            if ((this.GetReportOutputInfosCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportOutputInfosCompleted(this, new GetReportOutputInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportOutputInfosAsync(byte[] token, int reportID) {
            this.GetReportOutputInfosAsync(token, reportID, null);
        }
        
        public void GetReportOutputInfosAsync(byte[] token, int reportID, object userState) {
            if ((this.onBeginGetReportOutputInfosDelegate == null)) {
                this.onBeginGetReportOutputInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportOutputInfos);
            }
            if ((this.onEndGetReportOutputInfosDelegate == null)) {
                this.onEndGetReportOutputInfosDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportOutputInfos);
            }
            if ((this.onGetReportOutputInfosCompletedDelegate == null)) {
                this.onGetReportOutputInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportOutputInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportOutputInfosDelegate, new object[] {
                        token,
                        reportID}, this.onEndGetReportOutputInfosDelegate, this.onGetReportOutputInfosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginRemoveReportTemplate(byte[] token, int reportTemplateID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveReportTemplate(token, reportTemplateID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndRemoveReportTemplate(System.IAsyncResult result) {
            return base.Channel.EndRemoveReportTemplate(result);
        }
        
        private System.IAsyncResult OnBeginRemoveReportTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int reportTemplateID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginRemoveReportTemplate(token, reportTemplateID, callback, asyncState);
        }
        
        private object[] OnEndRemoveReportTemplate(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndRemoveReportTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveReportTemplateCompleted(object state) {
            if ((this.RemoveReportTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveReportTemplateCompleted(this, new RemoveReportTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveReportTemplateAsync(byte[] token, int reportTemplateID) {
            this.RemoveReportTemplateAsync(token, reportTemplateID, null);
        }
        
        public void RemoveReportTemplateAsync(byte[] token, int reportTemplateID, object userState) {
            if ((this.onBeginRemoveReportTemplateDelegate == null)) {
                this.onBeginRemoveReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginRemoveReportTemplate);
            }
            if ((this.onEndRemoveReportTemplateDelegate == null)) {
                this.onEndRemoveReportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndRemoveReportTemplate);
            }
            if ((this.onRemoveReportTemplateCompletedDelegate == null)) {
                this.onRemoveReportTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveReportTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveReportTemplateDelegate, new object[] {
                        token,
                        reportTemplateID}, this.onEndRemoveReportTemplateDelegate, this.onRemoveReportTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportUsers(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportUsers(token, organizationID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ReportUser> ReportService.EndGetReportUsers(System.IAsyncResult result) {
            return base.Channel.EndGetReportUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetReportUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte organizationID = ((byte)(inValues[1]));
            return ((ReportService)(this)).BeginGetReportUsers(token, organizationID, callback, asyncState);
        }
        
        private object[] OnEndGetReportUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ReportUser> retVal = ((ReportService)(this)).EndGetReportUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportUsersCompleted(object state) {
            if ((this.GetReportUsersCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportUsersCompleted(this, new GetReportUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportUsersAsync(byte[] token, byte organizationID) {
            this.GetReportUsersAsync(token, organizationID, null);
        }
        
        public void GetReportUsersAsync(byte[] token, byte organizationID, object userState) {
            if ((this.onBeginGetReportUsersDelegate == null)) {
                this.onBeginGetReportUsersDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportUsers);
            }
            if ((this.onEndGetReportUsersDelegate == null)) {
                this.onEndGetReportUsersDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportUsers);
            }
            if ((this.onGetReportUsersCompletedDelegate == null)) {
                this.onGetReportUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportUsersDelegate, new object[] {
                        token,
                        organizationID}, this.onEndGetReportUsersDelegate, this.onGetReportUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportTemplateInfoByReport(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTemplateInfoByReport(token, reportID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> ReportService.EndGetReportTemplateInfoByReport(System.IAsyncResult result) {
            return base.Channel.EndGetReportTemplateInfoByReport(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTemplateInfoByReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int reportID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginGetReportTemplateInfoByReport(token, reportID, callback, asyncState);
        }
        
        private object[] OnEndGetReportTemplateInfoByReport(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> retVal = ((ReportService)(this)).EndGetReportTemplateInfoByReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTemplateInfoByReportCompleted(object state) {
            if ((this.GetReportTemplateInfoByReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTemplateInfoByReportCompleted(this, new GetReportTemplateInfoByReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTemplateInfoByReportAsync(byte[] token, int reportID) {
            this.GetReportTemplateInfoByReportAsync(token, reportID, null);
        }
        
        public void GetReportTemplateInfoByReportAsync(byte[] token, int reportID, object userState) {
            if ((this.onBeginGetReportTemplateInfoByReportDelegate == null)) {
                this.onBeginGetReportTemplateInfoByReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportTemplateInfoByReport);
            }
            if ((this.onEndGetReportTemplateInfoByReportDelegate == null)) {
                this.onEndGetReportTemplateInfoByReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportTemplateInfoByReport);
            }
            if ((this.onGetReportTemplateInfoByReportCompletedDelegate == null)) {
                this.onGetReportTemplateInfoByReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTemplateInfoByReportCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTemplateInfoByReportDelegate, new object[] {
                        token,
                        reportID}, this.onEndGetReportTemplateInfoByReportDelegate, this.onGetReportTemplateInfoByReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetExportTemplate(byte[] token, int exportTemplateID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExportTemplate(token, exportTemplateID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportTemplate ReportService.EndGetExportTemplate(System.IAsyncResult result) {
            return base.Channel.EndGetExportTemplate(result);
        }
        
        private System.IAsyncResult OnBeginGetExportTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int exportTemplateID = ((int)(inValues[1]));
            return ((ReportService)(this)).BeginGetExportTemplate(token, exportTemplateID, callback, asyncState);
        }
        
        private object[] OnEndGetExportTemplate(System.IAsyncResult result) {
            ExportTemplate retVal = ((ReportService)(this)).EndGetExportTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetExportTemplateCompleted(object state) {
            if ((this.GetExportTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetExportTemplateCompleted(this, new GetExportTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetExportTemplateAsync(byte[] token, int exportTemplateID) {
            this.GetExportTemplateAsync(token, exportTemplateID, null);
        }
        
        public void GetExportTemplateAsync(byte[] token, int exportTemplateID, object userState) {
            if ((this.onBeginGetExportTemplateDelegate == null)) {
                this.onBeginGetExportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetExportTemplate);
            }
            if ((this.onEndGetExportTemplateDelegate == null)) {
                this.onEndGetExportTemplateDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetExportTemplate);
            }
            if ((this.onGetExportTemplateCompletedDelegate == null)) {
                this.onGetExportTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetExportTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginGetExportTemplateDelegate, new object[] {
                        token,
                        exportTemplateID}, this.onEndGetExportTemplateDelegate, this.onGetExportTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginLoadReport(byte[] token, ReportTemplateInfo templateInfo, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadReport(token, templateInfo, conditions, isIndividual, fullName, uiCulture, isGregorian, reportTypeID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndLoadReport(System.IAsyncResult result) {
            return base.Channel.EndLoadReport(result);
        }
        
        private System.IAsyncResult OnBeginLoadReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ReportTemplateInfo templateInfo = ((ReportTemplateInfo)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions = ((System.Collections.ObjectModel.ObservableCollection<ReportCondition>)(inValues[2]));
            bool isIndividual = ((bool)(inValues[3]));
            string fullName = ((string)(inValues[4]));
            string uiCulture = ((string)(inValues[5]));
            bool isGregorian = ((bool)(inValues[6]));
            int reportTypeID = ((int)(inValues[7]));
            return ((ReportService)(this)).BeginLoadReport(token, templateInfo, conditions, isIndividual, fullName, uiCulture, isGregorian, reportTypeID, callback, asyncState);
        }
        
        private object[] OnEndLoadReport(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndLoadReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadReportCompleted(object state) {
            if ((this.LoadReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadReportCompleted(this, new LoadReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadReportAsync(byte[] token, ReportTemplateInfo templateInfo, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID) {
            this.LoadReportAsync(token, templateInfo, conditions, isIndividual, fullName, uiCulture, isGregorian, reportTypeID, null);
        }
        
        public void LoadReportAsync(byte[] token, ReportTemplateInfo templateInfo, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID, object userState) {
            if ((this.onBeginLoadReportDelegate == null)) {
                this.onBeginLoadReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginLoadReport);
            }
            if ((this.onEndLoadReportDelegate == null)) {
                this.onEndLoadReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndLoadReport);
            }
            if ((this.onLoadReportCompletedDelegate == null)) {
                this.onLoadReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadReportCompleted);
            }
            base.InvokeAsync(this.onBeginLoadReportDelegate, new object[] {
                        token,
                        templateInfo,
                        conditions,
                        isIndividual,
                        fullName,
                        uiCulture,
                        isGregorian,
                        reportTypeID}, this.onEndLoadReportDelegate, this.onLoadReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginLoadRequestReport(byte[] token, int requestID, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadRequestReport(token, requestID, fullName, uiCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndLoadRequestReport(System.IAsyncResult result) {
            return base.Channel.EndLoadRequestReport(result);
        }
        
        private System.IAsyncResult OnBeginLoadRequestReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int requestID = ((int)(inValues[1]));
            string fullName = ((string)(inValues[2]));
            string uiCulture = ((string)(inValues[3]));
            return ((ReportService)(this)).BeginLoadRequestReport(token, requestID, fullName, uiCulture, callback, asyncState);
        }
        
        private object[] OnEndLoadRequestReport(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndLoadRequestReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadRequestReportCompleted(object state) {
            if ((this.LoadRequestReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadRequestReportCompleted(this, new LoadRequestReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadRequestReportAsync(byte[] token, int requestID, string fullName, string uiCulture) {
            this.LoadRequestReportAsync(token, requestID, fullName, uiCulture, null);
        }
        
        public void LoadRequestReportAsync(byte[] token, int requestID, string fullName, string uiCulture, object userState) {
            if ((this.onBeginLoadRequestReportDelegate == null)) {
                this.onBeginLoadRequestReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginLoadRequestReport);
            }
            if ((this.onEndLoadRequestReportDelegate == null)) {
                this.onEndLoadRequestReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndLoadRequestReport);
            }
            if ((this.onLoadRequestReportCompletedDelegate == null)) {
                this.onLoadRequestReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadRequestReportCompleted);
            }
            base.InvokeAsync(this.onBeginLoadRequestReportDelegate, new object[] {
                        token,
                        requestID,
                        fullName,
                        uiCulture}, this.onEndLoadRequestReportDelegate, this.onLoadRequestReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginLoadAttentanceReport(byte[] token, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadAttentanceReport(token, conditions, fullName, uiCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndLoadAttentanceReport(System.IAsyncResult result) {
            return base.Channel.EndLoadAttentanceReport(result);
        }
        
        private System.IAsyncResult OnBeginLoadAttentanceReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions = ((System.Collections.ObjectModel.ObservableCollection<ReportCondition>)(inValues[1]));
            string fullName = ((string)(inValues[2]));
            string uiCulture = ((string)(inValues[3]));
            return ((ReportService)(this)).BeginLoadAttentanceReport(token, conditions, fullName, uiCulture, callback, asyncState);
        }
        
        private object[] OnEndLoadAttentanceReport(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndLoadAttentanceReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadAttentanceReportCompleted(object state) {
            if ((this.LoadAttentanceReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadAttentanceReportCompleted(this, new LoadAttentanceReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadAttentanceReportAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, string fullName, string uiCulture) {
            this.LoadAttentanceReportAsync(token, conditions, fullName, uiCulture, null);
        }
        
        public void LoadAttentanceReportAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, string fullName, string uiCulture, object userState) {
            if ((this.onBeginLoadAttentanceReportDelegate == null)) {
                this.onBeginLoadAttentanceReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginLoadAttentanceReport);
            }
            if ((this.onEndLoadAttentanceReportDelegate == null)) {
                this.onEndLoadAttentanceReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndLoadAttentanceReport);
            }
            if ((this.onLoadAttentanceReportCompletedDelegate == null)) {
                this.onLoadAttentanceReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadAttentanceReportCompleted);
            }
            base.InvokeAsync(this.onBeginLoadAttentanceReportDelegate, new object[] {
                        token,
                        conditions,
                        fullName,
                        uiCulture}, this.onEndLoadAttentanceReportDelegate, this.onLoadAttentanceReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginLoadInOutReport(byte[] token, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadInOutReport(token, fullName, uiCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result ReportService.EndLoadInOutReport(System.IAsyncResult result) {
            return base.Channel.EndLoadInOutReport(result);
        }
        
        private System.IAsyncResult OnBeginLoadInOutReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string fullName = ((string)(inValues[1]));
            string uiCulture = ((string)(inValues[2]));
            return ((ReportService)(this)).BeginLoadInOutReport(token, fullName, uiCulture, callback, asyncState);
        }
        
        private object[] OnEndLoadInOutReport(System.IAsyncResult result) {
            Result retVal = ((ReportService)(this)).EndLoadInOutReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadInOutReportCompleted(object state) {
            if ((this.LoadInOutReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadInOutReportCompleted(this, new LoadInOutReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadInOutReportAsync(byte[] token, string fullName, string uiCulture) {
            this.LoadInOutReportAsync(token, fullName, uiCulture, null);
        }
        
        public void LoadInOutReportAsync(byte[] token, string fullName, string uiCulture, object userState) {
            if ((this.onBeginLoadInOutReportDelegate == null)) {
                this.onBeginLoadInOutReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginLoadInOutReport);
            }
            if ((this.onEndLoadInOutReportDelegate == null)) {
                this.onEndLoadInOutReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndLoadInOutReport);
            }
            if ((this.onLoadInOutReportCompletedDelegate == null)) {
                this.onLoadInOutReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadInOutReportCompleted);
            }
            base.InvokeAsync(this.onBeginLoadInOutReportDelegate, new object[] {
                        token,
                        fullName,
                        uiCulture}, this.onEndLoadInOutReportDelegate, this.onLoadInOutReportCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ReportService CreateChannel() {
            return new ReportServiceClientChannel(this);
        }
        
        private class ReportServiceClientChannel : System.ServiceModel.ClientBase<ReportService>.ChannelBase<ReportService>, ReportService {
            
            public ReportServiceClientChannel(System.ServiceModel.ClientBase<ReportService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetReportTemplateInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetReportTemplateInfos", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> EndGetReportTemplateInfos(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo>)(base.EndInvoke("GetReportTemplateInfos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportTemplate(byte[] token, int reportTemplateID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportTemplateID;
                System.IAsyncResult _result = base.BeginInvoke("GetReportTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public ReportTemplate EndGetReportTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                ReportTemplate _result = ((ReportTemplate)(base.EndInvoke("GetReportTemplate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddReportTemplate(byte[] token, ReportTemplate reportTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportTemplate;
                System.IAsyncResult _result = base.BeginInvoke("AddReportTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddReportTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddReportTemplate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditReportTemplate(byte[] token, ReportTemplate reportTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportTemplate;
                System.IAsyncResult _result = base.BeginInvoke("EditReportTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditReportTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditReportTemplate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetReportInfos", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ReportInfo> EndGetReportInfos(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ReportInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<ReportInfo>)(base.EndInvoke("GetReportInfos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportOutputs(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportID;
                System.IAsyncResult _result = base.BeginInvoke("GetReportOutputs", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<TemplateOutput> EndGetReportOutputs(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<TemplateOutput> _result = ((System.Collections.ObjectModel.ObservableCollection<TemplateOutput>)(base.EndInvoke("GetReportOutputs", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportOutputInfos(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportID;
                System.IAsyncResult _result = base.BeginInvoke("GetReportOutputInfos", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo> EndGetReportOutputInfos(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<TemplateOutputInfo>)(base.EndInvoke("GetReportOutputInfos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveReportTemplate(byte[] token, int reportTemplateID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportTemplateID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveReportTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveReportTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveReportTemplate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportUsers(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = organizationID;
                System.IAsyncResult _result = base.BeginInvoke("GetReportUsers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ReportUser> EndGetReportUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ReportUser> _result = ((System.Collections.ObjectModel.ObservableCollection<ReportUser>)(base.EndInvoke("GetReportUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportTemplateInfoByReport(byte[] token, int reportID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = reportID;
                System.IAsyncResult _result = base.BeginInvoke("GetReportTemplateInfoByReport", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> EndGetReportTemplateInfoByReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<ReportTemplateInfo>)(base.EndInvoke("GetReportTemplateInfoByReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetExportTemplate(byte[] token, int exportTemplateID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = exportTemplateID;
                System.IAsyncResult _result = base.BeginInvoke("GetExportTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public ExportTemplate EndGetExportTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                ExportTemplate _result = ((ExportTemplate)(base.EndInvoke("GetExportTemplate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadReport(byte[] token, ReportTemplateInfo templateInfo, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[8];
                _args[0] = token;
                _args[1] = templateInfo;
                _args[2] = conditions;
                _args[3] = isIndividual;
                _args[4] = fullName;
                _args[5] = uiCulture;
                _args[6] = isGregorian;
                _args[7] = reportTypeID;
                System.IAsyncResult _result = base.BeginInvoke("LoadReport", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndLoadReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("LoadReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadRequestReport(byte[] token, int requestID, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = requestID;
                _args[2] = fullName;
                _args[3] = uiCulture;
                System.IAsyncResult _result = base.BeginInvoke("LoadRequestReport", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndLoadRequestReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("LoadRequestReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadAttentanceReport(byte[] token, System.Collections.ObjectModel.ObservableCollection<ReportCondition> conditions, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = conditions;
                _args[2] = fullName;
                _args[3] = uiCulture;
                System.IAsyncResult _result = base.BeginInvoke("LoadAttentanceReport", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndLoadAttentanceReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("LoadAttentanceReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadInOutReport(byte[] token, string fullName, string uiCulture, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = fullName;
                _args[2] = uiCulture;
                System.IAsyncResult _result = base.BeginInvoke("LoadInOutReport", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndLoadInOutReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("LoadInOutReport", _args, result)));
                return _result;
            }
        }
    }
}

#pragma warning restore 1591
