/*
 * WCF contract whose one operation takes a part ID and answers with a Result plus a crc byte array
 * and a code as out parameters.
 */
using System.ServiceModel;

namespace Minolin.Client.Definition
{
    [ServiceContract(Namespace = "http://www.vendor.example/client")]
    public interface IMinolinActivationClient
    {
        [OperationContract]
        Result GetSerial(long partID, out byte[] crc, out string code);
    }
}
