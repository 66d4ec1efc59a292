namespace Minolin.Time.Silverlight.General.BugServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="BugServiceReference.BugService")]
    public interface BugService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBugStatusesList", ReplyAction="urn:BugService/GetBugStatusesListResponse")]
        System.IAsyncResult BeginGetBugStatusesList(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BugStatusList> EndGetBugStatusesList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBugsList", ReplyAction="urn:BugService/GetBugsListResponse")]
        System.IAsyncResult BeginGetBugsList(byte statusID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<BugList> EndGetBugsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/RemoveBug", ReplyAction="urn:BugService/RemoveBugResponse")]
        System.IAsyncResult BeginRemoveBug(int bugID, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndRemoveBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/EditBugStatus", ReplyAction="urn:BugService/EditBugStatusResponse")]
        System.IAsyncResult BeginEditBugStatus(int bugID, byte statusID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBugStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/GetBug", ReplyAction="urn:BugService/GetBugResponse")]
        System.IAsyncResult BeginGetBug(int bugID, System.AsyncCallback callback, object asyncState);
        
        Bug EndGetBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/AddBug", ReplyAction="urn:BugService/AddBugResponse")]
        System.IAsyncResult BeginAddBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndAddBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/EditBug", ReplyAction="urn:BugService/EditBugResponse")]
        System.IAsyncResult BeginEditBug(Bug bug, int actorID, System.AsyncCallback callback, object asyncState);
        
        int EndEditBug(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:BugService/Test", ReplyAction="urn:BugService/TestResponse")]
        System.IAsyncResult BeginTest(int t, System.AsyncCallback callback, object asyncState);
        
        int EndTest(System.IAsyncResult result);
    }
}
