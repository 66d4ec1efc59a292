/*
 * A WCF client over BasicHttpBinding for the IMinolinActivation contract, which asks the service
 * for the activation code that belongs to a serial.
 */
namespace Minolin.Form.Activation.Socket
{
    using System.Configuration;
    using System.ServiceModel;
    using Solmevel.ServiceModel;
    using Minolin.Client.Definition;

    public class MinolinActivationClient : WcfClientBase<IMinolinActivation, BasicHttpBinding>, IMinolinActivation
    {
        private const string ClientAddress = "http://activation.vendor.example/ActivationService.svc";

        /// <summary>
        /// The activation service's address: appSetting ActivationServiceAddress, else the maker's.
        /// </summary>
        internal static readonly string Address = ConfigurationManager.AppSettings["ActivationServiceAddress"] ?? ClientAddress;

        /// <summary>
        /// Every instance connects to Address, which is read once per application domain, so later
        /// changes to the setting are not seen.
        /// </summary>
        public MinolinActivationClient()
            : base(Address)
        {

        }

        /// <summary>
        /// Blocks until the service answers; the code comes back through the out parameter,
        /// alongside the Result.
        /// </summary>
        public Result GetActivationCode(string serial, out string code)
        {
            return Channel.GetActivationCode(serial, out code);
        }
    }
}
