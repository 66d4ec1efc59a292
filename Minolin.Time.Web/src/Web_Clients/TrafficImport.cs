/*
 * Describes one imported entry with an ID, a DeviceID, a PersonelCode string, a date and time and
 * a Byte type code, with no logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficImport", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficImport
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 ID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 DeviceID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String PersonelCode { get; set; }

        /// <summary>
        /// Not nullable, so a missing element leaves DateTime.MinValue rather than null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TrafficDateTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte TrafficTypeID { get; set; }
    }
}
