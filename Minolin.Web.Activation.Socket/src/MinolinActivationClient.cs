/*
 * Typed WCF client for the remote activation service over BasicHttpBinding; the base class
 * supplies the Channel proxy, and each call is forwarded to it unchanged.
 */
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

        /// <summary>
        /// The activation service's address: appSetting ActivationServiceAddress, else the maker's.
        /// </summary>
        internal static readonly String Address = System.Configuration.ConfigurationManager.AppSettings["ActivationServiceAddress"] ?? ClientAddress;

        public MinolinActivationClient() : base(Address) { }

        public MinolinActivationClient(String address) : base(address) { }

        /// <summary>
        /// The Result and the out code come straight from the service.
        /// </summary>
        public Result GetActivationCode(String serial, out String code)
        {
            return Channel.GetActivationCode(serial, out code);
        }

    }
}
