using System;
using System.ServiceModel;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Contract the service calls on the operator application when its local reader reads a card.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/creditManagement/callback")]
    public interface IApplicationCallback
    {
        [OperationContract]
        Result CardDataReceived(string serialNumber, int cardDrwaTypeCode);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCardDataReceived(string serialNumber, int cardDrwaTypeCode, AsyncCallback callback, object asyncState);

        Result EndCardDataReceived(IAsyncResult result);
    }
}
