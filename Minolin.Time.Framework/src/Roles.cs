namespace Minolin.Time.Framework
{
    /// <summary>
    /// User.RoleID as the device and card code names it: 1 personnel, 2 work-group operator,
    /// 3 office operator, 4 organization operator (5 is the administrator).
    /// </summary>
    public enum UserRole : byte
    {
        NormalUser = 1,
        Operator = 2,
        TeamLeader = 3,
        ChiefSupervisor = 4
    }

    /// <summary>
    /// User.RoleID as the announcement code names it.
    /// </summary>
    public enum RoleType : byte
    {
        Personnel = 1,
        WorkGroupManager = 2,
        OfficeManager = 3,
        Magager = 4
    }
}
