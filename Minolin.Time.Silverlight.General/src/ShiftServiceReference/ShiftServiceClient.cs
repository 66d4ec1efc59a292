namespace Minolin.Time.Silverlight.General.ShiftServiceReference {
    using System;
    
    
	/// <summary>
    /// Class ShiftServiceClient.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ShiftServiceClient : System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService>, Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService {

        private BeginOperationDelegate onBeginGetShiftInfosDelegate;
        private EndOperationDelegate onEndGetShiftInfosDelegate;
        private System.Threading.SendOrPostCallback onGetShiftInfosCompletedDelegate;
        private BeginOperationDelegate onBeginGetOrganizationShiftInfosDelegate;
        private EndOperationDelegate onEndGetOrganizationShiftInfosDelegate;
        private System.Threading.SendOrPostCallback onGetOrganizationShiftInfosCompletedDelegate;
        private BeginOperationDelegate onBeginGetShiftDelegate;
        private EndOperationDelegate onEndGetShiftDelegate;
        private System.Threading.SendOrPostCallback onGetShiftCompletedDelegate;
        private BeginOperationDelegate onBeginAddShiftDelegate;
        private EndOperationDelegate onEndAddShiftDelegate;
        private System.Threading.SendOrPostCallback onAddShiftCompletedDelegate;
        private BeginOperationDelegate onBeginEditShiftDelegate;
        private EndOperationDelegate onEndEditShiftDelegate;
        private System.Threading.SendOrPostCallback onEditShiftCompletedDelegate;
        private BeginOperationDelegate onBeginEditShiftWithoutProcessDelegate;
        private EndOperationDelegate onEndEditShiftWithoutProcessDelegate;
        private System.Threading.SendOrPostCallback onEditShiftWithoutProcessCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveShiftDelegate;
        private EndOperationDelegate onEndRemoveShiftDelegate;
        private System.Threading.SendOrPostCallback onRemoveShiftCompletedDelegate;
        private BeginOperationDelegate onBeginGetUserShiftsDelegate;
        private EndOperationDelegate onEndGetUserShiftsDelegate;
        private System.Threading.SendOrPostCallback onGetUserShiftsCompletedDelegate;
        private BeginOperationDelegate onBeginAddUserShiftDelegate;
        private EndOperationDelegate onEndAddUserShiftDelegate;
        private System.Threading.SendOrPostCallback onAddUserShiftCompletedDelegate;
        private BeginOperationDelegate onBeginEditUserShiftDelegate;
        private EndOperationDelegate onEndEditUserShiftDelegate;
        private System.Threading.SendOrPostCallback onEditUserShiftCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveUserShiftDelegate;
        private EndOperationDelegate onEndRemoveUserShiftDelegate;
        private System.Threading.SendOrPostCallback onRemoveUserShiftCompletedDelegate;
        private BeginOperationDelegate onBeginGetWorkGroupShiftsDelegate;
        private EndOperationDelegate onEndGetWorkGroupShiftsDelegate;
        private System.Threading.SendOrPostCallback onGetWorkGroupShiftsCompletedDelegate;
        private BeginOperationDelegate onBeginAddWorkGroupShiftDelegate;
        private EndOperationDelegate onEndAddWorkGroupShiftDelegate;
        private System.Threading.SendOrPostCallback onAddWorkGroupShiftCompletedDelegate;
        private BeginOperationDelegate onBeginEditWorkGroupShiftDelegate;
        private EndOperationDelegate onEndEditWorkGroupShiftDelegate;
        private System.Threading.SendOrPostCallback onEditWorkGroupShiftCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveWorkGroupShiftDelegate;
        private EndOperationDelegate onEndRemoveWorkGroupShiftDelegate;
        private System.Threading.SendOrPostCallback onRemoveWorkGroupShiftCompletedDelegate;
        private BeginOperationDelegate onBeginValidateUserAssignShiftDelegate;
        private EndOperationDelegate onEndValidateUserAssignShiftDelegate;
        private System.Threading.SendOrPostCallback onValidateUserAssignShiftCompletedDelegate;
        private BeginOperationDelegate onBeginValidateWorkGroupAssignShiftDelegate;
        private EndOperationDelegate onEndValidateWorkGroupAssignShiftDelegate;
        private System.Threading.SendOrPostCallback onValidateWorkGroupAssignShiftCompletedDelegate;
        private BeginOperationDelegate onBeginAddGroupTimeLineDelegate;
        private EndOperationDelegate onEndAddGroupTimeLineDelegate;
        private System.Threading.SendOrPostCallback onAddGroupTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginEditGroupTimeLineDelegate;
        private EndOperationDelegate onEndEditGroupTimeLineDelegate;
        private System.Threading.SendOrPostCallback onEditGroupTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginGetGroupTimeLineDelegate;
        private EndOperationDelegate onEndGetGroupTimeLineDelegate;
        private System.Threading.SendOrPostCallback onGetGroupTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginAddEmployeeTimeLineDelegate;
        private EndOperationDelegate onEndAddEmployeeTimeLineDelegate;
        private System.Threading.SendOrPostCallback onAddEmployeeTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginEditEmployeeTimeLineDelegate;
        private EndOperationDelegate onEndEditEmployeeTimeLineDelegate;
        private System.Threading.SendOrPostCallback onEditEmployeeTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginGetEmployeeTimeLineDelegate;
        private EndOperationDelegate onEndGetEmployeeTimeLineDelegate;
        private System.Threading.SendOrPostCallback onGetEmployeeTimeLineCompletedDelegate;
        private BeginOperationDelegate onBeginGetEmployeeTimeLineByGroupIDDelegate;
        private EndOperationDelegate onEndGetEmployeeTimeLineByGroupIDDelegate;
        private System.Threading.SendOrPostCallback onGetEmployeeTimeLineByGroupIDCompletedDelegate;
        private BeginOperationDelegate onBeginInsertIregularEmployeesDelegate;
        private EndOperationDelegate onEndInsertIregularEmployeesDelegate;
        private System.Threading.SendOrPostCallback onInsertIregularEmployeesCompletedDelegate;
        private BeginOperationDelegate onBeginGetIrregularEmployeesDelegate;
        private EndOperationDelegate onEndGetIrregularEmployeesDelegate;
        private System.Threading.SendOrPostCallback onGetIrregularEmployeesCompletedDelegate;
        private BeginOperationDelegate onBeginDeleteIrregularEmployeesDelegate;
        private EndOperationDelegate onEndDeleteIrregularEmployeesDelegate;
        private System.Threading.SendOrPostCallback onDeleteIrregularEmployeesCompletedDelegate;
        private BeginOperationDelegate onBeginInsertIregularGroupsDelegate;
        private EndOperationDelegate onEndInsertIregularGroupsDelegate;
        private System.Threading.SendOrPostCallback onInsertIregularGroupsCompletedDelegate;
        private BeginOperationDelegate onBeginGetIrregularGroupsDelegate;
        private EndOperationDelegate onEndGetIrregularGroupsDelegate;
        private System.Threading.SendOrPostCallback onGetIrregularGroupsCompletedDelegate;
        private BeginOperationDelegate onBeginDeleteIrregularGroupsDelegate;
        private EndOperationDelegate onEndDeleteIrregularGroupsDelegate;
        private System.Threading.SendOrPostCallback onDeleteIrregularGroupsCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateUserTempShiftItemsDelegate;
        private EndOperationDelegate onEndUpdateUserTempShiftItemsDelegate;
        private System.Threading.SendOrPostCallback onUpdateUserTempShiftItemsCompletedDelegate;
        private BeginOperationDelegate onBeginDeleteUserTempShiftItemsDelegate;
        private EndOperationDelegate onEndDeleteUserTempShiftItemsDelegate;
        private System.Threading.SendOrPostCallback onDeleteUserTempShiftItemsCompletedDelegate;
        private BeginOperationDelegate onBeginOpenDelegate;
        private EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private BeginOperationDelegate onBeginCloseDelegate;
        private EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        /// <summary>
        /// Initializes a new instance of the ShiftServiceClient class.
        /// </summary>
        public ShiftServiceClient() {
        }

        /// <summary>
        /// Initializes a new instance using the named endpoint configuration.
        /// </summary>
        public ShiftServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <summary>
        /// Initializes a new instance using the named endpoint configuration and address.
        /// </summary>
        public ShiftServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance using the named endpoint configuration and address.
        /// </summary>
        public ShiftServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance using the given binding and address.
        /// </summary>
        public ShiftServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Gets or sets the cookie container used by the HTTP channel.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<GetShiftInfosCompletedEventArgs> GetShiftInfosCompleted;
        public event System.EventHandler<GetOrganizationShiftInfosCompletedEventArgs> GetOrganizationShiftInfosCompleted;
        public event System.EventHandler<GetShiftCompletedEventArgs> GetShiftCompleted;
        public event System.EventHandler<AddShiftCompletedEventArgs> AddShiftCompleted;
        public event System.EventHandler<EditShiftCompletedEventArgs> EditShiftCompleted;
        public event System.EventHandler<EditShiftWithoutProcessCompletedEventArgs> EditShiftWithoutProcessCompleted;
        public event System.EventHandler<RemoveShiftCompletedEventArgs> RemoveShiftCompleted;
        public event System.EventHandler<GetUserShiftsCompletedEventArgs> GetUserShiftsCompleted;
        public event System.EventHandler<AddUserShiftCompletedEventArgs> AddUserShiftCompleted;
        public event System.EventHandler<EditUserShiftCompletedEventArgs> EditUserShiftCompleted;
        public event System.EventHandler<RemoveUserShiftCompletedEventArgs> RemoveUserShiftCompleted;
        public event System.EventHandler<GetWorkGroupShiftsCompletedEventArgs> GetWorkGroupShiftsCompleted;
        public event System.EventHandler<AddWorkGroupShiftCompletedEventArgs> AddWorkGroupShiftCompleted;
        public event System.EventHandler<EditWorkGroupShiftCompletedEventArgs> EditWorkGroupShiftCompleted;
        public event System.EventHandler<RemoveWorkGroupShiftCompletedEventArgs> RemoveWorkGroupShiftCompleted;
        public event System.EventHandler<ValidateUserAssignShiftCompletedEventArgs> ValidateUserAssignShiftCompleted;
        public event System.EventHandler<ValidateWorkGroupAssignShiftCompletedEventArgs> ValidateWorkGroupAssignShiftCompleted;
        public event System.EventHandler<AddGroupTimeLineCompletedEventArgs> AddGroupTimeLineCompleted;
        public event System.EventHandler<EditGroupTimeLineCompletedEventArgs> EditGroupTimeLineCompleted;
        public event System.EventHandler<GetGroupTimeLineCompletedEventArgs> GetGroupTimeLineCompleted;
        public event System.EventHandler<AddEmployeeTimeLineCompletedEventArgs> AddEmployeeTimeLineCompleted;
        public event System.EventHandler<EditEmployeeTimeLineCompletedEventArgs> EditEmployeeTimeLineCompleted;
        public event System.EventHandler<GetEmployeeTimeLineCompletedEventArgs> GetEmployeeTimeLineCompleted;
        public event System.EventHandler<GetEmployeeTimeLineByGroupIDCompletedEventArgs> GetEmployeeTimeLineByGroupIDCompleted;
        public event System.EventHandler<InsertIregularEmployeesCompletedEventArgs> InsertIregularEmployeesCompleted;
        public event System.EventHandler<GetIrregularEmployeesCompletedEventArgs> GetIrregularEmployeesCompleted;
        public event System.EventHandler<DeleteIrregularEmployeesCompletedEventArgs> DeleteIrregularEmployeesCompleted;
        public event System.EventHandler<InsertIregularGroupsCompletedEventArgs> InsertIregularGroupsCompleted;
        public event System.EventHandler<GetIrregularGroupsCompletedEventArgs> GetIrregularGroupsCompleted;
        public event System.EventHandler<DeleteIrregularGroupsCompletedEventArgs> DeleteIrregularGroupsCompleted;
        public event System.EventHandler<UpdateUserTempShiftItemsCompletedEventArgs> UpdateUserTempShiftItemsCompleted;
        public event System.EventHandler<DeleteUserTempShiftItemsCompletedEventArgs> DeleteUserTempShiftItemsCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        /// <summary>
        /// Implements the GetShiftInfos operation.
        /// </summary>
        /// <param name="token">The token parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetShiftInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetShiftInfos(token, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetShiftInfos operation.
        /// </summary>
        /// <param name="result">The result parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ShiftInfo> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetShiftInfos(System.IAsyncResult result) {
            return base.Channel.EndGetShiftInfos(result);
        }

        private System.IAsyncResult OnBeginGetShiftInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            return ((ShiftService)this).BeginGetShiftInfos(token, callback, asyncState);
        }

        private object[] OnEndGetShiftInfos(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetShiftInfos(result) };
        }

        private void OnGetShiftInfosCompleted(object state) {
            if (this.GetShiftInfosCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetShiftInfosCompleted(this, new GetShiftInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetShiftInfos operation asynchronously.
        /// </summary>
        public void GetShiftInfosAsync(byte[] token) {
            this.GetShiftInfosAsync(token, null);
        }

        /// <summary>
        /// Starts the GetShiftInfos operation asynchronously.
        /// </summary>
        public void GetShiftInfosAsync(byte[] token, object userState) {
            if (this.onBeginGetShiftInfosDelegate == null) {
                this.onBeginGetShiftInfosDelegate = new BeginOperationDelegate(this.OnBeginGetShiftInfos);
            }
            if (this.onEndGetShiftInfosDelegate == null) {
                this.onEndGetShiftInfosDelegate = new EndOperationDelegate(this.OnEndGetShiftInfos);
            }
            if (this.onGetShiftInfosCompletedDelegate == null) {
                this.onGetShiftInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetShiftInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetShiftInfosDelegate, new object[] { token }, this.onEndGetShiftInfosDelegate, this.onGetShiftInfosCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetOrganizationShiftInfos operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetOrganizationShiftInfos(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrganizationShiftInfos(token, organizationID, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetOrganizationShiftInfos operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ShiftInfo> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetOrganizationShiftInfos(System.IAsyncResult result) {
            return base.Channel.EndGetOrganizationShiftInfos(result);
        }

        private System.IAsyncResult OnBeginGetOrganizationShiftInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            byte organizationID = (byte)inValues[1];
            return ((ShiftService)this).BeginGetOrganizationShiftInfos(token, organizationID, callback, asyncState);
        }

        private object[] OnEndGetOrganizationShiftInfos(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetOrganizationShiftInfos(result) };
        }

        private void OnGetOrganizationShiftInfosCompleted(object state) {
            if (this.GetOrganizationShiftInfosCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetOrganizationShiftInfosCompleted(this, new GetOrganizationShiftInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetOrganizationShiftInfos operation asynchronously.
        /// </summary>
        public void GetOrganizationShiftInfosAsync(byte[] token, byte organizationID) {
            this.GetOrganizationShiftInfosAsync(token, organizationID, null);
        }

        /// <summary>
        /// Starts the GetOrganizationShiftInfos operation asynchronously.
        /// </summary>
        public void GetOrganizationShiftInfosAsync(byte[] token, byte organizationID, object userState) {
            if (this.onBeginGetOrganizationShiftInfosDelegate == null) {
                this.onBeginGetOrganizationShiftInfosDelegate = new BeginOperationDelegate(this.OnBeginGetOrganizationShiftInfos);
            }
            if (this.onEndGetOrganizationShiftInfosDelegate == null) {
                this.onEndGetOrganizationShiftInfosDelegate = new EndOperationDelegate(this.OnEndGetOrganizationShiftInfos);
            }
            if (this.onGetOrganizationShiftInfosCompletedDelegate == null) {
                this.onGetOrganizationShiftInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrganizationShiftInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrganizationShiftInfosDelegate, new object[] { token, organizationID }, this.onEndGetOrganizationShiftInfosDelegate, this.onGetOrganizationShiftInfosCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetShift(token, shiftID, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Shift Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetShift(System.IAsyncResult result) {
            return base.Channel.EndGetShift(result);
        }

        private System.IAsyncResult OnBeginGetShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int shiftID = (int)inValues[1];
            return ((ShiftService)this).BeginGetShift(token, shiftID, callback, asyncState);
        }

        private object[] OnEndGetShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetShift(result) };
        }

        private void OnGetShiftCompleted(object state) {
            if (this.GetShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetShiftCompleted(this, new GetShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetShift operation asynchronously.
        /// </summary>
        public void GetShiftAsync(byte[] token, int shiftID) {
            this.GetShiftAsync(token, shiftID, null);
        }

        /// <summary>
        /// Starts the GetShift operation asynchronously.
        /// </summary>
        public void GetShiftAsync(byte[] token, int shiftID, object userState) {
            if (this.onBeginGetShiftDelegate == null) {
                this.onBeginGetShiftDelegate = new BeginOperationDelegate(this.OnBeginGetShift);
            }
            if (this.onEndGetShiftDelegate == null) {
                this.onEndGetShiftDelegate = new EndOperationDelegate(this.OnEndGetShift);
            }
            if (this.onGetShiftCompletedDelegate == null) {
                this.onGetShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetShiftCompleted);
            }
            base.InvokeAsync(this.onBeginGetShiftDelegate, new object[] { token, shiftID }, this.onEndGetShiftDelegate, this.onGetShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the AddShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginAddShift(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddShift(token, shift, callback, asyncState);
        }

        /// <summary>
        /// Implements the AddShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndAddShift(System.IAsyncResult result) {
            return base.Channel.EndAddShift(result);
        }

        private System.IAsyncResult OnBeginAddShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            Shift shift = (Shift)inValues[1];
            return ((ShiftService)this).BeginAddShift(token, shift, callback, asyncState);
        }

        private object[] OnEndAddShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndAddShift(result) };
        }

        private void OnAddShiftCompleted(object state) {
            if (this.AddShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddShiftCompleted(this, new AddShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the AddShift operation asynchronously.
        /// </summary>
        public void AddShiftAsync(byte[] token, Shift shift) {
            this.AddShiftAsync(token, shift, null);
        }

        /// <summary>
        /// Starts the AddShift operation asynchronously.
        /// </summary>
        public void AddShiftAsync(byte[] token, Shift shift, object userState) {
            if (this.onBeginAddShiftDelegate == null) {
                this.onBeginAddShiftDelegate = new BeginOperationDelegate(this.OnBeginAddShift);
            }
            if (this.onEndAddShiftDelegate == null) {
                this.onEndAddShiftDelegate = new EndOperationDelegate(this.OnEndAddShift);
            }
            if (this.onAddShiftCompletedDelegate == null) {
                this.onAddShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddShiftCompleted);
            }
            base.InvokeAsync(this.onBeginAddShiftDelegate, new object[] { token, shift }, this.onEndAddShiftDelegate, this.onAddShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditShift(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditShift(token, shift, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditShift(System.IAsyncResult result) {
            return base.Channel.EndEditShift(result);
        }

        private System.IAsyncResult OnBeginEditShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            Shift shift = (Shift)inValues[1];
            return ((ShiftService)this).BeginEditShift(token, shift, callback, asyncState);
        }

        private object[] OnEndEditShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditShift(result) };
        }

        private void OnEditShiftCompleted(object state) {
            if (this.EditShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditShiftCompleted(this, new EditShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditShift operation asynchronously.
        /// </summary>
        public void EditShiftAsync(byte[] token, Shift shift) {
            this.EditShiftAsync(token, shift, null);
        }

        /// <summary>
        /// Starts the EditShift operation asynchronously.
        /// </summary>
        public void EditShiftAsync(byte[] token, Shift shift, object userState) {
            if (this.onBeginEditShiftDelegate == null) {
                this.onBeginEditShiftDelegate = new BeginOperationDelegate(this.OnBeginEditShift);
            }
            if (this.onEndEditShiftDelegate == null) {
                this.onEndEditShiftDelegate = new EndOperationDelegate(this.OnEndEditShift);
            }
            if (this.onEditShiftCompletedDelegate == null) {
                this.onEditShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditShiftCompleted);
            }
            base.InvokeAsync(this.onBeginEditShiftDelegate, new object[] { token, shift }, this.onEndEditShiftDelegate, this.onEditShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditShiftWithoutProcess operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditShiftWithoutProcess(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditShiftWithoutProcess(token, shift, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditShiftWithoutProcess operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditShiftWithoutProcess(System.IAsyncResult result) {
            return base.Channel.EndEditShiftWithoutProcess(result);
        }

        private System.IAsyncResult OnBeginEditShiftWithoutProcess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            Shift shift = (Shift)inValues[1];
            return ((ShiftService)this).BeginEditShiftWithoutProcess(token, shift, callback, asyncState);
        }

        private object[] OnEndEditShiftWithoutProcess(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditShiftWithoutProcess(result) };
        }

        private void OnEditShiftWithoutProcessCompleted(object state) {
            if (this.EditShiftWithoutProcessCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditShiftWithoutProcessCompleted(this, new EditShiftWithoutProcessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditShiftWithoutProcess operation asynchronously.
        /// </summary>
        public void EditShiftWithoutProcessAsync(byte[] token, Shift shift) {
            this.EditShiftWithoutProcessAsync(token, shift, null);
        }

        /// <summary>
        /// Starts the EditShiftWithoutProcess operation asynchronously.
        /// </summary>
        public void EditShiftWithoutProcessAsync(byte[] token, Shift shift, object userState) {
            if (this.onBeginEditShiftWithoutProcessDelegate == null) {
                this.onBeginEditShiftWithoutProcessDelegate = new BeginOperationDelegate(this.OnBeginEditShiftWithoutProcess);
            }
            if (this.onEndEditShiftWithoutProcessDelegate == null) {
                this.onEndEditShiftWithoutProcessDelegate = new EndOperationDelegate(this.OnEndEditShiftWithoutProcess);
            }
            if (this.onEditShiftWithoutProcessCompletedDelegate == null) {
                this.onEditShiftWithoutProcessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditShiftWithoutProcessCompleted);
            }
            base.InvokeAsync(this.onBeginEditShiftWithoutProcessDelegate, new object[] { token, shift }, this.onEndEditShiftWithoutProcessDelegate, this.onEditShiftWithoutProcessCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the RemoveShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginRemoveShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveShift(token, shiftID, callback, asyncState);
        }

        /// <summary>
        /// Implements the RemoveShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndRemoveShift(System.IAsyncResult result) {
            return base.Channel.EndRemoveShift(result);
        }

        private System.IAsyncResult OnBeginRemoveShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int shiftID = (int)inValues[1];
            return ((ShiftService)this).BeginRemoveShift(token, shiftID, callback, asyncState);
        }

        private object[] OnEndRemoveShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndRemoveShift(result) };
        }

        private void OnRemoveShiftCompleted(object state) {
            if (this.RemoveShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.RemoveShiftCompleted(this, new RemoveShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the RemoveShift operation asynchronously.
        /// </summary>
        public void RemoveShiftAsync(byte[] token, int shiftID) {
            this.RemoveShiftAsync(token, shiftID, null);
        }

        /// <summary>
        /// Starts the RemoveShift operation asynchronously.
        /// </summary>
        public void RemoveShiftAsync(byte[] token, int shiftID, object userState) {
            if (this.onBeginRemoveShiftDelegate == null) {
                this.onBeginRemoveShiftDelegate = new BeginOperationDelegate(this.OnBeginRemoveShift);
            }
            if (this.onEndRemoveShiftDelegate == null) {
                this.onEndRemoveShiftDelegate = new EndOperationDelegate(this.OnEndRemoveShift);
            }
            if (this.onRemoveShiftCompletedDelegate == null) {
                this.onRemoveShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveShiftCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveShiftDelegate, new object[] { token, shiftID }, this.onEndRemoveShiftDelegate, this.onRemoveShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetUserShifts operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetUserShifts(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserShifts(token, userID, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetUserShifts operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserShift> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetUserShifts(System.IAsyncResult result) {
            return base.Channel.EndGetUserShifts(result);
        }

        private System.IAsyncResult OnBeginGetUserShifts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int userID = (int)inValues[1];
            return ((ShiftService)this).BeginGetUserShifts(token, userID, callback, asyncState);
        }

        private object[] OnEndGetUserShifts(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetUserShifts(result) };
        }

        private void OnGetUserShiftsCompleted(object state) {
            if (this.GetUserShiftsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetUserShiftsCompleted(this, new GetUserShiftsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetUserShifts operation asynchronously.
        /// </summary>
        public void GetUserShiftsAsync(byte[] token, int userID) {
            this.GetUserShiftsAsync(token, userID, null);
        }

        /// <summary>
        /// Starts the GetUserShifts operation asynchronously.
        /// </summary>
        public void GetUserShiftsAsync(byte[] token, int userID, object userState) {
            if (this.onBeginGetUserShiftsDelegate == null) {
                this.onBeginGetUserShiftsDelegate = new BeginOperationDelegate(this.OnBeginGetUserShifts);
            }
            if (this.onEndGetUserShiftsDelegate == null) {
                this.onEndGetUserShiftsDelegate = new EndOperationDelegate(this.OnEndGetUserShifts);
            }
            if (this.onGetUserShiftsCompletedDelegate == null) {
                this.onGetUserShiftsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserShiftsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserShiftsDelegate, new object[] { token, userID }, this.onEndGetUserShiftsDelegate, this.onGetUserShiftsCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the AddUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginAddUserShift(byte[] token, UserShift userShift, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUserShift(token, userShift, userID, callback, asyncState);
        }

        /// <summary>
        /// Implements the AddUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndAddUserShift(System.IAsyncResult result) {
            return base.Channel.EndAddUserShift(result);
        }

        private System.IAsyncResult OnBeginAddUserShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            UserShift userShift = (UserShift)inValues[1];
            int userID = (int)inValues[2];
            return ((ShiftService)this).BeginAddUserShift(token, userShift, userID, callback, asyncState);
        }

        private object[] OnEndAddUserShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndAddUserShift(result) };
        }

        private void OnAddUserShiftCompleted(object state) {
            if (this.AddUserShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddUserShiftCompleted(this, new AddUserShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the AddUserShift operation asynchronously.
        /// </summary>
        public void AddUserShiftAsync(byte[] token, UserShift userShift, int userID) {
            this.AddUserShiftAsync(token, userShift, userID, null);
        }

        /// <summary>
        /// Starts the AddUserShift operation asynchronously.
        /// </summary>
        public void AddUserShiftAsync(byte[] token, UserShift userShift, int userID, object userState) {
            if (this.onBeginAddUserShiftDelegate == null) {
                this.onBeginAddUserShiftDelegate = new BeginOperationDelegate(this.OnBeginAddUserShift);
            }
            if (this.onEndAddUserShiftDelegate == null) {
                this.onEndAddUserShiftDelegate = new EndOperationDelegate(this.OnEndAddUserShift);
            }
            if (this.onAddUserShiftCompletedDelegate == null) {
                this.onAddUserShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserShiftCompleted);
            }
            base.InvokeAsync(this.onBeginAddUserShiftDelegate, new object[] { token, userShift, userID }, this.onEndAddUserShiftDelegate, this.onAddUserShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditUserShift(byte[] token, UserShift userShift, int userID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditUserShift(token, userShift, userID, oldStartDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditUserShift(System.IAsyncResult result) {
            return base.Channel.EndEditUserShift(result);
        }

        private System.IAsyncResult OnBeginEditUserShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            UserShift userShift = (UserShift)inValues[1];
            int userID = (int)inValues[2];
            System.DateTime oldStartDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginEditUserShift(token, userShift, userID, oldStartDate, callback, asyncState);
        }

        private object[] OnEndEditUserShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditUserShift(result) };
        }

        private void OnEditUserShiftCompleted(object state) {
            if (this.EditUserShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditUserShiftCompleted(this, new EditUserShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditUserShift operation asynchronously.
        /// </summary>
        public void EditUserShiftAsync(byte[] token, UserShift userShift, int userID, System.DateTime oldStartDate) {
            this.EditUserShiftAsync(token, userShift, userID, oldStartDate, null);
        }

        /// <summary>
        /// Starts the EditUserShift operation asynchronously.
        /// </summary>
        public void EditUserShiftAsync(byte[] token, UserShift userShift, int userID, System.DateTime oldStartDate, object userState) {
            if (this.onBeginEditUserShiftDelegate == null) {
                this.onBeginEditUserShiftDelegate = new BeginOperationDelegate(this.OnBeginEditUserShift);
            }
            if (this.onEndEditUserShiftDelegate == null) {
                this.onEndEditUserShiftDelegate = new EndOperationDelegate(this.OnEndEditUserShift);
            }
            if (this.onEditUserShiftCompletedDelegate == null) {
                this.onEditUserShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditUserShiftCompleted);
            }
            base.InvokeAsync(this.onBeginEditUserShiftDelegate, new object[] { token, userShift, userID, oldStartDate }, this.onEndEditUserShiftDelegate, this.onEditUserShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the RemoveUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginRemoveUserShift(byte[] token, UserShift userShift, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUserShift(token, userShift, userID, callback, asyncState);
        }

        /// <summary>
        /// Implements the RemoveUserShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndRemoveUserShift(System.IAsyncResult result) {
            return base.Channel.EndRemoveUserShift(result);
        }

        private System.IAsyncResult OnBeginRemoveUserShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            UserShift userShift = (UserShift)inValues[1];
            int userID = (int)inValues[2];
            return ((ShiftService)this).BeginRemoveUserShift(token, userShift, userID, callback, asyncState);
        }

        private object[] OnEndRemoveUserShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndRemoveUserShift(result) };
        }

        private void OnRemoveUserShiftCompleted(object state) {
            if (this.RemoveUserShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.RemoveUserShiftCompleted(this, new RemoveUserShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the RemoveUserShift operation asynchronously.
        /// </summary>
        public void RemoveUserShiftAsync(byte[] token, UserShift userShift, int userID) {
            this.RemoveUserShiftAsync(token, userShift, userID, null);
        }

        /// <summary>
        /// Starts the RemoveUserShift operation asynchronously.
        /// </summary>
        public void RemoveUserShiftAsync(byte[] token, UserShift userShift, int userID, object userState) {
            if (this.onBeginRemoveUserShiftDelegate == null) {
                this.onBeginRemoveUserShiftDelegate = new BeginOperationDelegate(this.OnBeginRemoveUserShift);
            }
            if (this.onEndRemoveUserShiftDelegate == null) {
                this.onEndRemoveUserShiftDelegate = new EndOperationDelegate(this.OnEndRemoveUserShift);
            }
            if (this.onRemoveUserShiftCompletedDelegate == null) {
                this.onRemoveUserShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserShiftCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveUserShiftDelegate, new object[] { token, userShift, userID }, this.onEndRemoveUserShiftDelegate, this.onRemoveUserShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetWorkGroupShifts operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetWorkGroupShifts(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupShifts(token, workGroupID, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetWorkGroupShifts operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupShift> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetWorkGroupShifts(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupShifts(result);
        }

        private System.IAsyncResult OnBeginGetWorkGroupShifts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int workGroupID = (int)inValues[1];
            return ((ShiftService)this).BeginGetWorkGroupShifts(token, workGroupID, callback, asyncState);
        }

        private object[] OnEndGetWorkGroupShifts(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetWorkGroupShifts(result) };
        }

        private void OnGetWorkGroupShiftsCompleted(object state) {
            if (this.GetWorkGroupShiftsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetWorkGroupShiftsCompleted(this, new GetWorkGroupShiftsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetWorkGroupShifts operation asynchronously.
        /// </summary>
        public void GetWorkGroupShiftsAsync(byte[] token, int workGroupID) {
            this.GetWorkGroupShiftsAsync(token, workGroupID, null);
        }

        /// <summary>
        /// Starts the GetWorkGroupShifts operation asynchronously.
        /// </summary>
        public void GetWorkGroupShiftsAsync(byte[] token, int workGroupID, object userState) {
            if (this.onBeginGetWorkGroupShiftsDelegate == null) {
                this.onBeginGetWorkGroupShiftsDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupShifts);
            }
            if (this.onEndGetWorkGroupShiftsDelegate == null) {
                this.onEndGetWorkGroupShiftsDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupShifts);
            }
            if (this.onGetWorkGroupShiftsCompletedDelegate == null) {
                this.onGetWorkGroupShiftsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupShiftsCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupShiftsDelegate, new object[] { token, workGroupID }, this.onEndGetWorkGroupShiftsDelegate, this.onGetWorkGroupShiftsCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the AddWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginAddWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWorkGroupShift(token, workGroupShift, workGroupID, callback, asyncState);
        }

        /// <summary>
        /// Implements the AddWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndAddWorkGroupShift(System.IAsyncResult result) {
            return base.Channel.EndAddWorkGroupShift(result);
        }

        private System.IAsyncResult OnBeginAddWorkGroupShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            WorkGroupShift workGroupShift = (WorkGroupShift)inValues[1];
            int workGroupID = (int)inValues[2];
            return ((ShiftService)this).BeginAddWorkGroupShift(token, workGroupShift, workGroupID, callback, asyncState);
        }

        private object[] OnEndAddWorkGroupShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndAddWorkGroupShift(result) };
        }

        private void OnAddWorkGroupShiftCompleted(object state) {
            if (this.AddWorkGroupShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddWorkGroupShiftCompleted(this, new AddWorkGroupShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the AddWorkGroupShift operation asynchronously.
        /// </summary>
        public void AddWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID) {
            this.AddWorkGroupShiftAsync(token, workGroupShift, workGroupID, null);
        }

        /// <summary>
        /// Starts the AddWorkGroupShift operation asynchronously.
        /// </summary>
        public void AddWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID, object userState) {
            if (this.onBeginAddWorkGroupShiftDelegate == null) {
                this.onBeginAddWorkGroupShiftDelegate = new BeginOperationDelegate(this.OnBeginAddWorkGroupShift);
            }
            if (this.onEndAddWorkGroupShiftDelegate == null) {
                this.onEndAddWorkGroupShiftDelegate = new EndOperationDelegate(this.OnEndAddWorkGroupShift);
            }
            if (this.onAddWorkGroupShiftCompletedDelegate == null) {
                this.onAddWorkGroupShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWorkGroupShiftCompleted);
            }
            base.InvokeAsync(this.onBeginAddWorkGroupShiftDelegate, new object[] { token, workGroupShift, workGroupID }, this.onEndAddWorkGroupShiftDelegate, this.onAddWorkGroupShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditWorkGroupShift(token, workGroupShift, workGroupID, oldStartDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditWorkGroupShift(System.IAsyncResult result) {
            return base.Channel.EndEditWorkGroupShift(result);
        }

        private System.IAsyncResult OnBeginEditWorkGroupShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            WorkGroupShift workGroupShift = (WorkGroupShift)inValues[1];
            int workGroupID = (int)inValues[2];
            System.DateTime oldStartDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginEditWorkGroupShift(token, workGroupShift, workGroupID, oldStartDate, callback, asyncState);
        }

        private object[] OnEndEditWorkGroupShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditWorkGroupShift(result) };
        }

        private void OnEditWorkGroupShiftCompleted(object state) {
            if (this.EditWorkGroupShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditWorkGroupShiftCompleted(this, new EditWorkGroupShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditWorkGroupShift operation asynchronously.
        /// </summary>
        public void EditWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.DateTime oldStartDate) {
            this.EditWorkGroupShiftAsync(token, workGroupShift, workGroupID, oldStartDate, null);
        }

        /// <summary>
        /// Starts the EditWorkGroupShift operation asynchronously.
        /// </summary>
        public void EditWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.DateTime oldStartDate, object userState) {
            if (this.onBeginEditWorkGroupShiftDelegate == null) {
                this.onBeginEditWorkGroupShiftDelegate = new BeginOperationDelegate(this.OnBeginEditWorkGroupShift);
            }
            if (this.onEndEditWorkGroupShiftDelegate == null) {
                this.onEndEditWorkGroupShiftDelegate = new EndOperationDelegate(this.OnEndEditWorkGroupShift);
            }
            if (this.onEditWorkGroupShiftCompletedDelegate == null) {
                this.onEditWorkGroupShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditWorkGroupShiftCompleted);
            }
            base.InvokeAsync(this.onBeginEditWorkGroupShiftDelegate, new object[] { token, workGroupShift, workGroupID, oldStartDate }, this.onEndEditWorkGroupShiftDelegate, this.onEditWorkGroupShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the RemoveWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginRemoveWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWorkGroupShift(token, workGroupShift, workGroupID, callback, asyncState);
        }

        /// <summary>
        /// Implements the RemoveWorkGroupShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndRemoveWorkGroupShift(System.IAsyncResult result) {
            return base.Channel.EndRemoveWorkGroupShift(result);
        }

        private System.IAsyncResult OnBeginRemoveWorkGroupShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            WorkGroupShift workGroupShift = (WorkGroupShift)inValues[1];
            int workGroupID = (int)inValues[2];
            return ((ShiftService)this).BeginRemoveWorkGroupShift(token, workGroupShift, workGroupID, callback, asyncState);
        }

        private object[] OnEndRemoveWorkGroupShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndRemoveWorkGroupShift(result) };
        }

        private void OnRemoveWorkGroupShiftCompleted(object state) {
            if (this.RemoveWorkGroupShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.RemoveWorkGroupShiftCompleted(this, new RemoveWorkGroupShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the RemoveWorkGroupShift operation asynchronously.
        /// </summary>
        public void RemoveWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID) {
            this.RemoveWorkGroupShiftAsync(token, workGroupShift, workGroupID, null);
        }

        /// <summary>
        /// Starts the RemoveWorkGroupShift operation asynchronously.
        /// </summary>
        public void RemoveWorkGroupShiftAsync(byte[] token, WorkGroupShift workGroupShift, int workGroupID, object userState) {
            if (this.onBeginRemoveWorkGroupShiftDelegate == null) {
                this.onBeginRemoveWorkGroupShiftDelegate = new BeginOperationDelegate(this.OnBeginRemoveWorkGroupShift);
            }
            if (this.onEndRemoveWorkGroupShiftDelegate == null) {
                this.onEndRemoveWorkGroupShiftDelegate = new EndOperationDelegate(this.OnEndRemoveWorkGroupShift);
            }
            if (this.onRemoveWorkGroupShiftCompletedDelegate == null) {
                this.onRemoveWorkGroupShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveWorkGroupShiftCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveWorkGroupShiftDelegate, new object[] { token, workGroupShift, workGroupID }, this.onEndRemoveWorkGroupShiftDelegate, this.onRemoveWorkGroupShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the ValidateUserAssignShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginValidateUserAssignShift(byte[] token, AssignShift assignShift, int length, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateUserAssignShift(token, assignShift, length, userID, callback, asyncState);
        }

        /// <summary>
        /// Implements the ValidateUserAssignShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<System.DateTime> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndValidateUserAssignShift(System.IAsyncResult result) {
            return base.Channel.EndValidateUserAssignShift(result);
        }

        private System.IAsyncResult OnBeginValidateUserAssignShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            AssignShift assignShift = (AssignShift)inValues[1];
            int length = (int)inValues[2];
            int userID = (int)inValues[3];
            return ((ShiftService)this).BeginValidateUserAssignShift(token, assignShift, length, userID, callback, asyncState);
        }

        private object[] OnEndValidateUserAssignShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndValidateUserAssignShift(result) };
        }

        private void OnValidateUserAssignShiftCompleted(object state) {
            if (this.ValidateUserAssignShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.ValidateUserAssignShiftCompleted(this, new ValidateUserAssignShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the ValidateUserAssignShift operation asynchronously.
        /// </summary>
        public void ValidateUserAssignShiftAsync(byte[] token, AssignShift assignShift, int length, int userID) {
            this.ValidateUserAssignShiftAsync(token, assignShift, length, userID, null);
        }

        /// <summary>
        /// Starts the ValidateUserAssignShift operation asynchronously.
        /// </summary>
        public void ValidateUserAssignShiftAsync(byte[] token, AssignShift assignShift, int length, int userID, object userState) {
            if (this.onBeginValidateUserAssignShiftDelegate == null) {
                this.onBeginValidateUserAssignShiftDelegate = new BeginOperationDelegate(this.OnBeginValidateUserAssignShift);
            }
            if (this.onEndValidateUserAssignShiftDelegate == null) {
                this.onEndValidateUserAssignShiftDelegate = new EndOperationDelegate(this.OnEndValidateUserAssignShift);
            }
            if (this.onValidateUserAssignShiftCompletedDelegate == null) {
                this.onValidateUserAssignShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateUserAssignShiftCompleted);
            }
            base.InvokeAsync(this.onBeginValidateUserAssignShiftDelegate, new object[] { token, assignShift, length, userID }, this.onEndValidateUserAssignShiftDelegate, this.onValidateUserAssignShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the ValidateWorkGroupAssignShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginValidateWorkGroupAssignShift(byte[] token, AssignShift assignShift, int length, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateWorkGroupAssignShift(token, assignShift, length, workGroupID, callback, asyncState);
        }

        /// <summary>
        /// Implements the ValidateWorkGroupAssignShift operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<System.DateTime> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndValidateWorkGroupAssignShift(System.IAsyncResult result) {
            return base.Channel.EndValidateWorkGroupAssignShift(result);
        }

        private System.IAsyncResult OnBeginValidateWorkGroupAssignShift(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            AssignShift assignShift = (AssignShift)inValues[1];
            int length = (int)inValues[2];
            int workGroupID = (int)inValues[3];
            return ((ShiftService)this).BeginValidateWorkGroupAssignShift(token, assignShift, length, workGroupID, callback, asyncState);
        }

        private object[] OnEndValidateWorkGroupAssignShift(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndValidateWorkGroupAssignShift(result) };
        }

        private void OnValidateWorkGroupAssignShiftCompleted(object state) {
            if (this.ValidateWorkGroupAssignShiftCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.ValidateWorkGroupAssignShiftCompleted(this, new ValidateWorkGroupAssignShiftCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the ValidateWorkGroupAssignShift operation asynchronously.
        /// </summary>
        public void ValidateWorkGroupAssignShiftAsync(byte[] token, AssignShift assignShift, int length, int workGroupID) {
            this.ValidateWorkGroupAssignShiftAsync(token, assignShift, length, workGroupID, null);
        }

        /// <summary>
        /// Starts the ValidateWorkGroupAssignShift operation asynchronously.
        /// </summary>
        public void ValidateWorkGroupAssignShiftAsync(byte[] token, AssignShift assignShift, int length, int workGroupID, object userState) {
            if (this.onBeginValidateWorkGroupAssignShiftDelegate == null) {
                this.onBeginValidateWorkGroupAssignShiftDelegate = new BeginOperationDelegate(this.OnBeginValidateWorkGroupAssignShift);
            }
            if (this.onEndValidateWorkGroupAssignShiftDelegate == null) {
                this.onEndValidateWorkGroupAssignShiftDelegate = new EndOperationDelegate(this.OnEndValidateWorkGroupAssignShift);
            }
            if (this.onValidateWorkGroupAssignShiftCompletedDelegate == null) {
                this.onValidateWorkGroupAssignShiftCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateWorkGroupAssignShiftCompleted);
            }
            base.InvokeAsync(this.onBeginValidateWorkGroupAssignShiftDelegate, new object[] { token, assignShift, length, workGroupID }, this.onEndValidateWorkGroupAssignShiftDelegate, this.onValidateWorkGroupAssignShiftCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the AddGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginAddGroupTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddGroupTimeLine(token, timeLine, callback, asyncState);
        }

        /// <summary>
        /// Implements the AddGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndAddGroupTimeLine(System.IAsyncResult result) {
            return base.Channel.EndAddGroupTimeLine(result);
        }

        private System.IAsyncResult OnBeginAddGroupTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            TimeLine timeLine = (TimeLine)inValues[1];
            return ((ShiftService)this).BeginAddGroupTimeLine(token, timeLine, callback, asyncState);
        }

        private object[] OnEndAddGroupTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndAddGroupTimeLine(result) };
        }

        private void OnAddGroupTimeLineCompleted(object state) {
            if (this.AddGroupTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddGroupTimeLineCompleted(this, new AddGroupTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the AddGroupTimeLine operation asynchronously.
        /// </summary>
        public void AddGroupTimeLineAsync(byte[] token, TimeLine timeLine) {
            this.AddGroupTimeLineAsync(token, timeLine, null);
        }

        /// <summary>
        /// Starts the AddGroupTimeLine operation asynchronously.
        /// </summary>
        public void AddGroupTimeLineAsync(byte[] token, TimeLine timeLine, object userState) {
            if (this.onBeginAddGroupTimeLineDelegate == null) {
                this.onBeginAddGroupTimeLineDelegate = new BeginOperationDelegate(this.OnBeginAddGroupTimeLine);
            }
            if (this.onEndAddGroupTimeLineDelegate == null) {
                this.onEndAddGroupTimeLineDelegate = new EndOperationDelegate(this.OnEndAddGroupTimeLine);
            }
            if (this.onAddGroupTimeLineCompletedDelegate == null) {
                this.onAddGroupTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddGroupTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginAddGroupTimeLineDelegate, new object[] { token, timeLine }, this.onEndAddGroupTimeLineDelegate, this.onAddGroupTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditGroupTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditGroupTimeLine(token, timeLine, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditGroupTimeLine(System.IAsyncResult result) {
            return base.Channel.EndEditGroupTimeLine(result);
        }

        private System.IAsyncResult OnBeginEditGroupTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            TimeLine timeLine = (TimeLine)inValues[1];
            return ((ShiftService)this).BeginEditGroupTimeLine(token, timeLine, callback, asyncState);
        }

        private object[] OnEndEditGroupTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditGroupTimeLine(result) };
        }

        private void OnEditGroupTimeLineCompleted(object state) {
            if (this.EditGroupTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditGroupTimeLineCompleted(this, new EditGroupTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditGroupTimeLine operation asynchronously.
        /// </summary>
        public void EditGroupTimeLineAsync(byte[] token, TimeLine timeLine) {
            this.EditGroupTimeLineAsync(token, timeLine, null);
        }

        /// <summary>
        /// Starts the EditGroupTimeLine operation asynchronously.
        /// </summary>
        public void EditGroupTimeLineAsync(byte[] token, TimeLine timeLine, object userState) {
            if (this.onBeginEditGroupTimeLineDelegate == null) {
                this.onBeginEditGroupTimeLineDelegate = new BeginOperationDelegate(this.OnBeginEditGroupTimeLine);
            }
            if (this.onEndEditGroupTimeLineDelegate == null) {
                this.onEndEditGroupTimeLineDelegate = new EndOperationDelegate(this.OnEndEditGroupTimeLine);
            }
            if (this.onEditGroupTimeLineCompletedDelegate == null) {
                this.onEditGroupTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditGroupTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginEditGroupTimeLineDelegate, new object[] { token, timeLine }, this.onEndEditGroupTimeLineDelegate, this.onEditGroupTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetGroupTimeLine(byte[] token, System.Nullable<int> workGroupID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupTimeLine(token, workGroupID, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetGroupTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TimeLine> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetGroupTimeLine(System.IAsyncResult result) {
            return base.Channel.EndGetGroupTimeLine(result);
        }

        private System.IAsyncResult OnBeginGetGroupTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Nullable<int> workGroupID = (System.Nullable<int>)inValues[1];
            System.Nullable<System.DateTime> startDate = (System.Nullable<System.DateTime>)inValues[2];
            System.Nullable<System.DateTime> endDate = (System.Nullable<System.DateTime>)inValues[3];
            return ((ShiftService)this).BeginGetGroupTimeLine(token, workGroupID, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndGetGroupTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetGroupTimeLine(result) };
        }

        private void OnGetGroupTimeLineCompleted(object state) {
            if (this.GetGroupTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetGroupTimeLineCompleted(this, new GetGroupTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetGroupTimeLine operation asynchronously.
        /// </summary>
        public void GetGroupTimeLineAsync(byte[] token, System.Nullable<int> workGroupID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate) {
            this.GetGroupTimeLineAsync(token, workGroupID, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the GetGroupTimeLine operation asynchronously.
        /// </summary>
        public void GetGroupTimeLineAsync(byte[] token, System.Nullable<int> workGroupID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, object userState) {
            if (this.onBeginGetGroupTimeLineDelegate == null) {
                this.onBeginGetGroupTimeLineDelegate = new BeginOperationDelegate(this.OnBeginGetGroupTimeLine);
            }
            if (this.onEndGetGroupTimeLineDelegate == null) {
                this.onEndGetGroupTimeLineDelegate = new EndOperationDelegate(this.OnEndGetGroupTimeLine);
            }
            if (this.onGetGroupTimeLineCompletedDelegate == null) {
                this.onGetGroupTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupTimeLineDelegate, new object[] { token, workGroupID, startDate, endDate }, this.onEndGetGroupTimeLineDelegate, this.onGetGroupTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the AddEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginAddEmployeeTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddEmployeeTimeLine(token, timeLine, callback, asyncState);
        }

        /// <summary>
        /// Implements the AddEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndAddEmployeeTimeLine(System.IAsyncResult result) {
            return base.Channel.EndAddEmployeeTimeLine(result);
        }

        private System.IAsyncResult OnBeginAddEmployeeTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            TimeLine timeLine = (TimeLine)inValues[1];
            return ((ShiftService)this).BeginAddEmployeeTimeLine(token, timeLine, callback, asyncState);
        }

        private object[] OnEndAddEmployeeTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndAddEmployeeTimeLine(result) };
        }

        private void OnAddEmployeeTimeLineCompleted(object state) {
            if (this.AddEmployeeTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddEmployeeTimeLineCompleted(this, new AddEmployeeTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the AddEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void AddEmployeeTimeLineAsync(byte[] token, TimeLine timeLine) {
            this.AddEmployeeTimeLineAsync(token, timeLine, null);
        }

        /// <summary>
        /// Starts the AddEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void AddEmployeeTimeLineAsync(byte[] token, TimeLine timeLine, object userState) {
            if (this.onBeginAddEmployeeTimeLineDelegate == null) {
                this.onBeginAddEmployeeTimeLineDelegate = new BeginOperationDelegate(this.OnBeginAddEmployeeTimeLine);
            }
            if (this.onEndAddEmployeeTimeLineDelegate == null) {
                this.onEndAddEmployeeTimeLineDelegate = new EndOperationDelegate(this.OnEndAddEmployeeTimeLine);
            }
            if (this.onAddEmployeeTimeLineCompletedDelegate == null) {
                this.onAddEmployeeTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddEmployeeTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginAddEmployeeTimeLineDelegate, new object[] { token, timeLine }, this.onEndAddEmployeeTimeLineDelegate, this.onAddEmployeeTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the EditEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginEditEmployeeTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditEmployeeTimeLine(token, timeLine, callback, asyncState);
        }

        /// <summary>
        /// Implements the EditEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndEditEmployeeTimeLine(System.IAsyncResult result) {
            return base.Channel.EndEditEmployeeTimeLine(result);
        }

        private System.IAsyncResult OnBeginEditEmployeeTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            TimeLine timeLine = (TimeLine)inValues[1];
            return ((ShiftService)this).BeginEditEmployeeTimeLine(token, timeLine, callback, asyncState);
        }

        private object[] OnEndEditEmployeeTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndEditEmployeeTimeLine(result) };
        }

        private void OnEditEmployeeTimeLineCompleted(object state) {
            if (this.EditEmployeeTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.EditEmployeeTimeLineCompleted(this, new EditEmployeeTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the EditEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void EditEmployeeTimeLineAsync(byte[] token, TimeLine timeLine) {
            this.EditEmployeeTimeLineAsync(token, timeLine, null);
        }

        /// <summary>
        /// Starts the EditEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void EditEmployeeTimeLineAsync(byte[] token, TimeLine timeLine, object userState) {
            if (this.onBeginEditEmployeeTimeLineDelegate == null) {
                this.onBeginEditEmployeeTimeLineDelegate = new BeginOperationDelegate(this.OnBeginEditEmployeeTimeLine);
            }
            if (this.onEndEditEmployeeTimeLineDelegate == null) {
                this.onEndEditEmployeeTimeLineDelegate = new EndOperationDelegate(this.OnEndEditEmployeeTimeLine);
            }
            if (this.onEditEmployeeTimeLineCompletedDelegate == null) {
                this.onEditEmployeeTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditEmployeeTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginEditEmployeeTimeLineDelegate, new object[] { token, timeLine }, this.onEndEditEmployeeTimeLineDelegate, this.onEditEmployeeTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetEmployeeTimeLine(byte[] token, System.Nullable<int> employeeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeTimeLine(token, employeeID, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetEmployeeTimeLine operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TimeLine> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetEmployeeTimeLine(System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeTimeLine(result);
        }

        private System.IAsyncResult OnBeginGetEmployeeTimeLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Nullable<int> employeeID = (System.Nullable<int>)inValues[1];
            System.Nullable<System.DateTime> startDate = (System.Nullable<System.DateTime>)inValues[2];
            System.Nullable<System.DateTime> endDate = (System.Nullable<System.DateTime>)inValues[3];
            return ((ShiftService)this).BeginGetEmployeeTimeLine(token, employeeID, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndGetEmployeeTimeLine(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetEmployeeTimeLine(result) };
        }

        private void OnGetEmployeeTimeLineCompleted(object state) {
            if (this.GetEmployeeTimeLineCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetEmployeeTimeLineCompleted(this, new GetEmployeeTimeLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void GetEmployeeTimeLineAsync(byte[] token, System.Nullable<int> employeeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate) {
            this.GetEmployeeTimeLineAsync(token, employeeID, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the GetEmployeeTimeLine operation asynchronously.
        /// </summary>
        public void GetEmployeeTimeLineAsync(byte[] token, System.Nullable<int> employeeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, object userState) {
            if (this.onBeginGetEmployeeTimeLineDelegate == null) {
                this.onBeginGetEmployeeTimeLineDelegate = new BeginOperationDelegate(this.OnBeginGetEmployeeTimeLine);
            }
            if (this.onEndGetEmployeeTimeLineDelegate == null) {
                this.onEndGetEmployeeTimeLineDelegate = new EndOperationDelegate(this.OnEndGetEmployeeTimeLine);
            }
            if (this.onGetEmployeeTimeLineCompletedDelegate == null) {
                this.onGetEmployeeTimeLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeTimeLineCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeeTimeLineDelegate, new object[] { token, employeeID, startDate, endDate }, this.onEndGetEmployeeTimeLineDelegate, this.onGetEmployeeTimeLineCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetEmployeeTimeLineByGroupID operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetEmployeeTimeLineByGroupID(byte[] token, int groupID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeTimeLineByGroupID(token, groupID, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetEmployeeTimeLineByGroupID operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<TimeLine> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetEmployeeTimeLineByGroupID(System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeTimeLineByGroupID(result);
        }

        private System.IAsyncResult OnBeginGetEmployeeTimeLineByGroupID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int groupID = (int)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginGetEmployeeTimeLineByGroupID(token, groupID, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndGetEmployeeTimeLineByGroupID(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetEmployeeTimeLineByGroupID(result) };
        }

        private void OnGetEmployeeTimeLineByGroupIDCompleted(object state) {
            if (this.GetEmployeeTimeLineByGroupIDCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetEmployeeTimeLineByGroupIDCompleted(this, new GetEmployeeTimeLineByGroupIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetEmployeeTimeLineByGroupID operation asynchronously.
        /// </summary>
        public void GetEmployeeTimeLineByGroupIDAsync(byte[] token, int groupID, System.DateTime startDate, System.DateTime endDate) {
            this.GetEmployeeTimeLineByGroupIDAsync(token, groupID, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the GetEmployeeTimeLineByGroupID operation asynchronously.
        /// </summary>
        public void GetEmployeeTimeLineByGroupIDAsync(byte[] token, int groupID, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginGetEmployeeTimeLineByGroupIDDelegate == null) {
                this.onBeginGetEmployeeTimeLineByGroupIDDelegate = new BeginOperationDelegate(this.OnBeginGetEmployeeTimeLineByGroupID);
            }
            if (this.onEndGetEmployeeTimeLineByGroupIDDelegate == null) {
                this.onEndGetEmployeeTimeLineByGroupIDDelegate = new EndOperationDelegate(this.OnEndGetEmployeeTimeLineByGroupID);
            }
            if (this.onGetEmployeeTimeLineByGroupIDCompletedDelegate == null) {
                this.onGetEmployeeTimeLineByGroupIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeTimeLineByGroupIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeeTimeLineByGroupIDDelegate, new object[] { token, groupID, startDate, endDate }, this.onEndGetEmployeeTimeLineByGroupIDDelegate, this.onGetEmployeeTimeLineByGroupIDCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the InsertIregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginInsertIregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertIregularEmployees(token, Irregulars, callback, asyncState);
        }

        /// <summary>
        /// Implements the InsertIregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndInsertIregularEmployees(System.IAsyncResult result) {
            return base.Channel.EndInsertIregularEmployees(result);
        }

        private System.IAsyncResult OnBeginInsertIregularEmployees(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<Irregular> irregulars = (System.Collections.ObjectModel.ObservableCollection<Irregular>)inValues[1];
            return ((ShiftService)this).BeginInsertIregularEmployees(token, irregulars, callback, asyncState);
        }

        private object[] OnEndInsertIregularEmployees(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndInsertIregularEmployees(result) };
        }

        private void OnInsertIregularEmployeesCompleted(object state) {
            if (this.InsertIregularEmployeesCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.InsertIregularEmployeesCompleted(this, new InsertIregularEmployeesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the InsertIregularEmployees operation asynchronously.
        /// </summary>
        public void InsertIregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars) {
            this.InsertIregularEmployeesAsync(token, Irregulars, null);
        }

        /// <summary>
        /// Starts the InsertIregularEmployees operation asynchronously.
        /// </summary>
        public void InsertIregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, object userState) {
            if (this.onBeginInsertIregularEmployeesDelegate == null) {
                this.onBeginInsertIregularEmployeesDelegate = new BeginOperationDelegate(this.OnBeginInsertIregularEmployees);
            }
            if (this.onEndInsertIregularEmployeesDelegate == null) {
                this.onEndInsertIregularEmployeesDelegate = new EndOperationDelegate(this.OnEndInsertIregularEmployees);
            }
            if (this.onInsertIregularEmployeesCompletedDelegate == null) {
                this.onInsertIregularEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertIregularEmployeesCompleted);
            }
            base.InvokeAsync(this.onBeginInsertIregularEmployeesDelegate, new object[] { token, Irregulars }, this.onEndInsertIregularEmployeesDelegate, this.onInsertIregularEmployeesCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetIrregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIrregularEmployees(token, userIDs, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetIrregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Irregular> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetIrregularEmployees(System.IAsyncResult result) {
            return base.Channel.EndGetIrregularEmployees(result);
        }

        private System.IAsyncResult OnBeginGetIrregularEmployees(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<int> userIDs = (System.Collections.ObjectModel.ObservableCollection<int>)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginGetIrregularEmployees(token, userIDs, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndGetIrregularEmployees(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetIrregularEmployees(result) };
        }

        private void OnGetIrregularEmployeesCompleted(object state) {
            if (this.GetIrregularEmployeesCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetIrregularEmployeesCompleted(this, new GetIrregularEmployeesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetIrregularEmployees operation asynchronously.
        /// </summary>
        public void GetIrregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate) {
            this.GetIrregularEmployeesAsync(token, userIDs, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the GetIrregularEmployees operation asynchronously.
        /// </summary>
        public void GetIrregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginGetIrregularEmployeesDelegate == null) {
                this.onBeginGetIrregularEmployeesDelegate = new BeginOperationDelegate(this.OnBeginGetIrregularEmployees);
            }
            if (this.onEndGetIrregularEmployeesDelegate == null) {
                this.onEndGetIrregularEmployeesDelegate = new EndOperationDelegate(this.OnEndGetIrregularEmployees);
            }
            if (this.onGetIrregularEmployeesCompletedDelegate == null) {
                this.onGetIrregularEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIrregularEmployeesCompleted);
            }
            base.InvokeAsync(this.onBeginGetIrregularEmployeesDelegate, new object[] { token, userIDs, startDate, endDate }, this.onEndGetIrregularEmployeesDelegate, this.onGetIrregularEmployeesCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the DeleteIrregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginDeleteIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteIrregularEmployees(token, userIDs, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the DeleteIrregularEmployees operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndDeleteIrregularEmployees(System.IAsyncResult result) {
            return base.Channel.EndDeleteIrregularEmployees(result);
        }

        private System.IAsyncResult OnBeginDeleteIrregularEmployees(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<int> userIDs = (System.Collections.ObjectModel.ObservableCollection<int>)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginDeleteIrregularEmployees(token, userIDs, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndDeleteIrregularEmployees(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndDeleteIrregularEmployees(result) };
        }

        private void OnDeleteIrregularEmployeesCompleted(object state) {
            if (this.DeleteIrregularEmployeesCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.DeleteIrregularEmployeesCompleted(this, new DeleteIrregularEmployeesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the DeleteIrregularEmployees operation asynchronously.
        /// </summary>
        public void DeleteIrregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate) {
            this.DeleteIrregularEmployeesAsync(token, userIDs, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the DeleteIrregularEmployees operation asynchronously.
        /// </summary>
        public void DeleteIrregularEmployeesAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginDeleteIrregularEmployeesDelegate == null) {
                this.onBeginDeleteIrregularEmployeesDelegate = new BeginOperationDelegate(this.OnBeginDeleteIrregularEmployees);
            }
            if (this.onEndDeleteIrregularEmployeesDelegate == null) {
                this.onEndDeleteIrregularEmployeesDelegate = new EndOperationDelegate(this.OnEndDeleteIrregularEmployees);
            }
            if (this.onDeleteIrregularEmployeesCompletedDelegate == null) {
                this.onDeleteIrregularEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteIrregularEmployeesCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteIrregularEmployeesDelegate, new object[] { token, userIDs, startDate, endDate }, this.onEndDeleteIrregularEmployeesDelegate, this.onDeleteIrregularEmployeesCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the InsertIregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginInsertIregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertIregularGroups(token, Irregulars, callback, asyncState);
        }

        /// <summary>
        /// Implements the InsertIregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndInsertIregularGroups(System.IAsyncResult result) {
            return base.Channel.EndInsertIregularGroups(result);
        }

        private System.IAsyncResult OnBeginInsertIregularGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<Irregular> irregulars = (System.Collections.ObjectModel.ObservableCollection<Irregular>)inValues[1];
            return ((ShiftService)this).BeginInsertIregularGroups(token, irregulars, callback, asyncState);
        }

        private object[] OnEndInsertIregularGroups(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndInsertIregularGroups(result) };
        }

        private void OnInsertIregularGroupsCompleted(object state) {
            if (this.InsertIregularGroupsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.InsertIregularGroupsCompleted(this, new InsertIregularGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the InsertIregularGroups operation asynchronously.
        /// </summary>
        public void InsertIregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars) {
            this.InsertIregularGroupsAsync(token, Irregulars, null);
        }

        /// <summary>
        /// Starts the InsertIregularGroups operation asynchronously.
        /// </summary>
        public void InsertIregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, object userState) {
            if (this.onBeginInsertIregularGroupsDelegate == null) {
                this.onBeginInsertIregularGroupsDelegate = new BeginOperationDelegate(this.OnBeginInsertIregularGroups);
            }
            if (this.onEndInsertIregularGroupsDelegate == null) {
                this.onEndInsertIregularGroupsDelegate = new EndOperationDelegate(this.OnEndInsertIregularGroups);
            }
            if (this.onInsertIregularGroupsCompletedDelegate == null) {
                this.onInsertIregularGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertIregularGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginInsertIregularGroupsDelegate, new object[] { token, Irregulars }, this.onEndInsertIregularGroupsDelegate, this.onInsertIregularGroupsCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the GetIrregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginGetIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIrregularGroups(token, groupIDs, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the GetIrregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Irregular> Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndGetIrregularGroups(System.IAsyncResult result) {
            return base.Channel.EndGetIrregularGroups(result);
        }

        private System.IAsyncResult OnBeginGetIrregularGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<int> groupIDs = (System.Collections.ObjectModel.ObservableCollection<int>)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginGetIrregularGroups(token, groupIDs, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndGetIrregularGroups(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndGetIrregularGroups(result) };
        }

        private void OnGetIrregularGroupsCompleted(object state) {
            if (this.GetIrregularGroupsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.GetIrregularGroupsCompleted(this, new GetIrregularGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the GetIrregularGroups operation asynchronously.
        /// </summary>
        public void GetIrregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate) {
            this.GetIrregularGroupsAsync(token, groupIDs, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the GetIrregularGroups operation asynchronously.
        /// </summary>
        public void GetIrregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginGetIrregularGroupsDelegate == null) {
                this.onBeginGetIrregularGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetIrregularGroups);
            }
            if (this.onEndGetIrregularGroupsDelegate == null) {
                this.onEndGetIrregularGroupsDelegate = new EndOperationDelegate(this.OnEndGetIrregularGroups);
            }
            if (this.onGetIrregularGroupsCompletedDelegate == null) {
                this.onGetIrregularGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIrregularGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetIrregularGroupsDelegate, new object[] { token, groupIDs, startDate, endDate }, this.onEndGetIrregularGroupsDelegate, this.onGetIrregularGroupsCompletedDelegate, userState);
        }

        /// <summary>
        /// Implements the DeleteIrregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginDeleteIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteIrregularGroups(token, groupIDs, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the DeleteIrregularGroups operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndDeleteIrregularGroups(System.IAsyncResult result) {
            return base.Channel.EndDeleteIrregularGroups(result);
        }

        private System.IAsyncResult OnBeginDeleteIrregularGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            System.Collections.ObjectModel.ObservableCollection<int> groupIDs = (System.Collections.ObjectModel.ObservableCollection<int>)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginDeleteIrregularGroups(token, groupIDs, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndDeleteIrregularGroups(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndDeleteIrregularGroups(result) };
        }

        private void OnDeleteIrregularGroupsCompleted(object state) {
            if (this.DeleteIrregularGroupsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.DeleteIrregularGroupsCompleted(this, new DeleteIrregularGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the DeleteIrregularGroups operation asynchronously.
        /// </summary>
        public void DeleteIrregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate) {
            this.DeleteIrregularGroupsAsync(token, groupIDs, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the DeleteIrregularGroups operation asynchronously.
        /// </summary>
        public void DeleteIrregularGroupsAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginDeleteIrregularGroupsDelegate == null) {
                this.onBeginDeleteIrregularGroupsDelegate = new BeginOperationDelegate(this.OnBeginDeleteIrregularGroups);
            }
            if (this.onEndDeleteIrregularGroupsDelegate == null) {
                this.onEndDeleteIrregularGroupsDelegate = new EndOperationDelegate(this.OnEndDeleteIrregularGroups);
            }
            if (this.onDeleteIrregularGroupsCompletedDelegate == null) {
                this.onDeleteIrregularGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteIrregularGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteIrregularGroupsDelegate, new object[] { token, groupIDs, startDate, endDate }, this.onEndDeleteIrregularGroupsDelegate, this.onDeleteIrregularGroupsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Implements the UpdateUserTempShiftItems operation.
        /// </summary>
        /// <param name="token">The token parameter.</param>
        /// <param name="userID">The userID parameter.</param>
        /// <param name="startDate">The startDate parameter.</param>
        /// <param name="endDate">The endDate parameter.</param>
        /// <param name="shiftItems">The shiftItems parameter.</param>
        /// <param name="callback">The callback parameter.</param>
        /// <param name="asyncState">The asyncState parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginUpdateUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.Collections.ObjectModel.ObservableCollection<TempShiftItem> shiftItems, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateUserTempShiftItems(token, userID, startDate, endDate, shiftItems, callback, asyncState);
        }

        /// <summary>
        /// Implements the UpdateUserTempShiftItems operation.
        /// </summary>
        /// <param name="result">The result parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndUpdateUserTempShiftItems(System.IAsyncResult result) {
            return base.Channel.EndUpdateUserTempShiftItems(result);
        }

        private System.IAsyncResult OnBeginUpdateUserTempShiftItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int userID = (int)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            System.Collections.ObjectModel.ObservableCollection<TempShiftItem> shiftItems = (System.Collections.ObjectModel.ObservableCollection<TempShiftItem>)inValues[4];
            return ((ShiftService)this).BeginUpdateUserTempShiftItems(token, userID, startDate, endDate, shiftItems, callback, asyncState);
        }

        private object[] OnEndUpdateUserTempShiftItems(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndUpdateUserTempShiftItems(result) };
        }

        private void OnUpdateUserTempShiftItemsCompleted(object state) {
            if (this.UpdateUserTempShiftItemsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.UpdateUserTempShiftItemsCompleted(this, new UpdateUserTempShiftItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the UpdateUserTempShiftItems operation asynchronously.
        /// </summary>
        public void UpdateUserTempShiftItemsAsync(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.Collections.ObjectModel.ObservableCollection<TempShiftItem> shiftItems) {
            this.UpdateUserTempShiftItemsAsync(token, userID, startDate, endDate, shiftItems, null);
        }

        /// <summary>
        /// Starts the UpdateUserTempShiftItems operation asynchronously.
        /// </summary>
        public void UpdateUserTempShiftItemsAsync(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.Collections.ObjectModel.ObservableCollection<TempShiftItem> shiftItems, object userState) {
            if (this.onBeginUpdateUserTempShiftItemsDelegate == null) {
                this.onBeginUpdateUserTempShiftItemsDelegate = new BeginOperationDelegate(this.OnBeginUpdateUserTempShiftItems);
            }
            if (this.onEndUpdateUserTempShiftItemsDelegate == null) {
                this.onEndUpdateUserTempShiftItemsDelegate = new EndOperationDelegate(this.OnEndUpdateUserTempShiftItems);
            }
            if (this.onUpdateUserTempShiftItemsCompletedDelegate == null) {
                this.onUpdateUserTempShiftItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateUserTempShiftItemsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateUserTempShiftItemsDelegate, new object[] { token, userID, startDate, endDate, shiftItems }, this.onEndUpdateUserTempShiftItemsDelegate, this.onUpdateUserTempShiftItemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Implements the DeleteUserTempShiftItems operation.
        /// </summary>
        /// <param name="token">The token parameter.</param>
        /// <param name="userID">The userID parameter.</param>
        /// <param name="startDate">The startDate parameter.</param>
        /// <param name="endDate">The endDate parameter.</param>
        /// <param name="callback">The callback parameter.</param>
        /// <param name="asyncState">The asyncState parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.BeginDeleteUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUserTempShiftItems(token, userID, startDate, endDate, callback, asyncState);
        }

        /// <summary>
        /// Implements the DeleteUserTempShiftItems operation.
        /// </summary>
        /// <param name="result">The result parameter.</param>
        /// <returns>The operation result.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService.EndDeleteUserTempShiftItems(System.IAsyncResult result) {
            return base.Channel.EndDeleteUserTempShiftItems(result);
        }

        private System.IAsyncResult OnBeginDeleteUserTempShiftItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = (byte[])inValues[0];
            int userID = (int)inValues[1];
            System.DateTime startDate = (System.DateTime)inValues[2];
            System.DateTime endDate = (System.DateTime)inValues[3];
            return ((ShiftService)this).BeginDeleteUserTempShiftItems(token, userID, startDate, endDate, callback, asyncState);
        }

        private object[] OnEndDeleteUserTempShiftItems(System.IAsyncResult result) {
            return new object[] { ((ShiftService)this).EndDeleteUserTempShiftItems(result) };
        }

        private void OnDeleteUserTempShiftItemsCompleted(object state) {
            if (this.DeleteUserTempShiftItemsCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.DeleteUserTempShiftItemsCompleted(this, new DeleteUserTempShiftItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the DeleteUserTempShiftItems operation asynchronously.
        /// </summary>
        public void DeleteUserTempShiftItemsAsync(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate) {
            this.DeleteUserTempShiftItemsAsync(token, userID, startDate, endDate, null);
        }

        /// <summary>
        /// Starts the DeleteUserTempShiftItems operation asynchronously.
        /// </summary>
        public void DeleteUserTempShiftItemsAsync(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, object userState) {
            if (this.onBeginDeleteUserTempShiftItemsDelegate == null) {
                this.onBeginDeleteUserTempShiftItemsDelegate = new BeginOperationDelegate(this.OnBeginDeleteUserTempShiftItems);
            }
            if (this.onEndDeleteUserTempShiftItemsDelegate == null) {
                this.onEndDeleteUserTempShiftItemsDelegate = new EndOperationDelegate(this.OnEndDeleteUserTempShiftItems);
            }
            if (this.onDeleteUserTempShiftItemsCompletedDelegate == null) {
                this.onDeleteUserTempShiftItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUserTempShiftItemsCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteUserTempShiftItemsDelegate, new object[] { token, userID, startDate, endDate }, this.onEndDeleteUserTempShiftItemsDelegate, this.onDeleteUserTempShiftItemsCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)this).BeginOpen(callback, asyncState);
        }

        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)this).EndOpen(result);
            return null;
        }

        private void OnOpenCompleted(object state) {
            if (this.OpenCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Opens the client asynchronously.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }

        /// <summary>
        /// Opens the client asynchronously.
        /// </summary>
        public void OpenAsync(object userState) {
            if (this.onBeginOpenDelegate == null) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if (this.onEndOpenDelegate == null) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if (this.onOpenCompletedDelegate == null) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)this).BeginClose(callback, asyncState);
        }

        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)this).EndClose(result);
            return null;
        }

        private void OnCloseCompleted(object state) {
            if (this.CloseCompleted != null) {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Closes the client asynchronously.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }

        /// <summary>
        /// Closes the client asynchronously.
        /// </summary>
        public void CloseAsync(object userState) {
            if (this.onBeginCloseDelegate == null) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if (this.onEndCloseDelegate == null) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if (this.onCloseCompletedDelegate == null) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        /// <summary>
        /// Creates the channel used to call the service.
        /// </summary>
        protected override Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService CreateChannel() {
            return new ShiftServiceClientChannel(this);
        }

        private class ShiftServiceClientChannel : ChannelBase<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService>, Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService {

            public ShiftServiceClientChannel(System.ServiceModel.ClientBase<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftService> client) : 
                    base(client) {
            }

            public System.IAsyncResult BeginGetShiftInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetShiftInfos", new object[] { token }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<ShiftInfo> EndGetShiftInfos(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<ShiftInfo>)base.EndInvoke("GetShiftInfos", new object[0], result);
            }

            public System.IAsyncResult BeginGetOrganizationShiftInfos(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetOrganizationShiftInfos", new object[] { token, organizationID }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<ShiftInfo> EndGetOrganizationShiftInfos(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<ShiftInfo>)base.EndInvoke("GetOrganizationShiftInfos", new object[0], result);
            }

            public System.IAsyncResult BeginGetShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetShift", new object[] { token, shiftID }, callback, asyncState);
            }

            public Shift EndGetShift(System.IAsyncResult result) {
                return (Shift)base.EndInvoke("GetShift", new object[0], result);
            }

            public System.IAsyncResult BeginAddShift(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("AddShift", new object[] { token, shift }, callback, asyncState);
            }

            public Result EndAddShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("AddShift", new object[0], result);
            }

            public System.IAsyncResult BeginEditShift(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditShift", new object[] { token, shift }, callback, asyncState);
            }

            public Result EndEditShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditShift", new object[0], result);
            }

            public System.IAsyncResult BeginEditShiftWithoutProcess(byte[] token, Shift shift, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditShiftWithoutProcess", new object[] { token, shift }, callback, asyncState);
            }

            public Result EndEditShiftWithoutProcess(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditShiftWithoutProcess", new object[0], result);
            }

            public System.IAsyncResult BeginRemoveShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("RemoveShift", new object[] { token, shiftID }, callback, asyncState);
            }

            public Result EndRemoveShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("RemoveShift", new object[0], result);
            }

            public System.IAsyncResult BeginGetUserShifts(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetUserShifts", new object[] { token, userID }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<UserShift> EndGetUserShifts(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<UserShift>)base.EndInvoke("GetUserShifts", new object[0], result);
            }

            public System.IAsyncResult BeginAddUserShift(byte[] token, UserShift userShift, int userID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("AddUserShift", new object[] { token, userShift, userID }, callback, asyncState);
            }

            public Result EndAddUserShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("AddUserShift", new object[0], result);
            }

            public System.IAsyncResult BeginEditUserShift(byte[] token, UserShift userShift, int userID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditUserShift", new object[] { token, userShift, userID, oldStartDate }, callback, asyncState);
            }

            public Result EndEditUserShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditUserShift", new object[0], result);
            }

            public System.IAsyncResult BeginRemoveUserShift(byte[] token, UserShift userShift, int userID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("RemoveUserShift", new object[] { token, userShift, userID }, callback, asyncState);
            }

            public Result EndRemoveUserShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("RemoveUserShift", new object[0], result);
            }

            public System.IAsyncResult BeginGetWorkGroupShifts(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetWorkGroupShifts", new object[] { token, workGroupID }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<WorkGroupShift> EndGetWorkGroupShifts(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<WorkGroupShift>)base.EndInvoke("GetWorkGroupShifts", new object[0], result);
            }

            public System.IAsyncResult BeginAddWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("AddWorkGroupShift", new object[] { token, workGroupShift, workGroupID }, callback, asyncState);
            }

            public Result EndAddWorkGroupShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("AddWorkGroupShift", new object[0], result);
            }

            public System.IAsyncResult BeginEditWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditWorkGroupShift", new object[] { token, workGroupShift, workGroupID, oldStartDate }, callback, asyncState);
            }

            public Result EndEditWorkGroupShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditWorkGroupShift", new object[0], result);
            }

            public System.IAsyncResult BeginRemoveWorkGroupShift(byte[] token, WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("RemoveWorkGroupShift", new object[] { token, workGroupShift, workGroupID }, callback, asyncState);
            }

            public Result EndRemoveWorkGroupShift(System.IAsyncResult result) {
                return (Result)base.EndInvoke("RemoveWorkGroupShift", new object[0], result);
            }

            public System.IAsyncResult BeginValidateUserAssignShift(byte[] token, AssignShift assignShift, int length, int userID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("ValidateUserAssignShift", new object[] { token, assignShift, length, userID }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<System.DateTime> EndValidateUserAssignShift(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<System.DateTime>)base.EndInvoke("ValidateUserAssignShift", new object[0], result);
            }

            public System.IAsyncResult BeginValidateWorkGroupAssignShift(byte[] token, AssignShift assignShift, int length, int workGroupID, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("ValidateWorkGroupAssignShift", new object[] { token, assignShift, length, workGroupID }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<System.DateTime> EndValidateWorkGroupAssignShift(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<System.DateTime>)base.EndInvoke("ValidateWorkGroupAssignShift", new object[0], result);
            }

            public System.IAsyncResult BeginAddGroupTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("AddGroupTimeLine", new object[] { token, timeLine }, callback, asyncState);
            }

            public Result EndAddGroupTimeLine(System.IAsyncResult result) {
                return (Result)base.EndInvoke("AddGroupTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginEditGroupTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditGroupTimeLine", new object[] { token, timeLine }, callback, asyncState);
            }

            public Result EndEditGroupTimeLine(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditGroupTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginGetGroupTimeLine(byte[] token, System.Nullable<int> workGroupID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetGroupTimeLine", new object[] { token, workGroupID, startDate, endDate }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<TimeLine> EndGetGroupTimeLine(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<TimeLine>)base.EndInvoke("GetGroupTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginAddEmployeeTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("AddEmployeeTimeLine", new object[] { token, timeLine }, callback, asyncState);
            }

            public Result EndAddEmployeeTimeLine(System.IAsyncResult result) {
                return (Result)base.EndInvoke("AddEmployeeTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginEditEmployeeTimeLine(byte[] token, TimeLine timeLine, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("EditEmployeeTimeLine", new object[] { token, timeLine }, callback, asyncState);
            }

            public Result EndEditEmployeeTimeLine(System.IAsyncResult result) {
                return (Result)base.EndInvoke("EditEmployeeTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginGetEmployeeTimeLine(byte[] token, System.Nullable<int> employeeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetEmployeeTimeLine", new object[] { token, employeeID, startDate, endDate }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<TimeLine> EndGetEmployeeTimeLine(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<TimeLine>)base.EndInvoke("GetEmployeeTimeLine", new object[0], result);
            }

            public System.IAsyncResult BeginGetEmployeeTimeLineByGroupID(byte[] token, int groupID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetEmployeeTimeLineByGroupID", new object[] { token, groupID, startDate, endDate }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<TimeLine> EndGetEmployeeTimeLineByGroupID(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<TimeLine>)base.EndInvoke("GetEmployeeTimeLineByGroupID", new object[0], result);
            }

            public System.IAsyncResult BeginInsertIregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("InsertIregularEmployees", new object[] { token, Irregulars }, callback, asyncState);
            }

            public Result EndInsertIregularEmployees(System.IAsyncResult result) {
                return (Result)base.EndInvoke("InsertIregularEmployees", new object[0], result);
            }

            public System.IAsyncResult BeginGetIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetIrregularEmployees", new object[] { token, userIDs, startDate, endDate }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<Irregular> EndGetIrregularEmployees(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<Irregular>)base.EndInvoke("GetIrregularEmployees", new object[0], result);
            }

            public System.IAsyncResult BeginDeleteIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("DeleteIrregularEmployees", new object[] { token, userIDs, startDate, endDate }, callback, asyncState);
            }

            public Result EndDeleteIrregularEmployees(System.IAsyncResult result) {
                return (Result)base.EndInvoke("DeleteIrregularEmployees", new object[0], result);
            }

            public System.IAsyncResult BeginInsertIregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<Irregular> Irregulars, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("InsertIregularGroups", new object[] { token, Irregulars }, callback, asyncState);
            }

            public Result EndInsertIregularGroups(System.IAsyncResult result) {
                return (Result)base.EndInvoke("InsertIregularGroups", new object[0], result);
            }

            public System.IAsyncResult BeginGetIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("GetIrregularGroups", new object[] { token, groupIDs, startDate, endDate }, callback, asyncState);
            }

            public System.Collections.ObjectModel.ObservableCollection<Irregular> EndGetIrregularGroups(System.IAsyncResult result) {
                return (System.Collections.ObjectModel.ObservableCollection<Irregular>)base.EndInvoke("GetIrregularGroups", new object[0], result);
            }

            public System.IAsyncResult BeginDeleteIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("DeleteIrregularGroups", new object[] { token, groupIDs, startDate, endDate }, callback, asyncState);
            }

            public Result EndDeleteIrregularGroups(System.IAsyncResult result) {
                return (Result)base.EndInvoke("DeleteIrregularGroups", new object[0], result);
            }

            public System.IAsyncResult BeginUpdateUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.Collections.ObjectModel.ObservableCollection<TempShiftItem> shiftItems, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("UpdateUserTempShiftItems", new object[] { token, userID, startDate, endDate, shiftItems }, callback, asyncState);
            }

            public Result EndUpdateUserTempShiftItems(System.IAsyncResult result) {
                return (Result)base.EndInvoke("UpdateUserTempShiftItems", new object[0], result);
            }

            public System.IAsyncResult BeginDeleteUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
                return base.BeginInvoke("DeleteUserTempShiftItems", new object[] { token, userID, startDate, endDate }, callback, asyncState);
            }

            public Result EndDeleteUserTempShiftItems(System.IAsyncResult result) {
                return (Result)base.EndInvoke("DeleteUserTempShiftItems", new object[0], result);
            }
        }
    }
}
