// Data types of the Traffic service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.TrafficServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Traffic", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class Traffic : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Each property below keeps its value in a private backing field like this one and exposes
        /// it through a DataMember property, so the serializer reads and writes through the getter
        /// and setter rather than the field.
        /// </summary>
        private System.DateTime DateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get { return this.DateField; }
            // The setter boxes both values and compares them with object.Equals, so assigning the
            // current value again calls nothing; a change stores the value first and only then
            // passes the property's own name to RaisePropertyChanged, so a handler reading Date
            // sees the new value. DateTime equality compares ticks only, so a value differing just
            // in Kind counts as unchanged and is not stored.
            set { if (!object.Equals(this.DateField, value)) { this.DateField = value; this.RaisePropertyChanged("Date"); } }
        }

        /// <summary>
        /// With no Order on any DataMember, the serializer writes and expects members in
        /// alphabetical order, not declaration order, so moving these properties changes nothing on
        /// the wire.
        /// </summary>
        private long TrafficIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TrafficID {
            get { return this.TrafficIDField; }
            set { if (!object.Equals(this.TrafficIDField, value)) { this.TrafficIDField = value; this.RaisePropertyChanged("TrafficID"); } }
        }

        private byte TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            // A byte holds 0 to 255; a larger value from the server cannot be read into it.
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        /// <summary>
        /// Nullable here, unlike the int DeviceID of TrafficImport: a missing or nil element leaves
        /// null rather than 0.
        /// </summary>
        private int? DeviceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? DeviceID {
            get { return this.DeviceIDField; }
            // object.Equals(null, null) is true, so setting null over null raises nothing; 5 over
            // null, or null over 5, is a change.
            set { if (!object.Equals(this.DeviceIDField, value)) { this.DeviceIDField = value; this.RaisePropertyChanged("DeviceID"); } }
        }

        private short? TrafficTypeCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short? TrafficTypeCode {
            get { return this.TrafficTypeCodeField; }
            set { if (!object.Equals(this.TrafficTypeCodeField, value)) { this.TrafficTypeCodeField = value; this.RaisePropertyChanged("TrafficTypeCode"); } }
        }

        /// <summary>
        /// Holds the array reference only; the getter hands out that same array.
        /// </summary>
        private byte[] ImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get { return this.ImageField; }
            // For an array object.Equals compares references: a new array with the same bytes
            // counts as a change, and editing bytes inside the stored array raises nothing, so
            // replace the array to signal a change.
            set { if (!object.Equals(this.ImageField, value)) { this.ImageField = value; this.RaisePropertyChanged("Image"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OccureInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class OccureInfo : Solmevel.Silverlight.CommonBase {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficImport", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficImport : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Not nullable here, so a missing element leaves 0.
        /// </summary>
        private int DeviceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceID {
            get { return this.DeviceIDField; }
            set { if (!object.Equals(this.DeviceIDField, value)) { this.DeviceIDField = value; this.RaisePropertyChanged("DeviceID"); } }
        }

        private int IDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get { return this.IDField; }
            set { if (!object.Equals(this.IDField, value)) { this.IDField = value; this.RaisePropertyChanged("ID"); } }
        }

        /// <summary>
        /// String setters compare by value through object.Equals, so the same text in a new string
        /// instance is not a change, while null and empty are two different values.
        /// </summary>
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
            set { if (!object.Equals(this.TrafficDateTimeField, value)) { this.TrafficDateTimeField = value; this.RaisePropertyChanged("TrafficDateTime"); } }
        }

        /// <summary>
        /// The type is sent as a raw byte; no check here ties it to any set of known types.
        /// </summary>
        private byte TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TrafficInfo holds a start and an end, each with its own type byte; the setters do not
        /// compare StartDate with EndDate, so an end before the start is stored as given.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private byte EndTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EndTypeID {
            get { return this.EndTypeIDField; }
            set { if (!object.Equals(this.EndTypeIDField, value)) { this.EndTypeIDField = value; this.RaisePropertyChanged("EndTypeID"); } }
        }

        /// <summary>
        /// A bool setter raises only on a true/false flip; setting false on a fresh object, whose
        /// field already defaults to false, raises nothing.
        /// </summary>
        private bool IsValidTrafficField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsValidTraffic {
            get { return this.IsValidTrafficField; }
            set { if (!object.Equals(this.IsValidTrafficField, value)) { this.IsValidTrafficField = value; this.RaisePropertyChanged("IsValidTraffic"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private byte StartTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte StartTypeID {
            get { return this.StartTypeIDField; }
            set { if (!object.Equals(this.StartTypeIDField, value)) { this.StartTypeIDField = value; this.RaisePropertyChanged("StartTypeID"); } }
        }

        private byte TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficWorkItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficWorkItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TrafficWorkItem has the same start/end pair as TrafficInfo but a single WorkTypeID and
        /// an ItemID instead of the start, end and traffic type bytes.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private byte WorkTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkTypeID {
            get { return this.WorkTypeIDField; }
            set { if (!object.Equals(this.WorkTypeIDField, value)) { this.WorkTypeIDField = value; this.RaisePropertyChanged("WorkTypeID"); } }
        }

        /// <summary>
        /// ItemID is an int while Traffic's TrafficID is a long, so values beyond Int32 range
        /// cannot be carried here.
        /// </summary>
        private int ItemIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ItemID {
            get { return this.ItemIDField; }
            set { if (!object.Equals(this.ItemIDField, value)) { this.ItemIDField = value; this.RaisePropertyChanged("ItemID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserTrafficInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Process")]
    public partial class UserTrafficInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserTrafficInfo uses the Minolin.Time.Process contract namespace, not the Traffic one
        /// above, and that namespace must match what the server writes for the element to map to
        /// this type. Count is a byte, so it tops out at 255; a larger count from the server makes
        /// reading the message fail.
        /// </summary>
        private byte CountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Count {
            get { return this.CountField; }
            set { if (!object.Equals(this.CountField, value)) { this.CountField = value; this.RaisePropertyChanged("Count"); } }
        }

        /// <summary>
        /// First and Last are nullable and stay null when the server sends none, so code reading
        /// them must handle the empty case before date arithmetic.
        /// </summary>
        private System.DateTime? FirstField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? First {
            get { return this.FirstField; }
            set { if (!object.Equals(this.FirstField, value)) { this.FirstField = value; this.RaisePropertyChanged("First"); } }
        }

        private System.DateTime? LastField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? Last {
            get { return this.LastField; }
            set { if (!object.Equals(this.LastField, value)) { this.LastField = value; this.RaisePropertyChanged("Last"); } }
        }

        /// <summary>
        /// Presence is a plain int with no unit or range checked here.
        /// </summary>
        private int PresenceField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Presence {
            get { return this.PresenceField; }
            set { if (!object.Equals(this.PresenceField, value)) { this.PresenceField = value; this.RaisePropertyChanged("Presence"); } }
        }

        /// <summary>
        /// UserID has the same int type as the UserID of Traffic, so the two can be matched on it
        /// without conversion.
        /// </summary>
        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }
}
