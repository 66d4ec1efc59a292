/*
 * Extends a timed wait: after each timeout, WaitOne waits again while less than the timeout has
 * passed since the last ResetTimeout call.
 */
using System;
using System.Threading;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    public class ResetTimeoutEventWaitHandle : EventWaitHandle
    {
        /// <summary>
        /// Tick count of the last ResetTimeout call; it stays zero until then, so the first
        /// timed-out wait returns false.
        /// </summary>
        private long prvLastReset;

        public ResetTimeoutEventWaitHandle(bool initralState, EventResetMode eventResetMode)
            : base(initralState, eventResetMode)
        {
        }

        public void ResetTimeout()
        {
            prvLastReset = DateTime.Now.Ticks;
        }

        public override bool WaitOne(int millisecondsTimeout)
        {
            while (true)
            {
                if (base.WaitOne(millisecondsTimeout))
                    return true;

                var div = DateTime.Now.Ticks - prvLastReset;

                // Ticks are 100 ns, so /10000 gives ms: a 5000 ms timeout with a reset 2000 ms ago
                // leaves 3000, and another full wait starts.
                var ms = millisecondsTimeout - div / 10000;

                if (ms <= 0)
                    return false;
            }
        }
    }
}
