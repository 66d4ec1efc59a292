namespace Minolin.Time.Silverlight.General.DeviceServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="DeviceServiceReference.DeviceService")]
    public interface DeviceService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetAuthorizedDevices", ReplyAction="urn:DeviceService/GetAuthorizedDevicesResponse")]
        System.IAsyncResult BeginGetAuthorizedDevices(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<DeviceTree> EndGetAuthorizedDevices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDeviceByUser", ReplyAction="urn:DeviceService/GetDeviceByUserResponse")]
        System.IAsyncResult BeginGetDeviceByUser(byte[] token, int userID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<DeviceTree> EndGetDeviceByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/UpdateDeviceStatus", ReplyAction="urn:DeviceService/UpdateDeviceStatusResponse")]
        System.IAsyncResult BeginUpdateDeviceStatus(byte[] token, int deviceID, bool state, System.AsyncCallback callback, object asyncState);
        
        Result EndUpdateDeviceStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/AddDevice", ReplyAction="urn:DeviceService/AddDeviceResponse")]
        System.IAsyncResult BeginAddDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Result> EndAddDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/RemoveDevice", ReplyAction="urn:DeviceService/RemoveDeviceResponse")]
        System.IAsyncResult BeginRemoveDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/EditDevice", ReplyAction="urn:DeviceService/EditDeviceResponse")]
        System.IAsyncResult BeginEditDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Result> EndEditDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDevice", ReplyAction="urn:DeviceService/GetDeviceResponse")]
        System.IAsyncResult BeginGetDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState);
        
        Device EndGetDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDeviceTypes", ReplyAction="urn:DeviceService/GetDeviceTypesResponse")]
        System.IAsyncResult BeginGetDeviceTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<DeviceType> EndGetDeviceTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDeviceInfosByZoneID", ReplyAction="urn:DeviceService/GetDeviceInfosByZoneIDResponse")]
        System.IAsyncResult BeginGetDeviceInfosByZoneID(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<DeviceInfo> EndGetDeviceInfosByZoneID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDeviceParameters", ReplyAction="urn:DeviceService/GetDeviceParametersResponse")]
        System.IAsyncResult BeginGetDeviceParameters(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<DeviceParameter> EndGetDeviceParameters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetZoneDeviceUsedCount", ReplyAction="urn:DeviceService/GetZoneDeviceUsedCountResponse")]
        System.IAsyncResult BeginGetZoneDeviceUsedCount(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZoneDeviceUsedCount> EndGetZoneDeviceUsedCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetDevicesByZone", ReplyAction="urn:DeviceService/GetDevicesByZoneResponse")]
        System.IAsyncResult BeginGetDevicesByZone(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Device> EndGetDevicesByZone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetTrafficLogs", ReplyAction="urn:DeviceService/GetTrafficLogsResponse")]
        System.IAsyncResult BeginGetTrafficLogs(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> deviceIDs, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState);
        
        Result EndGetTrafficLogs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetConsoleTrafficLogs", ReplyAction="urn:DeviceService/GetConsoleTrafficLogsResponse")]
        System.IAsyncResult BeginGetConsoleTrafficLogs(byte[] token, System.Nullable<System.DateTime> from, System.AsyncCallback callback, object asyncState);
        
        Result EndGetConsoleTrafficLogs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:DeviceService/GetConnectedDevices", ReplyAction="urn:DeviceService/GetConnectedDevicesResponse")]
        System.IAsyncResult BeginGetConnectedDevices(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<int> EndGetConnectedDevices(System.IAsyncResult result);
    }
    
    /// <summary>
    /// منوهای گزینشی انواع عملیات ارسال و دریافت نتایج از سرویس گیرنده به سرویسها 
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Framework")]
    public enum ErrorType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithNationalCode = 77,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithPersonelCode = 75,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithUserName = 76,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DietGroupLocked = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CalendarYearIsLessThanApplicationStartDateYear = 118,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FetchException = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileNotFound = 110,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedChildbirthRequest = 108,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedDailyMissionRequest = 107,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCaptcha = 124,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidToken = 120,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateParameterValue = 81,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsInActive = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsDeleted = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAuthorized = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplictedUserName = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoChildbirthRequest = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataBaseFound = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDailyMissionRequest = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoProductKey = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRempvedDueToSystemic = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongEmploymentName = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongOrganizationName = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEditableDouToUsedReserve = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToWork = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToUsed = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedCardBecauseUsed = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotDeletedDueToUserRole = 82,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseLoginFailed = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Used = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailure = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdatedButNotAssign = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateException = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSucced = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToEditDueToStatus = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToRemoveDueToStatus = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPersonelCode = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPositionID = 87,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserWorkGroupStartDateIsLessThanUserEmploymentStartDate = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserShiftStartDateIsLessThanUserEmploymentStartDate = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsernameOrPassIsWrong = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotEmployee = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotFound = 57,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserLockedByWrongPass = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsNotYetEmployeeForLogin = 89,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCardAssign = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCard = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoUserInUpperPositions = 113,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInUpperPositions = 114,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInChildPositions = 115,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 109,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TokenExpired = 123,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedTraffic = 119,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItem = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedName = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordMissmatches = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongPassword = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeparmentLocked = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NAN = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductAbilityNotAllowed = 111,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumTimeForRequest = 98,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumRemainingValue = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestMustBeForCurrentMonth = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleWeeks = 94,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleMonths = 93,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleYears = 92,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleEmployment = 91,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToRegisterRequest = 121,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToApproveRequest = 122,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitationReached = 117,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MinimumTimeForRequest = 97,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleDays = 95,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumAllowedValue = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissible = 90,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestWarningConflict = 84,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestPreventConflict = 85,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedCardSerial = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InComplete = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedNationalCode = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedIPInOrganization = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItemOfYear = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedDeviceNameInZone = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccountInUse = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessDenied = 71,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotFree = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotAssign = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithUserName = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithNationalCode = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConcurrentOperation = 83,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmploymentDateConflictUserWorkGroup = 86,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotLessPersonelCodeLength = 88,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusSucceed = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusFailure = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsnotDone = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsDone = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Required = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveException = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveFailure = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveSucceed = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SomeUpdateFound = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLException = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SavingIsnotDone = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupFailure = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupSucceed = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Systemic = 41,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failure = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileInUse = 112,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetUserSucced = 36,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetCardSucced = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cascade = 42,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProcessing = 116,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertSucceed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertedButNotAssign = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertFailure = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertException = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawIsNotAllowed = 96,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        KeyNotActivated = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestIsForMarried = 99,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestBeforeTimeNotAllowed = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestAfterTimeNotAllowed = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemNotFound = 4,
        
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

        // Not in the server's ErrorType (080): numbered after its last member.
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParameterNotFound = 213
    }
}
