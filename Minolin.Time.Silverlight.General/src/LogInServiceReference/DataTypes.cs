// Data types of the LogIn service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.LogInServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficCallbackData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web.Web_Services")]
    public partial class TrafficCallbackData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Each property stores its value in a backing field. DataMember sits on the property, so
        /// the serializer writes through the setters, and deserializing raises PropertyChanged for
        /// every member that differs from its default.
        /// </summary>
        private string DeviceNameField;

        /// <summary>
        /// No Name is given, so the member name in the contract is the property name itself.
        /// Renaming the property breaks matching with the server's TrafficCallbackData in the
        /// Web_Services contract namespace.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceName {
            get { return this.DeviceNameField; }
            // object.Equals compares strings by value. Assigning the same text again raises no
            // notification, and going from null to an empty string does raise one.
            set { if (!object.Equals(this.DeviceNameField, value)) { this.DeviceNameField = value; this.RaisePropertyChanged("DeviceName"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private byte[] ImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get { return this.ImageField; }
            // Arrays compare by reference here. A new array with identical bytes still raises
            // "Image", while changing bytes inside the current array raises nothing, so bindings
            // see only whole replacements.
            set { if (!object.Equals(this.ImageField, value)) { this.ImageField = value; this.RaisePropertyChanged("Image"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        private int? OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? OfficeID {
            get { return this.OfficeIDField; }
            // The nullable int boxes either to its number or to null. So null to null and 5 to 5
            // are no change, while null to 0 counts as a change and notifies.
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        private System.DateTime TrafficDateTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TrafficDateTime {
            get { return this.TrafficDateTimeField; }
            // DateTime equality compares ticks only. A value that differs only in Kind counts as
            // unchanged, so the field keeps its old Kind.
            set { if (!object.Equals(this.TrafficDateTimeField, value)) { this.TrafficDateTimeField = value; this.RaisePropertyChanged("TrafficDateTime"); } }
        }

        private TrafficType TrafficTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrafficType TrafficType {
            get { return this.TrafficTypeField; }
            // The enum values are boxed to the same TrafficType and compared by their underlying
            // number.
            set { if (!object.Equals(this.TrafficTypeField, value)) { this.TrafficTypeField = value; this.RaisePropertyChanged("TrafficType"); } }
        }

        private string UserFullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserFullName {
            get { return this.UserFullNameField; }
            // Each setter passes its own property name as text. If that text and the property name
            // drift apart, bindings on the property are never refreshed.
            set { if (!object.Equals(this.UserFullNameField, value)) { this.UserFullNameField = value; this.RaisePropertyChanged("UserFullName"); } }
        }

        private int? WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        private int? ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ZoneID {
            get { return this.ZoneIDField; }
            // ZoneID is nullable, like OfficeID and WorkGroupID, so a missing zone stays null
            // rather than 0.
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }
}
