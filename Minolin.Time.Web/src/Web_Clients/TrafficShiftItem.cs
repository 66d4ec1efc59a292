/*
 * Describes one shift with its start and end, lists of TrafficInfo and TrafficWorkItem, an
 * OccureInfo, an optional IsTemporary flag and an Int32 ShiftItemID, with no logic.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficShiftItem", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficShiftItem
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// Traffics, WorkItems and OccureInfo are null when their elements are absent, so check
        /// before use.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<TrafficInfo> Traffics { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<TrafficWorkItem> WorkItems { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public OccureInfo OccureInfo { get; set; }

        /// <summary>
        /// Nullable Boolean with three states; null is distinct from false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Boolean> IsTemporary { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 ShiftItemID { get; set; }
    }
}
