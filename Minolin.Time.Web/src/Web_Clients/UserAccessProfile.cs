/*
 * Pairs an AccessID with two independent flags, IsGranted and IsAllowed, with no logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UserAccessProfile", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public class UserAccessProfile
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 AccessID { get; set; }

        /// <summary>
        /// Both flags default to false when absent, and the class does not combine them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsGranted { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsAllowed { get; set; }
    }
}
