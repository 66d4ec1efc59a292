using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// درصد هدیه شارژ  گروه
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class GroupGift : Solmevel.DataEntity
    {
        /// <summary>
        /// کد گروه
        /// </summary>
        [DataMember]
        public int GroupID
        {
            // Refers to its group only by GroupID. MinValue and GiftAmount are int, while the
            // amounts in GroupSetting and CardCreditData are long. Values above 2,147,483,647
            // therefore do not fit here.
            get { return this.GetValue<int>(nameof(GroupID)); }
            set { this.SetValue(nameof(GroupID), value); }
        }
        /// <summary>
        /// مبلغ حداقل برای هدیه گرفتن
        /// </summary>
        [DataMember]
        public int MinValue
        {
            get { return this.GetValue<int>(nameof(MinValue)); }
            set { this.SetValue(nameof(MinValue), value); }
        }
        /// <summary>
        /// مبلغ هدیه به ازای مبلغ حداقل
        /// </summary>
        [DataMember]
        public int GiftAmount
        {
            get { return this.GetValue<int>(nameof(GiftAmount)); }
            set { this.SetValue(nameof(GiftAmount), value); }
        }
    }
}
