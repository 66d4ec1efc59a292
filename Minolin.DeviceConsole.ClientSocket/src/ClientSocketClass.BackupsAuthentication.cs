/*
 * Client-side members of a WCF service proxy over BasicHttpBinding, covering operator edits and
 * status, log queries and clearing, backup listing, download, removal and restore, service
 * restart, employee authentication, card pattern upload, and traffic conversion, import and
 * retransfer. Each operation forwards to base.Channel in up to three forms: a blocking call, a
 * Begin/End pair, and an event-based Async method. The Async method hands InvokeAsync a begin
 * delegate, an end delegate, the matching Completed event, a user state and the call's arguments.
 * The arguments travel as an object array that the begin delegate unpacks by index, and the end
 * delegate returns the service Result first, followed by any out value. The only state declared
 * here is the Completed events; the channel and InvokeAsync come from the base class.
 */
namespace Minolin.DeviceConsole.ClientSocket {
    
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket {
        /// <summary>
        /// Puts token, originalOperator and newOperator after userState, and the begin delegate
        /// reads them back as inValues[0], [1] and [2]. Both operators have the same type, so
        /// swapping their positions in either place would still compile but would send the new
        /// operator where the original is expected.
        /// </summary>
        public void EditOperatorAsync(byte[] token, Operator originalOperator, Operator newOperator, object userState) {
            // Each cast in the begin delegate unboxes or downcasts an array entry to its parameter
            // type. An entry of any other type makes the cast throw InvalidCastException.
            this.InvokeAsync<EditOperatorCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginEditOperator(((byte[])(inValues[0])), ((Operator)(inValues[1])), ((Operator)(inValues[2])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // The end delegate must be given the IAsyncResult from the matching
                    // BeginEditOperator. The single Result becomes the only element of the
                    // returned array.
                    Result retVal = base.Channel.EndEditOperator(result);
                    return new object[] {
                            retVal};
                }
                , this.EditOperatorCompleted, userState, token, originalOperator, newOperator);
        }

        /// <summary>
        /// This overload passes null as userState. Calls made through it therefore carry no state
        /// that tells overlapping requests apart in the completed handler.
        /// </summary>
        public void EditOperatorAsync(byte[] token, Operator originalOperator, Operator newOperator) {
            EditOperatorAsync(token, originalOperator, newOperator, null);
        }
        
        /// <summary>
        /// Starts the request on the channel and returns at once. The caller keeps the returned
        /// IAsyncResult and must pass it to EndEditOperator to get the Result and to have any fault
        /// from the call rethrown.
        /// </summary>
        public System.IAsyncResult BeginEditOperator(byte[] token, Operator originalOperator, Operator newOperator, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditOperator(token, originalOperator, newOperator, callback, asyncState);
        }
        
        public Result EndEditOperator(System.IAsyncResult result) {
            return base.Channel.EndEditOperator(result);
        }
        
        /// <summary>
        /// The event is null until a handler subscribes. Its value at the moment
        /// RemoveOperatorAsync runs is what gets passed to InvokeAsync.
        /// </summary>
        public event System.EventHandler<RemoveOperatorCompletedEventArgs> RemoveOperatorCompleted;
        
        /// <summary>
        /// Blocking form: it waits for the service and returns its Result directly, and no
        /// completed event is raised.
        /// </summary>
        public Result RemoveOperator(byte[] token, Operator opr) {
            return base.Channel.RemoveOperator(token, opr);
        }
        
        public void RemoveOperatorAsync(byte[] token, Operator opr, object userState) {
            // this.RemoveOperatorCompleted is read once, here. A delegate is immutable, so
            // handlers added after this line runs are not part of the value that was passed for
            // this call.
            this.InvokeAsync<RemoveOperatorCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginRemoveOperator(((byte[])(inValues[0])), ((Operator)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // Only a Result comes back for removal, so the array has one element and there
                    // is no out value to collect.
                    Result retVal = base.Channel.EndRemoveOperator(result);
                    return new object[] {
                            retVal};
                }
                , this.RemoveOperatorCompleted, userState, token, opr);
        }
        
        public System.IAsyncResult BeginRemoveOperator(byte[] token, Operator opr, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveOperator(token, opr, callback, asyncState);
        }
        
        public Result EndRemoveOperator(System.IAsyncResult result) {
            return base.Channel.EndRemoveOperator(result);
        }
        
        /// <summary>
        /// Its event args are built from a two-element array: the Result, then the isActive flag.
        /// </summary>
        public event System.EventHandler<GetOperatorStatusCompletedEventArgs> GetOperatorStatusCompleted;
        
        /// <summary>
        /// isActive is set by the channel call. The caller should read it together with the
        /// returned Result, which reports whether the call succeeded.
        /// </summary>
        public Result GetOperatorStatus(byte[] token, int operatorID, out bool isActive) {
            return base.Channel.GetOperatorStatus(token, operatorID, out isActive);
        }
        
        public void GetOperatorStatusAsync(byte[] token, int operatorID, object userState) {
            // operatorID is boxed when it goes into the argument array and is unboxed with (int)
            // in the begin delegate. The unboxing succeeds only because the entry was boxed as an
            // int.
            this.InvokeAsync<GetOperatorStatusCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetOperatorStatus(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // isActive0 is a local because an out argument cannot be written straight into
                    // an array element. Its value is copied into the array at index 1, after the
                    // Result at index 0.
                    bool isActive0;
                    // In the End method the out parameter comes before the IAsyncResult, whereas
                    // in the blocking form it is the last parameter.
                    Result retVal = base.Channel.EndGetOperatorStatus(out isActive0, result);
                    return new object[] {
                            retVal,
                            isActive0};
                }
                , this.GetOperatorStatusCompleted, userState, token, operatorID);
        }
        
        public System.IAsyncResult BeginGetOperatorStatus(byte[] token, int operatorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatorStatus(token, operatorID, callback, asyncState);
        }
        
        public Result EndGetOperatorStatus(out bool isActive, System.IAsyncResult result) {
            return base.Channel.EndGetOperatorStatus(out isActive, result);
        }
        
        public event System.EventHandler<SetOperatorStatusCompletedEventArgs> SetOperatorStatusCompleted;
        
        /// <summary>
        /// token and timestamp are both byte arrays, so the compiler cannot catch them being
        /// swapped. Both are passed through unchanged.
        /// </summary>
        public Result SetOperatorStatus(byte[] token, int operatorID, byte[] timestamp, bool isActive) {
            return base.Channel.SetOperatorStatus(token, operatorID, timestamp, isActive);
        }
        
        public void SetOperatorStatusAsync(byte[] token, int operatorID, byte[] timestamp, bool isActive, object userState) {
            // The four inputs map to inValues[0] through [3] in the order listed after userState.
            // isActive is unboxed with (bool), and the two byte arrays are told apart only by
            // their positions, 0 and 2.
            this.InvokeAsync<SetOperatorStatusCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginSetOperatorStatus(((byte[])(inValues[0])), ((int)(inValues[1])), ((byte[])(inValues[2])), ((bool)(inValues[3])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // A one-element array is returned: the Result of the status change.
                    Result retVal = base.Channel.EndSetOperatorStatus(result);
                    return new object[] {
                            retVal};
                }
                , this.SetOperatorStatusCompleted, userState, token, operatorID, timestamp, isActive);
        }
        
        public System.IAsyncResult BeginSetOperatorStatus(byte[] token, int operatorID, byte[] timestamp, bool isActive, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetOperatorStatus(token, operatorID, timestamp, isActive, callback, asyncState);
        }
        
        public Result EndSetOperatorStatus(System.IAsyncResult result) {
            return base.Channel.EndSetOperatorStatus(result);
        }
        
        public event System.EventHandler<UnlockOperatorCompletedEventArgs> UnlockOperatorCompleted;
        
        /// <summary>
        /// Identifies the operator by its integer ID, while RemoveOperator and EditOperatorAsync
        /// take whole Operator objects.
        /// </summary>
        public Result UnlockOperator(byte[] token, int operatorID) {
            return base.Channel.UnlockOperator(token, operatorID);
        }
        
        public void UnlockOperatorAsync(byte[] token, int operatorID, object userState) {
            // Two arguments follow userState, token and operatorID, which match inValues[0] and
            // inValues[1].
            this.InvokeAsync<UnlockOperatorCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginUnlockOperator(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndUnlockOperator(result);
                    return new object[] {
                            retVal};
                }
                , this.UnlockOperatorCompleted, userState, token, operatorID);
        }
        
        public System.IAsyncResult BeginUnlockOperator(byte[] token, int operatorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnlockOperator(token, operatorID, callback, asyncState);
        }
        
        public Result EndUnlockOperator(System.IAsyncResult result) {
            return base.Channel.EndUnlockOperator(result);
        }
        
        public event System.EventHandler<GetLogListCompletedEventArgs> GetLogListCompleted;
        
        /// <summary>
        /// Every filter is nullable and is passed through unchanged, null included. logs is
        /// assigned by the channel call.
        /// </summary>
        public Result GetLogList(byte[] token, System.Nullable<int> userID, System.Nullable<int> entityID, System.Nullable<int> actionID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, string description, out System.Collections.Generic.List<Log> logs) {
            return base.Channel.GetLogList(token, userID, entityID, actionID, startDate, endDate, description, out logs);
        }
        
        public void GetLogListAsync(byte[] token, System.Nullable<int> userID, System.Nullable<int> entityID, System.Nullable<int> actionID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, string description, object userState) {
            // Seven arguments follow userState, in the same order as the begin delegate's indexes
            // 0 to 6. A null userID is boxed as a null reference, and casting that back with
            // (int?) gives a null int?, so missing filters survive the round trip. A value such as
            // 5 boxes as an int and unboxes to an int? holding 5.
            this.InvokeAsync<GetLogListCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLogList(((byte[])(inValues[0])), ((System.Nullable<int>)(inValues[1])), ((System.Nullable<int>)(inValues[2])), ((System.Nullable<int>)(inValues[3])), ((System.Nullable<System.DateTime>)(inValues[4])), ((System.Nullable<System.DateTime>)(inValues[5])), ((string)(inValues[6])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // logs0 collects the out list. It is placed at index 1, after the Result.
                    System.Collections.Generic.List<Log> logs0;
                    Result retVal = base.Channel.EndGetLogList(out logs0, result);
                    return new object[] {
                            retVal,
                            logs0};
                }
                , this.GetLogListCompleted, userState, token, userID, entityID, actionID, startDate, endDate, description);
        }
        
        public System.IAsyncResult BeginGetLogList(byte[] token, System.Nullable<int> userID, System.Nullable<int> entityID, System.Nullable<int> actionID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, string description, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogList(token, userID, entityID, actionID, startDate, endDate, description, callback, asyncState);
        }
        
        public Result EndGetLogList(out System.Collections.Generic.List<Log> logs, System.IAsyncResult result) {
            return base.Channel.EndGetLogList(out logs, result);
        }
        
        public event System.EventHandler<ClearServiceLogCompletedEventArgs> ClearServiceLogCompleted;
        
        /// <summary>
        /// Takes only the token and returns just a Result.
        /// </summary>
        public Result ClearServiceLog(byte[] token) {
            return base.Channel.ClearServiceLog(token);
        }
        
        public void ClearServiceLogAsync(byte[] token, object userState) {
            // token is the sole argument, so the begin delegate reads only inValues[0].
            this.InvokeAsync<ClearServiceLogCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginClearServiceLog(((byte[])(inValues[0])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndClearServiceLog(result);
                    return new object[] {
                            retVal};
                }
                , this.ClearServiceLogCompleted, userState, token);
        }

        /// <summary>
        /// This overload passes null as userState, like the other overloads in this class that drop
        /// it.
        /// </summary>
        public void ClearServiceLogAsync(byte[] token) {
            ClearServiceLogAsync(token, null);
        }
        
        public System.IAsyncResult BeginClearServiceLog(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClearServiceLog(token, callback, asyncState);
        }
        
        public Result EndClearServiceLog(System.IAsyncResult result) {
            return base.Channel.EndClearServiceLog(result);
        }
        
        public event System.EventHandler<GetBackupsCompletedEventArgs> GetBackupsCompleted;
        
        /// <summary>
        /// The fileNames list has the same element type as the fileName argument that
        /// GetBackupBinary, RemoveBackup and RestoreBackup take.
        /// </summary>
        public Result GetBackups(byte[] token, out System.Collections.Generic.List<string> fileNames) {
            return base.Channel.GetBackups(token, out fileNames);
        }
        
        public void GetBackupsAsync(byte[] token, object userState) {
            // The end delegate returns the Result at index 0 and the list of names at index 1.
            this.InvokeAsync<GetBackupsCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetBackups(((byte[])(inValues[0])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // fileNames0 holds whatever the channel assigns to the out parameter. It is
                    // copied into the array without any check.
                    System.Collections.Generic.List<string> fileNames0;
                    Result retVal = base.Channel.EndGetBackups(out fileNames0, result);
                    return new object[] {
                            retVal,
                            fileNames0};
                }
                , this.GetBackupsCompleted, userState, token);
        }
        
        public System.IAsyncResult BeginGetBackups(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBackups(token, callback, asyncState);
        }
        
        public Result EndGetBackups(out System.Collections.Generic.List<string> fileNames, System.IAsyncResult result) {
            return base.Channel.EndGetBackups(out fileNames, result);
        }
        
        public event System.EventHandler<GetInternalBackupCompletedEventArgs> GetInternalBackupCompleted;
        
        /// <summary>
        /// Unlike GetBackup, this call hands no backup data back to the client; only a Result is
        /// returned.
        /// </summary>
        public Result GetInternalBackup(byte[] token) {
            return base.Channel.GetInternalBackup(token);
        }
        
        public void GetInternalBackupAsync(byte[] token, object userState) {
            // The array returned by the end delegate holds only the Result.
            this.InvokeAsync<GetInternalBackupCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetInternalBackup(((byte[])(inValues[0])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndGetInternalBackup(result);
                    return new object[] {
                            retVal};
                }
                , this.GetInternalBackupCompleted, userState, token);
        }
        
        public System.IAsyncResult BeginGetInternalBackup(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInternalBackup(token, callback, asyncState);
        }
        
        public Result EndGetInternalBackup(System.IAsyncResult result) {
            return base.Channel.EndGetInternalBackup(result);
        }
        
        public event System.EventHandler<GetBackupCompletedEventArgs> GetBackupCompleted;
        
        /// <summary>
        /// Takes no file name and returns the backup bytes through the backup out parameter.
        /// </summary>
        public Result GetBackup(byte[] token, out byte[] backup) {
            return base.Channel.GetBackup(token, out backup);
        }
        
        public void GetBackupAsync(byte[] token, object userState) {
            this.InvokeAsync<GetBackupCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetBackup(((byte[])(inValues[0])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // backup0 receives the byte array from the End call and goes at index 1, after
                    // the Result.
                    byte[] backup0;
                    Result retVal = base.Channel.EndGetBackup(out backup0, result);
                    return new object[] {
                            retVal,
                            backup0};
                }
                , this.GetBackupCompleted, userState, token);
        }
        
        public System.IAsyncResult BeginGetBackup(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBackup(token, callback, asyncState);
        }
        
        public Result EndGetBackup(out byte[] backup, System.IAsyncResult result) {
            return base.Channel.EndGetBackup(out backup, result);
        }
        
        public event System.EventHandler<GetBackupBinaryCompletedEventArgs> GetBackupBinaryCompleted;
        
        /// <summary>
        /// The fileName passed here selects which backup's bytes the channel returns through
        /// backup.
        /// </summary>
        public Result GetBackupBinary(byte[] token, string fileName, out byte[] backup) {
            return base.Channel.GetBackupBinary(token, fileName, out backup);
        }
        
        public void GetBackupBinaryAsync(byte[] token, string fileName, object userState) {
            // fileName is read back from inValues[1] with a string cast. A null fileName stays
            // null through the array.
            this.InvokeAsync<GetBackupBinaryCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetBackupBinary(((byte[])(inValues[0])), ((string)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // The Result is placed at index 0 and the downloaded bytes at index 1.
                    byte[] backup0;
                    Result retVal = base.Channel.EndGetBackupBinary(out backup0, result);
                    return new object[] {
                            retVal,
                            backup0};
                }
                , this.GetBackupBinaryCompleted, userState, token, fileName);
        }
        
        public System.IAsyncResult BeginGetBackupBinary(byte[] token, string fileName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBackupBinary(token, fileName, callback, asyncState);
        }
        
        public Result EndGetBackupBinary(out byte[] backup, System.IAsyncResult result) {
            return base.Channel.EndGetBackupBinary(out backup, result);
        }
        
        public event System.EventHandler<RemoveBackupCompletedEventArgs> RemoveBackupCompleted;
        
        /// <summary>
        /// Removes by fileName and returns only the Result.
        /// </summary>
        public Result RemoveBackup(byte[] token, string fileName) {
            return base.Channel.RemoveBackup(token, fileName);
        }
        
        public void RemoveBackupAsync(byte[] token, string fileName, object userState) {
            // token and fileName are packed in that order and unpacked as inValues[0] and
            // inValues[1].
            this.InvokeAsync<RemoveBackupCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginRemoveBackup(((byte[])(inValues[0])), ((string)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndRemoveBackup(result);
                    return new object[] {
                            retVal};
                }
                , this.RemoveBackupCompleted, userState, token, fileName);
        }
        
        public System.IAsyncResult BeginRemoveBackup(byte[] token, string fileName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveBackup(token, fileName, callback, asyncState);
        }
        
        public Result EndRemoveBackup(System.IAsyncResult result) {
            return base.Channel.EndRemoveBackup(result);
        }
        
        public event System.EventHandler<RestoreBackupCompletedEventArgs> RestoreBackupCompleted;
        
        /// <summary>
        /// Takes the same token and fileName pair as RemoveBackup, and also returns only a Result.
        /// </summary>
        public Result RestoreBackup(byte[] token, string fileName) {
            return base.Channel.RestoreBackup(token, fileName);
        }
        
        public void RestoreBackupAsync(byte[] token, string fileName, object userState) {
            // The end delegate returns the Result alone.
            this.InvokeAsync<RestoreBackupCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginRestoreBackup(((byte[])(inValues[0])), ((string)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndRestoreBackup(result);
                    return new object[] {
                            retVal};
                }
                , this.RestoreBackupCompleted, userState, token, fileName);
        }
        
        public System.IAsyncResult BeginRestoreBackup(byte[] token, string fileName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreBackup(token, fileName, callback, asyncState);
        }
        
        public Result EndRestoreBackup(System.IAsyncResult result) {
            return base.Channel.EndRestoreBackup(result);
        }
        
        public event System.EventHandler<RestartServiceCompletedEventArgs> RestartServiceCompleted;
        
        /// <summary>
        /// Takes only the token and returns a Result.
        /// </summary>
        public Result RestartService(byte[] token) {
            return base.Channel.RestartService(token);
        }
        
        public void RestartServiceAsync(byte[] token, object userState) {
            // Builds the same one-argument, one-result shape as ClearServiceLogAsync.
            this.InvokeAsync<RestartServiceCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginRestartService(((byte[])(inValues[0])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndRestartService(result);
                    return new object[] {
                            retVal};
                }
                , this.RestartServiceCompleted, userState, token);
        }

        /// <summary>
        /// This overload passes null as userState.
        /// </summary>
        public void RestartServiceAsync(byte[] token) {
            RestartServiceAsync(token, null);
        }
        
        public System.IAsyncResult BeginRestartService(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartService(token, callback, asyncState);
        }
        
        public Result EndRestartService(System.IAsyncResult result) {
            return base.Channel.EndRestartService(result);
        }
        
        public event System.EventHandler<EmployeeAuthenticationCompletedEventArgs> EmployeeAuthenticationCompleted;
        
        /// <summary>
        /// This is the only operation here that takes no token: it takes a user name and password
        /// and hands a byte[] token back through the out parameter. Every other call in this class
        /// takes a byte[] token as its first argument.
        /// </summary>
        public Result EmployeeAuthentication(string userName, string password, out byte[] token) {
            return base.Channel.EmployeeAuthentication(userName, password, out token);
        }
        
        public void EmployeeAuthenticationAsync(string userName, string password, object userState) {
            // userName and password are both strings at inValues[0] and inValues[1], so their
            // order after userState must match the order the begin delegate reads them in.
            this.InvokeAsync<EmployeeAuthenticationCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginEmployeeAuthentication(((string)(inValues[0])), ((string)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // token0 receives the token issued by the End call and goes at index 1, after
                    // the Result.
                    byte[] token0;
                    Result retVal = base.Channel.EndEmployeeAuthentication(out token0, result);
                    return new object[] {
                            retVal,
                            token0};
                }
                , this.EmployeeAuthenticationCompleted, userState, userName, password);
        }
        
        public System.IAsyncResult BeginEmployeeAuthentication(string userName, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEmployeeAuthentication(userName, password, callback, asyncState);
        }
        
        public Result EndEmployeeAuthentication(out byte[] token, System.IAsyncResult result) {
            return base.Channel.EndEmployeeAuthentication(out token, result);
        }
        
        public event System.EventHandler<GetEmployeeAuthenticationInfoCompletedEventArgs> GetEmployeeAuthenticationInfoCompleted;
        
        /// <summary>
        /// employeeID selects the employee, and the record comes back through employeeExtraInfo.
        /// </summary>
        public Result GetEmployeeAuthenticationInfo(byte[] token, int employeeID, out EmployeeExtraInfo employeeExtraInfo) {
            return base.Channel.GetEmployeeAuthenticationInfo(token, employeeID, out employeeExtraInfo);
        }
        
        public void GetEmployeeAuthenticationInfoAsync(byte[] token, int employeeID, object userState) {
            // token and employeeID map to inValues[0] and inValues[1]. The int is boxed on the way
            // in and unboxed with (int).
            this.InvokeAsync<GetEmployeeAuthenticationInfoCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetEmployeeAuthenticationInfo(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // employeeExtraInfo0 collects the out value for index 1 of the returned array.
                    EmployeeExtraInfo employeeExtraInfo0;
                    Result retVal = base.Channel.EndGetEmployeeAuthenticationInfo(out employeeExtraInfo0, result);
                    return new object[] {
                            retVal,
                            employeeExtraInfo0};
                }
                , this.GetEmployeeAuthenticationInfoCompleted, userState, token, employeeID);
        }
        
        public System.IAsyncResult BeginGetEmployeeAuthenticationInfo(byte[] token, int employeeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmployeeAuthenticationInfo(token, employeeID, callback, asyncState);
        }
        
        public Result EndGetEmployeeAuthenticationInfo(out EmployeeExtraInfo employeeExtraInfo, System.IAsyncResult result) {
            return base.Channel.EndGetEmployeeAuthenticationInfo(out employeeExtraInfo, result);
        }
        
        public event System.EventHandler<SetEmployeeAuthenticationInfoCompletedEventArgs> SetEmployeeAuthenticationInfoCompleted;
        
        /// <summary>
        /// The new info comes before the original here, the opposite of EditOperatorAsync, which
        /// takes the original operator first. Both are the same type, so swapping them compiles
        /// without error.
        /// </summary>
        public Result SetEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo) {
            return base.Channel.SetEmployeeAuthenticationInfo(token, employeeExtraInfo, originalEmployeeExtraInfo);
        }
        
        public void SetEmployeeAuthenticationInfoAsync(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo, object userState) {
            // employeeExtraInfo is read from inValues[1] and originalEmployeeExtraInfo from
            // inValues[2], the same order in which they follow userState.
            this.InvokeAsync<SetEmployeeAuthenticationInfoCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginSetEmployeeAuthenticationInfo(((byte[])(inValues[0])), ((EmployeeExtraInfo)(inValues[1])), ((EmployeeExtraInfo)(inValues[2])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndSetEmployeeAuthenticationInfo(result);
                    return new object[] {
                            retVal};
                }
                , this.SetEmployeeAuthenticationInfoCompleted, userState, token, employeeExtraInfo, originalEmployeeExtraInfo);
        }
        
        public System.IAsyncResult BeginSetEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, EmployeeExtraInfo originalEmployeeExtraInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEmployeeAuthenticationInfo(token, employeeExtraInfo, originalEmployeeExtraInfo, callback, asyncState);
        }
        
        public Result EndSetEmployeeAuthenticationInfo(System.IAsyncResult result) {
            return base.Channel.EndSetEmployeeAuthenticationInfo(result);
        }
        
        public event System.EventHandler<RemoveEmployeeAuthenticationInfoCompletedEventArgs> RemoveEmployeeAuthenticationInfoCompleted;
        
        /// <summary>
        /// Takes the whole EmployeeExtraInfo object rather than an ID and returns only a Result.
        /// </summary>
        public Result RemoveEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo) {
            return base.Channel.RemoveEmployeeAuthenticationInfo(token, employeeExtraInfo);
        }
        
        public void RemoveEmployeeAuthenticationInfoAsync(byte[] token, EmployeeExtraInfo employeeExtraInfo, object userState) {
            // token and employeeExtraInfo are packed in that order. The end delegate returns the
            // Result alone.
            this.InvokeAsync<RemoveEmployeeAuthenticationInfoCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginRemoveEmployeeAuthenticationInfo(((byte[])(inValues[0])), ((EmployeeExtraInfo)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndRemoveEmployeeAuthenticationInfo(result);
                    return new object[] {
                            retVal};
                }
                , this.RemoveEmployeeAuthenticationInfoCompleted, userState, token, employeeExtraInfo);
        }
        
        public System.IAsyncResult BeginRemoveEmployeeAuthenticationInfo(byte[] token, EmployeeExtraInfo employeeExtraInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveEmployeeAuthenticationInfo(token, employeeExtraInfo, callback, asyncState);
        }
        
        public Result EndRemoveEmployeeAuthenticationInfo(System.IAsyncResult result) {
            return base.Channel.EndRemoveEmployeeAuthenticationInfo(result);
        }
        
        public event System.EventHandler<UnlockEmployeeCompletedEventArgs> UnlockEmployeeCompleted;
        
        /// <summary>
        /// Identifies the employee by integer ID and returns only a Result.
        /// </summary>
        public Result UnlockEmployee(byte[] token, int employeeID) {
            return base.Channel.UnlockEmployee(token, employeeID);
        }
        
        public void UnlockEmployeeAsync(byte[] token, int employeeID, object userState) {
            // The one-result shape matches UnlockOperatorAsync, with employeeID at inValues[1].
            this.InvokeAsync<UnlockEmployeeCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginUnlockEmployee(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndUnlockEmployee(result);
                    return new object[] {
                            retVal};
                }
                , this.UnlockEmployeeCompleted, userState, token, employeeID);
        }
        
        public System.IAsyncResult BeginUnlockEmployee(byte[] token, int employeeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnlockEmployee(token, employeeID, callback, asyncState);
        }
        
        public Result EndUnlockEmployee(System.IAsyncResult result) {
            return base.Channel.EndUnlockEmployee(result);
        }
        
        public event System.EventHandler<SendCardPatternCompletedEventArgs> SendCardPatternCompleted;
        
        /// <summary>
        /// deviceID chooses the target, and cardKeys is passed through as given.
        /// </summary>
        public Result SendCardPattern(byte[] token, int deviceID, System.Collections.Generic.List<SmartCardKey> cardKeys) {
            return base.Channel.SendCardPattern(token, deviceID, cardKeys);
        }
        
        public void SendCardPatternAsync(byte[] token, int deviceID, System.Collections.Generic.List<SmartCardKey> cardKeys, object userState) {
            // The cardKeys list reference is stored in the argument array as it is, without a
            // copy, and the begin delegate casts it back to List<SmartCardKey>.
            this.InvokeAsync<SendCardPatternCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginSendCardPattern(((byte[])(inValues[0])), ((int)(inValues[1])), ((System.Collections.Generic.List<SmartCardKey>)(inValues[2])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    Result retVal = base.Channel.EndSendCardPattern(result);
                    return new object[] {
                            retVal};
                }
                , this.SendCardPatternCompleted, userState, token, deviceID, cardKeys);
        }
        
        public System.IAsyncResult BeginSendCardPattern(byte[] token, int deviceID, System.Collections.Generic.List<SmartCardKey> cardKeys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendCardPattern(token, deviceID, cardKeys, callback, asyncState);
        }
        
        public Result EndSendCardPattern(System.IAsyncResult result) {
            return base.Channel.EndSendCardPattern(result);
        }
        
        public event System.EventHandler<ConvertFileTrafficCompletedEventArgs> ConvertFileTrafficCompleted;
        
        /// <summary>
        /// trafficFile, maxPart, part and deviceID are sent unchanged. Nothing here checks part
        /// against maxPart. The converted records come back through traffics.
        /// </summary>
        public Result ConvertFileTraffic(byte[] token, byte[] trafficFile, int maxPart, int part, int deviceID, out System.Collections.Generic.List<Traffic> traffics) {
            return base.Channel.ConvertFileTraffic(token, trafficFile, maxPart, part, deviceID, out traffics);
        }
        
        public void ConvertFileTrafficAsync(byte[] token, byte[] trafficFile, int maxPart, int part, int deviceID, object userState) {
            // maxPart, part and deviceID are all ints at inValues[2], [3] and [4]. Reordering them
            // after userState would still compile but would send each value under another
            // parameter.
            this.InvokeAsync<ConvertFileTrafficCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginConvertFileTraffic(((byte[])(inValues[0])), ((byte[])(inValues[1])), ((int)(inValues[2])), ((int)(inValues[3])), ((int)(inValues[4])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // traffics0 collects the converted list for index 1 of the returned array.
                    System.Collections.Generic.List<Traffic> traffics0;
                    Result retVal = base.Channel.EndConvertFileTraffic(out traffics0, result);
                    return new object[] {
                            retVal,
                            traffics0};
                }
                , this.ConvertFileTrafficCompleted, userState, token, trafficFile, maxPart, part, deviceID);
        }
        
        public System.IAsyncResult BeginConvertFileTraffic(byte[] token, byte[] trafficFile, int maxPart, int part, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConvertFileTraffic(token, trafficFile, maxPart, part, deviceID, callback, asyncState);
        }
        
        public Result EndConvertFileTraffic(out System.Collections.Generic.List<Traffic> traffics, System.IAsyncResult result) {
            return base.Channel.EndConvertFileTraffic(out traffics, result);
        }
        
        public event System.EventHandler<ImportTrafficsCompletedEventArgs> ImportTrafficsCompleted;
        
        /// <summary>
        /// Returns two levels of outcome: the call's own Result, and a List&lt;Result&gt; in
        /// Results. Callers need to check both.
        /// </summary>
        public Result ImportTraffics(byte[] token, System.Collections.Generic.List<Traffic> traffics, out System.Collections.Generic.List<Result> Results) {
            return base.Channel.ImportTraffics(token, traffics, out Results);
        }
        
        public void ImportTrafficsAsync(byte[] token, System.Collections.Generic.List<Traffic> traffics, object userState) {
            // traffics is passed as a list reference at inValues[1] and cast back to
            // List<Traffic>.
            this.InvokeAsync<ImportTrafficsCompletedEventArgs>(
                delegate (object[] inValues, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginImportTraffics(((byte[])(inValues[0])), ((System.Collections.Generic.List<Traffic>)(inValues[1])), callback, asyncState); }, 
                delegate (System.IAsyncResult result) {
                    // Results0 takes the per-item list from the End call and sits at index 1,
                    // after the overall Result.
                    System.Collections.Generic.List<Result> Results0;
                    Result retVal = base.Channel.EndImportTraffics(out Results0, result);
                    return new object[] {
                            retVal,
                            Results0};
                }
                , this.ImportTrafficsCompleted, userState, token, traffics);
        }
        
        public System.IAsyncResult BeginImportTraffics(byte[] token, System.Collections.Generic.List<Traffic> traffics, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportTraffics(token, traffics, callback, asyncState);
        }
        
        public Result EndImportTraffics(out System.Collections.Generic.List<Result> Results, System.IAsyncResult result) {
            return base.Channel.EndImportTraffics(out Results, result);
        }
        
        public event System.EventHandler<RetransferTrafficsCompletedEventArgs> RetransferTrafficsCompleted;
        
        /// <summary>
        /// Only the blocking form is declared for this operation. The date range, the
        /// onlyNonTransferredTraffic flag and the template list are forwarded unchanged, and null
        /// dates stay null.
        /// </summary>
        public Result RetransferTraffics(byte[] token, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, bool onlyNonTransferredTraffic, System.Collections.Generic.List<TransfferTemplate> template) {
            return base.Channel.RetransferTraffics(token, startDate, endDate, onlyNonTransferredTraffic, template);
        }
    }
}
