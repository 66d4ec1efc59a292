/*
 * Holds one work interval, a Byte WorkTypeID with start and end DateTime values, as carried in
 * TrafficShiftItem.WorkItems.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficWorkItem", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficWorkItem
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte WorkTypeID { get; set; }

        /// <summary>
        /// No check here keeps EndDate on or after StartDate.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate { get; set; }
    }
}
