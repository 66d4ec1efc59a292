/*
 * Holds one entry with an Int64 TrafficID, a Date and a Byte TrafficTypeID; its contract namespace
 * is the Request one, not the Traffic one used by TrafficInfo.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Traffic", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class Traffic
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int64 TrafficID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte TrafficTypeID { get; set; }
    }
}
