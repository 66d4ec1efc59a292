namespace Minolin.Time.Silverlight.General.BackupServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="BackupServiceReference.BackupService")]
    public interface BackupService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BackupService/GetBackupFiles", ReplyAction="urn:BackupService/GetBackupFilesResponse")]
        System.IAsyncResult BeginGetBackupFiles(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BackupFile> EndGetBackupFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BackupService/Backup", ReplyAction="urn:BackupService/BackupResponse")]
        System.IAsyncResult BeginBackup(int actorID, System.AsyncCallback callback, object asyncState);
        
        Result EndBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BackupService/Restore", ReplyAction="urn:BackupService/RestoreResponse")]
        System.IAsyncResult BeginRestore(string fileName, int actorID, System.AsyncCallback callback, object asyncState);
        
        Result EndRestore(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BackupService/Delete", ReplyAction="urn:BackupService/DeleteResponse")]
        System.IAsyncResult BeginDelete(string fileName, int actorID, System.AsyncCallback callback, object asyncState);
        
        Result EndDelete(System.IAsyncResult result);
    }
}
