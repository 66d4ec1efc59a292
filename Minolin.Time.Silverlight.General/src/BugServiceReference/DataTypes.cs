// Data types of the Bug service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.BugServiceReference {

    public partial class Bug {

        /// <summary>
        /// The setter below compares with object.Equals, which compares string text. Assigning an
        /// equal string raises nothing, but null and "" count as different and raise BugTitle.
        /// </summary>
        private string BugTitleField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugTitle {
            get { return this.BugTitleField; }
            // The field is assigned before RaisePropertyChanged, so a handler reading BugTitle
            // sees the new value. The name string must match the property name exactly.
            set { if (!object.Equals(this.BugTitleField, value)) { this.BugTitleField = value; this.RaisePropertyChanged("BugTitle"); } }
        }

        private string BugContentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugContent {
            get { return this.BugContentField; }
            // The same rule as BugTitle: a notification is raised only when the new text differs
            // from the stored text.
            set { if (!object.Equals(this.BugContentField, value)) { this.BugContentField = value; this.RaisePropertyChanged("BugContent"); } }
        }

        private int CustomerBugIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CustomerBugID {
            get { return this.CustomerBugIDField; }
            // object.Equals boxes both ints and compares their values. Setting 12 over 12 does
            // nothing; setting 13 over 12 stores 13, then raises CustomerBugID.
            set { if (!object.Equals(this.CustomerBugIDField, value)) { this.CustomerBugIDField = value; this.RaisePropertyChanged("CustomerBugID"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            // Assigning 0 to a new Bug raises nothing, because the field already defaults to 0.
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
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

        private System.DateTime ReportDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReportDate {
            get { return this.ReportDateField; }
            // DateTime equality compares ticks only. A value with the same ticks but a different
            // Kind raises no notification and leaves the stored Kind unchanged.
            set { if (!object.Equals(this.ReportDateField, value)) { this.ReportDateField = value; this.RaisePropertyChanged("ReportDate"); } }
        }
    }

    public partial class BugList {

        /// <summary>
        /// BugList carries the same list fields as Bug but no BugContent. It is the element type
        /// GetBugsList returns.
        /// </summary>
        private string BugTitleField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BugTitle {
            get { return this.BugTitleField; }
            set { if (!object.Equals(this.BugTitleField, value)) { this.BugTitleField = value; this.RaisePropertyChanged("BugTitle"); } }
        }

        private int CustomerBugIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CustomerBugID {
            get { return this.CustomerBugIDField; }
            // The same value comparison as Bug.CustomerBugID: an equal int raises no CustomerBugID
            // notification.
            set { if (!object.Equals(this.CustomerBugIDField, value)) { this.CustomerBugIDField = value; this.RaisePropertyChanged("CustomerBugID"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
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

        private System.DateTime ReportDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReportDate {
            get { return this.ReportDateField; }
            // Ticks-only comparison, as in Bug.ReportDate: changing only the Kind is ignored.
            set { if (!object.Equals(this.ReportDateField, value)) { this.ReportDateField = value; this.RaisePropertyChanged("ReportDate"); } }
        }
    }

    public partial class BugStatusList {

        /// <summary>
        /// byte, so the value ranges from 0 to 255. Boxed bytes are compared by value in the
        /// setter.
        /// </summary>
        private byte BugStatusIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte BugStatusID {
            get { return this.BugStatusIDField; }
            // Setting 3 over 3 does nothing; setting 4 over 3 stores 4, then raises BugStatusID.
            set { if (!object.Equals(this.BugStatusIDField, value)) { this.BugStatusIDField = value; this.RaisePropertyChanged("BugStatusID"); } }
        }

        private int BugCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BugCount {
            get { return this.BugCountField; }
            // A fresh instance holds 0, so assigning 0 raises no BugCount notification, while any
            // other count does.
            set { if (!object.Equals(this.BugCountField, value)) { this.BugCountField = value; this.RaisePropertyChanged("BugCount"); } }
        }
    }
}
