/*
 * Output entry listed in DeviceType.SupportedOutputs. It pairs an integer output code with a
 * description string, and both values go through the Solmevel.DataEntity named-value accessors.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// پشتیبانی چاپگر کوچک
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class SupportedOutput : Solmevel.DataEntity
    {
        /// <summary>
        /// کد خروجی
        /// </summary>
        [DataMember]
        public int OutputCode
        {
            // OutputCode is a plain int, and this class places no range on it.
            get { return this.GetValue<int>(nameof(OutputCode)); }
            set { this.SetValue(nameof(OutputCode), value); }
        }
        /// <summary>
        /// توضیحات
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return this.GetValue<string>(nameof(Description)); }
            set { this.SetValue(nameof(Description), value); }
        }
    }
}
