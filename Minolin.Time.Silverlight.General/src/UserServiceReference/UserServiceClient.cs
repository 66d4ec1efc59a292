namespace Minolin.Time.Silverlight.General.UserServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetAccessTemplateInfosDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetAccessTemplateInfosDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccessTemplateInfosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onAddAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onEditAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserAccessProfileDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserAccessProfileDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserAccessProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetAuthorizedAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetAuthorizedAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onGetAuthorizedAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetAccessTemplateUserCountsDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetAccessTemplateUserCountsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccessTemplateUserCountsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetAccessesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetAccessesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccessesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginSignInDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndSignInDelegate;
        
        private System.Threading.SendOrPostCallback onSignInCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserSummariesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserSummariesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserSummariesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserProfileDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserProfileDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserCardexDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserCardexDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCardexCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserInfoByUserIDDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserInfoByUserIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserInfoByUserIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserInfoByPersonelCodeDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserInfoByPersonelCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserInfoByPersonelCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginUpdateStatusDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndUpdateStatusDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditUserDeletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditUserDeletedDelegate;
        
        private System.Threading.SendOrPostCallback onEditUserDeletedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserProfileLawDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserProfileLawDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserProfileLawCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddUserDelegate;
        
        private System.Threading.SendOrPostCallback onAddUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditUserDelegate;
        
        private System.Threading.SendOrPostCallback onEditUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveUserDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRecoverUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRecoverUserDelegate;
        
        private System.Threading.SendOrPostCallback onRecoverUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAdvanceSearchUserDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAdvanceSearchUserDelegate;
        
        private System.Threading.SendOrPostCallback onAdvanceSearchUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUsersByWorkGroupIDDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUsersByWorkGroupIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersByWorkGroupIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetOperatorCountDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetOperatorCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetOperatorCountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetOperatorInfosByRoleIDDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetOperatorInfosByRoleIDDelegate;
        
        private System.Threading.SendOrPostCallback onGetOperatorInfosByRoleIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUsersByWorkGroupIDsDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUsersByWorkGroupIDsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersByWorkGroupIDsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginUpdatePasswordDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndUpdatePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onUpdatePasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginResetPasswordDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndResetPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onResetPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserByPersonelCodeDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserByPersonelCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserByPersonelCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserEmploymentHistoriesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserEmploymentHistoriesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserEmploymentHistoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddEmploymentHistoryDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddEmploymentHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onAddEmploymentHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddEmploymentHistoriesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddEmploymentHistoriesDelegate;
        
        private System.Threading.SendOrPostCallback onAddEmploymentHistoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditEmploymentHistoryDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditEmploymentHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onEditEmploymentHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveEmploymentHistoryDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveEmploymentHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveEmploymentHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditEmploymentHistoryExpireDateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditEmploymentHistoryExpireDateDelegate;
        
        private System.Threading.SendOrPostCallback onEditEmploymentHistoryExpireDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserEmploymentsDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserEmploymentsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserEmploymentsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserWorkGroupsDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserWorkGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserWorkGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddUserWorkGroupDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddUserWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onAddUserWorkGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditUserWorkGroupDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditUserWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onEditUserWorkGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveUserWorkGroupDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveUserWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUserWorkGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserLawProfilesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserLawProfilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserLawProfilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserProfileLawValuesDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserProfileLawValuesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserProfileLawValuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginAddUserLawProfileDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndAddUserLawProfileDelegate;
        
        private System.Threading.SendOrPostCallback onAddUserLawProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginEditUserLawProfileDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndEditUserLawProfileDelegate;
        
        private System.Threading.SendOrPostCallback onEditUserLawProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveUserLawProfileDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveUserLawProfileDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUserLawProfileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginChangeUserOrganizationDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndChangeUserOrganizationDelegate;
        
        private System.Threading.SendOrPostCallback onChangeUserOrganizationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetOperatorTargetsDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetOperatorTargetsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOperatorTargetsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginUpdateUserRoleAndAccessTemplateDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndUpdateUserRoleAndAccessTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateUserRoleAndAccessTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginRemoveUserFromDBDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndRemoveUserFromDBDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUserFromDBCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginImportUsersBaseInfosDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndImportUsersBaseInfosDelegate;
        
        private System.Threading.SendOrPostCallback onImportUsersBaseInfosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserSummaryDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserSummaryDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserSummaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginGetUserIdentityDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndGetUserIdentityDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserIdentityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<UserService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public UserServiceClient() {
        }
        
        public UserServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an" +
                            " HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetAccessTemplateInfosCompletedEventArgs> GetAccessTemplateInfosCompleted;
        
        public event System.EventHandler<RemoveAccessTemplateCompletedEventArgs> RemoveAccessTemplateCompleted;
        
        public event System.EventHandler<AddAccessTemplateCompletedEventArgs> AddAccessTemplateCompleted;
        
        public event System.EventHandler<EditAccessTemplateCompletedEventArgs> EditAccessTemplateCompleted;
        
        public event System.EventHandler<GetUserAccessProfileCompletedEventArgs> GetUserAccessProfileCompleted;
        
        public event System.EventHandler<GetAuthorizedAccessTemplateCompletedEventArgs> GetAuthorizedAccessTemplateCompleted;
        
        public event System.EventHandler<GetAccessTemplateUserCountsCompletedEventArgs> GetAccessTemplateUserCountsCompleted;
        
        public event System.EventHandler<GetAccessesCompletedEventArgs> GetAccessesCompleted;
        
        public event System.EventHandler<GetAccessTemplateCompletedEventArgs> GetAccessTemplateCompleted;
        
        public event System.EventHandler<SignInCompletedEventArgs> SignInCompleted;
        
        public event System.EventHandler<GetUserSummariesCompletedEventArgs> GetUserSummariesCompleted;
        
        public event System.EventHandler<GetUserProfileCompletedEventArgs> GetUserProfileCompleted;
        
        public event System.EventHandler<GetUserCardexCompletedEventArgs> GetUserCardexCompleted;
        
        public event System.EventHandler<GetUserInfoByUserIDCompletedEventArgs> GetUserInfoByUserIDCompleted;
        
        public event System.EventHandler<GetUserInfoByPersonelCodeCompletedEventArgs> GetUserInfoByPersonelCodeCompleted;
        
        public event System.EventHandler<UpdateStatusCompletedEventArgs> UpdateStatusCompleted;
        
        public event System.EventHandler<EditUserDeletedCompletedEventArgs> EditUserDeletedCompleted;
        
        public event System.EventHandler<GetUserCompletedEventArgs> GetUserCompleted;
        
        public event System.EventHandler<GetUserProfileLawCompletedEventArgs> GetUserProfileLawCompleted;
        
        public event System.EventHandler<AddUserCompletedEventArgs> AddUserCompleted;
        
        public event System.EventHandler<EditUserCompletedEventArgs> EditUserCompleted;
        
        public event System.EventHandler<RemoveUserCompletedEventArgs> RemoveUserCompleted;
        
        public event System.EventHandler<RecoverUserCompletedEventArgs> RecoverUserCompleted;
        
        public event System.EventHandler<AdvanceSearchUserCompletedEventArgs> AdvanceSearchUserCompleted;
        
        public event System.EventHandler<GetUsersByWorkGroupIDCompletedEventArgs> GetUsersByWorkGroupIDCompleted;
        
        public event System.EventHandler<GetOperatorCountCompletedEventArgs> GetOperatorCountCompleted;
        
        public event System.EventHandler<GetOperatorInfosByRoleIDCompletedEventArgs> GetOperatorInfosByRoleIDCompleted;
        
        public event System.EventHandler<GetUsersByWorkGroupIDsCompletedEventArgs> GetUsersByWorkGroupIDsCompleted;
        
        public event System.EventHandler<UpdatePasswordCompletedEventArgs> UpdatePasswordCompleted;
        
        public event System.EventHandler<ResetPasswordCompletedEventArgs> ResetPasswordCompleted;
        
        public event System.EventHandler<GetUserByPersonelCodeCompletedEventArgs> GetUserByPersonelCodeCompleted;
        
        public event System.EventHandler<GetUserEmploymentHistoriesCompletedEventArgs> GetUserEmploymentHistoriesCompleted;
        
        public event System.EventHandler<AddEmploymentHistoryCompletedEventArgs> AddEmploymentHistoryCompleted;
        
        public event System.EventHandler<AddEmploymentHistoriesCompletedEventArgs> AddEmploymentHistoriesCompleted;
        
        public event System.EventHandler<EditEmploymentHistoryCompletedEventArgs> EditEmploymentHistoryCompleted;
        
        public event System.EventHandler<RemoveEmploymentHistoryCompletedEventArgs> RemoveEmploymentHistoryCompleted;
        
        public event System.EventHandler<EditEmploymentHistoryExpireDateCompletedEventArgs> EditEmploymentHistoryExpireDateCompleted;
        
        public event System.EventHandler<GetUserEmploymentsCompletedEventArgs> GetUserEmploymentsCompleted;
        
        public event System.EventHandler<GetUserWorkGroupsCompletedEventArgs> GetUserWorkGroupsCompleted;
        
        public event System.EventHandler<AddUserWorkGroupCompletedEventArgs> AddUserWorkGroupCompleted;
        
        public event System.EventHandler<EditUserWorkGroupCompletedEventArgs> EditUserWorkGroupCompleted;
        
        public event System.EventHandler<RemoveUserWorkGroupCompletedEventArgs> RemoveUserWorkGroupCompleted;
        
        public event System.EventHandler<GetUserLawProfilesCompletedEventArgs> GetUserLawProfilesCompleted;
        
        public event System.EventHandler<GetUserProfileLawValuesCompletedEventArgs> GetUserProfileLawValuesCompleted;
        
        public event System.EventHandler<AddUserLawProfileCompletedEventArgs> AddUserLawProfileCompleted;
        
        public event System.EventHandler<EditUserLawProfileCompletedEventArgs> EditUserLawProfileCompleted;
        
        public event System.EventHandler<RemoveUserLawProfileCompletedEventArgs> RemoveUserLawProfileCompleted;
        
        public event System.EventHandler<ChangeUserOrganizationCompletedEventArgs> ChangeUserOrganizationCompleted;
        
        public event System.EventHandler<GetOperatorTargetsCompletedEventArgs> GetOperatorTargetsCompleted;
        
        public event System.EventHandler<UpdateUserRoleAndAccessTemplateCompletedEventArgs> UpdateUserRoleAndAccessTemplateCompleted;
        
        public event System.EventHandler<RemoveUserFromDBCompletedEventArgs> RemoveUserFromDBCompleted;
        
        public event System.EventHandler<ImportUsersBaseInfosCompletedEventArgs> ImportUsersBaseInfosCompleted;
        
        public event System.EventHandler<GetUserSummaryCompletedEventArgs> GetUserSummaryCompleted;
        
        public event System.EventHandler<GetUserIdentityCompletedEventArgs> GetUserIdentityCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetAccessTemplateInfos(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccessTemplateInfos(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> UserService.EndGetAccessTemplateInfos(System.IAsyncResult result) {
            return base.Channel.EndGetAccessTemplateInfos(result);
        }
        
        private System.IAsyncResult OnBeginGetAccessTemplateInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((UserService)(this)).BeginGetAccessTemplateInfos(token, callback, asyncState);
        }
        
        private object[] OnEndGetAccessTemplateInfos(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<AccessTemplateInfo> retVal = ((UserService)(this)).EndGetAccessTemplateInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAccessTemplateInfosCompleted(object state) {
            if ((this.GetAccessTemplateInfosCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAccessTemplateInfosCompleted(this, new GetAccessTemplateInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAccessTemplateInfosAsync(byte[] token) {
            this.GetAccessTemplateInfosAsync(token, null);
        }
        
        public void GetAccessTemplateInfosAsync(byte[] token, object userState) {
            if ((this.onBeginGetAccessTemplateInfosDelegate == null)) {
                this.onBeginGetAccessTemplateInfosDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetAccessTemplateInfos);
            }
            if ((this.onEndGetAccessTemplateInfosDelegate == null)) {
                this.onEndGetAccessTemplateInfosDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetAccessTemplateInfos);
            }
            if ((this.onGetAccessTemplateInfosCompletedDelegate == null)) {
                this.onGetAccessTemplateInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccessTemplateInfosCompleted);
            }
            base.InvokeAsync(this.onBeginGetAccessTemplateInfosDelegate, new object[] {
                        token}, this.onEndGetAccessTemplateInfosDelegate, this.onGetAccessTemplateInfosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveAccessTemplate(byte[] token, int templateID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAccessTemplate(token, templateID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndRemoveAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndRemoveAccessTemplate(result);
        }

        private System.IAsyncResult OnBeginRemoveAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int templateID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginRemoveAccessTemplate(token, templateID, callback, asyncState);
        }

        private object[] OnEndRemoveAccessTemplate(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndRemoveAccessTemplate(result);
            return new object[] {
                    retVal};
        }

        private void OnRemoveAccessTemplateCompleted(object state) {
            if ((this.RemoveAccessTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveAccessTemplateCompleted(this, new RemoveAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAccessTemplateAsync(byte[] token, int templateID) {
            this.RemoveAccessTemplateAsync(token, templateID, null);
        }
    }
}
