/*
 * Exposes request-workflow operations as a WCF service contract for a Silverlight client. Each
 * operation is a thin wrapper: it hands a lambda, the caller's token and its own MethodBase to
 * GlobalClass.RunWithCheck, and the lambda forwards to a RequestClass method. The lambda's
 * parameter comes from RunWithCheck, and most operations pass it on as the acting user's ID.
 * Queries return Item1 of the call's value, while operations whose lambda yields a Result return
 * the call's value directly. One shared instance serves concurrent calls and keeps no fields, so
 * the calls share no state here.
 */
namespace Minolin.Time.Silverlight.Web.Web_Services
{
    using Solmevel;
    using Solmevel.ServiceModel;
    using Minolin.Time.Framework;
    using Minolin.Time.General;
    using Minolin.Time.Request;
    using Minolin.Time.Report;
    using Minolin.Time.Traffic;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class RequestService
    {
        [MethodID(128)]
        [OperationContract]
        public List<RequestType> GetRequestTypes(byte[] token)
        {
            // GetCurrentMethod is evaluated in this method's body, not inside the lambda. So
            // RunWithCheck receives GetRequestTypes itself, with its MethodID attribute. The
            // lambda ignores its parameter because RequestClass.GetRequestTypes takes no user.
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.GetRequestTypes();
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(129)]
        [OperationContract]
        public List<RequestCategory> GetRequestCategories(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // Categories are read for the ID that RunWithCheck hands to the lambda,
                          // not for an ID sent by the client.
                          return RequestClass.GetRequestCategories(userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(130)]
        [OperationContract]
        public List<RequestInfo> GetRequestsByCategory(byte[] token, byte categoryID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.GetRequestsByCategory(categoryID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(131)]
        [OperationContract]
        public List<RequestInfo> GetMonthRequestsByCategory(byte[] token, int userID, byte categoryID, DateTime monthStart, DateTime monthEnd)
        {
            // Here the client's userID parameter chooses whose requests are read, and the lambda's
            // own value, userIDD, goes unused.
            return GlobalClass.RunWithCheck(
                      (userIDD) =>
                      {
                          // Requests are fetched from monthStart onward. The upper bound,
                          // monthEnd, is applied afterwards in memory.
                          var tmplist = RequestClass.GetRequestsByCategory(categoryID, monthStart, userID);
                          // A result of exactly one item whose RequestID is -1 is returned
                          // untouched, skipping the monthEnd filter.
                          if (tmplist.Count == 1 && tmplist[0].RequestID == -1)
                              return tmplist;
                          else
                          {
                              // The comparison is strict, so a request whose EndDate equals
                              // monthEnd stays. One ending even a moment later is removed from the
                              // list in place.
                              tmplist.RemoveBy(n => n.EndDate > monthEnd);
                              return tmplist;
                          }
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(132)]
        [OperationContract]
        public Result UpdateRequest(byte[] token, Minolin.Time.Request.Request request, bool confirmed)
        {
            // The value of RunWithCheck is itself a Result here, so it is returned whole rather
            // than through Item1. The confirmed flag goes through unchanged.
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.UpdateRequest(request, userID, confirmed);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(133)]
        [OperationContract]
        public Result AddRequest(byte[] token, Minolin.Time.Request.Request request, bool confirmed)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.AddRequest(request, userID, confirmed);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(134)]
        [OperationContract]
        public Result RemoveRequest(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.RemoveRequest(requestID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(135)]
        [OperationContract]
        public Minolin.Time.Request.Request GetRequest(byte[] token, int requestID)
        {
            // The request is looked up by requestID alone; the ID from RunWithCheck is not passed
            // on, unlike in RemoveRequest.
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.GetRequest(requestID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(136)]
        [OperationContract]
        public List<Minolin.Time.Request.Traffic> GetTraffics(byte[] token, int userID, DateTime date)
        {
            // date.Date drops the time of day before the lambda runs. So a date at 14:30 becomes
            // that day's midnight as the start and the next midnight as the end. The client's
            // userID selects whose traffics are read.
            var date2 = date.Date;
            return GlobalClass.RunWithCheck(
                      (userIDD) =>
                      {
                          return RequestClass.GetTraffics(userID, date2, date2.AddDays(1));
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(137)]
        [OperationContract]
        public List<RequestTargetInfo> GetRequestTargetInfo(byte[] token, int? officeID, int? workGroupID, int? transportServiceID, DateTime? startDate, DateTime? endDate)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // All five filters are nullable and pass through as given. The ID from
                          // RunWithCheck is not used.
                          return RequestClass.GetRequestTargetInfo(officeID, workGroupID, transportServiceID,startDate,endDate);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(138)]
        [OperationContract]
        public Result CancelRevokeRequest(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.CancelRevokeRequest(requestID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(139)]
        [OperationContract]
        public Result RevokeRequest(byte[] token, StatusInfo info)
        {
            // RevokeRequest takes a StatusInfo, while CancelRevokeRequest takes only a request ID.
            // The approve and refer pairs below split their arguments the same way.
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.RevokeRequest(info, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(140)]
        [OperationContract]
        public Result CancelApproveRequest(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.CancelApproveRequest(requestID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(141)]
        [OperationContract]
        public Result ApproveRequest(byte[] token, StatusInfo info, bool isConfirmed)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // Argument order differs here: isConfirmed comes before the user ID,
                          // whereas UpdateRequest and AddRequest pass confirmed last.
                          return RequestClass.ApproveRequest(info, isConfirmed, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(142)]
        [OperationContract]
        public Result CancelReferRequest(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.CancelReferRequest(requestID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(143)]
        [OperationContract]
        public Result ReferRequest(byte[] token, StatusInfo referInfo)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.ReferRequest(referInfo, userID);
                      }, token, MethodBase.GetCurrentMethod(), true);
        }

        [MethodID(144)]
        [OperationContract]
        public List<RequestData> GetRequestDatas(byte[] token, byte category, int? requestSubTypeID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // The call resolves to the GetRequestData overload taking a category,
                          // subtype and user. GetSearchRequestData and GetRequestData below reach
                          // other overloads of the same name.
                          return RequestClass.GetRequestData(category, requestSubTypeID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(145)]
        [OperationContract]
        public List<RequestData> GetSearchRequestData(byte[] token, byte? category, int? requestSubTypeID, string targetPersonelCode, string RequesterPersonelCode,
                        int? targetWorkGroupID, int? targetOfficeID, DateTime? startDate, DateTime? endDate, byte state, bool hasAllChild)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // The literal false fills the argument between state and hasAllChild, so
                          // clients cannot set it. Category is nullable here, unlike in
                          // GetRequestDatas.
                          return RequestClass.GetRequestData(category, requestSubTypeID, targetPersonelCode, RequesterPersonelCode,
                          targetWorkGroupID, targetOfficeID, startDate, endDate, state, false, hasAllChild, userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(146)]
        [OperationContract]
        public List<TrafficInfo> GetShiftItemTraffics(byte[] token, int userID, DateTime start)
        {
            return GlobalClass.RunWithCheck(
                      (userIDD) =>
                      {
                          // The start value is passed on as given, with no truncation to midnight
                          // as GetTraffics does. The client's userID chooses the person, and
                          // userIDD goes unused.
                          return RequestClass.GetShiftItemTraffics(userID, start);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(147)]
        [OperationContract]
        public InOutControl GetUsersInVacationMission(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // Yields one InOutControl built for the ID from RunWithCheck, rather
                          // than a list.
                          return RequestClass.GetUsersInVacationMission(userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [MethodID(148)]
        [OperationContract]
        public List<ParentTarget> GetParentTargets(byte[] token, int requesterID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // The client's requesterID selects the parent targets, and the ID from
                          // RunWithCheck is ignored.
                          return RequestClass.GetParentTargets(requesterID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }
        
        [MethodID(149)]
        [OperationContract]
        public byte[] GetRequestAttachment(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // The attachment returns as raw bytes in Item1, looked up by request ID
                          // only.
                          return RequestClass.GetRequestAttachment(requestID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }
        
        /// <summary>
        /// This and every later operation lack a MethodID attribute, though each still passes its
        /// MethodBase to RunWithCheck.
        /// </summary>
        [OperationContract]
        public List<RequestDataInfo> GetRequestDataInfos(byte[] token, byte? categoryID, byte? requestTypeID, int? requestSubTypeID, string personnelCode, DateTime? startDate, DateTime? endDate)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.GetRequestDataInfos(categoryID, requestTypeID, requestSubTypeID, personnelCode, startDate, endDate, userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public RequestData GetRequestData(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          // This single-argument overload of RequestClass.GetRequestData returns
                          // one RequestData rather than a list.
                          return RequestClass.GetRequestData(requestID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public Result RecoverRequest(byte[] token, int requestID)
        {
            return GlobalClass.RunWithCheck(
                       (userID) =>
                       {
                           // Like the other state changes, this returns the Result from
                           // RunWithCheck directly, passing the ID from RunWithCheck as the user.
                           return RequestClass.RecoverRequest(requestID, userID);
                       }, token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        public List<RequestTrackingInfo> GetRequestTrackingInfos(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                      (userID) =>
                      {
                          return RequestClass.GetRequestTrackingInfos(userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public List<RequestDataInfo> GetRequestTrakings(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                      (actorID) =>
                      {
                          // Both IDs reach RequestClass in this order: actorID, the value from
                          // RunWithCheck, then userID, sent by the client.
                          return RequestClass.GetRequestTrakings(actorID, userID);
                      }, token, MethodBase.GetCurrentMethod(), true).Item1;
        }
    }
}
