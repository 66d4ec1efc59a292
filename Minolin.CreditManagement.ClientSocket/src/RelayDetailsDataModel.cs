/*
 * Defines four data contracts, all derived from DataEntity, that describe relays, the cards
 * assigned to relay slots, the relay count of a device type and traffic records that were left
 * incomplete. None of them declares a field. Every property is a DataMember whose getter and
 * setter call the base GetValue and SetValue, passing the property name as the string key. Two
 * classes can therefore share a member name only by reusing that exact spelling: RelayId and
 * RelayID are separate keys.
 */
using Solmevel;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Identifies one relay by RelayId and the index of its slot, and carries a display alias.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class RelayDetailsDataModel : DataEntity
    {
        [DataMember]
        public int RelayId
        {
            get { return GetValue<int>("RelayId"); }
            set { SetValue<int>("RelayId", value); }
        }

        /// <summary>
        /// A byte, so slot indexes range from 0 to 255. The same type is used in the other classes
        /// here.
        /// </summary>
        [DataMember]
        public byte RelayIndex
        {
            get { return GetValue<byte>("RelayIndex"); }
            set { SetValue<byte>("RelayIndex", value); }
        }

        [DataMember]
        public string Alias
        {
            get { return GetValue<string>("Alias"); }
            set { SetValue<string>("Alias", value); }
        }
    }

    /// <summary>
    /// Links an item and a relay slot, given by RelayID and RelayIndex, to a card. It also carries
    /// its own row id and a public flag.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class ItemCardsDataModel : DataEntity
    {
        /// <summary>
        /// Nullable, so a record can exist with no card assigned.
        /// </summary>
        [DataMember]
        public int? CardID
        {
            get { return GetValue<int?>("CardID"); }
            set { SetValue<int?>("CardID", value); }
        }

        [DataMember]
        public int RelayID
        {
            get { return GetValue<int>("RelayID"); }
            set { SetValue<int>("RelayID", value); }
        }

        [DataMember]
        public byte RelayIndex
        {
            get { return GetValue<byte>("RelayIndex"); }
            set { SetValue<byte>("RelayIndex", value); }
        }

        [DataMember]
        public int ItemID
        {
            get { return GetValue<int>("ItemID"); }
            set { SetValue<int>("ItemID", value); }
        }

        [DataMember]
        public int ItemCardsId
        {
            get { return GetValue<int>("ItemCardsId"); }
            set { SetValue<int>("ItemCardsId", value); }
        }

        [DataMember]
        public bool IsPublic
        {
            get { return GetValue<bool>("IsPublic"); }
            set { SetValue<bool>("IsPublic", value); }
        }
    }

    /// <summary>
    /// Reports how many relays a device type has.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public class RelayInfoDataModel : DataEntity
    {
        [DataMember]
        public int DeviceTypeID
        {
            get { return GetValue<int>("DeviceTypeID"); }
            set { SetValue<int>("DeviceTypeID", value); }
        }

        [DataMember]
        public int RelayCount
        {
            get { return GetValue<int>("RelayCount"); }
            set { SetValue<int>("RelayCount", value); }
        }
    }

    /// <summary>
    /// Card is registered as a known type so the serializer accepts the Card object held in
    /// CardData.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(Card))]
    public class IncompleteTrafficDataModel:DataEntity
    {
        [DataMember]
        public Card CardData
        {
            get { return GetValue<Card>("CardData"); }
            set { SetValue<Card>("CardData", value); }
        }

        [DataMember]
        public int RelayId
        {
            get { return GetValue<int>("RelayId"); }
            set { SetValue<int>("RelayId", value); }
        }

        [DataMember]
        public byte RelayIndex
        {
            get { return GetValue<byte>("RelayIndex"); }
            set { SetValue<byte>("RelayIndex", value); }
        }

        /// <summary>
        /// The item name is carried as text next to the relay slot, in place of an item id.
        /// </summary>
        [DataMember]
        public string ItemName
        {
            get { return GetValue<string>("ItemName"); }
            set { SetValue<string>("ItemName", value); }
        }
    }
}
