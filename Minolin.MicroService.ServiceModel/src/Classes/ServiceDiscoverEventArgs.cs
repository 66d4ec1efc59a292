/*
 * Event data carrying the Guid of a service just discovered.
 */
namespace Minolin.MicroService.ServiceModel.Classes;

public class ServiceDiscoverEventArgs(Guid serviceID) : EventArgs
{
    public Guid ServiceID => serviceID;
}
