namespace Minolin.Time.Silverlight.General.WorkGroupServiceReference {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroupInfo : Solmevel.Silverlight.CommonBase {
        
        private short CalendarTypeField;
        
        private string CalendarTypeNameField;
        
        private short CalendarYearField;
        
        private int? CalendarIDField;
        
        private int LawProfileIDField;
        
        private int ManagerUserIDField;
        
        private string ManagerUserNameField;
        
        private byte WorkGroupArchiveStatusTypeIDField;
        
        private string WorkGroupDescriptionField;
        
        private int WorkGroupIDField;
        
        private bool WorkGroupIsActiveField;
        
        private string WorkGroupNameField;
        
        private int WorkGroupOrganizationIDField;
        
        private int WorkGroupParentWorkGroupIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Solmevel_Enum_CalendarType), Name="CalendarType", AutoGenerateField=true)]
        public short CalendarType {
            get {
                return this.CalendarTypeField;
            }
            set {
                if ((this.CalendarTypeField.Equals(value) != true)) {
                    this.CalendarTypeField = value;
                    this.RaisePropertyChanged("CalendarType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Solmevel_Enum_CalendarType), Name="CalendarTypeName", AutoGenerateField=true)]
        public string CalendarTypeName {
            get {
                return this.CalendarTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CalendarTypeNameField, value) != true)) {
                    this.CalendarTypeNameField = value;
                    this.RaisePropertyChanged("CalendarTypeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public short CalendarYear {
            get {
                return this.CalendarYearField;
            }
            set {
                if ((this.CalendarYearField.Equals(value) != true)) {
                    this.CalendarYearField = value;
                    this.RaisePropertyChanged("CalendarYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int? CalendarID {
            get {
                return this.CalendarIDField;
            }
            set {
                if ((this.CalendarIDField.Equals(value) != true)) {
                    this.CalendarIDField = value;
                    this.RaisePropertyChanged("CalendarID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int LawProfileID {
            get {
                return this.LawProfileIDField;
            }
            set {
                if ((this.LawProfileIDField.Equals(value) != true)) {
                    this.LawProfileIDField = value;
                    this.RaisePropertyChanged("LawProfileID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int ManagerUserID {
            get {
                return this.ManagerUserIDField;
            }
            set {
                if ((this.ManagerUserIDField.Equals(value) != true)) {
                    this.ManagerUserIDField = value;
                    this.RaisePropertyChanged("ManagerUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public string ManagerUserName {
            get {
                return this.ManagerUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ManagerUserNameField, value) != true)) {
                    this.ManagerUserNameField = value;
                    this.RaisePropertyChanged("ManagerUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public byte WorkGroupArchiveStatusTypeID {
            get {
                return this.WorkGroupArchiveStatusTypeIDField;
            }
            set {
                if ((this.WorkGroupArchiveStatusTypeIDField.Equals(value) != true)) {
                    this.WorkGroupArchiveStatusTypeIDField = value;
                    this.RaisePropertyChanged("WorkGroupArchiveStatusTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupDescriptionDisplay", AutoGenerateField=true)]
        public string WorkGroupDescription {
            get {
                return this.WorkGroupDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkGroupDescriptionField, value) != true)) {
                    this.WorkGroupDescriptionField = value;
                    this.RaisePropertyChanged("WorkGroupDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int WorkGroupID {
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
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupIsActiveDisplay", AutoGenerateField=true)]
        public bool WorkGroupIsActive {
            get {
                return this.WorkGroupIsActiveField;
            }
            set {
                if ((this.WorkGroupIsActiveField.Equals(value) != true)) {
                    this.WorkGroupIsActiveField = value;
                    this.RaisePropertyChanged("WorkGroupIsActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupNameDisplay", AutoGenerateField=true)]
        public string WorkGroupName {
            get {
                return this.WorkGroupNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkGroupNameField, value) != true)) {
                    this.WorkGroupNameField = value;
                    this.RaisePropertyChanged("WorkGroupName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int WorkGroupOrganizationID {
            get {
                return this.WorkGroupOrganizationIDField;
            }
            set {
                if ((this.WorkGroupOrganizationIDField.Equals(value) != true)) {
                    this.WorkGroupOrganizationIDField = value;
                    this.RaisePropertyChanged("WorkGroupOrganizationID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int WorkGroupParentWorkGroupID {
            get {
                return this.WorkGroupParentWorkGroupIDField;
            }
            set {
                if ((this.WorkGroupParentWorkGroupIDField.Equals(value) != true)) {
                    this.WorkGroupParentWorkGroupIDField = value;
                    this.RaisePropertyChanged("WorkGroupParentWorkGroupID");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroup", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroup : Solmevel.Silverlight.CommonBase {
        
        private int? CalendarIDField;
        
        private int IDField;
        
        private bool IsActiveField;
        
        private int ManagerUserIDField;
        
        private string ManagerUserNameField;
        
        private byte OrganizationIDField;
        
        private int ParentWorkGroupIDField;
        
        private string DescriptionField;
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int? CalendarID {
            get {
                return this.CalendarIDField;
            }
            set {
                if ((this.CalendarIDField.Equals(value) != true)) {
                    this.CalendarIDField = value;
                    this.RaisePropertyChanged("CalendarID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupStatusDisplay", AutoGenerateField=true)]
        public bool IsActive {
            get {
                return this.IsActiveField;
            }
            set {
                if ((this.IsActiveField.Equals(value) != true)) {
                    this.IsActiveField = value;
                    this.RaisePropertyChanged("IsActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int ManagerUserID {
            get {
                return this.ManagerUserIDField;
            }
            set {
                if ((this.ManagerUserIDField.Equals(value) != true)) {
                    this.ManagerUserIDField = value;
                    this.RaisePropertyChanged("ManagerUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public string ManagerUserName {
            get {
                return this.ManagerUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ManagerUserNameField, value) != true)) {
                    this.ManagerUserNameField = value;
                    this.RaisePropertyChanged("ManagerUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int ParentWorkGroupID {
            get {
                return this.ParentWorkGroupIDField;
            }
            set {
                if ((this.ParentWorkGroupIDField.Equals(value) != true)) {
                    this.ParentWorkGroupIDField = value;
                    this.RaisePropertyChanged("ParentWorkGroupID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="DescriptionDisplay", AutoGenerateField=true)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupNameDisplay", AutoGenerateField=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupNameID", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroupNameID : Solmevel.Silverlight.CommonBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupProfile", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroupProfile : Solmevel.Silverlight.CommonBase {
        
        private LawProfile LawProfileField;
        
        private WorkGroup WorkGroupField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="ProfileDisplay", AutoGenerateField=true)]
        public LawProfile LawProfile {
            get {
                return this.LawProfileField;
            }
            set {
                if ((object.ReferenceEquals(this.LawProfileField, value) != true)) {
                    this.LawProfileField = value;
                    this.RaisePropertyChanged("LawProfile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="WorkGroupDescriptionDisplay", AutoGenerateField=true)]
        public WorkGroup WorkGroup {
            get {
                return this.WorkGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkGroupField, value) != true)) {
                    this.WorkGroupField = value;
                    this.RaisePropertyChanged("WorkGroup");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupUserCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroupUserCount : Solmevel.Silverlight.CommonBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupCalendar", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class WorkGroupCalendar : Solmevel.Silverlight.CommonBase {
        
        private int CalendarIDField;
        
        private System.DateTime DateField;
        
        private int WorkGroupIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int CalendarID {
            get {
                return this.CalendarIDField;
            }
            set {
                if ((this.CalendarIDField.Equals(value) != true)) {
                    this.CalendarIDField = value;
                    this.RaisePropertyChanged("CalendarID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="DateDisplay", AutoGenerateField=true)]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int WorkGroupID {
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Serialization", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CalendarInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    public partial class CalendarInfo : Solmevel.Silverlight.CommonBase {
        
        private System.DateTime BeginTimeField;
        
        private System.DateTime EndTimeField;
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Solmevel_Span_DurationBegin), AutoGenerateField=true)]
        public System.DateTime BeginTime {
            get {
                return this.BeginTimeField;
            }
            set {
                if ((this.BeginTimeField.Equals(value) != true)) {
                    this.BeginTimeField = value;
                    this.RaisePropertyChanged("BeginTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Solmevel_Span_DurationEnd), AutoGenerateField=true)]
        public System.DateTime EndTime {
            get {
                return this.EndTimeField;
            }
            set {
                if ((this.EndTimeField.Equals(value) != true)) {
                    this.EndTimeField = value;
                    this.RaisePropertyChanged("EndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Minolin.Time.TextResource.Minolin_Time_TextResource), Name="CalendarNameDisplay", AutoGenerateField=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WorkGroupServiceClient : System.ServiceModel.ClientBase<WorkGroupService>, WorkGroupService {
        
        private BeginOperationDelegate onBeginGetWorkGroupsDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupProfileDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupProfileDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupProfileCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupInfoDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupUserCountDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupUserCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupUserCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAuthorizedWorkGroupsDelegate;
        
        private EndOperationDelegate onEndGetAuthorizedWorkGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAuthorizedWorkGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveWorkGroupDelegate;
        
        private EndOperationDelegate onEndRemoveWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveWorkGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateWorkGroupStatusDelegate;
        
        private EndOperationDelegate onEndUpdateWorkGroupStatusDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateWorkGroupStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditWorkGroupDelegate;
        
        private EndOperationDelegate onEndEditWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onEditWorkGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserTemporaryWorkGroupsDelegate;
        
        private EndOperationDelegate onEndGetUserTemporaryWorkGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserTemporaryWorkGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddUserTemporaryWorkGroupDelegate;
        
        private EndOperationDelegate onEndAddUserTemporaryWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onAddUserTemporaryWorkGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveUserTemporaryWorkGrouDelegate;
        
        private EndOperationDelegate onEndRemoveUserTemporaryWorkGrouDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUserTemporaryWorkGrouCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupCalendarsDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupCalendarsDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupCalendarsCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddWorkGroupCalendarDelegate;
        
        private EndOperationDelegate onEndAddWorkGroupCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onAddWorkGroupCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditWorkGroupCalendarDelegate;
        
        private EndOperationDelegate onEndEditWorkGroupCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onEditWorkGroupCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveWorkGroupCalendarDelegate;
        
        private EndOperationDelegate onEndRemoveWorkGroupCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveWorkGroupCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupProfilesDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupProfilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupProfilesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWorkGroupProfileLawValuesDelegate;
        
        private EndOperationDelegate onEndGetWorkGroupProfileLawValuesDelegate;
        
        private System.Threading.SendOrPostCallback onGetWorkGroupProfileLawValuesCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddWorkGroupProfileDelegate;
        
        private EndOperationDelegate onEndAddWorkGroupProfileDelegate;
        
        private System.Threading.SendOrPostCallback onAddWorkGroupProfileCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditWorkGroupProfileDelegate;
        
        private EndOperationDelegate onEndEditWorkGroupProfileDelegate;
        
        private System.Threading.SendOrPostCallback onEditWorkGroupProfileCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveWorkGroupProfileDelegate;
        
        private EndOperationDelegate onEndRemoveWorkGroupProfileDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveWorkGroupProfileCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddWorkGroupDelegate;
        
        private EndOperationDelegate onEndAddWorkGroupDelegate;
        
        private System.Threading.SendOrPostCallback onAddWorkGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAuthorizedCalendarsDelegate;
        
        private EndOperationDelegate onEndGetAuthorizedCalendarsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAuthorizedCalendarsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCalendarDelegate;
        
        private EndOperationDelegate onEndGetCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onGetCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveCalendarDelegate;
        
        private EndOperationDelegate onEndRemoveCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddCalendarDelegate;
        
        private EndOperationDelegate onEndAddCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onAddCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditCalendarDelegate;
        
        private EndOperationDelegate onEndEditCalendarDelegate;
        
        private System.Threading.SendOrPostCallback onEditCalendarCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCurrentLawsDelegate;
        
        private EndOperationDelegate onEndGetCurrentLawsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentLawsCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public WorkGroupServiceClient() {
        }
        
        public WorkGroupServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WorkGroupServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WorkGroupServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WorkGroupServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetWorkGroupsCompletedEventArgs> GetWorkGroupsCompleted;
        
        public event System.EventHandler<GetWorkGroupProfileCompletedEventArgs> GetWorkGroupProfileCompleted;
        
        public event System.EventHandler<GetWorkGroupInfoCompletedEventArgs> GetWorkGroupInfoCompleted;
        
        public event System.EventHandler<GetWorkGroupUserCountCompletedEventArgs> GetWorkGroupUserCountCompleted;
        
        public event System.EventHandler<GetAuthorizedWorkGroupsCompletedEventArgs> GetAuthorizedWorkGroupsCompleted;
        
        public event System.EventHandler<RemoveWorkGroupCompletedEventArgs> RemoveWorkGroupCompleted;
        
        public event System.EventHandler<UpdateWorkGroupStatusCompletedEventArgs> UpdateWorkGroupStatusCompleted;
        
        public event System.EventHandler<EditWorkGroupCompletedEventArgs> EditWorkGroupCompleted;
        
        public event System.EventHandler<GetUserTemporaryWorkGroupsCompletedEventArgs> GetUserTemporaryWorkGroupsCompleted;
        
        public event System.EventHandler<AddUserTemporaryWorkGroupCompletedEventArgs> AddUserTemporaryWorkGroupCompleted;
        
        public event System.EventHandler<RemoveUserTemporaryWorkGrouCompletedEventArgs> RemoveUserTemporaryWorkGrouCompleted;
        
        public event System.EventHandler<GetWorkGroupCalendarsCompletedEventArgs> GetWorkGroupCalendarsCompleted;
        
        public event System.EventHandler<AddWorkGroupCalendarCompletedEventArgs> AddWorkGroupCalendarCompleted;
        
        public event System.EventHandler<EditWorkGroupCalendarCompletedEventArgs> EditWorkGroupCalendarCompleted;
        
        public event System.EventHandler<RemoveWorkGroupCalendarCompletedEventArgs> RemoveWorkGroupCalendarCompleted;
        
        public event System.EventHandler<GetWorkGroupProfilesCompletedEventArgs> GetWorkGroupProfilesCompleted;
        
        public event System.EventHandler<GetWorkGroupProfileLawValuesCompletedEventArgs> GetWorkGroupProfileLawValuesCompleted;
        
        public event System.EventHandler<AddWorkGroupProfileCompletedEventArgs> AddWorkGroupProfileCompleted;
        
        public event System.EventHandler<EditWorkGroupProfileCompletedEventArgs> EditWorkGroupProfileCompleted;
        
        public event System.EventHandler<RemoveWorkGroupProfileCompletedEventArgs> RemoveWorkGroupProfileCompleted;
        
        public event System.EventHandler<AddWorkGroupCompletedEventArgs> AddWorkGroupCompleted;
        
        public event System.EventHandler<GetAuthorizedCalendarsCompletedEventArgs> GetAuthorizedCalendarsCompleted;
        
        public event System.EventHandler<GetCalendarCompletedEventArgs> GetCalendarCompleted;
        
        public event System.EventHandler<RemoveCalendarCompletedEventArgs> RemoveCalendarCompleted;
        
        public event System.EventHandler<AddCalendarCompletedEventArgs> AddCalendarCompleted;
        
        public event System.EventHandler<EditCalendarCompletedEventArgs> EditCalendarCompleted;
        
        public event System.EventHandler<GetCurrentLawsCompletedEventArgs> GetCurrentLawsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroups(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroups(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> WorkGroupService.EndGetWorkGroups(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((WorkGroupService)(this)).BeginGetWorkGroups(token, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> retVal = ((WorkGroupService)(this)).EndGetWorkGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupsCompleted(object state) {
            if ((this.GetWorkGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupsCompleted(this, new GetWorkGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupsAsync(byte[] token) {
            this.GetWorkGroupsAsync(token, null);
        }
        
        public void GetWorkGroupsAsync(byte[] token, object userState) {
            if ((this.onBeginGetWorkGroupsDelegate == null)) {
                this.onBeginGetWorkGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroups);
            }
            if ((this.onEndGetWorkGroupsDelegate == null)) {
                this.onEndGetWorkGroupsDelegate = new EndOperationDelegate(this.OnEndGetWorkGroups);
            }
            if ((this.onGetWorkGroupsCompletedDelegate == null)) {
                this.onGetWorkGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupsDelegate, new object[] {
                        token}, this.onEndGetWorkGroupsDelegate, this.onGetWorkGroupsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupProfile(byte[] token, int workGroupID, System.Nullable<System.DateTime> date, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupProfile(token, workGroupID, date, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LawProfile WorkGroupService.EndGetWorkGroupProfile(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupProfile(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            System.Nullable<System.DateTime> date = ((System.Nullable<System.DateTime>)(inValues[2]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupProfile(token, workGroupID, date, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupProfile(System.IAsyncResult result) {
            LawProfile retVal = ((WorkGroupService)(this)).EndGetWorkGroupProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupProfileCompleted(object state) {
            if ((this.GetWorkGroupProfileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupProfileCompleted(this, new GetWorkGroupProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupProfileAsync(byte[] token, int workGroupID, System.Nullable<System.DateTime> date) {
            this.GetWorkGroupProfileAsync(token, workGroupID, date, null);
        }
        
        public void GetWorkGroupProfileAsync(byte[] token, int workGroupID, System.Nullable<System.DateTime> date, object userState) {
            if ((this.onBeginGetWorkGroupProfileDelegate == null)) {
                this.onBeginGetWorkGroupProfileDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupProfile);
            }
            if ((this.onEndGetWorkGroupProfileDelegate == null)) {
                this.onEndGetWorkGroupProfileDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupProfile);
            }
            if ((this.onGetWorkGroupProfileCompletedDelegate == null)) {
                this.onGetWorkGroupProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupProfileCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupProfileDelegate, new object[] {
                        token,
                        workGroupID,
                        date}, this.onEndGetWorkGroupProfileDelegate, this.onGetWorkGroupProfileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupInfo(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupInfo(token, organizationID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID> WorkGroupService.EndGetWorkGroupInfo(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte organizationID = ((byte)(inValues[1]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupInfo(token, organizationID, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupInfo(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID> retVal = ((WorkGroupService)(this)).EndGetWorkGroupInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupInfoCompleted(object state) {
            if ((this.GetWorkGroupInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupInfoCompleted(this, new GetWorkGroupInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupInfoAsync(byte[] token, byte organizationID) {
            this.GetWorkGroupInfoAsync(token, organizationID, null);
        }
        
        public void GetWorkGroupInfoAsync(byte[] token, byte organizationID, object userState) {
            if ((this.onBeginGetWorkGroupInfoDelegate == null)) {
                this.onBeginGetWorkGroupInfoDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupInfo);
            }
            if ((this.onEndGetWorkGroupInfoDelegate == null)) {
                this.onEndGetWorkGroupInfoDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupInfo);
            }
            if ((this.onGetWorkGroupInfoCompletedDelegate == null)) {
                this.onGetWorkGroupInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupInfoDelegate, new object[] {
                        token,
                        organizationID}, this.onEndGetWorkGroupInfoDelegate, this.onGetWorkGroupInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupUserCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupUserCount(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount> WorkGroupService.EndGetWorkGroupUserCount(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupUserCount(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupUserCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupUserCount(token, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupUserCount(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount> retVal = ((WorkGroupService)(this)).EndGetWorkGroupUserCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupUserCountCompleted(object state) {
            if ((this.GetWorkGroupUserCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupUserCountCompleted(this, new GetWorkGroupUserCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupUserCountAsync(byte[] token) {
            this.GetWorkGroupUserCountAsync(token, null);
        }
        
        public void GetWorkGroupUserCountAsync(byte[] token, object userState) {
            if ((this.onBeginGetWorkGroupUserCountDelegate == null)) {
                this.onBeginGetWorkGroupUserCountDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupUserCount);
            }
            if ((this.onEndGetWorkGroupUserCountDelegate == null)) {
                this.onEndGetWorkGroupUserCountDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupUserCount);
            }
            if ((this.onGetWorkGroupUserCountCompletedDelegate == null)) {
                this.onGetWorkGroupUserCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupUserCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupUserCountDelegate, new object[] {
                        token}, this.onEndGetWorkGroupUserCountDelegate, this.onGetWorkGroupUserCountCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetAuthorizedWorkGroups(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedWorkGroups(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> WorkGroupService.EndGetAuthorizedWorkGroups(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedWorkGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetAuthorizedWorkGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((WorkGroupService)(this)).BeginGetAuthorizedWorkGroups(token, callback, asyncState);
        }
        
        private object[] OnEndGetAuthorizedWorkGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> retVal = ((WorkGroupService)(this)).EndGetAuthorizedWorkGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAuthorizedWorkGroupsCompleted(object state) {
            if ((this.GetAuthorizedWorkGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAuthorizedWorkGroupsCompleted(this, new GetAuthorizedWorkGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAuthorizedWorkGroupsAsync(byte[] token) {
            this.GetAuthorizedWorkGroupsAsync(token, null);
        }
        
        public void GetAuthorizedWorkGroupsAsync(byte[] token, object userState) {
            if ((this.onBeginGetAuthorizedWorkGroupsDelegate == null)) {
                this.onBeginGetAuthorizedWorkGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetAuthorizedWorkGroups);
            }
            if ((this.onEndGetAuthorizedWorkGroupsDelegate == null)) {
                this.onEndGetAuthorizedWorkGroupsDelegate = new EndOperationDelegate(this.OnEndGetAuthorizedWorkGroups);
            }
            if ((this.onGetAuthorizedWorkGroupsCompletedDelegate == null)) {
                this.onGetAuthorizedWorkGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAuthorizedWorkGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAuthorizedWorkGroupsDelegate, new object[] {
                        token}, this.onEndGetAuthorizedWorkGroupsDelegate, this.onGetAuthorizedWorkGroupsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginRemoveWorkGroup(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWorkGroup(token, workGroupID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndRemoveWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndRemoveWorkGroup(result);
        }
        
        private System.IAsyncResult OnBeginRemoveWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginRemoveWorkGroup(token, workGroupID, callback, asyncState);
        }
        
        private object[] OnEndRemoveWorkGroup(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndRemoveWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveWorkGroupCompleted(object state) {
            if ((this.RemoveWorkGroupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveWorkGroupCompleted(this, new RemoveWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveWorkGroupAsync(byte[] token, int workGroupID) {
            this.RemoveWorkGroupAsync(token, workGroupID, null);
        }
        
        public void RemoveWorkGroupAsync(byte[] token, int workGroupID, object userState) {
            if ((this.onBeginRemoveWorkGroupDelegate == null)) {
                this.onBeginRemoveWorkGroupDelegate = new BeginOperationDelegate(this.OnBeginRemoveWorkGroup);
            }
            if ((this.onEndRemoveWorkGroupDelegate == null)) {
                this.onEndRemoveWorkGroupDelegate = new EndOperationDelegate(this.OnEndRemoveWorkGroup);
            }
            if ((this.onRemoveWorkGroupCompletedDelegate == null)) {
                this.onRemoveWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveWorkGroupCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveWorkGroupDelegate, new object[] {
                        token,
                        workGroupID}, this.onEndRemoveWorkGroupDelegate, this.onRemoveWorkGroupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginUpdateWorkGroupStatus(byte[] token, int groupID, bool status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateWorkGroupStatus(token, groupID, status, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndUpdateWorkGroupStatus(System.IAsyncResult result) {
            return base.Channel.EndUpdateWorkGroupStatus(result);
        }
        
        private System.IAsyncResult OnBeginUpdateWorkGroupStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int groupID = ((int)(inValues[1]));
            bool status = ((bool)(inValues[2]));
            return ((WorkGroupService)(this)).BeginUpdateWorkGroupStatus(token, groupID, status, callback, asyncState);
        }
        
        private object[] OnEndUpdateWorkGroupStatus(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndUpdateWorkGroupStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateWorkGroupStatusCompleted(object state) {
            if ((this.UpdateWorkGroupStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateWorkGroupStatusCompleted(this, new UpdateWorkGroupStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateWorkGroupStatusAsync(byte[] token, int groupID, bool status) {
            this.UpdateWorkGroupStatusAsync(token, groupID, status, null);
        }
        
        public void UpdateWorkGroupStatusAsync(byte[] token, int groupID, bool status, object userState) {
            if ((this.onBeginUpdateWorkGroupStatusDelegate == null)) {
                this.onBeginUpdateWorkGroupStatusDelegate = new BeginOperationDelegate(this.OnBeginUpdateWorkGroupStatus);
            }
            if ((this.onEndUpdateWorkGroupStatusDelegate == null)) {
                this.onEndUpdateWorkGroupStatusDelegate = new EndOperationDelegate(this.OnEndUpdateWorkGroupStatus);
            }
            if ((this.onUpdateWorkGroupStatusCompletedDelegate == null)) {
                this.onUpdateWorkGroupStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateWorkGroupStatusCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateWorkGroupStatusDelegate, new object[] {
                        token,
                        groupID,
                        status}, this.onEndUpdateWorkGroupStatusDelegate, this.onUpdateWorkGroupStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginEditWorkGroup(byte[] token, WorkGroup group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditWorkGroup(token, group, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndEditWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndEditWorkGroup(result);
        }
        
        private System.IAsyncResult OnBeginEditWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroup group = ((WorkGroup)(inValues[1]));
            return ((WorkGroupService)(this)).BeginEditWorkGroup(token, group, callback, asyncState);
        }
        
        private object[] OnEndEditWorkGroup(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndEditWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditWorkGroupCompleted(object state) {
            if ((this.EditWorkGroupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditWorkGroupCompleted(this, new EditWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditWorkGroupAsync(byte[] token, WorkGroup group) {
            this.EditWorkGroupAsync(token, group, null);
        }
        
        public void EditWorkGroupAsync(byte[] token, WorkGroup group, object userState) {
            if ((this.onBeginEditWorkGroupDelegate == null)) {
                this.onBeginEditWorkGroupDelegate = new BeginOperationDelegate(this.OnBeginEditWorkGroup);
            }
            if ((this.onEndEditWorkGroupDelegate == null)) {
                this.onEndEditWorkGroupDelegate = new EndOperationDelegate(this.OnEndEditWorkGroup);
            }
            if ((this.onEditWorkGroupCompletedDelegate == null)) {
                this.onEditWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditWorkGroupCompleted);
            }
            base.InvokeAsync(this.onBeginEditWorkGroupDelegate, new object[] {
                        token,
                        group}, this.onEndEditWorkGroupDelegate, this.onEditWorkGroupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetUserTemporaryWorkGroups(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserTemporaryWorkGroups(token, userID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup> WorkGroupService.EndGetUserTemporaryWorkGroups(System.IAsyncResult result) {
            return base.Channel.EndGetUserTemporaryWorkGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetUserTemporaryWorkGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginGetUserTemporaryWorkGroups(token, userID, callback, asyncState);
        }
        
        private object[] OnEndGetUserTemporaryWorkGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup> retVal = ((WorkGroupService)(this)).EndGetUserTemporaryWorkGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserTemporaryWorkGroupsCompleted(object state) {
            if ((this.GetUserTemporaryWorkGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserTemporaryWorkGroupsCompleted(this, new GetUserTemporaryWorkGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserTemporaryWorkGroupsAsync(byte[] token, int userID) {
            this.GetUserTemporaryWorkGroupsAsync(token, userID, null);
        }
        
        public void GetUserTemporaryWorkGroupsAsync(byte[] token, int userID, object userState) {
            if ((this.onBeginGetUserTemporaryWorkGroupsDelegate == null)) {
                this.onBeginGetUserTemporaryWorkGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetUserTemporaryWorkGroups);
            }
            if ((this.onEndGetUserTemporaryWorkGroupsDelegate == null)) {
                this.onEndGetUserTemporaryWorkGroupsDelegate = new EndOperationDelegate(this.OnEndGetUserTemporaryWorkGroups);
            }
            if ((this.onGetUserTemporaryWorkGroupsCompletedDelegate == null)) {
                this.onGetUserTemporaryWorkGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserTemporaryWorkGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserTemporaryWorkGroupsDelegate, new object[] {
                        token,
                        userID}, this.onEndGetUserTemporaryWorkGroupsDelegate, this.onGetUserTemporaryWorkGroupsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginAddUserTemporaryWorkGroup(byte[] token, UserTemporaryWorkGroup temporary, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUserTemporaryWorkGroup(token, temporary, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndAddUserTemporaryWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndAddUserTemporaryWorkGroup(result);
        }
        
        private System.IAsyncResult OnBeginAddUserTemporaryWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            UserTemporaryWorkGroup temporary = ((UserTemporaryWorkGroup)(inValues[1]));
            return ((WorkGroupService)(this)).BeginAddUserTemporaryWorkGroup(token, temporary, callback, asyncState);
        }
        
        private object[] OnEndAddUserTemporaryWorkGroup(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndAddUserTemporaryWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddUserTemporaryWorkGroupCompleted(object state) {
            if ((this.AddUserTemporaryWorkGroupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddUserTemporaryWorkGroupCompleted(this, new AddUserTemporaryWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddUserTemporaryWorkGroupAsync(byte[] token, UserTemporaryWorkGroup temporary) {
            this.AddUserTemporaryWorkGroupAsync(token, temporary, null);
        }
        
        public void AddUserTemporaryWorkGroupAsync(byte[] token, UserTemporaryWorkGroup temporary, object userState) {
            if ((this.onBeginAddUserTemporaryWorkGroupDelegate == null)) {
                this.onBeginAddUserTemporaryWorkGroupDelegate = new BeginOperationDelegate(this.OnBeginAddUserTemporaryWorkGroup);
            }
            if ((this.onEndAddUserTemporaryWorkGroupDelegate == null)) {
                this.onEndAddUserTemporaryWorkGroupDelegate = new EndOperationDelegate(this.OnEndAddUserTemporaryWorkGroup);
            }
            if ((this.onAddUserTemporaryWorkGroupCompletedDelegate == null)) {
                this.onAddUserTemporaryWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserTemporaryWorkGroupCompleted);
            }
            base.InvokeAsync(this.onBeginAddUserTemporaryWorkGroupDelegate, new object[] {
                        token,
                        temporary}, this.onEndAddUserTemporaryWorkGroupDelegate, this.onAddUserTemporaryWorkGroupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginRemoveUserTemporaryWorkGrou(byte[] token, int temporaryID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveUserTemporaryWorkGrou(token, temporaryID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndRemoveUserTemporaryWorkGrou(System.IAsyncResult result) {
            return base.Channel.EndRemoveUserTemporaryWorkGrou(result);
        }
        
        private System.IAsyncResult OnBeginRemoveUserTemporaryWorkGrou(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int temporaryID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginRemoveUserTemporaryWorkGrou(token, temporaryID, callback, asyncState);
        }
        
        private object[] OnEndRemoveUserTemporaryWorkGrou(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndRemoveUserTemporaryWorkGrou(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveUserTemporaryWorkGrouCompleted(object state) {
            if ((this.RemoveUserTemporaryWorkGrouCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUserTemporaryWorkGrouCompleted(this, new RemoveUserTemporaryWorkGrouCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveUserTemporaryWorkGrouAsync(byte[] token, int temporaryID) {
            this.RemoveUserTemporaryWorkGrouAsync(token, temporaryID, null);
        }
        
        public void RemoveUserTemporaryWorkGrouAsync(byte[] token, int temporaryID, object userState) {
            if ((this.onBeginRemoveUserTemporaryWorkGrouDelegate == null)) {
                this.onBeginRemoveUserTemporaryWorkGrouDelegate = new BeginOperationDelegate(this.OnBeginRemoveUserTemporaryWorkGrou);
            }
            if ((this.onEndRemoveUserTemporaryWorkGrouDelegate == null)) {
                this.onEndRemoveUserTemporaryWorkGrouDelegate = new EndOperationDelegate(this.OnEndRemoveUserTemporaryWorkGrou);
            }
            if ((this.onRemoveUserTemporaryWorkGrouCompletedDelegate == null)) {
                this.onRemoveUserTemporaryWorkGrouCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUserTemporaryWorkGrouCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveUserTemporaryWorkGrouDelegate, new object[] {
                        token,
                        temporaryID}, this.onEndRemoveUserTemporaryWorkGrouDelegate, this.onRemoveUserTemporaryWorkGrouCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupCalendars(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupCalendars(token, workGroupID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar> WorkGroupService.EndGetWorkGroupCalendars(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupCalendars(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupCalendars(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupCalendars(token, workGroupID, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupCalendars(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar> retVal = ((WorkGroupService)(this)).EndGetWorkGroupCalendars(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupCalendarsCompleted(object state) {
            if ((this.GetWorkGroupCalendarsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupCalendarsCompleted(this, new GetWorkGroupCalendarsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupCalendarsAsync(byte[] token, int workGroupID) {
            this.GetWorkGroupCalendarsAsync(token, workGroupID, null);
        }
        
        public void GetWorkGroupCalendarsAsync(byte[] token, int workGroupID, object userState) {
            if ((this.onBeginGetWorkGroupCalendarsDelegate == null)) {
                this.onBeginGetWorkGroupCalendarsDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupCalendars);
            }
            if ((this.onEndGetWorkGroupCalendarsDelegate == null)) {
                this.onEndGetWorkGroupCalendarsDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupCalendars);
            }
            if ((this.onGetWorkGroupCalendarsCompletedDelegate == null)) {
                this.onGetWorkGroupCalendarsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupCalendarsCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupCalendarsDelegate, new object[] {
                        token,
                        workGroupID}, this.onEndGetWorkGroupCalendarsDelegate, this.onGetWorkGroupCalendarsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginAddWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, int beforeCalendarID, System.Nullable<System.DateTime> beforeStartDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWorkGroupCalendar(token, workGroupCalendar, beforeCalendarID, beforeStartDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndAddWorkGroupCalendar(System.IAsyncResult result) {
            return base.Channel.EndAddWorkGroupCalendar(result);
        }
        
        private System.IAsyncResult OnBeginAddWorkGroupCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroupCalendar workGroupCalendar = ((WorkGroupCalendar)(inValues[1]));
            int beforeCalendarID = ((int)(inValues[2]));
            System.Nullable<System.DateTime> beforeStartDate = ((System.Nullable<System.DateTime>)(inValues[3]));
            return ((WorkGroupService)(this)).BeginAddWorkGroupCalendar(token, workGroupCalendar, beforeCalendarID, beforeStartDate, callback, asyncState);
        }
        
        private object[] OnEndAddWorkGroupCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndAddWorkGroupCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddWorkGroupCalendarCompleted(object state) {
            if ((this.AddWorkGroupCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddWorkGroupCalendarCompleted(this, new AddWorkGroupCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar, int beforeCalendarID, System.Nullable<System.DateTime> beforeStartDate) {
            this.AddWorkGroupCalendarAsync(token, workGroupCalendar, beforeCalendarID, beforeStartDate, null);
        }
        
        public void AddWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar, int beforeCalendarID, System.Nullable<System.DateTime> beforeStartDate, object userState) {
            if ((this.onBeginAddWorkGroupCalendarDelegate == null)) {
                this.onBeginAddWorkGroupCalendarDelegate = new BeginOperationDelegate(this.OnBeginAddWorkGroupCalendar);
            }
            if ((this.onEndAddWorkGroupCalendarDelegate == null)) {
                this.onEndAddWorkGroupCalendarDelegate = new EndOperationDelegate(this.OnEndAddWorkGroupCalendar);
            }
            if ((this.onAddWorkGroupCalendarCompletedDelegate == null)) {
                this.onAddWorkGroupCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWorkGroupCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginAddWorkGroupCalendarDelegate, new object[] {
                        token,
                        workGroupCalendar,
                        beforeCalendarID,
                        beforeStartDate}, this.onEndAddWorkGroupCalendarDelegate, this.onAddWorkGroupCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginEditWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditWorkGroupCalendar(token, workGroupCalendar, oldStartDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndEditWorkGroupCalendar(System.IAsyncResult result) {
            return base.Channel.EndEditWorkGroupCalendar(result);
        }
        
        private System.IAsyncResult OnBeginEditWorkGroupCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroupCalendar workGroupCalendar = ((WorkGroupCalendar)(inValues[1]));
            System.DateTime oldStartDate = ((System.DateTime)(inValues[2]));
            return ((WorkGroupService)(this)).BeginEditWorkGroupCalendar(token, workGroupCalendar, oldStartDate, callback, asyncState);
        }
        
        private object[] OnEndEditWorkGroupCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndEditWorkGroupCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditWorkGroupCalendarCompleted(object state) {
            if ((this.EditWorkGroupCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditWorkGroupCalendarCompleted(this, new EditWorkGroupCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar, System.DateTime oldStartDate) {
            this.EditWorkGroupCalendarAsync(token, workGroupCalendar, oldStartDate, null);
        }
        
        public void EditWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar, System.DateTime oldStartDate, object userState) {
            if ((this.onBeginEditWorkGroupCalendarDelegate == null)) {
                this.onBeginEditWorkGroupCalendarDelegate = new BeginOperationDelegate(this.OnBeginEditWorkGroupCalendar);
            }
            if ((this.onEndEditWorkGroupCalendarDelegate == null)) {
                this.onEndEditWorkGroupCalendarDelegate = new EndOperationDelegate(this.OnEndEditWorkGroupCalendar);
            }
            if ((this.onEditWorkGroupCalendarCompletedDelegate == null)) {
                this.onEditWorkGroupCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditWorkGroupCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginEditWorkGroupCalendarDelegate, new object[] {
                        token,
                        workGroupCalendar,
                        oldStartDate}, this.onEndEditWorkGroupCalendarDelegate, this.onEditWorkGroupCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginRemoveWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWorkGroupCalendar(token, workGroupCalendar, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndRemoveWorkGroupCalendar(System.IAsyncResult result) {
            return base.Channel.EndRemoveWorkGroupCalendar(result);
        }
        
        private System.IAsyncResult OnBeginRemoveWorkGroupCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroupCalendar workGroupCalendar = ((WorkGroupCalendar)(inValues[1]));
            return ((WorkGroupService)(this)).BeginRemoveWorkGroupCalendar(token, workGroupCalendar, callback, asyncState);
        }
        
        private object[] OnEndRemoveWorkGroupCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndRemoveWorkGroupCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveWorkGroupCalendarCompleted(object state) {
            if ((this.RemoveWorkGroupCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveWorkGroupCalendarCompleted(this, new RemoveWorkGroupCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar) {
            this.RemoveWorkGroupCalendarAsync(token, workGroupCalendar, null);
        }
        
        public void RemoveWorkGroupCalendarAsync(byte[] token, WorkGroupCalendar workGroupCalendar, object userState) {
            if ((this.onBeginRemoveWorkGroupCalendarDelegate == null)) {
                this.onBeginRemoveWorkGroupCalendarDelegate = new BeginOperationDelegate(this.OnBeginRemoveWorkGroupCalendar);
            }
            if ((this.onEndRemoveWorkGroupCalendarDelegate == null)) {
                this.onEndRemoveWorkGroupCalendarDelegate = new EndOperationDelegate(this.OnEndRemoveWorkGroupCalendar);
            }
            if ((this.onRemoveWorkGroupCalendarCompletedDelegate == null)) {
                this.onRemoveWorkGroupCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveWorkGroupCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveWorkGroupCalendarDelegate, new object[] {
                        token,
                        workGroupCalendar}, this.onEndRemoveWorkGroupCalendarDelegate, this.onRemoveWorkGroupCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupProfiles(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupProfiles(token, workGroupID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> WorkGroupService.EndGetWorkGroupProfiles(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupProfiles(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupProfiles(token, workGroupID, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupProfiles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> retVal = ((WorkGroupService)(this)).EndGetWorkGroupProfiles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupProfilesCompleted(object state) {
            if ((this.GetWorkGroupProfilesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupProfilesCompleted(this, new GetWorkGroupProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupProfilesAsync(byte[] token, int workGroupID) {
            this.GetWorkGroupProfilesAsync(token, workGroupID, null);
        }
        
        public void GetWorkGroupProfilesAsync(byte[] token, int workGroupID, object userState) {
            if ((this.onBeginGetWorkGroupProfilesDelegate == null)) {
                this.onBeginGetWorkGroupProfilesDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupProfiles);
            }
            if ((this.onEndGetWorkGroupProfilesDelegate == null)) {
                this.onEndGetWorkGroupProfilesDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupProfiles);
            }
            if ((this.onGetWorkGroupProfilesCompletedDelegate == null)) {
                this.onGetWorkGroupProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupProfilesDelegate, new object[] {
                        token,
                        workGroupID}, this.onEndGetWorkGroupProfilesDelegate, this.onGetWorkGroupProfilesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetWorkGroupProfileLawValues(byte[] token, int workGroupID, System.DateTime startDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkGroupProfileLawValues(token, workGroupID, startDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<LawData> WorkGroupService.EndGetWorkGroupProfileLawValues(System.IAsyncResult result) {
            return base.Channel.EndGetWorkGroupProfileLawValues(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkGroupProfileLawValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int workGroupID = ((int)(inValues[1]));
            System.DateTime startDate = ((System.DateTime)(inValues[2]));
            return ((WorkGroupService)(this)).BeginGetWorkGroupProfileLawValues(token, workGroupID, startDate, callback, asyncState);
        }
        
        private object[] OnEndGetWorkGroupProfileLawValues(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<LawData> retVal = ((WorkGroupService)(this)).EndGetWorkGroupProfileLawValues(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkGroupProfileLawValuesCompleted(object state) {
            if ((this.GetWorkGroupProfileLawValuesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkGroupProfileLawValuesCompleted(this, new GetWorkGroupProfileLawValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkGroupProfileLawValuesAsync(byte[] token, int workGroupID, System.DateTime startDate) {
            this.GetWorkGroupProfileLawValuesAsync(token, workGroupID, startDate, null);
        }
        
        public void GetWorkGroupProfileLawValuesAsync(byte[] token, int workGroupID, System.DateTime startDate, object userState) {
            if ((this.onBeginGetWorkGroupProfileLawValuesDelegate == null)) {
                this.onBeginGetWorkGroupProfileLawValuesDelegate = new BeginOperationDelegate(this.OnBeginGetWorkGroupProfileLawValues);
            }
            if ((this.onEndGetWorkGroupProfileLawValuesDelegate == null)) {
                this.onEndGetWorkGroupProfileLawValuesDelegate = new EndOperationDelegate(this.OnEndGetWorkGroupProfileLawValues);
            }
            if ((this.onGetWorkGroupProfileLawValuesCompletedDelegate == null)) {
                this.onGetWorkGroupProfileLawValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkGroupProfileLawValuesCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkGroupProfileLawValuesDelegate, new object[] {
                        token,
                        workGroupID,
                        startDate}, this.onEndGetWorkGroupProfileLawValuesDelegate, this.onGetWorkGroupProfileLawValuesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginAddWorkGroupProfile(byte[] token, LawProfile workGroupProfile, int workGroupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWorkGroupProfile(token, workGroupProfile, workGroupID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndAddWorkGroupProfile(System.IAsyncResult result) {
            return base.Channel.EndAddWorkGroupProfile(result);
        }
        
        private System.IAsyncResult OnBeginAddWorkGroupProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            LawProfile workGroupProfile = ((LawProfile)(inValues[1]));
            int workGroupID = ((int)(inValues[2]));
            return ((WorkGroupService)(this)).BeginAddWorkGroupProfile(token, workGroupProfile, workGroupID, callback, asyncState);
        }
        
        private object[] OnEndAddWorkGroupProfile(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndAddWorkGroupProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddWorkGroupProfileCompleted(object state) {
            if ((this.AddWorkGroupProfileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddWorkGroupProfileCompleted(this, new AddWorkGroupProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddWorkGroupProfileAsync(byte[] token, LawProfile workGroupProfile, int workGroupID) {
            this.AddWorkGroupProfileAsync(token, workGroupProfile, workGroupID, null);
        }
        
        public void AddWorkGroupProfileAsync(byte[] token, LawProfile workGroupProfile, int workGroupID, object userState) {
            if ((this.onBeginAddWorkGroupProfileDelegate == null)) {
                this.onBeginAddWorkGroupProfileDelegate = new BeginOperationDelegate(this.OnBeginAddWorkGroupProfile);
            }
            if ((this.onEndAddWorkGroupProfileDelegate == null)) {
                this.onEndAddWorkGroupProfileDelegate = new EndOperationDelegate(this.OnEndAddWorkGroupProfile);
            }
            if ((this.onAddWorkGroupProfileCompletedDelegate == null)) {
                this.onAddWorkGroupProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWorkGroupProfileCompleted);
            }
            base.InvokeAsync(this.onBeginAddWorkGroupProfileDelegate, new object[] {
                        token,
                        workGroupProfile,
                        workGroupID}, this.onEndAddWorkGroupProfileDelegate, this.onAddWorkGroupProfileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginEditWorkGroupProfile(byte[] token, LawProfile workGroupProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditWorkGroupProfile(token, workGroupProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndEditWorkGroupProfile(System.IAsyncResult result) {
            return base.Channel.EndEditWorkGroupProfile(result);
        }
        
        private System.IAsyncResult OnBeginEditWorkGroupProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            LawProfile workGroupProfile = ((LawProfile)(inValues[1]));
            return ((WorkGroupService)(this)).BeginEditWorkGroupProfile(token, workGroupProfile, callback, asyncState);
        }
        
        private object[] OnEndEditWorkGroupProfile(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndEditWorkGroupProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditWorkGroupProfileCompleted(object state) {
            if ((this.EditWorkGroupProfileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditWorkGroupProfileCompleted(this, new EditWorkGroupProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditWorkGroupProfileAsync(byte[] token, LawProfile workGroupProfile) {
            this.EditWorkGroupProfileAsync(token, workGroupProfile, null);
        }
        
        public void EditWorkGroupProfileAsync(byte[] token, LawProfile workGroupProfile, object userState) {
            if ((this.onBeginEditWorkGroupProfileDelegate == null)) {
                this.onBeginEditWorkGroupProfileDelegate = new BeginOperationDelegate(this.OnBeginEditWorkGroupProfile);
            }
            if ((this.onEndEditWorkGroupProfileDelegate == null)) {
                this.onEndEditWorkGroupProfileDelegate = new EndOperationDelegate(this.OnEndEditWorkGroupProfile);
            }
            if ((this.onEditWorkGroupProfileCompletedDelegate == null)) {
                this.onEditWorkGroupProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditWorkGroupProfileCompleted);
            }
            base.InvokeAsync(this.onBeginEditWorkGroupProfileDelegate, new object[] {
                        token,
                        workGroupProfile}, this.onEndEditWorkGroupProfileDelegate, this.onEditWorkGroupProfileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginRemoveWorkGroupProfile(byte[] token, WorkGroupProfile workGroupProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWorkGroupProfile(token, workGroupProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndRemoveWorkGroupProfile(System.IAsyncResult result) {
            return base.Channel.EndRemoveWorkGroupProfile(result);
        }
        
        private System.IAsyncResult OnBeginRemoveWorkGroupProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroupProfile workGroupProfile = ((WorkGroupProfile)(inValues[1]));
            return ((WorkGroupService)(this)).BeginRemoveWorkGroupProfile(token, workGroupProfile, callback, asyncState);
        }
        
        private object[] OnEndRemoveWorkGroupProfile(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndRemoveWorkGroupProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveWorkGroupProfileCompleted(object state) {
            if ((this.RemoveWorkGroupProfileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveWorkGroupProfileCompleted(this, new RemoveWorkGroupProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveWorkGroupProfileAsync(byte[] token, WorkGroupProfile workGroupProfile) {
            this.RemoveWorkGroupProfileAsync(token, workGroupProfile, null);
        }
        
        public void RemoveWorkGroupProfileAsync(byte[] token, WorkGroupProfile workGroupProfile, object userState) {
            if ((this.onBeginRemoveWorkGroupProfileDelegate == null)) {
                this.onBeginRemoveWorkGroupProfileDelegate = new BeginOperationDelegate(this.OnBeginRemoveWorkGroupProfile);
            }
            if ((this.onEndRemoveWorkGroupProfileDelegate == null)) {
                this.onEndRemoveWorkGroupProfileDelegate = new EndOperationDelegate(this.OnEndRemoveWorkGroupProfile);
            }
            if ((this.onRemoveWorkGroupProfileCompletedDelegate == null)) {
                this.onRemoveWorkGroupProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveWorkGroupProfileCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveWorkGroupProfileDelegate, new object[] {
                        token,
                        workGroupProfile}, this.onEndRemoveWorkGroupProfileDelegate, this.onRemoveWorkGroupProfileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginAddWorkGroup(byte[] token, WorkGroup workGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWorkGroup(token, workGroup, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndAddWorkGroup(System.IAsyncResult result) {
            return base.Channel.EndAddWorkGroup(result);
        }
        
        private System.IAsyncResult OnBeginAddWorkGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            WorkGroup workGroup = ((WorkGroup)(inValues[1]));
            return ((WorkGroupService)(this)).BeginAddWorkGroup(token, workGroup, callback, asyncState);
        }
        
        private object[] OnEndAddWorkGroup(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndAddWorkGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddWorkGroupCompleted(object state) {
            if ((this.AddWorkGroupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddWorkGroupCompleted(this, new AddWorkGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddWorkGroupAsync(byte[] token, WorkGroup workGroup) {
            this.AddWorkGroupAsync(token, workGroup, null);
        }
        
        public void AddWorkGroupAsync(byte[] token, WorkGroup workGroup, object userState) {
            if ((this.onBeginAddWorkGroupDelegate == null)) {
                this.onBeginAddWorkGroupDelegate = new BeginOperationDelegate(this.OnBeginAddWorkGroup);
            }
            if ((this.onEndAddWorkGroupDelegate == null)) {
                this.onEndAddWorkGroupDelegate = new EndOperationDelegate(this.OnEndAddWorkGroup);
            }
            if ((this.onAddWorkGroupCompletedDelegate == null)) {
                this.onAddWorkGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWorkGroupCompleted);
            }
            base.InvokeAsync(this.onBeginAddWorkGroupDelegate, new object[] {
                        token,
                        workGroup}, this.onEndAddWorkGroupDelegate, this.onAddWorkGroupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetAuthorizedCalendars(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedCalendars(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<CalendarInfo> WorkGroupService.EndGetAuthorizedCalendars(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedCalendars(result);
        }
        
        private System.IAsyncResult OnBeginGetAuthorizedCalendars(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((WorkGroupService)(this)).BeginGetAuthorizedCalendars(token, callback, asyncState);
        }
        
        private object[] OnEndGetAuthorizedCalendars(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<CalendarInfo> retVal = ((WorkGroupService)(this)).EndGetAuthorizedCalendars(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAuthorizedCalendarsCompleted(object state) {
            if ((this.GetAuthorizedCalendarsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAuthorizedCalendarsCompleted(this, new GetAuthorizedCalendarsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAuthorizedCalendarsAsync(byte[] token) {
            this.GetAuthorizedCalendarsAsync(token, null);
        }
        
        public void GetAuthorizedCalendarsAsync(byte[] token, object userState) {
            if ((this.onBeginGetAuthorizedCalendarsDelegate == null)) {
                this.onBeginGetAuthorizedCalendarsDelegate = new BeginOperationDelegate(this.OnBeginGetAuthorizedCalendars);
            }
            if ((this.onEndGetAuthorizedCalendarsDelegate == null)) {
                this.onEndGetAuthorizedCalendarsDelegate = new EndOperationDelegate(this.OnEndGetAuthorizedCalendars);
            }
            if ((this.onGetAuthorizedCalendarsCompletedDelegate == null)) {
                this.onGetAuthorizedCalendarsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAuthorizedCalendarsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAuthorizedCalendarsDelegate, new object[] {
                        token}, this.onEndGetAuthorizedCalendarsDelegate, this.onGetAuthorizedCalendarsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetCalendar(byte[] token, int calendarID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCalendar(token, calendarID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Calendar WorkGroupService.EndGetCalendar(System.IAsyncResult result) {
            return base.Channel.EndGetCalendar(result);
        }
        
        private System.IAsyncResult OnBeginGetCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int calendarID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginGetCalendar(token, calendarID, callback, asyncState);
        }
        
        private object[] OnEndGetCalendar(System.IAsyncResult result) {
            Calendar retVal = ((WorkGroupService)(this)).EndGetCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCalendarCompleted(object state) {
            if ((this.GetCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCalendarCompleted(this, new GetCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCalendarAsync(byte[] token, int calendarID) {
            this.GetCalendarAsync(token, calendarID, null);
        }
        
        public void GetCalendarAsync(byte[] token, int calendarID, object userState) {
            if ((this.onBeginGetCalendarDelegate == null)) {
                this.onBeginGetCalendarDelegate = new BeginOperationDelegate(this.OnBeginGetCalendar);
            }
            if ((this.onEndGetCalendarDelegate == null)) {
                this.onEndGetCalendarDelegate = new EndOperationDelegate(this.OnEndGetCalendar);
            }
            if ((this.onGetCalendarCompletedDelegate == null)) {
                this.onGetCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginGetCalendarDelegate, new object[] {
                        token,
                        calendarID}, this.onEndGetCalendarDelegate, this.onGetCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginRemoveCalendar(byte[] token, int calendarID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveCalendar(token, calendarID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndRemoveCalendar(System.IAsyncResult result) {
            return base.Channel.EndRemoveCalendar(result);
        }
        
        private System.IAsyncResult OnBeginRemoveCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int calendarID = ((int)(inValues[1]));
            return ((WorkGroupService)(this)).BeginRemoveCalendar(token, calendarID, callback, asyncState);
        }
        
        private object[] OnEndRemoveCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndRemoveCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveCalendarCompleted(object state) {
            if ((this.RemoveCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveCalendarCompleted(this, new RemoveCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveCalendarAsync(byte[] token, int calendarID) {
            this.RemoveCalendarAsync(token, calendarID, null);
        }
        
        public void RemoveCalendarAsync(byte[] token, int calendarID, object userState) {
            if ((this.onBeginRemoveCalendarDelegate == null)) {
                this.onBeginRemoveCalendarDelegate = new BeginOperationDelegate(this.OnBeginRemoveCalendar);
            }
            if ((this.onEndRemoveCalendarDelegate == null)) {
                this.onEndRemoveCalendarDelegate = new EndOperationDelegate(this.OnEndRemoveCalendar);
            }
            if ((this.onRemoveCalendarCompletedDelegate == null)) {
                this.onRemoveCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveCalendarDelegate, new object[] {
                        token,
                        calendarID}, this.onEndRemoveCalendarDelegate, this.onRemoveCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginAddCalendar(byte[] token, Calendar calendar, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCalendar(token, calendar, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndAddCalendar(System.IAsyncResult result) {
            return base.Channel.EndAddCalendar(result);
        }
        
        private System.IAsyncResult OnBeginAddCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Calendar calendar = ((Calendar)(inValues[1]));
            return ((WorkGroupService)(this)).BeginAddCalendar(token, calendar, callback, asyncState);
        }
        
        private object[] OnEndAddCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndAddCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddCalendarCompleted(object state) {
            if ((this.AddCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddCalendarCompleted(this, new AddCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddCalendarAsync(byte[] token, Calendar calendar) {
            this.AddCalendarAsync(token, calendar, null);
        }
        
        public void AddCalendarAsync(byte[] token, Calendar calendar, object userState) {
            if ((this.onBeginAddCalendarDelegate == null)) {
                this.onBeginAddCalendarDelegate = new BeginOperationDelegate(this.OnBeginAddCalendar);
            }
            if ((this.onEndAddCalendarDelegate == null)) {
                this.onEndAddCalendarDelegate = new EndOperationDelegate(this.OnEndAddCalendar);
            }
            if ((this.onAddCalendarCompletedDelegate == null)) {
                this.onAddCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginAddCalendarDelegate, new object[] {
                        token,
                        calendar}, this.onEndAddCalendarDelegate, this.onAddCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginEditCalendar(byte[] token, Calendar calendar, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditCalendar(token, calendar, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result WorkGroupService.EndEditCalendar(System.IAsyncResult result) {
            return base.Channel.EndEditCalendar(result);
        }
        
        private System.IAsyncResult OnBeginEditCalendar(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Calendar calendar = ((Calendar)(inValues[1]));
            return ((WorkGroupService)(this)).BeginEditCalendar(token, calendar, callback, asyncState);
        }
        
        private object[] OnEndEditCalendar(System.IAsyncResult result) {
            Result retVal = ((WorkGroupService)(this)).EndEditCalendar(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditCalendarCompleted(object state) {
            if ((this.EditCalendarCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditCalendarCompleted(this, new EditCalendarCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditCalendarAsync(byte[] token, Calendar calendar) {
            this.EditCalendarAsync(token, calendar, null);
        }
        
        public void EditCalendarAsync(byte[] token, Calendar calendar, object userState) {
            if ((this.onBeginEditCalendarDelegate == null)) {
                this.onBeginEditCalendarDelegate = new BeginOperationDelegate(this.OnBeginEditCalendar);
            }
            if ((this.onEndEditCalendarDelegate == null)) {
                this.onEndEditCalendarDelegate = new EndOperationDelegate(this.OnEndEditCalendar);
            }
            if ((this.onEditCalendarCompletedDelegate == null)) {
                this.onEditCalendarCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditCalendarCompleted);
            }
            base.InvokeAsync(this.onBeginEditCalendarDelegate, new object[] {
                        token,
                        calendar}, this.onEndEditCalendarDelegate, this.onEditCalendarCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WorkGroupService.BeginGetCurrentLaws(byte[] token, int userID, System.DateTime date, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentLaws(token, userID, date, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<LawData> WorkGroupService.EndGetCurrentLaws(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentLaws(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentLaws(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime date = ((System.DateTime)(inValues[2]));
            return ((WorkGroupService)(this)).BeginGetCurrentLaws(token, userID, date, callback, asyncState);
        }
        
        private object[] OnEndGetCurrentLaws(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<LawData> retVal = ((WorkGroupService)(this)).EndGetCurrentLaws(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentLawsCompleted(object state) {
            if ((this.GetCurrentLawsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentLawsCompleted(this, new GetCurrentLawsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentLawsAsync(byte[] token, int userID, System.DateTime date) {
            this.GetCurrentLawsAsync(token, userID, date, null);
        }
        
        public void GetCurrentLawsAsync(byte[] token, int userID, System.DateTime date, object userState) {
            if ((this.onBeginGetCurrentLawsDelegate == null)) {
                this.onBeginGetCurrentLawsDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentLaws);
            }
            if ((this.onEndGetCurrentLawsDelegate == null)) {
                this.onEndGetCurrentLawsDelegate = new EndOperationDelegate(this.OnEndGetCurrentLaws);
            }
            if ((this.onGetCurrentLawsCompletedDelegate == null)) {
                this.onGetCurrentLawsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentLawsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentLawsDelegate, new object[] {
                        token,
                        userID,
                        date}, this.onEndGetCurrentLawsDelegate, this.onGetCurrentLawsCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override WorkGroupService CreateChannel() {
            return new WorkGroupServiceClientChannel(this);
        }
        
        private class WorkGroupServiceClientChannel : ChannelBase<WorkGroupService>, WorkGroupService {
            
            public WorkGroupServiceClientChannel(System.ServiceModel.ClientBase<WorkGroupService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetWorkGroups(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> EndGetWorkGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo>)(base.EndInvoke("GetWorkGroups", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupProfile(byte[] token, int workGroupID, System.Nullable<System.DateTime> date, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = workGroupID;
                _args[2] = date;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupProfile", _args, callback, asyncState);
                return _result;
            }
            
            public LawProfile EndGetWorkGroupProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                LawProfile _result = ((LawProfile)(base.EndInvoke("GetWorkGroupProfile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupInfo(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = organizationID;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupInfo", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID> EndGetWorkGroupInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupNameID>)(base.EndInvoke("GetWorkGroupInfo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupUserCount(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupUserCount", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount> EndGetWorkGroupUserCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupUserCount>)(base.EndInvoke("GetWorkGroupUserCount", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAuthorizedWorkGroups(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAuthorizedWorkGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> EndGetAuthorizedWorkGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupInfo>)(base.EndInvoke("GetAuthorizedWorkGroups", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveWorkGroup(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveWorkGroup", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveWorkGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveWorkGroup", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateWorkGroupStatus(byte[] token, int groupID, bool status, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = groupID;
                _args[2] = status;
                System.IAsyncResult _result = base.BeginInvoke("UpdateWorkGroupStatus", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateWorkGroupStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateWorkGroupStatus", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditWorkGroup(byte[] token, WorkGroup group, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = group;
                System.IAsyncResult _result = base.BeginInvoke("EditWorkGroup", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditWorkGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditWorkGroup", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUserTemporaryWorkGroups(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserTemporaryWorkGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup> EndGetUserTemporaryWorkGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup> _result = ((System.Collections.ObjectModel.ObservableCollection<UserTemporaryWorkGroup>)(base.EndInvoke("GetUserTemporaryWorkGroups", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddUserTemporaryWorkGroup(byte[] token, UserTemporaryWorkGroup temporary, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = temporary;
                System.IAsyncResult _result = base.BeginInvoke("AddUserTemporaryWorkGroup", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddUserTemporaryWorkGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddUserTemporaryWorkGroup", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveUserTemporaryWorkGrou(byte[] token, int temporaryID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = temporaryID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveUserTemporaryWorkGrou", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveUserTemporaryWorkGrou(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveUserTemporaryWorkGrou", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupCalendars(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupCalendars", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar> EndGetWorkGroupCalendars(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupCalendar>)(base.EndInvoke("GetWorkGroupCalendars", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, int beforeCalendarID, System.Nullable<System.DateTime> beforeStartDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = workGroupCalendar;
                _args[2] = beforeCalendarID;
                _args[3] = beforeStartDate;
                System.IAsyncResult _result = base.BeginInvoke("AddWorkGroupCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddWorkGroupCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddWorkGroupCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = workGroupCalendar;
                _args[2] = oldStartDate;
                System.IAsyncResult _result = base.BeginInvoke("EditWorkGroupCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditWorkGroupCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditWorkGroupCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveWorkGroupCalendar(byte[] token, WorkGroupCalendar workGroupCalendar, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupCalendar;
                System.IAsyncResult _result = base.BeginInvoke("RemoveWorkGroupCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveWorkGroupCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveWorkGroupCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupProfiles(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupProfiles", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> EndGetWorkGroupProfiles(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> _result = ((System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile>)(base.EndInvoke("GetWorkGroupProfiles", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkGroupProfileLawValues(byte[] token, int workGroupID, System.DateTime startDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = workGroupID;
                _args[2] = startDate;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkGroupProfileLawValues", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<LawData> EndGetWorkGroupProfileLawValues(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<LawData> _result = ((System.Collections.ObjectModel.ObservableCollection<LawData>)(base.EndInvoke("GetWorkGroupProfileLawValues", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddWorkGroupProfile(byte[] token, LawProfile workGroupProfile, int workGroupID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = workGroupProfile;
                _args[2] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("AddWorkGroupProfile", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddWorkGroupProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddWorkGroupProfile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditWorkGroupProfile(byte[] token, LawProfile workGroupProfile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupProfile;
                System.IAsyncResult _result = base.BeginInvoke("EditWorkGroupProfile", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditWorkGroupProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditWorkGroupProfile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveWorkGroupProfile(byte[] token, WorkGroupProfile workGroupProfile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupProfile;
                System.IAsyncResult _result = base.BeginInvoke("RemoveWorkGroupProfile", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveWorkGroupProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveWorkGroupProfile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddWorkGroup(byte[] token, WorkGroup workGroup, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroup;
                System.IAsyncResult _result = base.BeginInvoke("AddWorkGroup", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddWorkGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddWorkGroup", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAuthorizedCalendars(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetAuthorizedCalendars", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<CalendarInfo> EndGetAuthorizedCalendars(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<CalendarInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<CalendarInfo>)(base.EndInvoke("GetAuthorizedCalendars", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCalendar(byte[] token, int calendarID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = calendarID;
                System.IAsyncResult _result = base.BeginInvoke("GetCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Calendar EndGetCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Calendar _result = ((Calendar)(base.EndInvoke("GetCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveCalendar(byte[] token, int calendarID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = calendarID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddCalendar(byte[] token, Calendar calendar, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = calendar;
                System.IAsyncResult _result = base.BeginInvoke("AddCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditCalendar(byte[] token, Calendar calendar, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = calendar;
                System.IAsyncResult _result = base.BeginInvoke("EditCalendar", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditCalendar(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditCalendar", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCurrentLaws(byte[] token, int userID, System.DateTime date, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = date;
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentLaws", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<LawData> EndGetCurrentLaws(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<LawData> _result = ((System.Collections.ObjectModel.ObservableCollection<LawData>)(base.EndInvoke("GetCurrentLaws", _args, result)));
                return _result;
            }
        }
    }
}
