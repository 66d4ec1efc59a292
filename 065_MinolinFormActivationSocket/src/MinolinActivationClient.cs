namespace Minolin.Form.Activation.Socket
{
    using System.ServiceModel;
    using Solmevel.ServiceModel;
    using Minolin.Client.Definition;

    public class MinolinActivationClient : WcfClientBase<IMinolinActivation, BasicHttpBinding>, IMinolinActivation
    {
        private const string ClientAddress = "http://activation.vendor.example/ActivationService.svc";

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
