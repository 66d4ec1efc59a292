using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// The state of the user import wizard, shared by its steps (ImportFile, WorkGroupImport,
    /// UserImportToDB, UserImportRevive) and saved as the server's last wizard data.
    /// </summary>
    [DataContract]
    public class ImportExtend : NotifyPropertyChangedBase
    {
        public ImportExtend()
        {
            Users = new NotifyCollection<ImportUser>();
            RemovedUsers = new List<ImportUser>();
        }


        /// <summary>The users read from the file.</summary>
        [DataMember]
        public NotifyCollection<ImportUser> Users { get { return GetValue<NotifyCollection<ImportUser>>(); } set { SetValue(value); } }

        /// <summary>The users that passed every step so far.</summary>
        public NotifyCollection<ImportUser> FilteredUsers { get { return GetValue<NotifyCollection<ImportUser>>(); } set { SetValue(value); } }

        /// <summary>The users a step held back for lack of the previous step's assignment.</summary>
        public List<ImportUser> RemovedUsers { get { return GetValue<List<ImportUser>>(); } set { SetValue(value); } }

        [DataMember]
        public Organization SelectedOrganization { get { return GetValue<Organization>(); } set { SetValue(value); } }

        [DataMember]
        public int AuthenticationTypeID { get { return GetValue<int>(); } set { SetValue(value); } }

        public string FilePath { get { return GetValue<string>(); } set { SetValue(value); } }

        public WorkGroupInfo SelectedWorkGroup { get { return GetValue<WorkGroupInfo>(); } set { SetValue(value); } }

        public AccessTemplateInfo SelectedAccessTemplate { get { return GetValue<AccessTemplateInfo>(); } set { SetValue(value); } }

        public Office SelectedOffice { get { return GetValue<Office>(); } set { SetValue(value); } }

        public int? PositionID { get { return GetValue<int?>(); } set { SetValue(value); } }

        /// <summary>True once UserImportToDB has sent every user it will send.</summary>
        public bool SendDone { get { return GetValue<bool>(); } set { SetValue(value); } }
    }

    /// <summary>
    /// One user row of the import file and what the wizard steps assign to it. StatusID is the
    /// outcome UserImportToDB gives it (0 not sent yet, 1 added, 3 an inactive user of that code,
    /// 6 revived ...).
    /// </summary>
    [DataContract]
    public class ImportUser : NotifyPropertyChangedBase
    {

        [DataMember] public string PersonelCode { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string NationalCode { get; set; }
        [DataMember] public bool Gender { get; set; }
        [DataMember] public DateTime EmploymentStartDate { get; set; }
        [DataMember] public DateTime EmploymentEndDate { get; set; }
        [DataMember] public string FatherName { get; set; }
        [DataMember] public DateTime? BirthDate { get; set; }
        [DataMember] public string CellPhone { get; set; }
        [DataMember] public string HomePhone { get; set; }
        [DataMember] public string EmergencyPhone { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string Address { get; set; }

        [DataMember] public bool IsSelected { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool IsApplySelected { get { return GetValue<bool>(); } set { SetValue(value); } }
        [DataMember] public byte StatusID { get { return GetValue<byte>(); } set { SetValue(value); } }
        [DataMember] public int? WorkGroupID { get { return GetValue<int?>(); } set { SetValue(value); } }
        [DataMember] public int? AccessTemplateID { get { return GetValue<int?>(); } set { SetValue(value); } }
        [DataMember] public int? OfficeID { get { return GetValue<int?>(); } set { SetValue(value); } }
        [DataMember] public int? PositionID { get { return GetValue<int?>(); } set { SetValue(value); } }
    }
}
