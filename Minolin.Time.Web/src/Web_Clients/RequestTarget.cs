/*
 * Pairs a UserID with a Selected flag; lists of these appear in Request.RequestTargets and
 * StatusInfo.Targets.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RequestTarget", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public class RequestTarget
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 UserID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean Selected { get; set; }
    }
}
