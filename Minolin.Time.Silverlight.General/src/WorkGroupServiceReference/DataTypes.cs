// Data types of the WorkGroup service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.WorkGroupServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Calendar", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class Calendar : CalendarInfo {

        /// <summary>
        /// Calendar inherits CalendarInfo's members, and the data contract serializer writes base
        /// class members before a derived class's own, so CalendarDays and Weekends follow
        /// CalendarID, CalendarName and the other CalendarInfo members on the wire.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CalendarDay> CalendarDaysField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<CalendarDay> CalendarDays {
            get { return this.CalendarDaysField; }
            // ObservableCollection does not override Equals, so object.Equals compares the two
            // collections by reference. Assigning a new collection that holds the same days still
            // calls RaisePropertyChanged("CalendarDays"). Adding or removing days in the current
            // collection does not call it, so a listener that must see those edits has to watch
            // the collection's own CollectionChanged.
            set { if (!object.Equals(this.CalendarDaysField, value)) { this.CalendarDaysField = value; this.RaisePropertyChanged("CalendarDays"); } }
        }

        /// <summary>
        /// Weekends travels as a single byte. The setter boxes both values and compares them by
        /// value, so writing 5 over 5 returns without a notification, while writing 5 over 4 stores
        /// the value and calls RaisePropertyChanged("Weekends").
        /// </summary>
        private byte WeekendsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Weekends {
            get { return this.WeekendsField; }
            set { if (!object.Equals(this.WeekendsField, value)) { this.WeekendsField = value; this.RaisePropertyChanged("Weekends"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LawData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class LawData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// String overrides Equals with an ordinal, case-sensitive comparison. Changing "a" to "A"
        /// therefore stores the value and notifies, and null and an empty string count as two
        /// different values here.
        /// </summary>
        private string CurrentValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentValue {
            get { return this.CurrentValueField; }
            set { if (!object.Equals(this.CurrentValueField, value)) { this.CurrentValueField = value; this.RaisePropertyChanged("CurrentValue"); } }
        }

        /// <summary>
        /// In every setter in this file, assigning the value a property already holds returns
        /// before RaisePropertyChanged. Code can set a flag such as this one repeatedly without
        /// sending listeners a notification each time.
        /// </summary>
        private bool IsChangedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsChanged {
            get { return this.IsChangedField; }
            set { if (!object.Equals(this.IsChangedField, value)) { this.IsChangedField = value; this.RaisePropertyChanged("IsChanged"); } }
        }

        private bool IsDefaultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault {
            get { return this.IsDefaultField; }
            set { if (!object.Equals(this.IsDefaultField, value)) { this.IsDefaultField = value; this.RaisePropertyChanged("IsDefault"); } }
        }

        /// <summary>
        /// No DataMemberAttribute in this file gives a Name, so the serializer uses each property's
        /// name as the element name. Renaming LawID, or any other member here, changes the element
        /// the client reads and writes.
        /// </summary>
        private int LawIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LawID {
            get { return this.LawIDField; }
            set { if (!object.Equals(this.LawIDField, value)) { this.LawIDField = value; this.RaisePropertyChanged("LawID"); } }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind. Assigning the same instant with a
        /// different Kind, for example Local over Unspecified, keeps the old value and its Kind and
        /// raises nothing.
        /// </summary>
        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LawProfile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class LawProfile : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// CalendarDateFrom and CalendarDateTo are set and announced one at a time. Neither setter
        /// compares its value with the other, so the pair may briefly hold a From later than its To
        /// between two assignments.
        /// </summary>
        private System.DateTime CalendarDateFromField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CalendarDateFrom {
            get { return this.CalendarDateFromField; }
            set { if (!object.Equals(this.CalendarDateFromField, value)) { this.CalendarDateFromField = value; this.RaisePropertyChanged("CalendarDateFrom"); } }
        }

        private System.DateTime CalendarDateToField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CalendarDateTo {
            get { return this.CalendarDateToField; }
            set { if (!object.Equals(this.CalendarDateToField, value)) { this.CalendarDateToField = value; this.RaisePropertyChanged("CalendarDateTo"); } }
        }

        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        /// <summary>
        /// Each LawData in Laws raises its own notifications from its own setters. An edit to one
        /// law, such as its CurrentValue, never calls this profile's RaisePropertyChanged("Laws").
        /// That call happens only when a different collection object is assigned.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<LawData> LawsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<LawData> Laws {
            get { return this.LawsField; }
            set { if (!object.Equals(this.LawsField, value)) { this.LawsField = value; this.RaisePropertyChanged("Laws"); } }
        }

        /// <summary>
        /// An int member that is never assigned, or never received, stays at 0.
        /// </summary>
        private int ProfileIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProfileID {
            get { return this.ProfileIDField; }
            set { if (!object.Equals(this.ProfileIDField, value)) { this.ProfileIDField = value; this.RaisePropertyChanged("ProfileID"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserTemporaryWorkGroup", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class UserTemporaryWorkGroup : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Unlike WorkGroupProfile.EndDate and WorkGroupCalendar.EndDate, this EndDate is not
        /// nullable. An unset value reads as DateTime.MinValue rather than null, so "no end date"
        /// cannot be told apart from that date.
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

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        /// <summary>
        /// UserTemporaryWorkGroupID identifies this record, while UserID and WorkGroupID below hold
        /// the user and work group it links. All three default to 0 until set.
        /// </summary>
        private int UserTemporaryWorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserTemporaryWorkGroupID {
            get { return this.UserTemporaryWorkGroupIDField; }
            set { if (!object.Equals(this.UserTemporaryWorkGroupIDField, value)) { this.UserTemporaryWorkGroupIDField = value; this.RaisePropertyChanged("UserTemporaryWorkGroupID"); } }
        }

        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CalendarDay", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class CalendarDay : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Date follows the DateTime rule above: the setter ignores a change that alters only Kind.
        /// </summary>
        private System.DateTime DateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get { return this.DateField; }
            set { if (!object.Equals(this.DateField, value)) { this.DateField = value; this.RaisePropertyChanged("Date"); } }
        }

        /// <summary>
        /// A null byte? boxes to a null reference, and object.Equals(null, null) is true. Clearing
        /// an already-null HolidayTypeID therefore raises nothing, while going from null to 0 does
        /// notify, because null and 0 are different values.
        /// </summary>
        private byte? HolidayTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? HolidayTypeID {
            get { return this.HolidayTypeIDField; }
            set { if (!object.Equals(this.HolidayTypeIDField, value)) { this.HolidayTypeIDField = value; this.RaisePropertyChanged("HolidayTypeID"); } }
        }
    }

    public partial class WorkGroupNameID {

        /// <summary>
        /// WorkGroupNameID carries only an ID and a name. Its setters follow the same
        /// compare-then-notify pattern as the rest of the file.
        /// </summary>
        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        private string WorkGroupNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get { return this.WorkGroupNameField; }
            set { if (!object.Equals(this.WorkGroupNameField, value)) { this.WorkGroupNameField = value; this.RaisePropertyChanged("WorkGroupName"); } }
        }
    }

    public partial class CalendarInfo {

        /// <summary>
        /// Within one class, the serializer orders members without an Order value by name. This
        /// second part of CalendarInfo changes nothing about that, because partial parts compile
        /// into one class.
        /// </summary>
        private int CalendarIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CalendarID {
            get { return this.CalendarIDField; }
            set { if (!object.Equals(this.CalendarIDField, value)) { this.CalendarIDField = value; this.RaisePropertyChanged("CalendarID"); } }
        }

        private int CalendarYearField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CalendarYear {
            get { return this.CalendarYearField; }
            set { if (!object.Equals(this.CalendarYearField, value)) { this.CalendarYearField = value; this.RaisePropertyChanged("CalendarYear"); } }
        }

        /// <summary>
        /// OrganizationID is a byte, so it holds 0 to 255. Assigning an int needs a cast, and in an
        /// unchecked context 300 becomes 300 - 256 = 44 with no error.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        /// <summary>
        /// WorkgroupCount is spelled with a lowercase g. The element name matches that spelling
        /// exactly and the match is case-sensitive, so the casing must stay as it is.
        /// </summary>
        private int WorkgroupCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkgroupCount {
            get { return this.WorkgroupCountField; }
            set { if (!object.Equals(this.WorkgroupCountField, value)) { this.WorkgroupCountField = value; this.RaisePropertyChanged("WorkgroupCount"); } }
        }
    }

    public partial class WorkGroupInfo {

        /// <summary>
        /// WorkGroupInfo is split across several partial parts. The serializer sees them as one
        /// class, and its members are ordered by name across all parts.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }
    }

    // UserCount is not in the server's contract: the work group list fills it from GetWorkGroupUserCount.
    public partial class WorkGroupInfo {

        /// <summary>
        /// UserCount has no DataMemberAttribute, so deserialization leaves it at 0 until it is
        /// assigned. Setting it still calls RaisePropertyChanged, so bindings update once the count
        /// is filled in.
        /// </summary>
        private int UserCountField;

        public int UserCount {
            get { return this.UserCountField; }
            set { if (!object.Equals(this.UserCountField, value)) { this.UserCountField = value; this.RaisePropertyChanged("UserCount"); } }
        }

        /// <summary>
        /// CalendarStartDate is nullable while ProfileStartDate below is not. A null here is a
        /// distinct value: setting a date over null notifies, and setting null over null does not.
        /// </summary>
        private System.DateTime? CalendarStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? CalendarStartDate {
            get { return this.CalendarStartDateField; }
            set { if (!object.Equals(this.CalendarStartDateField, value)) { this.CalendarStartDateField = value; this.RaisePropertyChanged("CalendarStartDate"); } }
        }

        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        /// <summary>
        /// ProfileStartDate reads as DateTime.MinValue when never set.
        /// </summary>
        private System.DateTime ProfileStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ProfileStartDate {
            get { return this.ProfileStartDateField; }
            set { if (!object.Equals(this.ProfileStartDateField, value)) { this.ProfileStartDateField = value; this.RaisePropertyChanged("ProfileStartDate"); } }
        }

        /// <summary>
        /// ShiftTypeID is a byte with the same 0 to 255 range as OrganizationID.
        /// </summary>
        private byte ShiftTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ShiftTypeID {
            get { return this.ShiftTypeIDField; }
            set { if (!object.Equals(this.ShiftTypeIDField, value)) { this.ShiftTypeIDField = value; this.RaisePropertyChanged("ShiftTypeID"); } }
        }

        /// <summary>
        /// Status is a bool, so it can only be true or false; an unset value reads as false.
        /// </summary>
        private bool StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Status {
            get { return this.StatusField; }
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }
    }

    public partial class WorkGroup {

        /// <summary>
        /// WorkGroup declares its own CalendarStartDate, ProfileStartDate, ShiftTypeID and Status
        /// with the same types and names as WorkGroupInfo. A change to the type or name of one of
        /// them, on either class, must be made on the other as well to keep them alike.
        /// </summary>
        private System.DateTime? CalendarStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? CalendarStartDate {
            get { return this.CalendarStartDateField; }
            set { if (!object.Equals(this.CalendarStartDateField, value)) { this.CalendarStartDateField = value; this.RaisePropertyChanged("CalendarStartDate"); } }
        }

        /// <summary>
        /// Editing the assigned profile, for example its Description or Laws, calls the profile's
        /// own RaisePropertyChanged and not this work group's. A listener on Profile sees a change
        /// only when another LawProfile object is assigned.
        /// </summary>
        private LawProfile ProfileField;

        // The server's WorkGroup adds Profile to WorkGroupInfo's members, so it comes after them on the wire.
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public LawProfile Profile {
            get { return this.ProfileField; }
            set { if (!object.Equals(this.ProfileField, value)) { this.ProfileField = value; this.RaisePropertyChanged("Profile"); } }
        }

        private System.DateTime ProfileStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ProfileStartDate {
            get { return this.ProfileStartDateField; }
            set { if (!object.Equals(this.ProfileStartDateField, value)) { this.ProfileStartDateField = value; this.RaisePropertyChanged("ProfileStartDate"); } }
        }

        private byte ShiftTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ShiftTypeID {
            get { return this.ShiftTypeIDField; }
            set { if (!object.Equals(this.ShiftTypeIDField, value)) { this.ShiftTypeIDField = value; this.RaisePropertyChanged("ShiftTypeID"); } }
        }

        private bool StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Status {
            get { return this.StatusField; }
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }

        /// <summary>
        /// WorkGroupID and WorkGroupName default to 0 and null until set.
        /// </summary>
        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        private string WorkGroupNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get { return this.WorkGroupNameField; }
            set { if (!object.Equals(this.WorkGroupNameField, value)) { this.WorkGroupNameField = value; this.RaisePropertyChanged("WorkGroupName"); } }
        }
    }

    public partial class WorkGroupProfile {

        /// <summary>
        /// EndDate is nullable while StartDate is not. Null marks a profile period with no end
        /// date, while an unset start date reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private int WorkGroupProfileIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupProfileID {
            get { return this.WorkGroupProfileIDField; }
            set { if (!object.Equals(this.WorkGroupProfileIDField, value)) { this.WorkGroupProfileIDField = value; this.RaisePropertyChanged("WorkGroupProfileID"); } }
        }
    }

    public partial class WorkGroupCalendar {

        /// <summary>
        /// Here both dates are nullable, so a WorkGroupCalendar can be open at either end. The
        /// setters do not compare StartDate with EndDate.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private int WorkGroupCalendarIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupCalendarID {
            get { return this.WorkGroupCalendarIDField; }
            set { if (!object.Equals(this.WorkGroupCalendarIDField, value)) { this.WorkGroupCalendarIDField = value; this.RaisePropertyChanged("WorkGroupCalendarID"); } }
        }
    }

    public partial class WorkGroupUserCount {

        /// <summary>
        /// This type holds only a count and a work group ID. The WorkGroupID is the only key that
        /// links a count back to a work group, so a count is carried to WorkGroupInfo.UserCount by
        /// matching WorkGroupID.
        /// </summary>
        private int UserCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserCount {
            get { return this.UserCountField; }
            set { if (!object.Equals(this.UserCountField, value)) { this.UserCountField = value; this.RaisePropertyChanged("UserCount"); } }
        }

        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }
    }

    public partial class CalendarInfo {

        /// <summary>
        /// Ordered by name together with the first part's members, CalendarName falls between
        /// CalendarID and CalendarYear: CalendarID, CalendarName, CalendarYear, OrganizationID,
        /// WorkgroupCount.
        /// </summary>
        private string CalendarNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalendarName {
            get { return this.CalendarNameField; }
            set { if (!object.Equals(this.CalendarNameField, value)) { this.CalendarNameField = value; this.RaisePropertyChanged("CalendarName"); } }
        }
    }
}
