namespace Minolin.Time.Framework.BugServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BugServiceClient : System.ServiceModel.ClientBase<BugService>, BugService {
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginGetBugStatusesListDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndGetBugStatusesListDelegate;
        private System.Threading.SendOrPostCallback onGetBugStatusesListCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginGetBugsListDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndGetBugsListDelegate;
        private System.Threading.SendOrPostCallback onGetBugsListCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginRemoveBugDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndRemoveBugDelegate;
        private System.Threading.SendOrPostCallback onRemoveBugCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginGetBugDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndGetBugDelegate;
        private System.Threading.SendOrPostCallback onGetBugCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginEditBugStatusDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndEditBugStatusDelegate;
        private System.Threading.SendOrPostCallback onEditBugStatusCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginAddBugDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndAddBugDelegate;
        private System.Threading.SendOrPostCallback onAddBugCompletedDelegate;
        private System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate onBeginEditBugDelegate;
        private System.ServiceModel.ClientBase<BugService>.EndOperationDelegate onEndEditBugDelegate;
        private System.Threading.SendOrPostCallback onEditBugCompletedDelegate;
        public BugServiceClient() {
        }
        
        public BugServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BugServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BugServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BugServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetBugStatusesListCompletedEventArgs> GetBugStatusesListCompleted;

        public event System.EventHandler<GetBugsListCompletedEventArgs> GetBugsListCompleted;

        public event System.EventHandler<RemoveBugCompletedEventArgs> RemoveBugCompleted;

        public event System.EventHandler<GetBugCompletedEventArgs> GetBugCompleted;

        public event System.EventHandler<EditBugStatusCompletedEventArgs> EditBugStatusCompleted;

        public event System.EventHandler<AddBugCompletedEventArgs> AddBugCompleted;

        public event System.EventHandler<EditBugCompletedEventArgs> EditBugCompleted;

        public System.Collections.Generic.List<BugStatusList> GetBugStatusesList(byte productID) {
            return base.Channel.GetBugStatusesList(productID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBugStatusesList(byte productID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBugStatusesList(productID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<BugStatusList> EndGetBugStatusesList(System.IAsyncResult result) {
            return base.Channel.EndGetBugStatusesList(result);
        }
        
        private System.IAsyncResult OnBeginGetBugStatusesList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte productID = ((byte)(inValues[0]));
            return this.BeginGetBugStatusesList(productID, callback, asyncState);
        }
        
        private object[] OnEndGetBugStatusesList(System.IAsyncResult result) {
            System.Collections.Generic.List<BugStatusList> retVal = this.EndGetBugStatusesList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugStatusesListCompleted(object state) {
            if ((this.GetBugStatusesListCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBugStatusesListCompleted(this, new GetBugStatusesListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBugStatusesListAsync(byte productID) {
            this.GetBugStatusesListAsync(productID, null);
        }
        
        public void GetBugStatusesListAsync(byte productID, object userState) {
            if ((this.onBeginGetBugStatusesListDelegate == null)) {
                this.onBeginGetBugStatusesListDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginGetBugStatusesList);
            }
            if ((this.onEndGetBugStatusesListDelegate == null)) {
                this.onEndGetBugStatusesListDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndGetBugStatusesList);
            }
            if ((this.onGetBugStatusesListCompletedDelegate == null)) {
                this.onGetBugStatusesListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugStatusesListCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugStatusesListDelegate, new object[] {
                        productID}, this.onEndGetBugStatusesListDelegate, this.onGetBugStatusesListCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<BugList> GetBugsList(byte statusId, byte productID) {
            return base.Channel.GetBugsList(statusId, productID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBugsList(byte statusId, byte productID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBugsList(statusId, productID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<BugList> EndGetBugsList(System.IAsyncResult result) {
            return base.Channel.EndGetBugsList(result);
        }
        
        private System.IAsyncResult OnBeginGetBugsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte statusId = ((byte)(inValues[0]));
            byte productID = ((byte)(inValues[1]));
            return this.BeginGetBugsList(statusId, productID, callback, asyncState);
        }
        
        private object[] OnEndGetBugsList(System.IAsyncResult result) {
            System.Collections.Generic.List<BugList> retVal = this.EndGetBugsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugsListCompleted(object state) {
            if ((this.GetBugsListCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBugsListCompleted(this, new GetBugsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBugsListAsync(byte statusId, byte productID) {
            this.GetBugsListAsync(statusId, productID, null);
        }
        
        public void GetBugsListAsync(byte statusId, byte productID, object userState) {
            if ((this.onBeginGetBugsListDelegate == null)) {
                this.onBeginGetBugsListDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginGetBugsList);
            }
            if ((this.onEndGetBugsListDelegate == null)) {
                this.onEndGetBugsListDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndGetBugsList);
            }
            if ((this.onGetBugsListCompletedDelegate == null)) {
                this.onGetBugsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugsListCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugsListDelegate, new object[] {
                        statusId,
                        productID}, this.onEndGetBugsListDelegate, this.onGetBugsListCompletedDelegate, userState);
        }
        
        public int RemoveBug(int bugId, int actorID) {
            return base.Channel.RemoveBug(bugId, actorID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveBug(int bugId, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveBug(bugId, actorID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndRemoveBug(System.IAsyncResult result) {
            return base.Channel.EndRemoveBug(result);
        }
        
        private System.IAsyncResult OnBeginRemoveBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugId = ((int)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return this.BeginRemoveBug(bugId, actorID, callback, asyncState);
        }
        
        private object[] OnEndRemoveBug(System.IAsyncResult result) {
            int retVal = this.EndRemoveBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveBugCompleted(object state) {
            if ((this.RemoveBugCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveBugCompleted(this, new RemoveBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveBugAsync(int bugId, int actorID) {
            this.RemoveBugAsync(bugId, actorID, null);
        }
        
        public void RemoveBugAsync(int bugId, int actorID, object userState) {
            if ((this.onBeginRemoveBugDelegate == null)) {
                this.onBeginRemoveBugDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginRemoveBug);
            }
            if ((this.onEndRemoveBugDelegate == null)) {
                this.onEndRemoveBugDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndRemoveBug);
            }
            if ((this.onRemoveBugCompletedDelegate == null)) {
                this.onRemoveBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveBugCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveBugDelegate, new object[] {
                        bugId,
                        actorID}, this.onEndRemoveBugDelegate, this.onRemoveBugCompletedDelegate, userState);
        }
        
        public Bug GetBug(int bugId) {
            return base.Channel.GetBug(bugId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBug(int bugId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBug(bugId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Bug EndGetBug(System.IAsyncResult result) {
            return base.Channel.EndGetBug(result);
        }
        
        private System.IAsyncResult OnBeginGetBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugId = ((int)(inValues[0]));
            return this.BeginGetBug(bugId, callback, asyncState);
        }
        
        private object[] OnEndGetBug(System.IAsyncResult result) {
            Bug retVal = this.EndGetBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBugCompleted(object state) {
            if ((this.GetBugCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBugCompleted(this, new GetBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBugAsync(int bugId) {
            this.GetBugAsync(bugId, null);
        }
        
        public void GetBugAsync(int bugId, object userState) {
            if ((this.onBeginGetBugDelegate == null)) {
                this.onBeginGetBugDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginGetBug);
            }
            if ((this.onEndGetBugDelegate == null)) {
                this.onEndGetBugDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndGetBug);
            }
            if ((this.onGetBugCompletedDelegate == null)) {
                this.onGetBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBugCompleted);
            }
            base.InvokeAsync(this.onBeginGetBugDelegate, new object[] {
                        bugId}, this.onEndGetBugDelegate, this.onGetBugCompletedDelegate, userState);
        }
        
        public int EditBugStatus(int bugID, byte statusID) {
            return base.Channel.EditBugStatus(bugID, statusID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditBugStatus(bugID, statusID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndEditBugStatus(System.IAsyncResult result) {
            return base.Channel.EndEditBugStatus(result);
        }
        
        private System.IAsyncResult OnBeginEditBugStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int bugID = ((int)(inValues[0]));
            byte statusID = ((byte)(inValues[1]));
            return this.BeginEditBugStatus(bugID, statusID, callback, asyncState);
        }
        
        private object[] OnEndEditBugStatus(System.IAsyncResult result) {
            int retVal = this.EndEditBugStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditBugStatusCompleted(object state) {
            if ((this.EditBugStatusCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditBugStatusCompleted(this, new EditBugStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditBugStatusAsync(int bugID, byte statusID) {
            this.EditBugStatusAsync(bugID, statusID, null);
        }
        
        public void EditBugStatusAsync(int bugID, byte statusID, object userState) {
            if ((this.onBeginEditBugStatusDelegate == null)) {
                this.onBeginEditBugStatusDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginEditBugStatus);
            }
            if ((this.onEndEditBugStatusDelegate == null)) {
                this.onEndEditBugStatusDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndEditBugStatus);
            }
            if ((this.onEditBugStatusCompletedDelegate == null)) {
                this.onEditBugStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditBugStatusCompleted);
            }
            base.InvokeAsync(this.onBeginEditBugStatusDelegate, new object[] {
                        bugID,
                        statusID}, this.onEndEditBugStatusDelegate, this.onEditBugStatusCompletedDelegate, userState);
        }
        
        public int AddBug(Bug bug, int actorID) {
            return base.Channel.AddBug(bug, actorID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddBug(bug, actorID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndAddBug(System.IAsyncResult result) {
            return base.Channel.EndAddBug(result);
        }
        
        private System.IAsyncResult OnBeginAddBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Bug bug = ((Bug)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return this.BeginAddBug(bug, actorID, callback, asyncState);
        }
        
        private object[] OnEndAddBug(System.IAsyncResult result) {
            int retVal = this.EndAddBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddBugCompleted(object state) {
            if ((this.AddBugCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddBugCompleted(this, new AddBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddBugAsync(Bug bug, int actorID) {
            this.AddBugAsync(bug, actorID, null);
        }
        
        public void AddBugAsync(Bug bug, int actorID, object userState) {
            if ((this.onBeginAddBugDelegate == null)) {
                this.onBeginAddBugDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginAddBug);
            }
            if ((this.onEndAddBugDelegate == null)) {
                this.onEndAddBugDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndAddBug);
            }
            if ((this.onAddBugCompletedDelegate == null)) {
                this.onAddBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddBugCompleted);
            }
            base.InvokeAsync(this.onBeginAddBugDelegate, new object[] {
                        bug,
                        actorID}, this.onEndAddBugDelegate, this.onAddBugCompletedDelegate, userState);
        }
        
        public int EditBug(Bug bug, int actorID) {
            return base.Channel.EditBug(bug, actorID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEditBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditBug(bug, actorID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndEditBug(System.IAsyncResult result) {
            return base.Channel.EndEditBug(result);
        }
        
        private System.IAsyncResult OnBeginEditBug(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Bug bug = ((Bug)(inValues[0]));
            int actorID = ((int)(inValues[1]));
            return this.BeginEditBug(bug, actorID, callback, asyncState);
        }
        
        private object[] OnEndEditBug(System.IAsyncResult result) {
            int retVal = this.EndEditBug(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditBugCompleted(object state) {
            if ((this.EditBugCompleted != null)) {
                System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<BugService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditBugCompleted(this, new EditBugCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditBugAsync(Bug bug, int actorID) {
            this.EditBugAsync(bug, actorID, null);
        }
        
        public void EditBugAsync(Bug bug, int actorID, object userState) {
            if ((this.onBeginEditBugDelegate == null)) {
                this.onBeginEditBugDelegate = new System.ServiceModel.ClientBase<BugService>.BeginOperationDelegate(this.OnBeginEditBug);
            }
            if ((this.onEndEditBugDelegate == null)) {
                this.onEndEditBugDelegate = new System.ServiceModel.ClientBase<BugService>.EndOperationDelegate(this.OnEndEditBug);
            }
            if ((this.onEditBugCompletedDelegate == null)) {
                this.onEditBugCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditBugCompleted);
            }
            base.InvokeAsync(this.onBeginEditBugDelegate, new object[] {
                        bug,
                        actorID}, this.onEndEditBugDelegate, this.onEditBugCompletedDelegate, userState);
        }
    }
}
