namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// The request list categories (RequestCategory.RequestCategoryID) as the request list uses
    /// them. The numbers are the server's categories (087 RequestClass.GetRequestCategories and
    /// RequestListCategory): 1 the open requests the user registered (where a request for oneself
    /// lands), 2 the open requests in an operator's scope (where an operator's request for
    /// another person lands; the server lists it for roles 2 to 5 only, the roles that may
    /// register for others), 5 the requests the user referred, 6 the requests others registered
    /// for the user, 7 the requests the user approved (a root position's own requests), 9 the
    /// category that exists only while someone has delegated to the user.
    /// </summary>
    public enum RequestCategoryType
    {
        OperatorDraft = 1,
        Draft = 2,
        AutoRefer = 5,
        Registered = 6,
        Verified = 7,
        DailyMandeBeaDaily = 9,
    }

    /// <summary>
    /// User.RoleID (1 personnel, 2 work-group operator, 3 office, 4 organization, 5 all; 080
    /// UserRole and the server's role scopes). Group requests are for the roles above
    /// ClerkOrOperator, and GroupRequestViewModel offers group sub types to every role above 1.
    /// </summary>
    public enum Role
    {
        ClerkOrOperator = 1,
    }
}

namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// The reserved (negative) request sub types the request window checks by name. The traffic
    /// three follow RequestViewModel's own cases: -10001 keeps a traffic and an end time
    /// (Lateness), -10002 a traffic type and a start time (FromWork), -10003 a traffic and a date
    /// (ToWork). The four month-based ones are RequestViewModel's -10004, -10005, -10010 and
    /// -10011; nothing ties each of them to one name, so they are numbered in declaration order.
    /// </summary>
    public enum SpecificRequestSubType
    {
        Lateness = -10001,
        FromWork = -10002,
        ToWork = -10003,
        DailyTarget = -10004,
        WeeklyTarget = -10005,
        MonthlyTarget = -10010,
        YearlyTarget = -10011,
    }
}
