/*
 * Declares the client-side WCF contracts for calling the service: one data-contract enum of
 * outcome codes and six service interfaces. Each operation carries a fixed Action and ReplyAction
 * URN. A call on an interface method is sent as a message tagged with its Action, and the reply is
 * matched by its ReplyAction, so these strings, not the C# method or interface names, decide which
 * service operation runs. Most operations take a byte[] token as their first argument; SignIn,
 * GetProductAbilityLimitation, GetSettings and GetCaptcha take none. ErrorType values travel by
 * member name, so both ends must declare the same names.
 */
namespace Minolin.Time.Web.Web_Clients
{
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    /// <summary>
    /// Outcome codes exchanged with the service. The contract name and namespace must stay
    /// identical to the service's own ErrorType contract, or the serializer will not treat the two
    /// as the same type. Every member has EnumMemberAttribute with no Value, so each one travels as
    /// its exact identifier. Renaming a member, or receiving a name that is not declared here,
    /// makes serialization of that value fail.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Framework")]
    public enum ErrorType : int {
        
        /// <summary>
        /// First member, so its implicit value is 0, and default(ErrorType) or any unset ErrorType
        /// field reads as Success.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertException,
        
        /// <summary>
        /// Success-type outcomes are spread through the list with non-zero values: InsertSucceed is
        /// 2, UpdateSucced 9 and RemoveSucceed 12. Callers must therefore compare against specific
        /// members rather than test a value against zero.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertSucceed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertFailure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemNotFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KeyNotActivated,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoProductKey,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFailure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSucced,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToUsed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveSucceed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveFailure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItem,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotEmployee,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserLockedByWrongPass,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsernameOrPassIsWrong,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccountInUse,
        
        /// <summary>
        /// Values are implicit and follow declaration order, so Unknown is 20 because twenty
        /// members precede it. Inserting a member above any point shifts every later value by one.
        /// That matters only where a value is stored or cast as an int, since the wire form is the
        /// name.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsDeleted,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRempvedDueToSystemic,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedIPInOrganization,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedDeviceNameInZone,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusSucceed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangedStatusFailure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongEmploymentName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupSucceed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryWorkGroupFailure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedCardSerial,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCard,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotFree,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardIsNotAssign,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUpdatedDueToLongOrganizationName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserHasCardAssign,
        
        /// <summary>
        /// GetUserSucced is 36 and, like GetCardSucced further down (74), it is a non-zero success
        /// outcome.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetUserSucced,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedDueToWork,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserWorkGroupStartDateIsLessThanUserEmploymentStartDate,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserShiftStartDateIsLessThanUserEmploymentStartDate,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Used,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Systemic,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cascade,
        
        /// <summary>
        /// Failure (43) is a general outcome separate from the operation-specific InsertFailure,
        /// UpdateFailure and RemoveFailure (3, 8 and 13), so a switch over specific failures needs
        /// its own case for it.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failure,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataBaseFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseLoginFailed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InComplete,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SomeUpdateFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToEditDueToStatus,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToRemoveDueToStatus,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FetchException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NAN,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedNationalCode,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEditableDouToUsedReserve,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedItemOfYear,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordMissmatches,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNotFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DietGroupLocked,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeparmentLocked,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongPassword,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplictedUserName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsInActive,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InsertedButNotAssign,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdatedButNotAssign,
        
        /// <summary>
        /// RemovingIsDone (65) and RemoveSucceed (12) are distinct members with distinct wire
        /// names, and a check for one does not match the other.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsDone,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SavingIsnotDone,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemovingIsnotDone,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Required,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessDenied,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAuthorized,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotRemovedCardBecauseUsed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetCardSucced,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithPersonelCode,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithUserName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeletedUserDuplicatedWithNationalCode,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPersonelCode,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithUserName,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithNationalCode,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateParameterValue,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotDeletedDueToUserRole,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConcurrentOperation,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestWarningConflict,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestPreventConflict,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmploymentDateConflictUserWorkGroup,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserDuplicatedWithPositionID,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotLessPersonelCodeLength,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserIsNotYetEmployeeForLogin,
        
        /// <summary>
        /// MaximumPermissible and the five MaximumPermissible members after it hold the consecutive
        /// values 90 to 95.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissible,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleEmployment,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleYears,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleMonths,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleWeeks,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumPermissibleDays,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LawIsNotAllowed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MinimumTimeForRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumTimeForRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestIsForMarried,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestBeforeTimeNotAllowed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestAfterTimeNotAllowed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumRemainingValue,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaximumAllowedValue,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestMustBeForCurrentMonth,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDailyMissionRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoChildbirthRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedDailyMissionRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoVerfiedChildbirthRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileNotFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductAbilityNotAllowed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileInUse,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoUserInUpperPositions,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInUpperPositions,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserInChildPositions,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProcessing,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LimitationReached,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CalendarYearIsLessThanApplicationStartDateYear,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicatedTraffic,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidToken,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToRegisterRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotAccessToApproveRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TokenExpired,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCaptcha,
        
        /// <summary>
        /// CannotUpdateHistory is 125 and validationWrong, the last member, is 126. Appending new
        /// members after validationWrong leaves every existing numeric value unchanged.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotUpdateHistory,
        
        /// <summary>
        /// The answer of 102's SignIn to a wrong captcha.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        validationWrong,
    }
    
    /// <summary>
    /// Contract for request operations. Its XML namespace is empty, and every Action uses the
    /// urn:RequestService/ prefix, which is what the service matches on regardless of this
    /// interface's name.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface IRequestService {
        
        /// <summary>
        /// Of the filters, category, requestSubTypeID, targetWorkGroupID, targetOfficeID and both
        /// dates are nullable and can be sent without a value, and the two personnel-code strings
        /// may be null. state and hasAllChild are plain value types and always carry a value.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetSearchRequestData", ReplyAction="urn:RequestService/GetSearchRequestDataResponse")]
        System.Collections.Generic.List<RequestData> GetSearchRequestData(byte[] token, System.Nullable<byte> category, System.Nullable<int> requestSubTypeID, string targetPersonelCode, string RequesterPersonelCode, System.Nullable<int> targetWorkGroupID, System.Nullable<int> targetOfficeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, byte state, bool hasAllChild);
        
        /// <summary>
        /// categoryID here is a non-nullable byte, unlike the nullable category filter of
        /// GetSearchRequestData, so a category must always be given.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetRequestsByCategory", ReplyAction="urn:RequestService/GetRequestsByCategoryResponse")]
        System.Collections.Generic.List<RequestInfo> GetRequestsByCategory(byte[] token, byte categoryID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetRequestTypes", ReplyAction="urn:RequestService/GetRequestTypesResponse")]
        System.Collections.Generic.List<RequestType> GetRequestTypes(byte[] token);
        
        /// <summary>
        /// Returns only a Result; the stored request is read back by id through GetRequest or
        /// GetRequestData. UpdateRequest has the same three-argument shape, including the confirmed
        /// flag.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/AddRequest", ReplyAction="urn:RequestService/AddRequestResponse")]
        Result AddRequest(byte[] token, Request request, bool confirmed);
        
        /// <summary>
        /// Looks up traffics for one userID on the given date. Because date is a full DateTime, its
        /// time part is sent too.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetTraffics", ReplyAction="urn:RequestService/GetTrafficsResponse")]
        System.Collections.Generic.List<Traffic> GetTraffics(byte[] token, int userID, System.DateTime date);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/RemoveRequest", ReplyAction="urn:RequestService/RemoveRequestResponse")]
        Result RemoveRequest(byte[] token, int requestID);
        
        /// <summary>
        /// GetRequest returns a Request while GetRequestData returns a RequestData for the same
        /// kind of requestID argument, and the two are different types.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetRequest", ReplyAction="urn:RequestService/GetRequestResponse")]
        Request GetRequest(byte[] token, int requestID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/UpdateRequest", ReplyAction="urn:RequestService/UpdateRequestResponse")]
        Result UpdateRequest(byte[] token, Request request, bool confirmed);
        
        /// <summary>
        /// Every filter after the token is nullable or a reference type, so any combination may be
        /// left out. requestTypeID sits between categoryID and requestSubTypeID, a filter level
        /// that GetSearchRequestData does not take.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetRequestDataInfos", ReplyAction="urn:RequestService/GetRequestDataInfosResponse")]
        System.Collections.Generic.List<RequestDataInfo> GetRequestDataInfos(byte[] token, System.Nullable<byte> categoryID, System.Nullable<byte> requestTypeID, System.Nullable<int> requestSubTypeID, string personnelCode, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetRequestData", ReplyAction="urn:RequestService/GetRequestDataResponse")]
        RequestData GetRequestData(byte[] token, int requestID);
        
        /// <summary>
        /// Approve, refer and revoke send a StatusInfo, while their Cancel counterparts below send
        /// only a requestID. Of these three, only ApproveRequest carries the extra isConfirmed
        /// flag.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/ApproveRequest", ReplyAction="urn:RequestService/ApproveRequestResponse")]
        Result ApproveRequest(byte[] token, StatusInfo info, bool isConfirmed);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/ReferRequest", ReplyAction="urn:RequestService/ReferRequestResponse")]
        Result ReferRequest(byte[] token, StatusInfo referInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/RevokeRequest", ReplyAction="urn:RequestService/RevokeRequestResponse")]
        Result RevokeRequest(byte[] token, StatusInfo info);
        
        /// <summary>
        /// Each cancel operation identifies the request by requestID alone and reports its outcome
        /// as a Result.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/CancelRevokeRequest", ReplyAction="urn:RequestService/CancelRevokeRequestResponse")]
        Result CancelRevokeRequest(byte[] token, int requestID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/CancelReferRequest", ReplyAction="urn:RequestService/CancelReferRequestResponse")]
        Result CancelReferRequest(byte[] token, int requestID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/CancelApproveRequest", ReplyAction="urn:RequestService/CancelApproveRequestResponse")]
        Result CancelApproveRequest(byte[] token, int requestID);
        
        /// <summary>
        /// Takes the requester's id explicitly in addition to the token.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:RequestService/GetParentTargets", ReplyAction="urn:RequestService/GetParentTargetsResponse")]
        System.Collections.Generic.List<ParentTarget> GetParentTargets(byte[] token, int requesterID);                
    }
    
    /// <summary>
    /// General operations; of its five operations, only GetDefaultLaws and GetUserMonth take a
    /// token.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface IGeneralService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:GeneralService/GetDefaultLaws", ReplyAction="urn:GeneralService/GetDefaultLawsResponse")]
        System.Collections.Generic.List<Law> GetDefaultLaws(byte[] token);
        
        /// <summary>
        /// Returns a Result rather than a dedicated month type, for the given userID and the full
        /// DateTime d.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:GeneralService/GetUserMonth", ReplyAction="urn:GeneralService/GetUserMonthResponse")]
        Result GetUserMonth(byte[] token, int userID, System.DateTime d);
        
        /// <summary>
        /// Takes no input. The bool return and the abilities, limitations and serial out parameters
        /// are all filled from the reply message, so the out values are usable only after the call
        /// returns without a fault.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:GeneralService/GetProductAbilityLimitation", ReplyAction="urn:GeneralService/GetProductAbilityLimitationResponse")]
        bool GetProductAbilityLimitation(out bool[] abilities, out System.Collections.Generic.Dictionary<string, uint> limitations, out string serial);
        
        /// <summary>
        /// Takes no token and returns settings as string keys and string values, so any typed value
        /// must be parsed by the caller.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:GeneralService/GetSettings", ReplyAction="urn:GeneralService/GetSettingsResponse")]
        System.Collections.Generic.Dictionary<string, string> GetSettings();

        /// <summary>
        /// Takes no arguments, like GetSettings, and returns a CaptchaImage.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:GeneralService/GetCaptcha", ReplyAction="urn:GeneralService/GetCaptchaResponse")]
        CaptchaImage GetCaptcha();
    }
    
    /// <summary>
    /// Contract for user operations under the urn:UserService/ action prefix.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface IUserService {
        
        /// <summary>
        /// The only UserService operation without a token. The password travels as a byte[], with
        /// id and text sent alongside it as given.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/SignIn", ReplyAction="urn:UserService/SignInResponse")]
        Result SignIn(string userName, byte[] password, int id, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/GetUserSummary", ReplyAction="urn:UserService/GetUserSummaryResponse")]
        UserSummary GetUserSummary(byte[] token, int userID);
        
        /// <summary>
        /// organizationID is a required byte, while officeID and workGroupID are nullable, so
        /// narrowing by office or work group is optional.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/GetUserSummaries", ReplyAction="urn:UserService/GetUserSummariesResponse")]
        System.Collections.Generic.List<UserSummary> GetUserSummaries(byte[] token, byte organizationID, System.Nullable<int> officeID, System.Nullable<int> workGroupID);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/GetUserIdentity", ReplyAction="urn:UserService/GetUserIdentityResponse")]
        UserIdentity GetUserIdentity(byte[] token, string personnelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/GetUserAccessProfile", ReplyAction="urn:UserService/GetUserAccessProfileResponse")]
        System.Collections.Generic.List<UserAccessProfile> GetUserAccessProfile(byte[] token);
        
        /// <summary>
        /// Old and new passwords both travel as byte[], and the target userID is passed explicitly
        /// besides the token.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:UserService/UpdatePassword", ReplyAction="urn:UserService/UpdatePasswordResponse")]
        Result UpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID);
    }

    /// <summary>
    /// Contract with one operation, GetAuthorizedOffices, which needs only the token.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface IOrganizationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:OrganizationService/GetAuthorizedOffices", ReplyAction="urn:OrganizationService/GetAuthorizedOfficesResponse")]
        System.Collections.Generic.List<Office> GetAuthorizedOffices(byte[] token);
    }
    
    /// <summary>
    /// The interface name differs from the urn:TrafficService/ prefix used in every Action below.
    /// Changing the interface name leaves the Action headers that the service matches on unchanged.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface ITrafficeService {
        
        /// <summary>
        /// Takes a start-to-end range but returns a single TrafficDayInfoShiftItem, whereas
        /// GetUserAllTraffics takes the same kind of range and returns a list.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:TrafficService/GetTrafficShiftItems", ReplyAction="urn:TrafficService/GetTrafficShiftItemsResponse")]
        TrafficDayInfoShiftItem GetTrafficShiftItems(byte[] token, int userID, System.DateTime start, System.DateTime end);
        
        /// <summary>
        /// Queries one user at a single DateTime rather than over a range.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="urn:TrafficService/GetTrafficUser", ReplyAction="urn:TrafficService/GetTrafficUserResponse")]
        TrafficUser GetTrafficUser(byte[] token, int userID, System.DateTime dateTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:TrafficService/GetUserAllTraffics", ReplyAction="urn:TrafficService/GetUserAllTrafficsResponse")]
        System.Collections.Generic.List<TrafficImport> GetUserAllTraffics(byte[] token, int userID, System.DateTime start, System.DateTime end);

    }

    /// <summary>
    /// Contract with one operation under the urn:WorkGroupService/ prefix, needing only the token.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="")]
    public interface IWorkGroupService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WorkGroupService/GetAuthorizedWorkGroups", ReplyAction="urn:WorkGroupService/GetAuthorizedWorkGroupsResponse")]
        System.Collections.Generic.List<WorkGroupInfo> GetAuthorizedWorkGroups(byte[] token);
    }
}
