using System;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

namespace Minolin.Time.Device.Service
{
    public class DeviceServiceTargetFactory : ServiceHostFactory
    {
        protected override System.ServiceModel.ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            // The check runs before the base host is built, so an unsupported type fails without a
            // host; the message names the full type.
            if (!typeof(IDeviceServiceTarget).IsAssignableFrom(serviceType))
                throw new InvalidOperationException(
                    "The type '" + serviceType.AssemblyQualifiedName + "' must implement 'IDeviceServiceTarget' interface.");

            var host = base.CreateServiceHost(serviceType, baseAddresses);

            var httpBinding = new System.ServiceModel.BasicHttpBinding();

            // An empty address puts the endpoint at each base address itself.
            host.AddServiceEndpoint(typeof(IDeviceServiceTarget), httpBinding, "");

            return host;
        }

    }
}
