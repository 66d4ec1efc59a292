// Data types of the User service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.UserServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="Access", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class Access : Solmevel.Silverlight.CommonBase {

        private int AccessIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessID {
            get { return this.AccessIDField; }
            // The setter also runs when the serializer fills a new object from a service reply,
            // because the DataMember attribute sits on the property rather than on the field. Each
            // member read from the reply therefore passes through this comparison and may call
            // RaisePropertyChanged before any caller sees the object.
            set { if (!object.Equals(this.AccessIDField, value)) { this.AccessIDField = value; this.RaisePropertyChanged("AccessID"); } }
        }

        /// <summary>
        /// Every property in these types follows one pattern: a private field, a getter that
        /// returns the field as it is, and a setter that stores the value and notifies only when
        /// object.Equals reports a difference. Assigning the same value twice therefore stores and
        /// raises once, not twice.
        /// </summary>
        private string AccessNameField;

        /// <summary>
        /// With no Name given, DataMemberAttribute uses the property name itself as the element
        /// name. Renaming AccessName would stop it matching the member of that name in a reply, and
        /// the value would stay at its default after a call.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessName {
            get { return this.AccessNameField; }
            // For strings, object.Equals compares text, so an equal "abc" built elsewhere does
            // nothing. Null replacing null is also equal and is skipped. Null replaced by an empty
            // string counts as a change, so it is stored and "AccessName" is raised. That literal
            // must be kept in step with the property name by hand.
            set { if (!object.Equals(this.AccessNameField, value)) { this.AccessNameField = value; this.RaisePropertyChanged("AccessName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AccessTemplate", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class AccessTemplate : AccessTemplateInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AccessTemplateInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class AccessTemplateInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// AccessTemplate inherits this field and the three after it. Its own Details list is added
        /// in a separate partial part further down. A template therefore carries these four values
        /// plus its details, while an AccessTemplateInfo carries only the four.
        /// </summary>
        private int AccessTemplateIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessTemplateID {
            get { return this.AccessTemplateIDField; }
            // object.Equals boxes both ints and compares them by value. Trace: with 5 stored,
            // setting 5 again stores nothing and raises nothing; setting 6 stores 6 and passes
            // "AccessTemplateID" on.
            set { if (!object.Equals(this.AccessTemplateIDField, value)) { this.AccessTemplateIDField = value; this.RaisePropertyChanged("AccessTemplateID"); } }
        }

        private string AccessTemplateNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessTemplateName {
            get { return this.AccessTemplateNameField; }
            set { if (!object.Equals(this.AccessTemplateNameField, value)) { this.AccessTemplateNameField = value; this.RaisePropertyChanged("AccessTemplateName"); } }
        }

        /// <summary>
        /// OrganizationID is a byte here and in UserSummary, so it holds only 0 to 255. A value
        /// outside that range cannot be read into it.
        /// </summary>
        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        /// <summary>
        /// Status is a plain bool. A template whose reply lacks this element keeps false, the
        /// field's default.
        /// </summary>
        private bool StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Status {
            get { return this.StatusField; }
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AccessTemplateUserCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class AccessTemplateUserCount : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// AccessTemplateUserCount uses the same member name AccessTemplateID as
        /// AccessTemplateInfo, but the two classes share no base beyond CommonBase. Relating a
        /// count to a template means matching the two IDs in calling code.
        /// </summary>
        private int AccessTemplateIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessTemplateID {
            get { return this.AccessTemplateIDField; }
            set { if (!object.Equals(this.AccessTemplateIDField, value)) { this.AccessTemplateIDField = value; this.RaisePropertyChanged("AccessTemplateID"); } }
        }

        /// <summary>
        /// The setter checks no range. Any count that arrives, including zero or a negative number,
        /// is stored and raised as it is.
        /// </summary>
        private int UserCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserCount {
            get { return this.UserCountField; }
            set { if (!object.Equals(this.UserCountField, value)) { this.UserCountField = value; this.RaisePropertyChanged("UserCount"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="EmploymentHistory", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class EmploymentHistory : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// EmploymentTypeID is a byte here and on User, so a value can be copied between the two
        /// without conversion.
        /// </summary>
        private byte EmploymentTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentTypeID {
            get { return this.EmploymentTypeIDField; }
            set { if (!object.Equals(this.EmploymentTypeIDField, value)) { this.EmploymentTypeIDField = value; this.RaisePropertyChanged("EmploymentTypeID"); } }
        }

        /// <summary>
        /// EndDate is a non-nullable DateTime while ExpireDate below is nullable. When no end is
        /// sent, this field stays DateTime.MinValue, the default of the type. Code reading it
        /// cannot tell a missing end from MinValue.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            // DateTime.Equals compares ticks only and ignores Kind. Setting the same moment with a
            // different Kind counts as unchanged, so the stored value keeps its old Kind and
            // nothing is raised.
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private System.DateTime? ExpireDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? ExpireDate {
            get { return this.ExpireDateField; }
            // For a DateTime?, both values are boxed before comparing, and a null boxes to a null
            // reference. Null to null is skipped, null to a date raises, and a date back to null
            // raises again.
            set { if (!object.Equals(this.ExpireDateField, value)) { this.ExpireDateField = value; this.RaisePropertyChanged("ExpireDate"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="LawData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public partial class LawData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// LawData and LawProfile use the General contract namespace, not the User namespace used
        /// by the other types here. The namespace is part of the contract, so moving them into the
        /// User namespace would stop them matching elements in the General namespace.
        /// </summary>
        private string CurrentValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentValue {
            get { return this.CurrentValueField; }
            set { if (!object.Equals(this.CurrentValueField, value)) { this.CurrentValueField = value; this.RaisePropertyChanged("CurrentValue"); } }
        }

        /// <summary>
        /// IsChanged and IsDefault are carried like any other member. No setter here touches either
        /// flag, so setting CurrentValue does not mark a LawData as changed. Any caller that needs
        /// the flag set must set it explicitly.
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
        /// Nothing here keeps LawID unique within one LawProfile.Laws list. Two items with the same
        /// LawID are stored as received, side by side.
        /// </summary>
        private int LawIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LawID {
            get { return this.LawIDField; }
            set { if (!object.Equals(this.LawIDField, value)) { this.LawIDField = value; this.RaisePropertyChanged("LawID"); } }
        }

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
        /// CalendarDateFrom and CalendarDateTo are both non-nullable, and neither setter looks at
        /// the other. A From later than To is accepted as given.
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
        /// Setting Laws compares list references, not contents. Assigning a new list holding the
        /// same items still raises. Adding or removing items on the current list never goes through
        /// this setter and is reported only by the ObservableCollection's own CollectionChanged
        /// event.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<LawData> LawsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<LawData> Laws {
            // The getter hands out the live list, not a copy, so a caller editing it changes this
            // profile directly. The property stays null when no list is received.
            get { return this.LawsField; }
            set { if (!object.Equals(this.LawsField, value)) { this.LawsField = value; this.RaisePropertyChanged("Laws"); } }
        }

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

    [System.Runtime.Serialization.DataContractAttribute(Name="OperatorCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class OperatorCount : Solmevel.Silverlight.CommonBase {

        private int CountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get { return this.CountField; }
            set { if (!object.Equals(this.CountField, value)) { this.CountField = value; this.RaisePropertyChanged("Count"); } }
        }

        private byte RoleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RoleID {
            get { return this.RoleIDField; }
            set { if (!object.Equals(this.RoleIDField, value)) { this.RoleIDField = value; this.RaisePropertyChanged("RoleID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class User : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// User is declared in two partial parts; the second adds UserStatusID, OldWorkGroupID and
        /// ZoneID. Both parts form one data contract, so a member name added in either part must
        /// not repeat one from the other.
        /// </summary>
        private int AccessTemplateIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessTemplateID {
            get { return this.AccessTemplateIDField; }
            set { if (!object.Equals(this.AccessTemplateIDField, value)) { this.AccessTemplateIDField = value; this.RaisePropertyChanged("AccessTemplateID"); } }
        }

        private string AddressField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {
            get { return this.AddressField; }
            set { if (!object.Equals(this.AddressField, value)) { this.AddressField = value; this.RaisePropertyChanged("Address"); } }
        }

        private int AuthenticationTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AuthenticationTypeID {
            get { return this.AuthenticationTypeIDField; }
            set { if (!object.Equals(this.AuthenticationTypeIDField, value)) { this.AuthenticationTypeIDField = value; this.RaisePropertyChanged("AuthenticationTypeID"); } }
        }

        private string BankAccountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BankAccount {
            get { return this.BankAccountField; }
            set { if (!object.Equals(this.BankAccountField, value)) { this.BankAccountField = value; this.RaisePropertyChanged("BankAccount"); } }
        }

        /// <summary>
        /// BirthDate, like many optional values on User, is nullable, so null stays distinct from
        /// any date. Non-nullable members such as OfficeID, PositionID or RoleID instead read as
        /// zero when not sent.
        /// </summary>
        private System.DateTime? BirthDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? BirthDate {
            get { return this.BirthDateField; }
            set { if (!object.Equals(this.BirthDateField, value)) { this.BirthDateField = value; this.RaisePropertyChanged("BirthDate"); } }
        }

        /// <summary>
        /// BodyStatusID, CountryID, EducationLevelID and MaritalStatusID are byte?, holding null or
        /// 0 to 255, while CityID and ProvinceID are int?. Copying between them needs a conversion.
        /// Reading Value on any of them throws when it is null, so check HasValue first.
        /// </summary>
        private byte? BodyStatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? BodyStatusID {
            get { return this.BodyStatusIDField; }
            set { if (!object.Equals(this.BodyStatusIDField, value)) { this.BodyStatusIDField = value; this.RaisePropertyChanged("BodyStatusID"); } }
        }

        private int? CardIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? CardID {
            get { return this.CardIDField; }
            set { if (!object.Equals(this.CardIDField, value)) { this.CardIDField = value; this.RaisePropertyChanged("CardID"); } }
        }

        private string CellPhoneField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CellPhone {
            get { return this.CellPhoneField; }
            set { if (!object.Equals(this.CellPhoneField, value)) { this.CellPhoneField = value; this.RaisePropertyChanged("CellPhone"); } }
        }

        private int? CityIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? CityID {
            get { return this.CityIDField; }
            set { if (!object.Equals(this.CityIDField, value)) { this.CityIDField = value; this.RaisePropertyChanged("CityID"); } }
        }

        private byte[] ConcurrencyDataField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConcurrencyData {
            get { return this.ConcurrencyDataField; }
            // For byte[] members, object.Equals compares array references, not bytes. A fresh
            // array with the same content counts as a change and raises. Changing bytes inside the
            // stored array goes unseen here. The getter returns the stored array itself, so
            // writing into it changes this User.
            set { if (!object.Equals(this.ConcurrencyDataField, value)) { this.ConcurrencyDataField = value; this.RaisePropertyChanged("ConcurrencyData"); } }
        }

        private byte? CountryIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? CountryID {
            get { return this.CountryIDField; }
            set { if (!object.Equals(this.CountryIDField, value)) { this.CountryIDField = value; this.RaisePropertyChanged("CountryID"); } }
        }

        private byte? EducationLevelIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? EducationLevelID {
            get { return this.EducationLevelIDField; }
            set { if (!object.Equals(this.EducationLevelIDField, value)) { this.EducationLevelIDField = value; this.RaisePropertyChanged("EducationLevelID"); } }
        }

        private string EmailField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get { return this.EmailField; }
            set { if (!object.Equals(this.EmailField, value)) { this.EmailField = value; this.RaisePropertyChanged("Email"); } }
        }

        private string EmergencyPhoneField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyPhone {
            get { return this.EmergencyPhoneField; }
            set { if (!object.Equals(this.EmergencyPhoneField, value)) { this.EmergencyPhoneField = value; this.RaisePropertyChanged("EmergencyPhone"); } }
        }

        private System.DateTime? EmploymentEndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EmploymentEndDate {
            get { return this.EmploymentEndDateField; }
            set { if (!object.Equals(this.EmploymentEndDateField, value)) { this.EmploymentEndDateField = value; this.RaisePropertyChanged("EmploymentEndDate"); } }
        }

        private System.DateTime? EmploymentStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EmploymentStartDate {
            get { return this.EmploymentStartDateField; }
            set { if (!object.Equals(this.EmploymentStartDateField, value)) { this.EmploymentStartDateField = value; this.RaisePropertyChanged("EmploymentStartDate"); } }
        }

        private byte EmploymentTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentTypeID {
            get { return this.EmploymentTypeIDField; }
            set { if (!object.Equals(this.EmploymentTypeIDField, value)) { this.EmploymentTypeIDField = value; this.RaisePropertyChanged("EmploymentTypeID"); } }
        }

        private string FatherNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FatherName {
            get { return this.FatherNameField; }
            set { if (!object.Equals(this.FatherNameField, value)) { this.FatherNameField = value; this.RaisePropertyChanged("FatherName"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        /// <summary>
        /// Gender is a bool?, so it has three states: null, true and false. Reading code must
        /// handle null separately from false.
        /// </summary>
        private bool? GenderField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? Gender {
            get { return this.GenderField; }
            set { if (!object.Equals(this.GenderField, value)) { this.GenderField = value; this.RaisePropertyChanged("Gender"); } }
        }

        private string HomePhoneField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HomePhone {
            get { return this.HomePhoneField; }
            set { if (!object.Equals(this.HomePhoneField, value)) { this.HomePhoneField = value; this.RaisePropertyChanged("HomePhone"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        private byte? MaritalStatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? MaritalStatusID {
            get { return this.MaritalStatusIDField; }
            set { if (!object.Equals(this.MaritalStatusIDField, value)) { this.MaritalStatusIDField = value; this.RaisePropertyChanged("MaritalStatusID"); } }
        }

        private string NationalCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NationalCode {
            get { return this.NationalCodeField; }
            set { if (!object.Equals(this.NationalCodeField, value)) { this.NationalCodeField = value; this.RaisePropertyChanged("NationalCode"); } }
        }

        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        /// <summary>
        /// Password is carried as raw bytes, so it follows the same reference rule as
        /// ConcurrencyData and ThumbImage. Any new array notifies, even one with equal content, and
        /// the getter returns the stored array itself.
        /// </summary>
        private byte[] PasswordField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Password {
            get { return this.PasswordField; }
            set { if (!object.Equals(this.PasswordField, value)) { this.PasswordField = value; this.RaisePropertyChanged("Password"); } }
        }

        /// <summary>
        /// PersonelCode is spelled this way here and in UserIdentity, UserSummary and
        /// UserEmployment, while UserBaseInfo spells it PersonnelCode. The property name is the
        /// element name, so correcting either spelling would change the element it is read from and
        /// written to.
        /// </summary>
        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private int? ProvinceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ProvinceID {
            get { return this.ProvinceIDField; }
            set { if (!object.Equals(this.ProvinceIDField, value)) { this.ProvinceIDField = value; this.RaisePropertyChanged("ProvinceID"); } }
        }

        private byte RoleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RoleID {
            get { return this.RoleIDField; }
            set { if (!object.Equals(this.RoleIDField, value)) { this.RoleIDField = value; this.RaisePropertyChanged("RoleID"); } }
        }

        /// <summary>
        /// TargetIDs follows the same reference rule as LawProfile.Laws. Nothing here removes
        /// duplicate IDs or sorts them; the list is kept in the order received.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<int> TargetIDsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<int> TargetIDs {
            get { return this.TargetIDsField; }
            set { if (!object.Equals(this.TargetIDsField, value)) { this.TargetIDsField = value; this.RaisePropertyChanged("TargetIDs"); } }
        }

        /// <summary>
        /// TemporaryWorkGroupID and WorkGroupID are separate nullable ints, and OldWorkGroupID in
        /// the second part of User is a third. The setters keep no link among them, so changing one
        /// never updates the others.
        /// </summary>
        private int? TemporaryWorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? TemporaryWorkGroupID {
            get { return this.TemporaryWorkGroupIDField; }
            set { if (!object.Equals(this.TemporaryWorkGroupIDField, value)) { this.TemporaryWorkGroupIDField = value; this.RaisePropertyChanged("TemporaryWorkGroupID"); } }
        }

        private byte[] ThumbImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ThumbImage {
            get { return this.ThumbImageField; }
            set { if (!object.Equals(this.ThumbImageField, value)) { this.ThumbImageField = value; this.RaisePropertyChanged("ThumbImage"); } }
        }

        private int? TitleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? TitleID {
            get { return this.TitleIDField; }
            set { if (!object.Equals(this.TitleIDField, value)) { this.TitleIDField = value; this.RaisePropertyChanged("TitleID"); } }
        }

        private int? TransportServiceIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? TransportServiceID {
            get { return this.TransportServiceIDField; }
            set { if (!object.Equals(this.TransportServiceIDField, value)) { this.TransportServiceIDField = value; this.RaisePropertyChanged("TransportServiceID"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        private string UserNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get { return this.UserNameField; }
            set { if (!object.Equals(this.UserNameField, value)) { this.UserNameField = value; this.RaisePropertyChanged("UserName"); } }
        }

        /// <summary>
        /// UserProfileLaw holds a whole LawProfile, Laws list included. The setter compares
        /// references. Editing a field of the current profile raises on that LawProfile object, not
        /// on this User.
        /// </summary>
        private LawProfile UserProfileLawField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public LawProfile UserProfileLaw {
            get { return this.UserProfileLawField; }
            set { if (!object.Equals(this.UserProfileLawField, value)) { this.UserProfileLawField = value; this.RaisePropertyChanged("UserProfileLaw"); } }
        }

        private int? WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessProfile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserAccessProfile : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserAccessProfile and AccessTemplateDetail both carry AccessID and IsGranted, and the
        /// detail type adds ParentID. They are distinct contracts, so a list of one can be used
        /// where the other is expected only after copying each item.
        /// </summary>
        private int AccessIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessID {
            get { return this.AccessIDField; }
            set { if (!object.Equals(this.AccessIDField, value)) { this.AccessIDField = value; this.RaisePropertyChanged("AccessID"); } }
        }

        private bool IsGrantedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGranted {
            get { return this.IsGrantedField; }
            set { if (!object.Equals(this.IsGrantedField, value)) { this.IsGrantedField = value; this.RaisePropertyChanged("IsGranted"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserBaseInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserBaseInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserBaseInfo holds EmploymentStartDate as a non-nullable DateTime, while User and
        /// UserEmployment hold it as DateTime?. A value copied in from those needs a null check
        /// first. One that was never set here reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime EmploymentStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EmploymentStartDate {
            get { return this.EmploymentStartDateField; }
            set { if (!object.Equals(this.EmploymentStartDateField, value)) { this.EmploymentStartDateField = value; this.RaisePropertyChanged("EmploymentStartDate"); } }
        }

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

        /// <summary>
        /// MedicalVacation is a short, holding -32768 to 32767, while SavedVacation and
        /// UsedVacation are TimeSpans. The two kinds cannot be added or compared without a
        /// conversion chosen by the caller.
        /// </summary>
        private short MedicalVacationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short MedicalVacation {
            get { return this.MedicalVacationField; }
            set { if (!object.Equals(this.MedicalVacationField, value)) { this.MedicalVacationField = value; this.RaisePropertyChanged("MedicalVacation"); } }
        }

        private string PersonnelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonnelCode {
            get { return this.PersonnelCodeField; }
            set { if (!object.Equals(this.PersonnelCodeField, value)) { this.PersonnelCodeField = value; this.RaisePropertyChanged("PersonnelCode"); } }
        }

        private System.TimeSpan SavedVacationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan SavedVacation {
            get { return this.SavedVacationField; }
            // TimeSpan equality compares ticks. A SavedVacation of one hour set again as
            // TimeSpan.FromMinutes(60) is the same value, so nothing is stored or raised.
            set { if (!object.Equals(this.SavedVacationField, value)) { this.SavedVacationField = value; this.RaisePropertyChanged("SavedVacation"); } }
        }

        private System.TimeSpan UsedVacationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan UsedVacation {
            get { return this.UsedVacationField; }
            set { if (!object.Equals(this.UsedVacationField, value)) { this.UsedVacationField = value; this.RaisePropertyChanged("UsedVacation"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserEmployment", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserEmployment : Solmevel.Silverlight.CommonBase {
        /// <summary>
        /// UserEmployment is declared in two partial parts. This first part holds only the two
        /// nullable employment dates; the second adds the status, an EndDate, names, office, code
        /// and user ID. EmploymentEndDate here and EndDate there have separate fields, so setting
        /// one leaves the other unchanged.
        /// </summary>
        private System.DateTime? EmploymentStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EmploymentStartDate {
            get { return this.EmploymentStartDateField; }
            set { if (!object.Equals(this.EmploymentStartDateField, value)) { this.EmploymentStartDateField = value; this.RaisePropertyChanged("EmploymentStartDate"); } }
        }

        private System.DateTime? EmploymentEndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EmploymentEndDate {
            get { return this.EmploymentEndDateField; }
            set { if (!object.Equals(this.EmploymentEndDateField, value)) { this.EmploymentEndDateField = value; this.RaisePropertyChanged("EmploymentEndDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserIdentity", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserIdentity : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserIdentity holds WorkGroupID and ZoneID as plain ints, unlike User, where WorkGroupID
        /// is int?. A missing value reads as zero here, and copying from User needs a null check
        /// first.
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

        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// ThumbImage follows the byte[] reference rule: an equal but new array still raises, and
        /// edits inside the stored array raise nothing.
        /// </summary>
        private byte[] ThumbImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ThumbImage {
            get { return this.ThumbImageField; }
            set { if (!object.Equals(this.ThumbImageField, value)) { this.ThumbImageField = value; this.RaisePropertyChanged("ThumbImage"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserLawProfile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserLawProfile : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserLawProfile keeps all three dates nullable, unlike EmploymentHistory, where StartDate
        /// and EndDate are required. Nothing here checks that StartDate comes before EndDate or
        /// ExpireDate.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private System.DateTime? ExpireDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? ExpireDate {
            get { return this.ExpireDateField; }
            set { if (!object.Equals(this.ExpireDateField, value)) { this.ExpireDateField = value; this.RaisePropertyChanged("ExpireDate"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// UserProfileID is a plain int, so a record that arrives without it reads as zero.
        /// </summary>
        private int UserProfileIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserProfileID {
            get { return this.UserProfileIDField; }
            set { if (!object.Equals(this.UserProfileIDField, value)) { this.UserProfileIDField = value; this.RaisePropertyChanged("UserProfileID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserProfile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserProfile : UserInfo {

        /// <summary>
        /// UserProfile derives from UserInfo and is declared in three partial parts. Members from
        /// all three parts join one contract, so no name may appear twice across them.
        /// </summary>
        private string OfficeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get { return this.OfficeNameField; }
            set { if (!object.Equals(this.OfficeNameField, value)) { this.OfficeNameField = value; this.RaisePropertyChanged("OfficeName"); } }
        }

        private string OrganizationNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrganizationName {
            get { return this.OrganizationNameField; }
            set { if (!object.Equals(this.OrganizationNameField, value)) { this.OrganizationNameField = value; this.RaisePropertyChanged("OrganizationName"); } }
        }

        /// <summary>
        /// Token is compared by reference like the other byte[] members. The getter returns the
        /// stored array, not a copy.
        /// </summary>
        private byte[] TokenField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Token {
            get { return this.TokenField; }
            set { if (!object.Equals(this.TokenField, value)) { this.TokenField = value; this.RaisePropertyChanged("Token"); } }
        }

        private string UserNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get { return this.UserNameField; }
            set { if (!object.Equals(this.UserNameField, value)) { this.UserNameField = value; this.RaisePropertyChanged("UserName"); } }
        }

        private string WorkGroupNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get { return this.WorkGroupNameField; }
            set { if (!object.Equals(this.WorkGroupNameField, value)) { this.WorkGroupNameField = value; this.RaisePropertyChanged("WorkGroupName"); } }
        }

        /// <summary>
        /// WorkYearStartDay and WorkYearStartMonth are two separate bytes. Neither setter checks a
        /// range or looks at the other, so a pair such as day 31 with month 2 is stored as given.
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
            set { if (!object.Equals(this.WorkYearStartMonthField, value)) { this.WorkYearStartMonthField = value; this.RaisePropertyChanged("WorkYearStartMonth"); } }
        }

        /// <summary>
        /// ZoneID and ZoneName are set independently; changing ZoneID leaves ZoneName as it was.
        /// </summary>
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

    [System.Runtime.Serialization.DataContractAttribute(Name="UserSummary", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserSummary : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// UserSummary mixes nullable dates (EmploymentEndDate, FromDate) with a non-nullable
        /// EmploymentStartDate declared last. Declaration order does not decide the order on the
        /// wire: with no Order given, the serializer orders members by name.
        /// </summary>
        private System.DateTime? EmploymentEndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EmploymentEndDate {
            get { return this.EmploymentEndDateField; }
            set { if (!object.Equals(this.EmploymentEndDateField, value)) { this.EmploymentEndDateField = value; this.RaisePropertyChanged("EmploymentEndDate"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private System.DateTime? FromDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? FromDate {
            get { return this.FromDateField; }
            set { if (!object.Equals(this.FromDateField, value)) { this.FromDateField = value; this.RaisePropertyChanged("FromDate"); } }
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

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        private byte RoleIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RoleID {
            get { return this.RoleIDField; }
            set { if (!object.Equals(this.RoleIDField, value)) { this.RoleIDField = value; this.RaisePropertyChanged("RoleID"); } }
        }

        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private byte OrganizationIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get { return this.OrganizationIDField; }
            set { if (!object.Equals(this.OrganizationIDField, value)) { this.OrganizationIDField = value; this.RaisePropertyChanged("OrganizationID"); } }
        }

        /// <summary>
        /// IsLeaf is a plain bool, so a summary without it reads as false.
        /// </summary>
        private bool IsLeafField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLeaf {
            get { return this.IsLeafField; }
            set { if (!object.Equals(this.IsLeafField, value)) { this.IsLeafField = value; this.RaisePropertyChanged("IsLeaf"); } }
        }

        private System.DateTime EmploymentStartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EmploymentStartDate {
            get { return this.EmploymentStartDateField; }
            set { if (!object.Equals(this.EmploymentStartDateField, value)) { this.EmploymentStartDateField = value; this.RaisePropertyChanged("EmploymentStartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserWorkGroup", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class UserWorkGroup : Solmevel.Silverlight.CommonBase {

        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        /// <summary>
        /// IsTemporary is a plain bool that reads false when not sent. Nothing here relates it to
        /// User.TemporaryWorkGroupID.
        /// </summary>
        private bool IsTemporaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTemporary {
            get { return this.IsTemporaryField; }
            set { if (!object.Equals(this.IsTemporaryField, value)) { this.IsTemporaryField = value; this.RaisePropertyChanged("IsTemporary"); } }
        }

        /// <summary>
        /// ShiftTypeID is byte? here and on UserProfile, so a value, null included, can be copied
        /// between the two directly.
        /// </summary>
        private byte? ShiftTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? ShiftTypeID {
            get { return this.ShiftTypeIDField; }
            set { if (!object.Equals(this.ShiftTypeIDField, value)) { this.ShiftTypeIDField = value; this.RaisePropertyChanged("ShiftTypeID"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private int UserWorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserWorkGroupID {
            get { return this.UserWorkGroupIDField; }
            set { if (!object.Equals(this.UserWorkGroupIDField, value)) { this.UserWorkGroupIDField = value; this.RaisePropertyChanged("UserWorkGroupID"); } }
        }

        private int? WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }

        /// <summary>
        /// WorkGroupName sits next to WorkGroupID but is set on its own; changing the ID leaves the
        /// name unchanged.
        /// </summary>
        private string WorkGroupNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get { return this.WorkGroupNameField; }
            set { if (!object.Equals(this.WorkGroupNameField, value)) { this.WorkGroupNameField = value; this.RaisePropertyChanged("WorkGroupName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AccessTemplateDetail", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    public partial class AccessTemplateDetail : Solmevel.Silverlight.CommonBase {

        private int AccessIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessID {
            get { return this.AccessIDField; }
            set { if (!object.Equals(this.AccessIDField, value)) { this.AccessIDField = value; this.RaisePropertyChanged("AccessID"); } }
        }

        private bool IsGrantedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGranted {
            get { return this.IsGrantedField; }
            set { if (!object.Equals(this.IsGrantedField, value)) { this.IsGrantedField = value; this.RaisePropertyChanged("IsGranted"); } }
        }

        /// <summary>
        /// ParentID is int?, so null and 0 are different values here. The setter does not check
        /// that a matching parent exists in the same Details list.
        /// </summary>
        private int? ParentIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentID {
            get { return this.ParentIDField; }
            set { if (!object.Equals(this.ParentIDField, value)) { this.ParentIDField = value; this.RaisePropertyChanged("ParentID"); } }
        }
    }

    public partial class AccessTemplate {

        /// <summary>
        /// Details completes AccessTemplate, which already holds the four members of
        /// AccessTemplateInfo. Only AccessTemplate has this list, so an object of the base type
        /// AccessTemplateInfo carries no details.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AccessTemplateDetail> DetailsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<AccessTemplateDetail> Details {
            get { return this.DetailsField; }
            set { if (!object.Equals(this.DetailsField, value)) { this.DetailsField = value; this.RaisePropertyChanged("Details"); } }
        }
    }

    public partial class UserProfile {

        /// <summary>
        /// IsAutoRefer is a bool?, so null, true and false are distinct. IsRootPosition below is a
        /// plain bool that reads false when not sent.
        /// </summary>
        private bool? IsAutoReferField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? IsAutoRefer {
            get { return this.IsAutoReferField; }
            set { if (!object.Equals(this.IsAutoReferField, value)) { this.IsAutoReferField = value; this.RaisePropertyChanged("IsAutoRefer"); } }
        }

        private bool IsRootPositionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRootPosition {
            get { return this.IsRootPositionField; }
            set { if (!object.Equals(this.IsRootPositionField, value)) { this.IsRootPositionField = value; this.RaisePropertyChanged("IsRootPosition"); } }
        }
    }

    public partial class User {

        /// <summary>
        /// UserStatusID is a byte, so it reads as 0 on a User that was never given one.
        /// </summary>
        private byte UserStatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte UserStatusID {
            get { return this.UserStatusIDField; }
            set { if (!object.Equals(this.UserStatusIDField, value)) { this.UserStatusIDField = value; this.RaisePropertyChanged("UserStatusID"); } }
        }

        /// <summary>
        /// OldWorkGroupID has no link to WorkGroupID. Assigning WorkGroupID does not move the
        /// previous value here, so a caller that needs both must set each one.
        /// </summary>
        private int? OldWorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? OldWorkGroupID {
            get { return this.OldWorkGroupIDField; }
            set { if (!object.Equals(this.OldWorkGroupIDField, value)) { this.OldWorkGroupIDField = value; this.RaisePropertyChanged("OldWorkGroupID"); } }
        }

        /// <summary>
        /// This is the only ZoneID on User. The first part of User declares none, so the contract
        /// has exactly one member of that name.
        /// </summary>
        private int ZoneIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get { return this.ZoneIDField; }
            set { if (!object.Equals(this.ZoneIDField, value)) { this.ZoneIDField = value; this.RaisePropertyChanged("ZoneID"); } }
        }
    }

    public partial class UserProfile {

        // The [User].LocalSettings column (the saved toolbar selection).
        private string LocalSettingsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LocalSettings {
            get { return this.LocalSettingsField; }
            // The setter compares text, so writing back an unchanged settings string raises
            // nothing. A string differing only in case or spacing counts as a change.
            set { if (!object.Equals(this.LocalSettingsField, value)) { this.LocalSettingsField = value; this.RaisePropertyChanged("LocalSettings"); } }
        }

        private byte? ShiftTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? ShiftTypeID {
            get { return this.ShiftTypeIDField; }
            set { if (!object.Equals(this.ShiftTypeIDField, value)) { this.ShiftTypeIDField = value; this.RaisePropertyChanged("ShiftTypeID"); } }
        }
    }

    public partial class UserEmployment {

        /// <summary>
        /// EmploymentStatusID is a byte that reads as 0 when not sent.
        /// </summary>
        private byte EmploymentStatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentStatusID {
            get { return this.EmploymentStatusIDField; }
            set { if (!object.Equals(this.EmploymentStatusIDField, value)) { this.EmploymentStatusIDField = value; this.RaisePropertyChanged("EmploymentStatusID"); } }
        }

        /// <summary>
        /// This EndDate is separate from EmploymentEndDate in the first part of UserEmployment. The
        /// two have their own fields, and a reply may fill either, both or neither.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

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

        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        private int UserIDField;

        /// <summary>
        /// UserID shares its name with UserID on User, UserIdentity, UserBaseInfo and UserSummary,
        /// but these types share no base beyond CommonBase. Matching records across them is done by
        /// comparing the values in calling code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }
}
