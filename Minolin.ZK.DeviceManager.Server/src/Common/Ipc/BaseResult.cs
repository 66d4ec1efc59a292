/*
 * Carries an OperationResult as a data contract member for IPC exchange.
 */
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Server.Common.Ipc
{
    [DataContract(Namespace = Definition.Namespace)]
    public class BaseResult
    {
        [DataMember]
        public OperationResult Result { get; set; }
    }
}
