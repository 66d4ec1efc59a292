namespace Minolin.Time.Request
{
    /// <summary>
    /// The list a request search or verify screen asks for (the client's RequestCategories IDs).
    /// </summary>
    public enum RequestListCategory : byte
    {
        RequestPendingForVerification = 3,
        RequestPendingForVerificationByVerifier = 4,
        MyRequestsHistory = 5,
        ApprovedRequestsHistory = 7,
        RejectedRequestsHistory = 8,
        RequestPendingForVerificationByDeputy = 9,
        MyPermission = 10,
        MyTaskmissionRequest = 11,
        MyGroupRequest = 12,
        MySigning = 13,
    }

    /// <summary>
    /// Law IDs of the plain daily vacation and daily mission request sub types.
    /// </summary>
    public enum VacationSubType
    {
        DailyVacation = 10,
        DailyMission = 320,
    }

    /// <summary>
    /// Reserved (negative) sub types of traffic requests: a punch moved to EndDate and a punch
    /// added at StartDate.
    /// </summary>
    public enum RequestSubtypeReserved
    {
        DailyTrafic = -10001,
        HourlyTrafic = -10002,
    }

    /// <summary>
    /// A work group's ShiftTypeID; 3 is the irregular kind that has no shift items.
    /// </summary>
    public enum ProcessShiftItemType : byte
    {
        ReceiptForRepairs = 3,
    }
}

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        /// <summary>
        /// AccessIDs that let a user register a new request of each type, as the client's
        /// HasRegisterAccess checks them; the client has no access of its own for sickness, which
        /// is a vacation kind.
        /// </summary>
        private static class Action
        {
            public const int AddRequestMission = 187;
            public const int AddRequestVacation = 188;
            public const int AddRequestSickness = AddRequestVacation;
            public const int AddRequestExtra = 189;
            public const int AddRequestDailyVacation = 190;
            public const int AddRequestDailyMission = 191;
        }
    }
}
