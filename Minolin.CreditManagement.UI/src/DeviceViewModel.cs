/*
 * Holds one device entry for the settings screen: Name, IP, Port and RelayIndexesList go through
 * the base GetValue/SetValue storage, while Device and ID are plain auto-properties outside that
 * storage.
 */
using Solmevel;
using System.Collections.Generic;

namespace Minolin.CreditManagement.UI
{
    public class DeviceViewModel : DataEntity
    {
        public Minolin.CreditManagement.ClientSocket.Device Device { get; set; }
        public int ID { get; set; }
        public string Name { get { return GetValue<string>(); } set { SetValue(value); } }
        public IPv4? IP { get { return GetValue<IPv4?>(); } set { SetValue(value); } }
        public int? Port { get { return GetValue<int?>(); } set { SetValue(value); } }

        public List<RelayDetailsViewModel> RelayIndexesList { get { return GetValue<List<RelayDetailsViewModel>>(); } set { SetValue(value); } }
    }
}
