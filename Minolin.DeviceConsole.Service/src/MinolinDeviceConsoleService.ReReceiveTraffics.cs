/*
 * Handles a retransfer-traffics event from the client socket. When the socket reports success, it
 * re-receives the single BeginDate–EndDate range, unless that begin date is already in
 * dailyReceivedAttendances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Solmevel;
using Minolin.DeviceConsole.Service;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        private Result ClientSocketService_OnRetransferTraffics(ClientSocketService.OnRetransferTrafficsEventArgs e)
        {
            if (e.ResultCode == Result.Success)
            {
                // A date already in the list skips the call and still returns Success. A negative
                // result from ReReceiveTraffics becomes InternalError.
                if (!dailyReceivedAttendances.Contains(e.BeginDate))
                {
                    if (ReReceiveTraffics(new List<Tuple<DateTime, DateTime>> { 
                            new Tuple<DateTime, DateTime>(e.BeginDate, e.EndDate) },
                            true, true) < 0)
                        return Result.InternalError;
                }

            }
            else
            {
                // A failed event result is handed back unchanged.
                return e.ResultCode;
            }
            return Result.Success;
        }
    }
}
