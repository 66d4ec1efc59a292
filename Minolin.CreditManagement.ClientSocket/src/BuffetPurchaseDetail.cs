/*
 * One invoice line as a data contract. It links a purchase transaction and a buffet item by their
 * integer ids and adds a count. Every member is stored through the base entity's GetValue and
 * SetValue, keyed by nameof of the property.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// One line of a buffet purchase invoice: an item and how many of it.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    public class BuffetPurchaseDetail : Solmevel.DataEntity
    {
        [DataMember]
        public int? ID
        {
            get { return this.GetValue<int?>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }

        /// <summary>
        /// Only ID is nullable; the transaction id, item id and count are plain ints, so GetValue
        /// is asked for int here, not int?.
        /// </summary>
        [DataMember]
        public int BuffetPurchaseTransactionID
        {
            get { return this.GetValue<int>(nameof(BuffetPurchaseTransactionID)); }
            set { this.SetValue(nameof(BuffetPurchaseTransactionID), value); }
        }

        [DataMember]
        public int BuffetItemID
        {
            get { return this.GetValue<int>(nameof(BuffetItemID)); }
            set { this.SetValue(nameof(BuffetItemID), value); }
        }

        /// <summary>
        /// ItemCount is an int with no range check in this class, so any value the caller sets is
        /// kept and serialized as is.
        /// </summary>
        [DataMember]
        public int ItemCount
        {
            get { return this.GetValue<int>(nameof(ItemCount)); }
            set { this.SetValue(nameof(ItemCount), value); }
        }
    }
}
