/*
 * WCF client over BasicHttpBinding for the licence service; MinolinActivationService uses it to
 * request activation codes.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.Client.Definition;
using System.Configuration;
using System.ServiceModel;

namespace Minolin.Activation.Helper
{
    public class MinolinActivationClient : WcfClientBase<IMinolinActivation, BasicHttpBinding>, IMinolinActivation
    {
        private const string ClientAddress = @"http://keys.vendor.example/LicenseService.svc";
        /// <summary>
        /// The licence service's address: appSetting LicenseServiceAddress, else the maker's.
        /// </summary>
        internal static readonly string Address = ConfigurationManager.AppSettings["LicenseServiceAddress"] ?? ClientAddress;
        public MinolinActivationClient()
            : base(Address)
        {
        }
        /// <summary>
        /// Passes the call through the base class's Channel unchanged.
        /// </summary>
        public Result GetActivationCode(string serial, out string code)
        {
            return Channel.GetActivationCode(serial, out code);
        }
    }
}
