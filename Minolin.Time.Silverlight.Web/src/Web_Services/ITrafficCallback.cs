using System.ServiceModel;
using Minolin.Time.Device.Service;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// Callback contract of the duplex LogInService: the signed-in client hears each traffic
    /// (punch) of its organization and zone, and each device connection change.
    /// </summary>
    public interface ITrafficCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnTraffic(TrafficCallbackData traffic);

        [OperationContract(IsOneWay = true)]
        void NotifyConnectionState(int deviceID, DeviceConnectionState state);
    }
}
