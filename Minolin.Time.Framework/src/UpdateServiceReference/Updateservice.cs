namespace Minolin.Time.Framework.UpdateServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="UpdateServiceReference.UpdateService")]
    public interface UpdateService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/GetCustomerName", ReplyAction="urn:UpdateService/GetCustomerNameResponse")]
        string GetCustomerName();

        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/CheckUpdate", ReplyAction="urn:UpdateService/CheckUpdateResponse")]
        System.Collections.Generic.List<FileInfo> CheckUpdate(int productId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/GetUpdateFile", ReplyAction="urn:UpdateService/GetUpdateFileResponse")]
        File GetUpdateFile(int fileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/GetAbilities", ReplyAction="urn:UpdateService/GetAbilitiesResponse")]
        System.Collections.Generic.List<bool> GetAbilities(int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/GetProductName", ReplyAction="urn:UpdateService/GetProductNameResponse")]
        string GetProductName(byte productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/GetDataBaseBackup", ReplyAction="urn:UpdateService/GetDataBaseBackupResponse")]
        byte[] GetDataBaseBackup(byte productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/UpdateSetting", ReplyAction="urn:UpdateService/UpdateSettingResponse")]
        int UpdateSetting(string settingName, string settingValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UpdateService/UpdateBackupSetting", ReplyAction="urn:UpdateService/UpdateBackupSettingResponse")]
        int UpdateBackupSetting(string backupPath, string occurs, string databaseName);
    }
}
