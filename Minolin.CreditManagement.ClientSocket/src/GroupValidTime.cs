using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// درصد استفاده از اعتبار گروه
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class GroupValidTime : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید گروه
        /// </summary>
        [DataMember]
        public int GroupID
        {
            // The contract name comes from the class name GroupValidTime, not from the file name.
            // All three members are int, with the same 2,147,483,647 ceiling as GroupGift.
            get { return this.GetValue<int>(nameof(GroupID)); }
            set { this.SetValue(nameof(GroupID), value); }
        }
        /// <summary>
        /// حداقل مبلغ برای استفاده
        /// </summary>
        [DataMember]
        public int MinValue
        {
            get { return this.GetValue<int>(nameof(MinValue)); }
            set { this.SetValue(nameof(MinValue), value); }
        }
        /// <summary>
        /// مدت زمان استفاده به ازای هر ده هزار تومان
        /// </summary>
        [DataMember]
        public int Duration
        {
            // A plain int with no unit in its type, so the unit must be agreed by both sides.
            get { return this.GetValue<int>(nameof(Duration)); }
            set { this.SetValue(nameof(Duration), value); }
        }
    }
}
