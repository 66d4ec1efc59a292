/*
 * Wires up the client end of a two-way HTTP link. It hosts a service that receives
 * ICommanderRequest calls, and it holds a proxy that sends schedule changes over the
 * ICommanderControl contract. ClientSide builds both from one base address: the listener goes at
 * the Notification path and the proxy at the Control path, and the caller opens the host.
 * CommanderRequestFactory serves the same request contract under a web host and picks Windows
 * transport security from an app setting. CommanderClient gives each control operation a blocking
 * form, a Begin/End form and an event-based form, and the event form runs through
 * ClientBase.InvokeAsync and the two completed-event-args types.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ServiceModel;
namespace Minolin.Time.Commander.Socket
{
    /// <summary>
    /// T is the service type WCF creates for incoming requests. The host is only built here, so
    /// callers must Open Host before the remote side can reach the notification endpoint.
    /// </summary>
    public class ClientSide<T> where T : ICommanderRequest
    {

        /// <summary>
        /// Owns the listener for incoming ICommanderRequest calls; outside code sees it only as a
        /// plain ServiceHost through Host.
        /// </summary>
        ClientHost<T> prvHost;
        CommanderClient prvClient;
        public ClientSide(String baseAddress)
        {
            this.prvHost = new ClientHost<T>(baseAddress);
            // Both addresses come from the same string. For example, a base ending in /c gives
            // .../c/Control for this proxy and .../c/Notification for the host, because the host
            // endpoint's address is relative to that base.
            this.prvClient = new CommanderClient(baseAddress + "/Control");
        }
        public CommanderClient Client { get { return prvClient; } }

        public ServiceHost Host { get { return prvHost; } }

        /// <summary>
        /// Listens at baseAddress + "/Notification". Note that the endpoint contract given here is
        /// ICommanderRequest, the constraint on TT.
        /// </summary>
        class ClientHost<TT> : ServiceHost where TT : ICommanderRequest
        {
            public ClientHost(String baseAddress)
                : base(typeof(TT), new System.Uri[] { new System.Uri(baseAddress) })
            {
                var binding = new BasicHttpBinding();
                // TimeSpan(1, 0, 0) is one hour (hours, minutes, seconds). Both timeouts are
                // raised to it, so a long call is not cut off by the shorter binding defaults.
                binding.SendTimeout = new TimeSpan(1, 0, 0);
                binding.ReceiveTimeout = new TimeSpan(1, 0, 0);
                // The relative address "Notification" is resolved against the base address passed
                // to the ServiceHost constructor.
                this.AddServiceEndpoint(typeof(ICommanderRequest), binding, "Notification");
            }
        }

    }
    /// <summary>
    /// Builds the service host for a .svc under a web host. It refuses any service type that does
    /// not implement ICommanderRequest and adds a single endpoint at the base address itself.
    /// </summary>
    public class CommanderRequestFactory : System.ServiceModel.Activation.ServiceHostFactory
    {
        /// <summary>
        /// The web host hands over the service name of the .svc; the type is looked up in the
        /// loaded assemblies and handed on to the Type form.
        /// </summary>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Takes the type from the first loaded assembly that knows the name. GetType with
            // false returns null instead of throwing, so assemblies without the type are skipped.
            var serviceType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(constructorString, false)).FirstOrDefault(t => t != null);
            // When no loaded assembly has the name, Type.GetType with throwOnError true throws for
            // an unknown name. So the Type overload never receives null from this path.
            return CreateServiceHost(serviceType ?? Type.GetType(constructorString, true), baseAddresses);
        }
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            // The check runs before the base host is built, so a wrong type fails with a message
            // that names it.
            if (!typeof(ICommanderRequest).IsAssignableFrom(serviceType))
                throw new InvalidOperationException("The type '" + serviceType.AssemblyQualifiedName + "' must implement 'ICommanderRequest' interface.");
            var result = base.CreateServiceHost(serviceType, baseAddresses);
            BasicHttpBinding binding;
            // A missing setting yields null, which leads to the plain binding.
            var credential = System.Configuration.ConfigurationManager.AppSettings.Get("CommanderServiceCredential");
            // The test is a substring match after lowercasing, so "Windows", "WINDOWS" or any
            // value containing "windows" selects Windows authentication. Any other value, or none,
            // gives a basic HTTP binding without security.
            if (credential != null && credential.ToLower().Contains("windows"))
            {
                // Transport mode needs an HTTPS base address, and the caller is authenticated with
                // Windows credentials at the HTTP level.
                binding = new BasicHttpBinding()
                {

                    Security = new BasicHttpSecurity()
                    {
                        Mode = BasicHttpSecurityMode.Transport,
                        Transport = new HttpTransportSecurity()
                        {
                            ClientCredentialType = HttpClientCredentialType.Windows
                        }
                    }
                };
            }
            else
            {
                binding = new BasicHttpBinding();
            }
            // The empty address puts the endpoint at the base address itself. This binding keeps
            // the default timeouts, unlike the one-hour bindings used elsewhere.
            result.AddServiceEndpoint(typeof(ICommanderRequest), binding, "");

            return result;
        }
    }

    /// <summary>
    /// Proxy for the control contract. Each operation comes in three forms: the blocking call, the
    /// Begin/End pair on the channel, and an Async method that reports through a Completed event.
    /// ClientBase creates the channel the first time Channel is used.
    /// </summary>
    public class CommanderClient : System.ServiceModel.ClientBase<ICommanderControlClient>, ICommanderControlClient
    {

        /// <summary>
        /// Each operation has three delegates. They are created on its first Async call and reused
        /// after that, so later calls allocate none.
        /// </summary>
        private BeginOperationDelegate onBeginSetProcessScheduleDelegate;

        private EndOperationDelegate onEndSetProcessScheduleDelegate;

        private System.Threading.SendOrPostCallback onSetProcessScheduleCompletedDelegate;

        private BeginOperationDelegate onBeginSetBackupScheduleDelegate;

        private EndOperationDelegate onEndSetBackupScheduleDelegate;

        private System.Threading.SendOrPostCallback onSetBackupScheduleCompletedDelegate;

        /// <summary>
        /// Uses a basic HTTP binding with one-hour send and receive timeouts, the same as
        /// ClientHost.
        /// </summary>
        public CommanderClient(String remoteAddress)
            : base(new BasicHttpBinding() { ReceiveTimeout = new TimeSpan(1, 0, 0), SendTimeout = new TimeSpan(1, 0, 0) }, new EndpointAddress(remoteAddress))
        {
        }

        public event System.EventHandler<SetProcessScheduleCompletedEventArgs> SetProcessScheduleCompleted;

        public bool SetProcessSchedule(System.TimeSpan startTime, System.TimeSpan period)
        {
            return base.Channel.SetProcessSchedule(startTime, period);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetProcessSchedule(System.TimeSpan startTime, System.TimeSpan period, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetProcessSchedule(startTime, period, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetProcessSchedule(System.IAsyncResult result)
        {
            return base.Channel.EndSetProcessSchedule(result);
        }

        /// <summary>
        /// Unpacks the inputs by position, so the order must match the array built in
        /// SetProcessScheduleAsync: index 0 is startTime and index 1 is period.
        /// </summary>
        private System.IAsyncResult OnBeginSetProcessSchedule(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.TimeSpan startTime = ((System.TimeSpan)(inValues[0]));
            System.TimeSpan period = ((System.TimeSpan)(inValues[1]));
            return this.BeginSetProcessSchedule(startTime, period, callback, asyncState);
        }

        /// <summary>
        /// Wraps the bool reply in a one-element array; SetProcessScheduleCompletedEventArgs.Result
        /// reads it back from index 0.
        /// </summary>
        private object[] OnEndSetProcessSchedule(System.IAsyncResult result)
        {
            bool retVal = this.EndSetProcessSchedule(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs on the synchronization context that InvokeAsync captured. If nothing is subscribed,
        /// the result is dropped, along with any error.
        /// </summary>
        private void OnSetProcessScheduleCompleted(object state)
        {
            if ((this.SetProcessScheduleCompleted != null))
            {
                System.ServiceModel.ClientBase<ICommanderControlClient>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICommanderControlClient>.InvokeAsyncCompletedEventArgs)(state));
                this.SetProcessScheduleCompleted(this, new SetProcessScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetProcessScheduleAsync(System.TimeSpan startTime, System.TimeSpan period)
        {
            this.SetProcessScheduleAsync(startTime, period, null);
        }

        /// <summary>
        /// Chains OnBeginSetProcessSchedule, OnEndSetProcessSchedule and the completed callback
        /// through ClientBase.InvokeAsync. userState comes back unchanged in the event args, so
        /// callers can tell overlapping calls apart.
        /// </summary>
        public void SetProcessScheduleAsync(System.TimeSpan startTime, System.TimeSpan period, object userState)
        {
            if ((this.onBeginSetProcessScheduleDelegate == null))
            {
                this.onBeginSetProcessScheduleDelegate = new BeginOperationDelegate(this.OnBeginSetProcessSchedule);
            }
            if ((this.onEndSetProcessScheduleDelegate == null))
            {
                this.onEndSetProcessScheduleDelegate = new EndOperationDelegate(this.OnEndSetProcessSchedule);
            }
            if ((this.onSetProcessScheduleCompletedDelegate == null))
            {
                this.onSetProcessScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetProcessScheduleCompleted);
            }
            base.InvokeAsync(this.onBeginSetProcessScheduleDelegate, new object[] {
                        startTime,
                        period}, this.onEndSetProcessScheduleDelegate, this.onSetProcessScheduleCompletedDelegate, userState);
        }

        public event System.EventHandler<SetBackupScheduleCompletedEventArgs> SetBackupScheduleCompleted;

        public bool SetBackupSchedule(System.TimeSpan startTime, System.TimeSpan period, int count)
        {
            return base.Channel.SetBackupSchedule(startTime, period, count);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetBackupSchedule(System.TimeSpan startTime, System.TimeSpan period, int count, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetBackupSchedule(startTime, period, count, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetBackupSchedule(System.IAsyncResult result)
        {
            return base.Channel.EndSetBackupSchedule(result);
        }

        /// <summary>
        /// Index 2 holds count, boxed as an int by SetBackupScheduleAsync; the unboxing cast
        /// depends on that array order.
        /// </summary>
        private System.IAsyncResult OnBeginSetBackupSchedule(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.TimeSpan startTime = ((System.TimeSpan)(inValues[0]));
            System.TimeSpan period = ((System.TimeSpan)(inValues[1]));
            int count = ((int)(inValues[2]));
            return this.BeginSetBackupSchedule(startTime, period, count, callback, asyncState);
        }

        private object[] OnEndSetBackupSchedule(System.IAsyncResult result)
        {
            bool retVal = this.EndSetBackupSchedule(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// As with the process schedule, no event is raised when no handler is attached.
        /// </summary>
        private void OnSetBackupScheduleCompleted(object state)
        {
            if ((this.SetBackupScheduleCompleted != null))
            {
                System.ServiceModel.ClientBase<ICommanderControlClient>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICommanderControlClient>.InvokeAsyncCompletedEventArgs)(state));
                this.SetBackupScheduleCompleted(this, new SetBackupScheduleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetBackupScheduleAsync(System.TimeSpan startTime, System.TimeSpan period, int count)
        {
            this.SetBackupScheduleAsync(startTime, period, count, null);
        }

        /// <summary>
        /// Same pipeline as SetProcessScheduleAsync with a third input. For example, (08:00, one
        /// day, 7) is packed as [08:00, one day, 7] and unpacked in that order by
        /// OnBeginSetBackupSchedule.
        /// </summary>
        public void SetBackupScheduleAsync(System.TimeSpan startTime, System.TimeSpan period, int count, object userState)
        {
            if ((this.onBeginSetBackupScheduleDelegate == null))
            {
                this.onBeginSetBackupScheduleDelegate = new BeginOperationDelegate(this.OnBeginSetBackupSchedule);
            }
            if ((this.onEndSetBackupScheduleDelegate == null))
            {
                this.onEndSetBackupScheduleDelegate = new EndOperationDelegate(this.OnEndSetBackupSchedule);
            }
            if ((this.onSetBackupScheduleCompletedDelegate == null))
            {
                this.onSetBackupScheduleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetBackupScheduleCompleted);
            }
            base.InvokeAsync(this.onBeginSetBackupScheduleDelegate, new object[] {
                        startTime,
                        period,
                        count}, this.onEndSetBackupScheduleDelegate, this.onSetBackupScheduleCompletedDelegate, userState);
        }
    }


    /// <summary>
    /// Carries the outcome of SetProcessScheduleAsync; Error, Cancelled and UserState come from the
    /// base class.
    /// </summary>
    public class SetProcessScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        public SetProcessScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                // Throws, wrapping Error, when the call failed, and also throws when it was
                // cancelled. Read Error and Cancelled first to avoid the exception.
                this.RaiseExceptionIfNecessary();
                // Index 0 holds the bool placed there by OnEndSetProcessSchedule.
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same shape as SetProcessScheduleCompletedEventArgs, for the backup call; results[0] comes
    /// from OnEndSetBackupSchedule.
    /// </summary>
    public class SetBackupScheduleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        public SetBackupScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
