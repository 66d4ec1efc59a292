/*
 * Carries a request between client and service: who asked, its type and subtype, an optional date
 * range, month or duration, a list of RequestTarget entries and two byte arrays. It has no logic.
 * StatusInfo, RequestInfo and RequestData reuse many of the same member names, but each is its own
 * contract.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Request", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class Request
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestID { get; set; }

        /// <summary>
        /// A Byte here, while RequestType.RequestTypeID and StatusInfo.RequestTypeID are Int32, so
        /// a value above 255 from those needs a conversion that can overflow.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte RequestTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequesterID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestSubTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate { get; set; }

        /// <summary>
        /// StartDate, EndDate, Month and Duration are each nullable and independent; nothing here
        /// requires any of them or orders the two dates.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EndDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> ObjectID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String Comment { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Byte> Month { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> Duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsGroup { get; set; }

        /// <summary>
        /// Null rather than empty when the element is absent, since no constructor runs on
        /// deserialization; check before iterating.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<RequestTarget> RequestTargets { get; set; }

        /// <summary>
        /// An opaque byte array that this class only stores and passes through.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] ConcurrencyData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> TargetID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> VerifierID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> VerifyDate { get; set; }

        /// <summary>
        /// Attachment travels inline in the same message, so its size adds directly to the message
        /// size.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] Attachment { get; set; }
    }
}
