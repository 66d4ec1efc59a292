/*
 * WCF contract for activation and serial-number operations, each answering with a Result status
 * and any data in out parameters. Each operation also has a Begin/End pair that WCF maps to the
 * same operation as its synchronous form, so callers may use either form.
 */
using System.ServiceModel;

namespace Minolin.Client.Definition
{
    [ServiceContract(Namespace = "http://www.vendor.example/client")]
    public interface IMinolinActivationService
    {
        [OperationContract]
        Result GetActivationCode(string serial, out string code);

        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState);

        /// <summary>
        /// End methods carry no OperationContract because WCF pairs them with their Begin method by
        /// name; the IAsyncResult must be the last parameter, after the out values.
        /// </summary>
        Result EndGetActivationCode(out string code, System.IAsyncResult result);

        [OperationContract]
        Result CreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength);

        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginCreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength, System.AsyncCallback callback, object asyncState);

        Result EndCreateRegistry(System.IAsyncResult result);

        [OperationContract]
        Result GetSerialNoTwo(string serialOne, out string serialTwo);

        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginGetSerialNoTwo(string serialOne, System.AsyncCallback callback, object asyncState);

        Result EndGetSerialNoTwo(out string serialTwo, System.IAsyncResult result);
    }
}
