namespace Minolin.Time.Silverlight.General.BugServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// Represents the list of bug status and count them
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BugStatusList", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Web")]
    public class BugStatusList : BugStatusInfo {
        
        private int BugCountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BugCount {
            get {
                return this.BugCountField;
            }
            set {
                if ((this.BugCountField.Equals(value) != true)) {
                    this.BugCountField = value;
                    this.RaisePropertyChanged("BugCount");
                }
            }
        }
    }
    
    /// <summary>
    /// Represents one of the bugs
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Bug", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Web")]
    public class Bug : BugList {
        
        private string BugContentField;
        
        private bool IsSystemicField;

        private int ProductIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugContent {
            get {
                return this.BugContentField;
            }
            set {
                if ((object.ReferenceEquals(this.BugContentField, value) != true)) {
                    this.BugContentField = value;
                    this.RaisePropertyChanged("BugContent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemic {
            get {
                return this.IsSystemicField;
            }
            set {
                if ((this.IsSystemicField.Equals(value) != true)) {
                    this.IsSystemicField = value;
                    this.RaisePropertyChanged("IsSystemic");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductID {
            get {
                return this.ProductIDField;
            }
            set {
                if ((this.ProductIDField.Equals(value) != true)) {
                    this.ProductIDField = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
    }
}
