/*
 * A compact request summary holding IDs, optional dates and the requester's full name and code, as
 * a logic-free data contract.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RequestDataInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class RequestDataInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestID { get; set; }

        /// <summary>
        /// RequestTypeID is a Byte while RequestSubTypeID is Int32, the same split as on Request
        /// and RequestData.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte RequestTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RequestSubTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate { get; set; }

        /// <summary>
        /// StartDate and EndDate may each be null, and nothing here requires EndDate to follow
        /// StartDate.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EndDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String FullName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String PersonelCode { get; set; }
    }
}
