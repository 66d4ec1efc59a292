/*
 * Turns on HTTP GET metadata publishing for a WCF service host, reusing any
 * ServiceMetadataBehavior already in its description instead of adding another.
 */
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Minolin.Time.Device.Service
{
    public static class ServiceHostExtension
    {
        public static void EnableMetaData(this ServiceHost host)
        {
            ServiceMetadataBehavior metadataBehavior;
            // Behaviors is keyed by type, so adding a second ServiceMetadataBehavior would throw;
            // the existing instance is updated instead.
            if (host.Description.Behaviors.Contains(typeof(ServiceMetadataBehavior)))
            {
                metadataBehavior = host.Description.Behaviors[typeof(ServiceMetadataBehavior)] as ServiceMetadataBehavior;
            }
            else
            {
                metadataBehavior = new ServiceMetadataBehavior();
                host.Description.Behaviors.Add(metadataBehavior);
            }
            metadataBehavior.HttpGetEnabled = true;
        }
    }
}
