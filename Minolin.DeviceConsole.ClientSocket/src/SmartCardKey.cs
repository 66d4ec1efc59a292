using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// کلاس سی آر کلایند مشخصات رمزعبور هر سکتور از خوانشگر کارت هوشمند می باشد
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class SmartCardKey
    {
        /// <summary>
        /// شماره سکتور
        /// </summary>
        [DataMember]
        public byte SectorNumber { set; get; }

        /// <summary>
        /// نوع سکتور 0 و یا 1
        /// </summary>
        [DataMember]
        public byte KeyType { set; get; }

        /// <summary>
        /// مقدار رمزعبور
        /// </summary>
        [DataMember]
        public byte[] Value { set; get; }
    }
}
