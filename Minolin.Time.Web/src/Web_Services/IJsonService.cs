/*
 * Declares a WCF service contract whose operations are served as JSON over HTTP, covering sign-in
 * and sign-out, leave and attendance requests, traffic records and panels, lookup lists, settings
 * and password change. Reads use GET, and each argument is bound from one segment of the
 * UriTemplate path. Writes and session actions use POST with a JSON body. No UriTemplate is given
 * for the POST operations, so WCF uses the operation name as the path, for example POST to Login.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Minolin.Time.Web.Web_Clients;
using System.ServiceModel.Activation;

namespace Minolin.Time.Web.Web_Services
{
    /// <summary>
    /// ServiceKnownType registers RequestInfo with the serializer for every operation in this
    /// contract, so instances of it can be sent or received where a declared type does not name it
    /// directly.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(RequestInfo))]
    public interface IJsonService
    {
        // login
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result Login(UserInfo login);
        /// <summary>
        /// This takes no parameters, so the request body carries no data, and any session state it
        /// acts on must come from outside the message.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result Logout();
        // data
        [OperationContract]
        [WebGet(
            UriTemplate = "GetUserRequests/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        RequestInfo[] GetUserRequests(string random);
        /// <summary>
        /// Every GET template ends in {random}. A value that changes per call gives a distinct URL,
        /// so a response cached for an earlier URL is not reused. The value is still bound to a
        /// parameter.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetVerifyRequests/{requestCatetoryID}/{requestSubTypeID}/{personnelCode}/{startDate}/{endDate}/{pageNumber}/{isRefresh}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        RequestInfo[] GetVerifyRequests(string requestCatetoryID, string requestSubTypeID, string personnelCode, string startDate, string endDate, string pageNumber,string isRefresh, string random);
        /// <summary>
        /// Path variables bind to parameters by name and must be strings, so numeric IDs arrive as
        /// text and must be parsed elsewhere. For example, GET GetRequestData/42/7 gives requestID
        /// "42" and random "7".
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetRequestData/{requestID}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        RequestData GetRequestData(string requestID, string random);
        [OperationContract]
        [WebGet(
            UriTemplate = "GetRequestTypes/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        NameIDPair[] GetRequestTypes(string random);
        /// <summary>
        /// typeID selects the parent type, whose IDs come from GetRequestTypes, and the result
        /// lists that type's sub types.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetRequestSubTypes/{typeID}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        RequestType[] GetRequestSubTypes(string typeID, string random);
        /// <summary>
        /// With the default bare body style, the single Request parameter is the whole JSON body,
        /// not a property wrapped under its name.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result AddRequest(Request request);
        /// <summary>
        /// date fills one path segment, so it cannot contain a '/' unless it is encoded. Otherwise
        /// it would split into extra segments and the template would not match.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetUserTraffics/{date}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Traffic[] GetUserTraffics(string date, string random);
        /// <summary>
        /// With a bare body and one int parameter, the POST body is a plain JSON number such as 42.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result RemoveRequest(int requestID);
        [OperationContract]
        [WebGet(
            UriTemplate = "GetRequest/{requestID}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Request GetRequest(string requestID, string random);
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result EditRequest(Request request);
        /// <summary>
        /// ApproveRequest, ReferRequest and RevokeRequest all take a RequestStatusInfo body and
        /// differ only in the operation path that is invoked.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result ApproveRequest(RequestStatusInfo statusInfo);
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result ReferRequest(RequestStatusInfo statusInfo);
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result RevokeRequest(RequestStatusInfo statusInfo);
        [OperationContract]
        [WebGet(
            UriTemplate = "GetWorkGroups/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        NameIDPair[] GetWorkGroups(string random);
        [OperationContract]
        [WebGet(
            UriTemplate = "GetOffices/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        NameIDPair[] GetOffices(string random);
        /// <summary>
        /// Eleven path segments must all be present and non-empty for this template to match.
        /// Filters such as pageNumber and isRefresh arrive as text, as in GetVerifyRequests.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetSearchRequests/{requestTypeID}/{requestSubTypeID}/{requestStatusID}/{workGroupID}/{officeID}/{personnelCode}/{startDate}/{endDate}/{pageNumber}/{isRefresh}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        RequestInfo[] GetSearchRequests(string requestTypeID, string requestSubTypeID, string requestStatusID, string workGroupID, string officeID, string personnelCode, string startDate, string endDate, string pageNumber, string isRefresh, string random);
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result CancelRequest(int requestID);
        /// <summary>
        /// isVerifyCall arrives as text, and how it changes the returned list is decided by the
        /// implementing class.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "GetRequestStatusTypes/{isVerifyCall}/{random}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        NameIDPair[] GetRequestStatusTypes(string isVerifyCall, string random);
        [OperationContract]
        [WebGet(
          UriTemplate = "GetParentTargets/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        ParentTarget[] GetParentTargets(string random);
        /// <summary>
        /// code and isCurrentMonth are shared with GetUserTrafficReport, so the panel and the
        /// report are keyed the same way.
        /// </summary>
        [OperationContract]
        [WebGet(
          UriTemplate = "GetUserTrafficPanel/{code}/{isCurrentMonth}/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        UserTrafficPanel GetUserTrafficPanel(string code, string isCurrentMonth, string random);
        [OperationContract]
        [WebGet(
          UriTemplate = "GetUserTrafficPanelSummary/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        UserTrafficPanelSummary GetUserTrafficPanelSummary(string random);
        /// <summary>
        /// workGroupID and officeID match the IDs returned by GetWorkGroups and GetOffices.
        /// </summary>
        [OperationContract]
        [WebGet(
          UriTemplate = "GetUserDatas/{workGroupID}/{officeID}/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        UserData[] GetUserDatas(string workGroupID, string officeID, string random);
        [OperationContract]
        [WebGet(
          UriTemplate = "GetUserTrafficReport/{code}/{isCurrentMonth}/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        UserTrafficReport GetUserTrafficReport(string code, string isCurrentMonth, string random);
        /// <summary>
        /// DataContractJsonSerializer writes a Dictionary&lt;string, string&gt; as an array of
        /// objects with Key and Value members, not as one JSON object with named properties.
        /// </summary>
        [OperationContract]
        [WebGet(
          UriTemplate = "GetSettings/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        Dictionary<string, string> GetSettings(string random);
        [OperationContract]
        [WebGet(
          UriTemplate = "GetUserAccessProfile/{random}",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json
        )]
        UserAccessProfile[] GetUserAccessProfile(string random);
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result ChangePassword(Password password);
        /// <summary>
        /// This is a POST with no parameters and no UriTemplate, so callers reach it at the
        /// GetCaptcha path with an empty body and not through a GET like the other Get operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json
        )]
        Result GetCaptcha();

    }
}
