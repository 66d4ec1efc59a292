/*
 * Forwards card-data notifications to a remote callback endpoint over a basic HTTP binding by
 * passing each call straight to the channel that the client base class builds from the given
 * address. The synchronous call is an explicit interface member, while the Begin/End pair exposes
 * the asynchronous pattern publicly.
 */
using System;
using System.ServiceModel;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.Service
{
    public class ApplicationCallback : WcfClientBase<IApplicationCallback, System.ServiceModel.BasicHttpBinding>, IApplicationCallback
    {
        public ApplicationCallback(string address) : base(address)
        {
            this.Address = address;
        }

        /// <summary>The UI's callback address this client calls (logged when a call fails).</summary>
        public string Address { get; private set; }

        /// <summary>
        /// Explicit implementation, so the synchronous call is reachable only through an
        /// IApplicationCallback reference.
        /// </summary>
        ClientSocket.Result IApplicationCallback.CardDataReceived (string serialNumber, int cardDrwaTypeCode)
        {
            return base.Channel.CardDataReceived (serialNumber, cardDrwaTypeCode);
        }

        public System.IAsyncResult BeginCardDataReceived(string serialNumber, int cardDrwaTypeCode, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCardDataReceived (serialNumber, cardDrwaTypeCode, callback, asyncState);
        }

        public ClientSocket.Result EndCardDataReceived(System.IAsyncResult result)
        {
            return base.Channel.EndCardDataReceived (result);
        }
    }
}
