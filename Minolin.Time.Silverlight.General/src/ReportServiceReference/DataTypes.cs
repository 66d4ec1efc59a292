// Data types of the Report service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.ReportServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="ExportTemplate", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ExportTemplate : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// A byte? starts as null, not 0. The setter's object.Equals sees boxed null and boxed 0 as
        /// different, so moving from null to 0 stores and notifies, while setting null on a fresh
        /// instance does not.
        /// </summary>
        private byte? DateFormatTypeIDField;

        /// <summary>
        /// No Name is given, so the element on the wire takes the property's own name; renaming the
        /// property changes the wire format, and a value under the old name is no longer read into
        /// it. This holds for every DataMember in this file, and none sets IsRequired, so a missing
        /// element leaves the backing field at its default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? DateFormatTypeID {
            get { return this.DateFormatTypeIDField; }
            // The setter stores and notifies only when object.Equals reports a difference, so
            // reassigning the current value does nothing. The name passed to RaisePropertyChanged
            // is a string literal that must be renamed together with the property; every setter in
            // this file follows this same pattern.
            set { if (!object.Equals(this.DateFormatTypeIDField, value)) { this.DateFormatTypeIDField = value; this.RaisePropertyChanged("DateFormatTypeID"); } }
        }

        /// <summary>
        /// An int starts at 0, so assigning 0 to a new instance fails the inequality check and
        /// raises no notification; a binding waiting for a change hears nothing about ID 0.
        /// </summary>
        private int ExportTemplateIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExportTemplateID {
            get { return this.ExportTemplateIDField; }
            // Both ints are boxed and compared by value: setting 7 when 7 is stored is skipped,
            // while setting 8 stores and notifies.
            set { if (!object.Equals(this.ExportTemplateIDField, value)) { this.ExportTemplateIDField = value; this.RaisePropertyChanged("ExportTemplateID"); } }
        }

        /// <summary>
        /// A string compares by content under object.Equals, so a new string instance with the same
        /// characters raises nothing; null and any non-null string count as different.
        /// </summary>
        private string FieldSeparatorField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldSeparator {
            get { return this.FieldSeparatorField; }
            set { if (!object.Equals(this.FieldSeparatorField, value)) { this.FieldSeparatorField = value; this.RaisePropertyChanged("FieldSeparator"); } }
        }

        /// <summary>
        /// PaddingChar is a string, not a char; nothing in this type holds it to one character, so
        /// it may be null or of any length.
        /// </summary>
        private string PaddingCharField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaddingChar {
            get { return this.PaddingCharField; }
            set { if (!object.Equals(this.PaddingCharField, value)) { this.PaddingCharField = value; this.RaisePropertyChanged("PaddingChar"); } }
        }

        /// <summary>
        /// Three states, null, true and false; each move between two of them notifies, and null is
        /// what a fresh instance holds.
        /// </summary>
        private bool? PaddingTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? PaddingType {
            get { return this.PaddingTypeField; }
            set { if (!object.Equals(this.PaddingTypeField, value)) { this.PaddingTypeField = value; this.RaisePropertyChanged("PaddingType"); } }
        }

        /// <summary>
        /// Like FieldSeparator, the record separator is a free string with no length rule here.
        /// </summary>
        private string RecordSeparatorField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RecordSeparator {
            get { return this.RecordSeparatorField; }
            set { if (!object.Equals(this.RecordSeparatorField, value)) { this.RecordSeparatorField = value; this.RaisePropertyChanged("RecordSeparator"); } }
        }

        /// <summary>
        /// Holds null or 0 to 255; a caller with an int must cast, and an unchecked cast wraps, so
        /// (byte)260 stores 4.
        /// </summary>
        private byte? TimeFormatTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? TimeFormatTypeID {
            get { return this.TimeFormatTypeIDField; }
            set { if (!object.Equals(this.TimeFormatTypeIDField, value)) { this.TimeFormatTypeIDField = value; this.RaisePropertyChanged("TimeFormatTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportCondition", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ReportCondition : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// The declared type is object, so the value travels with its runtime type. object.Equals
        /// calls the stored value's own Equals: a boxed int 5 and a boxed long 5 are unequal, so
        /// replacing one with the other stores and notifies, and a class without its own Equals
        /// compares by reference.
        /// </summary>
        private object ConditionValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object ConditionValue {
            get { return this.ConditionValueField; }
            set { if (!object.Equals(this.ConditionValueField, value)) { this.ConditionValueField = value; this.RaisePropertyChanged("ConditionValue"); } }
        }

        /// <summary>
        /// A plain int here, while TemplateOutput.OutputID is int?; a condition cannot hold a null
        /// output ID, and an absent element reads as 0.
        /// </summary>
        private int OutputIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OutputID {
            get { return this.OutputIDField; }
            set { if (!object.Equals(this.OutputIDField, value)) { this.OutputIDField = value; this.RaisePropertyChanged("OutputID"); } }
        }

        private ConditionType TypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConditionType Type {
            get { return this.TypeField; }
            set { if (!object.Equals(this.TypeField, value)) { this.TypeField = value; this.RaisePropertyChanged("Type"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ReportInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// ReportInfo is a separate type from ReportTemplateInfo; the two ReportID members are
        /// unrelated fields, and values move between them only through code that copies them.
        /// </summary>
        private int ReportIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReportID {
            get { return this.ReportIDField; }
            set { if (!object.Equals(this.ReportIDField, value)) { this.ReportIDField = value; this.RaisePropertyChanged("ReportID"); } }
        }

        private string ReportNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportName {
            get { return this.ReportNameField; }
            set { if (!object.Equals(this.ReportNameField, value)) { this.ReportNameField = value; this.RaisePropertyChanged("ReportName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportTemplate", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ReportTemplate : ReportTemplateInfo {

        /// <summary>
        /// ReportTemplate inherits every member of ReportTemplateInfo, and the serializer writes
        /// the base members first, then these three in alphabetical order. Edits to the
        /// ExportTemplate object's own properties notify on that object; only assigning a different
        /// object passes through this setter.
        /// </summary>
        private ExportTemplate ExportTemplateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExportTemplate ExportTemplate {
            get { return this.ExportTemplateField; }
            set { if (!object.Equals(this.ExportTemplateField, value)) { this.ExportTemplateField = value; this.RaisePropertyChanged("ExportTemplate"); } }
        }

        /// <summary>
        /// Adding or removing items raises the collection's own CollectionChanged, not a
        /// TemplateOutputs notification. ObservableCollection compares by reference, so assigning a
        /// new collection with the same items still notifies. The field is null until set or
        /// received.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TemplateOutput> TemplateOutputsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TemplateOutput> TemplateOutputs {
            get { return this.TemplateOutputsField; }
            set { if (!object.Equals(this.TemplateOutputsField, value)) { this.TemplateOutputsField = value; this.RaisePropertyChanged("TemplateOutputs"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportTemplateInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ReportTemplateInfo : Solmevel.Silverlight.CommonBase {

        private int CountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get { return this.CountField; }
            set { if (!object.Equals(this.CountField, value)) { this.CountField = value; this.RaisePropertyChanged("Count"); } }
        }

        private bool IsPortraitField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPortrait {
            get { return this.IsPortraitField; }
            set { if (!object.Equals(this.IsPortraitField, value)) { this.IsPortraitField = value; this.RaisePropertyChanged("IsPortrait"); } }
        }

        /// <summary>
        /// ReportTemplate inherits this member, so a ReportTemplate has exactly one ReportID, set
        /// through this setter.
        /// </summary>
        private int ReportIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReportID {
            get { return this.ReportIDField; }
            set { if (!object.Equals(this.ReportIDField, value)) { this.ReportIDField = value; this.RaisePropertyChanged("ReportID"); } }
        }

        private int ReportTemplateIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReportTemplateID {
            get { return this.ReportTemplateIDField; }
            set { if (!object.Equals(this.ReportTemplateIDField, value)) { this.ReportTemplateIDField = value; this.RaisePropertyChanged("ReportTemplateID"); } }
        }

        private string ReportTemplateNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportTemplateName {
            get { return this.ReportTemplateNameField; }
            set { if (!object.Equals(this.ReportTemplateNameField, value)) { this.ReportTemplateNameField = value; this.RaisePropertyChanged("ReportTemplateName"); } }
        }

        /// <summary>
        /// A bool defaults to false, so a received template with no ShowTrafficType element reads
        /// as false, and the setter raises nothing for it.
        /// </summary>
        private bool ShowTrafficTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowTrafficType {
            get { return this.ShowTrafficTypeField; }
            set { if (!object.Equals(this.ShowTrafficTypeField, value)) { this.ShowTrafficTypeField = value; this.RaisePropertyChanged("ShowTrafficType"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportUser", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class ReportUser : Solmevel.Silverlight.CommonBase {

        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        /// <summary>
        /// The spelling of PersonelCode is the element name on the wire; correcting it here alone
        /// changes what the serializer writes and reads.
        /// </summary>
        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TemplateOutput", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class TemplateOutput : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Null or 0 to 255, like the byte? members of ExportTemplate; an unchecked cast from a
        /// wider type wraps, so (byte)300 stores 44.
        /// </summary>
        private byte? FieldWidthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? FieldWidth {
            get { return this.FieldWidthField; }
            set { if (!object.Equals(this.FieldWidthField, value)) { this.FieldWidthField = value; this.RaisePropertyChanged("FieldWidth"); } }
        }

        private bool IsDescendField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDescend {
            get { return this.IsDescendField; }
            set { if (!object.Equals(this.IsDescendField, value)) { this.IsDescendField = value; this.RaisePropertyChanged("IsDescend"); } }
        }

        private bool IsExportField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExport {
            get { return this.IsExportField; }
            set { if (!object.Equals(this.IsExportField, value)) { this.IsExportField = value; this.RaisePropertyChanged("IsExport"); } }
        }

        /// <summary>
        /// IsExport, IsSorted and IsDescend are independent bools; nothing in this type stops
        /// IsDescend being true while IsSorted is false.
        /// </summary>
        private bool IsSortedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSorted {
            get { return this.IsSortedField; }
            set { if (!object.Equals(this.IsSortedField, value)) { this.IsSortedField = value; this.RaisePropertyChanged("IsSorted"); } }
        }

        private bool IsVerticalColumnField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVerticalColumn {
            get { return this.IsVerticalColumnField; }
            set { if (!object.Equals(this.IsVerticalColumnField, value)) { this.IsVerticalColumnField = value; this.RaisePropertyChanged("IsVerticalColumn"); } }
        }

        private bool MandatoryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Mandatory {
            get { return this.MandatoryField; }
            set { if (!object.Equals(this.MandatoryField, value)) { this.MandatoryField = value; this.RaisePropertyChanged("Mandatory"); } }
        }

        private string OutputCaptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OutputCaption {
            get { return this.OutputCaptionField; }
            set { if (!object.Equals(this.OutputCaptionField, value)) { this.OutputCaptionField = value; this.RaisePropertyChanged("OutputCaption"); } }
        }

        /// <summary>
        /// OutputID and ReportOutputID are nullable here, but ReportCondition.OutputID and
        /// TemplateOutputInfo.ReportOutputID are plain ints; copying across needs a null check,
        /// since reading .Value on a null int? throws InvalidOperationException.
        /// </summary>
        private int? OutputIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? OutputID {
            get { return this.OutputIDField; }
            set { if (!object.Equals(this.OutputIDField, value)) { this.OutputIDField = value; this.RaisePropertyChanged("OutputID"); } }
        }

        private int? OutputTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? OutputTypeID {
            get { return this.OutputTypeIDField; }
            set { if (!object.Equals(this.OutputTypeIDField, value)) { this.OutputTypeIDField = value; this.RaisePropertyChanged("OutputTypeID"); } }
        }

        private int? ReportOutputIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ReportOutputID {
            get { return this.ReportOutputIDField; }
            set { if (!object.Equals(this.ReportOutputIDField, value)) { this.ReportOutputIDField = value; this.RaisePropertyChanged("ReportOutputID"); } }
        }

        /// <summary>
        /// A byte, so only 256 sequence values fit; incrementing 255 and casting back in an
        /// unchecked context gives 0.
        /// </summary>
        private byte SequenceField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Sequence {
            get { return this.SequenceField; }
            set { if (!object.Equals(this.SequenceField, value)) { this.SequenceField = value; this.RaisePropertyChanged("Sequence"); } }
        }

        /// <summary>
        /// Float equality under object.Equals uses Single.Equals: NaN counts as equal to NaN and 0f
        /// as equal to -0f, so assigning NaN over NaN, or -0f over 0f, neither stores nor notifies.
        /// </summary>
        private float SizeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Size {
            get { return this.SizeField; }
            set { if (!object.Equals(this.SizeField, value)) { this.SizeField = value; this.RaisePropertyChanged("Size"); } }
        }

        /// <summary>
        /// Width and Size are separate floats; neither setter limits the range, so negative values
        /// are stored as given.
        /// </summary>
        private float WidthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Width {
            get { return this.WidthField; }
            set { if (!object.Equals(this.WidthField, value)) { this.WidthField = value; this.RaisePropertyChanged("Width"); } }
        }

        private bool WithoutZeroValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WithoutZeroValue {
            get { return this.WithoutZeroValueField; }
            set { if (!object.Equals(this.WithoutZeroValueField, value)) { this.WithoutZeroValueField = value; this.RaisePropertyChanged("WithoutZeroValue"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TemplateOutputInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Report")]
    public partial class TemplateOutputInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TemplateOutputInfo does not derive from TemplateOutput; it repeats two of its members,
        /// with ReportOutputID as a plain int.
        /// </summary>
        private string OutputCaptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OutputCaption {
            get { return this.OutputCaptionField; }
            set { if (!object.Equals(this.OutputCaptionField, value)) { this.OutputCaptionField = value; this.RaisePropertyChanged("OutputCaption"); } }
        }

        /// <summary>
        /// A plain int here; a TemplateOutput whose ReportOutputID is null has no value to put in
        /// this field.
        /// </summary>
        private int ReportOutputIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReportOutputID {
            get { return this.ReportOutputIDField; }
            set { if (!object.Equals(this.ReportOutputIDField, value)) { this.ReportOutputIDField = value; this.RaisePropertyChanged("ReportOutputID"); } }
        }
    }
}
