using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight.General.TrafficServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficUser", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficUser : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime EmploymentStartDateField;
        
        private string FirstNameField;
        
        private bool HasInvalidProcessField;
        
        private string LastNameField;
        
        private int OfficeIDField;
        
        private string PersonelCodeField;
        
        private int PositionIDField;
        
        private int RemainingSavedVacationField;
        
        private int RemainingVacationField;
        
        private int RemainingVacationToYearEndField;
        
        private byte[] ThumbImageField;
        
        private int UserIDField;
        
        private int WorkGroupIDField;
        
        public void Init(System.Runtime.Serialization.StreamingContext context) {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.TrafficUser_PropertyChanged);
        }
        
        private void TrafficUser_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if ((e.PropertyName == "FirstName"))
            {
                this.RaisePropertyChanged("FirstNameEx");
            }
            else
            {
                if ((e.PropertyName == "LastName"))
                {
                    this.RaisePropertyChanged("LastNameEx");
                }
            }
        }
        
        public string FirstNameEx {
            get {
                return GlobalData.XmlConverter.Convert(this.FirstName);
            }
        }
        
        public string LastNameEx {
            get {
                return GlobalData.XmlConverter.Convert(this.LastName);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EmploymentStartDate {
            get {
                return this.EmploymentStartDateField;
            }
            set {
                if ((this.EmploymentStartDateField.Equals(value) != true))
                {
                    this.EmploymentStartDateField = value;
                    this.RaisePropertyChanged("EmploymentStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true))
                {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasInvalidProcess {
            get {
                return this.HasInvalidProcessField;
            }
            set {
                if ((this.HasInvalidProcessField.Equals(value) != true))
                {
                    this.HasInvalidProcessField = value;
                    this.RaisePropertyChanged("HasInvalidProcess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true))
                {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get {
                return this.OfficeIDField;
            }
            set {
                if ((this.OfficeIDField.Equals(value) != true))
                {
                    this.OfficeIDField = value;
                    this.RaisePropertyChanged("OfficeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get {
                return this.PersonelCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PersonelCodeField, value) != true))
                {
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
                if ((this.PositionIDField.Equals(value) != true))
                {
                    this.PositionIDField = value;
                    this.RaisePropertyChanged("PositionID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RemainingSavedVacation {
            get {
                return this.RemainingSavedVacationField;
            }
            set {
                if ((this.RemainingSavedVacationField.Equals(value) != true))
                {
                    this.RemainingSavedVacationField = value;
                    this.RaisePropertyChanged("RemainingSavedVacation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RemainingVacation {
            get {
                return this.RemainingVacationField;
            }
            set {
                if ((this.RemainingVacationField.Equals(value) != true))
                {
                    this.RemainingVacationField = value;
                    this.RaisePropertyChanged("RemainingVacation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RemainingVacationToYearEnd {
            get {
                return this.RemainingVacationToYearEndField;
            }
            set {
                if ((this.RemainingVacationToYearEndField.Equals(value) != true))
                {
                    this.RemainingVacationToYearEndField = value;
                    this.RaisePropertyChanged("RemainingVacationToYearEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ThumbImage {
            get {
                return this.ThumbImageField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbImageField, value) != true))
                {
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
                if ((this.UserIDField.Equals(value) != true))
                {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get {
                return this.WorkGroupIDField;
            }
            set {
                if ((this.WorkGroupIDField.Equals(value) != true))
                {
                    this.WorkGroupIDField = value;
                    this.RaisePropertyChanged("WorkGroupID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficPanelUser", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficPanelUser : object, System.ComponentModel.INotifyPropertyChanged {
        
        private byte CountField;
        
        private System.Nullable<System.DateTime> FirstField;
        
        private string FirstNameField;
        
        private byte[] ImageField;
        
        private System.Nullable<System.DateTime> LastField;
        
        private string LastNameField;
        
        private string OfficeNameField;
        
        private string PersonelCodeField;
        
        private int PresenceField;
        
        private int UserIDField;
        
        private string WorkGroupNameField;
        
        public void Init(System.Runtime.Serialization.StreamingContext context) {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.TrafficPanelUser_PropertyChanged);
        }
        
        private void TrafficPanelUser_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if ((e.PropertyName == "FirstName"))
            {
                this.RaisePropertyChanged("FirstNameEx");
            }
            else
            {
                if ((e.PropertyName == "LastName"))
                {
                    this.RaisePropertyChanged("LastNameEx");
                }
            }
        }
        
        public string FirstNameEx {
            get {
                return GlobalData.XmlConverter.Convert(this.FirstName);
            }
        }
        
        public string LastNameEx {
            get {
                return GlobalData.XmlConverter.Convert(this.LastName);
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Count {
            get {
                return this.CountField;
            }
            set {
                if ((this.CountField.Equals(value) != true))
                {
                    this.CountField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> First {
            get {
                return this.FirstField;
            }
            set {
                if ((this.FirstField.Equals(value) != true))
                {
                    this.FirstField = value;
                    this.RaisePropertyChanged("First");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true))
                {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get {
                return this.ImageField;
            }
            set {
                if ((object.ReferenceEquals(this.ImageField, value) != true))
                {
                    this.ImageField = value;
                    this.RaisePropertyChanged("Image");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Last {
            get {
                return this.LastField;
            }
            set {
                if ((this.LastField.Equals(value) != true))
                {
                    this.LastField = value;
                    this.RaisePropertyChanged("Last");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true))
                {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get {
                return this.OfficeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeNameField, value) != true))
                {
                    this.OfficeNameField = value;
                    this.RaisePropertyChanged("OfficeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get {
                return this.PersonelCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PersonelCodeField, value) != true))
                {
                    this.PersonelCodeField = value;
                    this.RaisePropertyChanged("PersonelCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Presence {
            get {
                return this.PresenceField;
            }
            set {
                if ((this.PresenceField.Equals(value) != true))
                {
                    this.PresenceField = value;
                    this.RaisePropertyChanged("Presence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((this.UserIDField.Equals(value) != true))
                {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get {
                return this.WorkGroupNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkGroupNameField, value) != true))
                {
                    this.WorkGroupNameField = value;
                    this.RaisePropertyChanged("WorkGroupName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficDayInfoShiftItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficDayInfoShiftItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Collections.ObjectModel.ObservableCollection<DayInfo> DayInfosField;
        
        private System.Collections.ObjectModel.ObservableCollection<TrafficShiftItem> ShiftItemsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<DayInfo> DayInfos {
            get {
                return this.DayInfosField;
            }
            set {
                if ((object.ReferenceEquals(this.DayInfosField, value) != true))
                {
                    this.DayInfosField = value;
                    this.RaisePropertyChanged("DayInfos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficShiftItem> ShiftItems {
            get {
                return this.ShiftItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ShiftItemsField, value) != true))
                {
                    this.ShiftItemsField = value;
                    this.RaisePropertyChanged("ShiftItems");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DayInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class DayInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int DailyMissionField;
        
        private int DailyVacationField;
        
        private System.DateTime DateField;
        
        private byte DayInfoIDField;
        
        private byte DayStatusIDField;
        
        private int DutyWorkField;
        
        private int EffectiveDutyWorkField;
        
        private int FirstLackWorkField;
        
        private int FirstOverWorkField;
        
        private System.Nullable<System.DateTime> FirstTrafficField;
        
        private int HourlyMissionField;
        
        private int HourlyMissionInField;
        
        private int HourlyMissionOutField;
        
        private int HourlyVacationField;
        
        private bool IsValidField;
        
        private int LastLackWorkField;
        
        private int LastOverWorkField;
        
        private System.Nullable<System.DateTime> LastTrafficField;
        
        private int MedicalVacationField;
        
        private int MiddleOverWorkField;
        
        private int StatusIDField;
        
        private int TotalImproperWorkField;
        
        private int TotalIneffectiveWorkField;
        
        private int TotalLackWorkField;
        
        private int TotalOverWorkField;
        
        private byte TrafficCountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DailyMission {
            get {
                return this.DailyMissionField;
            }
            set {
                if ((this.DailyMissionField.Equals(value) != true))
                {
                    this.DailyMissionField = value;
                    this.RaisePropertyChanged("DailyMission");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DailyVacation {
            get {
                return this.DailyVacationField;
            }
            set {
                if ((this.DailyVacationField.Equals(value) != true))
                {
                    this.DailyVacationField = value;
                    this.RaisePropertyChanged("DailyVacation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true))
                {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DayInfoID {
            get {
                return this.DayInfoIDField;
            }
            set {
                if ((this.DayInfoIDField.Equals(value) != true))
                {
                    this.DayInfoIDField = value;
                    this.RaisePropertyChanged("DayInfoID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DayStatusID {
            get {
                return this.DayStatusIDField;
            }
            set {
                if ((this.DayStatusIDField.Equals(value) != true))
                {
                    this.DayStatusIDField = value;
                    this.RaisePropertyChanged("DayStatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DutyWork {
            get {
                return this.DutyWorkField;
            }
            set {
                if ((this.DutyWorkField.Equals(value) != true))
                {
                    this.DutyWorkField = value;
                    this.RaisePropertyChanged("DutyWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EffectiveDutyWork {
            get {
                return this.EffectiveDutyWorkField;
            }
            set {
                if ((this.EffectiveDutyWorkField.Equals(value) != true))
                {
                    this.EffectiveDutyWorkField = value;
                    this.RaisePropertyChanged("EffectiveDutyWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FirstLackWork {
            get {
                return this.FirstLackWorkField;
            }
            set {
                if ((this.FirstLackWorkField.Equals(value) != true))
                {
                    this.FirstLackWorkField = value;
                    this.RaisePropertyChanged("FirstLackWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FirstOverWork {
            get {
                return this.FirstOverWorkField;
            }
            set {
                if ((this.FirstOverWorkField.Equals(value) != true))
                {
                    this.FirstOverWorkField = value;
                    this.RaisePropertyChanged("FirstOverWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FirstTraffic {
            get {
                return this.FirstTrafficField;
            }
            set {
                if ((this.FirstTrafficField.Equals(value) != true))
                {
                    this.FirstTrafficField = value;
                    this.RaisePropertyChanged("FirstTraffic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HourlyMission {
            get {
                return this.HourlyMissionField;
            }
            set {
                if ((this.HourlyMissionField.Equals(value) != true))
                {
                    this.HourlyMissionField = value;
                    this.RaisePropertyChanged("HourlyMission");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HourlyMissionIn {
            get {
                return this.HourlyMissionInField;
            }
            set {
                if ((this.HourlyMissionInField.Equals(value) != true))
                {
                    this.HourlyMissionInField = value;
                    this.RaisePropertyChanged("HourlyMissionIn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HourlyMissionOut {
            get {
                return this.HourlyMissionOutField;
            }
            set {
                if ((this.HourlyMissionOutField.Equals(value) != true))
                {
                    this.HourlyMissionOutField = value;
                    this.RaisePropertyChanged("HourlyMissionOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HourlyVacation {
            get {
                return this.HourlyVacationField;
            }
            set {
                if ((this.HourlyVacationField.Equals(value) != true))
                {
                    this.HourlyVacationField = value;
                    this.RaisePropertyChanged("HourlyVacation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsValid {
            get {
                return this.IsValidField;
            }
            set {
                if ((this.IsValidField.Equals(value) != true))
                {
                    this.IsValidField = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LastLackWork {
            get {
                return this.LastLackWorkField;
            }
            set {
                if ((this.LastLackWorkField.Equals(value) != true))
                {
                    this.LastLackWorkField = value;
                    this.RaisePropertyChanged("LastLackWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LastOverWork {
            get {
                return this.LastOverWorkField;
            }
            set {
                if ((this.LastOverWorkField.Equals(value) != true))
                {
                    this.LastOverWorkField = value;
                    this.RaisePropertyChanged("LastOverWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastTraffic {
            get {
                return this.LastTrafficField;
            }
            set {
                if ((this.LastTrafficField.Equals(value) != true))
                {
                    this.LastTrafficField = value;
                    this.RaisePropertyChanged("LastTraffic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MedicalVacation {
            get {
                return this.MedicalVacationField;
            }
            set {
                if ((this.MedicalVacationField.Equals(value) != true))
                {
                    this.MedicalVacationField = value;
                    this.RaisePropertyChanged("MedicalVacation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MiddleOverWork {
            get {
                return this.MiddleOverWorkField;
            }
            set {
                if ((this.MiddleOverWorkField.Equals(value) != true))
                {
                    this.MiddleOverWorkField = value;
                    this.RaisePropertyChanged("MiddleOverWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID {
            get {
                return this.StatusIDField;
            }
            set {
                if ((this.StatusIDField.Equals(value) != true))
                {
                    this.StatusIDField = value;
                    this.RaisePropertyChanged("StatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalImproperWork {
            get {
                return this.TotalImproperWorkField;
            }
            set {
                if ((this.TotalImproperWorkField.Equals(value) != true))
                {
                    this.TotalImproperWorkField = value;
                    this.RaisePropertyChanged("TotalImproperWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalIneffectiveWork {
            get {
                return this.TotalIneffectiveWorkField;
            }
            set {
                if ((this.TotalIneffectiveWorkField.Equals(value) != true))
                {
                    this.TotalIneffectiveWorkField = value;
                    this.RaisePropertyChanged("TotalIneffectiveWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalLackWork {
            get {
                return this.TotalLackWorkField;
            }
            set {
                if ((this.TotalLackWorkField.Equals(value) != true))
                {
                    this.TotalLackWorkField = value;
                    this.RaisePropertyChanged("TotalLackWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalOverWork {
            get {
                return this.TotalOverWorkField;
            }
            set {
                if ((this.TotalOverWorkField.Equals(value) != true))
                {
                    this.TotalOverWorkField = value;
                    this.RaisePropertyChanged("TotalOverWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficCount {
            get {
                return this.TrafficCountField;
            }
            set {
                if ((this.TrafficCountField.Equals(value) != true))
                {
                    this.TrafficCountField = value;
                    this.RaisePropertyChanged("TrafficCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficShiftItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public class TrafficShiftItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime EndDateField;
        
        private System.Nullable<bool> IsTemporaryField;
        
        private OccureInfo OccureInfoField;
        
        private int ShiftItemIDField;
        
        private System.DateTime StartDateField;
        
        private System.Collections.ObjectModel.ObservableCollection<TrafficInfo> TrafficsField;
        
        private System.Collections.ObjectModel.ObservableCollection<TrafficWorkItem> WorkItemsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true))
                {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsTemporary {
            get {
                return this.IsTemporaryField;
            }
            set {
                if ((this.IsTemporaryField.Equals(value) != true))
                {
                    this.IsTemporaryField = value;
                    this.RaisePropertyChanged("IsTemporary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OccureInfo OccureInfo {
            get {
                return this.OccureInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.OccureInfoField, value) != true))
                {
                    this.OccureInfoField = value;
                    this.RaisePropertyChanged("OccureInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShiftItemID {
            get {
                return this.ShiftItemIDField;
            }
            set {
                if ((this.ShiftItemIDField.Equals(value) != true))
                {
                    this.ShiftItemIDField = value;
                    this.RaisePropertyChanged("ShiftItemID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true))
                {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficInfo> Traffics {
            get {
                return this.TrafficsField;
            }
            set {
                if ((object.ReferenceEquals(this.TrafficsField, value) != true))
                {
                    this.TrafficsField = value;
                    this.RaisePropertyChanged("Traffics");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficWorkItem> WorkItems {
            get {
                return this.WorkItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkItemsField, value) != true))
                {
                    this.WorkItemsField = value;
                    this.RaisePropertyChanged("WorkItems");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
