/*
 * Holds one user as an int ID, a full name and a position name, and comes back in lists from
 * RequestServiceClient.GetParentTargets for a requester.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Both [Serializable] and DataContract apply. The data contract serializer follows
    /// DataContract and DataMember, while [Serializable] matters only to formatters that copy the
    /// private fields.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ParentTarget", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    [System.SerializableAttribute()]
    public class ParentTarget {
        private string FullNameField;
        
        private string PositionNameField;
        
        /// <summary>
        /// Not nullable, so an element missing from the message leaves 0 rather than null.
        /// </summary>
        private int UserIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get {
                return this.FullNameField;
            }
            set {
                this.FullNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get {
                return this.PositionNameField;
            }
            set {
                this.PositionNameField = value;
            }
        }
    }
}
