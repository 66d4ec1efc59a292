/*
 * Declares the two service contracts: one sets process and backup schedules and returns a bool for
 * each, and the other takes three parameterless requests.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
namespace Minolin.Time.Commander.Socket
{
    [ServiceContract(Namespace = "http://www.vendor.example/time/commander")]
    public interface ICommanderControl
    {
        /// <summary>
        /// Async callers get this bool through the Completed event args' Result.
        /// </summary>
        [OperationContract()]
        bool SetProcessSchedule(TimeSpan startTime, TimeSpan period);

        [OperationContract()]
        bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count);
    }
    [ServiceContract(Namespace = "http://www.vendor.example/time/commander")]
    public interface ICommanderRequest
    {
        [OperationContract()]
        void Process();

        [OperationContract()]
        void AutoTraffic();

        [OperationContract()]
        void ProcessTraffic();

    }
}
