/*
 * Describes one office with an int ID, a zone ID, a name and a description, and is returned in
 * lists by OrganizationServiceClient.GetAuthorizedOffices.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The members set no Order, so the serializer writes them alphabetically rather than in
    /// declaration order. Each element name is the property name, so renaming a property stops it
    /// matching the service's data.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Office", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    [System.SerializableAttribute()]
    public class Office {
        private string DescriptionField;
        
        private string OfficeNameField;
        
        private int OfficeIDField;
        
        /// <summary>
        /// A plain int with no link to any type shown here; a missing element leaves it at 0.
        /// </summary>
        private int ZoneIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get {
                return this.OfficeIDField;
            }
            set {
                this.OfficeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get {
                return this.OfficeNameField;
            }
            set {
                this.OfficeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get {
                return this.ZoneIDField;
            }
            set {
                this.ZoneIDField = value;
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
    }
}
