using System;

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
    }

    /// <summary>
    /// Which people GetUserSummaries(mode) lists: Process, those the attendance process runs for
    /// (not deleted, employed today).
    /// </summary>
    public enum UserSummaryMode : byte
    {
        Process = 1
    }
}
