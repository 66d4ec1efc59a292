using System;
using System.ServiceModel.Channels;
using System.Threading;
using Solmevel.ServiceModel.ClientBaseHelper;

namespace Solmevel.ServiceModel
{
    /// <summary>
    /// Base of the generated proxies: a channel of TChannel over TBinding to one address, reached
    /// through Channel for the blocking and Begin/End forms, and through InvokeAsync for the
    /// event-based form.
    /// </summary>
    public class WcfClientBase<TChannel, TBinding>
        where TChannel : class
        where TBinding : Binding, new()
    {
        readonly ChannelSource<TChannel> prvSource;
        readonly bool prvUseSynchronizationContext;

        public WcfClientBase(string address)
            : this(address, true, null)
        {
        }

        /// <summary>
        /// With useSynchronizationContext the completion events of InvokeAsync are raised on the
        /// synchronization context of the calling thread (a UI thread), otherwise on the thread
        /// that finished the call.
        /// </summary>
        public WcfClientBase(string address, bool useSynchronizationContext, BindingOptionsClass options)
        {
            prvUseSynchronizationContext = useSynchronizationContext;
            prvSource = new ChannelSource<TChannel>(address, BindingOptionsClass.CreateBinding<TBinding>(options), options);
        }

        protected TChannel Channel
        {
            get { return prvSource.Channel; }
        }

        /// <summary>
        /// Starts begin with inValues and raises completed with the values end returns, or with
        /// the error either of them threw.
        /// </summary>
        protected void InvokeAsync<T>(BeginOperationDelegate begin, EndOperationDelegate end, EventHandler<T> completed, object userState, params object[] inValues)
            where T : OperationCompletedEventArgs, new()
        {
            OperationInvoker.Invoke(this, prvUseSynchronizationContext ? SynchronizationContext.Current : null, begin, end, completed, userState, inValues);
        }

        public void Close()
        {
            prvSource.Close();
        }
    }

    static class OperationInvoker
    {
        internal static void Invoke<T>(object sender, SynchronizationContext context, BeginOperationDelegate begin, EndOperationDelegate end, EventHandler<T> completed, object userState, object[] inValues)
            where T : OperationCompletedEventArgs, new()
        {
            try
            {
                begin(inValues, result =>
                {
                    object[] values = null;
                    Exception error = null;
                    try
                    {
                        values = end(result);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    Raise(sender, context, completed, userState, values, error);
                }, userState);
            }
            catch (Exception e)
            {
                Raise(sender, context, completed, userState, null, e);
            }
        }

        static void Raise<T>(object sender, SynchronizationContext context, EventHandler<T> completed, object userState, object[] values, Exception error)
            where T : OperationCompletedEventArgs, new()
        {
            var args = new T { Error = error, UserState = userState };
            if (error == null && values != null)
            {
                try
                {
                    args.SetValues(values);
                }
                catch (Exception e)
                {
                    args.Error = e;
                }
            }
            if (completed == null)
                return;
            if (context != null)
                context.Post(state => completed(sender, args), null);
            else
                completed(sender, args);
        }
    }
}
