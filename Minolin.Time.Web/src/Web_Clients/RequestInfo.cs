/*
 * Summarises a request with the requester both as an ID and as a string, the target as a string, a
 * group flag, optional dates, an opaque byte array and a nullable status, with no logic.
 */
using System;
namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RequestInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class RequestInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte RequestTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestSubTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate { get; set; }

        /// <summary>
        /// Requester and RequesterID are stored separately; this class does not check that they
        /// match.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String Requester { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequesterID { get; set; }

        /// <summary>
        /// TargetPersonel is a single string, not a list like Request.RequestTargets.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String TargetPersonel { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsGroup { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EndDate { get; set; }

        /// <summary>
        /// Opaque bytes that this class only stores and passes on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] ConcurrencyData { get; set; }

        /// <summary>
        /// Nullable, so null is a third state distinct from false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Boolean> Status { get; set; }
    }
}
