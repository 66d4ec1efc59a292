/*
 * Describes a request type as an Int32 ID, a name, an optional parent ID and a set of boolean
 * flags, as a logic-free data contract. Its RequestTypeID is Int32 while Request and RequestData
 * store theirs as Byte, so values above 255 do not fit those.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RequestType", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class RequestType
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String RequestTypeName { get; set; }

        /// <summary>
        /// Nullable, so null stands for no parent value; nothing here checks what a set value
        /// points to.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> ParentID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsGroup { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean EditableForTarget { get; set; }

        /// <summary>
        /// FromDate through Description are booleans, not values: each holds only true or false,
        /// and false is also what a missing element gives.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean FromDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean ToDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean ToDateEnability { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean FromTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean ToTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean Value { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean MonthList { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean TrafficList { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean TrafficType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean Description { get; set; }
    }
}
