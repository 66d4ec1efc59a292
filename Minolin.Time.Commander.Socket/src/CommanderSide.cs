/*
 * Builds the commander end of the link, the mirror of ClientSide. It hosts an ICommanderControl
 * service at its own base address and holds a proxy that sends Process, AutoTraffic and
 * ProcessTraffic requests to a separate remote address. Four constructors let the caller supply a
 * binding for the host, the proxy, both or neither; any side without one gets basic HTTP with
 * one-hour timeouts. The proxy offers each request in blocking, Begin/End and event-based forms.
 * The two client contract interfaces reuse the service contract names and namespace, so their
 * messages match the contracts declared in ICommanderControl.cs.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
namespace Minolin.Time.Commander.Socket
{
    /// <summary>
    /// T is the control service type WCF creates for each call. As with ClientSide, the host is
    /// only constructed here, and the caller must open Host.
    /// </summary>
    public class CommanderSide<T> where T : ICommanderControl
    {
        private CommanderHost<T> prvHost;
        private CommanderRequestClient prvClient;

        /// <summary>
        /// The host and proxy addresses are independent here, unlike ClientSide, which derives both
        /// from one base address.
        /// </summary>
        public CommanderSide(String baseAddress, String remoteAddress)
        {
            this.prvHost = new CommanderHost<T>(baseAddress);
            this.prvClient = new CommanderRequestClient(remoteAddress);
        }
        /// <summary>
        /// baseBinding replaces the default only for the hosted endpoint; the proxy keeps the
        /// one-hour basic HTTP binding.
        /// </summary>
        public CommanderSide(String baseAddress, Binding baseBinding, String remoteAddress)
        {
            this.prvHost = new CommanderHost<T>(baseAddress, baseBinding);
            this.prvClient = new CommanderRequestClient(remoteAddress);
        }
        /// <summary>
        /// remoteBinding applies only to the proxy; the host keeps the default one-hour basic HTTP
        /// binding.
        /// </summary>
        public CommanderSide(String baseAddress, String remoteAddress, Binding remoteBinding)
        {
            this.prvHost = new CommanderHost<T>(baseAddress);
            this.prvClient = new CommanderRequestClient(remoteAddress, remoteBinding);
        }
        /// <summary>
        /// The caller supplies both bindings, so neither side uses the one-hour default.
        /// </summary>
        public CommanderSide(String baseAddress, Binding baseBinding, String remoteAddress, Binding remoteBinding)
        {
            this.prvHost = new CommanderHost<T>(baseAddress, baseBinding);
            this.prvClient = new CommanderRequestClient(remoteAddress, remoteBinding);
        }

        public CommanderRequestClient Client { get { return prvClient; } }

        public ServiceHost Host { get { return prvHost; } }

        /// <summary>
        /// Exposes ICommanderControl at the base address itself, because the endpoint's relative
        /// address is empty.
        /// </summary>
        class CommanderHost<TT> : ServiceHost where TT : ICommanderControl
        {
            public CommanderHost(String baseAddress)
                : base(typeof(TT), new System.Uri[] { new System.Uri(baseAddress) })
            {
                // One-hour send and receive timeouts, the same default the proxies use.
                this.AddServiceEndpoint(typeof(ICommanderControl), new BasicHttpBinding() { SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0) }, "");
            }
            public CommanderHost(String baseAddress, System.ServiceModel.Channels.Binding baseBinding)
                : base(typeof(TT), new System.Uri[] { new System.Uri(baseAddress) })
            {
                // The caller's binding is used as given. Its scheme must match baseAddress, or WCF
                // cannot place the empty relative address on a base address.
                this.AddServiceEndpoint(typeof(ICommanderControl), baseBinding, "");
            }
        }

        /// <summary>
        /// Proxy for the request contract. None of the three operations returns a value, so their
        /// completed events carry only Error, Cancelled and UserState.
        /// </summary>
        public class CommanderRequestClient : System.ServiceModel.ClientBase<ICommanderRequestClient>, ICommanderRequestClient
        {
            /// <summary>
            /// Each operation's three delegates are created on its first Async call and cached for
            /// later calls.
            /// </summary>
            private BeginOperationDelegate onBeginProcessDelegate;

            private EndOperationDelegate onEndProcessDelegate;

            private System.Threading.SendOrPostCallback onProcessCompletedDelegate;

            private BeginOperationDelegate onBeginAutoTrafficDelegate;

            private EndOperationDelegate onEndAutoTrafficDelegate;

            private System.Threading.SendOrPostCallback onAutoTrafficCompletedDelegate;

            private BeginOperationDelegate onBeginProcessTrafficDelegate;

            private EndOperationDelegate onEndProcessTrafficDelegate;

            private System.Threading.SendOrPostCallback onProcessTrafficCompletedDelegate;

            /// <summary>
            /// Defaults to basic HTTP with one-hour send and receive timeouts, matching
            /// CommanderHost.
            /// </summary>
            public CommanderRequestClient(String remoteAddress)
                : base(new BasicHttpBinding() { SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0) }, new EndpointAddress(remoteAddress))
            { }
            /// <summary>
            /// Accepts any binding; the remote address must use a scheme that binding supports.
            /// </summary>
            public CommanderRequestClient(string remoteAddress, Binding binding)
                : base(binding, new System.ServiceModel.EndpointAddress(remoteAddress))
            { }

            public event System.EventHandler<ProcessCompletedEventArgs> ProcessCompleted;

            public void Process()
            {
                this.Channel.Process();
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public System.IAsyncResult BeginProcess(System.AsyncCallback callback, object asyncState)
            {
                return this.Channel.BeginProcess(callback, asyncState);
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public void EndProcess(System.IAsyncResult result)
            {
                this.Channel.EndProcess(result);
            }

            /// <summary>
            /// The operation takes no inputs, so inValues is ignored; ProcessAsync passes null for
            /// it.
            /// </summary>
            private System.IAsyncResult OnBeginProcess(object[] inValues, System.AsyncCallback callback, object asyncState)
            {
                return this.BeginProcess(callback, asyncState);
            }

            /// <summary>
            /// Returns an empty array because there is no reply value to pass to the completed
            /// event.
            /// </summary>
            private object[] OnEndProcess(System.IAsyncResult result)
            {
                this.EndProcess(result);
                return new object[0];
            }

            /// <summary>
            /// When nothing is subscribed, the completion is dropped, including any error. A
            /// failure is not rethrown here; it is visible only as Error in the event args.
            /// </summary>
            private void OnProcessCompleted(object state)
            {
                if ((this.ProcessCompleted != null))
                {
                    System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs)(state));
                    this.ProcessCompleted(this, new ProcessCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                }
            }

            public void ProcessAsync()
            {
                this.ProcessAsync(null);
            }

            /// <summary>
            /// Chains OnBeginProcess, OnEndProcess and OnProcessCompleted through
            /// ClientBase.InvokeAsync. The completed event is raised on the synchronization context
            /// that was current at this call, such as a UI thread.
            /// </summary>
            public void ProcessAsync(object userState)
            {
                if ((this.onBeginProcessDelegate == null))
                {
                    this.onBeginProcessDelegate = new BeginOperationDelegate(this.OnBeginProcess);
                }
                if ((this.onEndProcessDelegate == null))
                {
                    this.onEndProcessDelegate = new EndOperationDelegate(this.OnEndProcess);
                }
                if ((this.onProcessCompletedDelegate == null))
                {
                    this.onProcessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessCompleted);
                }
                base.InvokeAsync(this.onBeginProcessDelegate, null, this.onEndProcessDelegate, this.onProcessCompletedDelegate, userState);
            }

            public event System.EventHandler<AutoTrafficCompletedEventArgs> AutoTrafficCompleted;

            public void AutoTraffic()
            {
                this.Channel.AutoTraffic();
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public System.IAsyncResult BeginAutoTraffic(System.AsyncCallback callback, object asyncState)
            {
                return this.Channel.BeginAutoTraffic(callback, asyncState);
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public void EndAutoTraffic(System.IAsyncResult result)
            {
                this.Channel.EndAutoTraffic(result);
            }

            private System.IAsyncResult OnBeginAutoTraffic(object[] inValues, System.AsyncCallback callback, object asyncState)
            {
                return this.BeginAutoTraffic(callback, asyncState);
            }

            private object[] OnEndAutoTraffic(System.IAsyncResult result)
            {
                this.EndAutoTraffic(result);
                return new object[0];
            }

            /// <summary>
            /// Same rule as OnProcessCompleted: no handler means the outcome is dropped.
            /// </summary>
            private void OnAutoTrafficCompleted(object state)
            {
                if ((this.AutoTrafficCompleted != null))
                {
                    System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs)(state));
                    this.AutoTrafficCompleted(this, new AutoTrafficCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                }
            }

            public void AutoTrafficAsync()
            {
                this.AutoTrafficAsync(null);
            }

            /// <summary>
            /// Same pipeline as ProcessAsync, with its own cached delegates, so Process and
            /// AutoTraffic calls do not share callbacks.
            /// </summary>
            public void AutoTrafficAsync(object userState)
            {
                if ((this.onBeginAutoTrafficDelegate == null))
                {
                    this.onBeginAutoTrafficDelegate = new BeginOperationDelegate(this.OnBeginAutoTraffic);
                }
                if ((this.onEndAutoTrafficDelegate == null))
                {
                    this.onEndAutoTrafficDelegate = new EndOperationDelegate(this.OnEndAutoTraffic);
                }
                if ((this.onAutoTrafficCompletedDelegate == null))
                {
                    this.onAutoTrafficCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAutoTrafficCompleted);
                }
                base.InvokeAsync(this.onBeginAutoTrafficDelegate, null, this.onEndAutoTrafficDelegate, this.onAutoTrafficCompletedDelegate, userState);
            }

            public event System.EventHandler<ProcessTrafficCompletedEventArgs> ProcessTrafficCompleted;

            public void ProcessTraffic()
            {
                this.Channel.ProcessTraffic();
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public System.IAsyncResult BeginProcessTraffic(System.AsyncCallback callback, object asyncState)
            {
                return this.Channel.BeginProcessTraffic(callback, asyncState);
            }

            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public void EndProcessTraffic(System.IAsyncResult result)
            {
                this.Channel.EndProcessTraffic(result);
            }

            private System.IAsyncResult OnBeginProcessTraffic(object[] inValues, System.AsyncCallback callback, object asyncState)
            {
                return this.BeginProcessTraffic(callback, asyncState);
            }

            private object[] OnEndProcessTraffic(System.IAsyncResult result)
            {
                this.EndProcessTraffic(result);
                return new object[0];
            }

            /// <summary>
            /// Same rule as the other completion handlers: no subscriber, no event.
            /// </summary>
            private void OnProcessTrafficCompleted(object state)
            {
                if ((this.ProcessTrafficCompleted != null))
                {
                    System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICommanderRequestClient>.InvokeAsyncCompletedEventArgs)(state));
                    this.ProcessTrafficCompleted(this, new ProcessTrafficCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                }
            }

            public void ProcessTrafficAsync()
            {
                this.ProcessTrafficAsync(null);
            }

            /// <summary>
            /// Follows the ProcessAsync pattern; userState returns unchanged in
            /// ProcessTrafficCompletedEventArgs to identify the call.
            /// </summary>
            public void ProcessTrafficAsync(object userState)
            {
                if ((this.onBeginProcessTrafficDelegate == null))
                {
                    this.onBeginProcessTrafficDelegate = new BeginOperationDelegate(this.OnBeginProcessTraffic);
                }
                if ((this.onEndProcessTrafficDelegate == null))
                {
                    this.onEndProcessTrafficDelegate = new EndOperationDelegate(this.OnEndProcessTraffic);
                }
                if ((this.onProcessTrafficCompletedDelegate == null))
                {
                    this.onProcessTrafficCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessTrafficCompleted);
                }
                base.InvokeAsync(this.onBeginProcessTrafficDelegate, null, this.onEndProcessTrafficDelegate, this.onProcessTrafficCompletedDelegate, userState);
            }
        }
    }

    /// <summary>
    /// Has no Result property because Process returns nothing; Error tells whether the call failed.
    /// </summary>
    public class ProcessCompletedEventArgs :
    System.ComponentModel.AsyncCompletedEventArgs
    {

        public ProcessCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
        }
    }

    /// <summary>
    /// Like ProcessCompletedEventArgs, it carries only the outcome fields of the base class.
    /// </summary>
    public class AutoTrafficCompletedEventArgs :
    System.ComponentModel.AsyncCompletedEventArgs
    {

        public AutoTrafficCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
        }
    }

    /// <summary>
    /// Like ProcessCompletedEventArgs, it carries only the outcome fields of the base class.
    /// </summary>
    public class ProcessTrafficCompletedEventArgs :
    System.ComponentModel.AsyncCompletedEventArgs
    {

        public ProcessTrafficCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
        }
    }
    /// <summary>
    /// Name is set to ICommanderRequest and the namespace equals that service contract's. Message
    /// actions are built from namespace, contract name and operation name, so this client's calls
    /// match what the service side expects.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.vendor.example/time/commander", Name = "ICommanderRequest")]
    public interface ICommanderRequestClient
    {

        [System.ServiceModel.OperationContractAttribute()]
        void Process();

        /// <summary>
        /// AsyncPattern makes BeginProcess and EndProcess the asynchronous form of the same Process
        /// operation. EndProcess needs no attribute of its own, and no extra message goes on the
        /// wire.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        System.IAsyncResult BeginProcess(System.AsyncCallback callback, object asyncState);

        void EndProcess(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        void AutoTraffic();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        System.IAsyncResult BeginAutoTraffic(System.AsyncCallback callback, object asyncState);

        void EndAutoTraffic(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        void ProcessTraffic();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        System.IAsyncResult BeginProcessTraffic(System.AsyncCallback callback, object asyncState);

        void EndProcessTraffic(System.IAsyncResult result);
    }

    /// <summary>
    /// Named ICommanderControl in the same namespace, so it matches the contract CommanderHost
    /// exposes.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.vendor.example/time/commander", Name = "ICommanderControl")]
    public interface ICommanderControlClient
    {

        [System.ServiceModel.OperationContractAttribute()]
        bool SetProcessSchedule(TimeSpan startTime, TimeSpan period);

        /// <summary>
        /// The Begin/End pair maps onto the SetProcessSchedule operation and returns its bool
        /// through EndSetProcessSchedule.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        System.IAsyncResult BeginSetProcessSchedule(TimeSpan startTime, TimeSpan period, System.AsyncCallback callback, object asyncState);

        bool EndSetProcessSchedule(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count);

        /// <summary>
        /// The Begin/End pair maps onto the SetBackupSchedule operation, with count sent as the
        /// third input.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        System.IAsyncResult BeginSetBackupSchedule(TimeSpan startTime, TimeSpan period, int count, System.AsyncCallback callback, object asyncState);

        bool EndSetBackupSchedule(System.IAsyncResult result);
    }
}
