using System;
using System.Linq;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

namespace Minolin.Time.Device.Service
{
    public class DeviceServiceTargetFactory : ServiceHostFactory
    {
        // The web host hands over the service name of the .svc; the type is looked up in the
        // loaded assemblies and handed on to the Type form.
        public override System.ServiceModel.ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            var serviceType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(constructorString, false)).FirstOrDefault(t => t != null);
            return CreateServiceHost(serviceType ?? Type.GetType(constructorString, true), baseAddresses);
        }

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
