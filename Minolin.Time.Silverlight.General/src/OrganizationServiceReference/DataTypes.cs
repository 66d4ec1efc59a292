// Data types of the Organization service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.OrganizationServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Announcement", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Announcement : AnnouncementInfo {

        private string ContentField;

        /// <summary>
        /// Without a Name argument, the data member's element name is the property name, here
        /// "Content". IsRequired defaults to false, so a message without this element leaves the
        /// field null instead of failing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content {
            get { return this.ContentField; }
            // The backing field is assigned before RaisePropertyChanged runs, so a handler reading
            // Content already sees the new text. object.Equals compares strings by ordinal value,
            // so assigning identical text raises nothing. Null and the empty string are not equal,
            // so switching between them does raise. The literal "Content" is tied to the property
            // name only by hand and must be renamed with it.
            set { if (!object.Equals(this.ContentField, value)) { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        }

        /// <summary>
        /// Announcement derives from AnnouncementInfo, so its contract holds the inherited members
        /// as well. The DataContractSerializer writes base-class members first, so the
        /// AnnouncementInfo members come before Content and Targets on the wire.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<int> TargetsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<int> Targets {
            get { return this.TargetsField; }
            // ObservableCollection does not override Equals, so this comparison is by reference.
            // Assigning a new collection raises "Targets" even if its items match the old one.
            // Adding to or removing from the current collection never passes through this setter;
            // only the collection's own CollectionChanged event reports that.
            set { if (!object.Equals(this.TargetsField, value)) { this.TargetsField = value; this.RaisePropertyChanged("Targets"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnnouncementInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class AnnouncementInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// The members declared here are inherited by Announcement. Code that accepts an
        /// AnnouncementInfo can therefore also be handed an Announcement and read these members
        /// from it.
        /// </summary>
        private int AnnouncementIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AnnouncementID {
            get { return this.AnnouncementIDField; }
            // Both ints are boxed and compared by value. Assigning 7 over 7 raises nothing, while
            // 7 over 3 raises "AnnouncementID". The serializer calls this setter when reading a
            // message. An incoming 0 therefore matches the default 0 and raises nothing, while any
            // other value raises once.
            set { if (!object.Equals(this.AnnouncementIDField, value)) { this.AnnouncementIDField = value; this.RaisePropertyChanged("AnnouncementID"); } }
        }

        private string AnnouncementTitleField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnnouncementTitle {
            get { return this.AnnouncementTitleField; }
            set { if (!object.Equals(this.AnnouncementTitleField, value)) { this.AnnouncementTitleField = value; this.RaisePropertyChanged("AnnouncementTitle"); } }
        }

        /// <summary>
        /// The byte type limits AnnouncementType to 0 through 255. Values are compared as bytes, so
        /// the setter raises only when the number actually changes.
        /// </summary>
        private byte AnnouncementTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte AnnouncementType {
            get { return this.AnnouncementTypeField; }
            set { if (!object.Equals(this.AnnouncementTypeField, value)) { this.AnnouncementTypeField = value; this.RaisePropertyChanged("AnnouncementType"); } }
        }

        /// <summary>
        /// If the message has no EndDate element, the field keeps the default DateTime.MinValue.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            // DateTime equality compares ticks and ignores Kind. Suppose a Utc value is assigned
            // over a Local value with the same ticks. The old value, Kind included, stays in the
            // field, and nothing is raised.
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        /// <summary>
        /// The default is false, so a message without HasAccess reads the same as one that carries
        /// false.
        /// </summary>
        private bool HasAccessField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasAccess {
            get { return this.HasAccessField; }
            // The two booleans are boxed and compared by value, so only a real flip between true
            // and false raises "HasAccess".
            set { if (!object.Equals(this.HasAccessField, value)) { this.HasAccessField = value; this.RaisePropertyChanged("HasAccess"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            // This setter uses the same tick-only comparison as EndDate. The two dates are set
            // independently, and nothing in this type compares StartDate with EndDate.
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnnouncementOtherInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class AnnouncementOtherInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// AnnouncementOtherInfo has the same Content and Targets members as Announcement but
        /// derives from CommonBase directly. It carries none of the AnnouncementInfo members, and
        /// its contract name differs, so the serializer treats the two as unrelated types.
        /// </summary>
        private string ContentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content {
            get { return this.ContentField; }
            set { if (!object.Equals(this.ContentField, value)) { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        }

        /// <summary>
        /// A message without Targets leaves this property null, which is distinct from an empty
        /// collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<int> TargetsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<int> Targets {
            get { return this.TargetsField; }
            set { if (!object.Equals(this.TargetsField, value)) { this.TargetsField = value; this.RaisePropertyChanged("Targets"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AnnouncemtnStatus", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class AnnouncemtnStatus : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// The serializer matches the contract Name and the member names character for character.
        /// If this property is renamed on the client alone, the element name changes, and the count
        /// then stays 0 on every read.
        /// </summary>
        private int AnnoucementCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AnnoucementCount {
            get { return this.AnnoucementCountField; }
            set { if (!object.Equals(this.AnnoucementCountField, value)) { this.AnnoucementCountField = value; this.RaisePropertyChanged("AnnoucementCount"); } }
        }

        /// <summary>
        /// Status is a byte, so it holds 0 through 255. This type attaches no meaning to any
        /// particular value.
        /// </summary>
        private byte StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Status {
            get { return this.StatusField; }
            // A byte changing from 0 to 1 raises "Status"; assigning the same byte again raises
            // nothing.
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CurrentAnnouncement", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class CurrentAnnouncement : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// CurrentAnnouncement repeats the AnnouncementInfo members except HasAccess, and adds
        /// Content and TargetName. It derives from CommonBase rather than AnnouncementInfo, so it
        /// cannot be passed where an AnnouncementInfo is expected.
        /// </summary>
        private int AnnouncementIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AnnouncementID {
            get { return this.AnnouncementIDField; }
            set { if (!object.Equals(this.AnnouncementIDField, value)) { this.AnnouncementIDField = value; this.RaisePropertyChanged("AnnouncementID"); } }
        }

        private string AnnouncementTitleField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnnouncementTitle {
            get { return this.AnnouncementTitleField; }
            set { if (!object.Equals(this.AnnouncementTitleField, value)) { this.AnnouncementTitleField = value; this.RaisePropertyChanged("AnnouncementTitle"); } }
        }

        private byte AnnouncementTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte AnnouncementType {
            get { return this.AnnouncementTypeField; }
            set { if (!object.Equals(this.AnnouncementTypeField, value)) { this.AnnouncementTypeField = value; this.RaisePropertyChanged("AnnouncementType"); } }
        }

        /// <summary>
        /// This is a separate field from the one in Announcement, even though the element name is
        /// the same.
        /// </summary>
        private string ContentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Content {
            get { return this.ContentField; }
            set { if (!object.Equals(this.ContentField, value)) { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        }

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

        /// <summary>
        /// TargetName is a single string, while Announcement carries Targets as a list of ints. No
        /// conversion between the two forms happens in this type.
        /// </summary>
        private string TargetNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetName {
            get { return this.TargetNameField; }
            // The name string is compared by ordinal value, so a change that only alters letter
            // case still raises "TargetName".
            set { if (!object.Equals(this.TargetNameField, value)) { this.TargetNameField = value; this.RaisePropertyChanged("TargetName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Cycle", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Cycle : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// A Cycle holds an int id, a name, a root position id and a list of CycleUser items. This
        /// type does not check the list against RootPositionID.
        /// </summary>
        private int CycleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CycleID {
            get { return this.CycleIDField; }
            set { if (!object.Equals(this.CycleIDField, value)) { this.CycleIDField = value; this.RaisePropertyChanged("CycleID"); } }
        }

        /// <summary>
        /// When the element is absent the collection is null, so code looping over CycleUsers has
        /// to handle null as well as empty.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CycleUser> CycleUsersField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<CycleUser> CycleUsers {
            get { return this.CycleUsersField; }
            // Only a different collection reference raises "CycleUsers". Adding a CycleUser to the
            // existing list is reported by the collection's CollectionChanged event, not here.
            set { if (!object.Equals(this.CycleUsersField, value)) { this.CycleUsersField = value; this.RaisePropertyChanged("CycleUsers"); } }
        }

        private string NameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get { return this.NameField; }
            set { if (!object.Equals(this.NameField, value)) { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        }

        /// <summary>
        /// RootPositionID is a non-nullable int, so a missing element reads as 0, which cannot be
        /// told apart from a real 0.
        /// </summary>
        private int RootPositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RootPositionID {
            get { return this.RootPositionIDField; }
            set { if (!object.Equals(this.RootPositionIDField, value)) { this.RootPositionIDField = value; this.RaisePropertyChanged("RootPositionID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CycleUser", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class CycleUser : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Each CycleUser item carries names, PersonnelCode, and a position id with its name. It
        /// has no user id member.
        /// </summary>
        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        private string PersonnelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonnelCode {
            get { return this.PersonnelCodeField; }
            set { if (!object.Equals(this.PersonnelCodeField, value)) { this.PersonnelCodeField = value; this.RaisePropertyChanged("PersonnelCode"); } }
        }

        /// <summary>
        /// PositionID is a non-nullable int here, while Organization.PositionID is int?.
        /// </summary>
        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private string PositionNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get { return this.PositionNameField; }
            set { if (!object.Equals(this.PositionNameField, value)) { this.PositionNameField = value; this.RaisePropertyChanged("PositionName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DelegateOption", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class DelegateOption : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// DelegateOption mixes one non-nullable member, InCycle, with two nullable ones,
        /// IsAutoRefer and UserID.
        /// </summary>
        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        private bool InCycleField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InCycle {
            get { return this.InCycleField; }
            set { if (!object.Equals(this.InCycleField, value)) { this.InCycleField = value; this.RaisePropertyChanged("InCycle"); } }
        }

        /// <summary>
        /// The bool? type gives three states: null, false and true. A missing element leaves it
        /// null, not false.
        /// </summary>
        private bool? IsAutoReferField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? IsAutoRefer {
            get { return this.IsAutoReferField; }
            // object.Equals(null, false) is false, so moving IsAutoRefer from null to false raises
            // "IsAutoRefer", just as moving it from false to true does.
            set { if (!object.Equals(this.IsAutoReferField, value)) { this.IsAutoReferField = value; this.RaisePropertyChanged("IsAutoRefer"); } }
        }

        /// <summary>
        /// The element name is the property name as written, PersonelCode. It differs from the
        /// PersonnelCode member of CycleUser, so data in one member never fills the other.
        /// </summary>
        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// The int? type keeps null apart from 0. Code reading UserID has to check HasValue before
        /// using Value.
        /// </summary>
        private int? UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? UserID {
            get { return this.UserIDField; }
            // A null int? boxes to a null reference, and object.Equals(null, null) is true.
            // Assigning null over null therefore raises nothing, while null over 0 does raise.
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Office", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Office : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Office stores ZoneID as a plain int. Nothing in this type checks it against a Zone.
        /// </summary>
        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        /// <summary>
        /// OfficeID is a non-nullable int, so a missing element reads as 0.
        /// </summary>
        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string OfficeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get { return this.OfficeNameField; }
            set { if (!object.Equals(this.OfficeNameField, value)) { this.OfficeNameField = value; this.RaisePropertyChanged("OfficeName"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OfficeInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class OfficeInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// OfficeInfo has only the OfficeID and OfficeName members of Office. The two are not
        /// related by inheritance, so neither can stand in for the other.
        /// </summary>
        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string OfficeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get { return this.OfficeNameField; }
            set { if (!object.Equals(this.OfficeNameField, value)) { this.OfficeNameField = value; this.RaisePropertyChanged("OfficeName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OfficeUsedCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class OfficeUsedCount : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// OfficeUsedCount pairs an office id with an int count, and nothing here keeps that count
        /// in step with any other data.
        /// </summary>
        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        /// <summary>
        /// UsedCount is a signed int. This type does not limit it to zero or above.
        /// </summary>
        private int UsedCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UsedCount {
            get { return this.UsedCountField; }
            set { if (!object.Equals(this.UsedCountField, value)) { this.UsedCountField = value; this.RaisePropertyChanged("UsedCount"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Organization", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Organization : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// ArchiveMonth is a byte, so it holds 0 through 255. No month range is checked here.
        /// </summary>
        private byte ArchiveMonthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ArchiveMonth {
            get { return this.ArchiveMonthField; }
            set { if (!object.Equals(this.ArchiveMonthField, value)) { this.ArchiveMonthField = value; this.RaisePropertyChanged("ArchiveMonth"); } }
        }

        /// <summary>
        /// OrganizationID is a byte here and in OrganizationInfo, Title, TransportService and Zone.
        /// Values above 255 cannot be held in it, unlike the int ids elsewhere in this namespace.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private string OrganizationNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrganizationName {
            get { return this.OrganizationNameField; }
            set { if (!object.Equals(this.OrganizationNameField, value)) { this.OrganizationNameField = value; this.RaisePropertyChanged("OrganizationName"); } }
        }

        /// <summary>
        /// The int? type lets PositionID be absent. Null is kept apart from 0, and assigning null
        /// over null raises nothing.
        /// </summary>
        private int? PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        /// <summary>
        /// WorkYearStartDay and WorkYearStartMonth are separate bytes. This type does not check
        /// that they form a valid calendar date together.
        /// </summary>
        private byte WorkYearStartDayField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkYearStartDay {
            get { return this.WorkYearStartDayField; }
            set { if (!object.Equals(this.WorkYearStartDayField, value)) { this.WorkYearStartDayField = value; this.RaisePropertyChanged("WorkYearStartDay"); } }
        }

        private byte WorkYearStartMonthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkYearStartMonth {
            get { return this.WorkYearStartMonthField; }
            // Changing only the month raises "WorkYearStartMonth" and nothing for the day. A
            // handler that needs the pair must watch both names.
            set { if (!object.Equals(this.WorkYearStartMonthField, value)) { this.WorkYearStartMonthField = value; this.RaisePropertyChanged("WorkYearStartMonth"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class OrganizationInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// OrganizationInfo has only the OrganizationID and OrganizationName members of
        /// Organization, with the same byte id.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private string OrganizationNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrganizationName {
            get { return this.OrganizationNameField; }
            set { if (!object.Equals(this.OrganizationNameField, value)) { this.OrganizationNameField = value; this.RaisePropertyChanged("OrganizationName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Position", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class Position : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// This contract's namespace ends in General, while the other types here use Organization.
        /// The serializer matches on name and namespace together, so changing either one stops
        /// Position messages from being read.
        /// </summary>
        private byte LevelField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Level {
            get { return this.LevelField; }
            set { if (!object.Equals(this.LevelField, value)) { this.LevelField = value; this.RaisePropertyChanged("Level"); } }
        }

        /// <summary>
        /// ParentID is nullable, so a Position can have no parent, which is distinct from a parent
        /// id of 0.
        /// </summary>
        private int? ParentIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentID {
            get { return this.ParentIDField; }
            // Assigning the same parent id again raises nothing; moving from null to an id, or
            // back, raises "ParentID".
            set { if (!object.Equals(this.ParentIDField, value)) { this.ParentIDField = value; this.RaisePropertyChanged("ParentID"); } }
        }

        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private string PositionNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get { return this.PositionNameField; }
            set { if (!object.Equals(this.PositionNameField, value)) { this.PositionNameField = value; this.RaisePropertyChanged("PositionName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="PositionTreeExtend", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class PositionTreeExtend : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Children holds more PositionTreeExtend items, so the type nests to whatever depth a
        /// message has. Code walking it recursively must handle a null Children on nodes whose
        /// message has no such element.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PositionTreeExtend> ChildrenField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<PositionTreeExtend> Children {
            get { return this.ChildrenField; }
            // Replacing the Children collection raises "Children" on this node only. Nodes further
            // down raise through their own setters.
            set { if (!object.Equals(this.ChildrenField, value)) { this.ChildrenField = value; this.RaisePropertyChanged("Children"); } }
        }

        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private string PositionNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get { return this.PositionNameField; }
            set { if (!object.Equals(this.PositionNameField, value)) { this.PositionNameField = value; this.RaisePropertyChanged("PositionName"); } }
        }

        /// <summary>
        /// StatusID is a byte, so it holds 0 through 255. This type gives no meaning to its values.
        /// </summary>
        private byte StatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte StatusID {
            get { return this.StatusIDField; }
            set { if (!object.Equals(this.StatusIDField, value)) { this.StatusIDField = value; this.RaisePropertyChanged("StatusID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="PositionUsersTree", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class PositionUsersTree : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// PositionUsersTree has a nullable ParentID and no child collection, so each node names
        /// its parent rather than holding its children.
        /// </summary>
        private int? ParentIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentID {
            get { return this.ParentIDField; }
            set { if (!object.Equals(this.ParentIDField, value)) { this.ParentIDField = value; this.RaisePropertyChanged("ParentID"); } }
        }

        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private string PositionNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get { return this.PositionNameField; }
            set { if (!object.Equals(this.PositionNameField, value)) { this.PositionNameField = value; this.RaisePropertyChanged("PositionName"); } }
        }

        /// <summary>
        /// Users is a list of UserPosition items, null when the element is absent.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<UserPosition> UsersField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<UserPosition> Users {
            get { return this.UsersField; }
            // Only assigning a different collection raises "Users"; changes inside the list go
            // through CollectionChanged.
            set { if (!object.Equals(this.UsersField, value)) { this.UsersField = value; this.RaisePropertyChanged("Users"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Title", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Title : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Title pairs a byte OrganizationID with an int TitleID and a name.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int TitleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TitleID {
            get { return this.TitleIDField; }
            set { if (!object.Equals(this.TitleIDField, value)) { this.TitleIDField = value; this.RaisePropertyChanged("TitleID"); } }
        }

        private string TitleNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TitleName {
            get { return this.TitleNameField; }
            set { if (!object.Equals(this.TitleNameField, value)) { this.TitleNameField = value; this.RaisePropertyChanged("TitleName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TitleUsedCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class TitleUsedCount : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TitleUsedCount holds a title id and a count; neither is checked against a Title here.
        /// </summary>
        private int TitleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TitleID {
            get { return this.TitleIDField; }
            set { if (!object.Equals(this.TitleIDField, value)) { this.TitleIDField = value; this.RaisePropertyChanged("TitleID"); } }
        }

        private int UsedCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UsedCount {
            get { return this.UsedCountField; }
            set { if (!object.Equals(this.UsedCountField, value)) { this.UsedCountField = value; this.RaisePropertyChanged("UsedCount"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TransportService", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class TransportService : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TransportService uses the same byte OrganizationID as Title and Zone, with an int id of
        /// its own.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int TransportServiceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TransportServiceID {
            get { return this.TransportServiceIDField; }
            set { if (!object.Equals(this.TransportServiceIDField, value)) { this.TransportServiceIDField = value; this.RaisePropertyChanged("TransportServiceID"); } }
        }

        private string TransportServiceNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportServiceName {
            get { return this.TransportServiceNameField; }
            set { if (!object.Equals(this.TransportServiceNameField, value)) { this.TransportServiceNameField = value; this.RaisePropertyChanged("TransportServiceName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Zone", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class Zone : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Zone repeats the Description and name shape of Office, with an int ZoneID and a byte
        /// OrganizationID.
        /// </summary>
        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }

        private string ZoneNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZoneName {
            get { return this.ZoneNameField; }
            set { if (!object.Equals(this.ZoneNameField, value)) { this.ZoneNameField = value; this.RaisePropertyChanged("ZoneName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ZoneUsedCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class ZoneUsedCount : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// ZoneUsedCount keeps two separate int counts for one zone id. Each count raises its own
        /// property name when it changes.
        /// </summary>
        private int DeviceUsedCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceUsedCount {
            get { return this.DeviceUsedCountField; }
            set { if (!object.Equals(this.DeviceUsedCountField, value)) { this.DeviceUsedCountField = value; this.RaisePropertyChanged("DeviceUsedCount"); } }
        }

        private int EmployeeUsedCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmployeeUsedCount {
            get { return this.EmployeeUsedCountField; }
            set { if (!object.Equals(this.EmployeeUsedCountField, value)) { this.EmployeeUsedCountField = value; this.RaisePropertyChanged("EmployeeUsedCount"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserPosition", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Organization")]
    public partial class UserPosition : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserPosition uses the PersonelCode spelling like DelegateOption. It holds a non-nullable
        /// UserID where DelegateOption has int?.
        /// </summary>
        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// A missing UserID element reads as 0, because this int cannot be null.
        /// </summary>
        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            // Assigning the same int again raises nothing, and the field is updated before
            // "UserID" is raised.
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }
}
