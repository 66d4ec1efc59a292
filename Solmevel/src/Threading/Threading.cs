using System;
using System.Collections.Generic;

namespace Solmevel.Threading
{
    public static class Threading
    {
        // Pending timers are held here until they fire, so the collector cannot drop them.
        private static readonly HashSet<System.Threading.Timer> Pending = new HashSet<System.Threading.Timer>();

        /// <summary>
        /// Runs the action once, on a thread-pool thread, after the given milliseconds.
        /// </summary>
        public static void DeferedInvoke(Action action, int milliseconds)
        {
            var holder = new System.Threading.Timer[1];
            holder[0] = new System.Threading.Timer(n =>
            {
                lock (Pending)
                    Pending.Remove(holder[0]);
                holder[0].Dispose();
                action();
            }, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            lock (Pending)
                Pending.Add(holder[0]);
            holder[0].Change(milliseconds, System.Threading.Timeout.Infinite);
        }
    }
}
