/*
 * Summarises a user with an ID, name parts, a code, an optional FromDate, role, position and
 * organization IDs, an IsLeaf flag and an employment start date, with no logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UserSummary", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public class UserSummary
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 UserID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String FirstName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String LastName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String PersonelCode { get; set; }

        /// <summary>
        /// FromDate is nullable while EmploymentStartDate is not, so a missing EmploymentStartDate
        /// element leaves DateTime.MinValue rather than null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FromDate { get; set; }

        /// <summary>
        /// RoleID and OrganizationID are Bytes limited to 0 to 255, while PositionID is Int32.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte RoleID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 PositionID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte OrganizationID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsLeaf { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EmploymentStartDate { get; set; }
    }
}
