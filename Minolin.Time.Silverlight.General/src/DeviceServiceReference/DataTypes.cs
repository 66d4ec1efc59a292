// Data types of the Device service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.DeviceServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Device", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class Device : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// The field defaults to 0. Assigning 0 to a new Device raises no DeviceID notification,
        /// because the setter skips equal values.
        /// </summary>
        private int DeviceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceID {
            get { return this.DeviceIDField; }
            // The field is stored before RaisePropertyChanged, so handlers reading DeviceID see
            // the new value.
            set { if (!object.Equals(this.DeviceIDField, value)) { this.DeviceIDField = value; this.RaisePropertyChanged("DeviceID"); } }
        }

        private string DeviceNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceName {
            get { return this.DeviceNameField; }
            // object.Equals compares string text, so null and "" count as different and raise
            // DeviceName.
            set { if (!object.Equals(this.DeviceNameField, value)) { this.DeviceNameField = value; this.RaisePropertyChanged("DeviceName"); } }
        }

        private int DeviceTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceTypeID {
            get { return this.DeviceTypeIDField; }
            // The same value comparison for ints: 7 over 7 does nothing, 8 over 7 stores and
            // notifies.
            set { if (!object.Equals(this.DeviceTypeIDField, value)) { this.DeviceTypeIDField = value; this.RaisePropertyChanged("DeviceTypeID"); } }
        }

        /// <summary>
        /// Parameters is compared by reference, because ObservableCollection does not override
        /// Equals. Assigning another collection with equal items still raises Parameters.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<DeviceParameter> ParametersField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<DeviceParameter> Parameters {
            get { return this.ParametersField; }
            // Adding to or removing from the current collection raises only that collection's
            // CollectionChanged, not Parameters. Assigning null over null raises nothing.
            set { if (!object.Equals(this.ParametersField, value)) { this.ParametersField = value; this.RaisePropertyChanged("Parameters"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            // ZoneID follows the same value rule, so a move between zones is seen only when the
            // number changes.
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class DeviceInfo : Solmevel.Silverlight.CommonBase {

        private bool DevicStatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DevicStatus {
            get { return this.DevicStatusField; }
            // bool is compared by value: false over false raises nothing. The name string must
            // stay spelled exactly as the property is.
            set { if (!object.Equals(this.DevicStatusField, value)) { this.DevicStatusField = value; this.RaisePropertyChanged("DevicStatus"); } }
        }

        private int DeviceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceID {
            get { return this.DeviceIDField; }
            // DeviceID uses the same int rule as Device.DeviceID.
            set { if (!object.Equals(this.DeviceIDField, value)) { this.DeviceIDField = value; this.RaisePropertyChanged("DeviceID"); } }
        }

        private string DeviceIPField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceIP {
            get { return this.DeviceIPField; }
            // DeviceIP is plain text compared ordinally. A differently formatted but equivalent
            // address still counts as a change.
            set { if (!object.Equals(this.DeviceIPField, value)) { this.DeviceIPField = value; this.RaisePropertyChanged("DeviceIP"); } }
        }

        private string DeviceNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceName {
            get { return this.DeviceNameField; }
            set { if (!object.Equals(this.DeviceNameField, value)) { this.DeviceNameField = value; this.RaisePropertyChanged("DeviceName"); } }
        }

        /// <summary>
        /// A nullable ushort, so the value is null or 0 to 65535.
        /// </summary>
        private ushort? DevicePortField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort? DevicePort {
            get { return this.DevicePortField; }
            // Boxed nullables compare null with null as equal, and null with 0 as different.
            // Setting 0 over null raises DevicePort.
            set { if (!object.Equals(this.DevicePortField, value)) { this.DevicePortField = value; this.RaisePropertyChanged("DevicePort"); } }
        }

        private int DeviceTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceTypeID {
            get { return this.DeviceTypeIDField; }
            // The same int rule as Device.DeviceTypeID.
            set { if (!object.Equals(this.DeviceTypeIDField, value)) { this.DeviceTypeIDField = value; this.RaisePropertyChanged("DeviceTypeID"); } }
        }

        private string DeviceTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceTypeName {
            get { return this.DeviceTypeNameField; }
            // DeviceTypeName is stored alongside DeviceTypeID. Nothing here keeps the two
            // consistent when only one is assigned.
            set { if (!object.Equals(this.DeviceTypeNameField, value)) { this.DeviceTypeNameField = value; this.RaisePropertyChanged("DeviceTypeName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceParameter", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class DeviceParameter : Solmevel.Silverlight.CommonBase {

        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            // Description is text, with the usual rule that null and "" differ.
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        private int ParameterIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ParameterID {
            get { return this.ParameterIDField; }
            // ParameterID uses the int value comparison: an equal ID raises no notification.
            set { if (!object.Equals(this.ParameterIDField, value)) { this.ParameterIDField = value; this.RaisePropertyChanged("ParameterID"); } }
        }

        private string ParameterNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParameterName {
            get { return this.ParameterNameField; }
            // ParameterName uses ordinal text comparison, so a change of letter case counts as a
            // change.
            set { if (!object.Equals(this.ParameterNameField, value)) { this.ParameterNameField = value; this.RaisePropertyChanged("ParameterName"); } }
        }

        private string ParameterValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParameterValue {
            get { return this.ParameterValueField; }
            // ParameterValue is held as text whatever the parameter is. Callers parse and format
            // it themselves.
            set { if (!object.Equals(this.ParameterValueField, value)) { this.ParameterValueField = value; this.RaisePropertyChanged("ParameterValue"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceTree", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class DeviceTree : Solmevel.Silverlight.CommonBase {

        private int DeviceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceID {
            get { return this.DeviceIDField; }
            // DeviceID in a DeviceTree is compared by value like the other ID fields.
            set { if (!object.Equals(this.DeviceIDField, value)) { this.DeviceIDField = value; this.RaisePropertyChanged("DeviceID"); } }
        }

        private string DeviceNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceName {
            get { return this.DeviceNameField; }
            // DeviceName follows the same string rule as Device.DeviceName.
            set { if (!object.Equals(this.DeviceNameField, value)) { this.DeviceNameField = value; this.RaisePropertyChanged("DeviceName"); } }
        }

        /// <summary>
        /// null means no LastUpdate value. When both values are set, only ticks are compared and
        /// Kind is ignored.
        /// </summary>
        private System.DateTime? LastUpdateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? LastUpdate {
            get { return this.LastUpdateField; }
            // A null over a set time is a change and raises LastUpdate, and so is a set time over
            // null.
            set { if (!object.Equals(this.LastUpdateField, value)) { this.LastUpdateField = value; this.RaisePropertyChanged("LastUpdate"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            // ZoneID uses the same int rule as Device.ZoneID.
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class DeviceType : Solmevel.Silverlight.CommonBase {

        private int DeviceTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceTypeID {
            get { return this.DeviceTypeIDField; }
            // A fresh DeviceType holds 0, so assigning 0 raises nothing.
            set { if (!object.Equals(this.DeviceTypeIDField, value)) { this.DeviceTypeIDField = value; this.RaisePropertyChanged("DeviceTypeID"); } }
        }

        private string DeviceTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceTypeName {
            get { return this.DeviceTypeNameField; }
            // DeviceTypeName uses the same text rule: only a different string raises a
            // notification.
            set { if (!object.Equals(this.DeviceTypeNameField, value)) { this.DeviceTypeNameField = value; this.RaisePropertyChanged("DeviceTypeName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ZoneDeviceUsedCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public partial class ZoneDeviceUsedCount : Solmevel.Silverlight.CommonBase {

        private int CountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get { return this.CountField; }
            // Count is an int compared by value: 5 over 5 does nothing, 6 over 5 stores 6 and
            // raises Count.
            set { if (!object.Equals(this.CountField, value)) { this.CountField = value; this.RaisePropertyChanged("Count"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            // ZoneID pairs with Count in each ZoneDeviceUsedCount; it is the same int value rule
            // as elsewhere.
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }
}
