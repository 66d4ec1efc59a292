// The client of the BackupService operations, written the way the other references write theirs: an
// XxxAsync method and XxxCompleted event per operation over ClientBase.InvokeAsync; the channel is
// ClientBase's own.
namespace Minolin.Time.Silverlight.General.BackupServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class BackupServiceClient : System.ServiceModel.ClientBase<BackupService>, BackupService {

        /// <summary>
        /// Uses the endpoint that ClientBase picks by default for the contract. The other
        /// constructors name the configuration, override its address, or supply both binding and
        /// address in code.
        /// </summary>
        public BackupServiceClient() {
        }

        public BackupServiceClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }

        public BackupServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        public BackupServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        /// <summary>
        /// Raised once per GetBackupFilesAsync call, through the synchronization context captured
        /// when the call was made, so handlers on the UI thread can touch controls.
        /// </summary>
        public event System.EventHandler<GetBackupFilesCompletedEventArgs> GetBackupFilesCompleted;

        /// <summary>
        /// The explicit implementation keeps the Begin/End pair off the public surface. Callers use
        /// the Async method and the Completed event, and InvokeAsync reaches this pair through the
        /// interface cast.
        /// </summary>
        System.IAsyncResult BackupService.BeginGetBackupFiles(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBackupFiles(callback, asyncState);
        }

        System.Collections.ObjectModel.ObservableCollection<BackupFile> BackupService.EndGetBackupFiles(System.IAsyncResult result) {
            return base.Channel.EndGetBackupFiles(result);
        }

        /// <summary>
        /// Passes a null userState, so concurrent calls cannot be told apart in the handler; use
        /// the other overload to tag them.
        /// </summary>
        public void GetBackupFilesAsync() {
            this.GetBackupFilesAsync(null);
        }

        public void GetBackupFilesAsync(object userState) {
            // The begin delegate starts the call. The end delegate wraps the returned collection
            // as the single element results[0], which GetBackupFilesCompletedEventArgs.Result
            // reads. The completion delegate builds the args from Results, Error, Cancelled and
            // UserState, and with no handler attached the outcome is dropped.
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((BackupService)(this)).BeginGetBackupFiles(callback, asyncState),
                new object[] {  },
                result => { System.Collections.ObjectModel.ObservableCollection<BackupFile> retVal = ((BackupService)(this)).EndGetBackupFiles(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetBackupFilesCompleted != null) this.GetBackupFilesCompleted(this, new GetBackupFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// A backup's Result arrives here. When the service itself answered, IsSucceeded and
        /// ErrorType tell success from failure.
        /// </summary>
        public event System.EventHandler<BackupCompletedEventArgs> BackupCompleted;

        System.IAsyncResult BackupService.BeginBackup(int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBackup(actorID, callback, asyncState);
        }

        Result BackupService.EndBackup(System.IAsyncResult result) {
            return base.Channel.EndBackup(result);
        }

        public void BackupAsync(int actorID) {
            this.BackupAsync(actorID, null);
        }

        public void BackupAsync(int actorID, object userState) {
            // actorID is boxed into inValues and unboxed by index in the begin delegate, so the
            // array order and the casts must stay in step.
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((BackupService)(this)).BeginBackup(((int)(inValues[0])), callback, asyncState),
                new object[] { actorID },
                result => { Result retVal = ((BackupService)(this)).EndBackup(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.BackupCompleted != null) this.BackupCompleted(this, new BackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        public event System.EventHandler<RestoreCompletedEventArgs> RestoreCompleted;

        System.IAsyncResult BackupService.BeginRestore(string fileName, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestore(fileName, actorID, callback, asyncState);
        }

        Result BackupService.EndRestore(System.IAsyncResult result) {
            return base.Channel.EndRestore(result);
        }

        public void RestoreAsync(string fileName, int actorID) {
            this.RestoreAsync(fileName, actorID, null);
        }

        public void RestoreAsync(string fileName, int actorID, object userState) {
            // inValues holds fileName and then actorID. The begin delegate reads them by those
            // indexes, so swapping the array order would make the casts throw
            // InvalidCastException.
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((BackupService)(this)).BeginRestore(((string)(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { fileName, actorID },
                result => { Result retVal = ((BackupService)(this)).EndRestore(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RestoreCompleted != null) this.RestoreCompleted(this, new RestoreCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Delete reports through a Result, just like Backup and Restore, read from results[0].
        /// </summary>
        public event System.EventHandler<DeleteCompletedEventArgs> DeleteCompleted;

        System.IAsyncResult BackupService.BeginDelete(string fileName, int actorID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDelete(fileName, actorID, callback, asyncState);
        }

        Result BackupService.EndDelete(System.IAsyncResult result) {
            return base.Channel.EndDelete(result);
        }

        public void DeleteAsync(string fileName, int actorID) {
            this.DeleteAsync(fileName, actorID, null);
        }

        public void DeleteAsync(string fileName, int actorID, object userState) {
            // Has the same three-delegate shape as RestoreAsync, with fileName and then actorID in
            // inValues.
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((BackupService)(this)).BeginDelete(((string)(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { fileName, actorID },
                result => { Result retVal = ((BackupService)(this)).EndDelete(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.DeleteCompleted != null) this.DeleteCompleted(this, new DeleteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }
    }
}
