/*
 * Hosts a callback service at a given address and relays each incoming CardDataReceived call to
 * subscribers of the OnCardDataReceived event. A handler answers by setting ReturnValue on the
 * shared event args, and that value is returned to the caller; with no subscriber the call returns
 * Result.NoHandler.
 */
using System;
using System.Net.Sockets;
using System.ServiceModel;
using Solmevel.ServiceModel;

namespace Minolin.CreditManagement.ClientSocket
{
    public class ApplicationCallback : WcfSingletonService<IApplicationCallback, BasicHttpBinding>, IApplicationCallback
    {

        private EventHandler<OnCardDataReceivedEventArgs> prvOnCardDataReceived;

        public ApplicationCallback(string address) : base(address) { }
        public event EventHandler<ApplicationCallback.OnCardDataReceivedEventArgs> OnCardDataReceived
        {
            add
            {
                prvOnCardDataReceived += value;
            }
            remove
            {
                prvOnCardDataReceived -= value;
            }
        }
        Result IApplicationCallback.CardDataReceived(string serialNumber, int cardDrwaTypeCode)
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var lHandler = prvOnCardDataReceived;
            if (lHandler != null)
            {
                var lOnCardDataReceivedArgs = new OnCardDataReceivedEventArgs(serialNumber, cardDrwaTypeCode);
                lHandler(this, lOnCardDataReceivedArgs);
                // All subscribers share one args object, so the last handler to set ReturnValue
                // decides the reply; if none sets it, its initial default is returned.
                return lOnCardDataReceivedArgs.ReturnValue;
            }
            return Result.NoHandler;
        }

        /// <summary>
        /// The host answers through CardDataReceived; the Begin/End pair is the caller's side of
        /// the contract.
        /// </summary>
        IAsyncResult IApplicationCallback.BeginCardDataReceived(string serialNumber, int cardDrwaTypeCode, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Result IApplicationCallback.EndCardDataReceived(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public class OnCardDataReceivedEventArgs : HostOperationEventArgs
        {
            public OnCardDataReceivedEventArgs(string serialNumber, int cardDrwaTypeCode)
            {
                SerialNumber = serialNumber;
                CardDrawTypeCode = cardDrwaTypeCode;
            }
            public string SerialNumber { get; private set; }
            public int CardDrawTypeCode { get; private set; }
            /// <summary>
            /// Settable so a handler can supply the reply sent back to the caller.
            /// </summary>
            public Result ReturnValue { get; set; }
        }

    }

}
