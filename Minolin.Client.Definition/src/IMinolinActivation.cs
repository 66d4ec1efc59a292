using System.ServiceModel;

namespace Minolin.Client.Definition
{
    [ServiceContract(Namespace = "http://www.vendor.example/client")]
    public interface IMinolinActivation
    {
        /// <summary>
        /// Same operation name as on IMinolinActivationService, but a separate contract; the two
        /// can change apart.
        /// </summary>
        [OperationContract]
        Result GetActivationCode(string serial, out string code);
    }
}
