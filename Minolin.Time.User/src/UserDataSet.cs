/*
 * Typed tables and rows for people and for process user IDs, and the adapters that fill them with
 * SQL. UserTableAdapter adds a WHERE clause to one shared Select, so every person query returns
 * the same columns. UserDataTable declares those columns and UserRow reads them by name; UserClass
 * maps the rows to UserIdentity and UserSummary. Parameter names and values are passed to Fill and
 * Execute in alternating pairs. The two update methods write the sign-in state that
 * UserClass.SingIn and SignOut keep: the wrong-password counter, and the session token with its
 * LastCheckIn.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Minolin.Time.User
{
    public partial class UserDataSet : DataSet
    {
        public class UserDataTable : TypedTable<UserRow>
        {
            /// <summary>
            /// Columns come as name and type pairs. Each name must match a column or alias of
            /// UserTableAdapter.Select, such as WorkGroupStartDate or IsLeaf, and be the name the
            /// UserRow property of the same name reads.
            /// </summary>
            public UserDataTable()
                : base("User", "UserID", typeof(int), "PersonelCode", typeof(string), "FirstName", typeof(string), "LastName", typeof(string), "Password", typeof(byte[]),
                      "RoleID", typeof(byte), "UserStatusID", typeof(byte), "IsDeleted", typeof(bool), "WrongPassCount", typeof(int), "LastWrongPass", typeof(DateTime),
                      "PositionID", typeof(int), "OfficeID", typeof(int), "OrganizationID", typeof(byte), "ZoneID", typeof(int), "WorkGroupID", typeof(int), "WorkGroupStartDate", typeof(DateTime),
                      "ThumbImage", typeof(byte[]), "IsLeaf", typeof(bool), "EmploymentStartDate", typeof(DateTime), "EmploymentEndDate", typeof(DateTime))
            {
            }
        }

        public class UserRow : TypedRow
        {
            public UserRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public string FirstName { get { return Get<string>("FirstName"); } set { Set("FirstName", value); } }
            public string LastName { get { return Get<string>("LastName"); } set { Set("LastName", value); } }
            public byte[] Password { get { return Get<byte[]>("Password"); } set { Set("Password", value); } }
            public byte RoleID { get { return Get<byte>("RoleID"); } set { Set("RoleID", value); } }
            public byte UserStatusID { get { return Get<byte>("UserStatusID"); } set { Set("UserStatusID", value); } }
            public bool IsDeleted { get { return Get<bool>("IsDeleted"); } set { Set("IsDeleted", value); } }
            public int WrongPassCount { get { return Get<int>("WrongPassCount"); } set { Set("WrongPassCount", value); } }
            /// <summary>
            /// Nullable columns like this one have an Is…Null method below. UserClass checks it
            /// before reading such a column; for instance, it checks LastWrongPass before comparing
            /// it with now.
            /// </summary>
            public DateTime LastWrongPass { get { return Get<DateTime>("LastWrongPass"); } set { Set("LastWrongPass", value); } }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public int OfficeID { get { return Get<int>("OfficeID"); } set { Set("OfficeID", value); } }
            public byte OrganizationID { get { return Get<byte>("OrganizationID"); } set { Set("OrganizationID", value); } }
            public int ZoneID { get { return Get<int>("ZoneID"); } set { Set("ZoneID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public DateTime WorkGroupStartDate { get { return Get<DateTime>("WorkGroupStartDate"); } set { Set("WorkGroupStartDate", value); } }
            public byte[] ThumbImage { get { return Get<byte[]>("ThumbImage"); } set { Set("ThumbImage", value); } }
            public bool IsLeaf { get { return Get<bool>("IsLeaf"); } set { Set("IsLeaf", value); } }
            public DateTime EmploymentStartDate { get { return Get<DateTime>("EmploymentStartDate"); } set { Set("EmploymentStartDate", value); } }
            public DateTime EmploymentEndDate { get { return Get<DateTime>("EmploymentEndDate"); } set { Set("EmploymentEndDate", value); } }
            /// <summary>
            /// These are the only null checks on offer. Columns without one, such as RoleID or
            /// IsLeaf, are read directly by UserClass.ToSummary.
            /// </summary>
            public bool IsPasswordNull() { return IsNull("Password"); }
            public bool IsLastWrongPassNull() { return IsNull("LastWrongPass"); }
            public bool IsPositionIDNull() { return IsNull("PositionID"); }
            public bool IsOfficeIDNull() { return IsNull("OfficeID"); }
            public bool IsOrganizationIDNull() { return IsNull("OrganizationID"); }
            public bool IsZoneIDNull() { return IsNull("ZoneID"); }
            public bool IsWorkGroupIDNull() { return IsNull("WorkGroupID"); }
            public bool IsWorkGroupStartDateNull() { return IsNull("WorkGroupStartDate"); }
            public bool IsThumbImageNull() { return IsNull("ThumbImage"); }
            public bool IsEmploymentStartDateNull() { return IsNull("EmploymentStartDate"); }
            public bool IsEmploymentEndDateNull() { return IsNull("EmploymentEndDate"); }
        }

        public class ProcessTrafficDataTable : TypedTable<ProcessTrafficRow>
        {
            /// <summary>
            /// Holds only UserID, the single column that both ProcessTrafficTableAdapter queries
            /// select.
            /// </summary>
            public ProcessTrafficDataTable()
                : base("ProcessTraffic", "UserID", typeof(int))
            {
            }
        }

        public class ProcessTrafficRow : TypedRow
        {
            public ProcessTrafficRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
        }
    }
}

namespace Minolin.Time.User.UserDataSetTableAdapters
{
    public class UserTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// A person with their office's organization and zone, their work group on @Date, their
        /// first employment day, the end of their latest employment and whether their position
        /// is a leaf of the org chart.
        /// </summary>
        private const string Select = "SELECT u.UserID, u.PersonelCode, u.FirstName, u.LastName, u.Password, u.RoleID, u.UserStatusID, u.IsDeleted, u.WrongPassCount, u.LastWrongPass,"
            + " u.PositionID, u.OfficeID, f.OrganizationID, f.ZoneID, uw.WorkGroupID, uw.StartDate AS WorkGroupStartDate, u.ThumbImage,"
            + " CAST(CASE WHEN EXISTS (SELECT 1 FROM Position c WHERE c.ParentID = u.PositionID) THEN 0 ELSE 1 END AS bit) AS IsLeaf,"
            + " (SELECT MIN(h.StartDate) FROM EmploymentHistory h WHERE h.UserID = u.UserID) AS EmploymentStartDate,"
            + " (SELECT TOP 1 ISNULL(h.ExpireDate, h.EndDate) FROM EmploymentHistory h WHERE h.UserID = u.UserID ORDER BY h.StartDate DESC) AS EmploymentEndDate"
            + " FROM [User] u LEFT JOIN Office f ON f.OfficeID = u.OfficeID"
            + " OUTER APPLY (SELECT TOP 1 w.WorkGroupID, w.StartDate FROM UserWorkGroup w WHERE w.UserID = u.UserID AND w.StartDate <= @Date AND (w.EndDate IS NULL OR w.EndDate >= @Date) ORDER BY w.StartDate DESC) uw";

        public UserDataSet.UserDataTable GetUserByUserName(string userName, DateTime date)
        {
            // Deleted people are not filtered out here, because SingIn reads IsDeleted itself to
            // answer UserIsDeleted instead of a wrong-name error.
            return Fill(new UserDataSet.UserDataTable(), Select + " WHERE u.UserName = @UserName", "@UserName", userName, "@Date", date);
        }

        public UserDataSet.UserDataTable GetUserByPersonelCode(string personelCode, DateTime date)
        {
            // Deleted people are left out, so a deleted person's code finds nobody. The code must
            // already be padded the way it is stored, which UserClass.PadPersonelCode does before
            // calling.
            return Fill(new UserDataSet.UserDataTable(), Select + " WHERE u.PersonelCode = @PersonelCode AND u.IsDeleted = 0", "@PersonelCode", personelCode, "@Date", date);
        }

        /// <summary>
        /// The people who are not deleted and are employed on the date.
        /// </summary>
        public UserDataSet.UserDataTable GetEmployedUsers(DateTime date)
        {
            // A period counts when it started by the date and neither its EndDate nor a set
            // ExpireDate falls before it. A period with a null EndDate never matches. EXISTS keeps
            // one row per person even when several periods match.
            return Fill(new UserDataSet.UserDataTable(), Select + " WHERE u.IsDeleted = 0 AND EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = u.UserID AND h.StartDate <= @Date"
                + " AND h.EndDate >= @Date AND (h.ExpireDate IS NULL OR h.ExpireDate >= @Date))", "@Date", date);
        }

        /// <summary>
        /// The organization's people, optionally of one office and of one work group on the date.
        /// </summary>
        public UserDataSet.UserDataTable GetUsersByFilter(byte organizationID, int? officeID, int? workGroupID, DateTime date)
        {
            // A null office or work group turns that test off. The work group test uses the group
            // active on @Date from Select, and people whose office has no organization never
            // match.
            return Fill(new UserDataSet.UserDataTable(), Select + " WHERE u.IsDeleted = 0 AND f.OrganizationID = @OrganizationID AND (@OfficeID IS NULL OR u.OfficeID = @OfficeID)"
                + " AND (@WorkGroupID IS NULL OR uw.WorkGroupID = @WorkGroupID)", "@OrganizationID", organizationID, "@OfficeID", officeID, "@WorkGroupID", workGroupID, "@Date", date);
        }

        public UserDataSet.UserDataTable GetUserByUserID(int userID, DateTime date)
        {
            // Deleted people are returned too; callers wanting to skip them must check IsDeleted.
            return Fill(new UserDataSet.UserDataTable(), Select + " WHERE u.UserID = @UserID", "@UserID", userID, "@Date", date);
        }

        public int UpdateWrongPass(int wrongPassCount, DateTime lastWrongPass, int userID)
        {
            // The caller works out the count. SingIn passes 1 when the last wrong password is
            // older than WrongPassResetTime, otherwise the stored count plus 1.
            return Execute("UPDATE [User] SET WrongPassCount = @Count, LastWrongPass = @Date WHERE UserID = @UserID", "@Count", wrongPassCount, "@Date", lastWrongPass, "@UserID", userID);
        }

        /// <summary>
        /// Gives the user a new token (or none) and starts their session time.
        /// </summary>
        public int UpdateToken(byte[] token, DateTime? lastCheckIn, int userID)
        {
            // WrongPassCount is cleared on every call, so both a successful sign-in and a sign-out
            // reset the lockout count. A null token is sent as SqlBinary.Null to store NULL.
            // SignOut treats a result other than 1 as UserNotFound.
            return Execute("UPDATE [User] SET Token = @Token, LastCheckIn = @LastCheckIn, WrongPassCount = 0 WHERE UserID = @UserID",
                "@Token", (object)token ?? SqlBinary.Null, "@LastCheckIn", lastCheckIn, "@UserID", userID);
        }
    }

    /// <summary>
    /// The people whose day of punches the commander turns into requests: those with a work
    /// group on the date, and those with a personal profile by then.
    /// </summary>
    public class ProcessTrafficTableAdapter : TableAdapterBase
    {
        public UserDataSet.ProcessTrafficDataTable GetUserIDsWithWorkGroupProfile(DateTime date)
        {
            // DISTINCT is needed because one person may have overlapping work group periods, or
            // their group may have several profiles. Only the profile's StartDate is tested, not
            // any end.
            return Fill(new UserDataSet.ProcessTrafficDataTable(), "SELECT DISTINCT uw.UserID FROM UserWorkGroup uw JOIN [User] u ON u.UserID = uw.UserID"
                + " WHERE u.IsDeleted = 0 AND uw.StartDate <= @Date AND (uw.EndDate IS NULL OR uw.EndDate >= @Date)"
                + " AND EXISTS (SELECT 1 FROM WorkGroupProfile p WHERE p.WorkGroupID = uw.WorkGroupID AND p.StartDate <= @Date)", "@Date", date);
        }

        public UserDataSet.ProcessTrafficDataTable GetUserIDsWithUserProfile(DateTime date)
        {
            // Any profile started by the date counts, whatever its end. DISTINCT folds a person's
            // several profiles into one row.
            return Fill(new UserDataSet.ProcessTrafficDataTable(), "SELECT DISTINCT p.UserID FROM UserProfile p JOIN [User] u ON u.UserID = p.UserID WHERE u.IsDeleted = 0 AND p.StartDate <= @Date", "@Date", date);
        }
    }
}
