using Minolin.Time.General;
using System;
using System.Collections.Generic;

namespace Minolin.Time.User
{
    /// <summary>
    /// Who a personnel code is, with the office, zone and work group the terminals and the
    /// traffic monitor show.
    /// </summary>
    public class UserIdentity
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int WorkGroupID { get; set; }
        public int OfficeID { get; set; }
        public int ZoneID { get; set; }
        public byte[] ThumbImage { get; set; }
    }

    /// <summary>
    /// A person in short; UserID -1 when nobody was found or the query failed.
    /// </summary>
    public class UserSummary
    {
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PersonelCode { get; set; }
        public DateTime? FromDate { get; set; }
        public byte RoleID { get; set; }
        public int PositionID { get; set; }
        public byte OrganizationID { get; set; }
        public bool IsLeaf { get; set; }
        public DateTime EmploymentStartDate { get; set; }
        public DateTime? EmploymentEndDate { get; set; }
    }

    /// <summary>
    /// Which people GetUserSummaries(mode) lists: Process, those the attendance process runs for
    /// (not deleted, employed today).
    /// </summary>
    public enum UserSummaryMode : byte
    {
        Process = 1
    }

    /// <summary>
    /// One right of the application (a screen or an operation); a right under another has its
    /// ParentID.
    /// </summary>
    public class Access
    {
        public int AccessID { get; set; }
        public string AccessName { get; set; }
    }

    public class AccessTemplateInfo
    {
        public int AccessTemplateID { get; set; }
        public string AccessTemplateName { get; set; }
        public byte OrganizationID { get; set; }
        public bool Status { get; set; }
    }

    /// <summary>
    /// A named set of rights that operators are given together.
    /// </summary>
    public class AccessTemplate : AccessTemplateInfo
    {
        public List<AccessTemplateDetail> Details { get; set; }
    }

    public class AccessTemplateDetail
    {
        public int AccessID { get; set; }
        public bool IsGranted { get; set; }
        public int? ParentID { get; set; }
    }

    public class AccessTemplateUserCount
    {
        public int AccessTemplateID { get; set; }
        public int UserCount { get; set; }
    }

    public class UserAccessProfile
    {
        public int AccessID { get; set; }
        public bool IsGranted { get; set; }
    }

    /// <summary>
    /// One employment period; ExpireDate ends it early (the person left).
    /// </summary>
    public class EmploymentHistory
    {
        public byte EmploymentTypeID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }

    public class OperatorCount
    {
        public byte RoleID { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// What the lists of people show: who, where, their role, rights template and employment.
    /// </summary>
    public class UserInfo
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NationalCode { get; set; }
        public string CellPhone { get; set; }
        public string Email { get; set; }
        public byte RoleID { get; set; }
        public byte UserStatusID { get; set; }
        public int PositionID { get; set; }
        public int OfficeID { get; set; }
        public byte OrganizationID { get; set; }
        public int ZoneID { get; set; }
        public int? WorkGroupID { get; set; }
        public int AccessTemplateID { get; set; }
        public string AccessTemplateName { get; set; }
        public byte[] ThumbImage { get; set; }
        public DateTime? EmploymentStartDate { get; set; }
        public DateTime? EmploymentEndDate { get; set; }
        public byte EmploymentStatusID { get; set; }
        public byte EmploymentTypeID { get; set; }
        public bool HasIndividualLaw { get; set; }
        public bool HasIndividualShift { get; set; }
    }

    /// <summary>
    /// The signed-in person's card: UserInfo with the names of their places and their work year.
    /// </summary>
    public class UserProfile : UserInfo
    {
        public string UserName { get; set; }
        public string OfficeName { get; set; }
        public string OrganizationName { get; set; }
        public string ZoneName { get; set; }
        public string WorkGroupName { get; set; }
        public byte WorkYearStartDay { get; set; }
        public byte WorkYearStartMonth { get; set; }
        public byte[] Token { get; set; }
        public string LocalSettings { get; set; }
        public bool IsRootPosition { get; set; }
        public bool? IsAutoRefer { get; set; }
        public byte? ShiftTypeID { get; set; }
    }

    /// <summary>
    /// A person's full record as the user screen edits it.
    /// </summary>
    public class User
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FatherName { get; set; }
        public string NationalCode { get; set; }
        public string UserName { get; set; }
        public byte[] Password { get; set; }
        public byte RoleID { get; set; }
        public byte UserStatusID { get; set; }
        public int AccessTemplateID { get; set; }
        public List<int> TargetIDs { get; set; }
        public int AuthenticationTypeID { get; set; }
        public int PositionID { get; set; }
        public int OfficeID { get; set; }
        public int? TitleID { get; set; }
        public int? TransportServiceID { get; set; }
        public int? WorkGroupID { get; set; }
        public int? OldWorkGroupID { get; set; }
        public int ZoneID { get; set; }
        public int? TemporaryWorkGroupID { get; set; }
        public int? CardID { get; set; }
        public byte EmploymentTypeID { get; set; }
        public DateTime? EmploymentStartDate { get; set; }
        public DateTime? EmploymentEndDate { get; set; }
        public LawProfile UserProfileLaw { get; set; }
        public DateTime? BirthDate { get; set; }
        public bool? Gender { get; set; }
        public byte? MaritalStatusID { get; set; }
        public byte? BodyStatusID { get; set; }
        public byte? EducationLevelID { get; set; }
        public byte? CountryID { get; set; }
        public int? ProvinceID { get; set; }
        public int? CityID { get; set; }
        public string Address { get; set; }
        public string HomePhone { get; set; }
        public string CellPhone { get; set; }
        public string EmergencyPhone { get; set; }
        public string Email { get; set; }
        public string BankAccount { get; set; }
        public byte[] ThumbImage { get; set; }
        public byte[] ConcurrencyData { get; set; }
    }

    /// <summary>
    /// A person's base data as an import file gives it.
    /// </summary>
    public class UserBaseInfo
    {
        public int UserID { get; set; }
        public string PersonnelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime EmploymentStartDate { get; set; }
        public short MedicalVacation { get; set; }
        public TimeSpan SavedVacation { get; set; }
        public TimeSpan UsedVacation { get; set; }
    }

    /// <summary>
    /// A person of a work group with their latest employment period (EndDate ends it, early
    /// when it expired) and its status.
    /// </summary>
    public class UserEmployment
    {
        public int UserID { get; set; }
        public DateTime? EmploymentStartDate { get; set; }
        public DateTime? EmploymentEndDate { get; set; }
        public byte EmploymentStatusID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int OfficeID { get; set; }
        public string PersonelCode { get; set; }
        public DateTime? EndDate { get; set; }
    }

    public class UserLawProfile
    {
        public int UserProfileID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }

    /// <summary>
    /// A period of a person in a work group; IsTemporary for a temporary work group.
    /// </summary>
    public class UserWorkGroup
    {
        public int UserWorkGroupID { get; set; }
        public int? WorkGroupID { get; set; }
        public string WorkGroupName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsTemporary { get; set; }
        public byte? ShiftTypeID { get; set; }
    }

    /// <summary>
    /// What AdvanceSearchUser matches the key word with.
    /// </summary>
    public enum SearchParameter : byte
    {
        ByPersonnelCode = 1,
        ByName = 2,
        ByLastName = 3,
        ByNationalCode = 4,
        ByOthers = 5
    }
}
