/*
 * Runs an action on a Solmevel Dispatcher and returns the Result, and optionally an output, that
 * the action stored. Each CustomInvoke overload wraps the action in a DisptcherResult holder and
 * passes the holder to Invoke as its state argument. The lambda casts the holder back and calls
 * Act, which hands the holder to the action. After Invoke returns, the overload copies Result and
 * Output out of the holder, so they carry the action's values only if Invoke ran it before
 * returning.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Runtime.Remoting;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    /// <summary>
    /// Gives the action a set-only Result, so it can report an outcome without reading one.
    /// </summary>
    public interface IDisptcherResult
    {
        Result Result { set; }
    }

    public static class Helper
    {
        class DisptcherResult : IDisptcherResult
        {
            public System.Action<IDisptcherResult> prvAction;

            public DisptcherResult(System.Action<IDisptcherResult> action)
            {
                prvAction = action;
            }

            public void Act()
            {
                prvAction(this);
            }

            public Result Result { get; set; }
        }

        /// <summary>
        /// Invoke's uint return is passed back as it is. If the action never sets Result, the
        /// caller gets the property's default.
        /// </summary>
        public static uint CustomInvoke(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult> action, out Result result)
        {
            var tmpRes = new DisptcherResult(action);
            var res = dispatcher.Invoke(n => ((DisptcherResult)n).Act(), tmpRes);
            result = tmpRes.Result;
            return res;
        }

        /// <summary>
        /// Generic holder that carries Arg into the action and Output and Result back to the
        /// overload that created it.
        /// </summary>
        class DisptcherResult<In, Out> : IDisptcherResult<In, Out>
        {
            System.Action<IDisptcherResult<In, Out>> prvAction;

            public DisptcherResult(In arg, System.Action<IDisptcherResult<In, Out>> action)
            {
                prvAction = action;
                Arg = arg;
            }

            public void Act()
            {
                prvAction(this);
            }

            public In Arg { get; private set; }

            public Out Output { get; set; }
            public Result Result { get; set; }
        }

        public static uint CustomInvoke<In>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<In, object>> action, In arg, out Result result)
        {
            var tmpRes = new DisptcherResult<In, object>(arg, action);
            var res = dispatcher.Invoke(n => ((DisptcherResult<In, object>)n).Act(), tmpRes);
            result = tmpRes.Result;
            return res;
        }

        /// <summary>
        /// The holder is built with a null Arg, so actions for this overload must not read it.
        /// </summary>
        public static uint CustomInvoke<Out>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<object, Out>> action, out Out output, out Result result)
        {
            var tmpRes = new DisptcherResult<object, Out>(null, action);
            var res = dispatcher.Invoke(n => ((DisptcherResult<object, Out>)n).Act(), tmpRes);
            output = tmpRes.Output;
            result = tmpRes.Result;
            return res;
        }

        public static uint CustomInvoke<In, Out>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<In, Out>> action, In arg, out Out output, out Result result)
        {
            var tmpRes = new DisptcherResult<In, Out>(arg, action);
            var res = dispatcher.Invoke(n => ((DisptcherResult<In, Out>)n).Act(), tmpRes);
            output = tmpRes.Output;
            result = tmpRes.Result;
            return res;
        }
    }
}
