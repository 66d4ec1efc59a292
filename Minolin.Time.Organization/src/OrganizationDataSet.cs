/*
 * Maps the organization, title, transport-service, office, zone, position, cycle, delegation,
 * request and announcement data of the Time database onto typed tables, and reads and writes them
 * with SQL text run through TableAdapterBase. Each read fills a new typed table of the matching
 * shape; each write runs a command and returns what Execute gives, or reads back a new identity.
 * Scoped reads splice the Scope or Reach fragments into a shared SELECT through IN or AND, so the
 * columns stay the same across the role variants and only the rows differ. Announcement lists,
 * counts and current-announcement fills share the date fragments Current, Future and Expired, so a
 * list and its count cover the same rows.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Organization
{
    public class OrganizationDataSet : DataSet
    {
        /// <summary>
        /// The columns follow OrganizationTableAdapter.Select, in which the ArchiveMonth column is
        /// read back under the name LockData.
        /// </summary>
        public class OrganizationDataTable : TypedTable<OrganizationRow>
        {
            public OrganizationDataTable()
                : base("Organization", "OrganizationID", typeof(byte), "OrganizationName", typeof(string), "PositionID", typeof(int), "WorkYearStartDay", typeof(byte), "WorkYearStartMonth", typeof(byte), "LockData", typeof(byte))
            {
            }
        }

        public class OrganizationRow : TypedRow
        {
            public OrganizationRow(DataRowBuilder builder) : base(builder) { }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public string OrganizationName { get { return Get<string>("OrganizationName"); } set { Set("OrganizationName", value); } }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public byte WorkYearStartDay { get { return Get<byte>("WorkYearStartDay"); } set { Set("WorkYearStartDay", value); } }
            public byte WorkYearStartMonth { get { return Get<byte>("WorkYearStartMonth"); } set { Set("WorkYearStartMonth", value); } }
            public byte LockData { get { return Get<byte>("LockData"); } set { Set("LockData", value); } }
            /// <summary>
            /// PositionID is the only column of this row type with a null check; an organization
            /// can be inserted with a null positionID.
            /// </summary>
            public bool IsPositionIDNull() { return IsNull("PositionID"); }
        }

        public class OrganizationInfoDataTable : TypedTable<OrganizationInfoRow>
        {
            public OrganizationInfoDataTable()
                : base("OrganizationInfo", "OrganizationID", typeof(byte), "OrganizationName", typeof(string))
            {
            }
        }

        public class OrganizationInfoRow : TypedRow
        {
            public OrganizationInfoRow(DataRowBuilder builder) : base(builder) { }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public string OrganizationName { get { return Get<string>("OrganizationName"); } set { Set("OrganizationName", value); } }
        }

        /// <summary>
        /// Titles belong to one organization, and their names are checked for uniqueness only
        /// within that organization.
        /// </summary>
        public class TitleDataTable : TypedTable<TitleRow>
        {
            public TitleDataTable()
                : base("Title", "TitleID", typeof(int), "TitleName", typeof(string), "OrganizationID", typeof(byte))
            {
            }
        }

        public class TitleRow : TypedRow
        {
            public TitleRow(DataRowBuilder builder) : base(builder) { }
            public int TitleID { get { return Get<int>("TitleID"); } set { Set("TitleID", value); } }
            public string TitleName { get { return Get<string>("TitleName"); } set { Set("TitleName", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
        }

        /// <summary>
        /// UsedCount comes from a COUNT subquery in TitleUsedCountTableAdapter, which yields 0 for
        /// a title no user holds.
        /// </summary>
        public class TitleUsedCountDataTable : TypedTable<TitleUsedCountRow>
        {
            public TitleUsedCountDataTable()
                : base("TitleUsedCount", "TitleID", typeof(int), "UsedCount", typeof(int))
            {
            }
        }

        public class TitleUsedCountRow : TypedRow
        {
            public TitleUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public int TitleID { get { return Get<int>("TitleID"); } set { Set("TitleID", value); } }
            public int UsedCount { get { return Get<int>("UsedCount"); } set { Set("UsedCount", value); } }
            public bool IsUsedCountNull() { return IsNull("UsedCount"); }
        }

        public class TransportServiceDataTable : TypedTable<TransportServiceRow>
        {
            public TransportServiceDataTable()
                : base("TransportService", "TransportServiceID", typeof(int), "TransportServiceName", typeof(string), "OrganizationID", typeof(byte))
            {
            }
        }

        public class TransportServiceRow : TypedRow
        {
            public TransportServiceRow(DataRowBuilder builder) : base(builder) { }
            public int TransportServiceID { get { return Get<int>("TransportServiceID"); } set { Set("TransportServiceID", value); } }
            public string TransportServiceName { get { return Get<string>("TransportServiceName"); } set { Set("TransportServiceName", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
        }

        /// <summary>
        /// Offices carry ZoneID here but not OrganizationID, although the adapters filter offices
        /// by their OrganizationID column in the database.
        /// </summary>
        public class OfficeDataTable : TypedTable<OfficeRow>
        {
            public OfficeDataTable()
                : base("Office", "OfficeID", typeof(int), "OfficeName", typeof(string), "ZoneID", typeof(int), "Description", typeof(string))
            {
            }
        }

        public class OfficeRow : TypedRow
        {
            public OfficeRow(DataRowBuilder builder) : base(builder) { }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public string OfficeName { get { return Get<string>("OfficeName"); } set { Set("OfficeName", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public bool IsDescriptionNull() { return IsNull("Description"); }
        }

        public class OfficeUsedCountDataTable : TypedTable<OfficeUsedCountRow>
        {
            public OfficeUsedCountDataTable()
                : base("OfficeUsedCount", "OfficeID", typeof(int), "UsedCount", typeof(int))
            {
            }
        }

        public class OfficeUsedCountRow : TypedRow
        {
            public OfficeUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public int UsedCount { get { return Get<int>("UsedCount"); } set { Set("UsedCount", value); } }
            public bool IsUsedCountNull() { return IsNull("UsedCount"); }
        }

        /// <summary>
        /// The scoped zone reads return rows in this shape for roles 2, 3 and 4.
        /// </summary>
        public class ZoneDataTable : TypedTable<ZoneRow>
        {
            public ZoneDataTable()
                : base("Zone", "ZoneID", typeof(int), "ZoneName", typeof(string), "OrganizationID", typeof(byte), "Description", typeof(string))
            {
            }
        }

        public class ZoneRow : TypedRow
        {
            public ZoneRow(DataRowBuilder builder) : base(builder) { }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public string ZoneName { get { return Get<string>("ZoneName"); } set { Set("ZoneName", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public bool IsDescriptionNull() { return IsNull("Description"); }
        }

        /// <summary>
        /// Two counts per zone: devices placed in the zone, and non-deleted users whose office lies
        /// in the zone.
        /// </summary>
        public class ZoneUsedCountDataTable : TypedTable<ZoneUsedCountRow>
        {
            public ZoneUsedCountDataTable()
                : base("ZoneUsedCount", "ZoneID", typeof(int), "DeviceCount", typeof(int), "EmployeeCount", typeof(int))
            {
            }
        }

        public class ZoneUsedCountRow : TypedRow
        {
            public ZoneUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public int DeviceCount { get { return Get<int>("DeviceCount"); } set { Set("DeviceCount", value); } }
            public int EmployeeCount { get { return Get<int>("EmployeeCount"); } set { Set("EmployeeCount", value); } }
            public bool IsDeviceCountNull() { return IsNull("DeviceCount"); }
            public bool IsEmployeeCountNull() { return IsNull("EmployeeCount"); }
        }

        /// <summary>
        /// Name holds OfficeName, which GetZoneOffices selects under the alias Name.
        /// </summary>
        public class ZoneOfficeDataTable : TypedTable<ZoneOfficeRow>
        {
            public ZoneOfficeDataTable()
                : base("ZoneOffice", "OfficeID", typeof(int), "Name", typeof(string))
            {
            }
        }

        public class ZoneOfficeRow : TypedRow
        {
            public ZoneOfficeRow(DataRowBuilder builder) : base(builder) { }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        }

        /// <summary>
        /// One column; a row with a NULL PositionID is what GetAuthorizedPositions returns.
        /// </summary>
        public class OrganizationPositionIDDataTable : TypedTable<OrganizationPositionIDRow>
        {
            public OrganizationPositionIDDataTable()
                : base("OrganizationPositionID", "PositionID", typeof(int))
            {
            }
        }

        public class OrganizationPositionIDRow : TypedRow
        {
            public OrganizationPositionIDRow(DataRowBuilder builder) : base(builder) { }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public bool IsPositionIDNull() { return IsNull("PositionID"); }
        }

        /// <summary>
        /// RootPositionID is the position a cycle is built on; InsertPositionCycle and
        /// UpdateCycleName set it.
        /// </summary>
        public class PositionCycleDataTable : TypedTable<PositionCycleRow>
        {
            public PositionCycleDataTable()
                : base("PositionCycle", "CycleID", typeof(int), "CycleName", typeof(string), "RootPositionID", typeof(int))
            {
            }
        }

        public class PositionCycleRow : TypedRow
        {
            public PositionCycleRow(DataRowBuilder builder) : base(builder) { }
            public int CycleID { get { return Get<int>("CycleID"); } set { Set("CycleID", value); } }
            public string CycleName { get { return Get<string>("CycleName"); } set { Set("CycleName", value); } }
            public int RootPositionID { get { return Get<int>("RootPositionID"); } set { Set("RootPositionID", value); } }
        }

        /// <summary>
        /// One row per non-deleted user holding a position, so a position held by two users appears
        /// twice.
        /// </summary>
        public class CycleUserDataTable : TypedTable<CycleUserRow>
        {
            public CycleUserDataTable()
                : base("CycleUser", "PositionID", typeof(int), "PositionName", typeof(string), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string))
            {
            }
        }

        public class CycleUserRow : TypedRow
        {
            public CycleUserRow(DataRowBuilder builder) : base(builder) { }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public string PositionName { get { return Get<string>("PositionName"); } set { Set("PositionName", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
        }

        /// <summary>
        /// Filled from LEFT JOINs, so IsAutoRefer and the delegate columns can be NULL when the
        /// actor has no stored option or no delegate; InCycle is read through ISNULL and has no
        /// null check.
        /// </summary>
        public class DelegateOptionDataTable : TypedTable<DelegateOptionRow>
        {
            public DelegateOptionDataTable()
                : base("DelegateOption", "IsAutoRefer", typeof(bool), "InCycle", typeof(bool), "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string))
            {
            }
        }

        public class DelegateOptionRow : TypedRow
        {
            public DelegateOptionRow(DataRowBuilder builder) : base(builder) { }
            public bool IsAutoRefer { get { return Get<bool>("IsAutoRefer"); } set { Set("IsAutoRefer", value); } }
            public bool InCycle { get { return Get<bool>("InCycle"); } set { Set("InCycle", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public bool IsIsAutoReferNull() { return IsNull("IsAutoRefer"); }
            public bool IsUserIDNull() { return IsNull("UserID"); }
            public bool IsPersonelCodeNull() { return IsNull("PersonelCode"); }
            public bool IsFirstNameNull() { return IsNull("FirstName"); }
            public bool IsLastNameNull() { return IsNull("LastName"); }
        }

        /// <summary>
        /// Users are read with IsDeleted = 0, so deleted users never appear here.
        /// </summary>
        public class UserInPositionDataTable : TypedTable<UserInPositionRow>
        {
            public UserInPositionDataTable()
                : base("UserInPosition", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string))
            {
            }
        }

        public class UserInPositionRow : TypedRow
        {
            public UserInPositionRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
        }

        /// <summary>
        /// Only requests with a Month set reach this table, through RequestTableAdapter.GetData.
        /// </summary>
        public class RequestDataTable : TypedTable<RequestRow>
        {
            public RequestDataTable()
                : base("Request", "RequestID", typeof(int), "StartDate", typeof(DateTime), "Month", typeof(byte))
            {
            }
        }

        public class RequestRow : TypedRow
        {
            public RequestRow(DataRowBuilder builder) : base(builder) { }
            public int RequestID { get { return Get<int>("RequestID"); } set { Set("RequestID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public byte Month { get { return Get<byte>("Month"); } set { Set("Month", value); } }
        }
    }

    /// <summary>
    /// Typed tables for the announcement management lists, the targets of an announcement, and the
    /// announcements a user currently receives.
    /// </summary>
    public class AnnouncementDataSet : DataSet
    {
        public class AnnouncementInfoDataTable : TypedTable<AnnouncementInfoRow>
        {
            public AnnouncementInfoDataTable()
                : base("AnnouncementInfo", "AnnouncementID", typeof(int), "AnnouncementTitle", typeof(string), "AnnouncementType", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "HasAccess", typeof(bool))
            {
            }
        }

        public class AnnouncementInfoRow : TypedRow
        {
            public AnnouncementInfoRow(DataRowBuilder builder) : base(builder) { }
            public int AnnouncementID { get { return Get<int>("AnnouncementID"); } set { Set("AnnouncementID", value); } }
            public string AnnouncementTitle { get { return Get<string>("AnnouncementTitle"); } set { Set("AnnouncementTitle", value); } }
            public byte AnnouncementType { get { return Get<byte>("AnnouncementType"); } set { Set("AnnouncementType", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            /// <summary>
            /// HasAccess is computed by AnnouncementInfoTableAdapter as a CAST to bit, so it
            /// arrives as a bool.
            /// </summary>
            public bool HasAccess { get { return Get<bool>("HasAccess"); } set { Set("HasAccess", value); } }
        }

        /// <summary>
        /// TargetID holds a work group, office or organization ID, chosen by the announcement's
        /// type.
        /// </summary>
        public class AnnouncementTargetDataTable : TypedTable<AnnouncementTargetRow>
        {
            public AnnouncementTargetDataTable()
                : base("AnnouncementTarget", "AnnouncementID", typeof(int), "TargetID", typeof(int))
            {
            }
        }

        public class AnnouncementTargetRow : TypedRow
        {
            public AnnouncementTargetRow(DataRowBuilder builder) : base(builder) { }
            public int AnnouncementID { get { return Get<int>("AnnouncementID"); } set { Set("AnnouncementID", value); } }
            public int TargetID { get { return Get<int>("TargetID"); } set { Set("TargetID", value); } }
        }

        /// <summary>
        /// Filled by up to four calls into one table; Name is the name of the target that brought
        /// the announcement, and is empty for announcements to everyone.
        /// </summary>
        public class CurrentAnnouncementsDataTable : TypedTable<CurrentAnnouncementsRow>
        {
            public CurrentAnnouncementsDataTable()
                : base("CurrentAnnouncements", "AnnouncementID", typeof(int), "AnnouncementTitle", typeof(string), "AnnouncementType", typeof(byte), "Content", typeof(string), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "Name", typeof(string))
            {
            }
        }

        public class CurrentAnnouncementsRow : TypedRow
        {
            public CurrentAnnouncementsRow(DataRowBuilder builder) : base(builder) { }
            public int AnnouncementID { get { return Get<int>("AnnouncementID"); } set { Set("AnnouncementID", value); } }
            public string AnnouncementTitle { get { return Get<string>("AnnouncementTitle"); } set { Set("AnnouncementTitle", value); } }
            public byte AnnouncementType { get { return Get<byte>("AnnouncementType"); } set { Set("AnnouncementType", value); } }
            public string Content { get { return Get<string>("Content"); } set { Set("Content", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        }
    }
}

namespace Minolin.Time.Organization.OrganizationDataSetTableAdapters
{
    /// <summary>
    /// The organizations an actor works in: through the work groups and offices they operate
    /// (roles 2 and 3), or the organizations they operate (role 4).
    /// </summary>
    internal static class Scope
    {
        /// <summary>
        /// UNION merges the organizations reached through operated work groups with those reached
        /// through operated offices, dropping duplicates. Example: operating work group 4 of
        /// organization 1, office 9 of organization 1 and office 12 of organization 2 yields
        /// organizations 1 and 2.
        /// </summary>
        public const string Organizations23 = "SELECT w.OrganizationID FROM OperatorWorkGroup o JOIN WorkGroup w ON w.WorkGroupID = o.WorkGroupID WHERE o.UserID = @ActorID"
            + " UNION SELECT f.OrganizationID FROM OperatorOffice o JOIN Office f ON f.OfficeID = o.OfficeID WHERE o.UserID = @ActorID";
        /// <summary>
        /// Role 4 reaches the organizations the actor operates directly.
        /// </summary>
        public const string Organizations4 = "SELECT OrganizationID FROM OperatorOrganization WHERE UserID = @ActorID";
        /// <summary>
        /// Role 3 narrows offices to the ones the actor operates, rather than every office in their
        /// organizations.
        /// </summary>
        public const string Offices3 = "SELECT OfficeID FROM OperatorOffice WHERE UserID = @ActorID";
    }

    public class OrganizationTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// ArchiveMonth is read under the alias LockData to fit OrganizationDataTable, while the
        /// insert and update write the same value back into ArchiveMonth.
        /// </summary>
        private const string Select = "SELECT OrganizationID, OrganizationName, PositionID, WorkYearStartDay, WorkYearStartMonth, ArchiveMonth AS LockData FROM Organization";

        public OrganizationDataSet.OrganizationDataTable GetOrganizations()
        {
            return Fill(new OrganizationDataSet.OrganizationDataTable(), Select);
        }

        public OrganizationDataSet.OrganizationDataTable GetOrganizationsByNonRoleID4(int actorID)
        {
            // Roles 2 and 3: the organizations reached through the actor's work groups and
            // offices; an actor who operates none gets an empty table.
            return Fill(new OrganizationDataSet.OrganizationDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OrganizationDataTable GetOrganizationsByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.OrganizationDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OrganizationDataTable GetOrganizationByOrganizationID(byte organizationID)
        {
            // An unknown ID gives an empty table rather than an error.
            return Fill(new OrganizationDataSet.OrganizationDataTable(), Select + " WHERE OrganizationID = @ID", "@ID", organizationID);
        }

        public int? GetOrganizationDuplicate(string organizationName, byte? organizationID)
        {
            // Counts other organizations with the same name. A null organizationID, as for a new
            // organization, compares against every row; an existing ID excludes itself. Example:
            // renaming organization 3 to its own current name counts 0, while giving it the name
            // of organization 5 counts 1.
            return Scalar<int?>("SELECT COUNT(*) FROM Organization WHERE OrganizationName = @Name AND (@ID IS NULL OR OrganizationID <> @ID)", "@Name", organizationName, "@ID", organizationID);
        }

        public object InsertOrganization(string organizationName, int? positionID, byte workYearStartDay, byte workYearStartMonth, byte archiveMonth)
        {
            // The trailing SELECT is the command's only result set, so the value read back is the
            // identity SCOPE_IDENTITY() gives for the row just inserted, cast to int and returned
            // boxed.
            return Scalar<int>("INSERT INTO Organization (OrganizationName, PositionID, WorkYearStartDay, WorkYearStartMonth, ArchiveMonth) VALUES (@Name, @PositionID, @Day, @Month, @ArchiveMonth); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", organizationName, "@PositionID", positionID, "@Day", workYearStartDay, "@Month", workYearStartMonth, "@ArchiveMonth", archiveMonth);
        }

        public int UpdateOrganization(string organizationName, byte workYearStartDay, byte workYearStartMonth, int? positionID, byte archiveMonth, byte organizationID)
        {
            // Every column is overwritten, so a null positionID clears the organization's
            // position.
            return Execute("UPDATE Organization SET OrganizationName = @Name, WorkYearStartDay = @Day, WorkYearStartMonth = @Month, PositionID = @PositionID, ArchiveMonth = @ArchiveMonth WHERE OrganizationID = @ID",
                "@Name", organizationName, "@Day", workYearStartDay, "@Month", workYearStartMonth, "@PositionID", positionID, "@ArchiveMonth", archiveMonth, "@ID", organizationID);
        }

        public int Delete(byte organizationID)
        {
            return Execute("DELETE FROM Organization WHERE OrganizationID = @ID", "@ID", organizationID);
        }

        /// <summary>
        /// Marks every user's processed data invalid from the start of their employment.
        /// </summary>
        public int InvalidAllDailyInfoes()
        {
            // Each user's InvalidProcessDate becomes their earliest EmploymentHistory start; a
            // user with no history falls back to today's date without its time part. Example: a
            // user with two employment periods gets the start of the earlier one. The statement
            // has no WHERE, so every User row is updated.
            return Execute("UPDATE u SET InvalidProcessDate = ISNULL((SELECT MIN(h.StartDate) FROM EmploymentHistory h WHERE h.UserID = u.UserID), CAST(GETDATE() AS date)) FROM [User] u");
        }
    }

    public class OrganizationInfoTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.OrganizationInfoDataTable GetOrganization()
        {
            // Every organization, ID and name only, with no role scoping.
            return Fill(new OrganizationDataSet.OrganizationInfoDataTable(), "SELECT OrganizationID, OrganizationName FROM Organization");
        }
    }

    public class TitleTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT TitleID, TitleName, OrganizationID FROM Title";

        public OrganizationDataSet.TitleDataTable GetTitles() { return Fill(new OrganizationDataSet.TitleDataTable(), Select); }

        public OrganizationDataSet.TitleDataTable GetTitlesByNonRoleID4(int actorID)
        {
            // Titles of the organizations reached through the actor's work groups and offices.
            return Fill(new OrganizationDataSet.TitleDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.TitleDataTable GetTitlesByRoleID4(int actorID)
        {
            // Titles of the organizations the actor operates.
            return Fill(new OrganizationDataSet.TitleDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public int? GetTitleDuplicate(string titleName, byte organizationID, int? titleID)
        {
            // Title names need only be unique inside one organization, so the same name under
            // another organization counts 0; a null titleID, as for a new title, compares against
            // every title of that organization.
            return Scalar<int?>("SELECT COUNT(*) FROM Title WHERE TitleName = @Name AND OrganizationID = @OrganizationID AND (@ID IS NULL OR TitleID <> @ID)", "@Name", titleName, "@OrganizationID", organizationID, "@ID", titleID);
        }

        public object InsertTitle(string titleName, byte organizationID)
        {
            // Returns the new TitleID read back through SCOPE_IDENTITY().
            return Scalar<int>("INSERT INTO Title (TitleName, OrganizationID) VALUES (@Name, @OrganizationID); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", titleName, "@OrganizationID", organizationID);
        }

        public int UpdateTitle(string titleName, byte organizationID, int titleID)
        {
            // Can also move a title to another organization, since OrganizationID is overwritten.
            return Execute("UPDATE Title SET TitleName = @Name, OrganizationID = @OrganizationID WHERE TitleID = @ID", "@Name", titleName, "@OrganizationID", organizationID, "@ID", titleID);
        }

        public int DeleteTitle(int titleID) { return Execute("DELETE FROM Title WHERE TitleID = @ID", "@ID", titleID); }
    }

    public class TitleUsedCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// UsedCount counts every User row holding the title, with no IsDeleted condition, unlike
        /// the office and zone counts.
        /// </summary>
        private const string Select = "SELECT t.TitleID, (SELECT COUNT(*) FROM [User] u WHERE u.TitleID = t.TitleID) AS UsedCount FROM Title t";

        public OrganizationDataSet.TitleUsedCountDataTable GetTitlesUsedCount() { return Fill(new OrganizationDataSet.TitleUsedCountDataTable(), Select); }

        public OrganizationDataSet.TitleUsedCountDataTable GetTitlesUsedCountByNonRoleID4(int actorID)
        {
            // The scope filters on t.OrganizationID, the outer Title, while the COUNT subquery
            // keeps its own alias u.
            return Fill(new OrganizationDataSet.TitleUsedCountDataTable(), Select + " WHERE t.OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.TitleUsedCountDataTable GetTitlesUsedCountByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.TitleUsedCountDataTable(), Select + " WHERE t.OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }
    }

    public class TransportServiceTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT TransportServiceID, TransportServiceName, OrganizationID FROM TransportService";

        public OrganizationDataSet.TransportServiceDataTable GetTransportServices() { return Fill(new OrganizationDataSet.TransportServiceDataTable(), Select); }

        public OrganizationDataSet.TransportServiceDataTable GetTransportServiceByNonRoleID4(int actorID)
        {
            // Transport services of the organizations reached through the actor's work groups and
            // offices.
            return Fill(new OrganizationDataSet.TransportServiceDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.TransportServiceDataTable GetTransportServiceByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.TransportServiceDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public int? GetTransportServiceNameDuplicate(byte organizationID, int? transportServiceID, string transportServiceName)
        {
            // Names must be unique within one organization; a null transportServiceID compares
            // against all of that organization's services.
            return Scalar<int?>("SELECT COUNT(*) FROM TransportService WHERE TransportServiceName = @Name AND OrganizationID = @OrganizationID AND (@ID IS NULL OR TransportServiceID <> @ID)",
                "@Name", transportServiceName, "@OrganizationID", organizationID, "@ID", transportServiceID);
        }

        public object InsertTransportService(byte organizationID, string transportServiceName)
        {
            // Returns the new TransportServiceID read back through SCOPE_IDENTITY().
            return Scalar<int>("INSERT INTO TransportService (OrganizationID, TransportServiceName) VALUES (@OrganizationID, @Name); SELECT CAST(SCOPE_IDENTITY() AS int)", "@OrganizationID", organizationID, "@Name", transportServiceName);
        }

        public int Update(byte organizationID, string transportServiceName, int transportServiceID)
        {
            return Execute("UPDATE TransportService SET OrganizationID = @OrganizationID, TransportServiceName = @Name WHERE TransportServiceID = @ID", "@OrganizationID", organizationID, "@Name", transportServiceName, "@ID", transportServiceID);
        }

        public int Delete(int transportServiceID) { return Execute("DELETE FROM TransportService WHERE TransportServiceID = @ID", "@ID", transportServiceID); }
    }

    public class OfficeTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT OfficeID, OfficeName, ZoneID, Description FROM Office";

        public OrganizationDataSet.OfficeDataTable GetOffices() { return Fill(new OrganizationDataSet.OfficeDataTable(), Select); }

        /// <summary>
        /// Role 2 sees every office in the organizations Scope.Organizations23 yields, not only the
        /// offices it operates; role 3 is narrower.
        /// </summary>
        public OrganizationDataSet.OfficeDataTable GetAuthorizedOfficesByRoleID2(int actorID)
        {
            return Fill(new OrganizationDataSet.OfficeDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OfficeDataTable GetAuthorizedOfficesByRoleID3(int actorID)
        {
            // Only the offices the actor operates directly.
            return Fill(new OrganizationDataSet.OfficeDataTable(), Select + " WHERE OfficeID IN (" + Scope.Offices3 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OfficeDataTable GetAuthorizedOfficesByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.OfficeDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public int? GetOfficeDuplicate(string officeName, int? officeID, int zoneID)
        {
            // Office names must be unique within one zone; a null officeID compares against every
            // office of that zone.
            return Scalar<int?>("SELECT COUNT(*) FROM Office WHERE OfficeName = @Name AND ZoneID = @ZoneID AND (@ID IS NULL OR OfficeID <> @ID)", "@Name", officeName, "@ZoneID", zoneID, "@ID", officeID);
        }

        /// <summary>
        /// The office belongs to its zone's organization.
        /// </summary>
        public object InsertOffice(string officeName, int zoneID, string description)
        {
            // INSERT ... SELECT copies ZoneID and OrganizationID from the Zone row, so an unknown
            // zoneID inserts nothing and SCOPE_IDENTITY() then yields NULL.
            return Scalar<int>("INSERT INTO Office (OfficeName, ZoneID, OrganizationID, Description) SELECT @Name, ZoneID, OrganizationID, @Description FROM Zone WHERE ZoneID = @ZoneID; SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", officeName, "@ZoneID", zoneID, "@Description", description);
        }

        public int UpdateOffice(string officeName, string description, int officeID)
        {
            // Only the name and description change; the zone and organization an office was
            // inserted under stay as they were.
            return Execute("UPDATE Office SET OfficeName = @Name, Description = @Description WHERE OfficeID = @ID", "@Name", officeName, "@Description", description, "@ID", officeID);
        }

        public int DeleteOffice(int officeID) { return Execute("DELETE FROM Office WHERE OfficeID = @ID", "@ID", officeID); }

        public int DeleteAnnouncementTargets(int officeID)
        {
            // Removes this office only as the target of type 3 announcements; a target row with
            // the same ID under another type names a work group or organization and is left alone.
            return Execute("DELETE t FROM AnnouncementTarget t JOIN Announcement a ON a.AnnouncementID = t.AnnouncementID WHERE a.AnnouncementType = 3 AND t.TargetID = @ID", "@ID", officeID);
        }

        public int DeleteNoTargetAnnouncements()
        {
            // After DeleteAnnouncementTargets, an announcement whose only target was the removed
            // office has no targets left and is deleted here. Type 5 is skipped because it reaches
            // everyone without target rows. The check runs over every announcement, not only those
            // of one office.
            return Execute("DELETE a FROM Announcement a WHERE a.AnnouncementType <> 5 AND NOT EXISTS (SELECT 1 FROM AnnouncementTarget t WHERE t.AnnouncementID = a.AnnouncementID)");
        }

        /// <summary>
        /// Removes every operator assignment to this office, so no actor keeps role 3 reach through
        /// it.
        /// </summary>
        public int DeleteOfficeInRole(int officeID) { return Execute("DELETE FROM OperatorOffice WHERE OfficeID = @ID", "@ID", officeID); }
    }

    public class OfficeUsedCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Counts only users with IsDeleted = 0 in each office.
        /// </summary>
        private const string Select = "SELECT f.OfficeID, (SELECT COUNT(*) FROM [User] u WHERE u.OfficeID = f.OfficeID AND u.IsDeleted = 0) AS UsedCount FROM Office f";

        public OrganizationDataSet.OfficeUsedCountDataTable GetOfficesUsedCount() { return Fill(new OrganizationDataSet.OfficeUsedCountDataTable(), Select); }

        public OrganizationDataSet.OfficeUsedCountDataTable GetAuthorizedOfficesUsedCountByRoleID2(int actorID)
        {
            // Role 2 counts cover every office of the organizations reached through work groups
            // and offices.
            return Fill(new OrganizationDataSet.OfficeUsedCountDataTable(), Select + " WHERE f.OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OfficeUsedCountDataTable GetAuthorizedOfficesUsedCountByRoleID3(int actorID)
        {
            // Role 3 counts cover only the offices the actor operates.
            return Fill(new OrganizationDataSet.OfficeUsedCountDataTable(), Select + " WHERE f.OfficeID IN (" + Scope.Offices3 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OfficeUsedCountDataTable GetAuthorizedOfficesUsedCountByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.OfficeUsedCountDataTable(), Select + " WHERE f.OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }
    }

    public class ZoneTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT ZoneID, ZoneName, OrganizationID, Description FROM Zone";

        public OrganizationDataSet.ZoneDataTable GetZones() { return Fill(new OrganizationDataSet.ZoneDataTable(), Select); }

        public OrganizationDataSet.ZoneDataTable GetAuthorizedZoneByRoleID2(int actorID)
        {
            // Role 2 sees every zone of the organizations reached through its work groups and
            // offices.
            return Fill(new OrganizationDataSet.ZoneDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.ZoneDataTable GetAuthorizedZoneByRoleID3(int actorID)
        {
            // Role 3 sees only the zones that hold an office the actor operates.
            return Fill(new OrganizationDataSet.ZoneDataTable(), Select + " WHERE ZoneID IN (SELECT ZoneID FROM Office WHERE OfficeID IN (" + Scope.Offices3 + "))", "@ActorID", actorID);
        }

        public OrganizationDataSet.ZoneDataTable GetAuthorizedZoneByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.ZoneDataTable(), Select + " WHERE OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public int? GetZoneDuplicate(string zoneName, int? zoneID, byte organizationID)
        {
            // Zone names must be unique within one organization; a null zoneID compares against
            // all of that organization's zones.
            return Scalar<int?>("SELECT COUNT(*) FROM Zone WHERE ZoneName = @Name AND OrganizationID = @OrganizationID AND (@ID IS NULL OR ZoneID <> @ID)", "@Name", zoneName, "@OrganizationID", organizationID, "@ID", zoneID);
        }

        public object InsertZone(string zoneName, byte organizationID, string description)
        {
            // Returns the new ZoneID read back through SCOPE_IDENTITY().
            return Scalar<int>("INSERT INTO Zone (ZoneName, OrganizationID, Description) VALUES (@Name, @OrganizationID, @Description); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", zoneName, "@OrganizationID", organizationID, "@Description", description);
        }

        public int UpdateZone(string zoneName, string description, int zoneID)
        {
            // The organization is not changed here, so the offices of a zone keep the
            // OrganizationID they copied from it.
            return Execute("UPDATE Zone SET ZoneName = @Name, Description = @Description WHERE ZoneID = @ID", "@Name", zoneName, "@Description", description, "@ID", zoneID);
        }

        public int DeleteZone(int zoneID) { return Execute("DELETE FROM Zone WHERE ZoneID = @ID", "@ID", zoneID); }
    }

    public class ZoneUsedCountTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// DeviceCount counts devices by Device.ZoneID; EmployeeCount reaches users through their
        /// office's zone and skips deleted users. Example: a zone with two offices holding three
        /// and one active users, plus one deleted user, gets EmployeeCount 4.
        /// </summary>
        private const string Select = "SELECT z.ZoneID, (SELECT COUNT(*) FROM Device d WHERE d.ZoneID = z.ZoneID) AS DeviceCount,"
            + " (SELECT COUNT(*) FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID WHERE f.ZoneID = z.ZoneID AND u.IsDeleted = 0) AS EmployeeCount FROM Zone z";

        public OrganizationDataSet.ZoneUsedCountDataTable GetZonesUsedCount() { return Fill(new OrganizationDataSet.ZoneUsedCountDataTable(), Select); }

        public OrganizationDataSet.ZoneUsedCountDataTable GetAuthorizedZoneUsedCountByRoleID2(int actorID)
        {
            return Fill(new OrganizationDataSet.ZoneUsedCountDataTable(), Select + " WHERE z.OrganizationID IN (" + Scope.Organizations23 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.ZoneUsedCountDataTable GetAuthorizedZoneUsedCountByRoleID3(int actorID)
        {
            // Role 3 counts cover the zones holding the offices the actor operates.
            return Fill(new OrganizationDataSet.ZoneUsedCountDataTable(), Select + " WHERE z.ZoneID IN (SELECT ZoneID FROM Office WHERE OfficeID IN (" + Scope.Offices3 + "))", "@ActorID", actorID);
        }

        public OrganizationDataSet.ZoneUsedCountDataTable GetAuthorizedZoneUsedCountByRoleID4(int actorID)
        {
            return Fill(new OrganizationDataSet.ZoneUsedCountDataTable(), Select + " WHERE z.OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }
    }

    public class ZoneOfficeTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.ZoneOfficeDataTable GetZoneOffices(byte organizationID)
        {
            // Offices are matched on Office.OrganizationID, the value InsertOffice copies from the
            // office's zone.
            return Fill(new OrganizationDataSet.ZoneOfficeDataTable(), "SELECT OfficeID, OfficeName AS Name FROM Office WHERE OrganizationID = @OrganizationID", "@OrganizationID", organizationID);
        }
    }

    /// <summary>
    /// The positions whose subtrees an actor sees (NULL: every top-level position).
    /// </summary>
    public class OrganizationPositionIDTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.OrganizationPositionIDDataTable GetAuthorizedPositionIDByNonRoleID4(int actorID)
        {
            // The actor's own position; an actor with no position, or no User row, gives an empty
            // table.
            return Fill(new OrganizationDataSet.OrganizationPositionIDDataTable(), "SELECT PositionID FROM [User] WHERE UserID = @ActorID AND PositionID IS NOT NULL", "@ActorID", actorID);
        }

        public OrganizationDataSet.OrganizationPositionIDDataTable GetAuthorizedPositionIDsByRoleID4(int actorID)
        {
            // The root positions of the organizations the actor operates; organizations without a
            // root position add no row.
            return Fill(new OrganizationDataSet.OrganizationPositionIDDataTable(), "SELECT PositionID FROM Organization WHERE PositionID IS NOT NULL AND OrganizationID IN (" + Scope.Organizations4 + ")", "@ActorID", actorID);
        }

        public OrganizationDataSet.OrganizationPositionIDDataTable GetAuthorizedPositions()
        {
            // One row with a NULL PositionID, built without reading any table.
            return Fill(new OrganizationDataSet.OrganizationPositionIDDataTable(), "SELECT CAST(NULL AS int) AS PositionID");
        }

        public object InsertPostion(int? parentID, string positionName, byte level)
        {
            // parentID may be null; the new PositionID is read back through SCOPE_IDENTITY().
            return Scalar<int>("INSERT INTO Position (ParentID, PositionName, [Level]) VALUES (@ParentID, @Name, @Level); SELECT CAST(SCOPE_IDENTITY() AS int)", "@ParentID", parentID, "@Name", positionName, "@Level", level);
        }

        public int UpdatePosition(string positionName, int positionID)
        {
            return Execute("UPDATE Position SET PositionName = @Name WHERE PositionID = @ID", "@Name", positionName, "@ID", positionID);
        }

        public int UpdatePositionParentID(int? parentID, int positionID)
        {
            // Only this row changes; its descendants keep their ParentID links to it, so the
            // recursive walk in GetCycleUsers finds them under the new parent as well.
            return Execute("UPDATE Position SET ParentID = @ParentID WHERE PositionID = @ID", "@ParentID", parentID, "@ID", positionID);
        }

        public int DeletePosition(int positionID) { return Execute("DELETE FROM Position WHERE PositionID = @ID", "@ID", positionID); }
    }

    public class UserTableAdapter : TableAdapterBase
    {
        public object GetPositionsCount(int positionID)
        {
            // Counts non-deleted users holding the position and returns the count boxed as object.
            return Scalar<int>("SELECT COUNT(*) FROM [User] WHERE PositionID = @PositionID AND IsDeleted = 0", "@PositionID", positionID);
        }
    }

    public class UserInPositionTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.UserInPositionDataTable GetUsersInPosition(int positionID)
        {
            // The non-deleted users holding exactly this position.
            return Fill(new OrganizationDataSet.UserInPositionDataTable(), "SELECT UserID, PersonelCode, FirstName, LastName FROM [User] WHERE PositionID = @PositionID AND IsDeleted = 0", "@PositionID", positionID);
        }
    }

    public class PositionCycleTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.PositionCycleDataTable GetCycles()
        {
            return Fill(new OrganizationDataSet.PositionCycleDataTable(), "SELECT CycleID, CycleName, RootPositionID FROM PositionCycle");
        }

        public int? GetDuplicateCycleName(string cycleName, int? cycleID)
        {
            // A null cycleID, as for a new cycle, compares against every cycle name; an existing
            // ID excludes itself.
            return Scalar<int?>("SELECT COUNT(*) FROM PositionCycle WHERE CycleName = @Name AND (@ID IS NULL OR CycleID <> @ID)", "@Name", cycleName, "@ID", cycleID);
        }

        public object InsertPositionCycle(string cycleName, int rootPositionID)
        {
            // Returns the new CycleID read back through SCOPE_IDENTITY().
            return Scalar<int>("INSERT INTO PositionCycle (CycleName, RootPositionID) VALUES (@Name, @Root); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", cycleName, "@Root", rootPositionID);
        }

        public int UpdateCycleName(string cycleName, int rootPositionID, int cycleID)
        {
            // Sets the root position as well as the name.
            return Execute("UPDATE PositionCycle SET CycleName = @Name, RootPositionID = @Root WHERE CycleID = @ID", "@Name", cycleName, "@Root", rootPositionID, "@ID", cycleID);
        }

        public int UpdatePositionCycleID(int cycleID, int positionID)
        {
            // Tags one Position row with the cycle; GetCycleUsersByCycleID reads this tag.
            return Execute("UPDATE Position SET CycleID = @CycleID WHERE PositionID = @PositionID", "@CycleID", cycleID, "@PositionID", positionID);
        }

        public int UpdatePositionCycleIDsToNull(int cycleID)
        {
            // Clears the cycle from every position that carries it, so run before DeleteCycle no
            // Position row is left pointing at the removed cycle.
            return Execute("UPDATE Position SET CycleID = NULL WHERE CycleID = @CycleID", "@CycleID", cycleID);
        }

        public int DeleteCycle(int cycleID) { return Execute("DELETE FROM PositionCycle WHERE CycleID = @ID", "@ID", cycleID); }
    }

    public class CycleUserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The inner join with IsDeleted = 0 keeps only positions held by a non-deleted user, one
        /// row per such user; vacant positions never appear.
        /// </summary>
        private const string Select = "SELECT p.PositionID, p.PositionName, u.PersonelCode, u.FirstName, u.LastName FROM Position p JOIN [User] u ON u.PositionID = p.PositionID AND u.IsDeleted = 0";

        /// <summary>
        /// The people in the positions under the position.
        /// </summary>
        public OrganizationDataSet.CycleUserDataTable GetCycleUsers(int positionID)
        {
            // The recursive CTE starts at the direct children and adds each level below, so the
            // position itself is left out. Example: with 2 and 3 under 1, and 5 under 2,
            // positionID 1 gives Tree {2, 3, 5} and positionID 5 gives an empty table.
            return Fill(new OrganizationDataSet.CycleUserDataTable(), "WITH Tree AS (SELECT PositionID FROM Position WHERE ParentID = @PositionID UNION ALL SELECT c.PositionID FROM Position c JOIN Tree t ON c.ParentID = t.PositionID) "
                + Select + " WHERE p.PositionID IN (SELECT PositionID FROM Tree)", "@PositionID", positionID);
        }

        public OrganizationDataSet.CycleUserDataTable GetCycleUser(int positionID)
        {
            // Only the position itself, one row per non-deleted user holding it.
            return Fill(new OrganizationDataSet.CycleUserDataTable(), Select + " WHERE p.PositionID = @PositionID", "@PositionID", positionID);
        }

        public OrganizationDataSet.CycleUserDataTable GetCycleUsersByCycleID(int cycleID)
        {
            // Users holding any position tagged with the cycle through UpdatePositionCycleID.
            return Fill(new OrganizationDataSet.CycleUserDataTable(), Select + " WHERE p.CycleID = @CycleID", "@CycleID", cycleID);
        }
    }

    public class DelegateOptionTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The actor's options (defaults when they have none) with the user they delegate to.
        /// </summary>
        public OrganizationDataSet.DelegateOptionDataTable GetDelegateOption(int actorID)
        {
            // Starting from the actor's User row with LEFT JOINs keeps the actor's row even when
            // no DelegateOption exists: IsAutoRefer and the delegate columns then come back NULL
            // and InCycle is forced to 0. An unknown actorID gives an empty table.
            return Fill(new OrganizationDataSet.DelegateOptionDataTable(), "SELECT o.IsAutoRefer, ISNULL(o.InCycle, 0) AS InCycle, o.DelegatedUserID AS UserID, d.PersonelCode, d.FirstName, d.LastName"
                + " FROM [User] a LEFT JOIN DelegateOption o ON o.UserID = a.UserID LEFT JOIN [User] d ON d.UserID = o.DelegatedUserID WHERE a.UserID = @ActorID", "@ActorID", actorID);
        }

        public int UpdateDelegateOption(bool? isAutoRefer, int? delegatedUserID, bool inCycle, int actorID)
        {
            // Updates the actor's option row; when @@ROWCOUNT shows no row was updated, inserts
            // one. The INSERT selects from User, so an actorID with no User row inserts nothing.
            // isAutoRefer and delegatedUserID may be null.
            return Execute("UPDATE DelegateOption SET IsAutoRefer = @IsAutoRefer, DelegatedUserID = @DelegatedUserID, InCycle = @InCycle WHERE UserID = @ActorID;"
                + " IF @@ROWCOUNT = 0 INSERT INTO DelegateOption (UserID, IsAutoRefer, DelegatedUserID, InCycle) SELECT UserID, @IsAutoRefer, @DelegatedUserID, @InCycle FROM [User] WHERE UserID = @ActorID;",
                "@IsAutoRefer", isAutoRefer, "@DelegatedUserID", delegatedUserID, "@InCycle", inCycle, "@ActorID", actorID);
        }
    }

    /// <summary>
    /// The monthly requests, whose month bounds follow the organization's work year.
    /// </summary>
    public class RequestTableAdapter : TableAdapterBase
    {
        public OrganizationDataSet.RequestDataTable GetData()
        {
            // Requests without a Month are left out.
            return Fill(new OrganizationDataSet.RequestDataTable(), "SELECT RequestID, StartDate, [Month] FROM Request WHERE [Month] IS NOT NULL");
        }

        public int UpdateRequest(DateTime monthStartDate, DateTime monthEndDate, int requestID)
        {
            // Writes month bounds computed by the caller; only these two columns change.
            return Execute("UPDATE Request SET MonthStartDate = @Start, MonthEndDate = @End WHERE RequestID = @ID", "@Start", monthStartDate, "@End", monthEndDate, "@ID", requestID);
        }
    }
}

namespace Minolin.Time.Organization.AnnouncementDataSetTableAdapters
{
    /// <summary>
    /// AnnouncementType: 2 work groups, 3 offices, 4 organizations, 5 everyone (the client's numbering); the targets are
    /// those IDs. The management lists show what an actor's role reaches: work groups and offices
    /// they operate (roles 2 and 3), anything in the organizations they operate (4), everything (5).
    /// </summary>
    internal static class Reach
    {
        /// <summary>
        /// Type 5 passes for every actor; other types pass when some target row names a work group
        /// (type 2) or office (type 3) the actor operates, and type 4 never passes. Example: an
        /// actor operating office 9 reaches a type 3 announcement targeting offices 9 and 12, but
        /// not one targeting only office 12.
        /// </summary>
        public const string Role23 = "(a.AnnouncementType = 5 OR EXISTS (SELECT 1 FROM AnnouncementTarget t WHERE t.AnnouncementID = a.AnnouncementID AND ("
            + "(a.AnnouncementType = 2 AND t.TargetID IN (SELECT WorkGroupID FROM OperatorWorkGroup WHERE UserID = @ActorID))"
            + " OR (a.AnnouncementType = 3 AND t.TargetID IN (SELECT OfficeID FROM OperatorOffice WHERE UserID = @ActorID)))))";
        /// <summary>
        /// Reaches type 4 targets that are operated organizations, and type 3 and type 2 targets
        /// whose office or work group lies in an operated organization, through the OrganizationID
        /// of Office and WorkGroup.
        /// </summary>
        public const string Role4 = "(a.AnnouncementType = 5 OR EXISTS (SELECT 1 FROM AnnouncementTarget t WHERE t.AnnouncementID = a.AnnouncementID AND ("
            + "(a.AnnouncementType = 4 AND t.TargetID IN (SELECT OrganizationID FROM OperatorOrganization WHERE UserID = @ActorID))"
            + " OR (a.AnnouncementType = 3 AND t.TargetID IN (SELECT f.OfficeID FROM Office f JOIN OperatorOrganization o ON o.OrganizationID = f.OrganizationID WHERE o.UserID = @ActorID))"
            + " OR (a.AnnouncementType = 2 AND t.TargetID IN (SELECT w.WorkGroupID FROM WorkGroup w JOIN OperatorOrganization o ON o.OrganizationID = w.OrganizationID WHERE o.UserID = @ActorID)))))";
        public const string Current = "a.StartDate <= @Today AND a.EndDate >= @Today";
        public const string Future = "a.StartDate > @Today";
        public const string Expired = "a.EndDate < @Today";
    }

    public class AnnouncementTableAdapter : TableAdapterBase
    {
        public int? GetAnnoucementTitleDuplicate(int? announcementID, string announcementTitle)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Announcement WHERE AnnouncementTitle = @Title AND (@ID IS NULL OR AnnouncementID <> @ID)", "@Title", announcementTitle, "@ID", announcementID);
        }

        public object InsertAnnouncement(string announcementTitle, string content, DateTime startDate, DateTime endDate, byte announcementType)
        {
            return Scalar<int>("INSERT INTO Announcement (AnnouncementTitle, Content, StartDate, EndDate, AnnouncementType) VALUES (@Title, @Content, @Start, @End, @Type); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Title", announcementTitle, "@Content", content, "@Start", startDate, "@End", endDate, "@Type", announcementType);
        }

        public int Update(string announcementTitle, string content, DateTime startDate, DateTime endDate, byte announcementType, int announcementID)
        {
            return Execute("UPDATE Announcement SET AnnouncementTitle = @Title, Content = @Content, StartDate = @Start, EndDate = @End, AnnouncementType = @Type WHERE AnnouncementID = @ID",
                "@Title", announcementTitle, "@Content", content, "@Start", startDate, "@End", endDate, "@Type", announcementType, "@ID", announcementID);
        }

        public int Delete(int announcementID) { return Execute("DELETE FROM Announcement WHERE AnnouncementID = @ID", "@ID", announcementID); }
    }

    public class AnnouncementTargetTableAdapter : TableAdapterBase
    {
        public AnnouncementDataSet.AnnouncementTargetDataTable GetAnnouncementTargets(int announcementID)
        {
            return Fill(new AnnouncementDataSet.AnnouncementTargetDataTable(), "SELECT AnnouncementID, TargetID FROM AnnouncementTarget WHERE AnnouncementID = @ID", "@ID", announcementID);
        }

        public int Insert(int announcementID, int targetID)
        {
            return Execute("INSERT INTO AnnouncementTarget (AnnouncementID, TargetID) VALUES (@ID, @TargetID)", "@ID", announcementID, "@TargetID", targetID);
        }

        public int DeleteTargets(int announcementID) { return Execute("DELETE FROM AnnouncementTarget WHERE AnnouncementID = @ID", "@ID", announcementID); }
    }

    public class AnnouncementInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// hasAccess and where are SQL fragments spliced into the text, while args are name and
        /// value pairs passed on to Fill; the newest start date comes first.
        /// </summary>
        private AnnouncementDataSet.AnnouncementInfoDataTable Get(string hasAccess, string where, params object[] args)
        {
            return Fill(new AnnouncementDataSet.AnnouncementInfoDataTable(), "SELECT a.AnnouncementID, a.AnnouncementTitle, a.AnnouncementType, a.StartDate, a.EndDate, CAST(" + hasAccess + " AS bit) AS HasAccess FROM Announcement a WHERE " + where + " ORDER BY a.StartDate DESC", args);
        }

        /// <summary>
        /// HasAccess is 0 for type 5 and 1 for every other type, so roles 2 to 4 list announcements
        /// to everyone but marked without access; role 5 passes the literal 1 instead.
        /// </summary>
        private const string Operated = "CASE WHEN a.AnnouncementType = 5 THEN 0 ELSE 1 END";

        public AnnouncementDataSet.AnnouncementInfoDataTable GetCurrentAnnouncementInfoes2and3(int actorID, DateTime today) { return Get(Operated, Reach.Current + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetFutureAnnouncementInfoes2and3(int actorID, DateTime today) { return Get(Operated, Reach.Future + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetExpiredAnnouncementInfoes2and3(int actorID, DateTime today) { return Get(Operated, Reach.Expired + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        /// <summary>
        /// Role 4 variants take the same two values in the other argument order.
        /// </summary>
        public AnnouncementDataSet.AnnouncementInfoDataTable GetCurrentAnnouncementInfoes4(DateTime today, int actorID) { return Get(Operated, Reach.Current + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetFutureAnnouncementInfoes4(DateTime today, int actorID) { return Get(Operated, Reach.Future + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetExpiredAnnouncementInfoes4(DateTime today, int actorID) { return Get(Operated, Reach.Expired + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        /// <summary>
        /// Role 5 has no reach condition: every announcement in the window, each with HasAccess 1.
        /// </summary>
        public AnnouncementDataSet.AnnouncementInfoDataTable GetCurrentAnnouncementInfoes5(DateTime today) { return Get("1", Reach.Current, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetFutureAnnouncementInfoes5(DateTime today) { return Get("1", Reach.Future, "@Today", today); }
        public AnnouncementDataSet.AnnouncementInfoDataTable GetExpiredAnnouncementInfoes5(DateTime today) { return Get("1", Reach.Expired, "@Today", today); }

        public string GetAnnouncementContent(int announcementID)
        {
            // The content is read separately from the lists, one announcement at a time.
            return Scalar<string>("SELECT Content FROM Announcement WHERE AnnouncementID = @ID", "@ID", announcementID);
        }
    }

    public class CommonTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Uses the same Reach fragments as AnnouncementInfoTableAdapter, so each count matches the
        /// list of the same role and window.
        /// </summary>
        private int? Count(string where, params object[] args)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Announcement a WHERE " + where, args);
        }

        public int? GetCurrentAnnouncementCount2and3(int actorID, DateTime today) { return Count(Reach.Current + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        public int? GetFutureAnnouncementCount2and3(int actorID, DateTime today) { return Count(Reach.Future + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        public int? GetExpiredAnnouncementCount2and3(int actorID, DateTime today) { return Count(Reach.Expired + " AND " + Reach.Role23, "@ActorID", actorID, "@Today", today); }
        public int? GetCurrentAnnouncementCount4(DateTime today, int actorID) { return Count(Reach.Current + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        public int? GetFutureAnnouncementCount4(DateTime today, int actorID) { return Count(Reach.Future + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        public int? GetExpiredAnnouncementCount4(DateTime today, int actorID) { return Count(Reach.Expired + " AND " + Reach.Role4, "@ActorID", actorID, "@Today", today); }
        public int? GetCurrentAnnouncementCount5(DateTime today) { return Count(Reach.Current, "@Today", today); }
        public int? GetFutureAnnouncementCount5(DateTime today) { return Count(Reach.Future, "@Today", today); }
        public int? GetExpiredAnnouncementCount5(DateTime today) { return Count(Reach.Expired, "@Today", today); }
    }

    /// <summary>
    /// The current announcements a user receives: to everyone, to their organization, office or
    /// current work group, each named after that target.
    /// </summary>
    public class CurrentAnnouncementsTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The select list ends with a comma; each fill appends its Name expression and then one of
        /// the FROM fragments below.
        /// </summary>
        private const string Select = "SELECT a.AnnouncementID, a.AnnouncementTitle, a.AnnouncementType, a.Content, a.StartDate, a.EndDate, ";
        /// <summary>
        /// Reaches only the announcements targeting the office on the user's own User row.
        /// </summary>
        private const string Office = " FROM Announcement a JOIN AnnouncementTarget t ON t.AnnouncementID = a.AnnouncementID JOIN Office f ON f.OfficeID = t.TargetID"
            + " JOIN [User] u ON u.OfficeID = f.OfficeID WHERE a.AnnouncementType = 3 AND u.UserID = @ActorID AND " + Reach.Current;
        /// <summary>
        /// Reaches the organization of the user's office, joined through Office.OrganizationID.
        /// </summary>
        private const string Organization = " FROM Announcement a JOIN AnnouncementTarget t ON t.AnnouncementID = a.AnnouncementID JOIN Organization o ON o.OrganizationID = t.TargetID"
            + " JOIN Office f ON f.OrganizationID = o.OrganizationID JOIN [User] u ON u.OfficeID = f.OfficeID WHERE a.AnnouncementType = 4 AND u.UserID = @ActorID AND " + Reach.Current;
        private const string WorkGroup = " FROM Announcement a JOIN AnnouncementTarget t ON t.AnnouncementID = a.AnnouncementID JOIN WorkGroup w ON w.WorkGroupID = t.TargetID"
            + " JOIN UserWorkGroup uw ON uw.WorkGroupID = w.WorkGroupID AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate >= @Today) WHERE a.AnnouncementType = 2 AND uw.UserID = @ActorID AND " + Reach.Current;
        /// <summary>
        /// Announcements to everyone need no target or user join.
        /// </summary>
        private const string Global = " FROM Announcement a WHERE a.AnnouncementType = 5 AND " + Reach.Current;

        /// <summary>
        /// Kept for the callers that set it; the fills always add to the table they are given.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;

        public int FillCurrentGlobalAnnouncement(AnnouncementDataSet.CurrentAnnouncementsDataTable table, DateTime today)
        {
            // N'' gives announcements to everyone an empty Name. The returned Count is read from
            // the table after this fill, so rows from earlier fills into the same table are
            // included.
            return Fill(table, Select + "N'' AS Name" + Global, "@Today", today).Count;
        }

        public int FillCurrentOfficeAnnouncements(AnnouncementDataSet.CurrentAnnouncementsDataTable table, DateTime today, int actorID)
        {
            // The office fill names each row after the targeted office.
            return Fill(table, Select + "f.OfficeName AS Name" + Office, "@Today", today, "@ActorID", actorID).Count;
        }

        public int FillCurrentOrganizationAnnouncements(AnnouncementDataSet.CurrentAnnouncementsDataTable table, DateTime today, int actorID)
        {
            // The organization fill names each row after the targeted organization.
            return Fill(table, Select + "o.OrganizationName AS Name" + Organization, "@Today", today, "@ActorID", actorID).Count;
        }

        public int FillCurrentWorkGroupAnnouncements(AnnouncementDataSet.CurrentAnnouncementsDataTable table, int actorID, DateTime today)
        {
            // The work-group fill names each row after the group; an announcement targeting two
            // groups the user belongs to on @Today yields two rows.
            return Fill(table, Select + "w.WorkGroupName AS Name" + WorkGroup, "@Today", today, "@ActorID", actorID).Count;
        }

        /// <summary>
        /// Each count reuses the FROM fragment of the matching fill, so it counts the rows that
        /// fill would add.
        /// </summary>
        public int? GetCurrentGlobalAnnouncementCount(DateTime today) { return Scalar<int?>("SELECT COUNT(*)" + Global, "@Today", today); }
        public int? GetCurrentOfficeAnnouncementCount(DateTime today, int actorID) { return Scalar<int?>("SELECT COUNT(*)" + Office, "@Today", today, "@ActorID", actorID); }
        public int? GetCurrentOrganizationAnnouncementCount(DateTime today, int actorID) { return Scalar<int?>("SELECT COUNT(*)" + Organization, "@Today", today, "@ActorID", actorID); }
        public int? GetCurrentWorkGroupAnnouncementCount(int actorID, DateTime today) { return Scalar<int?>("SELECT COUNT(*)" + WorkGroup, "@Today", today, "@ActorID", actorID); }
    }
}
