/*
 * Declares service discovery: a refresh with a default timeout of 2000, starting and stopping
 * listening, lookup by service Guid, the current service's info, and a discovery event.
 */
using Minolin.MicroService.ServiceModel.Classes;
namespace Minolin.MicroService.ServiceModel;

public interface IServiceDiscovery
{
    event EventHandler<ServiceDiscoverEventArgs> ServiceDiscovered;
    Task RefreshAsync(int timeout = 2000);
    void StartListening();
    void StopListening();
    ServiceInfo[] DiscoveredServices { get; }
    ServiceInfo this[Guid serviceID] { get; }
    ServiceInfo CurrentServiceInfo { get;  }
}

public enum IPVersion : byte
{
    IPv4 = 0x04,
    IPv6 = 0x06
}
