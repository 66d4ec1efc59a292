/*
 * Exposes traffic (attendance) lookups and imports as WCF operations. Each operation wraps a
 * single TrafficClass call in GlobalClass.RunWithCheck, passing the caller's token, the MethodBase
 * of the running operation, and a delegate that receives an int user ID. Query operations return
 * Item1 of RunWithCheck's result. Import and add operations return its result directly as a
 * Framework.Result. The class holds no fields, so calls share no state here.
 */
using Minolin.Time.General;
using Minolin.Time.Traffic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Multiple means one service instance handles
    /// all requests at the same time. Any field added to this class would therefore be shared
    /// across concurrent calls and would need its own synchronization.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TrafficService
    {
        [MethodID(179)]
        [OperationContract]
        public List<TrafficUser> GetTrafficUsers(byte[] token, byte organizationID, int? officeID, int? workGroupID, int? positionID, string personnelCode, DateTime dateTime)
        {
            // The user ID that RunWithCheck passes into the delegate is forwarded to TrafficClass,
            // together with the caller's filters. Only Item1 of the returned value reaches the
            // client.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return TrafficClass.GetTrafficUsers(organizationID, officeID, workGroupID, positionID, personnelCode, dateTime, userID);
            }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(180)]
        [OperationContract]
        public TrafficDayInfoShiftItem GetTrafficShiftItems(byte[] token, int userID, DateTime start, DateTime end)
        {
            // The delegate's own argument (userIDD) is ignored. Shift items are read for the
            // userID given by the client, over the range from start to end.
            return GlobalClass.RunWithCheck(delegate (int userIDD)
            {
                return TrafficClass.GetTrafficShiftItems(userID, start, end);
            }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(181)]
        [OperationContract]
        public Framework.Result ImportTraffic(byte[] token, TrafficImport traffic)
        {
            // Only the import record is forwarded to TrafficClass.AddTraffic. The delegate's user
            // ID is not passed on.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return TrafficClass.AddTraffic(traffic);
            }, token, System.Reflection.MethodBase.GetCurrentMethod());
        }

        [MethodID(182)]
        [OperationContract]
        public Framework.Result ImportTraffics(byte[] token, List<TrafficImport> traffics)
        {
            // The user ID supplied by RunWithCheck goes to AddTraffics together with the whole
            // list, in a single call.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return TrafficClass.AddTraffics(traffics, userID);
            }, token, System.Reflection.MethodBase.GetCurrentMethod());
        }

        [MethodID(183)]
        [OperationContract]
        public TrafficUser GetTrafficUser(byte[] token, int userID, DateTime dateTime)
        {
            // The client-supplied userID selects the user, and the delegate's userIDD is unused.
            return GlobalClass.RunWithCheck(delegate (int userIDD)
            {
                return TrafficClass.GetTrafficUser(userID, dateTime);
            }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(184)]
        [OperationContract]
        public List<TrafficPanelUser> GetTrafficPanelUsers(byte[] token, byte organizationID, int? officeID, int? workGroupID, string personnelCode, bool isJustPresence, TimeSpan? firstFromTime, TimeSpan? firstToTime, TimeSpan? lastFromTime, TimeSpan? lastToTime)
        {
            // None of the nullable filters or time windows is checked here. All of them go
            // unchanged to TrafficClass, and the delegate's user ID is not used.
            return GlobalClass.RunWithCheck(delegate (int userID)
                {
                    return TrafficClass.GetTrafficPanelUsers(organizationID, officeID, workGroupID, personnelCode, isJustPresence, firstFromTime, firstToTime, lastFromTime, lastToTime);
                }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(185)]
        [OperationContract]
        public List<Process.UserTrafficInfo> GetTrafficPanelDetails(byte[] token, byte organizationID, int? officeID, int? workGroupID, string personnelCode, bool isJustPresence)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return TrafficClass.GetTrafficPanelDetails(organizationID, officeID, workGroupID, personnelCode, isJustPresence);
            }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(186)]
        [OperationContract]
        public Framework.Result AddTraffic(byte[] token, Traffic.Traffic traffic)
        {
            // This overload of AddTraffic takes a Traffic.Traffic plus the delegate's user ID. It
            // differs from the TrafficImport overload used by ImportTraffic.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return TrafficClass.AddTraffic(traffic, userID);
            }, token, System.Reflection.MethodBase.GetCurrentMethod());
        }

        [OperationContract]
        public List<TrafficImport> GetUserAllTraffics(byte[] token, int userID, DateTime start, DateTime end)
        {
            // Records are fetched for the client-supplied userID between start and end, and the
            // delegate's userIDD is ignored. The MethodBase passed in carries no MethodID
            // attribute, unlike the other operations.
            return GlobalClass.RunWithCheck(delegate (int userIDD)
            {
                return TrafficClass.GetUserAllTraffics(userID, start, end);
            }, token, System.Reflection.MethodBase.GetCurrentMethod()).Item1;
        }
    }
}
