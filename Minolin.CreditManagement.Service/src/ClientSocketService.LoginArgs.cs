/*
 * Supplies the constructor for the service's login event arguments, storing the given user name
 * and password bytes.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System.ServiceModel;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        public partial class OnLoginEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Both base constructor arguments are passed as null, leaving the login details in the
            /// properties set below.
            /// </summary>
            public OnLoginEventArgs(string userName, byte[] password) : base(null, null)
            {
                UserName = userName;
                Password = password;
            }
        }
    }
}
