/*
 * Bundles a list of DayInfo and a list of TrafficShiftItem in one contract; either list is null
 * when its element is absent.
 */
using System;
using System.Collections.Generic;
using System.Web;
namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficDayInfoShiftItem", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficDayInfoShiftItem
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<DayInfo> DayInfos { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<TrafficShiftItem> ShiftItems { get; set; }
    }
}
