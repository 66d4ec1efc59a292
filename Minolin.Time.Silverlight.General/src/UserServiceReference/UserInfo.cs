namespace Minolin.Time.Silverlight.General.UserServiceReference {
    using System.Linq;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.User")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserProfile))]
    public class UserInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int AccessTemplateIDField;
        
        private string AccessTemplateNameField;
        
        private string CellPhoneField;
        
        private string EmailField;
        
        private System.Nullable<System.DateTime> EmploymentEndDateField;
        
        private System.Nullable<System.DateTime> EmploymentStartDateField;
        
        private byte EmploymentStatusIDField;
        
        private byte EmploymentTypeIDField;
        
        private string FirstNameField;
        
        private bool HasIndividualLawField;
        
        private bool HasIndividualShiftField;
        
        private string LastNameField;
        
        private string NationalCodeField;
        
        private int OfficeIDField;
        
        private byte OrganizationIDField;
        
        private string PersonelCodeField;
        
        private int PositionIDField;
        
        private byte RoleIDField;
        
        private byte[] ThumbImageField;
        
        private int UserIDField;
        
        private byte UserStatusIDField;
        
        private System.Nullable<int> WorkGroupIDField;

        private int ZoneIDField;

        [System.Runtime.Serialization.OnDeserialized]
        public void Init(System.Runtime.Serialization.StreamingContext context)
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.UserInfo_PropertyChanged);
        }

        private void UserInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FirstName")
                this.RaisePropertyChanged("FirstNameEx");
            else if (e.PropertyName == "LastName")
                this.RaisePropertyChanged("LastNameEx");
            else if (e.PropertyName == "PositionID")
                this.RaisePropertyChanged("PositionName");
            else if (e.PropertyName == "OfficeID")
                this.RaisePropertyChanged("OfficeName");
            else if (e.PropertyName == "UserStatusID")
                this.RaisePropertyChanged("UserStatusName");
            else if (e.PropertyName == "RoleID")
                this.RaisePropertyChanged("RoleName");
            else if (e.PropertyName == "EmploymentStatusID")
                this.RaisePropertyChanged("EmploymentStatusName");
        }

        public string FirstNameEx
        {
            get
            {
                return GlobalData.XmlConverter.Convert(this.FirstName);
            }
        }

        public string LastNameEx
        {
            get
            {
                return GlobalData.XmlConverter.Convert(this.LastName);
            }
        }

        public string PositionName
        {
            get
            {
                var position = GlobalData.AuthorizedPositions.FirstOrDefault(n => n.PositionID == this.PositionID);
                return GlobalData.XmlConverter.Convert(position == null ? null : position.PositionName);
            }
        }

        public string OfficeName
        {
            get
            {
                var office = GlobalData.AuthorizedOffices.FirstOrDefault(n => n.OfficeID == this.OfficeID);
                return GlobalData.XmlConverter.Convert(office == null ? null : office.OfficeName);
            }
        }

        public string UserStatusName
        {
            get
            {
                var status = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair((System.Type)null, "UserStatuses", 1, default(Solmevel.Silverlight.Markup.ExtractType), '/').FirstOrDefault(n => n.ID == this.UserStatusID);
                return GlobalData.XmlConverter.Convert(status == null ? null : status.Name);
            }
        }

        public string RoleName
        {
            get
            {
                var role = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair((System.Type)null, "RoleTypes", 1, default(Solmevel.Silverlight.Markup.ExtractType), '/').FirstOrDefault(n => n.ID == this.RoleID);
                return GlobalData.XmlConverter.Convert(role == null ? null : role.Name);
            }
        }

        public string EmploymentStatusName
        {
            get
            {
                var status = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair((System.Type)null, "EmploymentStatuses", 1, default(Solmevel.Silverlight.Markup.ExtractType), '/').FirstOrDefault(n => n.ID == this.EmploymentStatusID);
                return GlobalData.XmlConverter.Convert(status == null ? null : status.Name);
            }
        }

        public string EmploymentDateEx
        {
            get
            {
                if (this.EmploymentStartDate.HasValue)
                    return GlobalData.IsGregorian ? this.EmploymentStartDate.Value.ToString("yyyy/MM/dd") : Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(EmploymentStartDate.Value).ToString();
                else
                    return "";
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessTemplateID {
            get {
                return this.AccessTemplateIDField;
            }
            set {
                if ((this.AccessTemplateIDField.Equals(value) != true)) {
                    this.AccessTemplateIDField = value;
                    this.RaisePropertyChanged("AccessTemplateID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessTemplateName {
            get {
                return this.AccessTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessTemplateNameField, value) != true)) {
                    this.AccessTemplateNameField = value;
                    this.RaisePropertyChanged("AccessTemplateName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CellPhone {
            get {
                return this.CellPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.CellPhoneField, value) != true)) {
                    this.CellPhoneField = value;
                    this.RaisePropertyChanged("CellPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EmploymentEndDate {
            get {
                return this.EmploymentEndDateField;
            }
            set {
                if ((this.EmploymentEndDateField.Equals(value) != true)) {
                    this.EmploymentEndDateField = value;
                    this.RaisePropertyChanged("EmploymentEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EmploymentStartDate {
            get {
                return this.EmploymentStartDateField;
            }
            set {
                if ((this.EmploymentStartDateField.Equals(value) != true)) {
                    this.EmploymentStartDateField = value;
                    this.RaisePropertyChanged("EmploymentStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentStatusID {
            get {
                return this.EmploymentStatusIDField;
            }
            set {
                if ((this.EmploymentStatusIDField.Equals(value) != true)) {
                    this.EmploymentStatusIDField = value;
                    this.RaisePropertyChanged("EmploymentStatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte EmploymentTypeID {
            get {
                return this.EmploymentTypeIDField;
            }
            set {
                if ((this.EmploymentTypeIDField.Equals(value) != true)) {
                    this.EmploymentTypeIDField = value;
                    this.RaisePropertyChanged("EmploymentTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasIndividualLaw {
            get {
                return this.HasIndividualLawField;
            }
            set {
                if ((this.HasIndividualLawField.Equals(value) != true)) {
                    this.HasIndividualLawField = value;
                    this.RaisePropertyChanged("HasIndividualLaw");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasIndividualShift {
            get {
                return this.HasIndividualShiftField;
            }
            set {
                if ((this.HasIndividualShiftField.Equals(value) != true)) {
                    this.HasIndividualShiftField = value;
                    this.RaisePropertyChanged("HasIndividualShift");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NationalCode {
            get {
                return this.NationalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.NationalCodeField, value) != true)) {
                    this.NationalCodeField = value;
                    this.RaisePropertyChanged("NationalCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get {
                return this.OfficeIDField;
            }
            set {
                if ((this.OfficeIDField.Equals(value) != true)) {
                    this.OfficeIDField = value;
                    this.RaisePropertyChanged("OfficeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get {
                return this.OrganizationIDField;
            }
            set {
                if ((this.OrganizationIDField.Equals(value) != true)) {
                    this.OrganizationIDField = value;
                    this.RaisePropertyChanged("OrganizationID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get {
                return this.PersonelCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PersonelCodeField, value) != true)) {
                    this.PersonelCodeField = value;
                    this.RaisePropertyChanged("PersonelCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get {
                return this.PositionIDField;
            }
            set {
                if ((this.PositionIDField.Equals(value) != true)) {
                    this.PositionIDField = value;
                    this.RaisePropertyChanged("PositionID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RoleID {
            get {
                return this.RoleIDField;
            }
            set {
                if ((this.RoleIDField.Equals(value) != true)) {
                    this.RoleIDField = value;
                    this.RaisePropertyChanged("RoleID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ThumbImage {
            get {
                return this.ThumbImageField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbImageField, value) != true)) {
                    this.ThumbImageField = value;
                    this.RaisePropertyChanged("ThumbImage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((this.UserIDField.Equals(value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte UserStatusID {
            get {
                return this.UserStatusIDField;
            }
            set {
                if ((this.UserStatusIDField.Equals(value) != true)) {
                    this.UserStatusIDField = value;
                    this.RaisePropertyChanged("UserStatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> WorkGroupID {
            get {
                return this.WorkGroupIDField;
            }
            set {
                if ((this.WorkGroupIDField.Equals(value) != true)) {
                    this.WorkGroupIDField = value;
                    this.RaisePropertyChanged("WorkGroupID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID
        {
            get
            {
                return this.ZoneIDField;
            }
            set
            {
                if ((this.ZoneIDField.Equals(value) != true))
                {
                    this.ZoneIDField = value;
                    this.RaisePropertyChanged("ZoneID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
