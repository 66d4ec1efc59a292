/*
 * Carries a user's WorkGroupID and OfficeID plus three Int32 remaining-vacation values, with no
 * logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TrafficUser", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficUser
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 WorkGroupID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 OfficeID { get; set; }

        /// <summary>
        /// The three remaining values are stored as sent; this class does not compute one from
        /// another or keep them non-negative.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RemainingVacationToYearEnd { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RemainingVacation { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 RemainingSavedVacation { get; set; }
    }
}
