using Solmevel;
using Solmevel.ServiceModel;
using Minolin.Client.Definition;
using System.ServiceModel;

namespace Minolin.Activation.Helper
{
    public class MinolinActivationClient : WcfClientBase<IMinolinActivation, BasicHttpBinding>, IMinolinActivation
    {
        private const string ClientAddress = @"http://keys.vendor.example/LicenseService.svc";
        public MinolinActivationClient()
            : base(ClientAddress)
        {
        }
        public Result GetActivationCode(string serial, out string code)
        {
            return Channel.GetActivationCode(serial, out code);
        }
    }
}
