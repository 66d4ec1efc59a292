using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Solmevel.ServiceModel.ClientBaseHelper;

namespace Solmevel.ServiceModel
{
    /// <summary>
    /// A class that implements TContract and is either its host or its client. As host, the
    /// instance itself serves every call (one instance, concurrent calls) on TBinding at the
    /// address; as client, Channel reaches the host at that address.
    /// </summary>
    public abstract class WcfSingletonServiceBase<TContract, TBinding>
        where TContract : class
        where TBinding : Binding, new()
    {
        readonly bool prvUseSynchronizationContext;
        readonly string prvAddress;
        readonly BindingOptionsClass prvBindingOptions;
        readonly ServiceOptionsClass prvServiceOptions;
        readonly ChannelSource<TContract> prvClient;
        ServiceHost prvHost;

        /// <summary>
        /// useSynchronizationContext: as host, calls are served on the synchronization context
        /// of the thread that opens it (a UI thread); as client, see WcfClientBase.
        /// </summary>
        protected WcfSingletonServiceBase(bool isHost, bool useSynchronizationContext, string address, BindingOptionsClass bindingOptions, ServiceOptionsClass serviceOptions)
        {
            IsHost = isHost;
            prvUseSynchronizationContext = useSynchronizationContext;
            prvAddress = address;
            prvBindingOptions = bindingOptions;
            prvServiceOptions = serviceOptions;
            if (!isHost)
                prvClient = new ChannelSource<TContract>(address, BindingOptionsClass.CreateBinding<TBinding>(bindingOptions), bindingOptions);
        }

        public bool IsHost { get; private set; }

        public event EventHandler Opened;
        public event EventHandler Closed;
        public event EventHandler Faulted;

        /// <summary>The context of the call being served (handlers run on the request thread).</summary>
        public OperationContext OperationContext
        {
            get { return System.ServiceModel.OperationContext.Current; }
        }

        protected TContract Channel
        {
            get
            {
                if (IsHost)
                    throw new InvalidOperationException("The host has no client channel.");
                return prvClient.Channel;
            }
        }

        /// <summary>
        /// As host, builds a new service host and opens it; as client, opens the channel.
        /// </summary>
        public void Open()
        {
            if (!IsHost)
            {
                ((ICommunicationObject)prvClient.Channel).Open();
                return;
            }
            var host = new ServiceHost(this, new Uri(prvAddress));
            var behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            behavior.InstanceContextMode = InstanceContextMode.Single;
            behavior.ConcurrencyMode = ConcurrencyMode.Multiple;
            behavior.UseSynchronizationContext = prvUseSynchronizationContext;
            if (prvServiceOptions != null)
            {
                behavior.IncludeExceptionDetailInFaults = prvServiceOptions.IncludeExceptionDetail;
                var scheme = host.BaseAddresses[0].Scheme;
                if (prvServiceOptions.EnableMetaData && (scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps))
                {
                    var metadata = host.Description.Behaviors.Find<ServiceMetadataBehavior>();
                    if (metadata == null)
                        host.Description.Behaviors.Add(metadata = new ServiceMetadataBehavior());
                    metadata.HttpGetEnabled = scheme == Uri.UriSchemeHttp;
                    metadata.HttpsGetEnabled = scheme == Uri.UriSchemeHttps;
                }
            }
            AddEndpoints(host, prvBindingOptions);
            host.Opened += (s, e) => Opened?.Invoke(this, e);
            host.Closed += (s, e) => Closed?.Invoke(this, e);
            host.Faulted += (s, e) => Faulted?.Invoke(this, e);
            prvHost = host;
            try
            {
                host.Open();
            }
            catch (Exception)
            {
                // The framework faults a host that fails to open; Mono leaves it as it was.
                prvHost = null;
                if (host.State != CommunicationState.Faulted)
                    Faulted?.Invoke(this, EventArgs.Empty);
                host.Abort();
                throw;
            }
        }

        /// <summary>
        /// Closes the host, or the client channel; a faulted host is aborted.
        /// </summary>
        public void Close()
        {
            if (!IsHost)
            {
                prvClient.Close();
                return;
            }
            var host = prvHost;
            prvHost = null;
            if (host == null)
                return;
            if (host.State == CommunicationState.Faulted)
                host.Abort();
            else
                host.Close();
        }

        /// <summary>
        /// Adds the TContract endpoint on TBinding at the address itself; a WebHttpBinding
        /// endpoint gets the web behaviour that maps its operations to URLs.
        /// </summary>
        protected virtual void AddEndpoints(ServiceHost host, BindingOptionsClass bindingOptions)
        {
            var binding = BindingOptionsClass.CreateBinding<TBinding>(bindingOptions);
            var endpoint = host.AddServiceEndpoint(typeof(TContract), binding, "");
            if (binding is WebHttpBinding)
                endpoint.Behaviors.Add(new WebHttpBehavior());
            BindingOptionsClass.ApplyTo(endpoint, bindingOptions);
        }
    }

    /// <summary>
    /// A WcfSingletonServiceBase that is always the host.
    /// </summary>
    public abstract class WcfSingletonService<TContract, TBinding> : WcfSingletonServiceBase<TContract, TBinding>
        where TContract : class
        where TBinding : Binding, new()
    {
        protected WcfSingletonService(string address)
            : this(address, null, null)
        {
        }

        protected WcfSingletonService(string address, BindingOptionsClass bindingOptions, ServiceOptionsClass serviceOptions)
            : base(true, true, address, bindingOptions, serviceOptions)
        {
        }
    }
}
