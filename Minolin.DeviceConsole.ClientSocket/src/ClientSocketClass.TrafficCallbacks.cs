/*
 * Exposes remote operations as a client class. The operations cover traffic log queries and
 * removal, password change and reset, log clearing, device extra commands, traffic type mappings,
 * identification and traffic types, group hierarchy, callback registrations and operators. Each
 * operation comes in several forms, and all of them go through base.Channel: a blocking call that
 * returns the Result and writes back any out or ref values, a Begin/End pair forwarded to the
 * channel, and an Async form that hands InvokeAsync a begin delegate, an end delegate, a
 * completion event, a user state and an object array of arguments. The begin delegate reads that
 * array back by position, and the end delegate returns the Result first, followed by any output
 * values.
 */
namespace Minolin.DeviceConsole.ClientSocket {
    /// <summary>
    /// Client base
    /// </summary>
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket {
        
        /// <summary>
        /// Blocks until the channel replies. trafficLogs, totalLogs and IsLastPage are all filled
        /// from that same reply, alongside the returned Result. pageNumber is forwarded unchanged,
        /// so which page it selects is decided by the channel, not here.
        /// </summary>
        public Result GetTrafficLogs(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool onlyNonTransferredTraffic, System.Nullable<bool> isValid, int pageNumber, out System.Collections.Generic.List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage) {
            return base.Channel.GetTrafficLogs(token, deviceID, employeeCode, startDate, endDate, onlyNonTransferredTraffic, isValid, pageNumber, out trafficLogs, out totalLogs, out IsLastPage);
        }
        
        /// <summary>
        /// The eight arguments go into the trailing object array in parameter order, and the begin
        /// lambda reads them back by index 0 to 7. Adding or reordering a parameter means changing
        /// both the array and every index. Value types are boxed. The plain casts on a[5] and a[7]
        /// need a bool and an int there. A null deviceID or startDate boxes to null and casts back
        /// to a null Nullable instead of throwing.
        /// </summary>
        public void GetTrafficLogsAsync(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool onlyNonTransferredTraffic, System.Nullable<bool> isValid, int pageNumber, object userState) {
            // The lambda's b and c are the callback and state that InvokeAsync supplies. They are
            // handed straight to BeginGetTrafficLogs after the unpacked arguments.
            base.InvokeAsync<GetTrafficLogsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetTrafficLogs((byte[]) a[0], (System.Nullable<int>) a[1], (System.Nullable<long>) a[2], (System.Nullable<System.DateTime>) a[3], (System.Nullable<System.DateTime>) a[4], ((bool) (a[5])), (System.Nullable<bool>) a[6], ((int) (a[7])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        // These locals exist only to receive the End call's out values. The array
                        // built below puts the Result at index 0, then the list, the total and the
                        // last-page flag at 1 to 3.
                        System.Collections.Generic.List<Traffic> a;
                        int b;
                        bool c;
                        Result p = base.Channel.EndGetTrafficLogs(out a, out b, out c, n);
                        return new object[] {
                                p,
                                a,
                                b,
                                c};
                    }), this.GetTrafficLogsCompleted, userState, new object[] {
                        token,
                        deviceID,
                        employeeCode,
                        startDate,
                        endDate,
                        onlyNonTransferredTraffic,
                        isValid,
                        pageNumber});
        }

        /// <summary>
        /// Delegates with a null userState. Every call started through this overload therefore
        /// carries the same null state.
        /// </summary>
        public void GetTrafficLogsAsync(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool onlyNonTransferredTraffic, System.Nullable<bool> isValid, int pageNumber) {
            GetTrafficLogsAsync(token, deviceID, employeeCode, startDate, endDate, onlyNonTransferredTraffic, isValid, pageNumber, null);
        }
        
        /// <summary>
        /// Starts the channel's asynchronous call directly, with no event involved. The caller owns
        /// the returned IAsyncResult and must pass it to EndGetTrafficLogs to collect the reply.
        /// </summary>
        public System.IAsyncResult BeginGetTrafficLogs(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool onlyNonTransferredTraffic, System.Nullable<bool> isValid, int pageNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficLogs(token, deviceID, employeeCode, startDate, endDate, onlyNonTransferredTraffic, isValid, pageNumber, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from the matching BeginGetTrafficLogs. The out values come before
        /// that parameter, following the channel's End signature.
        /// </summary>
        public Result EndGetTrafficLogs(out System.Collections.Generic.List<Traffic> trafficLogs, out int totalLogs, out bool isLastPage, System.IAsyncResult result) {
            return base.Channel.EndGetTrafficLogs(out trafficLogs, out totalLogs, out isLastPage, result);
        }
        
        /// <summary>
        /// RemoveTrafficLogsAsync reads this event's current delegate at the moment it starts. A
        /// handler added after a call has started is not part of that call's delegate.
        /// </summary>
        public event System.EventHandler<RemoveTrafficLogsCompletedEventArgs> RemoveTrafficLogsCompleted;
        
        /// <summary>
        /// Sends the same device, employee, date range and validity arguments as the log query, but
        /// without paging. Only a Result comes back.
        /// </summary>
        public Result RemoveTrafficLogs(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> from, System.Nullable<System.DateTime> to, System.Nullable<bool> isValid) {
            return base.Channel.RemoveTrafficLogs(token, deviceID, employeeCode, from, to, isValid);
        }
        
        /// <summary>
        /// Six arguments travel in the array and are read back at indexes 0 to 5. isValid at a[5]
        /// is cast to Nullable&lt;bool&gt;, so a null value survives the round trip. The end
        /// delegate returns a one-element array holding only the Result.
        /// </summary>
        public void RemoveTrafficLogsAsync(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> from, System.Nullable<System.DateTime> to, System.Nullable<bool> isValid, object userState) {
            base.InvokeAsync<RemoveTrafficLogsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginRemoveTrafficLogs((byte[]) a[0], (System.Nullable<int>) a[1], (System.Nullable<long>) a[2], (System.Nullable<System.DateTime>) a[3], (System.Nullable<System.DateTime>) a[4], (System.Nullable<bool>) a[5], b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        Result a = base.Channel.EndRemoveTrafficLogs(n);
                        return new object[] {
                                a};
                    }), this.RemoveTrafficLogsCompleted, userState, new object[] {
                        token,
                        deviceID,
                        employeeCode,
                        from,
                        to,
                        isValid});
        }
        
        /// <summary>
        /// Forwards straight to the channel. Pair it with EndRemoveTrafficLogs using the returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginRemoveTrafficLogs(byte[] token, System.Nullable<int> deviceID, System.Nullable<long> employeeCode, System.Nullable<System.DateTime> from, System.Nullable<System.DateTime> to, System.Nullable<bool> isValid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveTrafficLogs(token, deviceID, employeeCode, from, to, isValid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of the call started by BeginRemoveTrafficLogs.
        /// </summary>
        public Result EndRemoveTrafficLogs(System.IAsyncResult result) {
            return base.Channel.EndRemoveTrafficLogs(result);
        }
        
        /// <summary>
        /// Read by ChangePasswordAsync when the call starts, the same as the other completion
        /// events in this class.
        /// </summary>
        public event System.EventHandler<ChangePasswordCompletedEventArgs> ChangePasswordCompleted;
        
        /// <summary>
        /// Both passwords and the timestamp bytes are forwarded to the channel unchanged. Nothing
        /// is checked or transformed on this side.
        /// </summary>
        public Result ChangePassword(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp) {
            return base.Channel.ChangePassword(token, operatorID, oldPassword, newPassword, timestamp);
        }
        
        /// <summary>
        /// operatorID is the only value type here and is unboxed with a plain int cast at a[1]. The
        /// two password strings sit at a[2] and a[3], and both are cast to string. Swapping them in
        /// the array would compile and run while sending them in the wrong roles. Unlike
        /// ResetPassword, this operation has no overload without userState.
        /// </summary>
        public void ChangePasswordAsync(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp, object userState) {
            base.InvokeAsync<ChangePasswordCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginChangePassword((byte[]) a[0], ((int) (a[1])), ((string) (a[2])), ((string) (a[3])), ((byte[]) (a[4])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        Result a = base.Channel.EndChangePassword(n);
                        return new object[] {
                                a};
                    }), this.ChangePasswordCompleted, userState, new object[] {
                        token,
                        operatorID,
                        oldPassword,
                        newPassword,
                        timestamp});
        }
        
        /// <summary>
        /// Begin half of ChangePassword. Same argument order as the blocking call, plus callback
        /// and state.
        /// </summary>
        public System.IAsyncResult BeginChangePassword(byte[] token, int operatorID, string oldPassword, string newPassword, byte[] timestamp, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(token, operatorID, oldPassword, newPassword, timestamp, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginChangePassword call and returns only its Result.
        /// </summary>
        public Result EndChangePassword(System.IAsyncResult result) {
            return base.Channel.EndChangePassword(result);
        }
        
        /// <summary>
        /// Completion event handed to InvokeAsync by ResetPasswordAsync.
        /// </summary>
        public event System.EventHandler<ResetPasswordCompletedEventArgs> ResetPasswordCompleted;
        
        /// <summary>
        /// Takes no password value. Only the operator and the timestamp bytes are sent.
        /// </summary>
        public Result ResetPassword(byte[] token, int operatorID, byte[] timestamp) {
            return base.Channel.ResetPassword(token, operatorID, timestamp);
        }
        
        /// <summary>
        /// Three arguments are packed and read back at a[0] to a[2]. The two byte arrays are told
        /// apart only by position.
        /// </summary>
        public void ResetPasswordAsync(byte[] token, int operatorID, byte[] timestamp, object userState) {
            base.InvokeAsync<ResetPasswordCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginResetPassword((byte[]) a[0], ((int) (a[1])), ((byte[]) (a[2])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        Result a = base.Channel.EndResetPassword(n);
                        return new object[] {
                                a};
                    }), this.ResetPasswordCompleted, userState, new object[] {
                        token,
                        operatorID,
                        timestamp});
        }

        /// <summary>
        /// Same as the four-argument overload with a null userState.
        /// </summary>
        public void ResetPasswordAsync(byte[] token, int operatorID, byte[] timestamp) {
            ResetPasswordAsync(token, operatorID, timestamp, null);
        }
        
        /// <summary>
        /// Forwards to the channel's Begin call. The returned IAsyncResult is the one
        /// EndResetPassword expects.
        /// </summary>
        public System.IAsyncResult BeginResetPassword(byte[] token, int operatorID, byte[] timestamp, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetPassword(token, operatorID, timestamp, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a reset started with BeginResetPassword.
        /// </summary>
        public Result EndResetPassword(System.IAsyncResult result) {
            return base.Channel.EndResetPassword(result);
        }
        
        /// <summary>
        /// Completion event for ClearLogsAsync.
        /// </summary>
        public event System.EventHandler<ClearLogsCompletedEventArgs> ClearLogsCompleted;
        
        /// <summary>
        /// deviceID is a plain int here, so a device must always be named. This differs from
        /// RemoveTrafficLogs, where it may be null.
        /// </summary>
        public Result ClearLogs(byte[] token, int deviceID) {
            return base.Channel.ClearLogs(token, deviceID);
        }
        
        /// <summary>
        /// Only the token and the device travel in the array. a[1] is unboxed with a plain int
        /// cast, which would throw if that slot held null.
        /// </summary>
        public void ClearLogsAsync(byte[] token, int deviceID, object userState) {
            base.InvokeAsync<ClearLogsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginClearLogs((byte[]) a[0], ((int) (a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        Result a = base.Channel.EndClearLogs(n);
                        return new object[] {
                                a};
                    }), this.ClearLogsCompleted, userState, new object[] {
                        token,
                        deviceID});
        }
        
        /// <summary>
        /// Begin half of ClearLogs.
        /// </summary>
        public System.IAsyncResult BeginClearLogs(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClearLogs(token, deviceID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result of a ClearLogs started through BeginClearLogs.
        /// </summary>
        public Result EndClearLogs(System.IAsyncResult result) {
            return base.Channel.EndClearLogs(result);
        }
        
        /// <summary>
        /// ExecuteDeviceExtraCommandsAsync passes this event with a wrapped state, not the caller's
        /// raw state.
        /// </summary>
        public event System.EventHandler<ExecuteDeviceExtraCommandsCompletedEventArgs> ExecuteDeviceExtraCommandsCompleted;
        
        /// <summary>
        /// The command is chosen by name, and inputData is forwarded unchanged. The channel's reply
        /// text comes back through outputDate.
        /// </summary>
        public Result ExecuteDeviceExtraCommands(byte[] token, int deviceID, string name, string inputData, out string outputDate) {
            return base.Channel.ExecuteDeviceExtraCommands(token, deviceID, name, inputData, out outputDate);
        }
        
        /// <summary>
        /// The state given to InvokeAsync is a Tuple&lt;object, string, int&gt; built from
        /// userState, name and deviceID, not userState itself. Whoever receives the state gets the
        /// command name and device alongside the caller's value in Item1. Any code expecting the
        /// raw userState has to unpack the tuple.
        /// </summary>
        public void ExecuteDeviceExtraCommandsAsync(byte[] token, int deviceID, string name, string inputData, object userState) {
            base.InvokeAsync<ExecuteDeviceExtraCommandsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginExecuteDeviceExtraCommands((byte[]) a[0], ((int) (a[1])), ((string) (a[2])), ((string) (a[3])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        string a;
                        // The End call writes the string through its out parameter before
                        // returning the Result. The array still lists the Result first and the
                        // string second.
                        Result b = base.Channel.EndExecuteDeviceExtraCommands(out a, n);
                        return new object[] {
                                b,
                                a};
                    }), this.ExecuteDeviceExtraCommandsCompleted, ((object) (System.Tuple.Create(userState, name , deviceID))), new object[] {
                        token,
                        deviceID,
                        name,
                        inputData});
        }
        
        /// <summary>
        /// Begin half of the extra command call. The asyncState passed here is forwarded as given,
        /// with no tuple wrapping.
        /// </summary>
        public System.IAsyncResult BeginExecuteDeviceExtraCommands(byte[] token, int deviceID, string name, string inputData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteDeviceExtraCommands(token, deviceID, name, inputData, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginExecuteDeviceExtraCommands and yields the reply text through
        /// outputDate.
        /// </summary>
        public Result EndExecuteDeviceExtraCommands(out string outputDate, System.IAsyncResult result) {
            return base.Channel.EndExecuteDeviceExtraCommands(out outputDate, result);
        }
        
        /// <summary>
        /// Completion event for GetTrafficTypeMappingAsync.
        /// </summary>
        public event System.EventHandler<GetTrafficTypeMappingCompletedEventArgs> GetTrafficTypeMappingCompleted;
        
        /// <summary>
        /// Keyed by deviceTypeID, not by a device. The channel fills mappingTrafficType.
        /// </summary>
        public Result GetTrafficTypeMapping(byte[] token, int deviceTypeID, out System.Collections.Generic.List<TrafficTypeMapping> mappingTrafficType) {
            return base.Channel.GetTrafficTypeMapping(token, deviceTypeID, out mappingTrafficType);
        }
        
        /// <summary>
        /// The end delegate returns the Result at index 0 and the mapping list at index 1.
        /// </summary>
        public void GetTrafficTypeMappingAsync(byte[] token, int deviceTypeID, object userState) {
            base.InvokeAsync<GetTrafficTypeMappingCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetTrafficTypeMapping((byte[]) a[0], ((int) (a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        System.Collections.Generic.List<TrafficTypeMapping> a;
                        Result b = base.Channel.EndGetTrafficTypeMapping(out a, n);
                        return new object[] {
                                b,
                                a};
                    }), this.GetTrafficTypeMappingCompleted, userState, new object[] {
                        token,
                        deviceTypeID});
        }
        
        /// <summary>
        /// Begin half of the mapping query.
        /// </summary>
        public System.IAsyncResult BeginGetTrafficTypeMapping(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrafficTypeMapping(token, deviceTypeID, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Result and writes the mapping list from the finished call.
        /// </summary>
        public Result EndGetTrafficTypeMapping(out System.Collections.Generic.List<TrafficTypeMapping> mappingTrafficType, System.IAsyncResult result) {
            return base.Channel.EndGetTrafficTypeMapping(out mappingTrafficType, result);
        }
        
        /// <summary>
        /// Completion event for SetTrafficTypeMappingAsync.
        /// </summary>
        public event System.EventHandler<SetTrafficTypeMappingCompletedEventArgs> SetTrafficTypeMappingCompleted;
        
        /// <summary>
        /// Sends the original list alongside the new list in one call. Both list references are
        /// forwarded as they are.
        /// </summary>
        public Result SetTrafficTypeMapping(byte[] token, int deviceTypeID, System.Collections.Generic.List<TrafficTypeMapping> orginalMappingTypes, System.Collections.Generic.List<TrafficTypeMapping> newMappingTypes) {
            return base.Channel.SetTrafficTypeMapping(token, deviceTypeID, orginalMappingTypes, newMappingTypes);
        }
        
        /// <summary>
        /// a[2] and a[3] are both cast to List&lt;TrafficTypeMapping&gt;. Swapping them in the
        /// array would still compile and would send the new mappings as the original ones. Only the
        /// Result comes back.
        /// </summary>
        public void SetTrafficTypeMappingAsync(byte[] token, int deviceTypeID, System.Collections.Generic.List<TrafficTypeMapping> orginalMappingTypes, System.Collections.Generic.List<TrafficTypeMapping> newMappingTypes, object userState) {
            base.InvokeAsync<SetTrafficTypeMappingCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginSetTrafficTypeMapping((byte[]) a[0], ((int) (a[1])), ((System.Collections.Generic.List<TrafficTypeMapping>) (a[2])), ((System.Collections.Generic.List<TrafficTypeMapping>) (a[3])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        Result a = base.Channel.EndSetTrafficTypeMapping(n);
                        return new object[] {
                                a};
                    }), this.SetTrafficTypeMappingCompleted, userState, new object[] {
                        token,
                        deviceTypeID,
                        orginalMappingTypes,
                        newMappingTypes});
        }
        
        /// <summary>
        /// Begin half of SetTrafficTypeMapping, with the two lists in the same order as the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BeginSetTrafficTypeMapping(byte[] token, int deviceTypeID, System.Collections.Generic.List<TrafficTypeMapping> orginalMappingTypes, System.Collections.Generic.List<TrafficTypeMapping> newMappingTypes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTrafficTypeMapping(token, deviceTypeID, orginalMappingTypes, newMappingTypes, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginSetTrafficTypeMapping.
        /// </summary>
        public Result EndSetTrafficTypeMapping(System.IAsyncResult result) {
            return base.Channel.EndSetTrafficTypeMapping(result);
        }
        
        /// <summary>
        /// Completion event for GetSupportedIdentificationTypesAsync.
        /// </summary>
        public event System.EventHandler<GetSupportedIdentificationTypesCompletedEventArgs> GetSupportedIdentificationTypesCompleted;
        
        /// <summary>
        /// Looks up by deviceTypeID. The channel fills the types list.
        /// </summary>
        public Result GetSupportedIdentificationTypes(byte[] token, int deviceTypeID, out System.Collections.Generic.List<DeviceIdentificationType> types) {
            return base.Channel.GetSupportedIdentificationTypes(token, deviceTypeID, out types);
        }
        
        /// <summary>
        /// Follows the same shape as the mapping query: the token and deviceTypeID go in, and the
        /// Result and list come back at indexes 0 and 1.
        /// </summary>
        public void GetSupportedIdentificationTypesAsync(byte[] token, int deviceTypeID, object userState) {
            base.InvokeAsync<GetSupportedIdentificationTypesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetSupportedIdentificationTypes((byte[]) a[0], ((int) (a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        System.Collections.Generic.List<DeviceIdentificationType> a;
                        Result b = base.Channel.EndGetSupportedIdentificationTypes(out a, n);
                        return new object[] {
                                b,
                                a};
                    }), this.GetSupportedIdentificationTypesCompleted, userState, new object[] {
                        token,
                        deviceTypeID});
        }
        
        /// <summary>
        /// Begin half of the identification type query.
        /// </summary>
        public System.IAsyncResult BeginGetSupportedIdentificationTypes(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSupportedIdentificationTypes(token, deviceTypeID, callback, asyncState);
        }
        
        /// <summary>
        /// Yields the identification types from the finished call.
        /// </summary>
        public Result EndGetSupportedIdentificationTypes(out System.Collections.Generic.List<DeviceIdentificationType> types, System.IAsyncResult result) {
            return base.Channel.EndGetSupportedIdentificationTypes(out types, result);
        }
        
        /// <summary>
        /// Completion event for GetCustomTrafficTypesAsync.
        /// </summary>
        public event System.EventHandler<GetCustomTrafficTypesCompletedEventArgs> GetCustomTrafficTypesCompleted;
        
        /// <summary>
        /// Returns the ids as a plain List&lt;int&gt; rather than as richer objects.
        /// </summary>
        public Result GetCustomTrafficTypes(byte[] token, int deviceTypeID, out System.Collections.Generic.List<int> customIDs) {
            return base.Channel.GetCustomTrafficTypes(token, deviceTypeID, out customIDs);
        }
        
        /// <summary>
        /// The end delegate returns the Result at index 0 and the List&lt;int&gt; at index 1.
        /// </summary>
        public void GetCustomTrafficTypesAsync(byte[] token, int deviceTypeID, object userState) {
            base.InvokeAsync<GetCustomTrafficTypesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetCustomTrafficTypes((byte[]) a[0], ((int) (a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        System.Collections.Generic.List<int> a;
                        Result b = base.Channel.EndGetCustomTrafficTypes(out a, n);
                        return new object[] {
                                b,
                                a};
                    }), this.GetCustomTrafficTypesCompleted, userState, new object[] {
                        token,
                        deviceTypeID});
        }
        
        /// <summary>
        /// Begin half of the custom type query.
        /// </summary>
        public System.IAsyncResult BeginGetCustomTrafficTypes(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomTrafficTypes(token, deviceTypeID, callback, asyncState);
        }
        
        /// <summary>
        /// Writes customIDs from the finished call and returns its Result.
        /// </summary>
        public Result EndGetCustomTrafficTypes(out System.Collections.Generic.List<int> customIDs, System.IAsyncResult result) {
            return base.Channel.EndGetCustomTrafficTypes(out customIDs, result);
        }
        
        /// <summary>
        /// Completion event for GetSupportedStandardTrafficTypesAsync.
        /// </summary>
        public event System.EventHandler<GetSupportedStandardTrafficTypesCompletedEventArgs> GetSupportedStandardTrafficTypesCompleted;
        
        /// <summary>
        /// Same shape as the custom type query, but the channel returns TrafficType objects.
        /// </summary>
        public Result GetSupportedStandardTrafficTypes(byte[] token, int deviceTypeID, out System.Collections.Generic.List<TrafficType> trafficTypes) {
            return base.Channel.GetSupportedStandardTrafficTypes(token, deviceTypeID, out trafficTypes);
        }
        
        /// <summary>
        /// The end delegate returns the Result at index 0 and the TrafficType list at index 1.
        /// </summary>
        public void GetSupportedStandardTrafficTypesAsync(byte[] token, int deviceTypeID, object userState) {
            base.InvokeAsync<GetSupportedStandardTrafficTypesCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetSupportedStandardTrafficTypes((byte[]) a[0], ((int) (a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) => {
                        System.Collections.Generic.List<TrafficType> a;
                        Result b = base.Channel.EndGetSupportedStandardTrafficTypes(out a, n);
                        return new object[] {
                                b,
                                a};
                    }), this.GetSupportedStandardTrafficTypesCompleted, userState, new object[] {
                        token,
                        deviceTypeID});
        }
        
        /// <summary>
        /// Begin half of the standard type query.
        /// </summary>
        public System.IAsyncResult BeginGetSupportedStandardTrafficTypes(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSupportedStandardTrafficTypes(token, deviceTypeID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginGetSupportedStandardTrafficTypes.
        /// </summary>
        public Result EndGetSupportedStandardTrafficTypes(out System.Collections.Generic.List<TrafficType> trafficTypes, System.IAsyncResult result) {
            return base.Channel.EndGetSupportedStandardTrafficTypes(out trafficTypes, result);
        }
        /// <summary>
        /// Completion event for GetGroupHierarchyAsync.
        /// </summary>
        public event System.EventHandler<GetGroupHierarchyCompletedEventArgs> GetGroupHierarchyCompleted;

        /// <summary>
        /// Takes one group id and returns a list of group ids. What the list contains relative to
        /// groupID is decided by the channel.
        /// </summary>
        public Result GetGroupHierarchy(byte[] token, int groupID, out System.Collections.Generic.List<int> groupIDs)
        {
            return base.Channel.GetGroupHierarchy(token, groupID, out groupIDs);
        }

        /// <summary>
        /// Two arguments go in. The end delegate returns the Result, then the id list.
        /// </summary>
        public void GetGroupHierarchyAsync(byte[] token, int groupID, object userState)
        {
            base.InvokeAsync<GetGroupHierarchyCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetGroupHierarchy((byte[])a[0], ((int)(a[1])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     System.Collections.Generic.List<int> a;
                     Result b = base.Channel.EndGetGroupHierarchy(out a, n);
                     return new object[] {
                                b,
                                a};
                 }), this.GetGroupHierarchyCompleted, userState, new object[] {
                        token,
                        groupID});
        }

        /// <summary>
        /// Begin half of the hierarchy query.
        /// </summary>
        public System.IAsyncResult BeginGetGroupHierarchy(byte[] token, int groupID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetGroupHierarchy(token, groupID, callback, asyncState);
        }

        /// <summary>
        /// Writes groupIDs from the finished call.
        /// </summary>
        public Result EndGetGroupHierarchy(out System.Collections.Generic.List<int> groupIDs, System.IAsyncResult result)
        {
            return base.Channel.EndGetGroupHierarchy(out groupIDs, result);
        }
        /// <summary>
        /// Completion event for GetCallbacksAsync.
        /// </summary>
        public event System.EventHandler<GetCallbacksCompletedEventArgs> GetCallbacksCompleted;

        /// <summary>
        /// applicationID is nullable and is forwarded as is, including null.
        /// </summary>
        public Result GetCallbacks(byte[] token, System.Nullable<int> applicationID, out System.Collections.Generic.List<CallbackInfo> callbackInfos)
        {
            return base.Channel.GetCallbacks(token, applicationID, out callbackInfos);
        }

        /// <summary>
        /// a[1] is cast to Nullable&lt;int&gt;, so a null applicationID boxes to null and unboxes
        /// back to null without error.
        /// </summary>
        public void GetCallbacksAsync(byte[] token, System.Nullable<int> applicationID, object userState)
        {
            base.InvokeAsync<GetCallbacksCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetCallbacks((byte[])a[0], (System.Nullable<int>)a[1], b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     System.Collections.Generic.List<CallbackInfo> a;
                     Result b = base.Channel.EndGetCallbacks(out a, n);
                     return new object[] {
                                b,
                                a};
                 }), this.GetCallbacksCompleted, userState, new object[] {
                        token,
                        applicationID});
        }

        /// <summary>
        /// Begin half of GetCallbacks.
        /// </summary>
        public System.IAsyncResult BeginGetCallbacks(byte[] token, System.Nullable<int> applicationID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCallbacks(token, applicationID, callback, asyncState);
        }

        /// <summary>
        /// Returns the callback list of the finished call through callbackInfos.
        /// </summary>
        public Result EndGetCallbacks(out System.Collections.Generic.List<CallbackInfo> callbackInfos, System.IAsyncResult result)
        {
            return base.Channel.EndGetCallbacks(out callbackInfos, result);
        }
        /// <summary>
        /// Completion event for AddCallbackAsync.
        /// </summary>
        public event System.EventHandler<AddCallbackCompletedEventArgs> AddCallbackCompleted;

        /// <summary>
        /// callbackInfo is passed by ref. After the call, the caller's variable holds whatever
        /// value the channel leaves in it.
        /// </summary>
        public Result AddCallback(byte[] token, ref CallbackInfo callbackInfo)
        {
            return base.Channel.AddCallback(token, ref callbackInfo);
        }

        /// <summary>
        /// Unlike the blocking form, callbackInfo arrives by value. What the channel hands back is
        /// delivered only through the end delegate's array, never to the caller's variable.
        /// </summary>
        public void AddCallbackAsync(byte[] token, CallbackInfo callbackInfo, object userState)
        {
            base.InvokeAsync<AddCallbackCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) =>
                 {
                     // A ref argument needs a typed variable, and a[1] is an object array element,
                     // so the value is copied into local n first. Anything the Begin call writes
                     // to n is not kept.
                     CallbackInfo n = ((CallbackInfo)(a[1]));
                     return base.Channel.BeginAddCallback((byte[])a[0], ref n, b, c);
                 })), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     // Starts as null and is passed by ref. The array therefore carries the
                     // CallbackInfo that EndAddCallback writes, at index 1 after the Result.
                     CallbackInfo a = null;
                     Result b = base.Channel.EndAddCallback(ref a, n);
                     return new object[] {
                                b,
                                a};
                 }), this.AddCallbackCompleted, userState, new object[] {
                        token,
                        callbackInfo});
        }

        /// <summary>
        /// Same as the three-argument overload with a null userState.
        /// </summary>
        public void AddCallbackAsync(byte[] token, CallbackInfo callbackInfo)
        {
            AddCallbackAsync(token, callbackInfo, null);
        }

        /// <summary>
        /// Forwards the caller's variable by ref, so the Begin call can change it directly.
        /// </summary>
        public System.IAsyncResult BeginAddCallback(byte[] token, ref CallbackInfo callbackInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddCallback(token, ref callbackInfo, callback, asyncState);
        }

        /// <summary>
        /// The End call receives callbackInfo by ref, and this is where the completed value reaches
        /// the caller.
        /// </summary>
        public Result EndAddCallback(ref CallbackInfo callbackInfo, System.IAsyncResult result)
        {
            return base.Channel.EndAddCallback(ref callbackInfo, result);
        }
        /// <summary>
        /// Completion event for EditCallbackAsync.
        /// </summary>
        public event System.EventHandler<EditCallbackCompletedEventArgs> EditCallbackCompleted;

        /// <summary>
        /// Sends the original and the replacement CallbackInfo together. Only a Result comes back.
        /// </summary>
        public Result EditCallback(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback)
        {
            return base.Channel.EditCallback(token, originalCallback, newCallback);
        }

        /// <summary>
        /// a[1] and a[2] are both cast to CallbackInfo, so only their position in the array
        /// separates the original from the new value.
        /// </summary>
        public void EditCallbackAsync(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback, object userState)
        {
            base.InvokeAsync<EditCallbackCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginEditCallback((byte[])a[0], (CallbackInfo)a[1], (CallbackInfo)a[2], b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     Result a = base.Channel.EndEditCallback(n);
                     return new object[] {
                                a};
                 }), this.EditCallbackCompleted, userState, new object[] {
                        token,
                        originalCallback,
                        newCallback});
        }

        /// <summary>
        /// Begin half of EditCallback, with the original before the new value.
        /// </summary>
        public System.IAsyncResult BeginEditCallback(byte[] token, CallbackInfo originalCallback, CallbackInfo newCallback, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditCallback(token, originalCallback, newCallback, callback, asyncState);
        }

        /// <summary>
        /// Completes a BeginEditCallback.
        /// </summary>
        public Result EndEditCallback(System.IAsyncResult result)
        {
            return base.Channel.EndEditCallback(result);
        }
        /// <summary>
        /// Completion event handed to InvokeAsync by RemoveCallbackAsync. The event name must stay
        /// spelled as RemoveCalbackCompleted to match its args type.
        /// </summary>
        public event System.EventHandler<RemoveCalbackCompletedEventArgs> RemoveCalbackCompleted;

        /// <summary>
        /// Removal is requested by passing a CallbackInfo object, not an id.
        /// </summary>
        public Result RemoveCallback(byte[] token, CallbackInfo callbackInfo)
        {
            return base.Channel.RemoveCallback(token, callbackInfo);
        }

        /// <summary>
        /// The token and the CallbackInfo are packed, and only the Result is returned.
        /// </summary>
        public void RemoveCallbackAsync(byte[] token, CallbackInfo callbackInfo, object userState)
        {
            base.InvokeAsync<RemoveCalbackCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginRemoveCallback((byte[])a[0], (CallbackInfo)a[1], b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     Result a = base.Channel.EndRemoveCallback(n);
                     return new object[] {
                                a};
                 }), this.RemoveCalbackCompleted, userState, new object[] {
                        token,
                        callbackInfo});
        }

        /// <summary>
        /// Begin half of RemoveCallback.
        /// </summary>
        public System.IAsyncResult BeginRemoveCallback(byte[] token, CallbackInfo callbackInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveCallback(token, callbackInfo, callback, asyncState);
        }

        /// <summary>
        /// Completes a BeginRemoveCallback.
        /// </summary>
        public Result EndRemoveCallback(System.IAsyncResult result)
        {
            return base.Channel.EndRemoveCallback(result);
        }
        /// <summary>
        /// Completion event for ChangeStatusCallbackAsync.
        /// </summary>
        public event System.EventHandler<ChangeStatusCallbackCompletedEventArgs> ChangeStatusCallbackCompleted;

        /// <summary>
        /// applicationID is a plain int here, unlike the nullable filter in GetCallbacks. status is
        /// forwarded as the bool given.
        /// </summary>
        public Result ChangeStatusCallback(byte[] token, int applicationID, bool status)
        {
            return base.Channel.ChangeStatusCallback(token, applicationID, status);
        }

        /// <summary>
        /// a[1] and a[2] are unboxed with plain int and bool casts, so those slots must hold
        /// exactly those boxed types.
        /// </summary>
        public void ChangeStatusCallbackAsync(byte[] token, int applicationID, bool status, object userState)
        {
            base.InvokeAsync<ChangeStatusCallbackCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginChangeStatusCallback((byte[])a[0], ((int)(a[1])), ((bool)(a[2])), b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     Result a = base.Channel.EndChangeStatusCallback(n);
                     return new object[] {
                                a};
                 }), this.ChangeStatusCallbackCompleted, userState, new object[] {
                        token,
                        applicationID,
                        status});
        }

        /// <summary>
        /// Begin half of ChangeStatusCallback.
        /// </summary>
        public System.IAsyncResult BeginChangeStatusCallback(byte[] token, int applicationID, bool status, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginChangeStatusCallback(token, applicationID, status, callback, asyncState);
        }

        /// <summary>
        /// Completes a BeginChangeStatusCallback.
        /// </summary>
        public Result EndChangeStatusCallback(System.IAsyncResult result)
        {
            return base.Channel.EndChangeStatusCallback(result);
        }
        /// <summary>
        /// Completion event for GetOperatorsAsync.
        /// </summary>
        public event System.EventHandler<GetOperatorsCompletedEventArgs> GetOperatorsCompleted;

        /// <summary>
        /// Six filter values are forwarded unchanged, with null kept as null for the nullable ones
        /// and the strings. The channel fills operators.
        /// </summary>
        public Result GetOperators(byte[] token, System.Nullable<int> id, string firstName, string lastName, System.Nullable<bool> isActive, System.Nullable<bool> isLocked, System.Nullable<int> groupID, out System.Collections.Generic.List<Operator> operators)
        {
            return base.Channel.GetOperators(token, id, firstName, lastName, isActive, isLocked, groupID, out operators);
        }

        /// <summary>
        /// Seven arguments travel at indexes 0 to 6. The nullable and string slots all use casts
        /// that accept null. The end delegate returns the Result, then the operator list.
        /// </summary>
        public void GetOperatorsAsync(byte[] token, System.Nullable<int> id, string firstName, string lastName, System.Nullable<bool> isActive, System.Nullable<bool> isLocked, System.Nullable<int> groupID, object userState)
        {
            base.InvokeAsync<GetOperatorsCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) => base.Channel.BeginGetOperators((byte[])a[0], (System.Nullable<int>)a[1], (string)a[2], (string)a[3], (System.Nullable<bool>)a[4], (System.Nullable<bool>)a[5], (System.Nullable<int>)a[6], b, c))), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     System.Collections.Generic.List<Operator> a;
                     Result b = base.Channel.EndGetOperators(out a, n);
                     return new object[] {
                                b,
                                a};
                 }), this.GetOperatorsCompleted, userState, new object[] {
                        token,
                        id,
                        firstName,
                        lastName,
                        isActive,
                        isLocked,
                        groupID});
        }

        /// <summary>
        /// Same as the eight-argument overload with a null userState.
        /// </summary>
        public void GetOperatorsAsync(byte[] token, System.Nullable<int> id, string firstName, string lastName, System.Nullable<bool> isActive, System.Nullable<bool> isLocked, System.Nullable<int> groupID)
        {
            GetOperatorsAsync(token, id, firstName, lastName, isActive, isLocked, groupID, null);
        }

        /// <summary>
        /// Begin half of GetOperators, with the filters in the same order as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginGetOperators(byte[] token, System.Nullable<int> id, string firstName, string lastName, System.Nullable<bool> isActive, System.Nullable<bool> isLocked, System.Nullable<int> groupID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetOperators(token, id, firstName, lastName, isActive, isLocked, groupID, callback, asyncState);
        }

        /// <summary>
        /// Writes operators from the finished call.
        /// </summary>
        public Result EndGetOperators(out System.Collections.Generic.List<Operator> operators, System.IAsyncResult result)
        {
            return base.Channel.EndGetOperators(out operators, result);
        }
        /// <summary>
        /// Completion event for AddOperatorAsync.
        /// </summary>
        public event System.EventHandler<AddOperatorCompletedEventArgs> AddOperatorCompleted;

        /// <summary>
        /// opr is passed by ref, so after the call the caller's variable holds what the channel
        /// left in it.
        /// </summary>
        public Result AddOperator(byte[] token, ref Operator opr)
        {
            return base.Channel.AddOperator(token, ref opr);
        }

        /// <summary>
        /// opr is read once into the argument array when the call is set up. The begin delegate
        /// copies a[1] into a local for its ref argument. The End call's Operator is delivered
        /// through the returned array at index 1, after the Result.
        /// </summary>
        public void AddOperatorAsync(byte[] token, ref Operator opr, object userState)
        {
            base.InvokeAsync<AddOperatorCompletedEventArgs>(new Solmevel.ServiceModel.BeginOperationDelegate(((object[] a, System.AsyncCallback b, object c) =>
                 {
                     Operator n = ((Operator)(a[1]));
                     return base.Channel.BeginAddOperator((byte[])a[0], ref n, b, c);
                 })), new Solmevel.ServiceModel.EndOperationDelegate((System.IAsyncResult n) =>
                 {
                     Operator a = null;
                     Result b = base.Channel.EndAddOperator(ref a, n);
                     return new object[] {
                                b,
                                a};
                 }), this.AddOperatorCompleted, userState, new object[] {
                        token,
                        opr});
        }

        /// <summary>
        /// Same as the overload above with a null userState, passing opr on by ref.
        /// </summary>
        public void AddOperatorAsync(byte[] token, ref Operator opr)
        {
            AddOperatorAsync(token, ref opr, null);
        }

        /// <summary>
        /// Begin half of AddOperator, with the caller's variable passed by ref.
        /// </summary>
        public System.IAsyncResult BeginAddOperator(byte[] token, ref Operator opr, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddOperator(token, ref opr, callback, asyncState);
        }

        /// <summary>
        /// The completed Operator reaches the caller through this ref parameter.
        /// </summary>
        public Result EndAddOperator(ref Operator opr, System.IAsyncResult result)
        {
            return base.Channel.EndAddOperator(ref opr, result);
        }
        /// <summary>
        /// Completion event for operator edits.
        /// </summary>
        public event System.EventHandler<EditOperatorCompletedEventArgs> EditOperatorCompleted;

        /// <summary>
        /// Sends the original and the new Operator together, and only a Result comes back.
        /// </summary>
        public Result EditOperator(byte[] token, Operator originalOperator, Operator newOperator)
        {
            return base.Channel.EditOperator(token, originalOperator, newOperator);
        }
    }
}
