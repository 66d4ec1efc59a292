namespace Minolin.Time.Silverlight.General.RequestServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="RequestServiceReference.RequestService")]
    public interface RequestService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestTypes", ReplyAction="urn:RequestService/GetRequestTypesResponse")]
        System.IAsyncResult BeginGetRequestTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestType> EndGetRequestTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestCategories", ReplyAction="urn:RequestService/GetRequestCategoriesResponse")]
        System.IAsyncResult BeginGetRequestCategories(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestCategory> EndGetRequestCategories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestsByCategory", ReplyAction="urn:RequestService/GetRequestsByCategoryResponse")]
        System.IAsyncResult BeginGetRequestsByCategory(byte[] token, byte categoryID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestInfo> EndGetRequestsByCategory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetMonthRequestsByCategory", ReplyAction="urn:RequestService/GetMonthRequestsByCategoryResponse")]
        System.IAsyncResult BeginGetMonthRequestsByCategory(byte[] token, int userID, byte categoryID, System.DateTime monthStart, System.DateTime monthEnd, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestInfo> EndGetMonthRequestsByCategory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/UpdateRequest", ReplyAction="urn:RequestService/UpdateRequestResponse")]
        System.IAsyncResult BeginUpdateRequest(byte[] token, Request request, bool confirmed, System.AsyncCallback callback, object asyncState);
        
        Result EndUpdateRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/AddRequest", ReplyAction="urn:RequestService/AddRequestResponse")]
        System.IAsyncResult BeginAddRequest(byte[] token, Request request, bool confirmed, System.AsyncCallback callback, object asyncState);
        
        Result EndAddRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/RemoveRequest", ReplyAction="urn:RequestService/RemoveRequestResponse")]
        System.IAsyncResult BeginRemoveRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequest", ReplyAction="urn:RequestService/GetRequestResponse")]
        System.IAsyncResult BeginGetRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Request EndGetRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetTraffics", ReplyAction="urn:RequestService/GetTrafficsResponse")]
        System.IAsyncResult BeginGetTraffics(byte[] token, int userID, System.DateTime date, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Traffic> EndGetTraffics(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestTargetInfo", ReplyAction="urn:RequestService/GetRequestTargetInfoResponse")]
        System.IAsyncResult BeginGetRequestTargetInfo(byte[] token, System.Nullable<int> officeID, System.Nullable<int> workGroupID, System.Nullable<int> transportServiceID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestTargetInfo> EndGetRequestTargetInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/CancelRevokeRequest", ReplyAction="urn:RequestService/CancelRevokeRequestResponse")]
        System.IAsyncResult BeginCancelRevokeRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Result EndCancelRevokeRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/RevokeRequest", ReplyAction="urn:RequestService/RevokeRequestResponse")]
        System.IAsyncResult BeginRevokeRequest(byte[] token, StatusInfo info, System.AsyncCallback callback, object asyncState);
        
        Result EndRevokeRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/CancelApproveRequest", ReplyAction="urn:RequestService/CancelApproveRequestResponse")]
        System.IAsyncResult BeginCancelApproveRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Result EndCancelApproveRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/ApproveRequest", ReplyAction="urn:RequestService/ApproveRequestResponse")]
        System.IAsyncResult BeginApproveRequest(byte[] token, StatusInfo info, bool isConfirmed, System.AsyncCallback callback, object asyncState);
        
        Result EndApproveRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/CancelReferRequest", ReplyAction="urn:RequestService/CancelReferRequestResponse")]
        System.IAsyncResult BeginCancelReferRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Result EndCancelReferRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/ReferRequest", ReplyAction="urn:RequestService/ReferRequestResponse")]
        System.IAsyncResult BeginReferRequest(byte[] token, StatusInfo referInfo, System.AsyncCallback callback, object asyncState);
        
        Result EndReferRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestDatas", ReplyAction="urn:RequestService/GetRequestDatasResponse")]
        System.IAsyncResult BeginGetRequestDatas(byte[] token, byte category, System.Nullable<int> requestSubTypeID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestData> EndGetRequestDatas(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetSearchRequestData", ReplyAction="urn:RequestService/GetSearchRequestDataResponse")]
        System.IAsyncResult BeginGetSearchRequestData(byte[] token, System.Nullable<byte> category, System.Nullable<int> requestSubTypeID, string targetPersonelCode, string RequesterPersonelCode, System.Nullable<int> targetWorkGroupID, System.Nullable<int> targetOfficeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, byte state, bool hasAllChild, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestData> EndGetSearchRequestData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetShiftItemTraffics", ReplyAction="urn:RequestService/GetShiftItemTrafficsResponse")]
        System.IAsyncResult BeginGetShiftItemTraffics(byte[] token, int userID, System.DateTime start, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<TrafficInfo> EndGetShiftItemTraffics(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetUsersInVacationMission", ReplyAction="urn:RequestService/GetUsersInVacationMissionResponse")]
        System.IAsyncResult BeginGetUsersInVacationMission(byte[] token, System.AsyncCallback callback, object asyncState);
        
        InOutControl EndGetUsersInVacationMission(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetParentTargets", ReplyAction="urn:RequestService/GetParentTargetsResponse")]
        System.IAsyncResult BeginGetParentTargets(byte[] token, int requesterID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ParentTarget> EndGetParentTargets(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestAttachment", ReplyAction="urn:RequestService/GetRequestAttachmentResponse")]
        System.IAsyncResult BeginGetRequestAttachment(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetRequestAttachment(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestDataInfos", ReplyAction="urn:RequestService/GetRequestDataInfosResponse")]
        System.IAsyncResult BeginGetRequestDataInfos(byte[] token, System.Nullable<byte> categoryID, System.Nullable<byte> requestTypeID, System.Nullable<int> requestSubTypeID, string personnelCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestDataInfo> EndGetRequestDataInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestData", ReplyAction="urn:RequestService/GetRequestDataResponse")]
        System.IAsyncResult BeginGetRequestData(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        RequestData EndGetRequestData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/RecoverRequest", ReplyAction="urn:RequestService/RecoverRequestResponse")]
        System.IAsyncResult BeginRecoverRequest(byte[] token, int requestID, System.AsyncCallback callback, object asyncState);
        
        Result EndRecoverRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestTrackingInfos", ReplyAction="urn:RequestService/GetRequestTrackingInfosResponse")]
        System.IAsyncResult BeginGetRequestTrackingInfos(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestTrackingInfo> EndGetRequestTrackingInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RequestService/GetRequestTrakings", ReplyAction="urn:RequestService/GetRequestTrakingsResponse")]
        System.IAsyncResult BeginGetRequestTrakings(byte[] token, int userID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RequestDataInfo> EndGetRequestTrakings(System.IAsyncResult result);
    }
}
