/*
 * Defines typed tables for a person's record, employment periods, work group periods, personal law
 * profiles, rights and access templates, plus table adapters that read and write them with SQL
 * Server statements. Each adapter method builds SQL text and an argument array of alternating
 * parameter names and values. It passes them to Fill, to load a new typed table, to Scalar, to
 * read one value such as a new identity, or to Execute. The column aliases in each SELECT line up
 * with the name/type pairs in the matching table constructor. Several writes come in pairs that
 * must run in order: UpdateUserProfile clears the profile's details before InsertProfileDetail
 * re-adds them, and UpdateAccessTemplate clears the template's details before InsertDetail and
 * ApplyTemplate. Queries that depend on "now" use DateTime.Today.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;

namespace Minolin.Time.User
{
    /// <summary>
    /// The tables of the user screens: people's records, employment, work groups, personal law
    /// profiles and rights. Rows are read with DataRowExtensions.Field.
    /// </summary>
    public partial class UserDataSet
    {
        /// <summary>
        /// Columns are given as alternating name and type pairs that follow
        /// UserInfoTableAdapter.Select's output, including its aliases, for example
        /// EmploymentStartDate for eh.StartDate and TemporaryWorkGroupID for tw.WorkGroupID.
        /// </summary>
        public class UserInfoDataTable : TypedTable<UserInfoRow>
        {
            public UserInfoDataTable()
                : base("UserInfo", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "FatherName", typeof(string),
                      "NationalCode", typeof(string), "UserName", typeof(string), "RoleID", typeof(byte), "UserStatusID", typeof(byte), "IsDeleted", typeof(bool),
                      "PositionID", typeof(int), "OfficeID", typeof(int), "OfficeName", typeof(string), "OrganizationID", typeof(byte), "OrganizationName", typeof(string),
                      "WorkYearStartDay", typeof(byte), "WorkYearStartMonth", typeof(byte), "ZoneID", typeof(int), "ZoneName", typeof(string), "WorkGroupID", typeof(int),
                      "WorkGroupName", typeof(string), "ShiftTypeID", typeof(byte), "IsAutoRefer", typeof(bool), "TemporaryWorkGroupID", typeof(int), "AccessTemplateID", typeof(int), "AccessTemplateName", typeof(string),
                      "ThumbImage", typeof(byte[]), "CellPhone", typeof(string), "Email", typeof(string), "HomePhone", typeof(string), "EmergencyPhone", typeof(string),
                      "Address", typeof(string), "BankAccount", typeof(string), "BirthDate", typeof(DateTime), "Gender", typeof(bool), "MaritalStatusID", typeof(byte),
                      "BodyStatusID", typeof(byte), "EducationLevelID", typeof(byte), "CountryID", typeof(byte), "ProvinceID", typeof(int), "CityID", typeof(int),
                      "TitleID", typeof(int), "TransportServiceID", typeof(int), "AuthenticationTypeID", typeof(byte), "ConcurrencyData", typeof(byte[]),
                      "EmploymentTypeID", typeof(byte), "EmploymentStartDate", typeof(DateTime), "EmploymentEndDate", typeof(DateTime), "EmploymentExpireDate", typeof(DateTime),
                      "CardID", typeof(int), "HasIndividualLaw", typeof(bool), "HasIndividualShift", typeof(bool), "LocalSettings", typeof(string))
            {
            }
        }

        /// <summary>
        /// UserID is the only column with a typed property; the other columns in UserInfoDataTable
        /// have none here.
        /// </summary>
        public class UserInfoRow : TypedRow
        {
            public UserInfoRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
        }

        public class EmploymentHistoryDataTable : TypedTable<EmploymentHistoryRow>
        {
            public EmploymentHistoryDataTable()
                : base("EmploymentHistory", "UserID", typeof(int), "EmploymentTypeID", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ExpireDate", typeof(DateTime),
                      "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "OfficeID", typeof(int))
            {
            }
        }

        /// <summary>
        /// PersonelCode, FirstName, LastName and OfficeID are loaded only by
        /// GetWorkGroupEmployments; GetEmploymentHistories leaves them empty.
        /// </summary>
        public class EmploymentHistoryRow : TypedRow
        {
            public EmploymentHistoryRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            /// <summary>
            /// ExpireDate can be stored as NULL because InsertEmploymentHistory and
            /// UpdateExpireDate take a DateTime?, so test this before reading ExpireDate.
            /// </summary>
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }

        public class UserWorkGroupDataTable : TypedTable<UserWorkGroupRow>
        {
            public UserWorkGroupDataTable()
                : base("UserWorkGroup", "UserWorkGroupID", typeof(int), "WorkGroupID", typeof(int), "WorkGroupName", typeof(string), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime),
                      "IsTemporary", typeof(bool), "ShiftTypeID", typeof(byte))
            {
            }
        }

        /// <summary>
        /// UserWorkGroupID holds a UserWorkGroupID for normal rows but a TemporaryGroupID when
        /// IsTemporary is true (see GetUserWorkGroups). Pass only the latter kind to
        /// DeleteTemporaryWorkGroup.
        /// </summary>
        public class UserWorkGroupRow : TypedRow
        {
            public UserWorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int UserWorkGroupID { get { return Get<int>("UserWorkGroupID"); } set { Set("UserWorkGroupID", value); } }
        }

        /// <summary>
        /// EndDate is not a stored column. GetUserLawProfiles derives it from the start of the
        /// person's next profile.
        /// </summary>
        public class UserLawProfileDataTable : TypedTable<UserLawProfileRow>
        {
            public UserLawProfileDataTable()
                : base("UserLawProfile", "UserProfileID", typeof(int), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ExpireDate", typeof(DateTime))
            {
            }
        }

        public class UserLawProfileRow : TypedRow
        {
            public UserLawProfileRow(DataRowBuilder builder) : base(builder) { }
            public int UserProfileID { get { return Get<int>("UserProfileID"); } set { Set("UserProfileID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
        }

        public class LawValueDataTable : TypedTable<LawValueRow>
        {
            public LawValueDataTable()
                : base("LawValue", "LawID", typeof(int), "Value", typeof(string), "IsDefault", typeof(bool))
            {
            }
        }

        /// <summary>
        /// IsDefault is false for a value from the person's own profile and true for one from the
        /// work group's profile, as set by GetLawValues.
        /// </summary>
        public class LawValueRow : TypedRow
        {
            public LawValueRow(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            public bool IsDefault { get { return Get<bool>("IsDefault"); } set { Set("IsDefault", value); } }
        }

        public class AccessDataTable : TypedTable<AccessRow>
        {
            public AccessDataTable()
                : base("Access", "AccessID", typeof(int), "AccessName", typeof(string), "ParentID", typeof(int), "IsGranted", typeof(bool))
            {
            }
        }

        /// <summary>
        /// IsGranted is computed by the adapter query that fills the table, not read from Access
        /// itself.
        /// </summary>
        public class AccessRow : TypedRow
        {
            public AccessRow(DataRowBuilder builder) : base(builder) { }
            public int AccessID { get { return Get<int>("AccessID"); } set { Set("AccessID", value); } }
            public string AccessName { get { return Get<string>("AccessName"); } set { Set("AccessName", value); } }
            public int ParentID { get { return Get<int>("ParentID"); } set { Set("ParentID", value); } }
            public bool IsGranted { get { return Get<bool>("IsGranted"); } set { Set("IsGranted", value); } }
            /// <summary>
            /// ParentID can be NULL in the Access table, so test this before reading ParentID.
            /// </summary>
            public bool IsParentIDNull() { return IsNull("ParentID"); }
        }

        public class AccessTemplateDataTable : TypedTable<AccessTemplateRow>
        {
            public AccessTemplateDataTable()
                : base("AccessTemplate", "AccessTemplateID", typeof(int), "AccessTemplateName", typeof(string), "OrganizationID", typeof(byte), "Status", typeof(bool), "UserCount", typeof(int))
            {
            }
        }

        public class AccessTemplateRow : TypedRow
        {
            public AccessTemplateRow(DataRowBuilder builder) : base(builder) { }
            public int AccessTemplateID { get { return Get<int>("AccessTemplateID"); } set { Set("AccessTemplateID", value); } }
            public string AccessTemplateName { get { return Get<string>("AccessTemplateName"); } set { Set("AccessTemplateName", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            /// <summary>
            /// UserCount is computed by AccessTemplateTableAdapter.Select and counts only people
            /// who are not deleted.
            /// </summary>
            public int UserCount { get { return Get<int>("UserCount"); } set { Set("UserCount", value); } }
        }

        /// <summary>
        /// A generic ID and count pair. GetOperatorCounts puts a role and its number of people in
        /// it. GetOperatorTargets puts target IDs in it, with Count always 0.
        /// </summary>
        public class IDCountDataTable : TypedTable<IDCountRow>
        {
            public IDCountDataTable()
                : base("IDCount", "ID", typeof(int), "Count", typeof(int))
            {
            }
        }

        public class IDCountRow : TypedRow
        {
            public IDCountRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public int Count { get { return Get<int>("Count"); } set { Set("Count", value); } }
        }
    }
}

namespace Minolin.Time.User.UserDataSetTableAdapters
{
    /// <summary>
    /// People's records. @RoleID/@ActorID limit a list to the people the actor controls (role 2
    /// their work groups, 3 their offices, 4 their organizations, 5 everyone, any other role only
    /// themselves); a NULL @RoleID lists everyone.
    /// </summary>
    public class UserInfoTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, u.FatherName, u.NationalCode, u.UserName, u.RoleID, u.UserStatusID, u.IsDeleted,"
            + " u.PositionID, u.OfficeID, f.OfficeName, f.OrganizationID, g.OrganizationName, g.WorkYearStartDay, g.WorkYearStartMonth, f.ZoneID, z.ZoneName,"
            + " uw.WorkGroupID, uw.WorkGroupName, uw.ShiftTypeID, (SELECT o.IsAutoRefer FROM DelegateOption o WHERE o.UserID = u.UserID) AS IsAutoRefer, tw.WorkGroupID AS TemporaryWorkGroupID, u.AccessTemplateID, t.AccessTemplateName, u.ThumbImage, u.CellPhone, u.Email,"
            + " u.HomePhone, u.EmergencyPhone, u.Address, u.BankAccount, u.BirthDate, u.Gender, u.MaritalStatusID, u.BodyStatusID, u.EducationLevelID, u.CountryID,"
            + " u.ProvinceID, u.CityID, u.TitleID, u.TransportServiceID, u.AuthenticationTypeID, u.LocalSettings, CAST(u.ConcurrencyData AS varbinary(8)) AS ConcurrencyData,"
            + " eh.EmploymentTypeID, eh.StartDate AS EmploymentStartDate, eh.EndDate AS EmploymentEndDate, eh.ExpireDate AS EmploymentExpireDate,"
            + " (SELECT TOP 1 a.CardID FROM CardAssign a WHERE a.UserID = u.UserID AND (a.ExpireDate IS NULL OR a.ExpireDate > @Date) ORDER BY a.AssignDate DESC) AS CardID,"
            + " CAST(CASE WHEN EXISTS (SELECT 1 FROM UserProfile up WHERE up.UserID = u.UserID) THEN 1 ELSE 0 END AS bit) AS HasIndividualLaw,"
            + " CAST(CASE WHEN EXISTS (SELECT 1 FROM UserShift us WHERE us.UserID = u.UserID) THEN 1 ELSE 0 END AS bit) AS HasIndividualShift"
            + " FROM [User] u LEFT JOIN Office f ON f.OfficeID = u.OfficeID LEFT JOIN Organization g ON g.OrganizationID = f.OrganizationID LEFT JOIN Zone z ON z.ZoneID = f.ZoneID"
            + " LEFT JOIN AccessTemplate t ON t.AccessTemplateID = u.AccessTemplateID"
            + " OUTER APPLY (SELECT TOP 1 w.WorkGroupID, wg.WorkGroupName, wg.ShiftTypeID FROM UserWorkGroup w JOIN WorkGroup wg ON wg.WorkGroupID = w.WorkGroupID WHERE w.UserID = u.UserID AND w.StartDate <= @Date AND (w.EndDate IS NULL OR w.EndDate >= @Date) ORDER BY w.StartDate DESC) uw"
            + " OUTER APPLY (SELECT TOP 1 x.WorkGroupID FROM UserTemporaryWorkGroup x WHERE x.UserID = u.UserID AND x.StartDate <= @Date AND x.EndDate >= @Date AND (x.ExpireDate IS NULL OR x.ExpireDate > @Date)) tw"
            + " OUTER APPLY (SELECT TOP 1 h.EmploymentTypeID, h.StartDate, h.EndDate, h.ExpireDate FROM EmploymentHistory h WHERE h.UserID = u.UserID ORDER BY h.StartDate DESC) eh";

        /// <summary>
        /// Begins with " AND", so it must follow a WHERE condition. Role 4 matches through the
        /// office's organization, and role 2 through the current work group (uw). A person with no
        /// office, or with no work group period covering today, is therefore seen by those roles
        /// only when they are the actor themselves.
        /// </summary>
        private const string Scope = " AND (@RoleID IS NULL OR @RoleID = 5 OR u.UserID = @ActorID"
            + " OR (@RoleID = 4 AND EXISTS (SELECT 1 FROM OperatorOrganization oo WHERE oo.UserID = @ActorID AND oo.OrganizationID = f.OrganizationID))"
            + " OR (@RoleID = 3 AND EXISTS (SELECT 1 FROM OperatorOffice oo WHERE oo.UserID = @ActorID AND oo.OfficeID = u.OfficeID))"
            + " OR (@RoleID = 2 AND EXISTS (SELECT 1 FROM OperatorWorkGroup ow WHERE ow.UserID = @ActorID AND ow.WorkGroupID = uw.WorkGroupID)))";

        private UserDataSet.UserInfoDataTable Query(string where, byte? roleID, int actorID, params object[] args)
        {
            return Fill(new UserDataSet.UserInfoDataTable(), Select + " WHERE " + where + Scope + " ORDER BY u.PersonelCode",
                new object[] { "@Date", DateTime.Today, "@RoleID", roleID, "@ActorID", actorID }.Concat(args).ToArray());
        }

        public UserDataSet.UserInfoDataTable GetUserInfoByUserID(int userID, byte? roleID, int actorID)
        {
            // Yields an empty table both when the ID does not exist and when the actor's scope
            // excludes that person.
            return Query("u.UserID = @UserID", roleID, actorID, "@UserID", userID);
        }

        public UserDataSet.UserInfoDataTable GetUserInfoByPersonelCode(string personelCode, bool? deleted, byte? roleID, int actorID)
        {
            // A null deleted matches deleted and active records alike. true or false picks one
            // kind only.
            return Query("u.PersonelCode = @PersonelCode AND (@Deleted IS NULL OR u.IsDeleted = @Deleted)", roleID, actorID, "@PersonelCode", personelCode, "@Deleted", deleted);
        }

        public UserDataSet.UserInfoDataTable GetUserInfosByWorkGroupIDs(string workGroupIDs, byte? roleID, int actorID)
        {
            // workGroupIDs is a comma list such as "3,8", split by STRING_SPLIT and cast to int,
            // so a non-numeric item makes the cast fail. Only the current work group (uw) is
            // matched, not a temporary one.
            return Query("u.IsDeleted = 0 AND uw.WorkGroupID IN (SELECT CAST(value AS int) FROM STRING_SPLIT(@WorkGroupIDs, ','))", roleID, actorID, "@WorkGroupIDs", workGroupIDs);
        }

        public UserDataSet.UserInfoDataTable GetOperatorsByRoleID(byte operatorRoleID, byte? roleID, int actorID)
        {
            // Lists active people whose RoleID equals operatorRoleID, still limited by the actor's
            // scope.
            return Query("u.IsDeleted = 0 AND u.RoleID = @OperatorRoleID", roleID, actorID, "@OperatorRoleID", operatorRoleID);
        }

        /// <summary>
        /// Not deleted people whose field (1 personnel code, 2 first name, 3 last name, 4 national
        /// code, 5 any of them) contains the key word, optionally of one work group, office and
        /// organization.
        /// </summary>
        public UserDataSet.UserInfoDataTable SearchUsers(byte parameter, string keyWord, int? workGroupID, int? officeID, byte? organizationID, byte? roleID, int actorID)
        {
            // The key word is wrapped in % for a contains match. For example, parameter 2 with
            // "ali" tests FirstName LIKE '%ali%'. A null or empty key word becomes NULL, which
            // turns the text filter off. A non-empty key word with a parameter outside 1 to 5
            // matches nobody.
            return Query("u.IsDeleted = 0 AND (@WorkGroupID IS NULL OR uw.WorkGroupID = @WorkGroupID) AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID)"
                + " AND (@OrganizationID IS NULL OR f.OrganizationID = @OrganizationID) AND (@KeyWord IS NULL"
                + " OR (@Parameter IN (1, 5) AND u.PersonelCode LIKE @KeyWord) OR (@Parameter IN (2, 5) AND u.FirstName LIKE @KeyWord)"
                + " OR (@Parameter IN (3, 5) AND u.LastName LIKE @KeyWord) OR (@Parameter IN (4, 5) AND u.NationalCode LIKE @KeyWord))", roleID, actorID,
                "@Parameter", parameter, "@KeyWord", string.IsNullOrEmpty(keyWord) ? null : "%" + keyWord + "%", "@WorkGroupID", workGroupID, "@OfficeID", officeID, "@OrganizationID", organizationID);
        }

        /// <summary>
        /// Everyone else (deleted too) with the personnel code, user name or national code.
        /// </summary>
        public UserDataSet.UserInfoDataTable GetSameIdentityUsers(string personelCode, string userName, string nationalCode, int userID)
        {
            // Passes a null role so Scope lets every record through, and 0 as the unused actor.
            // Excluding @UserID keeps an edited record from matching itself. PersonelCode is
            // always compared, while a null user name or national code skips that test.
            return Query("u.UserID <> @UserID AND (u.PersonelCode = @PersonelCode OR (@UserName IS NOT NULL AND u.UserName = @UserName)"
                + " OR (@NationalCode IS NOT NULL AND u.NationalCode = @NationalCode))", null, 0, "@UserID", userID, "@PersonelCode", personelCode, "@UserName", userName, "@NationalCode", nationalCode);
        }

        public int InsertUser(User user)
        {
            // The INSERT and the SCOPE_IDENTITY select run as one batch, so the int returned is
            // the new UserID. A UserStatusID of 0 reaches SQL as NULL and ISNULL stores 1 instead.
            return Scalar<int>("INSERT INTO [User] (PersonelCode, FirstName, LastName, FatherName, NationalCode, UserName, Password, RoleID, UserStatusID, AccessTemplateID, AuthenticationTypeID,"
                + " PositionID, OfficeID, TitleID, TransportServiceID, BirthDate, Gender, MaritalStatusID, BodyStatusID, EducationLevelID, CountryID, ProvinceID, CityID, Address,"
                + " HomePhone, CellPhone, EmergencyPhone, Email, BankAccount, ThumbImage) VALUES (@PersonelCode, @FirstName, @LastName, @FatherName, @NationalCode, @UserName,"
                + " @Password, @RoleID, ISNULL(@UserStatusID, 1), @AccessTemplateID, @AuthenticationTypeID, @PositionID, @OfficeID, @TitleID, @TransportServiceID, @BirthDate, @Gender, @MaritalStatusID,"
                + " @BodyStatusID, @EducationLevelID, @CountryID, @ProvinceID, @CityID, @Address, @HomePhone, @CellPhone, @EmergencyPhone, @Email, @BankAccount, @ThumbImage);"
                + " SELECT CAST(SCOPE_IDENTITY() AS int)", UserArgs(user));
        }

        /// <summary>
        /// Saves the record unless it changed since it was read (ConcurrencyData); the password
        /// only when one is given.
        /// </summary>
        public int UpdateUser(User user)
        {
            // A UserStatusID of 0 becomes NULL in UserArgs, so ISNULL keeps the stored status. A
            // null ConcurrencyData skips the change check entirely. Otherwise a record changed
            // since it was read matches no row and nothing is written.
            return Execute("UPDATE [User] SET PersonelCode = @PersonelCode, FirstName = @FirstName, LastName = @LastName, FatherName = @FatherName, NationalCode = @NationalCode,"
                + " UserName = @UserName, Password = ISNULL(@Password, Password), RoleID = @RoleID, UserStatusID = ISNULL(@UserStatusID, UserStatusID), AccessTemplateID = @AccessTemplateID, AuthenticationTypeID = @AuthenticationTypeID,"
                + " PositionID = @PositionID, OfficeID = @OfficeID, TitleID = @TitleID, TransportServiceID = @TransportServiceID, BirthDate = @BirthDate, Gender = @Gender,"
                + " MaritalStatusID = @MaritalStatusID, BodyStatusID = @BodyStatusID, EducationLevelID = @EducationLevelID, CountryID = @CountryID, ProvinceID = @ProvinceID,"
                + " CityID = @CityID, Address = @Address, HomePhone = @HomePhone, CellPhone = @CellPhone, EmergencyPhone = @EmergencyPhone, Email = @Email,"
                + " BankAccount = @BankAccount, ThumbImage = @ThumbImage WHERE UserID = @UserID AND (@ConcurrencyData IS NULL OR ConcurrencyData = @ConcurrencyData)",
                UserArgs(user).Concat(new object[] { "@UserID", user.UserID, "@ConcurrencyData", (object)user.ConcurrencyData ?? SqlBinary.Null }).ToArray());
        }

        /// <summary>
        /// Shared by InsertUser and UpdateUser. UserStatusID, AccessTemplateID, PositionID and
        /// OfficeID of 0 are sent as null so those columns hold NULL rather than 0. Other IDs such
        /// as TitleID go as they are. A null Password or ThumbImage is sent as SqlBinary.Null, a
        /// typed binary null.
        /// </summary>
        private static object[] UserArgs(User user)
        {
            return new object[] { "@PersonelCode", user.PersonelCode, "@FirstName", user.FirstName, "@LastName", user.LastName, "@FatherName", user.FatherName,
                "@NationalCode", user.NationalCode, "@UserName", user.UserName, "@Password", (object)user.Password ?? SqlBinary.Null, "@RoleID", user.RoleID,
                "@UserStatusID", user.UserStatusID == 0 ? (byte?)null : user.UserStatusID,
                "@AccessTemplateID", user.AccessTemplateID == 0 ? (int?)null : user.AccessTemplateID, "@AuthenticationTypeID", user.AuthenticationTypeID,
                "@PositionID", user.PositionID == 0 ? (int?)null : user.PositionID, "@OfficeID", user.OfficeID == 0 ? (int?)null : user.OfficeID, "@TitleID", user.TitleID,
                "@TransportServiceID", user.TransportServiceID, "@BirthDate", user.BirthDate, "@Gender", user.Gender, "@MaritalStatusID", user.MaritalStatusID,
                "@BodyStatusID", user.BodyStatusID, "@EducationLevelID", user.EducationLevelID, "@CountryID", user.CountryID, "@ProvinceID", user.ProvinceID,
                "@CityID", user.CityID, "@Address", user.Address, "@HomePhone", user.HomePhone, "@CellPhone", user.CellPhone, "@EmergencyPhone", user.EmergencyPhone,
                "@Email", user.Email, "@BankAccount", user.BankAccount, "@ThumbImage", (object)user.ThumbImage ?? SqlBinary.Null };
        }

        public int UpdateUserDeleted(int userID, bool deleted)
        {
            // Only flags the record. It stays in place, Select still returns it with IsDeleted,
            // and most lists filter it out with u.IsDeleted = 0.
            return Execute("UPDATE [User] SET IsDeleted = @Deleted WHERE UserID = @UserID", "@Deleted", deleted, "@UserID", userID);
        }

        public int UpdateUserOrganization(int officeID, int positionID, int userID)
        {
            return Execute("UPDATE [User] SET OfficeID = @OfficeID, PositionID = @PositionID WHERE UserID = @UserID", "@OfficeID", officeID, "@PositionID", positionID, "@UserID", userID);
        }

        public int UpdateUserRole(byte roleID, int? accessTemplateID, int userID)
        {
            // A null accessTemplateID clears the template. UserAccess rows are not touched, so run
            // ApplyTemplate or DeleteUserAccesses afterwards to change the person's actual rights.
            return Execute("UPDATE [User] SET RoleID = @RoleID, AccessTemplateID = @AccessTemplateID WHERE UserID = @UserID", "@RoleID", roleID, "@AccessTemplateID", accessTemplateID, "@UserID", userID);
        }

        /// <summary>
        /// Removes the person and what only they own. Refused by SQL Server (foreign keys) while
        /// traffics, requests or other records still name them.
        /// </summary>
        public int DeleteUser(int userID)
        {
            // Child rows go first and [User] last. UserProfileDetail is deleted before UserProfile
            // because its subquery finds the profile IDs through the UserProfile rows that the
            // next statement removes.
            return Execute("DELETE FROM UserAccess WHERE UserID = @UserID; DELETE FROM OperatorWorkGroup WHERE UserID = @UserID; DELETE FROM OperatorOffice WHERE UserID = @UserID;"
                + " DELETE FROM OperatorOrganization WHERE UserID = @UserID; DELETE FROM EmploymentHistory WHERE UserID = @UserID; DELETE FROM UserWorkGroup WHERE UserID = @UserID;"
                + " DELETE FROM UserTemporaryWorkGroup WHERE UserID = @UserID; DELETE FROM UserProfileDetail WHERE UserProfileID IN (SELECT UserProfileID FROM UserProfile WHERE UserID = @UserID);"
                + " DELETE FROM UserProfile WHERE UserID = @UserID; DELETE FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public UserDataSet.IDCountDataTable GetOperatorCounts()
        {
            // Counts active people per role above 1. A role with no people produces no row rather
            // than a count of 0. RoleID is cast to int to fit the ID column.
            return Fill(new UserDataSet.IDCountDataTable(), "SELECT CAST(RoleID AS int) AS ID, COUNT(*) AS [Count] FROM [User] WHERE IsDeleted = 0 AND RoleID > 1 GROUP BY RoleID");
        }

        /// <summary>
        /// What an operator controls: work groups (role 2), offices (3) or organizations (4).
        /// </summary>
        public UserDataSet.IDCountDataTable GetOperatorTargets(int userID)
        {
            // Each branch of the CROSS APPLY returns rows only when u.RoleID matches it. So only
            // the table of the person's current role contributes, and rows left in the other two
            // tables are ignored. A role outside 2 to 4 gives an empty table.
            return Fill(new UserDataSet.IDCountDataTable(), "SELECT x.ID, 0 AS [Count] FROM [User] u CROSS APPLY (SELECT WorkGroupID AS ID FROM OperatorWorkGroup WHERE UserID = u.UserID AND u.RoleID = 2"
                + " UNION ALL SELECT OfficeID FROM OperatorOffice WHERE UserID = u.UserID AND u.RoleID = 3 UNION ALL SELECT OrganizationID FROM OperatorOrganization WHERE UserID = u.UserID AND u.RoleID = 4) x"
                + " WHERE u.UserID = @UserID", "@UserID", userID);
        }

        public int DeleteOperatorTargets(int userID)
        {
            // Clears all three target tables whatever the role, so a role change can be followed
            // by fresh InsertOperatorTarget calls without leftovers.
            return Execute("DELETE FROM OperatorWorkGroup WHERE UserID = @UserID; DELETE FROM OperatorOffice WHERE UserID = @UserID; DELETE FROM OperatorOrganization WHERE UserID = @UserID", "@UserID", userID);
        }

        public int InsertOperatorTarget(byte roleID, int targetID, int userID)
        {
            // The table text is one of three fixed strings. Any roleID other than 2 or 3, not only
            // 4, writes to OperatorOrganization.
            var table = roleID == 2 ? "OperatorWorkGroup (UserID, WorkGroupID)" : roleID == 3 ? "OperatorOffice (UserID, OfficeID)" : "OperatorOrganization (UserID, OrganizationID)";
            return Execute("INSERT INTO " + table + " VALUES (@UserID, @TargetID)", "@UserID", userID, "@TargetID", targetID);
        }
    }

    /// <summary>
    /// An employment row has no ID of its own. Updates and deletes find it by UserID and StartDate,
    /// so that pair must be unique per person.
    /// </summary>
    public class EmploymentHistoryTableAdapter : TableAdapterBase
    {
        public UserDataSet.EmploymentHistoryDataTable GetEmploymentHistories(int userID)
        {
            // Selects only the five employment columns, so the name, code and office columns stay
            // empty.
            return Fill(new UserDataSet.EmploymentHistoryDataTable(), "SELECT UserID, EmploymentTypeID, StartDate, EndDate, ExpireDate FROM EmploymentHistory WHERE UserID = @UserID ORDER BY StartDate", "@UserID", userID);
        }

        /// <summary>
        /// The people of a work group today (code, names, office) with their current (latest)
        /// employment.
        /// </summary>
        public UserDataSet.EmploymentHistoryDataTable GetWorkGroupEmployments(int workGroupID)
        {
            // Membership is tested for today against UserWorkGroup only, not temporary groups. The
            // OUTER APPLY keeps a member with no employment history, giving NULL employment
            // columns.
            return Fill(new UserDataSet.EmploymentHistoryDataTable(), "SELECT w.UserID, h.EmploymentTypeID, h.StartDate, h.EndDate, h.ExpireDate, u.PersonelCode, u.FirstName, u.LastName, u.OfficeID"
                + " FROM UserWorkGroup w JOIN [User] u ON u.UserID = w.UserID OUTER APPLY (SELECT TOP 1 e.EmploymentTypeID, e.StartDate, e.EndDate, e.ExpireDate FROM EmploymentHistory e WHERE e.UserID = w.UserID ORDER BY e.StartDate DESC) h"
                + " WHERE w.WorkGroupID = @WorkGroupID AND w.StartDate <= @Date AND (w.EndDate IS NULL OR w.EndDate >= @Date)", "@WorkGroupID", workGroupID, "@Date", DateTime.Today);
        }

        public int InsertEmploymentHistory(int userID, byte employmentTypeID, DateTime startDate, DateTime endDate, DateTime? expireDate)
        {
            return Execute("INSERT INTO EmploymentHistory (UserID, EmploymentTypeID, StartDate, EndDate, ExpireDate) VALUES (@UserID, @TypeID, @StartDate, @EndDate, @ExpireDate)",
                "@UserID", userID, "@TypeID", employmentTypeID, "@StartDate", startDate, "@EndDate", endDate, "@ExpireDate", expireDate);
        }

        public int UpdateEmploymentHistory(byte employmentTypeID, DateTime startDate, DateTime endDate, DateTime? expireDate, int userID, DateTime oldStartDate)
        {
            // oldStartDate locates the row, because StartDate itself may be changed by the same
            // statement.
            return Execute("UPDATE EmploymentHistory SET EmploymentTypeID = @TypeID, StartDate = @StartDate, EndDate = @EndDate, ExpireDate = @ExpireDate WHERE UserID = @UserID AND StartDate = @OldStartDate",
                "@TypeID", employmentTypeID, "@StartDate", startDate, "@EndDate", endDate, "@ExpireDate", expireDate, "@UserID", userID, "@OldStartDate", oldStartDate);
        }

        public int UpdateExpireDate(DateTime? expireDate, int userID, DateTime startDate)
        {
            // The row is found by its current StartDate, and a null expireDate clears the expiry.
            return Execute("UPDATE EmploymentHistory SET ExpireDate = @ExpireDate WHERE UserID = @UserID AND StartDate = @StartDate", "@ExpireDate", expireDate, "@UserID", userID, "@StartDate", startDate);
        }

        public int DeleteEmploymentHistory(int userID, DateTime startDate)
        {
            // Removes every period of the person that starts on startDate.
            return Execute("DELETE FROM EmploymentHistory WHERE UserID = @UserID AND StartDate = @StartDate", "@UserID", userID, "@StartDate", startDate);
        }
    }

    public class UserWorkGroupTableAdapter : TableAdapterBase
    {
        public UserDataSet.UserWorkGroupDataTable GetUserWorkGroups(int userID)
        {
            // Joins normal and temporary periods into one list ordered by start across both. A
            // temporary row shows its ExpireDate as end when set, else its EndDate. For example, a
            // temporary group ending on the 20th but expired on the 12th appears to end on the
            // 12th.
            return Fill(new UserDataSet.UserWorkGroupDataTable(), "SELECT w.UserWorkGroupID, w.WorkGroupID, g.WorkGroupName, w.StartDate, w.EndDate, CAST(0 AS bit) AS IsTemporary, g.ShiftTypeID"
                + " FROM UserWorkGroup w JOIN WorkGroup g ON g.WorkGroupID = w.WorkGroupID WHERE w.UserID = @UserID"
                + " UNION ALL SELECT t.TemporaryGroupID, t.WorkGroupID, g.WorkGroupName, t.StartDate, ISNULL(t.ExpireDate, t.EndDate), CAST(1 AS bit), g.ShiftTypeID"
                + " FROM UserTemporaryWorkGroup t JOIN WorkGroup g ON g.WorkGroupID = t.WorkGroupID WHERE t.UserID = @UserID ORDER BY StartDate", "@UserID", userID);
        }

        public int InsertUserWorkGroup(int userID, int workGroupID, DateTime startDate, DateTime? endDate)
        {
            // Nothing here closes an earlier open period. CloseOpenUserWorkGroup does that and is
            // meant to run before this insert.
            return Execute("INSERT INTO UserWorkGroup (UserID, WorkGroupID, StartDate, EndDate) VALUES (@UserID, @WorkGroupID, @StartDate, @EndDate)",
                "@UserID", userID, "@WorkGroupID", workGroupID, "@StartDate", startDate, "@EndDate", endDate);
        }

        public int UpdateUserWorkGroup(int workGroupID, DateTime startDate, DateTime? endDate, int userID, DateTime oldStartDate)
        {
            return Execute("UPDATE UserWorkGroup SET WorkGroupID = @WorkGroupID, StartDate = @StartDate, EndDate = @EndDate WHERE UserID = @UserID AND StartDate = @OldStartDate",
                "@WorkGroupID", workGroupID, "@StartDate", startDate, "@EndDate", endDate, "@UserID", userID, "@OldStartDate", oldStartDate);
        }

        /// <summary>
        /// Closes the person's open work group period on the day before the new one starts.
        /// </summary>
        public int CloseOpenUserWorkGroup(int userID, DateTime startDate)
        {
            // For example, a new period starting on the 10th sets the open one's EndDate to the
            // 9th. Open periods starting on or after the new start date are left open.
            return Execute("UPDATE UserWorkGroup SET EndDate = DATEADD(day, -1, @StartDate) WHERE UserID = @UserID AND EndDate IS NULL AND StartDate < @StartDate", "@UserID", userID, "@StartDate", startDate);
        }

        public int DeleteUserWorkGroup(int userID, DateTime startDate)
        {
            // Periods are found by the person and start date, as in UpdateUserWorkGroup.
            return Execute("DELETE FROM UserWorkGroup WHERE UserID = @UserID AND StartDate = @StartDate", "@UserID", userID, "@StartDate", startDate);
        }

        /// <summary>
        /// Ends the person's personal shifts on the day before the date.
        /// </summary>
        public int EndUserShifts(int userID, DateTime date)
        {
            // Shifts still open, or ending on or after the date, get an end of the day before.
            // Shifts that ended earlier keep their end date.
            return Execute("UPDATE UserShift SET EndDate = DATEADD(day, -1, @Date) WHERE UserID = @UserID AND (EndDate IS NULL OR EndDate >= @Date)", "@Date", date, "@UserID", userID);
        }

        public int DeleteTemporaryWorkGroup(int temporaryGroupID)
        {
            // Takes a TemporaryGroupID, which GetUserWorkGroups returns as UserWorkGroupID on rows
            // whose IsTemporary is true.
            return Execute("DELETE FROM UserTemporaryWorkGroup WHERE TemporaryGroupID = @ID", "@ID", temporaryGroupID);
        }
    }

    public class UserLawProfileTableAdapter : TableAdapterBase
    {
        public UserDataSet.UserLawProfileDataTable GetUserLawProfiles(int userID)
        {
            // EndDate is the day before the start of the person's next profile. For example,
            // profiles starting on the 1st and the 15th give the first an EndDate of the 14th, and
            // the latest one NULL.
            return Fill(new UserDataSet.UserLawProfileDataTable(), "SELECT p.UserProfileID, p.StartDate, (SELECT DATEADD(day, -1, MIN(n.StartDate)) FROM UserProfile n WHERE n.UserID = p.UserID AND n.StartDate > p.StartDate) AS EndDate,"
                + " p.ExpireDate FROM UserProfile p WHERE p.UserID = @UserID ORDER BY p.StartDate", "@UserID", userID);
        }

        /// <summary>
        /// The law values in force for the person on the date: their personal profile's, else
        /// their work group's (IsDefault). isTemporary takes the temporary work group's profile.
        /// </summary>
        public UserDataSet.LawValueDataTable GetLawValues(int userID, DateTime date, bool isTemporary)
        {
            // @ProfileID is the latest personal profile started by the date and not expired by it.
            // The WorkGroupProfileDetail half runs only when that is NULL, so at most one source
            // returns rows. The normal work group is the latest started by the date, ignoring its
            // EndDate. With no profile and no work group found, the table is empty.
            return Fill(new UserDataSet.LawValueDataTable(), "DECLARE @ProfileID int = (SELECT TOP 1 UserProfileID FROM UserProfile WHERE UserID = @UserID AND StartDate <= @Date AND (ExpireDate IS NULL OR ExpireDate > @Date) ORDER BY StartDate DESC);"
                + " DECLARE @WorkGroupID int = CASE WHEN @IsTemporary = 1 THEN (SELECT TOP 1 WorkGroupID FROM UserTemporaryWorkGroup WHERE UserID = @UserID AND StartDate <= @Date AND EndDate >= @Date)"
                + " ELSE (SELECT TOP 1 WorkGroupID FROM UserWorkGroup WHERE UserID = @UserID AND StartDate <= @Date ORDER BY StartDate DESC) END;"
                + " SELECT d.LawID, d.Value, CAST(0 AS bit) AS IsDefault FROM UserProfileDetail d WHERE d.UserProfileID = @ProfileID"
                + " UNION ALL SELECT d.LawID, d.Value, CAST(1 AS bit) FROM WorkGroupProfileDetail d WHERE @ProfileID IS NULL AND d.WorkGroupProfileID ="
                + " (SELECT TOP 1 WorkGroupProfileID FROM WorkGroupProfile WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Date ORDER BY StartDate DESC)",
                "@UserID", userID, "@Date", date, "@IsTemporary", isTemporary);
        }

        public int GetUserIDByProfileID(int userProfileID)
        {
            // Finds which person owns a profile from the profile's ID.
            return Scalar<int>("SELECT UserID FROM UserProfile WHERE UserProfileID = @ID", "@ID", userProfileID);
        }

        public int InsertUserProfile(int userID, DateTime startDate, DateTime? expireDate)
        {
            // Returns the new UserProfileID, which InsertProfileDetail then needs for each law
            // value.
            return Scalar<int>("INSERT INTO UserProfile (UserID, StartDate, ExpireDate) VALUES (@UserID, @StartDate, @ExpireDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@UserID", userID, "@StartDate", startDate, "@ExpireDate", expireDate);
        }

        public int UpdateUserProfile(DateTime startDate, DateTime? expireDate, int userProfileID)
        {
            // Deletes every detail of the profile in the same batch, so call InsertProfileDetail
            // for each value afterwards or the profile is left empty.
            return Execute("UPDATE UserProfile SET StartDate = @StartDate, ExpireDate = @ExpireDate WHERE UserProfileID = @ID; DELETE FROM UserProfileDetail WHERE UserProfileID = @ID",
                "@StartDate", startDate, "@ExpireDate", expireDate, "@ID", userProfileID);
        }

        public int InsertProfileDetail(int userProfileID, int lawID, string value)
        {
            // Adds one law value to a profile.
            return Execute("INSERT INTO UserProfileDetail (UserProfileID, LawID, Value) VALUES (@ID, @LawID, @Value)", "@ID", userProfileID, "@LawID", lawID, "@Value", value);
        }

        public int DeleteUserProfile(int userProfileID)
        {
            // Details are deleted before the profile row in the same batch.
            return Execute("DELETE FROM UserProfileDetail WHERE UserProfileID = @ID; DELETE FROM UserProfile WHERE UserProfileID = @ID", "@ID", userProfileID);
        }
    }

    public class AccessTableAdapter : TableAdapterBase
    {
        public UserDataSet.AccessDataTable GetAccesses()
        {
            // Lists every right with IsGranted false, for example as a blank starting point.
            return Fill(new UserDataSet.AccessDataTable(), "SELECT AccessID, AccessName, ParentID, CAST(0 AS bit) AS IsGranted FROM Access ORDER BY AccessID");
        }

        /// <summary>
        /// Every right, granted as the template grants it.
        /// </summary>
        public UserDataSet.AccessDataTable GetTemplateAccesses(int accessTemplateID)
        {
            // The LEFT JOIN keeps rights the template has no detail for, and ISNULL shows them as
            // not granted.
            return Fill(new UserDataSet.AccessDataTable(), "SELECT a.AccessID, a.AccessName, a.ParentID, CAST(ISNULL(d.IsGranted, 0) AS bit) AS IsGranted FROM Access a"
                + " LEFT JOIN AccessTemplateDetail d ON d.AccessID = a.AccessID AND d.AccessTemplateID = @ID ORDER BY a.AccessID", "@ID", accessTemplateID);
        }

        /// <summary>
        /// Every right, granted when the person holds it.
        /// </summary>
        public UserDataSet.AccessDataTable GetUserAccesses(int userID)
        {
            // A right counts as granted when a UserAccess row exists for the person. The row's
            // contents play no part.
            return Fill(new UserDataSet.AccessDataTable(), "SELECT a.AccessID, a.AccessName, a.ParentID, CAST(CASE WHEN x.UserID IS NULL THEN 0 ELSE 1 END AS bit) AS IsGranted FROM Access a"
                + " LEFT JOIN UserAccess x ON x.AccessID = a.AccessID AND x.UserID = @UserID ORDER BY a.AccessID", "@UserID", userID);
        }

        /// <summary>
        /// Gives the people of the template (or one person) exactly the rights it grants.
        /// </summary>
        public int ApplyTemplate(int accessTemplateID, int? userID)
        {
            // Delete and insert are both limited to people whose AccessTemplateID is @ID. So a
            // given userID holding another template is left unchanged. Only details with IsGranted
            // = 1 are copied. With a null userID, every holder of the template has their rights
            // rebuilt.
            return Execute("DELETE FROM UserAccess WHERE UserID IN (SELECT UserID FROM [User] WHERE AccessTemplateID = @ID AND (@UserID IS NULL OR UserID = @UserID));"
                + " INSERT INTO UserAccess (UserID, AccessID) SELECT u.UserID, d.AccessID FROM [User] u JOIN AccessTemplateDetail d ON d.AccessTemplateID = u.AccessTemplateID"
                + " WHERE u.AccessTemplateID = @ID AND d.IsGranted = 1 AND (@UserID IS NULL OR u.UserID = @UserID)", "@ID", accessTemplateID, "@UserID", userID);
        }

        public int DeleteUserAccesses(int userID)
        {
            // Removes every right of the person without looking at any template.
            return Execute("DELETE FROM UserAccess WHERE UserID = @UserID", "@UserID", userID);
        }
    }

    public class AccessTemplateTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// UserCount counts only people not flagged deleted who hold the template.
        /// </summary>
        private const string Select = "SELECT t.AccessTemplateID, t.AccessTemplateName, t.OrganizationID, t.Status,"
            + " (SELECT COUNT(*) FROM [User] u WHERE u.AccessTemplateID = t.AccessTemplateID AND u.IsDeleted = 0) AS UserCount FROM AccessTemplate t";

        public UserDataSet.AccessTemplateDataTable GetAccessTemplate(int accessTemplateID)
        {
            // Yields one row, or none when the ID does not exist.
            return Fill(new UserDataSet.AccessTemplateDataTable(), Select + " WHERE t.AccessTemplateID = @ID", "@ID", accessTemplateID);
        }

        /// <summary>
        /// The templates an operator may give: all for roles 4 and 5, else those of the
        /// operator's organization.
        /// </summary>
        public UserDataSet.AccessTemplateDataTable GetAuthorizedAccessTemplates(byte roleID, int actorID)
        {
            // Roles 4 and above see every template. Other roles see templates of their own
            // office's organization. An actor with no office gets NULL from the subquery, which
            // matches nothing.
            return Fill(new UserDataSet.AccessTemplateDataTable(), Select + " WHERE @RoleID >= 4 OR t.OrganizationID ="
                + " (SELECT f.OrganizationID FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID WHERE u.UserID = @ActorID) ORDER BY t.AccessTemplateName", "@RoleID", roleID, "@ActorID", actorID);
        }

        public int GetDuplicateName(string accessTemplateName, int accessTemplateID)
        {
            // Counts other templates with this name. Passing the template's own ID keeps it from
            // counting itself, and a result above 0 means the name is taken.
            return Scalar<int>("SELECT COUNT(*) FROM AccessTemplate WHERE AccessTemplateName = @Name AND AccessTemplateID <> @ID", "@Name", accessTemplateName, "@ID", accessTemplateID);
        }

        public int InsertAccessTemplate(string accessTemplateName, byte organizationID, bool status)
        {
            // Returns the new AccessTemplateID, used by InsertDetail.
            return Scalar<int>("INSERT INTO AccessTemplate (AccessTemplateName, OrganizationID, Status) VALUES (@Name, @OrganizationID, @Status); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", accessTemplateName, "@OrganizationID", organizationID, "@Status", status);
        }

        public int UpdateAccessTemplate(string accessTemplateName, byte organizationID, bool status, int accessTemplateID)
        {
            // Also deletes all of the template's details, so re-add them with InsertDetail. Then
            // run ApplyTemplate, since people's UserAccess rows are not updated here.
            return Execute("UPDATE AccessTemplate SET AccessTemplateName = @Name, OrganizationID = @OrganizationID, Status = @Status WHERE AccessTemplateID = @ID;"
                + " DELETE FROM AccessTemplateDetail WHERE AccessTemplateID = @ID", "@Name", accessTemplateName, "@OrganizationID", organizationID, "@Status", status, "@ID", accessTemplateID);
        }

        public int InsertDetail(int accessTemplateID, int accessID, bool isGranted)
        {
            // Rows with isGranted false are stored too, but ApplyTemplate copies only granted
            // ones.
            return Execute("INSERT INTO AccessTemplateDetail (AccessTemplateID, AccessID, IsGranted) VALUES (@ID, @AccessID, @IsGranted)", "@ID", accessTemplateID, "@AccessID", accessID, "@IsGranted", isGranted);
        }

        public int DeleteAccessTemplate(int accessTemplateID)
        {
            // Details are deleted before the template in the same batch. People's AccessTemplateID
            // and UserAccess rows are not changed.
            return Execute("DELETE FROM AccessTemplateDetail WHERE AccessTemplateID = @ID; DELETE FROM AccessTemplate WHERE AccessTemplateID = @ID", "@ID", accessTemplateID);
        }
    }
}
