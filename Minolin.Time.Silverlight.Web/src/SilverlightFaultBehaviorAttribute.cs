/*
 * A WCF service behaviour, put on a service class as an attribute, that adds one message inspector
 * to each endpoint of the host. The inspector does nothing with requests and, just before a fault
 * reply is sent, sets its HTTP status to 200.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// Service behaviour that answers faults with HTTP 200 instead of 500, so the Silverlight client
    /// (whose browser stack hides the body of a 500) receives the fault itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SilverlightFaultBehaviorAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// This method and Validate are left empty, because the behaviour adds no binding
        /// parameters and checks nothing.
        /// </summary>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // Only a ChannelDispatcher exposes Endpoints, so any other ChannelDispatcherBase
                // is skipped.
                var channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                if (channelDispatcher == null)
                    continue;
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new SilverlightFaultMessageInspector());
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        private sealed class SilverlightFaultMessageInspector : IDispatchMessageInspector
        {
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                // No correlation state is needed, since BeforeSendReply looks only at the reply.
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                // Replies that are not faults keep their status untouched.
                if (reply != null && reply.IsFault)
                {
                    var property = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.OK };
                    // Storing the property under its well-known name replaces any HTTP response
                    // property already on the reply.
                    reply.Properties[HttpResponseMessageProperty.Name] = property;
                }
            }
        }
    }
}
