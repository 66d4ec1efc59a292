// Data types of the Shift service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.ShiftServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="AssignShift", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class AssignShift : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Private backing field. The serializer never sees it because DataMember sits on the
        /// property, so fields can be renamed freely while property names are fixed by the wire
        /// format.
        /// </summary>
        private System.DateTime? EndDateField;

        /// <summary>
        /// With no Name set, the element name is the property name. DataContractSerializer writes
        /// members that have no Order alphabetically, which matches the order they are declared in
        /// here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            // object.Equals boxes both sides, so a null-to-null assignment counts as equal and
            // raises nothing. Two DateTime values compare by ticks alone, so assigning the same
            // moment with a different Kind keeps the old value and its Kind.
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private bool IsTemporaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTemporary {
            get { return this.IsTemporaryField; }
            // The field is assigned before RaisePropertyChanged, so a handler that reads
            // IsTemporary sees the new value. Setting true twice raises the event once.
            set { if (!object.Equals(this.IsTemporaryField, value)) { this.IsTemporaryField = value; this.RaisePropertyChanged("IsTemporary"); } }
        }

        private int OffsetField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Offset {
            get { return this.OffsetField; }
            // Any int is stored as given, negatives included. Nothing here checks it against the
            // shift's Length.
            set { if (!object.Equals(this.OffsetField, value)) { this.OffsetField = value; this.RaisePropertyChanged("Offset"); } }
        }

        private int OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrganizationID {
            get { return this.OrganizationIDField; }
            // An int here, while ShiftInfo.OrganizationID is a byte. Copying from a ShiftInfo
            // widens implicitly, but copying back needs an explicit cast.
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int? ShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ShiftID {
            get { return this.ShiftIDField; }
            // Nullable, so an unset ShiftID is null. Changing null to 0 raises PropertyChanged
            // because a boxed null and a boxed 0 are not equal.
            set { if (!object.Equals(this.ShiftIDField, value)) { this.ShiftIDField = value; this.RaisePropertyChanged("ShiftID"); } }
        }

        private string ShiftNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShiftName {
            get { return this.ShiftNameField; }
            // Strings compare by content, so assigning an equal string raises nothing. Null and
            // the empty string are different, and changing one to the other does raise.
            set { if (!object.Equals(this.ShiftNameField, value)) { this.ShiftNameField = value; this.RaisePropertyChanged("ShiftName"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            // The literal passed to RaisePropertyChanged must match the property name exactly,
            // because bindings listen by that text. Renaming a property means changing both.
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Irregular", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class Irregular : Solmevel.Silverlight.CommonBase {
        /// <summary>
        /// Members absent from incoming data are never set, so ID stays 0 when the service leaves
        /// it out.
        /// </summary>
        private int IDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get { return this.IDField; }
            set { if (!object.Equals(this.IDField, value)) { this.IDField = value; this.RaisePropertyChanged("ID"); } }
        }

        private System.DateTime DateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get { return this.DateField; }
            // Not nullable, so if incoming data omits Date it stays at default(DateTime), which is
            // DateTime.MinValue.
            set { if (!object.Equals(this.DateField, value)) { this.DateField = value; this.RaisePropertyChanged("Date"); } }
        }

        private int LawIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LawID {
            get { return this.LawIDField; }
            // LawID is a plain int with no range check in the setter.
            set { if (!object.Equals(this.LawIDField, value)) { this.LawIDField = value; this.RaisePropertyChanged("LawID"); } }
        }

        private bool? StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? Status {
            get { return this.StatusField; }
            // Three states. Changing null to false raises PropertyChanged, since a boxed null and
            // a boxed false are not equal.
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Shift", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class Shift : ShiftInfo {

        /// <summary>
        /// Shift derives from ShiftInfo, so its contract carries all of ShiftInfo's members. The
        /// serializer writes those first and ShiftItems after them, because base members come
        /// first.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ShiftItem> ShiftItemsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ShiftItem> ShiftItems {
            get { return this.ShiftItemsField; }
            // ObservableCollection does not override Equals, so this compares references. A new
            // collection with the same items raises PropertyChanged, while adding to the current
            // collection raises only that collection's CollectionChanged.
            set { if (!object.Equals(this.ShiftItemsField, value)) { this.ShiftItemsField = value; this.RaisePropertyChanged("ShiftItems"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ShiftInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class ShiftInfo : Solmevel.Silverlight.CommonBase {

        private bool IsUsedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUsed {
            get { return this.IsUsedField; }
            // A plain flag; nothing in the setter ties it to the other members.
            set { if (!object.Equals(this.IsUsedField, value)) { this.IsUsedField = value; this.RaisePropertyChanged("IsUsed"); } }
        }

        private byte LengthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Length {
            get { return this.LengthField; }
            // A byte, so only 0 to 255 fit. How the value is read depends on ShiftMode, described
            // on the ShiftMode class.
            set { if (!object.Equals(this.LengthField, value)) { this.LengthField = value; this.RaisePropertyChanged("Length"); } }
        }

        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        /// <summary>
        /// An int here but int? in AssignShift, UserShift and WorkGroupShift. Copying one of those
        /// into ShiftInfo needs a null check, since .Value throws on null.
        /// </summary>
        private int ShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShiftID {
            get { return this.ShiftIDField; }
            set { if (!object.Equals(this.ShiftIDField, value)) { this.ShiftIDField = value; this.RaisePropertyChanged("ShiftID"); } }
        }

        private byte ShiftModeField;

        /// <summary>
        /// Inside ShiftInfo and Shift, the simple name ShiftMode binds to this property. Code there
        /// must write Minolin.Time.Silverlight.General.ShiftMode.Weekly to reach the static class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ShiftMode {
            get { return this.ShiftModeField; }
            set { if (!object.Equals(this.ShiftModeField, value)) { this.ShiftModeField = value; this.RaisePropertyChanged("ShiftMode"); } }
        }

        private string ShiftNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShiftName {
            get { return this.ShiftNameField; }
            set { if (!object.Equals(this.ShiftNameField, value)) { this.ShiftNameField = value; this.RaisePropertyChanged("ShiftName"); } }
        }

        private System.Collections.ObjectModel.ObservableCollection<int> WorkGroupIDsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<int> WorkGroupIDs {
            get { return this.WorkGroupIDsField; }
            // Null until set or received, like the other collection members. The check compares
            // references, so refilling the same collection raises no PropertyChanged.
            set { if (!object.Equals(this.WorkGroupIDsField, value)) { this.WorkGroupIDsField = value; this.RaisePropertyChanged("WorkGroupIDs"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TempShiftItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class TempShiftItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Length and Start are ints here, unlike ShiftItem's TimeSpan members. The second part of
        /// this partial class, further down, adds WorkItems.
        /// </summary>
        private int LengthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Length {
            get { return this.LengthField; }
            set { if (!object.Equals(this.LengthField, value)) { this.LengthField = value; this.RaisePropertyChanged("Length"); } }
        }

        private int StartField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Start {
            get { return this.StartField; }
            set { if (!object.Equals(this.StartField, value)) { this.StartField = value; this.RaisePropertyChanged("Start"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TimeLine", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class TimeLine : Solmevel.Silverlight.CommonBase {

        private System.DateTime DateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get { return this.DateField; }
            set { if (!object.Equals(this.DateField, value)) { this.DateField = value; this.RaisePropertyChanged("Date"); } }
        }

        /// <summary>
        /// DutyEnd and DutyStart are shorts, so each holds -32768 to 32767.
        /// </summary>
        private short DutyEndField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short DutyEnd {
            get { return this.DutyEndField; }
            set { if (!object.Equals(this.DutyEndField, value)) { this.DutyEndField = value; this.RaisePropertyChanged("DutyEnd"); } }
        }

        private short DutyStartField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short DutyStart {
            get { return this.DutyStartField; }
            set { if (!object.Equals(this.DutyStartField, value)) { this.DutyStartField = value; this.RaisePropertyChanged("DutyStart"); } }
        }

        /// <summary>
        /// Nullable, so null and 0 differ. Setting 0 on a row whose value is null raises
        /// PropertyChanged.
        /// </summary>
        private short? FirstOverDurationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short? FirstOverDuration {
            get { return this.FirstOverDurationField; }
            set { if (!object.Equals(this.FirstOverDurationField, value)) { this.FirstOverDurationField = value; this.RaisePropertyChanged("FirstOverDuration"); } }
        }

        private int GroupOrUserIDField;

        /// <summary>
        /// One int serves for either a group's or a user's ID. No other member of TimeLine records
        /// which kind it is.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GroupOrUserID {
            get { return this.GroupOrUserIDField; }
            set { if (!object.Equals(this.GroupOrUserIDField, value)) { this.GroupOrUserIDField = value; this.RaisePropertyChanged("GroupOrUserID"); } }
        }

        private int IDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            // ID sorts after GroupOrUserID and before LastOverDuration in the alphabetical wire
            // order, matching its place here.
            get { return this.IDField; }
            set { if (!object.Equals(this.IDField, value)) { this.IDField = value; this.RaisePropertyChanged("ID"); } }
        }

        private short? LastOverDurationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short? LastOverDuration {
            get { return this.LastOverDurationField; }
            set { if (!object.Equals(this.LastOverDurationField, value)) { this.LastOverDurationField = value; this.RaisePropertyChanged("LastOverDuration"); } }
        }

        /// <summary>
        /// MiddelEnd, MiddelStart and MiddelType keep their spelling. The property name is the
        /// element name on the wire, so renaming one leaves it unfilled by the service's data.
        /// </summary>
        private short? MiddelEndField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short? MiddelEnd {
            get { return this.MiddelEndField; }
            set { if (!object.Equals(this.MiddelEndField, value)) { this.MiddelEndField = value; this.RaisePropertyChanged("MiddelEnd"); } }
        }

        private short? MiddelStartField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short? MiddelStart {
            get { return this.MiddelStartField; }
            set { if (!object.Equals(this.MiddelStartField, value)) { this.MiddelStartField = value; this.RaisePropertyChanged("MiddelStart"); } }
        }

        /// <summary>
        /// Nullable bool, like Irregular.Status: true, false and null are each distinct values for
        /// the change check.
        /// </summary>
        private bool? MiddelTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? MiddelType {
            get { return this.MiddelTypeField; }
            set { if (!object.Equals(this.MiddelTypeField, value)) { this.MiddelTypeField = value; this.RaisePropertyChanged("MiddelType"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserShift", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class UserShift : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserShift has the same members as AssignShift plus UserShiftID. Values can be copied
        /// member by member because the types match, OrganizationID included.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private bool IsTemporaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTemporary {
            get { return this.IsTemporaryField; }
            set { if (!object.Equals(this.IsTemporaryField, value)) { this.IsTemporaryField = value; this.RaisePropertyChanged("IsTemporary"); } }
        }

        private int OffsetField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Offset {
            get { return this.OffsetField; }
            set { if (!object.Equals(this.OffsetField, value)) { this.OffsetField = value; this.RaisePropertyChanged("Offset"); } }
        }

        private int OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int? ShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ShiftID {
            get { return this.ShiftIDField; }
            set { if (!object.Equals(this.ShiftIDField, value)) { this.ShiftIDField = value; this.RaisePropertyChanged("ShiftID"); } }
        }

        private string ShiftNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShiftName {
            get { return this.ShiftNameField; }
            set { if (!object.Equals(this.ShiftNameField, value)) { this.ShiftNameField = value; this.RaisePropertyChanged("ShiftName"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private int UserShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserShiftID {
            get { return this.UserShiftIDField; }
            // Non-nullable int, 0 until set or received, and it sorts last in this contract.
            set { if (!object.Equals(this.UserShiftIDField, value)) { this.UserShiftIDField = value; this.RaisePropertyChanged("UserShiftID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupShift", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class WorkGroupShift : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// IsTemporary is not declared in this part. The partial declaration at the end of the file
        /// adds it, and the merged type carries it like any other member.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private int OffsetField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Offset {
            get { return this.OffsetField; }
            set { if (!object.Equals(this.OffsetField, value)) { this.OffsetField = value; this.RaisePropertyChanged("Offset"); } }
        }

        private int OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int? ShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ShiftID {
            get { return this.ShiftIDField; }
            set { if (!object.Equals(this.ShiftIDField, value)) { this.ShiftIDField = value; this.RaisePropertyChanged("ShiftID"); } }
        }

        private string ShiftNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShiftName {
            get { return this.ShiftNameField; }
            set { if (!object.Equals(this.ShiftNameField, value)) { this.ShiftNameField = value; this.RaisePropertyChanged("ShiftName"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// Nullable, so switching between null and a value raises PropertyChanged in either
        /// direction.
        /// </summary>
        private int? WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        private int WorkGroupShiftIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupShiftID {
            get { return this.WorkGroupShiftIDField; }
            // WorkGroupShiftID is a non-nullable int and, alphabetically, the last member written.
            set { if (!object.Equals(this.WorkGroupShiftIDField, value)) { this.WorkGroupShiftIDField = value; this.RaisePropertyChanged("WorkGroupShiftID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ShiftItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class ShiftItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// DataContractSerializer writes TimeSpan as an xs:duration string; for example, 8 hours 30
        /// minutes becomes PT8H30M.
        /// </summary>
        private System.TimeSpan LengthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan Length {
            get { return this.LengthField; }
            set { if (!object.Equals(this.LengthField, value)) { this.LengthField = value; this.RaisePropertyChanged("Length"); } }
        }

        private System.TimeSpan StartTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan StartTime {
            get { return this.StartTimeField; }
            set { if (!object.Equals(this.StartTimeField, value)) { this.StartTimeField = value; this.RaisePropertyChanged("StartTime"); } }
        }

        /// <summary>
        /// Each ShiftItem owns its own WorkItems collection, and the setter notices only when the
        /// collection reference changes.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<WorkItem> WorkItemsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<WorkItem> WorkItems {
            get { return this.WorkItemsField; }
            set { if (!object.Equals(this.WorkItemsField, value)) { this.WorkItemsField = value; this.RaisePropertyChanged("WorkItems"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WorkItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class WorkItem : Solmevel.Silverlight.CommonBase {

        private System.TimeSpan LengthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan Length {
            get { return this.LengthField; }
            set { if (!object.Equals(this.LengthField, value)) { this.LengthField = value; this.RaisePropertyChanged("Length"); } }
        }

        private System.TimeSpan StartTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan StartTime {
            get { return this.StartTimeField; }
            set { if (!object.Equals(this.StartTimeField, value)) { this.StartTimeField = value; this.RaisePropertyChanged("StartTime"); } }
        }

        /// <summary>
        /// A byte, so WorkTypeID runs 0 to 255. WorkItem and TempWorkItem both use that type.
        /// </summary>
        private byte WorkTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkTypeID {
            get { return this.WorkTypeIDField; }
            set { if (!object.Equals(this.WorkTypeIDField, value)) { this.WorkTypeIDField = value; this.RaisePropertyChanged("WorkTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TempWorkItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Shift")]
    public partial class TempWorkItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TempWorkItem mirrors WorkItem, with int Length and Start in place of TimeSpans. Nothing
        /// here converts between the two.
        /// </summary>
        private int LengthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Length {
            get { return this.LengthField; }
            set { if (!object.Equals(this.LengthField, value)) { this.LengthField = value; this.RaisePropertyChanged("Length"); } }
        }

        private int StartField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Start {
            get { return this.StartField; }
            set { if (!object.Equals(this.StartField, value)) { this.StartField = value; this.RaisePropertyChanged("Start"); } }
        }

        private byte WorkTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkTypeID {
            get { return this.WorkTypeIDField; }
            set { if (!object.Equals(this.WorkTypeIDField, value)) { this.WorkTypeIDField = value; this.RaisePropertyChanged("WorkTypeID"); } }
        }
    }

    public partial class TempShiftItem {

        /// <summary>
        /// This part merges with the earlier TempShiftItem declaration into one type, so the
        /// DataContract attribute there covers this member. In the alphabetical wire order,
        /// WorkItems comes after Start.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TempWorkItem> WorkItemsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TempWorkItem> WorkItems {
            get { return this.WorkItemsField; }
            set { if (!object.Equals(this.WorkItemsField, value)) { this.WorkItemsField = value; this.RaisePropertyChanged("WorkItems"); } }
        }
    }

    public partial class WorkGroupShift {

        /// <summary>
        /// Declared last but serialized in its alphabetical position, between EndDate and Offset.
        /// If the element is missing, the value stays false.
        /// </summary>
        private bool IsTemporaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTemporary {
            get { return this.IsTemporaryField; }
            set { if (!object.Equals(this.IsTemporaryField, value)) { this.IsTemporaryField = value; this.RaisePropertyChanged("IsTemporary"); } }
        }
    }
}
