/*
 * Holds a referee name, a description and a date as a data contract. It uses the same contract
 * namespace as ParentTarget and RequestTargetData.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    [System.SerializableAttribute()]
    public class ReferData {
        private string DescriptionField;
        
        /// <summary>
        /// A non-nullable DateTime, so it reads DateTime.MinValue when the message omits it rather
        /// than null.
        /// </summary>
        private System.DateTime ReferDateField;
        
        private string RefereeNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RefereeName {
            get {
                return this.RefereeNameField;
            }
            set {
                this.RefereeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReferDate {
            get {
                return this.ReferDateField;
            }
            set {
                this.ReferDateField = value;
            }
        }
    }
}
