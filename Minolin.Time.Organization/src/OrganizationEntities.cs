namespace Minolin.Time.Organization
{
    /// <summary>
    /// A person who holds a position of an approval cycle.
    /// </summary>
    public class CycleUser
    {
        public int PositionID { get; set; }
        public string PositionName { get; set; }
        public string PersonnelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}

namespace Minolin.Time.Organization
{
    /// <summary>
    /// A person in a position of the org chart.
    /// </summary>
    public class UserPosition
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}

namespace Minolin.Time.Organization
{
    public enum AnnouncementStatus : byte
    {
        InFuture = 1,
        InProgress = 2,
        Expaired = 3
    }

    /// <summary>
    /// What the org-chart editor did to a position (0: unchanged).
    /// </summary>
    public enum EditingStatus : byte
    {
        Add = 1,
        Edit = 2,
        Delete = 3,
        Move = 4
    }
}
