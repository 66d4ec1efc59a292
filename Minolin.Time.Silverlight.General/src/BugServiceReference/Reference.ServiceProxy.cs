namespace Minolin.Time.Silverlight.General.BugServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34038")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Bug", Namespace="http://www.vendor.example/TimeWebSite/")]
    public partial class Bug : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ActorDateTimeFieldField;
        
        private int ActorIDField;
        
        private string ActorNameFieldField;
        
        private short BugIDField;
        
        private byte BugTypeIDField;
        
        private string BugTypeNameField;
        
        private string DescriptionField;
        
        private string StatusNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActorDateTimeField {
            get {
                return this.ActorDateTimeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ActorDateTimeFieldField, value) != true)) {
                    this.ActorDateTimeFieldField = value;
                    this.RaisePropertyChanged("ActorDateTimeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ActorID {
            get {
                return this.ActorIDField;
            }
            set {
                if ((this.ActorIDField.Equals(value) != true)) {
                    this.ActorIDField = value;
                    this.RaisePropertyChanged("ActorID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActorNameField {
            get {
                return this.ActorNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ActorNameFieldField, value) != true)) {
                    this.ActorNameFieldField = value;
                    this.RaisePropertyChanged("ActorNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short BugID {
            get {
                return this.BugIDField;
            }
            set {
                if ((this.BugIDField.Equals(value) != true)) {
                    this.BugIDField = value;
                    this.RaisePropertyChanged("BugID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte BugTypeID {
            get {
                return this.BugTypeIDField;
            }
            set {
                if ((this.BugTypeIDField.Equals(value) != true)) {
                    this.BugTypeIDField = value;
                    this.RaisePropertyChanged("BugTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugTypeName {
            get {
                return this.BugTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BugTypeNameField, value) != true)) {
                    this.BugTypeNameField = value;
                    this.RaisePropertyChanged("BugTypeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatusName {
            get {
                return this.StatusNameField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusNameField, value) != true)) {
                    this.StatusNameField = value;
                    this.RaisePropertyChanged("StatusName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34038")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BugServiceReference.BugService")]
    public interface BugService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetBugStatusesList(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BugStatusList> EndGetBugStatusesList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetBugsList(byte statusID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BugList> EndGetBugsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginRemoveBug(int bugID, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndRemoveBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBugStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetBug(int bugID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.BugServiceReference.Bug EndGetBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginAddBug(Minolin.Time.Silverlight.General.BugServiceReference.Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndAddBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginEditBug(Minolin.Time.Silverlight.General.BugServiceReference.Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginTest(int t, System.AsyncCallback callback, object asyncState);
        
        int EndTest(System.IAsyncResult result);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34038")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BugStatusList", Namespace="http://www.vendor.example/TimeWebSite/")]
    public partial class BugStatusList : object, System.ComponentModel.INotifyPropertyChanged {
        
        private byte CountField;
        
        private string NameField;
        
        private byte StatusIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Count {
            get {
                return this.CountField;
            }
            set {
                if ((this.CountField.Equals(value) != true)) {
                    this.CountField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte StatusID {
            get {
                return this.StatusIDField;
            }
            set {
                if ((this.StatusIDField.Equals(value) != true)) {
                    this.StatusIDField = value;
                    this.RaisePropertyChanged("StatusID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34038")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BugList", Namespace="http://www.vendor.example/TimeWebSite/")]
    public partial class BugList : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ActorNameField;
        
        private System.Nullable<bool> BugIsEditableField;
        
        private short BugIDField;
        
        private string BugTypeNameField;
        
        private string Culture2DigitField;
        
        private string DescriptionField;
        
        private string StatusNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActorName {
            get {
                return this.ActorNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ActorNameField, value) != true)) {
                    this.ActorNameField = value;
                    this.RaisePropertyChanged("ActorName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> BugIsEditable {
            get {
                return this.BugIsEditableField;
            }
            set {
                if ((this.BugIsEditableField.Equals(value) != true)) {
                    this.BugIsEditableField = value;
                    this.RaisePropertyChanged("BugIsEditable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short BugID {
            get {
                return this.BugIDField;
            }
            set {
                if ((this.BugIDField.Equals(value) != true)) {
                    this.BugIDField = value;
                    this.RaisePropertyChanged("BugID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugTypeName {
            get {
                return this.BugTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BugTypeNameField, value) != true)) {
                    this.BugTypeNameField = value;
                    this.RaisePropertyChanged("BugTypeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Culture2Digit {
            get {
                return this.Culture2DigitField;
            }
            set {
                if ((object.ReferenceEquals(this.Culture2DigitField, value) != true)) {
                    this.Culture2DigitField = value;
                    this.RaisePropertyChanged("Culture2Digit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatusName {
            get {
                return this.StatusNameField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusNameField, value) != true)) {
                    this.StatusNameField = value;
                    this.RaisePropertyChanged("StatusName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface BugServiceChannel : Minolin.Time.Silverlight.General.BugServiceReference.BugService, System.ServiceModel.IClientChannel {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BugServiceClient : System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.BugServiceReference.BugService>, Minolin.Time.Silverlight.General.BugServiceReference.BugService {
        private BeginOperationDelegate onBeginGetBugStatusesListDelegate;
        
        private EndOperationDelegate onEndGetBugStatusesListDelegate;
        
        private System.Threading.SendOrPostCallback onGetBugStatusesListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetBugsListDelegate;
        
        private EndOperationDelegate onEndGetBugsListDelegate;
        
        private System.Threading.SendOrPostCallback onGetBugsListCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveBugDelegate;
        
        private EndOperationDelegate onEndRemoveBugDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveBugCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditBugStatusDelegate;
        
        private EndOperationDelegate onEndEditBugStatusDelegate;
        
        private System.Threading.SendOrPostCallback onEditBugStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetBugDelegate;
        
        private EndOperationDelegate onEndGetBugDelegate;
        
        private System.Threading.SendOrPostCallback onGetBugCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddBugDelegate;
        
        private EndOperationDelegate onEndAddBugDelegate;
        
        private System.Threading.SendOrPostCallback onAddBugCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditBugDelegate;
        
        private EndOperationDelegate onEndEditBugDelegate;
        
        private System.Threading.SendOrPostCallback onEditBugCompletedDelegate;
        
        private BeginOperationDelegate onBeginTestDelegate;
        
        private EndOperationDelegate onEndTestDelegate;
        
        private System.Threading.SendOrPostCallback onTestCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public event System.EventHandler<GetBugStatusesListCompletedEventArgs> GetBugStatusesListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetBugsListCompletedEventArgs> GetBugsListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RemoveBugCompletedEventArgs> RemoveBugCompleted;
        
        /// <remarks/>
        public event System.EventHandler<EditBugStatusCompletedEventArgs> EditBugStatusCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetBugCompletedEventArgs> GetBugCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddBugCompletedEventArgs> AddBugCompleted;
        
        /// <remarks/>
        public event System.EventHandler<EditBugCompletedEventArgs> EditBugCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TestCompletedEventArgs> TestCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <remarks/>
        public BugServiceClient() {
        }
        
        /// <remarks/>
        public BugServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public BugServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public BugServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public BugServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        ///Gets or sets the cookie container. This property will be removed in the future. Try to use the CookieBehavior property instead.
        ///</summary>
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
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginGetBugStatusesList(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBugStatusesList(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<BugStatusList> Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndGetBugStatusesList(System.IAsyncResult result) {
            return base.Channel.EndGetBugStatusesList(result);
        }
        
        private System.IAsyncResult OnBeginGetBugStatusesList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((BugService)(this)).BeginGetBugStatusesList(callback, asyncState);
        }
        
        private object[] OnEndGetBugStatusesList(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<BugStatusList> retVal = ((BugService)(this)).EndGetBugStatusesList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugStatusesListCompleted(object state) {
            if ((this.GetBugStatusesListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBugStatusesListCompleted(this, new GetBugStatusesListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBugStatusesListAsync() {
            this.GetBugStatusesListAsync(null);
        }
        
        /// <remarks/>
        public void GetBugStatusesListAsync(object userState) {
            if ((this.onBeginGetBugStatusesListDelegate == null)) {
                this.onBeginGetBugStatusesListDelegate = new BeginOperationDelegate(this.OnBeginGetBugStatusesList);
            }
            if ((this.onEndGetBugStatusesListDelegate == null)) {
                this.onEndGetBugStatusesListDelegate = new EndOperationDelegate(this.OnEndGetBugStatusesList);
            }
            if ((this.onGetBugStatusesListCompletedDelegate == null)) {
                this.onGetBugStatusesListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugStatusesListCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugStatusesListDelegate, null, this.onEndGetBugStatusesListDelegate, this.onGetBugStatusesListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginGetBugsList(byte statusID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBugsList(statusID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<BugList> Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndGetBugsList(System.IAsyncResult result) {
            return base.Channel.EndGetBugsList(result);
        }
        
        private System.IAsyncResult OnBeginGetBugsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte statusID = ((byte)(inValues[0]));
            return ((BugService)(this)).BeginGetBugsList(statusID, callback, asyncState);
        }
        
        private object[] OnEndGetBugsList(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<BugList> retVal = ((BugService)(this)).EndGetBugsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugsListCompleted(object state) {
            if ((this.GetBugsListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBugsListCompleted(this, new GetBugsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBugsListAsync(byte statusID) {
            this.GetBugsListAsync(statusID, null);
        }
        
        /// <remarks/>
        public void GetBugsListAsync(byte statusID, object userState) {
            if ((this.onBeginGetBugsListDelegate == null)) {
                this.onBeginGetBugsListDelegate = new BeginOperationDelegate(this.OnBeginGetBugsList);
            }
            if ((this.onEndGetBugsListDelegate == null)) {
                this.onEndGetBugsListDelegate = new EndOperationDelegate(this.OnEndGetBugsList);
            }
            if ((this.onGetBugsListCompletedDelegate == null)) {
                this.onGetBugsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugsListCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugsListDelegate, new object[] {
                        statusID}, this.onEndGetBugsListDelegate, this.onGetBugsListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginRemoveBug(int bugID, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveBug(bugID, actorID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndRemoveBug(System.IAsyncResult result) {
            return base.Channel.EndRemoveBug(result);
        }
        
        private System.IAsyncResult OnBeginRemoveBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugID = ((int)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return ((BugService)(this)).BeginRemoveBug(bugID, actorID, callback, asyncState);
        }
        
        private object[] OnEndRemoveBug(System.IAsyncResult result) {
            int retVal = ((BugService)(this)).EndRemoveBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveBugCompleted(object state) {
            if ((this.RemoveBugCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveBugCompleted(this, new RemoveBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveBugAsync(int bugID, int actorID) {
            this.RemoveBugAsync(bugID, actorID, null);
        }
        
        /// <remarks/>
        public void RemoveBugAsync(int bugID, int actorID, object userState) {
            if ((this.onBeginRemoveBugDelegate == null)) {
                this.onBeginRemoveBugDelegate = new BeginOperationDelegate(this.OnBeginRemoveBug);
            }
            if ((this.onEndRemoveBugDelegate == null)) {
                this.onEndRemoveBugDelegate = new EndOperationDelegate(this.OnEndRemoveBug);
            }
            if ((this.onRemoveBugCompletedDelegate == null)) {
                this.onRemoveBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveBugCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveBugDelegate, new object[] {
                        bugID,
                        actorID}, this.onEndRemoveBugDelegate, this.onRemoveBugCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditBugStatus(bugID, statusID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndEditBugStatus(System.IAsyncResult result) {
            return base.Channel.EndEditBugStatus(result);
        }
        
        private System.IAsyncResult OnBeginEditBugStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugID = ((int)(inValues[0]));
            byte statusID = ((byte)(inValues[1]));
            return ((BugService)(this)).BeginEditBugStatus(bugID, statusID, callback, asyncState);
        }
        
        private object[] OnEndEditBugStatus(System.IAsyncResult result) {
            int retVal = ((BugService)(this)).EndEditBugStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditBugStatusCompleted(object state) {
            if ((this.EditBugStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditBugStatusCompleted(this, new EditBugStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EditBugStatusAsync(int bugID, byte statusID) {
            this.EditBugStatusAsync(bugID, statusID, null);
        }
        
        /// <remarks/>
        public void EditBugStatusAsync(int bugID, byte statusID, object userState) {
            if ((this.onBeginEditBugStatusDelegate == null)) {
                this.onBeginEditBugStatusDelegate = new BeginOperationDelegate(this.OnBeginEditBugStatus);
            }
            if ((this.onEndEditBugStatusDelegate == null)) {
                this.onEndEditBugStatusDelegate = new EndOperationDelegate(this.OnEndEditBugStatus);
            }
            if ((this.onEditBugStatusCompletedDelegate == null)) {
                this.onEditBugStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditBugStatusCompleted);
            }
            base.InvokeAsync(this.onBeginEditBugStatusDelegate, new object[] {
                        bugID,
                        statusID}, this.onEndEditBugStatusDelegate, this.onEditBugStatusCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginGetBug(int bugID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBug(bugID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bug Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndGetBug(System.IAsyncResult result) {
            return base.Channel.EndGetBug(result);
        }
        
        private System.IAsyncResult OnBeginGetBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugID = ((int)(inValues[0]));
            return ((BugService)(this)).BeginGetBug(bugID, callback, asyncState);
        }
        
        private object[] OnEndGetBug(System.IAsyncResult result) {
            Bug retVal = ((BugService)(this)).EndGetBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugCompleted(object state) {
            if ((this.GetBugCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBugCompleted(this, new GetBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBugAsync(int bugID) {
            this.GetBugAsync(bugID, null);
        }
        
        /// <remarks/>
        public void GetBugAsync(int bugID, object userState) {
            if ((this.onBeginGetBugDelegate == null)) {
                this.onBeginGetBugDelegate = new BeginOperationDelegate(this.OnBeginGetBug);
            }
            if ((this.onEndGetBugDelegate == null)) {
                this.onEndGetBugDelegate = new EndOperationDelegate(this.OnEndGetBug);
            }
            if ((this.onGetBugCompletedDelegate == null)) {
                this.onGetBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugDelegate, new object[] {
                        bugID}, this.onEndGetBugDelegate, this.onGetBugCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginAddBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddBug(bug, actorID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndAddBug(System.IAsyncResult result) {
            return base.Channel.EndAddBug(result);
        }
        
        private System.IAsyncResult OnBeginAddBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Bug bug = ((Bug)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return ((BugService)(this)).BeginAddBug(bug, actorID, callback, asyncState);
        }
        
        private object[] OnEndAddBug(System.IAsyncResult result) {
            int retVal = ((BugService)(this)).EndAddBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddBugCompleted(object state) {
            if ((this.AddBugCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddBugCompleted(this, new AddBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddBugAsync(Bug bug, int actorID) {
            this.AddBugAsync(bug, actorID, null);
        }
        
        /// <remarks/>
        public void AddBugAsync(Bug bug, int actorID, object userState) {
            if ((this.onBeginAddBugDelegate == null)) {
                this.onBeginAddBugDelegate = new BeginOperationDelegate(this.OnBeginAddBug);
            }
            if ((this.onEndAddBugDelegate == null)) {
                this.onEndAddBugDelegate = new EndOperationDelegate(this.OnEndAddBug);
            }
            if ((this.onAddBugCompletedDelegate == null)) {
                this.onAddBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddBugCompleted);
            }
            base.InvokeAsync(this.onBeginAddBugDelegate, new object[] {
                        bug,
                        actorID}, this.onEndAddBugDelegate, this.onAddBugCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginEditBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditBug(bug, actorID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndEditBug(System.IAsyncResult result) {
            return base.Channel.EndEditBug(result);
        }
        
        private System.IAsyncResult OnBeginEditBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Bug bug = ((Bug)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return ((BugService)(this)).BeginEditBug(bug, actorID, callback, asyncState);
        }
        
        private object[] OnEndEditBug(System.IAsyncResult result) {
            int retVal = ((BugService)(this)).EndEditBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditBugCompleted(object state) {
            if ((this.EditBugCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditBugCompleted(this, new EditBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EditBugAsync(Bug bug, int actorID) {
            this.EditBugAsync(bug, actorID, null);
        }
        
        /// <remarks/>
        public void EditBugAsync(Bug bug, int actorID, object userState) {
            if ((this.onBeginEditBugDelegate == null)) {
                this.onBeginEditBugDelegate = new BeginOperationDelegate(this.OnBeginEditBug);
            }
            if ((this.onEndEditBugDelegate == null)) {
                this.onEndEditBugDelegate = new EndOperationDelegate(this.OnEndEditBug);
            }
            if ((this.onEditBugCompletedDelegate == null)) {
                this.onEditBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditBugCompleted);
            }
            base.InvokeAsync(this.onBeginEditBugDelegate, new object[] {
                        bug,
                        actorID}, this.onEndEditBugDelegate, this.onEditBugCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.BugServiceReference.BugService.BeginTest(int t, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTest(t, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Minolin.Time.Silverlight.General.BugServiceReference.BugService.EndTest(System.IAsyncResult result) {
            return base.Channel.EndTest(result);
        }
        
        private System.IAsyncResult OnBeginTest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int t = ((int)(inValues[0]));
            return ((BugService)(this)).BeginTest(t, callback, asyncState);
        }
        
        private object[] OnEndTest(System.IAsyncResult result) {
            int retVal = ((BugService)(this)).EndTest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestCompleted(object state) {
            if ((this.TestCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TestCompleted(this, new TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TestAsync(int t) {
            this.TestAsync(t, null);
        }
        
        /// <remarks/>
        public void TestAsync(int t, object userState) {
            if ((this.onBeginTestDelegate == null)) {
                this.onBeginTestDelegate = new BeginOperationDelegate(this.OnBeginTest);
            }
            if ((this.onEndTestDelegate == null)) {
                this.onEndTestDelegate = new EndOperationDelegate(this.OnEndTest);
            }
            if ((this.onTestCompletedDelegate == null)) {
                this.onTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestCompleted);
            }
            base.InvokeAsync(this.onBeginTestDelegate, new object[] {
                        t}, this.onEndTestDelegate, this.onTestCompletedDelegate, userState);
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
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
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
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <remarks/>
        protected override BugService CreateChannel() {
            return new BugServiceClientChannel(this);
        }
        
        private class BugServiceClientChannel : ChannelBase<BugService>, BugService {
            
            /// <remarks/>
            public BugServiceClientChannel(System.ServiceModel.ClientBase<BugService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetBugStatusesList(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetBugStatusesList", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<BugStatusList> EndGetBugStatusesList(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<BugStatusList> _result = ((System.Collections.ObjectModel.ObservableCollection<BugStatusList>)(base.EndInvoke("GetBugStatusesList", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBugsList(byte statusID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = statusID;
                System.IAsyncResult _result = base.BeginInvoke("GetBugsList", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<BugList> EndGetBugsList(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<BugList> _result = ((System.Collections.ObjectModel.ObservableCollection<BugList>)(base.EndInvoke("GetBugsList", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveBug(int bugID, int actorID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = bugID;
                _args[1] = actorID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveBug", _args, callback, asyncState);
                return _result;
            }
            
            public int EndRemoveBug(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("RemoveBug", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = bugID;
                _args[1] = statusID;
                System.IAsyncResult _result = base.BeginInvoke("EditBugStatus", _args, callback, asyncState);
                return _result;
            }
            
            public int EndEditBugStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("EditBugStatus", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBug(int bugID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = bugID;
                System.IAsyncResult _result = base.BeginInvoke("GetBug", _args, callback, asyncState);
                return _result;
            }
            
            public Bug EndGetBug(System.IAsyncResult result) {
                object[] _args = new object[0];
                Bug _result = ((Bug)(base.EndInvoke("GetBug", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = bug;
                _args[1] = actorID;
                System.IAsyncResult _result = base.BeginInvoke("AddBug", _args, callback, asyncState);
                return _result;
            }
            
            public int EndAddBug(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("AddBug", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = bug;
                _args[1] = actorID;
                System.IAsyncResult _result = base.BeginInvoke("EditBug", _args, callback, asyncState);
                return _result;
            }
            
            public int EndEditBug(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("EditBug", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTest(int t, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = t;
                System.IAsyncResult _result = base.BeginInvoke("Test", _args, callback, asyncState);
                return _result;
            }
            
            public int EndTest(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("Test", _args, result)));
                return _result;
            }
        }
    }
}
