/*
 * Holds one interval with start and end DateTime values, a Byte type code for each end, a validity
 * flag and an overall TrafficTypeID, with no logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficInfo", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficInfo
    {
        /// <summary>
        /// Nothing here checks that EndDate is on or after StartDate.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte StartTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte EndTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsValidTraffic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte TrafficTypeID { get; set; }
    }
}
