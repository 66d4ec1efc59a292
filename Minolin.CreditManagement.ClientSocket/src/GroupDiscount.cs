/*
 * Pairs an item group ID with a card group ID and carries discount, count and scheduling settings,
 * sent as a data contract. Every member except AdvancedScheduling reads and writes through the
 * base DataEntity's GetValue and SetValue, keyed by the property name through nameof. Renaming
 * such a property therefore changes both its wire name and its storage key. AdvancedScheduling is
 * an ordinary auto-property and keeps its value in a plain backing field instead.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(AdvancedScheduling))]
    public class GroupDiscount : DataEntity
    {
        [DataMember]
        public Int32 ItemGroupID
        {
            get
            {
                return GetValue<Int32>(nameof(ItemGroupID));
            }
            set
            {
                SetValue<Int32>(nameof(ItemGroupID), value);
            }
        }

        [DataMember]
        public Int32 CardGroupID
        {
            get
            {
                return GetValue<Int32>(nameof(CardGroupID));
            }
            set
            {
                SetValue<Int32>(nameof(CardGroupID), value);
            }
        }

        [DataMember]
        public Boolean IsGranted
        {
            get
            {
                return GetValue<Boolean>(nameof(IsGranted));
            }
            set
            {
                SetValue<Boolean>(nameof(IsGranted), value);
            }
        }

        /// <summary>
        /// Double? allows null, which stays distinct from a discount of 0.0.
        /// </summary>
        [DataMember]
        public Double? Discount
        {
            get
            {
                return GetValue<Double?>(nameof(Discount));
            }
            set
            {
                SetValue<Double?>(nameof(Discount), value);
            }
        }

        [DataMember]
        public Boolean HasDiscount
        {
            get
            {
                return GetValue<Boolean>(nameof(HasDiscount));
            }
            set
            {
                SetValue<Boolean>(nameof(HasDiscount), value);
            }
        }

        [DataMember]
        public Boolean HasCount
        {
            get
            {
                return GetValue<Boolean>(nameof(HasCount));
            }
            set
            {
                SetValue<Boolean>(nameof(HasCount), value);
            }
        }

        /// <summary>
        /// UInt16? limits the count to 0 through 65535, with null as a third state separate from
        /// zero.
        /// </summary>
        [DataMember]
        public UInt16? Count
        {
            get
            {
                return GetValue<UInt16?>(nameof(Count));
            }
            set
            {
                SetValue<UInt16?>(nameof(Count), value);
            }
        }

        /// <summary>
        /// This member bypasses GetValue and SetValue, so any behaviour the base store adds to the
        /// other members does not apply to it.
        /// </summary>
        [DataMember]
        public AdvancedScheduling AdvancedScheduling { get; set; }

        /// <summary>
        /// Boolean? gives three states, true, false and null, so readers must handle null as well
        /// as the two flags.
        /// </summary>
        [DataMember]
        public Boolean? DiscountType
        {
            get
            {
                return GetValue<Boolean?>(nameof(DiscountType));
            }
            set
            {
                SetValue<Boolean?>(nameof(DiscountType), value);
            }
        }
    }
}
