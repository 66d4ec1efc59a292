/*
 * Describes one user a request can target. It joins an int user ID and a personnel code with
 * strings for name, work group and office, plus an optional image as bytes and a Selected flag.
 * Here work group and office are plain strings, whereas WorkGroupInfo and Office key them by int
 * ID.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestTargetData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    [System.SerializableAttribute()]
    public class RequestTargetData {
        private string FullNameField;
        
        /// <summary>
        /// Kept as a string, unlike the int UserID, so it passes through exactly as the service
        /// sends it.
        /// </summary>
        private string PersonelCodeField;
        
        private string WorkGroupField;
        
        private string OfficeField;
        
        /// <summary>
        /// A DataMember like the others, so its value is serialized with the object instead of
        /// living only on the client; it is false when the element is absent.
        /// </summary>
        private bool SelectedField;
        
        private int UserIDField;
        
        /// <summary>
        /// Written as base64. It may be null, and nothing here checks its length or format.
        /// </summary>
        private byte[] ImageField;
        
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
        public string PersonelCode {
            get {
                return this.PersonelCodeField;
            }
            set {
                this.PersonelCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroup {
            get {
                return this.WorkGroupField;
            }
            set {
                this.WorkGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Office {
            get {
                return this.OfficeField;
            }
            set {
                this.OfficeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Selected {
            get {
                return this.SelectedField;
            }
            set {
                this.SelectedField = value;
            }
        }
        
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
        public byte[] Image {
            get {
                return this.ImageField;
            }
            set {
                this.ImageField = value;
            }
        }
    }
}
