/*
 * Describes one work group as a data contract and is returned in lists by
 * WorkGroupServiceClient.GetAuthorizedWorkGroups. It holds an int ID and name, an organization ID,
 * a shift type, a status flag, a description, a profile start date, and an optional calendar ID
 * with its own start date. Value-type members fall back to their defaults (0, false,
 * DateTime.MinValue) when the message omits them, while the nullable members and the strings
 * become null.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkGroupInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.WorkGroup")]
    [System.SerializableAttribute()]
    public class WorkGroupInfo {
        /// <summary>
        /// Nullable, so null is kept apart from 0 and is sent as nil.
        /// </summary>
        private System.Nullable<int> CalendarIDField;
        
        /// <summary>
        /// Nullable like CalendarID, but nothing in this class ties the two together: either one
        /// can be null while the other has a value.
        /// </summary>
        private System.Nullable<System.DateTime> CalendarStartDateField;
        
        private string DescriptionField;
        
        /// <summary>
        /// A byte, so values run only from 0 to 255, matching the byte organizationID that
        /// UserServiceClient.GetUserSummaries takes.
        /// </summary>
        private byte OrganizationIDField;
        
        /// <summary>
        /// Not nullable, unlike CalendarStartDate, so it always holds a value and reads
        /// DateTime.MinValue when absent.
        /// </summary>
        private System.DateTime ProfileStartDateField;
        
        /// <summary>
        /// Also a byte from 0 to 255; nothing in this class defines what each value means.
        /// </summary>
        private byte ShiftTypeIDField;
        
        private bool StatusField;
        
        private string WorkGroupNameField;
        
        private int WorkGroupIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get {
                return this.WorkGroupIDField;
            }
            set {
                this.WorkGroupIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroupName {
            get {
                return this.WorkGroupNameField;
            }
            set {
                this.WorkGroupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CalendarStartDate {
            get {
                return this.CalendarStartDateField;
            }
            set {
                this.CalendarStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ProfileStartDate {
            get {
                return this.ProfileStartDateField;
            }
            set {
                this.ProfileStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CalendarID {
            get {
                return this.CalendarIDField;
            }
            set {
                this.CalendarIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte OrganizationID {
            get {
                return this.OrganizationIDField;
            }
            set {
                this.OrganizationIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ShiftTypeID {
            get {
                return this.ShiftTypeIDField;
            }
            set {
                this.ShiftTypeIDField = value;
            }
        }
    }
}
