// Data types of the General service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.GeneralServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Law", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class Law : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Backing field for Caption; every property in these types pairs a private field ending in
        /// Field with a public property that the serializer reads and writes.
        /// </summary>
        private string CaptionField;

        /// <summary>
        /// DataMember with no Name, so the property name is the element name on the wire: renaming
        /// Caption changes what the serializer expects, and a value the server sends under the old
        /// name is left at its default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption {
            get { return this.CaptionField; }
            // Stores the value and calls RaisePropertyChanged("Caption") only when it differs;
            // object.Equals on strings compares text, so assigning an equal string, or null over
            // null, raises nothing. The literal must match the property name for bindings on that
            // name to refresh.
            set { if (!object.Equals(this.CaptionField, value)) { this.CaptionField = value; this.RaisePropertyChanged("Caption"); } }
        }

        private byte ControlTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ControlTypeID {
            get { return this.ControlTypeIDField; }
            // A byte ID holds 0 to 255; object.Equals boxes both bytes and compares their values,
            // so setting 3 over 3 raises nothing.
            set { if (!object.Equals(this.ControlTypeIDField, value)) { this.ControlTypeIDField = value; this.RaisePropertyChanged("ControlTypeID"); } }
        }

        private string DefaultValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultValue {
            get { return this.DefaultValueField; }
            set { if (!object.Equals(this.DefaultValueField, value)) { this.DefaultValueField = value; this.RaisePropertyChanged("DefaultValue"); } }
        }

        /// <summary>
        /// Nullable, so a Law can carry no group at all.
        /// </summary>
        private int? GroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? Group {
            get { return this.GroupField; }
            // Trace: Group null set to 5 raises Group; 5 again raises nothing; setting null
            // afterwards raises it again, since object.Equals(5, null) is false.
            set { if (!object.Equals(this.GroupField, value)) { this.GroupField = value; this.RaisePropertyChanged("Group"); } }
        }

        private bool IsHourlyField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHourly {
            get { return this.IsHourlyField; }
            set { if (!object.Equals(this.IsHourlyField, value)) { this.IsHourlyField = value; this.RaisePropertyChanged("IsHourly"); } }
        }

        private bool IsIrregularField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsIrregular {
            get { return this.IsIrregularField; }
            set { if (!object.Equals(this.IsIrregularField, value)) { this.IsIrregularField = value; this.RaisePropertyChanged("IsIrregular"); } }
        }

        private bool IsOrdinaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOrdinary {
            get { return this.IsOrdinaryField; }
            set { if (!object.Equals(this.IsOrdinaryField, value)) { this.IsOrdinaryField = value; this.RaisePropertyChanged("IsOrdinary"); } }
        }

        private bool IsPermanentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPermanent {
            get { return this.IsPermanentField; }
            set { if (!object.Equals(this.IsPermanentField, value)) { this.IsPermanentField = value; this.RaisePropertyChanged("IsPermanent"); } }
        }

        /// <summary>
        /// IsSystemic also appears on HolidayType and EmploymentType; each class keeps its own
        /// field.
        /// </summary>
        private bool IsSystemicField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemic {
            get { return this.IsSystemicField; }
            set { if (!object.Equals(this.IsSystemicField, value)) { this.IsSystemicField = value; this.RaisePropertyChanged("IsSystemic"); } }
        }

        private int LawIDField;

        /// <summary>
        /// LawValue below carries the same two members, LawID as an int and DefaultValue as a
        /// string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LawID {
            get { return this.LawIDField; }
            set { if (!object.Equals(this.LawIDField, value)) { this.LawIDField = value; this.RaisePropertyChanged("LawID"); } }
        }

        private string LawNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LawName {
            get { return this.LawNameField; }
            set { if (!object.Equals(this.LawNameField, value)) { this.LawNameField = value; this.RaisePropertyChanged("LawName"); } }
        }

        private byte LawTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte LawTypeID {
            get { return this.LawTypeIDField; }
            set { if (!object.Equals(this.LawTypeIDField, value)) { this.LawTypeIDField = value; this.RaisePropertyChanged("LawTypeID"); } }
        }

        /// <summary>
        /// Null when the Law has no parent; any int otherwise.
        /// </summary>
        private int? ParentIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentID {
            get { return this.ParentIDField; }
            set { if (!object.Equals(this.ParentIDField, value)) { this.ParentIDField = value; this.RaisePropertyChanged("ParentID"); } }
        }

        /// <summary>
        /// Law.UnitTypeID is byte? while LawUnitType.UnitTypeID is byte: comparing them lifts the
        /// byte to byte?, so a Law whose UnitTypeID is null matches no LawUnitType.
        /// </summary>
        private byte? UnitTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? UnitTypeID {
            get { return this.UnitTypeIDField; }
            set { if (!object.Equals(this.UnitTypeIDField, value)) { this.UnitTypeIDField = value; this.RaisePropertyChanged("UnitTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LawUnitType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class LawUnitType : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Flag of a LawUnitType, set from the server's value.
        /// </summary>
        private bool IsTimeIntervalField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTimeInterval {
            get { return this.IsTimeIntervalField; }
            set { if (!object.Equals(this.IsTimeIntervalField, value)) { this.IsTimeIntervalField = value; this.RaisePropertyChanged("IsTimeInterval"); } }
        }

        /// <summary>
        /// Non-nullable byte key, 0 to 255, unlike the nullable UnitTypeID on Law.
        /// </summary>
        private byte UnitTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte UnitTypeID {
            get { return this.UnitTypeIDField; }
            set { if (!object.Equals(this.UnitTypeIDField, value)) { this.UnitTypeIDField = value; this.RaisePropertyChanged("UnitTypeID"); } }
        }

        private string UnitTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitTypeName {
            get { return this.UnitTypeNameField; }
            set { if (!object.Equals(this.UnitTypeNameField, value)) { this.UnitTypeNameField = value; this.RaisePropertyChanged("UnitTypeName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WorkType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class WorkType : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Kept as text in whatever form the server sends; the setter checks nothing but equality.
        /// </summary>
        private string ColorField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Color {
            get { return this.ColorField; }
            set { if (!object.Equals(this.ColorField, value)) { this.ColorField = value; this.RaisePropertyChanged("Color"); } }
        }

        /// <summary>
        /// Byte key of a WorkType, 0 to 255.
        /// </summary>
        private byte WorkTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkTypeID {
            get { return this.WorkTypeIDField; }
            set { if (!object.Equals(this.WorkTypeIDField, value)) { this.WorkTypeIDField = value; this.RaisePropertyChanged("WorkTypeID"); } }
        }

        private string WorkTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkTypeName {
            get { return this.WorkTypeNameField; }
            set { if (!object.Equals(this.WorkTypeNameField, value)) { this.WorkTypeNameField = value; this.RaisePropertyChanged("WorkTypeName"); } }
        }
    }

    public partial class HolidayType {

        /// <summary>
        /// HolidayType is written in two parts in this namespace: this one holds the ID, the later
        /// one the color, description, name and IsSystemic. The compiler merges them into one
        /// class, so field and property names must stay unique across the parts.
        /// </summary>
        private byte HolidayTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte HolidayTypeID {
            get { return this.HolidayTypeIDField; }
            set { if (!object.Equals(this.HolidayTypeIDField, value)) { this.HolidayTypeIDField = value; this.RaisePropertyChanged("HolidayTypeID"); } }
        }
    }

    public partial class EmploymentType {

        /// <summary>
        /// EmploymentType is likewise split: this part holds the ID, a later part the name and
        /// IsSystemic.
        /// </summary>
        private byte EmploymentTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentTypeID {
            get { return this.EmploymentTypeIDField; }
            set { if (!object.Equals(this.EmploymentTypeIDField, value)) { this.EmploymentTypeIDField = value; this.RaisePropertyChanged("EmploymentTypeID"); } }
        }
    }

    public partial class HolidayType {

        /// <summary>
        /// HolidayType's own Color, separate from WorkType's; both are strings with the same
        /// equality check.
        /// </summary>
        private string ColorField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Color {
            get { return this.ColorField; }
            set { if (!object.Equals(this.ColorField, value)) { this.ColorField = value; this.RaisePropertyChanged("Color"); } }
        }

        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        private string HolidayTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HolidayTypeName {
            get { return this.HolidayTypeNameField; }
            set { if (!object.Equals(this.HolidayTypeNameField, value)) { this.HolidayTypeNameField = value; this.RaisePropertyChanged("HolidayTypeName"); } }
        }

        /// <summary>
        /// Compared with object.Equals on boxed bools, so setting the same value twice raises one
        /// change at most.
        /// </summary>
        private bool IsSystemicField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemic {
            get { return this.IsSystemicField; }
            set { if (!object.Equals(this.IsSystemicField, value)) { this.IsSystemicField = value; this.RaisePropertyChanged("IsSystemic"); } }
        }
    }

    public partial class EmploymentTypeUsedCount {

        /// <summary>
        /// Pairs an employment type ID with a count, as GetEmploymentTypesUsedCount returns them;
        /// the byte ID has the same type as EmploymentType.EmploymentTypeID, so the two can be
        /// matched directly.
        /// </summary>
        private byte EmploymentTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentTypeID {
            get { return this.EmploymentTypeIDField; }
            set { if (!object.Equals(this.EmploymentTypeIDField, value)) { this.EmploymentTypeIDField = value; this.RaisePropertyChanged("EmploymentTypeID"); } }
        }

        /// <summary>
        /// An int count; the setter accepts any value, negative included.
        /// </summary>
        private int UsedCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UsedCount {
            get { return this.UsedCountField; }
            set { if (!object.Equals(this.UsedCountField, value)) { this.UsedCountField = value; this.RaisePropertyChanged("UsedCount"); } }
        }
    }

    public partial class EmploymentType {

        /// <summary>
        /// Second part of EmploymentType; together with the ID part it makes one class with three
        /// data members.
        /// </summary>
        private string EmploymentTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmploymentTypeName {
            get { return this.EmploymentTypeNameField; }
            set { if (!object.Equals(this.EmploymentTypeNameField, value)) { this.EmploymentTypeNameField = value; this.RaisePropertyChanged("EmploymentTypeName"); } }
        }

        private bool IsSystemicField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemic {
            get { return this.IsSystemicField; }
            set { if (!object.Equals(this.IsSystemicField, value)) { this.IsSystemicField = value; this.RaisePropertyChanged("IsSystemic"); } }
        }
    }

    public partial class LawValue {

        /// <summary>
        /// Same name and type as Law.DefaultValue, a string.
        /// </summary>
        private string DefaultValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultValue {
            get { return this.DefaultValueField; }
            set { if (!object.Equals(this.DefaultValueField, value)) { this.DefaultValueField = value; this.RaisePropertyChanged("DefaultValue"); } }
        }

        /// <summary>
        /// Int like Law.LawID, so values of the two compare without conversion.
        /// </summary>
        private int LawIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LawID {
            get { return this.LawIDField; }
            set { if (!object.Equals(this.LawIDField, value)) { this.LawIDField = value; this.RaisePropertyChanged("LawID"); } }
        }
    }

    public partial class Country {

        /// <summary>
        /// Int key of a Country, compared by value in the setter.
        /// </summary>
        private int CountryIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CountryID {
            get { return this.CountryIDField; }
            set { if (!object.Equals(this.CountryIDField, value)) { this.CountryIDField = value; this.RaisePropertyChanged("CountryID"); } }
        }

        private string CountryNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryName {
            get { return this.CountryNameField; }
            set { if (!object.Equals(this.CountryNameField, value)) { this.CountryNameField = value; this.RaisePropertyChanged("CountryName"); } }
        }
    }

    public partial class Province {

        /// <summary>
        /// Int key of a Province.
        /// </summary>
        private int ProvinceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProvinceID {
            get { return this.ProvinceIDField; }
            set { if (!object.Equals(this.ProvinceIDField, value)) { this.ProvinceIDField = value; this.RaisePropertyChanged("ProvinceID"); } }
        }

        private string ProvinceNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProvinceName {
            get { return this.ProvinceNameField; }
            set { if (!object.Equals(this.ProvinceNameField, value)) { this.ProvinceNameField = value; this.RaisePropertyChanged("ProvinceName"); } }
        }
    }

    public partial class City {

        /// <summary>
        /// Int key of a City.
        /// </summary>
        private int CityIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CityID {
            get { return this.CityIDField; }
            set { if (!object.Equals(this.CityIDField, value)) { this.CityIDField = value; this.RaisePropertyChanged("CityID"); } }
        }

        /// <summary>
        /// Name of a City; like every setter here it raises CityName only on a real change.
        /// </summary>
        private string CityNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CityName {
            get { return this.CityNameField; }
            set { if (!object.Equals(this.CityNameField, value)) { this.CityNameField = value; this.RaisePropertyChanged("CityName"); } }
        }
    }
}
