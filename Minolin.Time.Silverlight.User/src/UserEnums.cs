namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// User.UserStatusID. A new user row starts at 1 (the schema's default), and imported users
    /// are sent with 2 (UserImportToDB), which the list activates; nothing ties Suspended to a
    /// number, so it follows in declaration order.
    /// </summary>
    public enum UserStatus : byte
    {
        Active = 1,
        Pending = 2,
        Suspended = 3,
    }

    /// <summary>
    /// The employment status the server works out from the employment dates (081
    /// UserUtil.GetEmploymentStatusID: 1 ended, 3 employed, 4 not started yet).
    /// </summary>
    public enum EmploymentStatus : byte
    {
        Probablity = 1,
        Permanent = 3,
        Contractual = 4,
    }

    /// <summary>
    /// User.RoleID: from 4 up a user's lists span organizations (114 gives roles 4 and up the
    /// access templates of every organization), which is when the user list groups by one.
    /// </summary>
    public enum RoleEnum : byte
    {
        Supporter = 4,
    }

    /// <summary>
    /// Index in GlobalData.ProductAblities: the user profile ability UserWindow checks as 1.
    /// </summary>
    public enum ProductAblityEnum
    {
        AutomationSystem = 1,
    }

    /// <summary>
    /// AccessID: the user profile access UserWindow checks as 33.
    /// </summary>
    public enum AccessEnum
    {
        Change_Automation_User_Profiles = 33,
    }
}
