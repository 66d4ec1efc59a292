namespace Minolin.Time.Silverlight.General.GeneralServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserMonthStatus", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Core.Calendar")]
    [System.SerializableAttribute()]
    public enum UserMonthStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initial = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finalized = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CaptchaImage", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.Web")]
    [System.SerializableAttribute()]
    public partial class CaptchaImage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ImageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get {
                return this.ImageField;
            }
            set {
                if ((object.ReferenceEquals(this.ImageField, value) != true)) {
                    this.ImageField = value;
                    this.RaisePropertyChanged("Image");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LawValue", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class LawValue : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Minolin.Time.Silverlight.General.GeneralServiceReference.LawUnitType? UnitTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Amount {
            get {
                return this.AmountField;
            }
            set {
                if ((this.AmountField.Equals(value) != true)) {
                    this.AmountField = value;
                    this.RaisePropertyChanged("Amount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        public short Name {
            get {
                return this.NameField;
            }
            set {
                if ((this.NameField.Equals(value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Minolin.Time.Silverlight.General.GeneralServiceReference.LawUnitType? UnitType {
            get {
                return this.UnitTypeField;
            }
            set {
                if ((this.UnitTypeField.Equals(value) != true)) {
                    this.UnitTypeField = value;
                    this.RaisePropertyChanged("UnitType");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmploymentTypeUsedCount", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class EmploymentTypeUsedCount : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get {
                return this.CountField;
            }
            set {
                if ((this.CountField.Equals(value) != true)) {
                    this.CountField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmploymentType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class EmploymentType : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Country", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class Country : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.BusinessLayer.IPersistable, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short CountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ModifiedByIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShortNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((this.CountryCodeField.Equals(value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ID {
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
        public byte ModifiedByID {
            get {
                return this.ModifiedByIDField;
            }
            set {
                if ((this.ModifiedByIDField.Equals(value) != true)) {
                    this.ModifiedByIDField = value;
                    this.RaisePropertyChanged("ModifiedByID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ModifiedDate {
            get {
                return this.ModifiedDateField;
            }
            set {
                if ((this.ModifiedDateField.Equals(value) != true)) {
                    this.ModifiedDateField = value;
                    this.RaisePropertyChanged("ModifiedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShortName {
            get {
                return this.ShortNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShortNameField, value) != true)) {
                    this.ShortNameField = value;
                    this.RaisePropertyChanged("ShortName");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Province", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class Province : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.BusinessLayer.IPersistable, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CenterIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte CountryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ModifiedByIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PTelPrefixField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CenterID {
            get {
                return this.CenterIDField;
            }
            set {
                if ((this.CenterIDField.Equals(value) != true)) {
                    this.CenterIDField = value;
                    this.RaisePropertyChanged("CenterID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte CountryID {
            get {
                return this.CountryIDField;
            }
            set {
                if ((this.CountryIDField.Equals(value) != true)) {
                    this.CountryIDField = value;
                    this.RaisePropertyChanged("CountryID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        public byte ModifiedByID {
            get {
                return this.ModifiedByIDField;
            }
            set {
                if ((this.ModifiedByIDField.Equals(value) != true)) {
                    this.ModifiedByIDField = value;
                    this.RaisePropertyChanged("ModifiedByID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ModifiedDate {
            get {
                return this.ModifiedDateField;
            }
            set {
                if ((this.ModifiedDateField.Equals(value) != true)) {
                    this.ModifiedDateField = value;
                    this.RaisePropertyChanged("ModifiedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PTelPrefix {
            get {
                return this.PTelPrefixField;
            }
            set {
                if ((object.ReferenceEquals(this.PTelPrefixField, value) != true)) {
                    this.PTelPrefixField = value;
                    this.RaisePropertyChanged("PTelPrefix");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HolidayType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class HolidayType : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DisplayPayslipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DisplayPayslip {
            get {
                return this.DisplayPayslipField;
            }
            set {
                if ((this.DisplayPayslipField.Equals(value) != true)) {
                    this.DisplayPayslipField = value;
                    this.RaisePropertyChanged("DisplayPayslip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="City", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    [System.SerializableAttribute()]
    public partial class City : Solmevel.Silverlight.Data.CollectionValueBase, Solmevel.Silverlight.BusinessLayer.IPersistable, Solmevel.Silverlight.Data.ISilverlightStrictCopyable {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ModifiedByIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ProvinceIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        public byte ModifiedByID {
            get {
                return this.ModifiedByIDField;
            }
            set {
                if ((this.ModifiedByIDField.Equals(value) != true)) {
                    this.ModifiedByIDField = value;
                    this.RaisePropertyChanged("ModifiedByID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ModifiedDate {
            get {
                return this.ModifiedDateField;
            }
            set {
                if ((this.ModifiedDateField.Equals(value) != true)) {
                    this.ModifiedDateField = value;
                    this.RaisePropertyChanged("ModifiedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProvinceID {
            get {
                return this.ProvinceIDField;
            }
            set {
                if ((this.ProvinceIDField.Equals(value) != true)) {
                    this.ProvinceIDField = value;
                    this.RaisePropertyChanged("ProvinceID");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GeneralServiceClient : System.ServiceModel.ClientBase<GeneralService>, GeneralService {
        
        private BeginOperationDelegate onBeginGetSettingsDelegate;
        private EndOperationDelegate onEndGetSettingsDelegate;
        private System.Threading.SendOrPostCallback onGetSettingsCompletedDelegate;
        private BeginOperationDelegate onBeginGetWizardDataDelegate;
        private EndOperationDelegate onEndGetWizardDataDelegate;
        private System.Threading.SendOrPostCallback onGetWizardDataCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateSettingDelegate;
        private EndOperationDelegate onEndUpdateSettingDelegate;
        private System.Threading.SendOrPostCallback onUpdateSettingCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateWizardDataDelegate;
        private EndOperationDelegate onEndUpdateWizardDataDelegate;
        private System.Threading.SendOrPostCallback onUpdateWizardDataCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateSettingsDelegate;
        private EndOperationDelegate onEndUpdateSettingsDelegate;
        private System.Threading.SendOrPostCallback onUpdateSettingsCompletedDelegate;
        private BeginOperationDelegate onBeginResetSettingsDelegate;
        private EndOperationDelegate onEndResetSettingsDelegate;
        private System.Threading.SendOrPostCallback onResetSettingsCompletedDelegate;
        private BeginOperationDelegate onBeginResetSettingDelegate;
        private EndOperationDelegate onEndResetSettingDelegate;
        private System.Threading.SendOrPostCallback onResetSettingCompletedDelegate;
        private BeginOperationDelegate onBeginCheckSystemDateDelegate;
        private EndOperationDelegate onEndCheckSystemDateDelegate;
        private System.Threading.SendOrPostCallback onCheckSystemDateCompletedDelegate;
        private BeginOperationDelegate onBeginGetDefaultLawsDelegate;
        private EndOperationDelegate onEndGetDefaultLawsDelegate;
        private System.Threading.SendOrPostCallback onGetDefaultLawsCompletedDelegate;
        private BeginOperationDelegate onBeginGetLawUnitTypesDelegate;
        private EndOperationDelegate onEndGetLawUnitTypesDelegate;
        private System.Threading.SendOrPostCallback onGetLawUnitTypesCompletedDelegate;
        private BeginOperationDelegate onBeginEditLawsDelegate;
        private EndOperationDelegate onEndEditLawsDelegate;
        private System.Threading.SendOrPostCallback onEditLawsCompletedDelegate;
        private BeginOperationDelegate onBeginAddVacationLawDelegate;
        private EndOperationDelegate onEndAddVacationLawDelegate;
        private System.Threading.SendOrPostCallback onAddVacationLawCompletedDelegate;
        private BeginOperationDelegate onBeginEditVacationLawDelegate;
        private EndOperationDelegate onEndEditVacationLawDelegate;
        private System.Threading.SendOrPostCallback onEditVacationLawCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveVacationLawDelegate;
        private EndOperationDelegate onEndRemoveVacationLawDelegate;
        private System.Threading.SendOrPostCallback onRemoveVacationLawCompletedDelegate;
        private BeginOperationDelegate onBeginAddMissionLawDelegate;
        private EndOperationDelegate onEndAddMissionLawDelegate;
        private System.Threading.SendOrPostCallback onAddMissionLawCompletedDelegate;
        private BeginOperationDelegate onBeginEditMissionLawDelegate;
        private EndOperationDelegate onEndEditMissionLawDelegate;
        private System.Threading.SendOrPostCallback onEditMissionLawCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveMissionLawDelegate;
        private EndOperationDelegate onEndRemoveMissionLawDelegate;
        private System.Threading.SendOrPostCallback onRemoveMissionLawCompletedDelegate;
        private BeginOperationDelegate onBeginGetEmloymentTypesDelegate;
        private EndOperationDelegate onEndGetEmloymentTypesDelegate;
        private System.Threading.SendOrPostCallback onGetEmloymentTypesCompletedDelegate;
        private BeginOperationDelegate onBeginGetEmploymentTypesUsedCountDelegate;
        private EndOperationDelegate onEndGetEmploymentTypesUsedCountDelegate;
        private System.Threading.SendOrPostCallback onGetEmploymentTypesUsedCountCompletedDelegate;
        private BeginOperationDelegate onBeginAddEmploymentTypeDelegate;
        private EndOperationDelegate onEndAddEmploymentTypeDelegate;
        private System.Threading.SendOrPostCallback onAddEmploymentTypeCompletedDelegate;
        private BeginOperationDelegate onBeginEditEmploymentTypeDelegate;
        private EndOperationDelegate onEndEditEmploymentTypeDelegate;
        private System.Threading.SendOrPostCallback onEditEmploymentTypeCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveEmploymentTypeDelegate;
        private EndOperationDelegate onEndRemoveEmploymentTypeDelegate;
        private System.Threading.SendOrPostCallback onRemoveEmploymentTypeCompletedDelegate;
        private BeginOperationDelegate onBeginGetHolidayTypesDelegate;
        private EndOperationDelegate onEndGetHolidayTypesDelegate;
        private System.Threading.SendOrPostCallback onGetHolidayTypesCompletedDelegate;
        private BeginOperationDelegate onBeginAddHolidayTypeDelegate;
        private EndOperationDelegate onEndAddHolidayTypeDelegate;
        private System.Threading.SendOrPostCallback onAddHolidayTypeCompletedDelegate;
        private BeginOperationDelegate onBeginEditHolidayTypeDelegate;
        private EndOperationDelegate onEndEditHolidayTypeDelegate;
        private System.Threading.SendOrPostCallback onEditHolidayTypeCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveHolidayTypeDelegate;
        private EndOperationDelegate onEndRemoveHolidayTypeDelegate;
        private System.Threading.SendOrPostCallback onRemoveHolidayTypeCompletedDelegate;
        private BeginOperationDelegate onBeginGetCitiesByProvinceDelegate;
        private EndOperationDelegate onEndGetCitiesByProvinceDelegate;
        private System.Threading.SendOrPostCallback onGetCitiesByProvinceCompletedDelegate;
        private BeginOperationDelegate onBeginAddCityDelegate;
        private EndOperationDelegate onEndAddCityDelegate;
        private System.Threading.SendOrPostCallback onAddCityCompletedDelegate;
        private BeginOperationDelegate onBeginEditCityDelegate;
        private EndOperationDelegate onEndEditCityDelegate;
        private System.Threading.SendOrPostCallback onEditCityCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveCityDelegate;
        private EndOperationDelegate onEndRemoveCityDelegate;
        private System.Threading.SendOrPostCallback onRemoveCityCompletedDelegate;
        private BeginOperationDelegate onBeginGetProvincesByCountryIDDelegate;
        private EndOperationDelegate onEndGetProvincesByCountryIDDelegate;
        private System.Threading.SendOrPostCallback onGetProvincesByCountryIDCompletedDelegate;
        private BeginOperationDelegate onBeginAddProvinceDelegate;
        private EndOperationDelegate onEndAddProvinceDelegate;
        private System.Threading.SendOrPostCallback onAddProvinceCompletedDelegate;
        private BeginOperationDelegate onBeginEditProvinceDelegate;
        private EndOperationDelegate onEndEditProvinceDelegate;
        private System.Threading.SendOrPostCallback onEditProvinceCompletedDelegate;
        private BeginOperationDelegate onBeginRemoveProvinceDelegate;
        private EndOperationDelegate onEndRemoveProvinceDelegate;
        private System.Threading.SendOrPostCallback onRemoveProvinceCompletedDelegate;
        private BeginOperationDelegate onBeginGetCountriesDelegate;
        private EndOperationDelegate onEndGetCountriesDelegate;
        private System.Threading.SendOrPostCallback onGetCountriesCompletedDelegate;
        private BeginOperationDelegate onBeginAddCountryDelegate;
        private EndOperationDelegate onEndAddCountryDelegate;
        private System.Threading.SendOrPostCallback onAddCountryCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateCountryDelegate;
        private EndOperationDelegate onEndUpdateCountryDelegate;
        private System.Threading.SendOrPostCallback onUpdateCountryCompletedDelegate;
        private BeginOperationDelegate onBeginDeleteCountryDelegate;
        private EndOperationDelegate onEndDeleteCountryDelegate;
        private System.Threading.SendOrPostCallback onDeleteCountryCompletedDelegate;
        private BeginOperationDelegate onBeginGetWorkTypesDelegate;
        private EndOperationDelegate onEndGetWorkTypesDelegate;
        private System.Threading.SendOrPostCallback onGetWorkTypesCompletedDelegate;
        private BeginOperationDelegate onBeginUpdateLocalDataDelegate;
        private EndOperationDelegate onEndUpdateLocalDataDelegate;
        private System.Threading.SendOrPostCallback onUpdateLocalDataCompletedDelegate;
        private BeginOperationDelegate onBeginIsPersonelCodeLengthGreaterThanParamDelegate;
        private EndOperationDelegate onEndIsPersonelCodeLengthGreaterThanParamDelegate;
        private System.Threading.SendOrPostCallback onIsPersonelCodeLengthGreaterThanParamCompletedDelegate;
        private BeginOperationDelegate onBeginIsLocalSqlServerDelegate;
        private EndOperationDelegate onEndIsLocalSqlServerDelegate;
        private System.Threading.SendOrPostCallback onIsLocalSqlServerCompletedDelegate;
        private BeginOperationDelegate onBeginGetProductAbilityLimitationDelegate;
        private EndOperationDelegate onEndGetProductAbilityLimitationDelegate;
        private System.Threading.SendOrPostCallback onGetProductAbilityLimitationCompletedDelegate;
        private BeginOperationDelegate onBeginRefreshAbilityLimitationDelegate;
        private EndOperationDelegate onEndRefreshAbilityLimitationDelegate;
        private System.Threading.SendOrPostCallback onRefreshAbilityLimitationCompletedDelegate;
        private BeginOperationDelegate onBeginGetUserMonthDelegate;
        private EndOperationDelegate onEndGetUserMonthDelegate;
        private System.Threading.SendOrPostCallback onGetUserMonthCompletedDelegate;
        private BeginOperationDelegate onBeginGetCaptchaDelegate;
        private EndOperationDelegate onEndGetCaptchaDelegate;
        private System.Threading.SendOrPostCallback onGetCaptchaCompletedDelegate;
        private BeginOperationDelegate onBeginOpenDelegate;
        private EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private BeginOperationDelegate onBeginCloseDelegate;
        private EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public GeneralServiceClient() {
        }
        
        public GeneralServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GeneralServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GeneralServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GeneralServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
        
        public event System.EventHandler<GetSettingsCompletedEventArgs> GetSettingsCompleted;
        public event System.EventHandler<GetWizardDataCompletedEventArgs> GetWizardDataCompleted;
        public event System.EventHandler<UpdateSettingCompletedEventArgs> UpdateSettingCompleted;
        public event System.EventHandler<UpdateWizardDataCompletedEventArgs> UpdateWizardDataCompleted;
        public event System.EventHandler<UpdateSettingsCompletedEventArgs> UpdateSettingsCompleted;
        public event System.EventHandler<ResetSettingsCompletedEventArgs> ResetSettingsCompleted;
        public event System.EventHandler<ResetSettingCompletedEventArgs> ResetSettingCompleted;
        public event System.EventHandler<CheckSystemDateCompletedEventArgs> CheckSystemDateCompleted;
        public event System.EventHandler<GetDefaultLawsCompletedEventArgs> GetDefaultLawsCompleted;
        public event System.EventHandler<GetLawUnitTypesCompletedEventArgs> GetLawUnitTypesCompleted;
        public event System.EventHandler<EditLawsCompletedEventArgs> EditLawsCompleted;
        public event System.EventHandler<AddVacationLawCompletedEventArgs> AddVacationLawCompleted;
        public event System.EventHandler<EditVacationLawCompletedEventArgs> EditVacationLawCompleted;
        public event System.EventHandler<RemoveVacationLawCompletedEventArgs> RemoveVacationLawCompleted;
        public event System.EventHandler<AddMissionLawCompletedEventArgs> AddMissionLawCompleted;
        public event System.EventHandler<EditMissionLawCompletedEventArgs> EditMissionLawCompleted;
        public event System.EventHandler<RemoveMissionLawCompletedEventArgs> RemoveMissionLawCompleted;
        public event System.EventHandler<GetEmloymentTypesCompletedEventArgs> GetEmloymentTypesCompleted;
        public event System.EventHandler<GetEmploymentTypesUsedCountCompletedEventArgs> GetEmploymentTypesUsedCountCompleted;
        public event System.EventHandler<AddEmploymentTypeCompletedEventArgs> AddEmploymentTypeCompleted;
        public event System.EventHandler<EditEmploymentTypeCompletedEventArgs> EditEmploymentTypeCompleted;
        public event System.EventHandler<RemoveEmploymentTypeCompletedEventArgs> RemoveEmploymentTypeCompleted;
        public event System.EventHandler<GetHolidayTypesCompletedEventArgs> GetHolidayTypesCompleted;
        public event System.EventHandler<AddHolidayTypeCompletedEventArgs> AddHolidayTypeCompleted;
        public event System.EventHandler<EditHolidayTypeCompletedEventArgs> EditHolidayTypeCompleted;
        public event System.EventHandler<RemoveHolidayTypeCompletedEventArgs> RemoveHolidayTypeCompleted;
        public event System.EventHandler<GetCitiesByProvinceCompletedEventArgs> GetCitiesByProvinceCompleted;
        public event System.EventHandler<AddCityCompletedEventArgs> AddCityCompleted;
        public event System.EventHandler<EditCityCompletedEventArgs> EditCityCompleted;
        public event System.EventHandler<RemoveCityCompletedEventArgs> RemoveCityCompleted;
        public event System.EventHandler<GetProvincesByCountryIDCompletedEventArgs> GetProvincesByCountryIDCompleted;
        public event System.EventHandler<AddProvinceCompletedEventArgs> AddProvinceCompleted;
        public event System.EventHandler<EditProvinceCompletedEventArgs> EditProvinceCompleted;
        public event System.EventHandler<RemoveProvinceCompletedEventArgs> RemoveProvinceCompleted;
        public event System.EventHandler<GetCountriesCompletedEventArgs> GetCountriesCompleted;
        public event System.EventHandler<AddCountryCompletedEventArgs> AddCountryCompleted;
        public event System.EventHandler<UpdateCountryCompletedEventArgs> UpdateCountryCompleted;
        public event System.EventHandler<DeleteCountryCompletedEventArgs> DeleteCountryCompleted;
        public event System.EventHandler<GetWorkTypesCompletedEventArgs> GetWorkTypesCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateLocalDataCompleted;
        public event System.EventHandler<IsPersonelCodeLengthGreaterThanParamCompletedEventArgs> IsPersonelCodeLengthGreaterThanParamCompleted;
        public event System.EventHandler<IsLocalSqlServerCompletedEventArgs> IsLocalSqlServerCompleted;
        public event System.EventHandler<GetProductAbilityLimitationCompletedEventArgs> GetProductAbilityLimitationCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RefreshAbilityLimitationCompleted;
        public event System.EventHandler<GetUserMonthCompletedEventArgs> GetUserMonthCompleted;
        public event System.EventHandler<GetCaptchaCompletedEventArgs> GetCaptchaCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetSettings(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettings(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dictionary<string, string> GeneralService.EndGetSettings(System.IAsyncResult result) {
            return base.Channel.EndGetSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((GeneralService)(this)).BeginGetSettings(callback, asyncState);
        }
        
        private object[] OnEndGetSettings(System.IAsyncResult result) {
            Dictionary<string, string> retVal = ((GeneralService)(this)).EndGetSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSettingsCompleted(object state) {
            if ((this.GetSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingsCompleted(this, new GetSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSettingsAsync() {
            this.GetSettingsAsync(null);
        }
        
        public void GetSettingsAsync(object userState) {
            if ((this.onBeginGetSettingsDelegate == null)) {
                this.onBeginGetSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetSettings);
            }
            if ((this.onEndGetSettingsDelegate == null)) {
                this.onEndGetSettingsDelegate = new EndOperationDelegate(this.OnEndGetSettings);
            }
            if ((this.onGetSettingsCompletedDelegate == null)) {
                this.onGetSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingsDelegate, null, this.onEndGetSettingsDelegate, this.onGetSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetWizardData(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWizardData(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        byte[] GeneralService.EndGetWizardData(System.IAsyncResult result) {
            return base.Channel.EndGetWizardData(result);
        }
        
        private System.IAsyncResult OnBeginGetWizardData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((GeneralService)(this)).BeginGetWizardData(callback, asyncState);
        }
        
        private object[] OnEndGetWizardData(System.IAsyncResult result) {
            byte[] retVal = ((GeneralService)(this)).EndGetWizardData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWizardDataCompleted(object state) {
            if ((this.GetWizardDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWizardDataCompleted(this, new GetWizardDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWizardDataAsync() {
            this.GetWizardDataAsync(null);
        }
        
        public void GetWizardDataAsync(object userState) {
            if ((this.onBeginGetWizardDataDelegate == null)) {
                this.onBeginGetWizardDataDelegate = new BeginOperationDelegate(this.OnBeginGetWizardData);
            }
            if ((this.onEndGetWizardDataDelegate == null)) {
                this.onEndGetWizardDataDelegate = new EndOperationDelegate(this.OnEndGetWizardData);
            }
            if ((this.onGetWizardDataCompletedDelegate == null)) {
                this.onGetWizardDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWizardDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetWizardDataDelegate, null, this.onEndGetWizardDataDelegate, this.onGetWizardDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginUpdateSetting(byte[] token, string key, string value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSetting(token, key, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndUpdateSetting(System.IAsyncResult result) {
            return base.Channel.EndUpdateSetting(result);
        }
        
        private System.IAsyncResult OnBeginUpdateSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string key = ((string)(inValues[1]));
            string value = ((string)(inValues[2]));
            return ((GeneralService)(this)).BeginUpdateSetting(token, key, value, callback, asyncState);
        }
        
        private object[] OnEndUpdateSetting(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndUpdateSetting(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateSettingCompleted(object state) {
            if ((this.UpdateSettingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSettingCompleted(this, new UpdateSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSettingAsync(byte[] token, string key, string value) {
            this.UpdateSettingAsync(token, key, value, null);
        }
        
        public void UpdateSettingAsync(byte[] token, string key, string value, object userState) {
            if ((this.onBeginUpdateSettingDelegate == null)) {
                this.onBeginUpdateSettingDelegate = new BeginOperationDelegate(this.OnBeginUpdateSetting);
            }
            if ((this.onEndUpdateSettingDelegate == null)) {
                this.onEndUpdateSettingDelegate = new EndOperationDelegate(this.OnEndUpdateSetting);
            }
            if ((this.onUpdateSettingCompletedDelegate == null)) {
                this.onUpdateSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSettingCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateSettingDelegate, new object[] {
                        token,
                        key,
                        value}, this.onEndUpdateSettingDelegate, this.onUpdateSettingCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginUpdateWizardData(byte[] token, string key, byte[] value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateWizardData(token, key, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndUpdateWizardData(System.IAsyncResult result) {
            return base.Channel.EndUpdateWizardData(result);
        }
        
        private System.IAsyncResult OnBeginUpdateWizardData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string key = ((string)(inValues[1]));
            byte[] value = ((byte[])(inValues[2]));
            return ((GeneralService)(this)).BeginUpdateWizardData(token, key, value, callback, asyncState);
        }
        
        private object[] OnEndUpdateWizardData(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndUpdateWizardData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateWizardDataCompleted(object state) {
            if ((this.UpdateWizardDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateWizardDataCompleted(this, new UpdateWizardDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateWizardDataAsync(byte[] token, string key, byte[] value) {
            this.UpdateWizardDataAsync(token, key, value, null);
        }
        
        public void UpdateWizardDataAsync(byte[] token, string key, byte[] value, object userState) {
            if ((this.onBeginUpdateWizardDataDelegate == null)) {
                this.onBeginUpdateWizardDataDelegate = new BeginOperationDelegate(this.OnBeginUpdateWizardData);
            }
            if ((this.onEndUpdateWizardDataDelegate == null)) {
                this.onEndUpdateWizardDataDelegate = new EndOperationDelegate(this.OnEndUpdateWizardData);
            }
            if ((this.onUpdateWizardDataCompletedDelegate == null)) {
                this.onUpdateWizardDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateWizardDataCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateWizardDataDelegate, new object[] {
                        token,
                        key,
                        value}, this.onEndUpdateWizardDataDelegate, this.onUpdateWizardDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginUpdateSettings(byte[] token, Dictionary<string, string> values, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSettings(token, values, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndUpdateSettings(System.IAsyncResult result) {
            return base.Channel.EndUpdateSettings(result);
        }
        
        private System.IAsyncResult OnBeginUpdateSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Dictionary<string, string> values = ((Dictionary<string, string>)(inValues[1]));
            return ((GeneralService)(this)).BeginUpdateSettings(token, values, callback, asyncState);
        }
        
        private object[] OnEndUpdateSettings(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndUpdateSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateSettingsCompleted(object state) {
            if ((this.UpdateSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSettingsCompleted(this, new UpdateSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSettingsAsync(byte[] token, Dictionary<string, string> values) {
            this.UpdateSettingsAsync(token, values, null);
        }
        
        public void UpdateSettingsAsync(byte[] token, Dictionary<string, string> values, object userState) {
            if ((this.onBeginUpdateSettingsDelegate == null)) {
                this.onBeginUpdateSettingsDelegate = new BeginOperationDelegate(this.OnBeginUpdateSettings);
            }
            if ((this.onEndUpdateSettingsDelegate == null)) {
                this.onEndUpdateSettingsDelegate = new EndOperationDelegate(this.OnEndUpdateSettings);
            }
            if ((this.onUpdateSettingsCompletedDelegate == null)) {
                this.onUpdateSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateSettingsDelegate, new object[] {
                        token,
                        values}, this.onEndUpdateSettingsDelegate, this.onUpdateSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginResetSettings(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetSettings(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndResetSettings(System.IAsyncResult result) {
            return base.Channel.EndResetSettings(result);
        }
        
        private System.IAsyncResult OnBeginResetSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginResetSettings(token, callback, asyncState);
        }
        
        private object[] OnEndResetSettings(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndResetSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetSettingsCompleted(object state) {
            if ((this.ResetSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetSettingsCompleted(this, new ResetSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetSettingsAsync(byte[] token) {
            this.ResetSettingsAsync(token, null);
        }
        
        public void ResetSettingsAsync(byte[] token, object userState) {
            if ((this.onBeginResetSettingsDelegate == null)) {
                this.onBeginResetSettingsDelegate = new BeginOperationDelegate(this.OnBeginResetSettings);
            }
            if ((this.onEndResetSettingsDelegate == null)) {
                this.onEndResetSettingsDelegate = new EndOperationDelegate(this.OnEndResetSettings);
            }
            if ((this.onResetSettingsCompletedDelegate == null)) {
                this.onResetSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginResetSettingsDelegate, new object[] {
                        token}, this.onEndResetSettingsDelegate, this.onResetSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginResetSetting(byte[] token, string key, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetSetting(token, key, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndResetSetting(System.IAsyncResult result) {
            return base.Channel.EndResetSetting(result);
        }
        
        private System.IAsyncResult OnBeginResetSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string key = ((string)(inValues[1]));
            return ((GeneralService)(this)).BeginResetSetting(token, key, callback, asyncState);
        }
        
        private object[] OnEndResetSetting(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndResetSetting(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetSettingCompleted(object state) {
            if ((this.ResetSettingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetSettingCompleted(this, new ResetSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetSettingAsync(byte[] token, string key) {
            this.ResetSettingAsync(token, key, null);
        }
        
        public void ResetSettingAsync(byte[] token, string key, object userState) {
            if ((this.onBeginResetSettingDelegate == null)) {
                this.onBeginResetSettingDelegate = new BeginOperationDelegate(this.OnBeginResetSetting);
            }
            if ((this.onEndResetSettingDelegate == null)) {
                this.onEndResetSettingDelegate = new EndOperationDelegate(this.OnEndResetSetting);
            }
            if ((this.onResetSettingCompletedDelegate == null)) {
                this.onResetSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetSettingCompleted);
            }
            base.InvokeAsync(this.onBeginResetSettingDelegate, new object[] {
                        token,
                        key}, this.onEndResetSettingDelegate, this.onResetSettingCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginCheckSystemDate(System.DateTime datetime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckSystemDate(datetime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Nullable<System.DateTime> GeneralService.EndCheckSystemDate(System.IAsyncResult result) {
            return base.Channel.EndCheckSystemDate(result);
        }
        
        private System.IAsyncResult OnBeginCheckSystemDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime datetime = ((System.DateTime)(inValues[0]));
            return ((GeneralService)(this)).BeginCheckSystemDate(datetime, callback, asyncState);
        }
        
        private object[] OnEndCheckSystemDate(System.IAsyncResult result) {
            System.Nullable<System.DateTime> retVal = ((GeneralService)(this)).EndCheckSystemDate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckSystemDateCompleted(object state) {
            if ((this.CheckSystemDateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckSystemDateCompleted(this, new CheckSystemDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckSystemDateAsync(System.DateTime datetime) {
            this.CheckSystemDateAsync(datetime, null);
        }
        
        public void CheckSystemDateAsync(System.DateTime datetime, object userState) {
            if ((this.onBeginCheckSystemDateDelegate == null)) {
                this.onBeginCheckSystemDateDelegate = new BeginOperationDelegate(this.OnBeginCheckSystemDate);
            }
            if ((this.onEndCheckSystemDateDelegate == null)) {
                this.onEndCheckSystemDateDelegate = new EndOperationDelegate(this.OnEndCheckSystemDate);
            }
            if ((this.onCheckSystemDateCompletedDelegate == null)) {
                this.onCheckSystemDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckSystemDateCompleted);
            }
            base.InvokeAsync(this.onBeginCheckSystemDateDelegate, new object[] {
                        datetime}, this.onEndCheckSystemDateDelegate, this.onCheckSystemDateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetDefaultLaws(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDefaultLaws(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<Law> GeneralService.EndGetDefaultLaws(System.IAsyncResult result) {
            return base.Channel.EndGetDefaultLaws(result);
        }
        
        private System.IAsyncResult OnBeginGetDefaultLaws(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetDefaultLaws(token, callback, asyncState);
        }
        
        private object[] OnEndGetDefaultLaws(System.IAsyncResult result) {
            ObservableCollection<Law> retVal = ((GeneralService)(this)).EndGetDefaultLaws(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDefaultLawsCompleted(object state) {
            if ((this.GetDefaultLawsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDefaultLawsCompleted(this, new GetDefaultLawsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDefaultLawsAsync(byte[] token) {
            this.GetDefaultLawsAsync(token, null);
        }
        
        public void GetDefaultLawsAsync(byte[] token, object userState) {
            if ((this.onBeginGetDefaultLawsDelegate == null)) {
                this.onBeginGetDefaultLawsDelegate = new BeginOperationDelegate(this.OnBeginGetDefaultLaws);
            }
            if ((this.onEndGetDefaultLawsDelegate == null)) {
                this.onEndGetDefaultLawsDelegate = new EndOperationDelegate(this.OnEndGetDefaultLaws);
            }
            if ((this.onGetDefaultLawsCompletedDelegate == null)) {
                this.onGetDefaultLawsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDefaultLawsCompleted);
            }
            base.InvokeAsync(this.onBeginGetDefaultLawsDelegate, new object[] {
                        token}, this.onEndGetDefaultLawsDelegate, this.onGetDefaultLawsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetLawUnitTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLawUnitTypes(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<LawUnitType> GeneralService.EndGetLawUnitTypes(System.IAsyncResult result) {
            return base.Channel.EndGetLawUnitTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetLawUnitTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetLawUnitTypes(token, callback, asyncState);
        }
        
        private object[] OnEndGetLawUnitTypes(System.IAsyncResult result) {
            ObservableCollection<LawUnitType> retVal = ((GeneralService)(this)).EndGetLawUnitTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLawUnitTypesCompleted(object state) {
            if ((this.GetLawUnitTypesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLawUnitTypesCompleted(this, new GetLawUnitTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLawUnitTypesAsync(byte[] token) {
            this.GetLawUnitTypesAsync(token, null);
        }
        
        public void GetLawUnitTypesAsync(byte[] token, object userState) {
            if ((this.onBeginGetLawUnitTypesDelegate == null)) {
                this.onBeginGetLawUnitTypesDelegate = new BeginOperationDelegate(this.OnBeginGetLawUnitTypes);
            }
            if ((this.onEndGetLawUnitTypesDelegate == null)) {
                this.onEndGetLawUnitTypesDelegate = new EndOperationDelegate(this.OnEndGetLawUnitTypes);
            }
            if ((this.onGetLawUnitTypesCompletedDelegate == null)) {
                this.onGetLawUnitTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLawUnitTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetLawUnitTypesDelegate, new object[] {
                        token}, this.onEndGetLawUnitTypesDelegate, this.onGetLawUnitTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditLaws(byte[] token, ObservableCollection<LawValue> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditLaws(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditLaws(System.IAsyncResult result) {
            return base.Channel.EndEditLaws(result);
        }
        
        private System.IAsyncResult OnBeginEditLaws(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<LawValue> laws = ((ObservableCollection<LawValue>)(inValues[1]));
            return ((GeneralService)(this)).BeginEditLaws(token, laws, callback, asyncState);
        }
        
        private object[] OnEndEditLaws(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditLaws(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditLawsCompleted(object state) {
            if ((this.EditLawsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditLawsCompleted(this, new EditLawsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditLawsAsync(byte[] token, ObservableCollection<LawValue> laws) {
            this.EditLawsAsync(token, laws, null);
        }
        
        public void EditLawsAsync(byte[] token, ObservableCollection<LawValue> laws, object userState) {
            if ((this.onBeginEditLawsDelegate == null)) {
                this.onBeginEditLawsDelegate = new BeginOperationDelegate(this.OnBeginEditLaws);
            }
            if ((this.onEndEditLawsDelegate == null)) {
                this.onEndEditLawsDelegate = new EndOperationDelegate(this.OnEndEditLaws);
            }
            if ((this.onEditLawsCompletedDelegate == null)) {
                this.onEditLawsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditLawsCompleted);
            }
            base.InvokeAsync(this.onBeginEditLawsDelegate, new object[] {
                        token,
                        laws}, this.onEndEditLawsDelegate, this.onEditLawsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVacationLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddVacationLaw(System.IAsyncResult result) {
            return base.Channel.EndAddVacationLaw(result);
        }
        
        private System.IAsyncResult OnBeginAddVacationLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginAddVacationLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndAddVacationLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddVacationLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddVacationLawCompleted(object state) {
            if ((this.AddVacationLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddVacationLawCompleted(this, new AddVacationLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVacationLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.AddVacationLawAsync(token, laws, null);
        }
        
        public void AddVacationLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginAddVacationLawDelegate == null)) {
                this.onBeginAddVacationLawDelegate = new BeginOperationDelegate(this.OnBeginAddVacationLaw);
            }
            if ((this.onEndAddVacationLawDelegate == null)) {
                this.onEndAddVacationLawDelegate = new EndOperationDelegate(this.OnEndAddVacationLaw);
            }
            if ((this.onAddVacationLawCompletedDelegate == null)) {
                this.onAddVacationLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVacationLawCompleted);
            }
            base.InvokeAsync(this.onBeginAddVacationLawDelegate, new object[] {
                        token,
                        laws}, this.onEndAddVacationLawDelegate, this.onAddVacationLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditVacationLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditVacationLaw(System.IAsyncResult result) {
            return base.Channel.EndEditVacationLaw(result);
        }
        
        private System.IAsyncResult OnBeginEditVacationLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginEditVacationLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndEditVacationLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditVacationLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditVacationLawCompleted(object state) {
            if ((this.EditVacationLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditVacationLawCompleted(this, new EditVacationLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditVacationLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.EditVacationLawAsync(token, laws, null);
        }
        
        public void EditVacationLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginEditVacationLawDelegate == null)) {
                this.onBeginEditVacationLawDelegate = new BeginOperationDelegate(this.OnBeginEditVacationLaw);
            }
            if ((this.onEndEditVacationLawDelegate == null)) {
                this.onEndEditVacationLawDelegate = new EndOperationDelegate(this.OnEndEditVacationLaw);
            }
            if ((this.onEditVacationLawCompletedDelegate == null)) {
                this.onEditVacationLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditVacationLawCompleted);
            }
            base.InvokeAsync(this.onBeginEditVacationLawDelegate, new object[] {
                        token,
                        laws}, this.onEndEditVacationLawDelegate, this.onEditVacationLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVacationLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveVacationLaw(System.IAsyncResult result) {
            return base.Channel.EndRemoveVacationLaw(result);
        }
        
        private System.IAsyncResult OnBeginRemoveVacationLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveVacationLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndRemoveVacationLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveVacationLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveVacationLawCompleted(object state) {
            if ((this.RemoveVacationLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveVacationLawCompleted(this, new RemoveVacationLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveVacationLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.RemoveVacationLawAsync(token, laws, null);
        }
        
        public void RemoveVacationLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginRemoveVacationLawDelegate == null)) {
                this.onBeginRemoveVacationLawDelegate = new BeginOperationDelegate(this.OnBeginRemoveVacationLaw);
            }
            if ((this.onEndRemoveVacationLawDelegate == null)) {
                this.onEndRemoveVacationLawDelegate = new EndOperationDelegate(this.OnEndRemoveVacationLaw);
            }
            if ((this.onRemoveVacationLawCompletedDelegate == null)) {
                this.onRemoveVacationLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVacationLawCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveVacationLawDelegate, new object[] {
                        token,
                        laws}, this.onEndRemoveVacationLawDelegate, this.onRemoveVacationLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddMissionLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddMissionLaw(System.IAsyncResult result) {
            return base.Channel.EndAddMissionLaw(result);
        }
        
        private System.IAsyncResult OnBeginAddMissionLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginAddMissionLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndAddMissionLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddMissionLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddMissionLawCompleted(object state) {
            if ((this.AddMissionLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddMissionLawCompleted(this, new AddMissionLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddMissionLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.AddMissionLawAsync(token, laws, null);
        }
        
        public void AddMissionLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginAddMissionLawDelegate == null)) {
                this.onBeginAddMissionLawDelegate = new BeginOperationDelegate(this.OnBeginAddMissionLaw);
            }
            if ((this.onEndAddMissionLawDelegate == null)) {
                this.onEndAddMissionLawDelegate = new EndOperationDelegate(this.OnEndAddMissionLaw);
            }
            if ((this.onAddMissionLawCompletedDelegate == null)) {
                this.onAddMissionLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMissionLawCompleted);
            }
            base.InvokeAsync(this.onBeginAddMissionLawDelegate, new object[] {
                        token,
                        laws}, this.onEndAddMissionLawDelegate, this.onAddMissionLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditMissionLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditMissionLaw(System.IAsyncResult result) {
            return base.Channel.EndEditMissionLaw(result);
        }
        
        private System.IAsyncResult OnBeginEditMissionLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginEditMissionLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndEditMissionLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditMissionLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditMissionLawCompleted(object state) {
            if ((this.EditMissionLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditMissionLawCompleted(this, new EditMissionLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditMissionLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.EditMissionLawAsync(token, laws, null);
        }
        
        public void EditMissionLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginEditMissionLawDelegate == null)) {
                this.onBeginEditMissionLawDelegate = new BeginOperationDelegate(this.OnBeginEditMissionLaw);
            }
            if ((this.onEndEditMissionLawDelegate == null)) {
                this.onEndEditMissionLawDelegate = new EndOperationDelegate(this.OnEndEditMissionLaw);
            }
            if ((this.onEditMissionLawCompletedDelegate == null)) {
                this.onEditMissionLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditMissionLawCompleted);
            }
            base.InvokeAsync(this.onBeginEditMissionLawDelegate, new object[] {
                        token,
                        laws}, this.onEndEditMissionLawDelegate, this.onEditMissionLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveMissionLaw(token, laws, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveMissionLaw(System.IAsyncResult result) {
            return base.Channel.EndRemoveMissionLaw(result);
        }
        
        private System.IAsyncResult OnBeginRemoveMissionLaw(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            ObservableCollection<Law> laws = ((ObservableCollection<Law>)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveMissionLaw(token, laws, callback, asyncState);
        }
        
        private object[] OnEndRemoveMissionLaw(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveMissionLaw(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveMissionLawCompleted(object state) {
            if ((this.RemoveMissionLawCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveMissionLawCompleted(this, new RemoveMissionLawCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveMissionLawAsync(byte[] token, ObservableCollection<Law> laws) {
            this.RemoveMissionLawAsync(token, laws, null);
        }
        
        public void RemoveMissionLawAsync(byte[] token, ObservableCollection<Law> laws, object userState) {
            if ((this.onBeginRemoveMissionLawDelegate == null)) {
                this.onBeginRemoveMissionLawDelegate = new BeginOperationDelegate(this.OnBeginRemoveMissionLaw);
            }
            if ((this.onEndRemoveMissionLawDelegate == null)) {
                this.onEndRemoveMissionLawDelegate = new EndOperationDelegate(this.OnEndRemoveMissionLaw);
            }
            if ((this.onRemoveMissionLawCompletedDelegate == null)) {
                this.onRemoveMissionLawCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMissionLawCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveMissionLawDelegate, new object[] {
                        token,
                        laws}, this.onEndRemoveMissionLawDelegate, this.onRemoveMissionLawCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetEmloymentTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmloymentTypes(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<EmploymentType> GeneralService.EndGetEmloymentTypes(System.IAsyncResult result) {
            return base.Channel.EndGetEmloymentTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetEmloymentTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetEmloymentTypes(token, callback, asyncState);
        }
        
        private object[] OnEndGetEmloymentTypes(System.IAsyncResult result) {
            ObservableCollection<EmploymentType> retVal = ((GeneralService)(this)).EndGetEmloymentTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmloymentTypesCompleted(object state) {
            if ((this.GetEmloymentTypesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetEmloymentTypesCompleted(this, new GetEmloymentTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmloymentTypesAsync(byte[] token) {
            this.GetEmloymentTypesAsync(token, null);
        }
        
        public void GetEmloymentTypesAsync(byte[] token, object userState) {
            if ((this.onBeginGetEmloymentTypesDelegate == null)) {
                this.onBeginGetEmloymentTypesDelegate = new BeginOperationDelegate(this.OnBeginGetEmloymentTypes);
            }
            if ((this.onEndGetEmloymentTypesDelegate == null)) {
                this.onEndGetEmloymentTypesDelegate = new EndOperationDelegate(this.OnEndGetEmloymentTypes);
            }
            if ((this.onGetEmloymentTypesCompletedDelegate == null)) {
                this.onGetEmloymentTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmloymentTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmloymentTypesDelegate, new object[] {
                        token}, this.onEndGetEmloymentTypesDelegate, this.onGetEmloymentTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetEmploymentTypesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmploymentTypesUsedCount(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<EmploymentTypeUsedCount> GeneralService.EndGetEmploymentTypesUsedCount(System.IAsyncResult result) {
            return base.Channel.EndGetEmploymentTypesUsedCount(result);
        }
        
        private System.IAsyncResult OnBeginGetEmploymentTypesUsedCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetEmploymentTypesUsedCount(token, callback, asyncState);
        }
        
        private object[] OnEndGetEmploymentTypesUsedCount(System.IAsyncResult result) {
            ObservableCollection<EmploymentTypeUsedCount> retVal = ((GeneralService)(this)).EndGetEmploymentTypesUsedCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmploymentTypesUsedCountCompleted(object state) {
            if ((this.GetEmploymentTypesUsedCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetEmploymentTypesUsedCountCompleted(this, new GetEmploymentTypesUsedCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmploymentTypesUsedCountAsync(byte[] token) {
            this.GetEmploymentTypesUsedCountAsync(token, null);
        }
        
        public void GetEmploymentTypesUsedCountAsync(byte[] token, object userState) {
            if ((this.onBeginGetEmploymentTypesUsedCountDelegate == null)) {
                this.onBeginGetEmploymentTypesUsedCountDelegate = new BeginOperationDelegate(this.OnBeginGetEmploymentTypesUsedCount);
            }
            if ((this.onEndGetEmploymentTypesUsedCountDelegate == null)) {
                this.onEndGetEmploymentTypesUsedCountDelegate = new EndOperationDelegate(this.OnEndGetEmploymentTypesUsedCount);
            }
            if ((this.onGetEmploymentTypesUsedCountCompletedDelegate == null)) {
                this.onGetEmploymentTypesUsedCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmploymentTypesUsedCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmploymentTypesUsedCountDelegate, new object[] {
                        token}, this.onEndGetEmploymentTypesUsedCountDelegate, this.onGetEmploymentTypesUsedCountCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddEmploymentType(byte[] token, string employmentTypeName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddEmploymentType(token, employmentTypeName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddEmploymentType(System.IAsyncResult result) {
            return base.Channel.EndAddEmploymentType(result);
        }
        
        private System.IAsyncResult OnBeginAddEmploymentType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            string employmentTypeName = ((string)(inValues[1]));
            return ((GeneralService)(this)).BeginAddEmploymentType(token, employmentTypeName, callback, asyncState);
        }
        
        private object[] OnEndAddEmploymentType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddEmploymentType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddEmploymentTypeCompleted(object state) {
            if ((this.AddEmploymentTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddEmploymentTypeCompleted(this, new AddEmploymentTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddEmploymentTypeAsync(byte[] token, string employmentTypeName) {
            this.AddEmploymentTypeAsync(token, employmentTypeName, null);
        }
        
        public void AddEmploymentTypeAsync(byte[] token, string employmentTypeName, object userState) {
            if ((this.onBeginAddEmploymentTypeDelegate == null)) {
                this.onBeginAddEmploymentTypeDelegate = new BeginOperationDelegate(this.OnBeginAddEmploymentType);
            }
            if ((this.onEndAddEmploymentTypeDelegate == null)) {
                this.onEndAddEmploymentTypeDelegate = new EndOperationDelegate(this.OnEndAddEmploymentType);
            }
            if ((this.onAddEmploymentTypeCompletedDelegate == null)) {
                this.onAddEmploymentTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddEmploymentTypeCompleted);
            }
            base.InvokeAsync(this.onBeginAddEmploymentTypeDelegate, new object[] {
                        token,
                        employmentTypeName}, this.onEndAddEmploymentTypeDelegate, this.onAddEmploymentTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditEmploymentType(byte[] token, EmploymentType employmentType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditEmploymentType(token, employmentType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditEmploymentType(System.IAsyncResult result) {
            return base.Channel.EndEditEmploymentType(result);
        }
        
        private System.IAsyncResult OnBeginEditEmploymentType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            EmploymentType employmentType = ((EmploymentType)(inValues[1]));
            return ((GeneralService)(this)).BeginEditEmploymentType(token, employmentType, callback, asyncState);
        }
        
        private object[] OnEndEditEmploymentType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditEmploymentType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditEmploymentTypeCompleted(object state) {
            if ((this.EditEmploymentTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditEmploymentTypeCompleted(this, new EditEmploymentTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditEmploymentTypeAsync(byte[] token, EmploymentType employmentType) {
            this.EditEmploymentTypeAsync(token, employmentType, null);
        }
        
        public void EditEmploymentTypeAsync(byte[] token, EmploymentType employmentType, object userState) {
            if ((this.onBeginEditEmploymentTypeDelegate == null)) {
                this.onBeginEditEmploymentTypeDelegate = new BeginOperationDelegate(this.OnBeginEditEmploymentType);
            }
            if ((this.onEndEditEmploymentTypeDelegate == null)) {
                this.onEndEditEmploymentTypeDelegate = new EndOperationDelegate(this.OnEndEditEmploymentType);
            }
            if ((this.onEditEmploymentTypeCompletedDelegate == null)) {
                this.onEditEmploymentTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditEmploymentTypeCompleted);
            }
            base.InvokeAsync(this.onBeginEditEmploymentTypeDelegate, new object[] {
                        token,
                        employmentType}, this.onEndEditEmploymentTypeDelegate, this.onEditEmploymentTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveEmploymentType(byte[] token, byte employmentTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveEmploymentType(token, employmentTypeID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveEmploymentType(System.IAsyncResult result) {
            return base.Channel.EndRemoveEmploymentType(result);
        }
        
        private System.IAsyncResult OnBeginRemoveEmploymentType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte employmentTypeID = ((byte)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveEmploymentType(token, employmentTypeID, callback, asyncState);
        }
        
        private object[] OnEndRemoveEmploymentType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveEmploymentType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveEmploymentTypeCompleted(object state) {
            if ((this.RemoveEmploymentTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveEmploymentTypeCompleted(this, new RemoveEmploymentTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveEmploymentTypeAsync(byte[] token, byte employmentTypeID) {
            this.RemoveEmploymentTypeAsync(token, employmentTypeID, null);
        }
        
        public void RemoveEmploymentTypeAsync(byte[] token, byte employmentTypeID, object userState) {
            if ((this.onBeginRemoveEmploymentTypeDelegate == null)) {
                this.onBeginRemoveEmploymentTypeDelegate = new BeginOperationDelegate(this.OnBeginRemoveEmploymentType);
            }
            if ((this.onEndRemoveEmploymentTypeDelegate == null)) {
                this.onEndRemoveEmploymentTypeDelegate = new EndOperationDelegate(this.OnEndRemoveEmploymentType);
            }
            if ((this.onRemoveEmploymentTypeCompletedDelegate == null)) {
                this.onRemoveEmploymentTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveEmploymentTypeCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveEmploymentTypeDelegate, new object[] {
                        token,
                        employmentTypeID}, this.onEndRemoveEmploymentTypeDelegate, this.onRemoveEmploymentTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetHolidayTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHolidayTypes(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<HolidayType> GeneralService.EndGetHolidayTypes(System.IAsyncResult result) {
            return base.Channel.EndGetHolidayTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetHolidayTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetHolidayTypes(token, callback, asyncState);
        }
        
        private object[] OnEndGetHolidayTypes(System.IAsyncResult result) {
            ObservableCollection<HolidayType> retVal = ((GeneralService)(this)).EndGetHolidayTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHolidayTypesCompleted(object state) {
            if ((this.GetHolidayTypesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetHolidayTypesCompleted(this, new GetHolidayTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHolidayTypesAsync(byte[] token) {
            this.GetHolidayTypesAsync(token, null);
        }
        
        public void GetHolidayTypesAsync(byte[] token, object userState) {
            if ((this.onBeginGetHolidayTypesDelegate == null)) {
                this.onBeginGetHolidayTypesDelegate = new BeginOperationDelegate(this.OnBeginGetHolidayTypes);
            }
            if ((this.onEndGetHolidayTypesDelegate == null)) {
                this.onEndGetHolidayTypesDelegate = new EndOperationDelegate(this.OnEndGetHolidayTypes);
            }
            if ((this.onGetHolidayTypesCompletedDelegate == null)) {
                this.onGetHolidayTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHolidayTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetHolidayTypesDelegate, new object[] {
                        token}, this.onEndGetHolidayTypesDelegate, this.onGetHolidayTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddHolidayType(byte[] token, HolidayType holidayType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddHolidayType(token, holidayType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddHolidayType(System.IAsyncResult result) {
            return base.Channel.EndAddHolidayType(result);
        }
        
        private System.IAsyncResult OnBeginAddHolidayType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            HolidayType holidayType = ((HolidayType)(inValues[1]));
            return ((GeneralService)(this)).BeginAddHolidayType(token, holidayType, callback, asyncState);
        }
        
        private object[] OnEndAddHolidayType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddHolidayType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddHolidayTypeCompleted(object state) {
            if ((this.AddHolidayTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddHolidayTypeCompleted(this, new AddHolidayTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddHolidayTypeAsync(byte[] token, HolidayType holidayType) {
            this.AddHolidayTypeAsync(token, holidayType, null);
        }
        
        public void AddHolidayTypeAsync(byte[] token, HolidayType holidayType, object userState) {
            if ((this.onBeginAddHolidayTypeDelegate == null)) {
                this.onBeginAddHolidayTypeDelegate = new BeginOperationDelegate(this.OnBeginAddHolidayType);
            }
            if ((this.onEndAddHolidayTypeDelegate == null)) {
                this.onEndAddHolidayTypeDelegate = new EndOperationDelegate(this.OnEndAddHolidayType);
            }
            if ((this.onAddHolidayTypeCompletedDelegate == null)) {
                this.onAddHolidayTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddHolidayTypeCompleted);
            }
            base.InvokeAsync(this.onBeginAddHolidayTypeDelegate, new object[] {
                        token,
                        holidayType}, this.onEndAddHolidayTypeDelegate, this.onAddHolidayTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditHolidayType(byte[] token, HolidayType holidayType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditHolidayType(token, holidayType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditHolidayType(System.IAsyncResult result) {
            return base.Channel.EndEditHolidayType(result);
        }
        
        private System.IAsyncResult OnBeginEditHolidayType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            HolidayType holidayType = ((HolidayType)(inValues[1]));
            return ((GeneralService)(this)).BeginEditHolidayType(token, holidayType, callback, asyncState);
        }
        
        private object[] OnEndEditHolidayType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditHolidayType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditHolidayTypeCompleted(object state) {
            if ((this.EditHolidayTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditHolidayTypeCompleted(this, new EditHolidayTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditHolidayTypeAsync(byte[] token, HolidayType holidayType) {
            this.EditHolidayTypeAsync(token, holidayType, null);
        }
        
        public void EditHolidayTypeAsync(byte[] token, HolidayType holidayType, object userState) {
            if ((this.onBeginEditHolidayTypeDelegate == null)) {
                this.onBeginEditHolidayTypeDelegate = new BeginOperationDelegate(this.OnBeginEditHolidayType);
            }
            if ((this.onEndEditHolidayTypeDelegate == null)) {
                this.onEndEditHolidayTypeDelegate = new EndOperationDelegate(this.OnEndEditHolidayType);
            }
            if ((this.onEditHolidayTypeCompletedDelegate == null)) {
                this.onEditHolidayTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditHolidayTypeCompleted);
            }
            base.InvokeAsync(this.onBeginEditHolidayTypeDelegate, new object[] {
                        token,
                        holidayType}, this.onEndEditHolidayTypeDelegate, this.onEditHolidayTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveHolidayType(byte[] token, byte holidayTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveHolidayType(token, holidayTypeID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveHolidayType(System.IAsyncResult result) {
            return base.Channel.EndRemoveHolidayType(result);
        }
        
        private System.IAsyncResult OnBeginRemoveHolidayType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte holidayTypeID = ((byte)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveHolidayType(token, holidayTypeID, callback, asyncState);
        }
        
        private object[] OnEndRemoveHolidayType(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveHolidayType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveHolidayTypeCompleted(object state) {
            if ((this.RemoveHolidayTypeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveHolidayTypeCompleted(this, new RemoveHolidayTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveHolidayTypeAsync(byte[] token, byte holidayTypeID) {
            this.RemoveHolidayTypeAsync(token, holidayTypeID, null);
        }
        
        public void RemoveHolidayTypeAsync(byte[] token, byte holidayTypeID, object userState) {
            if ((this.onBeginRemoveHolidayTypeDelegate == null)) {
                this.onBeginRemoveHolidayTypeDelegate = new BeginOperationDelegate(this.OnBeginRemoveHolidayType);
            }
            if ((this.onEndRemoveHolidayTypeDelegate == null)) {
                this.onEndRemoveHolidayTypeDelegate = new EndOperationDelegate(this.OnEndRemoveHolidayType);
            }
            if ((this.onRemoveHolidayTypeCompletedDelegate == null)) {
                this.onRemoveHolidayTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveHolidayTypeCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveHolidayTypeDelegate, new object[] {
                        token,
                        holidayTypeID}, this.onEndRemoveHolidayTypeDelegate, this.onRemoveHolidayTypeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetCitiesByProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCitiesByProvince(token, provinceID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<City> GeneralService.EndGetCitiesByProvince(System.IAsyncResult result) {
            return base.Channel.EndGetCitiesByProvince(result);
        }
        
        private System.IAsyncResult OnBeginGetCitiesByProvince(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int provinceID = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginGetCitiesByProvince(token, provinceID, callback, asyncState);
        }
        
        private object[] OnEndGetCitiesByProvince(System.IAsyncResult result) {
            ObservableCollection<City> retVal = ((GeneralService)(this)).EndGetCitiesByProvince(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCitiesByProvinceCompleted(object state) {
            if ((this.GetCitiesByProvinceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCitiesByProvinceCompleted(this, new GetCitiesByProvinceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCitiesByProvinceAsync(byte[] token, int provinceID) {
            this.GetCitiesByProvinceAsync(token, provinceID, null);
        }
        
        public void GetCitiesByProvinceAsync(byte[] token, int provinceID, object userState) {
            if ((this.onBeginGetCitiesByProvinceDelegate == null)) {
                this.onBeginGetCitiesByProvinceDelegate = new BeginOperationDelegate(this.OnBeginGetCitiesByProvince);
            }
            if ((this.onEndGetCitiesByProvinceDelegate == null)) {
                this.onEndGetCitiesByProvinceDelegate = new EndOperationDelegate(this.OnEndGetCitiesByProvince);
            }
            if ((this.onGetCitiesByProvinceCompletedDelegate == null)) {
                this.onGetCitiesByProvinceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCitiesByProvinceCompleted);
            }
            base.InvokeAsync(this.onBeginGetCitiesByProvinceDelegate, new object[] {
                        token,
                        provinceID}, this.onEndGetCitiesByProvinceDelegate, this.onGetCitiesByProvinceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddCity(byte[] token, City city, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCity(token, city, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddCity(System.IAsyncResult result) {
            return base.Channel.EndAddCity(result);
        }
        
        private System.IAsyncResult OnBeginAddCity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            City city = ((City)(inValues[1]));
            return ((GeneralService)(this)).BeginAddCity(token, city, callback, asyncState);
        }
        
        private object[] OnEndAddCity(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddCity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddCityCompleted(object state) {
            if ((this.AddCityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddCityCompleted(this, new AddCityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddCityAsync(byte[] token, City city) {
            this.AddCityAsync(token, city, null);
        }
        
        public void AddCityAsync(byte[] token, City city, object userState) {
            if ((this.onBeginAddCityDelegate == null)) {
                this.onBeginAddCityDelegate = new BeginOperationDelegate(this.OnBeginAddCity);
            }
            if ((this.onEndAddCityDelegate == null)) {
                this.onEndAddCityDelegate = new EndOperationDelegate(this.OnEndAddCity);
            }
            if ((this.onAddCityCompletedDelegate == null)) {
                this.onAddCityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddCityCompleted);
            }
            base.InvokeAsync(this.onBeginAddCityDelegate, new object[] {
                        token,
                        city}, this.onEndAddCityDelegate, this.onAddCityCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditCity(byte[] token, City city, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditCity(token, city, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditCity(System.IAsyncResult result) {
            return base.Channel.EndEditCity(result);
        }
        
        private System.IAsyncResult OnBeginEditCity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            City city = ((City)(inValues[1]));
            return ((GeneralService)(this)).BeginEditCity(token, city, callback, asyncState);
        }
        
        private object[] OnEndEditCity(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditCity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditCityCompleted(object state) {
            if ((this.EditCityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditCityCompleted(this, new EditCityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditCityAsync(byte[] token, City city) {
            this.EditCityAsync(token, city, null);
        }
        
        public void EditCityAsync(byte[] token, City city, object userState) {
            if ((this.onBeginEditCityDelegate == null)) {
                this.onBeginEditCityDelegate = new BeginOperationDelegate(this.OnBeginEditCity);
            }
            if ((this.onEndEditCityDelegate == null)) {
                this.onEndEditCityDelegate = new EndOperationDelegate(this.OnEndEditCity);
            }
            if ((this.onEditCityCompletedDelegate == null)) {
                this.onEditCityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditCityCompleted);
            }
            base.InvokeAsync(this.onBeginEditCityDelegate, new object[] {
                        token,
                        city}, this.onEndEditCityDelegate, this.onEditCityCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveCity(byte[] token, int cityID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveCity(token, cityID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveCity(System.IAsyncResult result) {
            return base.Channel.EndRemoveCity(result);
        }
        
        private System.IAsyncResult OnBeginRemoveCity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int cityID = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveCity(token, cityID, callback, asyncState);
        }
        
        private object[] OnEndRemoveCity(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveCity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveCityCompleted(object state) {
            if ((this.RemoveCityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveCityCompleted(this, new RemoveCityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveCityAsync(byte[] token, int cityID) {
            this.RemoveCityAsync(token, cityID, null);
        }
        
        public void RemoveCityAsync(byte[] token, int cityID, object userState) {
            if ((this.onBeginRemoveCityDelegate == null)) {
                this.onBeginRemoveCityDelegate = new BeginOperationDelegate(this.OnBeginRemoveCity);
            }
            if ((this.onEndRemoveCityDelegate == null)) {
                this.onEndRemoveCityDelegate = new EndOperationDelegate(this.OnEndRemoveCity);
            }
            if ((this.onRemoveCityCompletedDelegate == null)) {
                this.onRemoveCityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveCityCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveCityDelegate, new object[] {
                        token,
                        cityID}, this.onEndRemoveCityDelegate, this.onRemoveCityCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetProvincesByCountryID(byte[] token, byte countryID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProvincesByCountryID(token, countryID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<Province> GeneralService.EndGetProvincesByCountryID(System.IAsyncResult result) {
            return base.Channel.EndGetProvincesByCountryID(result);
        }
        
        private System.IAsyncResult OnBeginGetProvincesByCountryID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            byte countryID = ((byte)(inValues[1]));
            return ((GeneralService)(this)).BeginGetProvincesByCountryID(token, countryID, callback, asyncState);
        }
        
        private object[] OnEndGetProvincesByCountryID(System.IAsyncResult result) {
            ObservableCollection<Province> retVal = ((GeneralService)(this)).EndGetProvincesByCountryID(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProvincesByCountryIDCompleted(object state) {
            if ((this.GetProvincesByCountryIDCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProvincesByCountryIDCompleted(this, new GetProvincesByCountryIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProvincesByCountryIDAsync(byte[] token, byte countryID) {
            this.GetProvincesByCountryIDAsync(token, countryID, null);
        }
        
        public void GetProvincesByCountryIDAsync(byte[] token, byte countryID, object userState) {
            if ((this.onBeginGetProvincesByCountryIDDelegate == null)) {
                this.onBeginGetProvincesByCountryIDDelegate = new BeginOperationDelegate(this.OnBeginGetProvincesByCountryID);
            }
            if ((this.onEndGetProvincesByCountryIDDelegate == null)) {
                this.onEndGetProvincesByCountryIDDelegate = new EndOperationDelegate(this.OnEndGetProvincesByCountryID);
            }
            if ((this.onGetProvincesByCountryIDCompletedDelegate == null)) {
                this.onGetProvincesByCountryIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProvincesByCountryIDCompleted);
            }
            base.InvokeAsync(this.onBeginGetProvincesByCountryIDDelegate, new object[] {
                        token,
                        countryID}, this.onEndGetProvincesByCountryIDDelegate, this.onGetProvincesByCountryIDCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddProvince(byte[] token, Province province, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddProvince(token, province, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddProvince(System.IAsyncResult result) {
            return base.Channel.EndAddProvince(result);
        }
        
        private System.IAsyncResult OnBeginAddProvince(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Province province = ((Province)(inValues[1]));
            return ((GeneralService)(this)).BeginAddProvince(token, province, callback, asyncState);
        }
        
        private object[] OnEndAddProvince(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddProvince(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddProvinceCompleted(object state) {
            if ((this.AddProvinceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddProvinceCompleted(this, new AddProvinceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddProvinceAsync(byte[] token, Province province) {
            this.AddProvinceAsync(token, province, null);
        }
        
        public void AddProvinceAsync(byte[] token, Province province, object userState) {
            if ((this.onBeginAddProvinceDelegate == null)) {
                this.onBeginAddProvinceDelegate = new BeginOperationDelegate(this.OnBeginAddProvince);
            }
            if ((this.onEndAddProvinceDelegate == null)) {
                this.onEndAddProvinceDelegate = new EndOperationDelegate(this.OnEndAddProvince);
            }
            if ((this.onAddProvinceCompletedDelegate == null)) {
                this.onAddProvinceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddProvinceCompleted);
            }
            base.InvokeAsync(this.onBeginAddProvinceDelegate, new object[] {
                        token,
                        province}, this.onEndAddProvinceDelegate, this.onAddProvinceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginEditProvince(byte[] token, Province province, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditProvince(token, province, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndEditProvince(System.IAsyncResult result) {
            return base.Channel.EndEditProvince(result);
        }
        
        private System.IAsyncResult OnBeginEditProvince(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Province province = ((Province)(inValues[1]));
            return ((GeneralService)(this)).BeginEditProvince(token, province, callback, asyncState);
        }
        
        private object[] OnEndEditProvince(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndEditProvince(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditProvinceCompleted(object state) {
            if ((this.EditProvinceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditProvinceCompleted(this, new EditProvinceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditProvinceAsync(byte[] token, Province province) {
            this.EditProvinceAsync(token, province, null);
        }
        
        public void EditProvinceAsync(byte[] token, Province province, object userState) {
            if ((this.onBeginEditProvinceDelegate == null)) {
                this.onBeginEditProvinceDelegate = new BeginOperationDelegate(this.OnBeginEditProvince);
            }
            if ((this.onEndEditProvinceDelegate == null)) {
                this.onEndEditProvinceDelegate = new EndOperationDelegate(this.OnEndEditProvince);
            }
            if ((this.onEditProvinceCompletedDelegate == null)) {
                this.onEditProvinceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditProvinceCompleted);
            }
            base.InvokeAsync(this.onBeginEditProvinceDelegate, new object[] {
                        token,
                        province}, this.onEndEditProvinceDelegate, this.onEditProvinceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRemoveProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveProvince(token, provinceID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndRemoveProvince(System.IAsyncResult result) {
            return base.Channel.EndRemoveProvince(result);
        }
        
        private System.IAsyncResult OnBeginRemoveProvince(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int provinceID = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginRemoveProvince(token, provinceID, callback, asyncState);
        }
        
        private object[] OnEndRemoveProvince(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndRemoveProvince(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveProvinceCompleted(object state) {
            if ((this.RemoveProvinceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveProvinceCompleted(this, new RemoveProvinceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveProvinceAsync(byte[] token, int provinceID) {
            this.RemoveProvinceAsync(token, provinceID, null);
        }
        
        public void RemoveProvinceAsync(byte[] token, int provinceID, object userState) {
            if ((this.onBeginRemoveProvinceDelegate == null)) {
                this.onBeginRemoveProvinceDelegate = new BeginOperationDelegate(this.OnBeginRemoveProvince);
            }
            if ((this.onEndRemoveProvinceDelegate == null)) {
                this.onEndRemoveProvinceDelegate = new EndOperationDelegate(this.OnEndRemoveProvince);
            }
            if ((this.onRemoveProvinceCompletedDelegate == null)) {
                this.onRemoveProvinceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveProvinceCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveProvinceDelegate, new object[] {
                        token,
                        provinceID}, this.onEndRemoveProvinceDelegate, this.onRemoveProvinceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetCountries(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCountries(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<Country> GeneralService.EndGetCountries(System.IAsyncResult result) {
            return base.Channel.EndGetCountries(result);
        }
        
        private System.IAsyncResult OnBeginGetCountries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetCountries(token, callback, asyncState);
        }
        
        private object[] OnEndGetCountries(System.IAsyncResult result) {
            ObservableCollection<Country> retVal = ((GeneralService)(this)).EndGetCountries(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCountriesCompleted(object state) {
            if ((this.GetCountriesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCountriesCompleted(this, new GetCountriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCountriesAsync(byte[] token) {
            this.GetCountriesAsync(token, null);
        }
        
        public void GetCountriesAsync(byte[] token, object userState) {
            if ((this.onBeginGetCountriesDelegate == null)) {
                this.onBeginGetCountriesDelegate = new BeginOperationDelegate(this.OnBeginGetCountries);
            }
            if ((this.onEndGetCountriesDelegate == null)) {
                this.onEndGetCountriesDelegate = new EndOperationDelegate(this.OnEndGetCountries);
            }
            if ((this.onGetCountriesCompletedDelegate == null)) {
                this.onGetCountriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCountriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCountriesDelegate, new object[] {
                        token}, this.onEndGetCountriesDelegate, this.onGetCountriesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginAddCountry(byte[] token, Country country, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCountry(token, country, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndAddCountry(System.IAsyncResult result) {
            return base.Channel.EndAddCountry(result);
        }
        
        private System.IAsyncResult OnBeginAddCountry(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Country country = ((Country)(inValues[1]));
            return ((GeneralService)(this)).BeginAddCountry(token, country, callback, asyncState);
        }
        
        private object[] OnEndAddCountry(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndAddCountry(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddCountryCompleted(object state) {
            if ((this.AddCountryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddCountryCompleted(this, new AddCountryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddCountryAsync(byte[] token, Country country) {
            this.AddCountryAsync(token, country, null);
        }
        
        public void AddCountryAsync(byte[] token, Country country, object userState) {
            if ((this.onBeginAddCountryDelegate == null)) {
                this.onBeginAddCountryDelegate = new BeginOperationDelegate(this.OnBeginAddCountry);
            }
            if ((this.onEndAddCountryDelegate == null)) {
                this.onEndAddCountryDelegate = new EndOperationDelegate(this.OnEndAddCountry);
            }
            if ((this.onAddCountryCompletedDelegate == null)) {
                this.onAddCountryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddCountryCompleted);
            }
            base.InvokeAsync(this.onBeginAddCountryDelegate, new object[] {
                        token,
                        country}, this.onEndAddCountryDelegate, this.onAddCountryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginUpdateCountry(byte[] token, Country country, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCountry(token, country, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndUpdateCountry(System.IAsyncResult result) {
            return base.Channel.EndUpdateCountry(result);
        }
        
        private System.IAsyncResult OnBeginUpdateCountry(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            Country country = ((Country)(inValues[1]));
            return ((GeneralService)(this)).BeginUpdateCountry(token, country, callback, asyncState);
        }
        
        private object[] OnEndUpdateCountry(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndUpdateCountry(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateCountryCompleted(object state) {
            if ((this.UpdateCountryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCountryCompleted(this, new UpdateCountryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateCountryAsync(byte[] token, Country country) {
            this.UpdateCountryAsync(token, country, null);
        }
        
        public void UpdateCountryAsync(byte[] token, Country country, object userState) {
            if ((this.onBeginUpdateCountryDelegate == null)) {
                this.onBeginUpdateCountryDelegate = new BeginOperationDelegate(this.OnBeginUpdateCountry);
            }
            if ((this.onEndUpdateCountryDelegate == null)) {
                this.onEndUpdateCountryDelegate = new EndOperationDelegate(this.OnEndUpdateCountry);
            }
            if ((this.onUpdateCountryCompletedDelegate == null)) {
                this.onUpdateCountryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCountryCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateCountryDelegate, new object[] {
                        token,
                        country}, this.onEndUpdateCountryDelegate, this.onUpdateCountryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginDeleteCountry(byte[] token, int countryID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCountry(token, countryID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndDeleteCountry(System.IAsyncResult result) {
            return base.Channel.EndDeleteCountry(result);
        }
        
        private System.IAsyncResult OnBeginDeleteCountry(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int countryID = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginDeleteCountry(token, countryID, callback, asyncState);
        }
        
        private object[] OnEndDeleteCountry(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndDeleteCountry(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteCountryCompleted(object state) {
            if ((this.DeleteCountryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCountryCompleted(this, new DeleteCountryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCountryAsync(byte[] token, int countryID) {
            this.DeleteCountryAsync(token, countryID, null);
        }
        
        public void DeleteCountryAsync(byte[] token, int countryID, object userState) {
            if ((this.onBeginDeleteCountryDelegate == null)) {
                this.onBeginDeleteCountryDelegate = new BeginOperationDelegate(this.OnBeginDeleteCountry);
            }
            if ((this.onEndDeleteCountryDelegate == null)) {
                this.onEndDeleteCountryDelegate = new EndOperationDelegate(this.OnEndDeleteCountry);
            }
            if ((this.onDeleteCountryCompletedDelegate == null)) {
                this.onDeleteCountryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCountryCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCountryDelegate, new object[] {
                        token,
                        countryID}, this.onEndDeleteCountryDelegate, this.onDeleteCountryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetWorkTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkTypes(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObservableCollection<WorkType> GeneralService.EndGetWorkTypes(System.IAsyncResult result) {
            return base.Channel.EndGetWorkTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetWorkTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginGetWorkTypes(token, callback, asyncState);
        }
        
        private object[] OnEndGetWorkTypes(System.IAsyncResult result) {
            ObservableCollection<WorkType> retVal = ((GeneralService)(this)).EndGetWorkTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWorkTypesCompleted(object state) {
            if ((this.GetWorkTypesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkTypesCompleted(this, new GetWorkTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWorkTypesAsync(byte[] token) {
            this.GetWorkTypesAsync(token, null);
        }
        
        public void GetWorkTypesAsync(byte[] token, object userState) {
            if ((this.onBeginGetWorkTypesDelegate == null)) {
                this.onBeginGetWorkTypesDelegate = new BeginOperationDelegate(this.OnBeginGetWorkTypes);
            }
            if ((this.onEndGetWorkTypesDelegate == null)) {
                this.onEndGetWorkTypesDelegate = new EndOperationDelegate(this.OnEndGetWorkTypes);
            }
            if ((this.onGetWorkTypesCompletedDelegate == null)) {
                this.onGetWorkTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkTypesDelegate, new object[] {
                        token}, this.onEndGetWorkTypesDelegate, this.onGetWorkTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginUpdateLocalData(byte[] token, int localSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateLocalData(token, localSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void GeneralService.EndUpdateLocalData(System.IAsyncResult result) {
            base.Channel.EndUpdateLocalData(result);
        }
        
        private System.IAsyncResult OnBeginUpdateLocalData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int localSettings = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginUpdateLocalData(token, localSettings, callback, asyncState);
        }
        
        private object[] OnEndUpdateLocalData(System.IAsyncResult result) {
            ((GeneralService)(this)).EndUpdateLocalData(result);
            return null;
        }
        
        private void OnUpdateLocalDataCompleted(object state) {
            if ((this.UpdateLocalDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateLocalDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateLocalDataAsync(byte[] token, int localSettings) {
            this.UpdateLocalDataAsync(token, localSettings, null);
        }
        
        public void UpdateLocalDataAsync(byte[] token, int localSettings, object userState) {
            if ((this.onBeginUpdateLocalDataDelegate == null)) {
                this.onBeginUpdateLocalDataDelegate = new BeginOperationDelegate(this.OnBeginUpdateLocalData);
            }
            if ((this.onEndUpdateLocalDataDelegate == null)) {
                this.onEndUpdateLocalDataDelegate = new EndOperationDelegate(this.OnEndUpdateLocalData);
            }
            if ((this.onUpdateLocalDataCompletedDelegate == null)) {
                this.onUpdateLocalDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateLocalDataCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateLocalDataDelegate, new object[] {
                        token,
                        localSettings}, this.onEndUpdateLocalDataDelegate, this.onUpdateLocalDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginIsPersonelCodeLengthGreaterThanParam(byte[] token, int length, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsPersonelCodeLengthGreaterThanParam(token, length, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Nullable<bool> GeneralService.EndIsPersonelCodeLengthGreaterThanParam(System.IAsyncResult result) {
            return base.Channel.EndIsPersonelCodeLengthGreaterThanParam(result);
        }
        
        private System.IAsyncResult OnBeginIsPersonelCodeLengthGreaterThanParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int length = ((int)(inValues[1]));
            return ((GeneralService)(this)).BeginIsPersonelCodeLengthGreaterThanParam(token, length, callback, asyncState);
        }
        
        private object[] OnEndIsPersonelCodeLengthGreaterThanParam(System.IAsyncResult result) {
            System.Nullable<bool> retVal = ((GeneralService)(this)).EndIsPersonelCodeLengthGreaterThanParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsPersonelCodeLengthGreaterThanParamCompleted(object state) {
            if ((this.IsPersonelCodeLengthGreaterThanParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsPersonelCodeLengthGreaterThanParamCompleted(this, new IsPersonelCodeLengthGreaterThanParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsPersonelCodeLengthGreaterThanParamAsync(byte[] token, int length) {
            this.IsPersonelCodeLengthGreaterThanParamAsync(token, length, null);
        }
        
        public void IsPersonelCodeLengthGreaterThanParamAsync(byte[] token, int length, object userState) {
            if ((this.onBeginIsPersonelCodeLengthGreaterThanParamDelegate == null)) {
                this.onBeginIsPersonelCodeLengthGreaterThanParamDelegate = new BeginOperationDelegate(this.OnBeginIsPersonelCodeLengthGreaterThanParam);
            }
            if ((this.onEndIsPersonelCodeLengthGreaterThanParamDelegate == null)) {
                this.onEndIsPersonelCodeLengthGreaterThanParamDelegate = new EndOperationDelegate(this.OnEndIsPersonelCodeLengthGreaterThanParam);
            }
            if ((this.onIsPersonelCodeLengthGreaterThanParamCompletedDelegate == null)) {
                this.onIsPersonelCodeLengthGreaterThanParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsPersonelCodeLengthGreaterThanParamCompleted);
            }
            base.InvokeAsync(this.onBeginIsPersonelCodeLengthGreaterThanParamDelegate, new object[] {
                        token,
                        length}, this.onEndIsPersonelCodeLengthGreaterThanParamDelegate, this.onIsPersonelCodeLengthGreaterThanParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginIsLocalSqlServer(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsLocalSqlServer(token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool GeneralService.EndIsLocalSqlServer(System.IAsyncResult result) {
            return base.Channel.EndIsLocalSqlServer(result);
        }
        
        private System.IAsyncResult OnBeginIsLocalSqlServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            return ((GeneralService)(this)).BeginIsLocalSqlServer(token, callback, asyncState);
        }
        
        private object[] OnEndIsLocalSqlServer(System.IAsyncResult result) {
            bool retVal = ((GeneralService)(this)).EndIsLocalSqlServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsLocalSqlServerCompleted(object state) {
            if ((this.IsLocalSqlServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsLocalSqlServerCompleted(this, new IsLocalSqlServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsLocalSqlServerAsync(byte[] token) {
            this.IsLocalSqlServerAsync(token, null);
        }
        
        public void IsLocalSqlServerAsync(byte[] token, object userState) {
            if ((this.onBeginIsLocalSqlServerDelegate == null)) {
                this.onBeginIsLocalSqlServerDelegate = new BeginOperationDelegate(this.OnBeginIsLocalSqlServer);
            }
            if ((this.onEndIsLocalSqlServerDelegate == null)) {
                this.onEndIsLocalSqlServerDelegate = new EndOperationDelegate(this.OnEndIsLocalSqlServer);
            }
            if ((this.onIsLocalSqlServerCompletedDelegate == null)) {
                this.onIsLocalSqlServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsLocalSqlServerCompleted);
            }
            base.InvokeAsync(this.onBeginIsLocalSqlServerDelegate, new object[] {
                        token}, this.onEndIsLocalSqlServerDelegate, this.onIsLocalSqlServerCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetProductAbilityLimitation(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProductAbilityLimitation(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool GeneralService.EndGetProductAbilityLimitation(out ObservableCollection<bool> abilities, out Dictionary<string, uint> limitations, out string serial, System.IAsyncResult result) {
            return base.Channel.EndGetProductAbilityLimitation(out abilities, out limitations, out serial, result);
        }
        
        private System.IAsyncResult OnBeginGetProductAbilityLimitation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((GeneralService)(this)).BeginGetProductAbilityLimitation(callback, asyncState);
        }
        
        private object[] OnEndGetProductAbilityLimitation(System.IAsyncResult result) {
            ObservableCollection<bool> abilities = this.GetDefaultValueForInitialization<ObservableCollection<bool>>();
            Dictionary<string, uint> limitations = this.GetDefaultValueForInitialization<Dictionary<string, uint>>();
            string serial = this.GetDefaultValueForInitialization<string>();
            bool retVal = ((GeneralService)(this)).EndGetProductAbilityLimitation(out abilities, out limitations, out serial, result);
            return new object[] {
                    abilities,
                    limitations,
                    serial,
                    retVal};
        }
        
        private void OnGetProductAbilityLimitationCompleted(object state) {
            if ((this.GetProductAbilityLimitationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProductAbilityLimitationCompleted(this, new GetProductAbilityLimitationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProductAbilityLimitationAsync() {
            this.GetProductAbilityLimitationAsync(null);
        }
        
        public void GetProductAbilityLimitationAsync(object userState) {
            if ((this.onBeginGetProductAbilityLimitationDelegate == null)) {
                this.onBeginGetProductAbilityLimitationDelegate = new BeginOperationDelegate(this.OnBeginGetProductAbilityLimitation);
            }
            if ((this.onEndGetProductAbilityLimitationDelegate == null)) {
                this.onEndGetProductAbilityLimitationDelegate = new EndOperationDelegate(this.OnEndGetProductAbilityLimitation);
            }
            if ((this.onGetProductAbilityLimitationCompletedDelegate == null)) {
                this.onGetProductAbilityLimitationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductAbilityLimitationCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductAbilityLimitationDelegate, null, this.onEndGetProductAbilityLimitationDelegate, this.onGetProductAbilityLimitationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginRefreshAbilityLimitation(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRefreshAbilityLimitation(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void GeneralService.EndRefreshAbilityLimitation(System.IAsyncResult result) {
            base.Channel.EndRefreshAbilityLimitation(result);
        }
        
        private System.IAsyncResult OnBeginRefreshAbilityLimitation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((GeneralService)(this)).BeginRefreshAbilityLimitation(callback, asyncState);
        }
        
        private object[] OnEndRefreshAbilityLimitation(System.IAsyncResult result) {
            ((GeneralService)(this)).EndRefreshAbilityLimitation(result);
            return null;
        }
        
        private void OnRefreshAbilityLimitationCompleted(object state) {
            if ((this.RefreshAbilityLimitationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RefreshAbilityLimitationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RefreshAbilityLimitationAsync() {
            this.RefreshAbilityLimitationAsync(null);
        }
        
        public void RefreshAbilityLimitationAsync(object userState) {
            if ((this.onBeginRefreshAbilityLimitationDelegate == null)) {
                this.onBeginRefreshAbilityLimitationDelegate = new BeginOperationDelegate(this.OnBeginRefreshAbilityLimitation);
            }
            if ((this.onEndRefreshAbilityLimitationDelegate == null)) {
                this.onEndRefreshAbilityLimitationDelegate = new EndOperationDelegate(this.OnEndRefreshAbilityLimitation);
            }
            if ((this.onRefreshAbilityLimitationCompletedDelegate == null)) {
                this.onRefreshAbilityLimitationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRefreshAbilityLimitationCompleted);
            }
            base.InvokeAsync(this.onBeginRefreshAbilityLimitationDelegate, null, this.onEndRefreshAbilityLimitationDelegate, this.onRefreshAbilityLimitationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetUserMonth(byte[] token, int userID, System.DateTime d, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserMonth(token, userID, d, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Result GeneralService.EndGetUserMonth(System.IAsyncResult result) {
            return base.Channel.EndGetUserMonth(result);
        }
        
        private System.IAsyncResult OnBeginGetUserMonth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] token = ((byte[])(inValues[0]));
            int userID = ((int)(inValues[1]));
            System.DateTime d = ((System.DateTime)(inValues[2]));
            return ((GeneralService)(this)).BeginGetUserMonth(token, userID, d, callback, asyncState);
        }
        
        private object[] OnEndGetUserMonth(System.IAsyncResult result) {
            Result retVal = ((GeneralService)(this)).EndGetUserMonth(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserMonthCompleted(object state) {
            if ((this.GetUserMonthCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserMonthCompleted(this, new GetUserMonthCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserMonthAsync(byte[] token, int userID, System.DateTime d) {
            this.GetUserMonthAsync(token, userID, d, null);
        }
        
        public void GetUserMonthAsync(byte[] token, int userID, System.DateTime d, object userState) {
            if ((this.onBeginGetUserMonthDelegate == null)) {
                this.onBeginGetUserMonthDelegate = new BeginOperationDelegate(this.OnBeginGetUserMonth);
            }
            if ((this.onEndGetUserMonthDelegate == null)) {
                this.onEndGetUserMonthDelegate = new EndOperationDelegate(this.OnEndGetUserMonth);
            }
            if ((this.onGetUserMonthCompletedDelegate == null)) {
                this.onGetUserMonthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserMonthCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserMonthDelegate, new object[] {
                        token,
                        userID,
                        d}, this.onEndGetUserMonthDelegate, this.onGetUserMonthCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult GeneralService.BeginGetCaptcha(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCaptcha(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CaptchaImage GeneralService.EndGetCaptcha(System.IAsyncResult result) {
            return base.Channel.EndGetCaptcha(result);
        }
        
        private System.IAsyncResult OnBeginGetCaptcha(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((GeneralService)(this)).BeginGetCaptcha(callback, asyncState);
        }
        
        private object[] OnEndGetCaptcha(System.IAsyncResult result) {
            CaptchaImage retVal = ((GeneralService)(this)).EndGetCaptcha(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCaptchaCompleted(object state) {
            if ((this.GetCaptchaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCaptchaCompleted(this, new GetCaptchaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCaptchaAsync() {
            this.GetCaptchaAsync(null);
        }
        
        public void GetCaptchaAsync(object userState) {
            if ((this.onBeginGetCaptchaDelegate == null)) {
                this.onBeginGetCaptchaDelegate = new BeginOperationDelegate(this.OnBeginGetCaptcha);
            }
            if ((this.onEndGetCaptchaDelegate == null)) {
                this.onEndGetCaptchaDelegate = new EndOperationDelegate(this.OnEndGetCaptcha);
            }
            if ((this.onGetCaptchaCompletedDelegate == null)) {
                this.onGetCaptchaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCaptchaCompleted);
            }
            base.InvokeAsync(this.onBeginGetCaptchaDelegate, null, this.onEndGetCaptchaDelegate, this.onGetCaptchaCompletedDelegate, userState);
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
        
        protected override GeneralService CreateChannel() {
            return new GeneralServiceClientChannel(this);
        }
        
        private class GeneralServiceClientChannel : ChannelBase<GeneralService>, GeneralService {
            
            public GeneralServiceClientChannel(System.ServiceModel.ClientBase<GeneralService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetSettings(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSettings", _args, callback, asyncState);
                return _result;
            }
            
            public Dictionary<string, string> EndGetSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dictionary<string, string> _result = ((Dictionary<string, string>)(base.EndInvoke("GetSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWizardData(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetWizardData", _args, callback, asyncState);
                return _result;
            }
            
            public byte[] EndGetWizardData(System.IAsyncResult result) {
                object[] _args = new object[0];
                byte[] _result = ((byte[])(base.EndInvoke("GetWizardData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateSetting(byte[] token, string key, string value, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = key;
                _args[2] = value;
                System.IAsyncResult _result = base.BeginInvoke("UpdateSetting", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateSetting(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateSetting", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateWizardData(byte[] token, string key, byte[] value, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = key;
                _args[2] = value;
                System.IAsyncResult _result = base.BeginInvoke("UpdateWizardData", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateWizardData(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateWizardData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateSettings(byte[] token, Dictionary<string, string> values, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = values;
                System.IAsyncResult _result = base.BeginInvoke("UpdateSettings", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginResetSettings(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("ResetSettings", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndResetSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ResetSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginResetSetting(byte[] token, string key, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = key;
                System.IAsyncResult _result = base.BeginInvoke("ResetSetting", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndResetSetting(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("ResetSetting", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCheckSystemDate(System.DateTime datetime, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = datetime;
                System.IAsyncResult _result = base.BeginInvoke("CheckSystemDate", _args, callback, asyncState);
                return _result;
            }
            
            public System.Nullable<System.DateTime> EndCheckSystemDate(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Nullable<System.DateTime> _result = ((System.Nullable<System.DateTime>)(base.EndInvoke("CheckSystemDate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDefaultLaws(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetDefaultLaws", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<Law> EndGetDefaultLaws(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<Law> _result = ((ObservableCollection<Law>)(base.EndInvoke("GetDefaultLaws", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLawUnitTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetLawUnitTypes", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<LawUnitType> EndGetLawUnitTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<LawUnitType> _result = ((ObservableCollection<LawUnitType>)(base.EndInvoke("GetLawUnitTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditLaws(byte[] token, ObservableCollection<LawValue> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("EditLaws", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditLaws(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditLaws", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("AddVacationLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddVacationLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddVacationLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("EditVacationLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditVacationLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditVacationLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveVacationLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("RemoveVacationLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveVacationLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveVacationLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("AddMissionLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddMissionLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddMissionLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("EditMissionLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditMissionLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditMissionLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveMissionLaw(byte[] token, ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = laws;
                System.IAsyncResult _result = base.BeginInvoke("RemoveMissionLaw", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveMissionLaw(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveMissionLaw", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetEmloymentTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetEmloymentTypes", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<EmploymentType> EndGetEmloymentTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<EmploymentType> _result = ((ObservableCollection<EmploymentType>)(base.EndInvoke("GetEmloymentTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetEmploymentTypesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetEmploymentTypesUsedCount", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<EmploymentTypeUsedCount> EndGetEmploymentTypesUsedCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<EmploymentTypeUsedCount> _result = ((ObservableCollection<EmploymentTypeUsedCount>)(base.EndInvoke("GetEmploymentTypesUsedCount", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddEmploymentType(byte[] token, string employmentTypeName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = employmentTypeName;
                System.IAsyncResult _result = base.BeginInvoke("AddEmploymentType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddEmploymentType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddEmploymentType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditEmploymentType(byte[] token, EmploymentType employmentType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = employmentType;
                System.IAsyncResult _result = base.BeginInvoke("EditEmploymentType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditEmploymentType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditEmploymentType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveEmploymentType(byte[] token, byte employmentTypeID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = employmentTypeID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveEmploymentType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveEmploymentType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveEmploymentType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetHolidayTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetHolidayTypes", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<HolidayType> EndGetHolidayTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<HolidayType> _result = ((ObservableCollection<HolidayType>)(base.EndInvoke("GetHolidayTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddHolidayType(byte[] token, HolidayType holidayType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = holidayType;
                System.IAsyncResult _result = base.BeginInvoke("AddHolidayType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddHolidayType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddHolidayType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditHolidayType(byte[] token, HolidayType holidayType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = holidayType;
                System.IAsyncResult _result = base.BeginInvoke("EditHolidayType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditHolidayType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditHolidayType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveHolidayType(byte[] token, byte holidayTypeID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = holidayTypeID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveHolidayType", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveHolidayType(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveHolidayType", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCitiesByProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = provinceID;
                System.IAsyncResult _result = base.BeginInvoke("GetCitiesByProvince", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<City> EndGetCitiesByProvince(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<City> _result = ((ObservableCollection<City>)(base.EndInvoke("GetCitiesByProvince", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddCity(byte[] token, City city, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = city;
                System.IAsyncResult _result = base.BeginInvoke("AddCity", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddCity(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddCity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditCity(byte[] token, City city, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = city;
                System.IAsyncResult _result = base.BeginInvoke("EditCity", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditCity(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditCity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveCity(byte[] token, int cityID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = cityID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveCity", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveCity(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveCity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProvincesByCountryID(byte[] token, byte countryID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = countryID;
                System.IAsyncResult _result = base.BeginInvoke("GetProvincesByCountryID", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<Province> EndGetProvincesByCountryID(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<Province> _result = ((ObservableCollection<Province>)(base.EndInvoke("GetProvincesByCountryID", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddProvince(byte[] token, Province province, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = province;
                System.IAsyncResult _result = base.BeginInvoke("AddProvince", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddProvince(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddProvince", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditProvince(byte[] token, Province province, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = province;
                System.IAsyncResult _result = base.BeginInvoke("EditProvince", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndEditProvince(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("EditProvince", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRemoveProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = provinceID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveProvince", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndRemoveProvince(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("RemoveProvince", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCountries(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetCountries", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<Country> EndGetCountries(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<Country> _result = ((ObservableCollection<Country>)(base.EndInvoke("GetCountries", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddCountry(byte[] token, Country country, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = country;
                System.IAsyncResult _result = base.BeginInvoke("AddCountry", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndAddCountry(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("AddCountry", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateCountry(byte[] token, Country country, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = country;
                System.IAsyncResult _result = base.BeginInvoke("UpdateCountry", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndUpdateCountry(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("UpdateCountry", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteCountry(byte[] token, int countryID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = countryID;
                System.IAsyncResult _result = base.BeginInvoke("DeleteCountry", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndDeleteCountry(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("DeleteCountry", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWorkTypes(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkTypes", _args, callback, asyncState);
                return _result;
            }
            
            public ObservableCollection<WorkType> EndGetWorkTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<WorkType> _result = ((ObservableCollection<WorkType>)(base.EndInvoke("GetWorkTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateLocalData(byte[] token, int localSettings, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = localSettings;
                System.IAsyncResult _result = base.BeginInvoke("UpdateLocalData", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateLocalData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateLocalData", _args, result);
            }
            
            public System.IAsyncResult BeginIsPersonelCodeLengthGreaterThanParam(byte[] token, int length, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = length;
                System.IAsyncResult _result = base.BeginInvoke("IsPersonelCodeLengthGreaterThanParam", _args, callback, asyncState);
                return _result;
            }
            
            public System.Nullable<bool> EndIsPersonelCodeLengthGreaterThanParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Nullable<bool> _result = ((System.Nullable<bool>)(base.EndInvoke("IsPersonelCodeLengthGreaterThanParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginIsLocalSqlServer(byte[] token, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = token;
                System.IAsyncResult _result = base.BeginInvoke("IsLocalSqlServer", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndIsLocalSqlServer(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("IsLocalSqlServer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProductAbilityLimitation(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetProductAbilityLimitation", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetProductAbilityLimitation(out ObservableCollection<bool> abilities, out Dictionary<string, uint> limitations, out string serial, System.IAsyncResult result) {
                object[] _args = new object[3];
                bool _result = ((bool)(base.EndInvoke("GetProductAbilityLimitation", _args, result)));
                abilities = ((ObservableCollection<bool>)(_args[0]));
                limitations = ((Dictionary<string, uint>)(_args[1]));
                serial = ((string)(_args[2]));
                return _result;
            }
            
            public System.IAsyncResult BeginRefreshAbilityLimitation(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("RefreshAbilityLimitation", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRefreshAbilityLimitation(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RefreshAbilityLimitation", _args, result);
            }
            
            public System.IAsyncResult BeginGetUserMonth(byte[] token, int userID, System.DateTime d, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = d;
                System.IAsyncResult _result = base.BeginInvoke("GetUserMonth", _args, callback, asyncState);
                return _result;
            }
            
            public Result EndGetUserMonth(System.IAsyncResult result) {
                object[] _args = new object[0];
                Result _result = ((Result)(base.EndInvoke("GetUserMonth", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCaptcha(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCaptcha", _args, callback, asyncState);
                return _result;
            }
            
            public CaptchaImage EndGetCaptcha(System.IAsyncResult result) {
                object[] _args = new object[0];
                CaptchaImage _result = ((CaptchaImage)(base.EndInvoke("GetCaptcha", _args, result)));
                return _result;
            }
        }
    }
}
