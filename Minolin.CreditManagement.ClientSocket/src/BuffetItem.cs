/*
 * Buffet item exposed as a data contract; its ID, name and price are read and written through the
 * base entity's GetValue and SetValue under each property's own name.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Item sold at the buffet.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class BuffetItem : Solmevel.DataEntity
    {
        /// <summary>
        /// DataMember without a Name uses the property name on the wire, so renaming a property
        /// here changes the contract the other side sees.
        /// </summary>
        [DataMember]
        public int? ID
        {
            get { return this.GetValue<int?>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }

        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }

        [DataMember]
        public long Price
        {
            get { return this.GetValue<long>(nameof(Price)); }
            set { this.SetValue(nameof(Price), value); }
        }
    }
}
