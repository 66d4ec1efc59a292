/*
 * Carries an int ID and a raw byte array between the service and this client as a data contract;
 * its Name and Namespace must match the service's for the serializer to map the XML onto it.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CaptchaImage", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web")]
    [System.SerializableAttribute()]
    public class CaptchaImage {
        private int IDField;
        
        /// <summary>
        /// Written as base64 text by the data contract serializer, and null when the element is
        /// missing or nil.
        /// </summary>
        private byte[] ImageField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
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
