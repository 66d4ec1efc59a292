namespace Minolin.Time.Silverlight.General.UserServiceReference {
    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService {
        /// <summary>
        /// This is the same completion path as the other operations. The state argument is always
        /// the InvokeAsyncCompletedEventArgs that ClientBase posts, so the cast matches what
        /// ClientBase supplies.
        /// </summary>
        private void OnGetUserLawProfilesCompleted(object state) {
            if ((this.GetUserLawProfilesCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserLawProfilesCompleted(this, new GetUserLawProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        /// <summary>
        /// This overload passes a null userState, so e.UserState in the completed event is null.
        /// Use the longer overload when several calls may be in flight at once.
        /// </summary>
        public void GetUserLawProfilesAsync(byte[] token, int userID) {
            this.GetUserLawProfilesAsync(token, userID, null);
        }
        public void GetUserLawProfilesAsync(byte[] token, int userID, object userState) {
            // The three delegates are created on the first call and reused afterwards, so repeated
            // calls do not allocate new delegates. Each operation has its own fields, so
            // operations never share delegates.
            if ((this.onBeginGetUserLawProfilesDelegate == null)) {
                this.onBeginGetUserLawProfilesDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserLawProfiles);
            }
            if ((this.onEndGetUserLawProfilesDelegate == null)) {
                this.onEndGetUserLawProfilesDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserLawProfiles);
            }
            if ((this.onGetUserLawProfilesCompletedDelegate == null)) {
                this.onGetUserLawProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserLawProfilesCompleted);
            }
            // InvokeAsync calls the begin delegate with the array and later calls the end
            // delegate. It then posts the completed delegate with the results, error, cancel flag
            // and userState.
            base.InvokeAsync(this.onBeginGetUserLawProfilesDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserLawProfilesDelegate, this.onGetUserLawProfilesCompletedDelegate, userState);
        }

        /// <summary>
        /// Advanced hides these members from IntelliSense. Callers are meant to use the Async
        /// method and the Completed event, not the raw Begin/End pair.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetUserProfileLawValues(byte[] token, int userID, System.DateTime startDate, bool isTemporary, System.AsyncCallback callback, object asyncState) {
            // This forwards directly to the channel with the caller's callback and state. No
            // argument checks are made on the client side.
            return base.Channel.BeginGetUserProfileLawValues(token, userID, startDate, isTemporary, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<LawData> UserService.EndGetUserProfileLawValues(System.IAsyncResult result) {
            // Faults and communication errors from the call surface when End is called. Under
            // InvokeAsync they are caught and handed to the completed callback as e.Error instead
            // of being thrown to the caller of the Async method.
            return base.Channel.EndGetUserProfileLawValues(result);
        }

        /// <summary>
        /// The indices read here must match the order of the array built in
        /// GetUserProfileLawValuesAsync: token 0, userID 1, startDate 2, isTemporary 3. If a
        /// parameter is added or the order changes in one place but not the other, the unboxing
        /// casts throw InvalidCastException when the call starts.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserProfileLawValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime startDate = ((System.DateTime)(inValues[2]));
            bool isTemporary = ((bool)(inValues[3]));
            // The Begin/End members are explicit interface implementations, so this is the only
            // way to reach them from inside the class. The cast does not create a new channel; it
            // goes to the forwarding method below.
            return ((UserService)(this)).BeginGetUserProfileLawValues(token, userID, startDate, isTemporary, callback, asyncState);
        }

        /// <summary>
        /// InvokeAsync expects the results as an object array. The single return value is placed at
        /// index 0, and that array becomes e.Results in the completed callback.
        /// </summary>
        private object[] OnEndGetUserProfileLawValues(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<LawData> retVal = ((UserService)(this)).EndGetUserProfileLawValues(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// This runs as the SendOrPostCallback posted through the synchronization context captured
        /// when InvokeAsync was called. Handlers therefore run on that context, which is the UI
        /// thread when the call was started from it.
        /// </summary>
        private void OnGetUserProfileLawValuesCompleted(object state) {
            // With no subscriber the result and any error are simply dropped. Attach the handler
            // before calling the Async method, or the completion is lost.
            if ((this.GetUserProfileLawValuesCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the array from OnEndGetUserProfileLawValues. e.UserState is the
                // object passed to GetUserProfileLawValuesAsync, which lets one handler tell
                // overlapping calls apart.
                this.GetUserProfileLawValuesCompleted(this, new GetUserProfileLawValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetUserProfileLawValuesAsync(byte[] token, int userID, System.DateTime startDate, bool isTemporary) {
            this.GetUserProfileLawValuesAsync(token, userID, startDate, isTemporary, null);
        }

        /// <summary>
        /// Any object may be passed as userState. It is not sent to the service; it only comes back
        /// as e.UserState.
        /// </summary>
        public void GetUserProfileLawValuesAsync(byte[] token, int userID, System.DateTime startDate, bool isTemporary, object userState) {
            if ((this.onBeginGetUserProfileLawValuesDelegate == null)) {
                this.onBeginGetUserProfileLawValuesDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetUserProfileLawValues);
            }
            if ((this.onEndGetUserProfileLawValuesDelegate == null)) {
                this.onEndGetUserProfileLawValuesDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetUserProfileLawValues);
            }
            if ((this.onGetUserProfileLawValuesCompletedDelegate == null)) {
                this.onGetUserProfileLawValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserProfileLawValuesCompleted);
            }
            // This array is what OnBeginGetUserProfileLawValues receives as inValues. Its order is
            // the only link between the public arguments and the service parameters, so keep it in
            // step with the index casts.
            base.InvokeAsync(this.onBeginGetUserProfileLawValuesDelegate, new object[] {
                        token,
                        userID,
                        startDate,
                        isTemporary}, this.onEndGetUserProfileLawValuesDelegate, this.onGetUserProfileLawValuesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginAddUserLawProfile(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUserLawProfile(token, lawProfile, expireDate, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndAddUserLawProfile(System.IAsyncResult result) {
            return base.Channel.EndAddUserLawProfile(result);
        }

        private System.IAsyncResult OnBeginAddUserLawProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            // A null reference passes these casts without error, so a null lawProfile reaches the
            // service call as null.
            LawProfile lawProfile = ((LawProfile)(inValues[1]));
            // A null Nullable<DateTime> boxes to a null reference. Unboxing that back to
            // Nullable<DateTime> gives an empty value rather than throwing, so "no expiry" passes
            // through this step unchanged.
            System.Nullable<System.DateTime> expireDate = ((System.Nullable<System.DateTime>)(inValues[2]));
            int userID = ((int)(inValues[3]));
            return ((UserService)(this)).BeginAddUserLawProfile(token, lawProfile, expireDate, userID, callback, asyncState);
        }

        private object[] OnEndAddUserLawProfile(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndAddUserLawProfile(result);
            return new object[] {
                    retVal};
        }

        private void OnAddUserLawProfileCompleted(object state) {
            if ((this.AddUserLawProfileCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddUserLawProfileCompleted(this, new AddUserLawProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddUserLawProfileAsync(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate, int userID) {
            this.AddUserLawProfileAsync(token, lawProfile, expireDate, userID, null);
        }

        public void AddUserLawProfileAsync(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate, int userID, object userState) {
            if ((this.onBeginAddUserLawProfileDelegate == null)) {
                this.onBeginAddUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginAddUserLawProfile);
            }
            if ((this.onEndAddUserLawProfileDelegate == null)) {
                this.onEndAddUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndAddUserLawProfile);
            }
            if ((this.onAddUserLawProfileCompletedDelegate == null)) {
                this.onAddUserLawProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserLawProfileCompleted);
            }
            // Order: token 0, lawProfile 1, expireDate 2, userID 3. This must stay in step with
            // OnBeginAddUserLawProfile.
            base.InvokeAsync(this.onBeginAddUserLawProfileDelegate, new object[] {
                        token,
                        lawProfile,
                        expireDate,
                        userID}, this.onEndAddUserLawProfileDelegate, this.onAddUserLawProfileCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginEditUserLawProfile(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditUserLawProfile(token, lawProfile, expireDate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndEditUserLawProfile(System.IAsyncResult result) {
            return base.Channel.EndEditUserLawProfile(result);
        }

        /// <summary>
        /// Edit takes no userID, unlike add. The inValues array here has only three entries, and
        /// reading index 3 would throw IndexOutOfRangeException.
        /// </summary>
        private System.IAsyncResult OnBeginEditUserLawProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            LawProfile lawProfile = ((LawProfile)(inValues[1]));
            System.Nullable<System.DateTime> expireDate = ((System.Nullable<System.DateTime>)(inValues[2]));
            return ((UserService)(this)).BeginEditUserLawProfile(token, lawProfile, expireDate, callback, asyncState);
        }

        private object[] OnEndEditUserLawProfile(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndEditUserLawProfile(result);
            return new object[] {
                    retVal};
        }

        private void OnEditUserLawProfileCompleted(object state) {
            if ((this.EditUserLawProfileCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.EditUserLawProfileCompleted(this, new EditUserLawProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void EditUserLawProfileAsync(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate) {
            this.EditUserLawProfileAsync(token, lawProfile, expireDate, null);
        }

        public void EditUserLawProfileAsync(byte[] token, LawProfile lawProfile, System.Nullable<System.DateTime> expireDate, object userState) {
            if ((this.onBeginEditUserLawProfileDelegate == null)) {
                this.onBeginEditUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginEditUserLawProfile);
            }
            if ((this.onEndEditUserLawProfileDelegate == null)) {
                this.onEndEditUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndEditUserLawProfile);
            }
            if ((this.onEditUserLawProfileCompletedDelegate == null)) {
                this.onEditUserLawProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditUserLawProfileCompleted);
            }
            // Three entries: token, lawProfile, expireDate, matching the index casts in
            // OnBeginEditUserLawProfile.
            base.InvokeAsync(this.onBeginEditUserLawProfileDelegate, new object[] {
                        token,
                        lawProfile,
                        expireDate}, this.onEndEditUserLawProfileDelegate, this.onEditUserLawProfileCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveUserLawProfile(byte[] token, UserLawProfile profile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUserLawProfile(token, profile, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndRemoveUserLawProfile(System.IAsyncResult result) {
            return base.Channel.EndRemoveUserLawProfile(result);
        }

        /// <summary>
        /// The whole UserLawProfile object is sent for removal, not an ID. Index 1 must therefore
        /// hold a UserLawProfile, or a null that passes the cast.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveUserLawProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            UserLawProfile profile = ((UserLawProfile)(inValues[1]));
            return ((UserService)(this)).BeginRemoveUserLawProfile(token, profile, callback, asyncState);
        }

        private object[] OnEndRemoveUserLawProfile(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndRemoveUserLawProfile(result);
            return new object[] {
                    retVal};
        }

        private void OnRemoveUserLawProfileCompleted(object state) {
            if ((this.RemoveUserLawProfileCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUserLawProfileCompleted(this, new RemoveUserLawProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RemoveUserLawProfileAsync(byte[] token, UserLawProfile profile) {
            this.RemoveUserLawProfileAsync(token, profile, null);
        }

        public void RemoveUserLawProfileAsync(byte[] token, UserLawProfile profile, object userState) {
            if ((this.onBeginRemoveUserLawProfileDelegate == null)) {
                this.onBeginRemoveUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveUserLawProfile);
            }
            if ((this.onEndRemoveUserLawProfileDelegate == null)) {
                this.onEndRemoveUserLawProfileDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveUserLawProfile);
            }
            if ((this.onRemoveUserLawProfileCompletedDelegate == null)) {
                this.onRemoveUserLawProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserLawProfileCompleted);
            }
            // Order: token 0, profile 1.
            base.InvokeAsync(this.onBeginRemoveUserLawProfileDelegate, new object[] {
                        token,
                        profile}, this.onEndRemoveUserLawProfileDelegate, this.onRemoveUserLawProfileCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginChangeUserOrganization(byte[] token, int workGroupID, int officeID, int positionID, System.DateTime expireDate, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeUserOrganization(token, workGroupID, officeID, positionID, expireDate, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndChangeUserOrganization(System.IAsyncResult result) {
            return base.Channel.EndChangeUserOrganization(result);
        }

        private System.IAsyncResult OnBeginChangeUserOrganization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            int officeID = ((int)(inValues[2]));
            int positionID = ((int)(inValues[3]));
            // expireDate is a plain DateTime here, unlike the nullable expiry in Add and Edit.
            // Unboxing needs a non-null boxed DateTime, and the typed public signature guarantees
            // that.
            System.DateTime expireDate = ((System.DateTime)(inValues[4]));
            int userID = ((int)(inValues[5]));
            return ((UserService)(this)).BeginChangeUserOrganization(token, workGroupID, officeID, positionID, expireDate, userID, callback, asyncState);
        }

        private object[] OnEndChangeUserOrganization(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndChangeUserOrganization(result);
            return new object[] {
                    retVal};
        }

        private void OnChangeUserOrganizationCompleted(object state) {
            if ((this.ChangeUserOrganizationCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeUserOrganizationCompleted(this, new ChangeUserOrganizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ChangeUserOrganizationAsync(byte[] token, int workGroupID, int officeID, int positionID, System.DateTime expireDate, int userID) {
            this.ChangeUserOrganizationAsync(token, workGroupID, officeID, positionID, expireDate, userID, null);
        }

        public void ChangeUserOrganizationAsync(byte[] token, int workGroupID, int officeID, int positionID, System.DateTime expireDate, int userID, object userState) {
            if ((this.onBeginChangeUserOrganizationDelegate == null)) {
                this.onBeginChangeUserOrganizationDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginChangeUserOrganization);
            }
            if ((this.onEndChangeUserOrganizationDelegate == null)) {
                this.onEndChangeUserOrganizationDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndChangeUserOrganization);
            }
            if ((this.onChangeUserOrganizationCompletedDelegate == null)) {
                this.onChangeUserOrganizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeUserOrganizationCompleted);
            }
            // workGroupID, officeID and positionID are all int. Swapping two of them here or in
            // OnBeginChangeUserOrganization still compiles and still unboxes, and would send the
            // IDs to the wrong service parameters without any error.
            base.InvokeAsync(this.onBeginChangeUserOrganizationDelegate, new object[] {
                        token,
                        workGroupID,
                        officeID,
                        positionID,
                        expireDate,
                        userID}, this.onEndChangeUserOrganizationDelegate, this.onChangeUserOrganizationCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginGetOperatorTargets(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatorTargets(token, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<int> UserService.EndGetOperatorTargets(System.IAsyncResult result) {
            return base.Channel.EndGetOperatorTargets(result);
        }

        /// <summary>
        /// Order: token 0, userID 1. This must stay in step with the array in
        /// GetOperatorTargetsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetOperatorTargets(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginGetOperatorTargets(token, userID, callback, asyncState);
        }

        /// <summary>
        /// The result is a collection of int IDs. It may be null if the service returns none,
        /// because nothing here replaces it.
        /// </summary>
        private object[] OnEndGetOperatorTargets(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<int> retVal = ((UserService)(this)).EndGetOperatorTargets(result);
            return new object[] {
                    retVal};
        }

        private void OnGetOperatorTargetsCompleted(object state) {
            if ((this.GetOperatorTargetsCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOperatorTargetsCompleted(this, new GetOperatorTargetsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetOperatorTargetsAsync(byte[] token, int userID) {
            this.GetOperatorTargetsAsync(token, userID, null);
        }

        public void GetOperatorTargetsAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetOperatorTargetsDelegate == null)) {
                this.onBeginGetOperatorTargetsDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginGetOperatorTargets);
            }
            if ((this.onEndGetOperatorTargetsDelegate == null)) {
                this.onEndGetOperatorTargetsDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndGetOperatorTargets);
            }
            if ((this.onGetOperatorTargetsCompletedDelegate == null)) {
                this.onGetOperatorTargetsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOperatorTargetsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOperatorTargetsDelegate, new object[] {
                        token,
                        userID}, this.onEndGetOperatorTargetsDelegate, this.onGetOperatorTargetsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginUpdateUserRoleAndAccessTemplate(byte[] token, int userID, byte roleID, int accessTemplateID, System.Collections.ObjectModel.ObservableCollection<int> targetIDs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateUserRoleAndAccessTemplate(token, userID, roleID, accessTemplateID, targetIDs, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndUpdateUserRoleAndAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndUpdateUserRoleAndAccessTemplate(result);
        }

        private System.IAsyncResult OnBeginUpdateUserRoleAndAccessTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            // Unboxing needs the exact boxed type. This works only because the array is built from
            // a byte-typed parameter. Boxing an int at that position would make this cast throw
            // even for small values.
            byte roleID = ((byte)(inValues[2]));
            int accessTemplateID = ((int)(inValues[3]));
            // The collection reference itself is passed on, not a copy. The same instance is
            // handed from the Async call through to the channel call.
            System.Collections.ObjectModel.ObservableCollection<int> targetIDs = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[4]));
            return ((UserService)(this)).BeginUpdateUserRoleAndAccessTemplate(token, userID, roleID, accessTemplateID, targetIDs, callback, asyncState);
        }

        private object[] OnEndUpdateUserRoleAndAccessTemplate(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndUpdateUserRoleAndAccessTemplate(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdateUserRoleAndAccessTemplateCompleted(object state) {
            if ((this.UpdateUserRoleAndAccessTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateUserRoleAndAccessTemplateCompleted(this, new UpdateUserRoleAndAccessTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateUserRoleAndAccessTemplateAsync(byte[] token, int userID, byte roleID, int accessTemplateID, System.Collections.ObjectModel.ObservableCollection<int> targetIDs) {
            this.UpdateUserRoleAndAccessTemplateAsync(token, userID, roleID, accessTemplateID, targetIDs, null);
        }

        public void UpdateUserRoleAndAccessTemplateAsync(byte[] token, int userID, byte roleID, int accessTemplateID, System.Collections.ObjectModel.ObservableCollection<int> targetIDs, object userState) {
            if ((this.onBeginUpdateUserRoleAndAccessTemplateDelegate == null)) {
                this.onBeginUpdateUserRoleAndAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginUpdateUserRoleAndAccessTemplate);
            }
            if ((this.onEndUpdateUserRoleAndAccessTemplateDelegate == null)) {
                this.onEndUpdateUserRoleAndAccessTemplateDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndUpdateUserRoleAndAccessTemplate);
            }
            if ((this.onUpdateUserRoleAndAccessTemplateCompletedDelegate == null)) {
                this.onUpdateUserRoleAndAccessTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateUserRoleAndAccessTemplateCompleted);
            }
            // Order: token 0, userID 1, roleID 2, accessTemplateID 3, targetIDs 4. roleID must be
            // boxed as a byte for the cast in OnBeginUpdateUserRoleAndAccessTemplate.
            base.InvokeAsync(this.onBeginUpdateUserRoleAndAccessTemplateDelegate, new object[] {
                        token,
                        userID,
                        roleID,
                        accessTemplateID,
                        targetIDs}, this.onEndUpdateUserRoleAndAccessTemplateDelegate, this.onUpdateUserRoleAndAccessTemplateCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginRemoveUserFromDB(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUserFromDB(token, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndRemoveUserFromDB(System.IAsyncResult result) {
            return base.Channel.EndRemoveUserFromDB(result);
        }

        /// <summary>
        /// Order: token 0, userID 1, matching the array in RemoveUserFromDBAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveUserFromDB(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((UserService)(this)).BeginRemoveUserFromDB(token, userID, callback, asyncState);
        }

        private object[] OnEndRemoveUserFromDB(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndRemoveUserFromDB(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Whether the removal succeeded reaches the caller only through this event, either as
        /// e.Error or as the Result in e.Results.
        /// </summary>
        private void OnRemoveUserFromDBCompleted(object state) {
            if ((this.RemoveUserFromDBCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUserFromDBCompleted(this, new RemoveUserFromDBCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RemoveUserFromDBAsync(byte[] token, int userID) {
            this.RemoveUserFromDBAsync(token, userID, null);
        }

        public void RemoveUserFromDBAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginRemoveUserFromDBDelegate == null)) {
                this.onBeginRemoveUserFromDBDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginRemoveUserFromDB);
            }
            if ((this.onEndRemoveUserFromDBDelegate == null)) {
                this.onEndRemoveUserFromDBDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndRemoveUserFromDB);
            }
            if ((this.onRemoveUserFromDBCompletedDelegate == null)) {
                this.onRemoveUserFromDBCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserFromDBCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveUserFromDBDelegate, new object[] {
                        token,
                        userID}, this.onEndRemoveUserFromDBDelegate, this.onRemoveUserFromDBCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult UserService.BeginImportUsersBaseInfos(byte[] token, System.Collections.ObjectModel.ObservableCollection<UserBaseInfo> infos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportUsersBaseInfos(token, infos, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result UserService.EndImportUsersBaseInfos(System.IAsyncResult result) {
            return base.Channel.EndImportUsersBaseInfos(result);
        }

        /// <summary>
        /// The whole collection goes to the service in one call, so one failure is reported once
        /// through e.Error for the batch.
        /// </summary>
        private System.IAsyncResult OnBeginImportUsersBaseInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<UserBaseInfo> infos = ((System.Collections.ObjectModel.ObservableCollection<UserBaseInfo>)(inValues[1]));
            return ((UserService)(this)).BeginImportUsersBaseInfos(token, infos, callback, asyncState);
        }

        private object[] OnEndImportUsersBaseInfos(System.IAsyncResult result) {
            Result retVal = ((UserService)(this)).EndImportUsersBaseInfos(result);
            return new object[] {
                    retVal};
        }

        private void OnImportUsersBaseInfosCompleted(object state) {
            if ((this.ImportUsersBaseInfosCompleted != null)) {
                System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<UserService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportUsersBaseInfosCompleted(this, new ImportUsersBaseInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ImportUsersBaseInfosAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<UserBaseInfo> infos) {
            this.ImportUsersBaseInfosAsync(token, infos, null);
        }

        public void ImportUsersBaseInfosAsync(byte[] token, System.Collections.ObjectModel.ObservableCollection<UserBaseInfo> infos, object userState) {
            if ((this.onBeginImportUsersBaseInfosDelegate == null)) {
                this.onBeginImportUsersBaseInfosDelegate = new System.ServiceModel.ClientBase<UserService>.BeginOperationDelegate(this.OnBeginImportUsersBaseInfos);
            }
            if ((this.onEndImportUsersBaseInfosDelegate == null)) {
                this.onEndImportUsersBaseInfosDelegate = new System.ServiceModel.ClientBase<UserService>.EndOperationDelegate(this.OnEndImportUsersBaseInfos);
            }
            if ((this.onImportUsersBaseInfosCompletedDelegate == null)) {
                this.onImportUsersBaseInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportUsersBaseInfosCompleted);
            }
            // Order: token 0, infos 1. This must stay in step with OnBeginImportUsersBaseInfos.
            base.InvokeAsync(this.onBeginImportUsersBaseInfosDelegate, new object[] {
                        token,
                        infos}, this.onEndImportUsersBaseInfosDelegate, this.onImportUsersBaseInfosCompletedDelegate, userState);
        }
    }
}
