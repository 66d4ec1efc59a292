namespace Minolin.Time.Framework.BugServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="BugServiceReference.BugService")]
    public interface BugService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/GetBugStatusesList", ReplyAction="urn:BugService/GetBugStatusesListResponse")]
        System.Collections.Generic.List<BugStatusList> GetBugStatusesList(byte productID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBugStatusesList", ReplyAction="urn:BugService/GetBugStatusesListResponse")]
        System.IAsyncResult BeginGetBugStatusesList(byte productID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<BugStatusList> EndGetBugStatusesList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/GetBugsList", ReplyAction="urn:BugService/GetBugsListResponse")]
        System.Collections.Generic.List<BugList> GetBugsList(byte statusId, byte productID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBugsList", ReplyAction="urn:BugService/GetBugsListResponse")]
        System.IAsyncResult BeginGetBugsList(byte statusId, byte productID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<BugList> EndGetBugsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/RemoveBug", ReplyAction="urn:BugService/RemoveBugResponse")]
        int RemoveBug(int bugId, int actorID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/RemoveBug", ReplyAction="urn:BugService/RemoveBugResponse")]
        System.IAsyncResult BeginRemoveBug(int bugId, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndRemoveBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/GetBug", ReplyAction="urn:BugService/GetBugResponse")]
        Bug GetBug(int bugId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBug", ReplyAction="urn:BugService/GetBugResponse")]
        System.IAsyncResult BeginGetBug(int bugId, System.AsyncCallback callback, object asyncState);
        
        Bug EndGetBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/EditBugStatus", ReplyAction="urn:BugService/EditBugStatusResponse")]
        int EditBugStatus(int bugID, byte statusID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/EditBugStatus", ReplyAction="urn:BugService/EditBugStatusResponse")]
        System.IAsyncResult BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBugStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/AddBug", ReplyAction="urn:BugService/AddBugResponse")]
        int AddBug(Bug bug, int actorID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/AddBug", ReplyAction="urn:BugService/AddBugResponse")]
        System.IAsyncResult BeginAddBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndAddBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:BugService/EditBug", ReplyAction="urn:BugService/EditBugResponse")]
        int EditBug(Bug bug, int actorID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/EditBug", ReplyAction="urn:BugService/EditBugResponse")]
        System.IAsyncResult BeginEditBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBug(System.IAsyncResult result);
    }
}
