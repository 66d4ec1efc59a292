namespace Minolin.Time.Silverlight.General.GeneralServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Framework")]
    public enum ErrorType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertException = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertSucceed = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertFailure = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemNotFound = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KeyNotActivated = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoProductKey = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateException = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailure = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSucced = 9,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToUsed = 10,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveException = 11,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveSucceed = 12,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveFailure = 13,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItem = 14,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedName = 15,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotEmployee = 16,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserLockedByWrongPass = 17,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsernameOrPassIsWrong = 18,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccountInUse = 19,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 20,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsDeleted = 21,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRempvedDueToSystemic = 22,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedIPInOrganization = 23,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedDeviceNameInZone = 24,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusSucceed = 25,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusFailure = 26,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongEmploymentName = 27,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupSucceed = 28,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupFailure = 29,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedCardSerial = 30,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCard = 31,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotFree = 32,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotAssign = 33,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongOrganizationName = 34,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCardAssign = 35,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetUserSucced = 36,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToWork = 37,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserWorkGroupStartDateIsLessThanUserEmploymentStartDate = 38,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserShiftStartDateIsLessThanUserEmploymentStartDate = 39,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Used = 40,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Systemic = 41,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cascade = 42,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failure = 43,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataBaseFound = 44,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseLoginFailed = 45,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLException = 46,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InComplete = 47,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SomeUpdateFound = 48,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToEditDueToStatus = 49,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToRemoveDueToStatus = 50,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FetchException = 51,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NAN = 52,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedNationalCode = 53,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEditableDouToUsedReserve = 54,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItemOfYear = 55,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordMissmatches = 56,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotFound = 57,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DietGroupLocked = 58,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeparmentLocked = 59,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongPassword = 60,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplictedUserName = 61,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsInActive = 62,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertedButNotAssign = 63,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdatedButNotAssign = 64,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsDone = 65,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SavingIsnotDone = 66,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsnotDone = 67,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 68,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 69,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Required = 70,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessDenied = 71,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAuthorized = 72,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedCardBecauseUsed = 73,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetCardSucced = 74,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithPersonelCode = 75,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithUserName = 76,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithNationalCode = 77,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPersonelCode = 78,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithUserName = 79,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithNationalCode = 80,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateParameterValue = 81,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotDeletedDueToUserRole = 82,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConcurrentOperation = 83,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestWarningConflict = 84,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestPreventConflict = 85,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmploymentDateConflictUserWorkGroup = 86,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPositionID = 87,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotLessPersonelCodeLength = 88,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsNotYetEmployeeForLogin = 89,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissible = 90,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleEmployment = 91,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleYears = 92,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleMonths = 93,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleWeeks = 94,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleDays = 95,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawIsNotAllowed = 96,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MinimumTimeForRequest = 97,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumTimeForRequest = 98,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestIsForMarried = 99,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestBeforeTimeNotAllowed = 100,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestAfterTimeNotAllowed = 101,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumRemainingValue = 102,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumAllowedValue = 103,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestMustBeForCurrentMonth = 104,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDailyMissionRequest = 105,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoChildbirthRequest = 106,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedDailyMissionRequest = 107,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedChildbirthRequest = 108,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 109,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileNotFound = 110,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductAbilityNotAllowed = 111,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileInUse = 112,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoUserInUpperPositions = 113,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInUpperPositions = 114,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInChildPositions = 115,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProcessing = 116,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitationReached = 117,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CalendarYearIsLessThanApplicationStartDateYear = 118,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedTraffic = 119,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidToken = 120,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToRegisterRequest = 121,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToApproveRequest = 122,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TokenExpired = 123,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCaptcha = 124,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotUpdateHistory = 125,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplicationFailed = 126,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationNeeded = 127,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationNeededYouModified = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthotorizationFailed = 129,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotInsertCalendar = 130,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotInsertCalendarStartedDate = 131,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsDuplicate = 132,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsoleConnectionProblem = 133,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CurrentMonthStartNotSet = 134,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DBError = 135,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataProblem = 136,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Database = 137,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 138,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DependentReportViolation = 139,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DerivedMaximumTimeViloation = 140,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DerivedReportViloation = 141,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceConnectionProblem = 142,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DublicatedTraffic = 143,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Duplicate = 144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateDeviceName = 145,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateWorkGroup = 146,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedRecord = 147,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error_11 = 148,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error_DAServiceStop = 149,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcessiveOverWorkApplication = 150,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcessiveVacationApplication = 151,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcessiveVacationReport = 152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExistDailyVactionForTodayTraffic = 153,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailByUpdateError = 154,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HistoryDenied = 155,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HistoryModified = 156,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IntervalDays = 157,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDateInRefer = 158,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidReportCondition = 159,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawProfileOtherCountExceedTotal = 160,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawProfileOtherCountExceedWeek = 161,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawProfileOtherCountExceedYear = 162,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawProfileVacationViolation = 163,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenseDecodingError = 164,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Locked = 165,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MarriedInformationUndefined = 166,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaxLicensedDeviceReached = 167,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaxWorkGroup = 168,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MinDate = 169,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NanException = 170,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NationalCodeDuplicate = 171,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NightVacationDurationExceeded = 172,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoEffectedItem = 173,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoError = 174,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoGrantAccess = 175,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 176,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 177,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAllowed = 178,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotInsertedPosition = 179,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotManipulatableWorkGroup = 180,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationFaild = 181,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationFailed = 182,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutOfMemoryException = 183,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutRangeHistoryActiton = 184,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordResetFailed = 185,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RaceCondition = 186,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReachLeaveUpperLimitSuccess = 187,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReferTo = 188,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReferedRequestConflict = 189,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestConflict = 190,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestDeniedByUserRight = 191,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RightfulDailyVacationExceeded = 192,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SameTrafficExist = 193,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SettingMaxPersonelCodeLengthConstraint = 194,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessDelete = 195,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessInsert = 196,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessUpdate = 197,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessfulDelete = 198,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessfulInsert = 199,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessfulUpdate = 200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimeAndAttendanceDB_ERROR_DUPLICATE_ENTRY = 201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrafficConflict = 202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrafficRequestDeadlinePassed = 203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrafficRequestInFuture = 204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownError = 205,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateCalendarRefused = 206,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailed = 207,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasNotReturnedCard = 208,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserModified = 209,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VacationDurationExceeded = 210,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorkGroupNameRepinative = 211,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        validationWrong = 212,
    }
}
