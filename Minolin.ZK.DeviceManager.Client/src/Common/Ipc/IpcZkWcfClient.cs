/*
 * Binds IZkWcfService to a named pipe client. It passes the address, false and the binding options
 * to the base and exposes the base Channel as ClientChannel.
 */
using Solmevel.Presentation;
using Solmevel.ServiceModel;
using System.ServiceModel;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    public class IpcZkWcfClient : WcfClientBase<IZkWcfService, NetNamedPipeBinding>
    {
        public IpcZkWcfClient(string address, BindingOptionsClass bindingOptions) : base(address, false, bindingOptions) { }
        public IZkWcfService ClientChannel => Channel;
    }
}
