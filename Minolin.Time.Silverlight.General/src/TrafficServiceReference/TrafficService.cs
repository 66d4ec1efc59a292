namespace Minolin.Time.Silverlight.General.TrafficServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="TrafficServiceReference.TrafficService")]
    public interface TrafficService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetTrafficUsers", ReplyAction="urn:TrafficService/GetTrafficUsersResponse")]
        System.IAsyncResult BeginGetTrafficUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> positionID, string personnelCode, System.DateTime dateTime, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<TrafficUser> EndGetTrafficUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetTrafficShiftItems", ReplyAction="urn:TrafficService/GetTrafficShiftItemsResponse")]
        System.IAsyncResult BeginGetTrafficShiftItems(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState);
        
        TrafficDayInfoShiftItem EndGetTrafficShiftItems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/ImportTraffic", ReplyAction="urn:TrafficService/ImportTrafficResponse")]
        System.IAsyncResult BeginImportTraffic(byte[] token, TrafficImport traffic, System.AsyncCallback callback, object asyncState);
        
        Result EndImportTraffic(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/ImportTraffics", ReplyAction="urn:TrafficService/ImportTrafficsResponse")]
        System.IAsyncResult BeginImportTraffics(byte[] token, System.Collections.ObjectModel.ObservableCollection<TrafficImport> traffics, System.AsyncCallback callback, object asyncState);
        
        Result EndImportTraffics(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetTrafficUser", ReplyAction="urn:TrafficService/GetTrafficUserResponse")]
        System.IAsyncResult BeginGetTrafficUser(byte[] token, int userID, System.DateTime dateTime, System.AsyncCallback callback, object asyncState);
        
        TrafficUser EndGetTrafficUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetTrafficPanelUsers", ReplyAction="urn:TrafficService/GetTrafficPanelUsersResponse")]
        System.IAsyncResult BeginGetTrafficPanelUsers(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.Nullable<System.TimeSpan> firstFromTime, System.Nullable<System.TimeSpan> firstToTime, System.Nullable<System.TimeSpan> lastFromTime, System.Nullable<System.TimeSpan> lastToTime, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<TrafficPanelUser> EndGetTrafficPanelUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetTrafficPanelDetails", ReplyAction="urn:TrafficService/GetTrafficPanelDetailsResponse")]
        System.IAsyncResult BeginGetTrafficPanelDetails(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID, string personnelCode, bool isJustPresence, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<UserTrafficInfo> EndGetTrafficPanelDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/AddTraffic", ReplyAction="urn:TrafficService/AddTrafficResponse")]
        System.IAsyncResult BeginAddTraffic(byte[] token, Traffic traffic, System.AsyncCallback callback, object asyncState);
        
        Result EndAddTraffic(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:TrafficService/GetUserAllTraffics", ReplyAction="urn:TrafficService/GetUserAllTrafficsResponse")]
        System.IAsyncResult BeginGetUserAllTraffics(byte[] token, int userID, System.DateTime start, System.DateTime end, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<TrafficImport> EndGetUserAllTraffics(System.IAsyncResult result);
    }
}
