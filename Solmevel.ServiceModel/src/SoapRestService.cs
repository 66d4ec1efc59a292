using System.ServiceModel;
using System.ServiceModel.Channels;
using Solmevel.ServiceModel.Host;

namespace Solmevel.ServiceModel
{
    /// <summary>
    /// A singleton host with two endpoints for TContract: SOAP on TBinding at the address, and
    /// REST with JSON (wrapped bodies) at the address + "/rest". Cross-origin requests to the REST
    /// endpoint are answered only when OnCorsRequest allows them.
    /// </summary>
    public abstract class SoapRestService<TContract, TBinding> : WcfSingletonService<TContract, TBinding>
        where TContract : class
        where TBinding : Binding, new()
    {
        const string RestAddress = "rest";

        protected SoapRestService(string address, BindingOptionsClass bindingOptions, ServiceOptionsClass serviceOptions)
            : base(address, bindingOptions, serviceOptions)
        {
        }

        protected override void AddEndpoints(ServiceHost host, BindingOptionsClass bindingOptions)
        {
            var binding = BindingOptionsClass.CreateBinding<WebHttpBinding>(bindingOptions);
            var endpoint = host.AddServiceEndpoint(typeof(TContract), binding, RestAddress);
            endpoint.Behaviors.Add(new RestBehavior(OnCorsRequest));
            BindingOptionsClass.ApplyTo(endpoint, bindingOptions);
            // Under Mono the SOAP endpoint at the root is only reached when it is added after
            // the endpoint below it.
            base.AddEndpoints(host, bindingOptions);
        }

        /// <summary>
        /// Decides a cross-origin request; by default none is allowed.
        /// </summary>
        protected virtual void OnCorsRequest(CorsRequestArgs args)
        {
        }
    }
}
