/*
 * Carries the outcome of a service call as a string value, a success flag and an ErrorType, with
 * no logic.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Result", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Framework")]
    public class Result
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String Value { get; set; }

        /// <summary>
        /// Defaults to false if the element is absent, so a message missing it reads as not
        /// succeeded.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsSucceeded { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ErrorType ErrorType { get; set; }
    }
}
