/*
 * Provides extension methods that run an action once on a thread-pool thread after a delay of
 * timeout milliseconds, which must be greater than 0. The wait is registered on an event that is
 * never set, so it always ends by timing out. The callback then unregisters the wait and invokes
 * the action with the stored parameter.
 */
using System;
using System.Threading;

namespace Minolin.Time.Device.Service.PlugIn
{
    public static class Threading
    {
        private static readonly ManualResetEvent Infinity = new ManualResetEvent(false);

        private class TaskInfo
        {
            public object State;
            public RegisteredWaitHandle Handle;
        }
        public static void DeferedInvoke(this Action action, int timeout)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            DeferedInvoke<object>(_ => action(), null, timeout);
        }

        public static void DeferedInvoke<T>(this Action<T> action, T param, int timeout)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            if (timeout <= 0)
            {
                throw new ArgumentException("Argument timeout must be greater than 0");
            }
            var info = new TaskInfo();
            info.State = param;
            // The lock keeps the callback from reading Handle before RegisterWaitForSingleObject
            // has returned and stored it, in case the timeout fires first.
            lock (info)
            {
                info.Handle = ThreadPool.RegisterWaitForSingleObject(Infinity,
                    (n, m) =>
                    {
                        var tmp = (TaskInfo)n;
                        lock (tmp)
                        {
                            tmp.Handle.Unregister(null);
                        }
                        action((T)tmp.State);
                    },
                    info, timeout, true);
            }
        }
    }
}
