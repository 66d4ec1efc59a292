using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// دسته دستگاه ها
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class DeviceCategory : Solmevel.DataEntity
    {
        /// <summary>
        /// کد گروه دستگاه
        /// </summary>
        [DataMember]
        public int ID
        {
            // DeviceType.CategoryID points at this ID by a plain int, not by an object reference.
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام گروه دستگاه
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }

            set { this.SetValue(nameof(Name), value); }
        }
    }
}
