/*
 * Reprocesses one user's attendance through a single WCF operation, wrapped in
 * GlobalClass.RunWithCheck like the other services. One instance serves all calls concurrently
 * (Single, Multiple), and it keeps no fields between them.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Minolin.Time.Framework;
using Minolin.Time.General;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>Reprocesses a user's attendance from a date (the process engine, 085, through GlobalClass.TryProcess).</summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ProcessService
    {
        [OperationContract]
        public Result Process(byte[] token, int userID, DateTime start)
        {
            // Because && short-circuits, TryProcess runs only when InvalidUserProcess returns
            // true. Only that first call receives start. IsSucceeded is false if either call
            // returns false.
            return GlobalClass.RunWithCheck(actorID => new Result
            {
                IsSucceeded = UserUtil.InvalidUserProcess(userID, start, null, "ProcessService") && GlobalClass.TryProcess(userID, "ProcessService")
            }, token, MethodBase.GetCurrentMethod(), true);
        }
    }
}
