/*
 * Exposes IRequestService over a WCF ClientBase channel. Callers can add, update and remove
 * requests, approve, refer and revoke them, and cancel each of those three. They can also read
 * requests, request data, request types, parent targets and traffics. Every method passes the
 * token first and returns what the service sends, so outcomes arrive in Result or as exceptions
 * from the channel. All calls on one instance share its channel, and after that channel faults a
 * new client has to be created.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class RequestServiceClient : System.ServiceModel.ClientBase<IRequestService>, IRequestService {
        
        /// <summary>
        /// Takes its binding and address from the application configuration rather than from code.
        /// </summary>
        public RequestServiceClient() {
        }
        
        /// <summary>
        /// Builds the channel from a binding and address given in code, so no configuration entry
        /// is needed.
        /// </summary>
        public RequestServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// AddRequest and UpdateRequest both send the whole Request and pass the confirmed flag
        /// through untouched.
        /// </summary>
        public Result AddRequest(byte[] token, Request request, bool confirmed) {
            return base.Channel.AddRequest(token, request, confirmed);
        }
        
        /// <summary>
        /// Approve, refer and revoke each take a StatusInfo. The Cancel method that matches each
        /// one names the request only by its int ID.
        /// </summary>
        public Result ApproveRequest(byte[] token, StatusInfo info, bool isConfirmed) {
            return base.Channel.ApproveRequest(token, info, isConfirmed);
        }
        
        public Result CancelApproveRequest(byte[] token, int requestID) {
            return base.Channel.CancelApproveRequest(token, requestID);
        }
        
        public Result CancelReferRequest(byte[] token, int requestID) {
            return base.Channel.CancelReferRequest(token, requestID);
        }
        
        public Result CancelRevokeRequest(byte[] token, int requestID) {
            return base.Channel.CancelRevokeRequest(token, requestID);
        }
        
        public List<ParentTarget> GetParentTargets(byte[] token, int requesterID) {
            return base.Channel.GetParentTargets(token, requesterID);
        }
        
        public Request GetRequest(byte[] token, int requestID) {
            return base.Channel.GetRequest(token, requestID);
        }
        
        public RequestData GetRequestData(byte[] token, int requestID) {
            return base.Channel.GetRequestData(token, requestID);
        }
        
        /// <summary>
        /// Any of the nullable filters may be null and is then sent as nil; the service decides
        /// what a null filter, or a null or empty personnelCode, means.
        /// </summary>
        public List<RequestDataInfo> GetRequestDataInfos(byte[] token, byte? categoryID, byte? requestTypeID, int? requestSubTypeID, string personnelCode, DateTime? startDate, DateTime? endDate) {
            return base.Channel.GetRequestDataInfos(token, categoryID, requestTypeID, requestSubTypeID, personnelCode, startDate, endDate);
        }
        
        public List<RequestInfo> GetRequestsByCategory(byte[] token, byte categoryID) {
            return base.Channel.GetRequestsByCategory(token, categoryID);
        }
        
        public List<RequestType> GetRequestTypes(byte[] token) {
            return base.Channel.GetRequestTypes(token);
        }
        
        /// <summary>
        /// System.Nullable&lt;DateTime&gt; is the same type as DateTime?. state and hasAllChild are
        /// not nullable, so they are always sent.
        /// </summary>
        public List<RequestData> GetSearchRequestData(byte[] token, byte? category, int? requestSubTypeID, string targetPersonelCode, string RequesterPersonelCode, int? targetWorkGroupID, int? targetOfficeID, System.Nullable<DateTime> startDate, System.Nullable<DateTime> endDate, byte state, bool hasAllChild) {
            return base.Channel.GetSearchRequestData(token, category, requestSubTypeID, targetPersonelCode, RequesterPersonelCode, targetWorkGroupID, targetOfficeID, startDate, endDate, state, hasAllChild);
        }
        
        public List<Traffic> GetTraffics(byte[] token, int userID, System.DateTime date) {
            return base.Channel.GetTraffics(token, userID, date);
        }
        
        public Result ReferRequest(byte[] token, StatusInfo referInfo) {
            return base.Channel.ReferRequest(token, referInfo);
        }
        
        public Result RemoveRequest(byte[] token, int requestID) {
            return base.Channel.RemoveRequest(token, requestID);
        }
        
        public Result RevokeRequest(byte[] token, StatusInfo info) {
            return base.Channel.RevokeRequest(token, info);
        }
        
        public Result UpdateRequest(byte[] token, Request request, bool confirmed) {
            return base.Channel.UpdateRequest(token, request, confirmed);
        }
    }
}
