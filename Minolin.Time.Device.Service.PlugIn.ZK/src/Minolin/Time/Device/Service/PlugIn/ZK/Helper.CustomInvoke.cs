using System;
using Solmevel.Threading;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    public static partial class Helper
    {
        /// <summary>
        /// Runs the action on the dispatcher thread and waits for it. Result is what the action set
        /// (None when it set nothing); the returned value is the dispatcher's status (0 when the
        /// action ran without throwing).
        /// </summary>
        public static uint CustomInvoke(this Dispatcher dispatcher, Action<IDisptcherResult> action, out DeviceErrorType result)
        {
            var holder = new DisptcherResult();
            var status = dispatcher.Invoke(n => action((DisptcherResult)n), holder);
            result = holder.Result;
            return status;
        }

        /// <summary>
        /// As above, with an input the action reads from Arg and an output it writes to Output.
        /// </summary>
        public static uint CustomInvoke<In, Out>(this Dispatcher dispatcher, Action<IDisptcherResult<In, Out>> action, In arg, out Out output, out DeviceErrorType result)
        {
            var holder = new DisptcherResult<In, Out>(arg);
            var status = dispatcher.Invoke(n => action((DisptcherResult<In, Out>)n), holder);
            output = holder.Output;
            result = holder.Result;
            return status;
        }
    }
}
