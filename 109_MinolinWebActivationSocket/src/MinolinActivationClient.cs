using System;
using System.Web;
using Minolin.Client.Definition;
using System.ServiceModel;
using Solmevel.ServiceModel;

namespace Minolin.Web.Activation.Socket
{
    public class MinolinActivationClient : WcfClientBase<IMinolinActivation, BasicHttpBinding>, Minolin.Client.Definition.IMinolinActivation
    {
        private const String ClientAddress = "http://activation.example/ActivationService.svc";

        public MinolinActivationClient() : base(ClientAddress) { }

        public MinolinActivationClient(String address) : base(address) { }

        public Result GetActivationCode(String serial, out String code)
        {
            return Channel.GetActivationCode(serial, out code);
        }

    }
}
