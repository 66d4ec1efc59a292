/*
 * A wider form of a request: it repeats the core fields of Request and adds display strings such
 * as type names, office, work group and person names, plus verification details and a CanRevoke
 * flag. It holds RequestTargetData and ReferData lists rather than RequestTarget, and its contract
 * name differs, so it is not interchangeable with Request on the wire even where member names
 * match.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RequestData", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class RequestData
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestSubTypeID { get; set; }

        /// <summary>
        /// RequestTypeID is a Byte here as on Request, so values above 255 do not fit.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte RequestTypeID { get; set; }

        /// <summary>
        /// RequestTypeName and RequestSubTypeName are sent beside the numeric IDs; this class does
        /// not keep the names and IDs in step.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String RequestTypeName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String RequestSubTypeName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate { get; set; }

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
        /// Both this list and ReferDatas below are null when their element is missing from the
        /// message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<RequestTargetData> RequestTargets { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ReferData> ReferDatas { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] ConcurrencyData { get; set; }

        /// <summary>
        /// TrafficTypeID and TrafficDate are separate nullable members, so one may be set without
        /// the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Byte> TrafficTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> TrafficDate { get; set; }

        /// <summary>
        /// Office, WorkGroup, TransportService and the name fields are plain strings and may be
        /// null when absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String Office { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String WorkGroup { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String TransportService { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String FullName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String PersonelCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String VerifierFullName { get; set; }

        /// <summary>
        /// A nullable Boolean has three states, true, false and null; code reading it must treat
        /// null apart from false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Boolean> RequestStatus { get; set; }

        /// <summary>
        /// VerifyDate and VerifierFullName are independent, so one may be filled while the other is
        /// null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> VerifyDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String VerifyDescription { get; set; }

        /// <summary>
        /// Defaults to false when the element is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean CanRevoke { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String RequesterFullName { get; set; }
    }
}
