// Data types of the Backup service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.BackupServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="BackupFile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Backup")]
    public partial class BackupFile : Solmevel.Silverlight.CommonBase {

        private System.DateTime DateTimeField;

        /// <summary>
        /// With no Name given, the property name is the member name on the wire, so renaming it
        /// breaks the match with the server's contract. The serializer also fills the value through
        /// this setter when it reads a message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTime {
            get { return this.DateTimeField; }
            // The event is raised only when the value differs, so assigning the same time again
            // notifies no bindings. The string passed must match the property name.
            set { if (!object.Equals(this.DateTimeField, value)) { this.DateTimeField = value; this.RaisePropertyChanged("DateTime"); } }
        }

        private string FileNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get { return this.FileNameField; }
            // object.Equals compares strings by content and treats null as equal to null, so
            // re-setting an equal name raises nothing.
            set { if (!object.Equals(this.FileNameField, value)) { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }
        }

        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        private string SizeField;

        /// <summary>
        /// Size is held as text, exactly as received.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Size {
            get { return this.SizeField; }
            set { if (!object.Equals(this.SizeField, value)) { this.SizeField = value; this.RaisePropertyChanged("Size"); } }
        }
    }
}
