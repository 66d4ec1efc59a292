namespace Minolin.Time.Silverlight.General
{
    using System;

    /// <summary>
    /// Error type in operations.
    /// </summary>
    public enum ClientErrorType
    {
        /// <summary>
        /// The operation is completed succesfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// A problem occures in database during inserting.
        /// </summary>
        InsertException = 1,

        /// <summary>
        /// The inert operation is successfully completed.
        /// </summary>
        InsertSucceed = 2,

        /// <summary>
        /// Operation is failed.
        /// </summary>
        InsertFailure = 3,

        /// <summary>
        /// The desired item is not found.
        /// </summary>
        ItemNotFound = 4,

        /// <summary>
        /// Product key is not activated yet.
        /// </summary>
        KeyNotActivated = 5,

        /// <summary>
        /// User doesn't have product key.
        /// </summary>
        NoProductKey = 6,

        /// <summary>
        /// A problem occures in database during updating.
        /// </summary>
        UpdateException = 7,

        /// <summary>
        /// The operation of updating is failed.
        /// </summary>
        UpdateFailure = 8,

        /// <summary>
        /// The operation of updating is succeded.
        /// </summary>
        UpdateSucced = 9,

        /// <summary>
        /// Item is not removed due to it's used.
        /// </summary>
        NotRemovedDueToUsed = 10,

        /// <summary>
        /// A problem occures in database during removing.
        /// </summary>
        RemoveException = 11,

        /// <summary>
        /// The operation of removing is succeded.
        /// </summary>
        RemoveSucceed = 12,

        /// <summary>
        /// The operation of removing is failed.
        /// </summary>
        RemoveFailure = 13,

        /// <summary>
        /// Item is not unique, it's duplicated.
        /// </summary>
        DuplicatedItem = 14,

        /// <summary>
        /// Name is not unique and it's duplicated.
        /// </summary>
        DuplicatedName = 15,

        /// <summary>
        /// User is not an employee to login on time clock.
        /// </summary>
        UserNotEmployee = 16,

        /// <summary>
        /// User is locked by wrong pass.
        /// </summary>
        UserLockedByWrongPass = 17,

        /// <summary>
        /// User name or password is wrong.
        /// </summary>
        UsernameOrPassIsWrong = 18,

        /// <summary>
        /// Account lisence is already in use.
        /// </summary>
        AccountInUse = 19,

        /// <summary>
        /// Some unkown errors.
        /// </summary>
        Unknown = 20,

        /// <summary>
        /// User is deleted before.
        /// </summary>
        UserIsDeleted = 21,

        /// <summary>
        /// Item is not removed due to it's systemic.
        /// </summary>
        NotRempvedDueToSystemic = 22,

        /// <summary>
        /// Device IP is duplicated in organization.
        /// </summary>
        DuplicatedIPInOrganization = 23,

        /// <summary>
        /// Device name id duplicated in zone.
        /// </summary>
        DuplicatedDeviceNameInZone = 24,

        /// <summary>
        /// Change active status succeed.
        /// </summary>
        ChangedStatusSucceed = 25,

        /// <summary>
        /// Change active status failure.
        /// </summary>
        ChangedStatusFailure = 26,

        /// <summary>
        /// Name is long, it's not updated.
        /// </summary>
        NotUpdatedDueToLongEmploymentName = 27,

        /// <summary>
        /// Temporary work group succeed.
        /// </summary>
        TemporaryWorkGroupSucceed = 28,

        /// <summary>
        /// Temporary work group failure.
        /// </summary>
        TemporaryWorkGroupFailure = 29,

        /// <summary>
        /// Card serial is duplicated.
        /// </summary>
        DuplicatedCardSerial = 30,

        /// <summary>
        /// User has card.
        /// </summary>
        UserHasCard = 31,

        /// <summary>
        /// Card is not free.
        /// </summary>
        CardIsNotFree = 32,

        /// <summary>
        /// Card is not assigned.
        /// </summary>
        CardIsNotAssign = 33,

        /// <summary>
        /// Name is long, it's not updated.
        /// </summary>
        NotUpdatedDueToLongOrganizationName = 34,

        /// <summary>
        /// User has card assigned, you should revoke it manually.
        /// </summary>
        UserHasCardAssign = 35,

        /// <summary>
        /// User is successfullu fetched.
        /// </summary>
        GetUserSucced = 36,

        /// <summary>
        /// It is not removed due to workflow events.
        /// </summary>
        NotRemovedDueToWork = 37,

        /// <summary>
        /// Start date is less that user employemnt start date.
        /// </summary>
        UserWorkGroupStartDateIsLessThanUserEmploymentStartDate = 38,

        /// <summary>
        /// Start date is less that user employemnt start date.
        /// </summary>
        UserShiftStartDateIsLessThanUserEmploymentStartDate = 39,

        /// <summary>
        /// Used.
        /// </summary>
        Used = 40,

        /// <summary>
        /// Systemic.
        /// </summary>
        Systemic = 41,

        /// <summary>
        /// Cascade.
        /// </summary>
        Cascade = 42,

        /// <summary>
        /// Failure.
        /// </summary>
        Failure = 43,

        /// <summary>
        /// No database found.
        /// </summary>
        NoDataBaseFound = 44,

        /// <summary>
        /// Database login is failed.
        /// </summary>
        DatabaseLoginFailed = 45,

        /// <summary>
        /// Database SQL Exception.
        /// </summary>
        SQLException = 46,

        /// <summary>
        /// Process operation is not completed.
        /// </summary>
        InComplete = 47,

        /// <summary>
        /// In waiting for sending.
        /// </summary>
        SomeUpdateFound = 48,

        /// <summary>
        /// Uneditable because of status.
        /// </summary>
        UnableToEditDueToStatus = 49,

        /// <summary>
        /// Removal failure because of status.
        /// </summary>
        UnableToRemoveDueToStatus = 50,

        /// <summary>
        /// Fetch exception.
        /// </summary>
        FetchException = 51,

        /// <summary>
        /// Not a number.
        /// </summary>
        NAN = 52,

        /// <summary>
        /// Duplicated National code.
        /// </summary>
        DuplicatedNationalCode = 53,

        /// <summary>
        /// Not editable due to use in Reserve.
        /// </summary>
        NotEditableDouToUsedReserve = 54,

        /// <summary>
        /// Duplicated item in current year.
        /// </summary>
        DuplicatedItemOfYear = 55,

        /// <summary>
        /// Password miss matches.
        /// </summary>
        PasswordMissmatches = 56,

        /// <summary>
        /// UserID with dbid is not found.
        /// </summary>
        UserNotFound = 57,

        /// <summary>
        /// Diet group is lcoked.
        /// </summary>
        DietGroupLocked = 58,

        /// <summary>
        /// Department is locked.
        /// </summary>
        DeparmentLocked = 59,

        /// <summary>
        /// Password is wrong.
        /// </summary>
        WrongPassword = 60,

        /// <summary>
        /// Username is duplicated.
        /// </summary>
        DuplictedUserName = 61,

        /// <summary>
        /// User is InActive and cannot login.
        /// </summary>
        UserIsInActive = 62,

        /// <summary>
        /// Record inserted, but user is not assigned to any access profile.
        /// </summary>
        InsertedButNotAssign = 63,

        /// <summary>
        /// Record is updated, but user is not assigned to any access profile.
        /// </summary>
        UpdatedButNotAssign = 64,

        /// <summary>
        /// Removing is done.
        /// </summary>
        RemovingIsDone = 65,

        /// <summary>
        /// Saving is not done.
        /// </summary>
        SavingIsnotDone = 66,

        /// <summary>
        /// Removing is not done.
        /// </summary>
        RemovingIsnotDone = 67,

        /// <summary>
        /// Operator is in connected state.
        /// </summary>
        Connected = 68,

        /// <summary>
        /// Operator is in disconnected state.
        /// </summary>
        Disconnected = 69,

        /// <summary>
        /// Required value is not filled.
        /// </summary>
        Required = 70,

        /// <summary>
        /// Access denied.
        /// </summary>
        AccessDenied = 71,

        /// <summary>
        /// The caller is not authorized for the operation.
        /// </summary>
        NotAuthorized = 72,

        /// <summary>
        /// The card is not removed because it is in use.
        /// </summary>
        NotRemovedCardBecauseUsed = 73,

        /// <summary>
        /// The card is successfully fetched.
        /// </summary>
        GetCardSucced = 74,

        /// <summary>
        /// A deleted user already has this personnel code.
        /// </summary>
        DeletedUserDuplicatedWithPersonelCode = 75,

        /// <summary>
        /// A deleted user already has this user name.
        /// </summary>
        DeletedUserDuplicatedWithUserName = 76,

        /// <summary>
        /// A deleted user already has this national code.
        /// </summary>
        DeletedUserDuplicatedWithNationalCode = 77,

        /// <summary>
        /// An existing user already has this personnel code.
        /// </summary>
        UserDuplicatedWithPersonelCode = 78,

        /// <summary>
        /// An existing user already has this user name.
        /// </summary>
        UserDuplicatedWithUserName = 79,

        /// <summary>
        /// An existing user already has this national code.
        /// </summary>
        UserDuplicatedWithNationalCode = 80,

        /// <summary>
        /// A parameter value is duplicated.
        /// </summary>
        DuplicateParameterValue = 81,

        /// <summary>
        /// Not deleted because of the user's role.
        /// </summary>
        NotDeletedDueToUserRole = 82,

        /// <summary>
        /// Another operation is running at the same time.
        /// </summary>
        ConcurrentOperation = 83,

        /// <summary>
        /// The request conflicts with another one and raises a warning.
        /// </summary>
        RequestWarningConflict = 84,

        /// <summary>
        /// The request conflicts with another one and is prevented.
        /// </summary>
        RequestPreventConflict = 85,

        /// <summary>
        /// The employment date conflicts with the user's work group.
        /// </summary>
        EmploymentDateConflictUserWorkGroup = 86,

        /// <summary>
        /// An existing user already has this position ID.
        /// </summary>
        UserDuplicatedWithPositionID = 87,

        /// <summary>
        /// The personnel code length cannot be made shorter.
        /// </summary>
        CannotLessPersonelCodeLength = 88,

        /// <summary>
        /// The user is not yet an employee and cannot log in.
        /// </summary>
        UserIsNotYetEmployeeForLogin = 89,

        /// <summary>
        /// The maximum permissible value is reached.
        /// </summary>
        MaximumPermissible = 90,

        MaximumPermissibleEmployment = 91,

        MaximumPermissibleYears = 92,

        MaximumPermissibleMonths = 93,

        MaximumPermissibleWeeks = 94,

        MaximumPermissibleDays = 95,

        LawIsNotAllowed = 96,

        MinimumTimeForRequest = 97,

        MaximumTimeForRequest = 98,

        RequestIsForMarried = 99,

        RequestBeforeTimeNotAllowed = 100,

        RequestAfterTimeNotAllowed = 101,

        MaximumRemainingValue = 102,

        MaximumAllowedValue = 103,

        RequestMustBeForCurrentMonth = 104,

        NoDailyMissionRequest = 105,

        NoChildbirthRequest = 106,

        NoVerfiedDailyMissionRequest = 107,

        NoVerfiedChildbirthRequest = 108,

        /// <summary>
        /// The operation timed out.
        /// </summary>
        Timeout = 109,

        ProductAbilityNotAllowed = 111,

        /// <summary>
        /// The file is not found.
        /// </summary>
        FileNotFound = 110,

        /// <summary>
        /// The file is in use.
        /// </summary>
        FileInUse = 112,

        NoUserInUpperPositions = 113,

        UserInUpperPositions = 114,

        UserInChildPositions = 115,

        /// <summary>
        /// The item is still being processed.
        /// </summary>
        InProcessing = 116,

        /// <summary>
        /// A limitation is reached.
        /// </summary>
        LimitationReached = 117,

        CalendarYearIsLessThanApplicationStartDateYear = 118,

        DuplicatedTraffic = 119,

        /// <summary>
        /// The token is invalid.
        /// </summary>
        InvalidToken = 120,

        CannotAccessToRegisterRequest = 121,

        CannotAccessToApproveRequest = 122,

        /// <summary>
        /// The token has expired.
        /// </summary>
        TokenExpired = 123,

        /// <summary>
        /// The captcha is invalid.
        /// </summary>
        InvalidCaptcha = 124,

        /// <summary>
        /// These numeric values are what is exchanged with the server: they are its ErrorType's,
        /// and the client's own members take new ones after its last.
        /// </summary>
        CannotUpdateHistory = 125,
        ApplicationFailed = 126,
        AuthenticationNeeded = 127,
        AuthenticationNeededYouModified = 128,
        AuthotorizationFailed = 129,
        CannotInsertCalendar = 130,
        CannotInsertCalendarStartedDate = 131,
        CardIsDuplicate = 132,
        ConsoleConnectionProblem = 133,
        CurrentMonthStartNotSet = 134,
        DBError = 135,
        DataProblem = 136,
        Database = 137,
        Default = 138,
        DependentReportViolation = 139,
        DerivedMaximumTimeViloation = 140,
        DerivedReportViloation = 141,
        DeviceConnectionProblem = 142,
        DublicatedTraffic = 143,
        Duplicate = 144,
        DuplicateDeviceName = 145,
        DuplicateWorkGroup = 146,
        DuplicatedRecord = 147,
        Error_11 = 148,
        Error_DAServiceStop = 149,
        ExcessiveOverWorkApplication = 150,
        ExcessiveVacationApplication = 151,
        ExcessiveVacationReport = 152,
        ExistDailyVactionForTodayTraffic = 153,
        FailByUpdateError = 154,
        HistoryDenied = 155,
        HistoryModified = 156,
        IntervalDays = 157,
        InvalidDateInRefer = 158,
        InvalidReportCondition = 159,
        LawProfileOtherCountExceedTotal = 160,
        LawProfileOtherCountExceedWeek = 161,
        LawProfileOtherCountExceedYear = 162,
        LawProfileVacationViolation = 163,
        LicenseDecodingError = 164,
        Locked = 165,
        MarriedInformationUndefined = 166,
        MaxLicensedDeviceReached = 167,
        MaxWorkGroup = 168,
        MinDate = 169,
        NanException = 170,
        NationalCodeDuplicate = 171,
        NightVacationDurationExceeded = 172,
        NoEffectedItem = 173,
        NoError = 174,
        NoGrantAccess = 175,
        None = 176,
        Normal = 177,
        NotAllowed = 178,
        NotInsertedPosition = 179,
        NotManipulatableWorkGroup = 180,
        OperationFaild = 181,
        OperationFailed = 182,
        OutOfMemoryException = 183,
        OutRangeHistoryActiton = 184,
        PasswordResetFailed = 185,
        RaceCondition = 186,
        ReachLeaveUpperLimitSuccess = 187,
        ReferTo = 188,
        ReferedRequestConflict = 189,
        RequestConflict = 190,
        RequestDeniedByUserRight = 191,
        RightfulDailyVacationExceeded = 192,
        SameTrafficExist = 193,
        SettingMaxPersonelCodeLengthConstraint = 194,
        SuccessDelete = 195,
        SuccessInsert = 196,
        SuccessUpdate = 197,
        SuccessfulDelete = 198,
        SuccessfulInsert = 199,
        SuccessfulUpdate = 200,
        TimeAndAttendanceDB_ERROR_DUPLICATE_ENTRY = 201,
        TrafficConflict = 202,
        TrafficRequestDeadlinePassed = 203,
        TrafficRequestInFuture = 204,
        UnknownError = 205,
        UpdateCalendarRefused = 206,
        UpdateFailed = 207,
        UserHasNotReturnedCard = 208,
        UserModified = 209,
        VacationDurationExceeded = 210,
        WorkGroupNameRepinative = 211,
        validationWrong = 212,

        FetchingRequestStatusesException = 213,

        NotAbleToConnectToDatabase = 214,

        NotAbleToGetRequestCategory = 215,

        UserIsDisabled = 216,

        UserNameLenghtLessThanEight = 217
    }

    /// <summary>
    /// Represents the data that can be fetched from server.
    /// </summary>
    [Flags]
    public enum DataType : uint
    {
        /// <summary>
        /// DefaultLaws.
        /// </summary>
        DefaultLaws = (uint)0x00000001,

        /// <summary>
        /// EmploymentTypes.
        /// </summary>
        EmploymentTypes = (uint)0x00000002,

        /// <summary>
        /// HolidayTypes.
        /// </summary>
        HolidayTypes = (uint)0x00000004,

        /// <summary>
        /// LawUnitTypes.
        /// </summary>
        LawUnitTypes = (uint)0x00000008,

        /// <summary>
        /// AuthorizedAccessTemplates.
        /// </summary>
        AuthorizedAccessTemplates = (uint)0x00000010,

        /// <summary>
        /// AuthorizedWorkGroups.
        /// </summary>
        AuthorizedWorkGroups = (uint)0x00000020,

        /// <summary>
        /// AuthorizedCalendars.
        /// </summary>
        AuthorizedCalendars = (uint)0x00000040,

        /// <summary>
        /// AuthorizedOffices.
        /// </summary>
        AuthorizedOffices = (uint)0x00000080,

        /// <summary>
        /// AuthorizedOrganizations.
        /// </summary>
        AuthorizedOrganizations = (uint)0x00000100,

        /// <summary>
        /// AuthorizedZones.
        /// </summary>
        AuthorizedZones = (uint)0x00000200,

        /// <summary>
        /// AuthorizedPositions.
        /// </summary>
        AuthorizedPositions = (uint)0x00000400,

        /// <summary>
        /// AuthorizedTitles.
        /// </summary>
        AuthorizedTitles = (uint)0x00000800,

        /// <summary>
        /// AuthorizedTransportServices.
        /// </summary>
        AuthorizedTransportServices = (uint)0x00001000,

        /// <summary>
        /// AccessNames.
        /// </summary>
        AccessNames = (uint)0x00002000,

        /// <summary>
        /// WorkTypes.
        /// </summary>
        WorkTypes = (uint)0x00004000,

        /// <summary>
        /// RequestTypes.
        /// </summary>
        RequestTypes = (uint)0x00008000,

        /// <summary>
        /// All.
        /// </summary>
        All = (uint)0x0000FFFF,

        // Other names the screens use for the lists above.
        AuthorizedCalendar = AuthorizedCalendars,
        Calendar = AuthorizedCalendars,
        WorkGroup = AuthorizedWorkGroups,
        Organization = AuthorizedOrganizations,
        AllOrganizations = AuthorizedOrganizations,

        // Requested by the screens; the cache refresh has no list for them.
        User = (uint)0x00010000,
        Versions = (uint)0x00020000,
        GetRequestCategories = (uint)0x00040000,
    }

    /// <summary>
    /// File type to export.
    /// </summary>
    public enum ExportFileType
    {
        /// <summary>
        /// Export On TXT file.
        /// </summary>
        TXT = 0,

        /// <summary>
        /// Export on XLSX file.
        /// </summary>
        XLSX = 1,

        Text = TXT,

        Excel = XLSX,

        EXCEL = XLSX
    }
}

namespace Minolin.Time.Silverlight.General.UserServiceReference
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Collections.ObjectModel;

    public partial class UserServiceClient : System.ServiceModel.ClientBase<UserService>, UserService
    {
        private partial class UserServiceClientChannel : ClientBase<UserService>.ChannelBase<UserService>, UserService
        {
            /// <summary>
            /// The arguments are packed by position, so index order must match the parameter order
            /// of the server's EditEmploymentHistory operation; swapping userID and oldStartDate
            /// would send values to the wrong parameters.
            /// </summary>
            public System.IAsyncResult BeginEditEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, global::System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState)
            {
                // The array length equals the operation's parameter count, not counting callback
                // and asyncState, which WCF keeps on the client.
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = employment;
                _args[2] = userID;
                // The old start date is sent alongside the edited record so the server can find
                // the existing row even when the record's own start date has changed.
                _args[3] = oldStartDate;
                // The operation name string must match the server contract's action name exactly,
                // or the call fails at runtime rather than at compile time.
                System.IAsyncResult _result = base.BeginInvoke("EditEmploymentHistory", _args, callback, asyncState);
                return _result;
            }

            public Result EndEditEmploymentHistory(System.IAsyncResult result)
            {
                // The empty array tells EndInvoke there are no out or ref parameters to fill; only
                // the return value comes back.
                object[] _args = new object[0];
                // EndInvoke rethrows any fault or communication error from the call, so callers
                // must handle exceptions here, not in the callback registration.
                Result _result = (Result)base.EndInvoke("EditEmploymentHistory", _args, result);
                return _result;
            }

            /// <summary>
            /// Only the start date and user ID are sent, so together they must identify a single
            /// employment history row on the server.
            /// </summary>
            public System.IAsyncResult BeginRemoveEmploymentHistory(byte[] token, global::System.DateTime startDate, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = startDate;
                _args[2] = userID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveEmploymentHistory", _args, callback, asyncState);
                return _result;
            }

            public Result EndRemoveEmploymentHistory(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("RemoveEmploymentHistory", _args, result);
                return _result;
            }

            /// <summary>
            /// expireDate is nullable; a null value is passed through as is, so the server receives
            /// a missing date rather than a default one.
            /// </summary>
            public System.IAsyncResult BeginEditEmploymentHistoryExpireDate(byte[] token, int userID, global::System.DateTime oldStartDate, global::System.Nullable<System.DateTime> expireDate, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = oldStartDate;
                _args[3] = expireDate;
                System.IAsyncResult _result = base.BeginInvoke("EditEmploymentHistoryExpireDate", _args, callback, asyncState);
                return _result;
            }

            public Result EndEditEmploymentHistoryExpireDate(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("EditEmploymentHistoryExpireDate", _args, result);
                return _result;
            }

            /// <summary>
            /// Filters employments by work group ID rather than by user, unlike most calls in this
            /// channel.
            /// </summary>
            public System.IAsyncResult BeginGetUserEmployments(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = workGroupID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserEmployments", _args, callback, asyncState);
                return _result;
            }

            public ObservableCollection<UserEmployment> EndGetUserEmployments(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // The cast assumes the server returns a list of UserEmployment; a null result
                // passes through the cast and reaches the caller as null.
                ObservableCollection<UserEmployment> _result = (ObservableCollection<UserEmployment>)base.EndInvoke("GetUserEmployments", _args, result);
                return _result;
            }
            
            public System.IAsyncResult BeginGetUserWorkGroups(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserWorkGroups", _args, callback, asyncState);
                return _result;
            }

            public ObservableCollection<UserWorkGroup> EndGetUserWorkGroups(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ObservableCollection<UserWorkGroup> _result = (ObservableCollection<UserWorkGroup>)base.EndInvoke("GetUserWorkGroups", _args, result);
                return _result;
            }

            /// <summary>
            /// isChangeUserShift travels as the last argument and must stay at index 3 to line up
            /// with the server operation.
            /// </summary>
            public System.IAsyncResult BeginAddUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = userWorkGroup;
                _args[2] = userID;
                _args[3] = isChangeUserShift;
                System.IAsyncResult _result = base.BeginInvoke("AddUserWorkGroup", _args, callback, asyncState);
                return _result;
            }

            public Result EndAddUserWorkGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("AddUserWorkGroup", _args, result);
                return _result;
            }

            /// <summary>
            /// Five arguments are sent here, one more than in AddUserWorkGroup, because
            /// oldStartDate locates the existing work group row.
            /// </summary>
            public System.IAsyncResult BeginEditUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, global::System.DateTime oldStartDate, int userID, bool isChangeUserShift, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = token;
                _args[1] = userWorkGroup;
                // oldStartDate sits between the record and userID, an order different from
                // EditEmploymentHistory; keep each method's order matched to its own server
                // operation.
                _args[2] = oldStartDate;
                _args[3] = userID;
                _args[4] = isChangeUserShift;
                System.IAsyncResult _result = base.BeginInvoke("EditUserWorkGroup", _args, callback, asyncState);
                return _result;
            }

            public Result EndEditUserWorkGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("EditUserWorkGroup", _args, result);
                return _result;
            }

            /// <summary>
            /// The whole UserWorkGroup object is sent to identify the row to remove, together with
            /// the user ID.
            /// </summary>
            public System.IAsyncResult BeginRemoveUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = userWorkGroup;
                _args[2] = userID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveUserWorkGroup", _args, callback, asyncState);
                return _result;
            }

            public Result EndRemoveUserWorkGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("RemoveUserWorkGroup", _args, result);
                return _result;
            }

            public System.IAsyncResult BeginGetUserLawProfiles(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserLawProfiles", _args, callback, asyncState);
                return _result;
            }

            public ObservableCollection<UserLawProfile> EndGetUserLawProfiles(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ObservableCollection<UserLawProfile> _result = (ObservableCollection<UserLawProfile>)base.EndInvoke("GetUserLawProfiles", _args, result);
                return _result;
            }

            /// <summary>
            /// isTemporary is sent with the start date so the server can pick which law values to
            /// return for that user and date.
            /// </summary>
            public System.IAsyncResult BeginGetUserProfileLawValues(byte[] token, int userID, DateTime startDate, bool isTemporary, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = startDate;
                _args[3] = isTemporary;
                System.IAsyncResult _result = base.BeginInvoke("GetUserProfileLawValues", _args, callback, asyncState);
                return _result;
            }

            public ObservableCollection<LawData> EndGetUserProfileLawValues(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ObservableCollection<LawData> _result = (ObservableCollection<LawData>)base.EndInvoke("GetUserProfileLawValues", _args, result);
                return _result;
            }

            /// <summary>
            /// expireDate is nullable and is placed before userID; the index order must follow the
            /// server operation.
            /// </summary>
            public System.IAsyncResult BeginAddUserLawProfile(byte[] token, LawProfile lawProfile, global::System.Nullable<System.DateTime> expireDate, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[4];
                _args[0] = token;
                _args[1] = lawProfile;
                _args[2] = expireDate;
                _args[3] = userID;
                System.IAsyncResult _result = base.BeginInvoke("AddUserLawProfile", _args, callback, asyncState);
                return _result;
            }

            public Result EndAddUserLawProfile(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("AddUserLawProfile", _args, result);
                return _result;
            }

            /// <summary>
            /// No user ID is sent, so the LawProfile object itself must carry whatever the server
            /// needs to find the row.
            /// </summary>
            public System.IAsyncResult BeginEditUserLawProfile(byte[] token, LawProfile lawProfile, global::System.Nullable<System.DateTime> expireDate, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = token;
                _args[1] = lawProfile;
                _args[2] = expireDate;
                System.IAsyncResult _result = base.BeginInvoke("EditUserLawProfile", _args, callback, asyncState);
                return _result;
            }

            public Result EndEditUserLawProfile(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("EditUserLawProfile", _args, result);
                return _result;
            }

            /// <summary>
            /// Removal is keyed by the full UserLawProfile object rather than by IDs.
            /// </summary>
            public System.IAsyncResult BeginRemoveUserLawProfile(byte[] token, UserLawProfile profile, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = profile;
                System.IAsyncResult _result = base.BeginInvoke("RemoveUserLawProfile", _args, callback, asyncState);
                return _result;
            }

            public Result EndRemoveUserLawProfile(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("RemoveUserLawProfile", _args, result);
                return _result;
            }

            /// <summary>
            /// Six arguments are sent; expireDate here is not nullable, so a date must always be
            /// supplied.
            /// </summary>
            public System.IAsyncResult BeginChangeUserOrganization(byte[] token, int workGroupID, int officeID, int positionID, global::System.DateTime expireDate, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[6];
                _args[0] = token;
                _args[1] = workGroupID;
                _args[2] = officeID;
                _args[3] = positionID;
                _args[4] = expireDate;
                _args[5] = userID;
                System.IAsyncResult _result = base.BeginInvoke("ChangeUserOrganization", _args, callback, asyncState);
                return _result;
            }

            public Result EndChangeUserOrganization(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("ChangeUserOrganization", _args, result);
                return _result;
            }

            public System.IAsyncResult BeginGetOperatorTargets(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetOperatorTargets", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// The result is a plain list of integer IDs, the same kind of values later sent as
            /// targetIDs.
            /// </summary>
            public ObservableCollection<int> EndGetOperatorTargets(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ObservableCollection<int> _result = (ObservableCollection<int>)base.EndInvoke("GetOperatorTargets", _args, result);
                return _result;
            }

            /// <summary>
            /// roleID is a Byte, so role values are limited to 0 through 255 on the wire.
            /// </summary>
            public System.IAsyncResult BeginUpdateUserRoleAndAccessTemplate(byte[] token, int userID, Byte roleID, int accessTemplateID, ObservableCollection<int> targetIDs, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[5];
                _args[0] = token;
                _args[1] = userID;
                _args[2] = roleID;
                _args[3] = accessTemplateID;
                // The target ID collection is sent as a single argument; an empty collection and a
                // null reference reach the server as different values.
                _args[4] = targetIDs;
                System.IAsyncResult _result = base.BeginInvoke("UpdateUserRoleAndAccessTemplate", _args, callback, asyncState);
                return _result;
            }

            public Result EndUpdateUserRoleAndAccessTemplate(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("UpdateUserRoleAndAccessTemplate", _args, result);
                return _result;
            }

            public System.IAsyncResult BeginRemoveUserFromDB(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("RemoveUserFromDB", _args, callback, asyncState);
                return _result;
            }

            public Result EndRemoveUserFromDB(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("RemoveUserFromDB", _args, result);
                return _result;
            }

            /// <summary>
            /// The whole import batch is sent in one call and answered with a single Result, not
            /// one per row.
            /// </summary>
            public System.IAsyncResult BeginImportUsersBaseInfos(byte[] token, ObservableCollection<UserBaseInfo> infos, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = infos;
                System.IAsyncResult _result = base.BeginInvoke("ImportUsersBaseInfos", _args, callback, asyncState);
                return _result;
            }

            public Result EndImportUsersBaseInfos(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Result _result = (Result)base.EndInvoke("ImportUsersBaseInfos", _args, result);
                return _result;
            }

            public System.IAsyncResult BeginGetUserSummary(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = userID;
                System.IAsyncResult _result = base.BeginInvoke("GetUserSummary", _args, callback, asyncState);
                return _result;
            }

            public UserSummary EndGetUserSummary(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                UserSummary _result = (UserSummary)base.EndInvoke("GetUserSummary", _args, result);
                return _result;
            }

            /// <summary>
            /// Looks a user up by personnel code string instead of the numeric user ID used
            /// elsewhere.
            /// </summary>
            public System.IAsyncResult BeginGetUserIdentity(byte[] token, string personnelCode, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = token;
                _args[1] = personnelCode;
                System.IAsyncResult _result = base.BeginInvoke("GetUserIdentity", _args, callback, asyncState);
                return _result;
            }

            public UserIdentity EndGetUserIdentity(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                UserIdentity _result = (UserIdentity)base.EndInvoke("GetUserIdentity", _args, result);
                return _result;
            }
        }
    }
}
