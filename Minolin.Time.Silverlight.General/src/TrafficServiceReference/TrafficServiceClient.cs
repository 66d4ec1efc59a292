namespace Minolin.Time.Silverlight.General.TrafficServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TrafficServiceClient : System.ServiceModel.ClientBase<TrafficService>, TrafficService {
        
        private BeginOperationDelegate onBeginGetTrafficUsersDelegate;
        
        private EndOperationDelegate onEndGetTrafficUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTrafficShiftItemsDelegate;
        
        private EndOperationDelegate onEndGetTrafficShiftItemsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficShiftItemsCompletedDelegate;
        
        private BeginOperationDelegate onBeginImportTrafficDelegate;
        
        private EndOperationDelegate onEndImportTrafficDelegate;
        
        private System.Threading.SendOrPostCallback onImportTrafficCompletedDelegate;
        
        private BeginOperationDelegate onBeginImportTrafficsDelegate;
        
        private EndOperationDelegate onEndImportTrafficsDelegate;
        
        private System.Threading.SendOrPostCallback onImportTrafficsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTrafficUserDelegate;
        
        private EndOperationDelegate onEndGetTrafficUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTrafficPanelUsersDelegate;
        
        private EndOperationDelegate onEndGetTrafficPanelUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficPanelUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTrafficPanelDetailsDelegate;
        
        private EndOperationDelegate onEndGetTrafficPanelDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrafficPanelDetailsCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddTrafficDelegate;
        
        private EndOperationDelegate onEndAddTrafficDelegate;
        
        private System.Threading.SendOrPostCallback onAddTrafficCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserAllTrafficsDelegate;
        
        private EndOperationDelegate onEndGetUserAllTrafficsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserAllTrafficsCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public TrafficServiceClient() {
        }
        
        /// <remarks/>
        public TrafficServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public TrafficServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public TrafficServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public TrafficServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contain" +
                            "s an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetTrafficUsersCompletedEventArgs> GetTrafficUsersCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTrafficShiftItemsCompletedEventArgs> GetTrafficShiftItemsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ImportTrafficCompletedEventArgs> ImportTrafficCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ImportTrafficsCompletedEventArgs> ImportTrafficsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTrafficUserCompletedEventArgs> GetTrafficUserCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTrafficPanelUsersCompletedEventArgs> GetTrafficPanelUsersCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTrafficPanelDetailsCompletedEventArgs> GetTrafficPanelDetailsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddTrafficCompletedEventArgs> AddTrafficCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetUserAllTrafficsCompletedEventArgs> GetUserAllTrafficsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetTrafficUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> positionID, string personnelCode, System.DateTime dateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficUsers(token, organizationID, officeID, workGroupID, positionID, personnelCode, dateTime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TrafficUser> TrafficService.EndGetTrafficUsers(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte organizationID = ((byte)(inValues[1]));
            System.Nullable<int> officeID = ((System.Nullable<int>)(inValues[2]));
            System.Nullable<int> workGroupID = ((System.Nullable<int>)(inValues[3]));
            System.Nullable<int> positionID = ((System.Nullable<int>)(inValues[4]));
            string personnelCode = ((string)(inValues[5]));
            System.DateTime dateTime = ((System.DateTime)(inValues[6]));
            return ((TrafficService)(this)).BeginGetTrafficUsers(token, organizationID, officeID, workGroupID, positionID, personnelCode, dateTime, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<TrafficUser> retVal = ((TrafficService)(this)).EndGetTrafficUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficUsersCompleted(object state) {
            if ((this.GetTrafficUsersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficUsersCompleted(this, new GetTrafficUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTrafficUsersAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> positionID, string personnelCode, System.DateTime dateTime) {
            this.GetTrafficUsersAsync(token, organizationID, officeID, workGroupID, positionID, personnelCode, dateTime, null);
        }
        
        /// <remarks/>
        public void GetTrafficUsersAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> positionID, string personnelCode, System.DateTime dateTime, object userState) {
            if ((this.onBeginGetTrafficUsersDelegate == null)) {
                this.onBeginGetTrafficUsersDelegate = new BeginOperationDelegate(this.OnBeginGetTrafficUsers);
            }
            if ((this.onEndGetTrafficUsersDelegate == null)) {
                this.onEndGetTrafficUsersDelegate = new EndOperationDelegate(this.OnEndGetTrafficUsers);
            }
            if ((this.onGetTrafficUsersCompletedDelegate == null)) {
                this.onGetTrafficUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficUsersDelegate, new object[] {
                        token,
                        organizationID,
                        officeID,
                        workGroupID,
                        positionID,
                        personnelCode,
                        dateTime}, this.onEndGetTrafficUsersDelegate, this.onGetTrafficUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetTrafficShiftItems(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficShiftItems(token, userID, start, end, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrafficDayInfoShiftItem TrafficService.EndGetTrafficShiftItems(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficShiftItems(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficShiftItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime start = ((System.DateTime)(inValues[2]));
            System.DateTime end = ((System.DateTime)(inValues[3]));
            return ((TrafficService)(this)).BeginGetTrafficShiftItems(token, userID, start, end, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficShiftItems(System.IAsyncResult result) {
            TrafficDayInfoShiftItem retVal = ((TrafficService)(this)).EndGetTrafficShiftItems(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficShiftItemsCompleted(object state) {
            if ((this.GetTrafficShiftItemsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficShiftItemsCompleted(this, new GetTrafficShiftItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTrafficShiftItemsAsync(byte[] token, int userID, System.DateTime start, System.DateTime end) {
            this.GetTrafficShiftItemsAsync(token, userID, start, end, null);
        }
        
        /// <remarks/>
        public void GetTrafficShiftItemsAsync(byte[] token, int userID, System.DateTime start, System.DateTime end, object userState) {
            if ((this.onBeginGetTrafficShiftItemsDelegate == null)) {
                this.onBeginGetTrafficShiftItemsDelegate = new BeginOperationDelegate(this.OnBeginGetTrafficShiftItems);
            }
            if ((this.onEndGetTrafficShiftItemsDelegate == null)) {
                this.onEndGetTrafficShiftItemsDelegate = new EndOperationDelegate(this.OnEndGetTrafficShiftItems);
            }
            if ((this.onGetTrafficShiftItemsCompletedDelegate == null)) {
                this.onGetTrafficShiftItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficShiftItemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficShiftItemsDelegate, new object[] {
                        token,
                        userID,
                        start,
                        end}, this.onEndGetTrafficShiftItemsDelegate, this.onGetTrafficShiftItemsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginImportTraffic(byte[] token, TrafficImport traffic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportTraffic(token, traffic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result TrafficService.EndImportTraffic(System.IAsyncResult result) {
            return base.Channel.EndImportTraffic(result);
        }
        
        private System.IAsyncResult OnBeginImportTraffic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            TrafficImport traffic = ((TrafficImport)(inValues[1]));
            return ((TrafficService)(this)).BeginImportTraffic(token, traffic, callback, asyncState);
        }
        
        private object[] OnEndImportTraffic(System.IAsyncResult result) {
            Result retVal = ((TrafficService)(this)).EndImportTraffic(result);
            return new object[] {
                    retVal};
        }
        
        private void OnImportTrafficCompleted(object state) {
            if ((this.ImportTrafficCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ImportTrafficCompleted(this, new ImportTrafficCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ImportTrafficAsync(byte[] token, TrafficImport traffic) {
            this.ImportTrafficAsync(token, traffic, null);
        }
        
        /// <remarks/>
        public void ImportTrafficAsync(byte[] token, TrafficImport traffic, object userState) {
            if ((this.onBeginImportTrafficDelegate == null)) {
                this.onBeginImportTrafficDelegate = new BeginOperationDelegate(this.OnBeginImportTraffic);
            }
            if ((this.onEndImportTrafficDelegate == null)) {
                this.onEndImportTrafficDelegate = new EndOperationDelegate(this.OnEndImportTraffic);
            }
            if ((this.onImportTrafficCompletedDelegate == null)) {
                this.onImportTrafficCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportTrafficCompleted);
            }
            base.InvokeAsync(this.onBeginImportTrafficDelegate, new object[] {
                        token,
                        traffic}, this.onEndImportTrafficDelegate, this.onImportTrafficCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginImportTraffics(byte[] token, System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportTraffics(token, traffics, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result TrafficService.EndImportTraffics(System.IAsyncResult result) {
            return base.Channel.EndImportTraffics(result);
        }
        
        private System.IAsyncResult OnBeginImportTraffics(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics = ((System.Collections.ObjectModel.ObservableCollection<TrafficImport>)(inValues[1]));
            return ((TrafficService)(this)).BeginImportTraffics(token, traffics, callback, asyncState);
        }
        
        private object[] OnEndImportTraffics(System.IAsyncResult result) {
            Result retVal = ((TrafficService)(this)).EndImportTraffics(result);
            return new object[] {
                    retVal};
        }
        
        private void OnImportTrafficsCompleted(object state) {
            if ((this.ImportTrafficsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ImportTrafficsCompleted(this, new ImportTrafficsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ImportTrafficsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics) {
            this.ImportTrafficsAsync(token, traffics, null);
        }
        
        /// <remarks/>
        public void ImportTrafficsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics, object userState) {
            if ((this.onBeginImportTrafficsDelegate == null)) {
                this.onBeginImportTrafficsDelegate = new BeginOperationDelegate(this.OnBeginImportTraffics);
            }
            if ((this.onEndImportTrafficsDelegate == null)) {
                this.onEndImportTrafficsDelegate = new EndOperationDelegate(this.OnEndImportTraffics);
            }
            if ((this.onImportTrafficsCompletedDelegate == null)) {
                this.onImportTrafficsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportTrafficsCompleted);
            }
            base.InvokeAsync(this.onBeginImportTrafficsDelegate, new object[] {
                        token,
                        traffics}, this.onEndImportTrafficsDelegate, this.onImportTrafficsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetTrafficUser(byte[] token, int userID, System.DateTime dateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficUser(token, userID, dateTime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrafficUser TrafficService.EndGetTrafficUser(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficUser(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime dateTime = ((System.DateTime)(inValues[2]));
            return ((TrafficService)(this)).BeginGetTrafficUser(token, userID, dateTime, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficUser(System.IAsyncResult result) {
            TrafficUser retVal = ((TrafficService)(this)).EndGetTrafficUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficUserCompleted(object state) {
            if ((this.GetTrafficUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficUserCompleted(this, new GetTrafficUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTrafficUserAsync(byte[] token, int userID, System.DateTime dateTime) {
            this.GetTrafficUserAsync(token, userID, dateTime, null);
        }
        
        /// <remarks/>
        public void GetTrafficUserAsync(byte[] token, int userID, System.DateTime dateTime, object userState) {
            if ((this.onBeginGetTrafficUserDelegate == null)) {
                this.onBeginGetTrafficUserDelegate = new BeginOperationDelegate(this.OnBeginGetTrafficUser);
            }
            if ((this.onEndGetTrafficUserDelegate == null)) {
                this.onEndGetTrafficUserDelegate = new EndOperationDelegate(this.OnEndGetTrafficUser);
            }
            if ((this.onGetTrafficUserCompletedDelegate == null)) {
                this.onGetTrafficUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficUserDelegate, new object[] {
                        token,
                        userID,
                        dateTime}, this.onEndGetTrafficUserDelegate, this.onGetTrafficUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetTrafficPanelUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.Nullable<System.TimeSpan> firstFromTime, System.Nullable<System.TimeSpan> firstToTime, System.Nullable<System.TimeSpan> lastFromTime, System.Nullable<System.TimeSpan> lastToTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficPanelUsers(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, firstFromTime, firstToTime, lastFromTime, lastToTime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> TrafficService.EndGetTrafficPanelUsers(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficPanelUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficPanelUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte organizationID = ((byte)(inValues[1]));
            System.Nullable<int> officeID = ((System.Nullable<int>)(inValues[2]));
            System.Nullable<int> workGroupID = ((System.Nullable<int>)(inValues[3]));
            string personnelCode = ((string)(inValues[4]));
            bool isJustPresence = ((bool)(inValues[5]));
            System.Nullable<System.TimeSpan> firstFromTime = ((System.Nullable<System.TimeSpan>)(inValues[6]));
            System.Nullable<System.TimeSpan> firstToTime = ((System.Nullable<System.TimeSpan>)(inValues[7]));
            System.Nullable<System.TimeSpan> lastFromTime = ((System.Nullable<System.TimeSpan>)(inValues[8]));
            System.Nullable<System.TimeSpan> lastToTime = ((System.Nullable<System.TimeSpan>)(inValues[9]));
            return ((TrafficService)(this)).BeginGetTrafficPanelUsers(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, firstFromTime, firstToTime, lastFromTime, lastToTime, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficPanelUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> retVal = ((TrafficService)(this)).EndGetTrafficPanelUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficPanelUsersCompleted(object state) {
            if ((this.GetTrafficPanelUsersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficPanelUsersCompleted(this, new GetTrafficPanelUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTrafficPanelUsersAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.Nullable<System.TimeSpan> firstFromTime, System.Nullable<System.TimeSpan> firstToTime, System.Nullable<System.TimeSpan> lastFromTime, System.Nullable<System.TimeSpan> lastToTime) {
            this.GetTrafficPanelUsersAsync(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, firstFromTime, firstToTime, lastFromTime, lastToTime, null);
        }
        
        /// <remarks/>
        public void GetTrafficPanelUsersAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.Nullable<System.TimeSpan> firstFromTime, System.Nullable<System.TimeSpan> firstToTime, System.Nullable<System.TimeSpan> lastFromTime, System.Nullable<System.TimeSpan> lastToTime, object userState) {
            if ((this.onBeginGetTrafficPanelUsersDelegate == null)) {
                this.onBeginGetTrafficPanelUsersDelegate = new BeginOperationDelegate(this.OnBeginGetTrafficPanelUsers);
            }
            if ((this.onEndGetTrafficPanelUsersDelegate == null)) {
                this.onEndGetTrafficPanelUsersDelegate = new EndOperationDelegate(this.OnEndGetTrafficPanelUsers);
            }
            if ((this.onGetTrafficPanelUsersCompletedDelegate == null)) {
                this.onGetTrafficPanelUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficPanelUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficPanelUsersDelegate, new object[] {
                        token,
                        organizationID,
                        officeID,
                        workGroupID,
                        personnelCode,
                        isJustPresence,
                        firstFromTime,
                        firstToTime,
                        lastFromTime,
                        lastToTime}, this.onEndGetTrafficPanelUsersDelegate, this.onGetTrafficPanelUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetTrafficPanelDetails(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficPanelDetails(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> TrafficService.EndGetTrafficPanelDetails(System.IAsyncResult result) {
            return base.Channel.EndGetTrafficPanelDetails(result);
        }
        
        private System.IAsyncResult OnBeginGetTrafficPanelDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte organizationID = ((byte)(inValues[1]));
            System.Nullable<int> officeID = ((System.Nullable<int>)(inValues[2]));
            System.Nullable<int> workGroupID = ((System.Nullable<int>)(inValues[3]));
            string personnelCode = ((string)(inValues[4]));
            bool isJustPresence = ((bool)(inValues[5]));
            return ((TrafficService)(this)).BeginGetTrafficPanelDetails(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, callback, asyncState);
        }
        
        private object[] OnEndGetTrafficPanelDetails(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> retVal = ((TrafficService)(this)).EndGetTrafficPanelDetails(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrafficPanelDetailsCompleted(object state) {
            if ((this.GetTrafficPanelDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTrafficPanelDetailsCompleted(this, new GetTrafficPanelDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTrafficPanelDetailsAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence) {
            this.GetTrafficPanelDetailsAsync(token, organizationID, officeID, workGroupID, personnelCode, isJustPresence, null);
        }
        
        /// <remarks/>
        public void GetTrafficPanelDetailsAsync(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, object userState) {
            if ((this.onBeginGetTrafficPanelDetailsDelegate == null)) {
                this.onBeginGetTrafficPanelDetailsDelegate = new BeginOperationDelegate(this.OnBeginGetTrafficPanelDetails);
            }
            if ((this.onEndGetTrafficPanelDetailsDelegate == null)) {
                this.onEndGetTrafficPanelDetailsDelegate = new EndOperationDelegate(this.OnEndGetTrafficPanelDetails);
            }
            if ((this.onGetTrafficPanelDetailsCompletedDelegate == null)) {
                this.onGetTrafficPanelDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrafficPanelDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrafficPanelDetailsDelegate, new object[] {
                        token,
                        organizationID,
                        officeID,
                        workGroupID,
                        personnelCode,
                        isJustPresence}, this.onEndGetTrafficPanelDetailsDelegate, this.onGetTrafficPanelDetailsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginAddTraffic(byte[] token, Traffic traffic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddTraffic(token, traffic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result TrafficService.EndAddTraffic(System.IAsyncResult result) {
            return base.Channel.EndAddTraffic(result);
        }
        
        private System.IAsyncResult OnBeginAddTraffic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Traffic traffic = ((Traffic)(inValues[1]));
            return ((TrafficService)(this)).BeginAddTraffic(token, traffic, callback, asyncState);
        }
        
        private object[] OnEndAddTraffic(System.IAsyncResult result) {
            Result retVal = ((TrafficService)(this)).EndAddTraffic(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddTrafficCompleted(object state) {
            if ((this.AddTrafficCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddTrafficCompleted(this, new AddTrafficCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddTrafficAsync(byte[] token, Traffic traffic) {
            this.AddTrafficAsync(token, traffic, null);
        }
        
        /// <remarks/>
        public void AddTrafficAsync(byte[] token, Traffic traffic, object userState) {
            if ((this.onBeginAddTrafficDelegate == null)) {
                this.onBeginAddTrafficDelegate = new BeginOperationDelegate(this.OnBeginAddTraffic);
            }
            if ((this.onEndAddTrafficDelegate == null)) {
                this.onEndAddTrafficDelegate = new EndOperationDelegate(this.OnEndAddTraffic);
            }
            if ((this.onAddTrafficCompletedDelegate == null)) {
                this.onAddTrafficCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddTrafficCompleted);
            }
            base.InvokeAsync(this.onBeginAddTrafficDelegate, new object[] {
                        token,
                        traffic}, this.onEndAddTrafficDelegate, this.onAddTrafficCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TrafficService.BeginGetUserAllTraffics(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserAllTraffics(token, userID, start, end, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TrafficImport> TrafficService.EndGetUserAllTraffics(System.IAsyncResult result) {
            return base.Channel.EndGetUserAllTraffics(result);
        }
        
        private System.IAsyncResult OnBeginGetUserAllTraffics(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime start = ((System.DateTime)(inValues[2]));
            System.DateTime end = ((System.DateTime)(inValues[3]));
            return ((TrafficService)(this)).BeginGetUserAllTraffics(token, userID, start, end, callback, asyncState);
        }
        
        private object[] OnEndGetUserAllTraffics(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<TrafficImport> retVal = ((TrafficService)(this)).EndGetUserAllTraffics(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserAllTrafficsCompleted(object state) {
            if ((this.GetUserAllTrafficsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserAllTrafficsCompleted(this, new GetUserAllTrafficsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUserAllTrafficsAsync(byte[] token, int userID, System.DateTime start, System.DateTime end) {
            this.GetUserAllTrafficsAsync(token, userID, start, end, null);
        }
        
        /// <remarks/>
        public void GetUserAllTrafficsAsync(byte[] token, int userID, System.DateTime start, System.DateTime end, object userState) {
            if ((this.onBeginGetUserAllTrafficsDelegate == null)) {
                this.onBeginGetUserAllTrafficsDelegate = new BeginOperationDelegate(this.OnBeginGetUserAllTraffics);
            }
            if ((this.onEndGetUserAllTrafficsDelegate == null)) {
                this.onEndGetUserAllTrafficsDelegate = new EndOperationDelegate(this.OnEndGetUserAllTraffics);
            }
            if ((this.onGetUserAllTrafficsCompletedDelegate == null)) {
                this.onGetUserAllTrafficsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserAllTrafficsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserAllTrafficsDelegate, new object[] {
                        token,
                        userID,
                        start,
                        end}, this.onEndGetUserAllTrafficsDelegate, this.onGetUserAllTrafficsCompletedDelegate, userState);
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
        
        protected override TrafficService CreateChannel() {
            return new TrafficServiceClientChannel(this);
        }
        
        private class TrafficServiceClientChannel : ChannelBase<TrafficService>, TrafficService {
            
            public TrafficServiceClientChannel(System.ServiceModel.ClientBase<TrafficService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetTrafficUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> positionID, string personnelCode, System.DateTime dateTime, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = token;
                _args[1] = organizationID;
                _args[2] = officeID;
                _args[3] = workGroupID;
                _args[4] = positionID;
                _args[5] = personnelCode;
                _args[6] = dateTime;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficUsers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<TrafficUser> EndGetTrafficUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<TrafficUser> _result = ((System.Collections.ObjectModel.ObservableCollection<TrafficUser>)(base.EndInvoke("GetTrafficUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrafficShiftItems(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = start;
                _args[3] = end;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficShiftItems", _args, callback, asyncState);
                return _result;
            }
            
            public TrafficDayInfoShiftItem EndGetTrafficShiftItems(System.IAsyncResult result) {
                object[] _args = new object[0];
                TrafficDayInfoShiftItem _result = ((TrafficDayInfoShiftItem)(base.EndInvoke("GetTrafficShiftItems", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginImportTraffic(byte[] token, TrafficImport traffic, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = traffic;
                System.IAsyncResult _result = base.BeginInvoke("ImportTraffic", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndImportTraffic(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ImportTraffic", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginImportTraffics(byte[] token, System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = traffics;
                System.IAsyncResult _result = base.BeginInvoke("ImportTraffics", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndImportTraffics(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ImportTraffics", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrafficUser(byte[] token, int userID, System.DateTime dateTime, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = dateTime;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficUser", _args, callback, asyncState);
                return _result;
            }
            
            public TrafficUser EndGetTrafficUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                TrafficUser _result = ((TrafficUser)(base.EndInvoke("GetTrafficUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrafficPanelUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.Nullable<System.TimeSpan> firstFromTime, System.Nullable<System.TimeSpan> firstToTime, System.Nullable<System.TimeSpan> lastFromTime, System.Nullable<System.TimeSpan> lastToTime, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[10];
                _args[0] = token;
                _args[1] = organizationID;
                _args[2] = officeID;
                _args[3] = workGroupID;
                _args[4] = personnelCode;
                _args[5] = isJustPresence;
                _args[6] = firstFromTime;
                _args[7] = firstToTime;
                _args[8] = lastFromTime;
                _args[9] = lastToTime;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficPanelUsers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> EndGetTrafficPanelUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> _result = ((System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser>)(base.EndInvoke("GetTrafficPanelUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrafficPanelDetails(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = token;
                _args[1] = organizationID;
                _args[2] = officeID;
                _args[3] = workGroupID;
                _args[4] = personnelCode;
                _args[5] = isJustPresence;
                System.IAsyncResult _result = base.BeginInvoke("GetTrafficPanelDetails", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> EndGetTrafficPanelDetails(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo>)(base.EndInvoke("GetTrafficPanelDetails", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddTraffic(byte[] token, Traffic traffic, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = traffic;
                System.IAsyncResult _result = base.BeginInvoke("AddTraffic", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddTraffic(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddTraffic", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUserAllTraffics(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = start;
                _args[3] = end;
                System.IAsyncResult _result = base.BeginInvoke("GetUserAllTraffics", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<TrafficImport> EndGetUserAllTraffics(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<TrafficImport> _result = ((System.Collections.ObjectModel.ObservableCollection<TrafficImport>)(base.EndInvoke("GetUserAllTraffics", _args, result)));
                return _result;
            }
        }
    }
}
