/*
 * Holds a user's name parts, PersonelCode, WorkGroupID, OfficeID, ZoneID, a ThumbImage byte array
 * and UserID, as a logic-free data contract.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UserIdentity", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public class UserIdentity
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String FirstName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String LastName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String PersonelCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 WorkGroupID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 OfficeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 ZoneID { get; set; }

        /// <summary>
        /// Raw image bytes sent inline in the message; null when the element is absent, so display
        /// code must handle null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte[] ThumbImage { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 UserID { get; set; }
    }
}
