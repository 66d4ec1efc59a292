using Solmevel.Threading;
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Helpful utillty methods for work with System.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Wraps a caller's action so it can run on the dispatcher and store its Result on this
        /// object for the caller to read afterwards.
        /// </summary>
        class DisptcherResult :IDisptcherResult
        {
            public System.Action<IDisptcherResult> prvAction;
            public DisptcherResult(System.Action<IDisptcherResult> action)
            {
                prvAction = action;
            }

            public void Act()
            {
                // The action receives the wrapper itself, which is how it reports Result (and
                // Output in the generic form) back to the caller.
                prvAction(this);
            }

            public Result Result
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Adds an input argument and an output value to the wrapper, so a single object carries
        /// data both to and from the dispatched action.
        /// </summary>
        class DisptcherResult<In, Out> : IDisptcherResult<In, Out>
        {
            public DisptcherResult(In arg, System.Action<IDisptcherResult<In, Out>> action)
            {
                prvAction = action;
                Arg = arg;
            }

            private System.Action<IDisptcherResult<In, Out>> prvAction;
            public void Act()
            {
                prvAction(this);
            }

            public In Arg
            {
                get;
                private set;
            }

            public Out Output
            {
                get;
                set;
            }

            public Result Result
            {
                get;
                set;
            }
        }

        /// <summary>
        /// A Utility method for invoking a Action of IDisptcherResult on Dispatcher.
        /// </summary>
        /// <param name="dispatcher">The Dispatcher.</param>
        /// <param name="action">The Action of IDisptcherResult.</param>
        /// <param name="result">The result of action acting.</param>
        /// <returns>The ID of invoke.</returns>
        public static uint CustomInvoke(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult> action, out Result result)
        {
            DisptcherResult disptcherResult = new DisptcherResult(action);
            // Result is read right after Invoke returns, so it reflects the action only if Invoke
            // runs it before returning; otherwise Result is still its default.
            var id = dispatcher.Invoke(n => (n as DisptcherResult).Act(), disptcherResult);
            result = disptcherResult.Result;
            return id;
        }

        /// <summary>
        /// A Utility method for invoking a Action of IDisptcherResult on Dispatcher.
        /// </summary>
        /// <typeparam name="In">The argument Type.</typeparam>
        /// <param name="dispatcher">The Dispatcher.</param>
        /// <param name="action">The Action of IDisptcherResult.</param>
        /// <param name="arg">The argument of invoking template.</param>
        /// <param name="result">The result of action acting.</param>
        /// <returns>The ID of invoke.</returns>
        public static uint CustomInvoke<In>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<In, object>> action, In arg, out Result result)
        {
            DisptcherResult<In, object> disptcherResult = new DisptcherResult<In, object>(arg, action);
            // The output slot is typed object and is never passed back out; only Result reaches
            // the caller.
            var id = dispatcher.Invoke(n => (n as DisptcherResult<In, object>).Act(), disptcherResult);
            result = disptcherResult.Result;

            return id;
        }

        /// <summary>
        /// A Utility method for invoking a Action of IDisptcherResult on Dispatcher.
        /// </summary>
        /// <typeparam name="Out">The output Type.</typeparam>
        /// <param name="dispatcher">The Dispatcher.</param>
        /// <param name="action">The Action of IDisptcherResult.</param>
        /// <param name="output">The result of action acting.</param>
        /// <param name="result">The result of action acting.</param>
        /// <returns>The ID of invoke.</returns>
        public static uint CustomInvoke<Out>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<object, Out>> action, out Out output, out Result result)
        {
            // No argument is needed in this form, so Arg stays null and the action should not rely
            // on it.
            DisptcherResult<object, Out> disptcherResult = new DisptcherResult<object, Out>(null, action);
            var id = dispatcher.Invoke(n => (n as DisptcherResult<object, Out>).Act(), disptcherResult);
            output = disptcherResult.Output;
            result = disptcherResult.Result;
            return id;
        }

        /// <summary>
        /// A Utility method for invoking a Action of IDisptcherResult on Dispatcher.
        /// </summary>
        /// <typeparam name="In">The argument Type.</typeparam>
        /// <typeparam name="Out">The output Type.</typeparam>
        /// <param name="dispatcher">The Dispatcher.</param>
        /// <param name="action">The Action of IDisptcherResult.</param>
        /// <param name="arg">The argument of invoking template.</param>
        /// <param name="output">The result of action acting.</param>
        /// <param name="result">The result of action acting.</param>
        /// <returns>The ID of invoke.</returns>
        public static uint CustomInvoke<In, Out>(this Solmevel.Threading.Dispatcher dispatcher, System.Action<IDisptcherResult<In, Out>> action, In arg, out Out output, out Result result)
        {
            DisptcherResult<In, Out> disptcherResult = new DisptcherResult<In, Out>(arg, action);
            var id = dispatcher.Invoke(n => (n as DisptcherResult<In, Out>).Act(), disptcherResult);
            // Output and Result are copied from the wrapper after Invoke, under the same rule that
            // the action must have run by then.
            output = disptcherResult.Output;
            result = disptcherResult.Result;
            return id;
        }
    }
}
