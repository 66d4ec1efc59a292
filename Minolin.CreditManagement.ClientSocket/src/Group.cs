using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// گروه کارت
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(GroupSetting))]
    public class Group : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید گروه کارت
        /// </summary>
        [DataMember]
        public int ID
        {
            // KnownType(GroupSetting) allows Settings to travel inside each Group. Group in turn
            // travels inside every Card and Item.
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام گروه کارت
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }
        /// <summary>
        /// مشخصه کارت هدف (دریافت کننده وجه)
        /// </summary>
        [DataMember]
        public bool Target
        {
            // A plain bool, so a group is either a receiving group or not, with no unset state.
            get { return this.GetValue<bool>(nameof(Target)); }
            set { this.SetValue(nameof(Target), value); }
        }
        /// <summary>
        /// تنظیمات گروه
        /// </summary>
        [DataMember]
        public GroupSetting Settings
        {
            get { return this.GetValue<GroupSetting>(nameof(Settings)); }
            set { this.SetValue(nameof(Settings), value); }
        }

    }
}
