/*
 * Carries a request ID, type and subtype, an opaque byte array, a message string, a target list
 * and an optional ReferTo ID, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "StatusInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class StatusInfo
    {
        /// <summary>
        /// Int32 here but Byte on Request, so copying from here to there needs a conversion that
        /// can overflow above 255.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] ConcurrencyData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String Message { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestSubTypeID { get; set; }

        /// <summary>
        /// Null rather than empty when the element is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<RequestTarget> Targets { get; set; }

        /// <summary>
        /// Nullable, so null stands for no ReferTo value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> ReferTo { get; set; }
    }
}
