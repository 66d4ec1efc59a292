/*
 * Defines byte-backed enumerations marked as data contracts, so only the names carrying
 * [EnumMember] form the serialized vocabulary. Result is a shared outcome code with one value per
 * declared member and many extra names. The smaller enums describe schedules, transaction kinds,
 * the outcome of giving a card, and how credit and gift credit expire or are spent. Many enums add
 * names equal to an existing member, so one number can have several spellings in code while only
 * the marked name belongs to the contract. Some enums number from 0, where 0 is a real member and
 * the default of an unset field; others start at 1, where 0 names nothing.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so new codes go at the end;
    /// inserting or reordering shifts every later value seen by clients built against the old
    /// order.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum Result : byte
    {
        /// <summary>
        /// Succeed is 0, the default value of an unset Result field.
        /// </summary>
        [EnumMember]
        Succeed,
        /// <summary>
        /// NoHandler is 1, and every later member counts up by one from here, for example
        /// DatabaseError is 6 and NotFoundOrRemoved is 13.
        /// </summary>
        [EnumMember]
        NoHandler,
        [EnumMember]
        InternalError,
        [EnumMember]
        ConnectinonError,
        [EnumMember]
        AlreadyExists,
        [EnumMember]
        DeviceNotConnected,
        [EnumMember]
        DatabaseError,
        [EnumMember]
        InvalidToken,
        [EnumMember]
        ExpiredError,
        [EnumMember]
        InconsistencyInsert,
        [EnumMember]
        InconsistencyUpdate,
        [EnumMember]
        InconsistencyDelete,
        [EnumMember]
        WrongUserNameOrPassword,
        [EnumMember]
        NotFoundOrRemoved,
        [EnumMember]
        InvalidData,
        [EnumMember]
        UserLocked,
        [EnumMember]
        Failed,
        [EnumMember]
        DuplicateParameter,
        [EnumMember]
        UserIsNotActive,
        [EnumMember]
        AlreadyLoggedIn,
        [EnumMember]
        CardIsNotActive,
        [EnumMember]
        AccessDenied,
        [EnumMember]
        RevokeRefundDenied,
        /// <summary>
        /// WrongPassword is 23, a separate value from WrongUserNameOrPassword at 12, so a check for
        /// one does not match the other.
        /// </summary>
        [EnumMember]
        WrongPassword,
        [EnumMember]
        InvalidAmount,
        [EnumMember]
        CardIsAssigned,
        [EnumMember]
        NotRemovedDueToUsed,
        [EnumMember]
        CardIsExpired,
        [EnumMember]
        RevokeChargeDenied,
        [EnumMember]
        RevokeTransferDenied,
        [EnumMember]
        RevokeItemDenied,
        [EnumMember]
        ValidityExtentionDenied,
        [EnumMember]
        CreditAmountIsZero,
        [EnumMember]
        CreditExpireIsNull,

        /// <summary>
        /// The blank line above is cosmetic; numbering continues without a gap.
        /// </summary>
        [EnumMember]
        DeviceHasItem,
        [EnumMember]
        DeviceIsLocal,
        [EnumMember]
        ItemTransactionNotFound,
        [EnumMember]
        RevokeItemTransactionDenied,
        [EnumMember]
        IsNotLocalAnymore,
        [EnumMember]
        AlreadyRegisterd,
        [EnumMember]
        DeviceIsNotLocal,
        [EnumMember]
        DuplicateReaderDevice,
        [EnumMember]
        InvalidSerial,
        /// <summary>
        /// LimitationReached is 43; three aliases further down, ExceedingLimits, LimitationError
        /// and OtherNotAllow, also equal 43.
        /// </summary>
        [EnumMember]
        LimitationReached,
        [EnumMember]
        RelayDetailDataInUse,
        [EnumMember]
        RelayTypeIsBeingChanged,
        [EnumMember]
        ProductIsNotActivated,
        [EnumMember]
        ExitDateTimeSmallerThanEntranceDateTime,
        [EnumMember]
        CustomerNotFound,
        [EnumMember]
        CreditNotEnough,
        [EnumMember]
        TransactionEditNotPossible,
        /// <summary>
        /// UserDoesHaveRequiredAuthority is 51, BuffetLicenseNotFound below it is 52, and
        /// ActivationFailed then starts the later block at 53.
        /// </summary>
        [EnumMember]
        UserDoesHaveRequiredAuthority,
        /// <summary>
        /// The byte base type caps this enum at 256 members, values 0 to 255.
        /// </summary>
        [EnumMember]
        BuffetLicenseNotFound,
        /// <summary>
        /// Further outcomes the service and the UI report, appended so that the values above keep
        /// their numbers.
        /// </summary>
        [EnumMember]
        ActivationFailed,
        /// <summary>
        /// This block runs from 54 here to 119 at WrongAppkey, one value per line with no explicit
        /// numbers, so 136 of the 256 byte values are still free for new members.
        /// </summary>
        [EnumMember]
        AlreadyUserIsNotSettle,
        [EnumMember]
        BadTransactionSequenceFound,
        [EnumMember]
        BeginCashierNotFound,
        [EnumMember]
        Blocked,
        [EnumMember]
        BuffetPurchaseTransactionHasBeenChanged,
        [EnumMember]
        CanNotRevokeLastTransaction,
        [EnumMember]
        CannotChangeDeviceTypeBecauseOfReservedCooperatorRelayDetail,
        [EnumMember]
        CannotRemoveAccessTemplateSystemAdmin,
        [EnumMember]
        CannotRemoveNotLastTransaction,
        [EnumMember]
        CantCancelAction,
        [EnumMember]
        CantDelete,
        [EnumMember]
        CardHasDebit,
        [EnumMember]
        CardHasNoLimit,
        [EnumMember]
        CardNotFound,
        [EnumMember]
        CardNotVerified,
        [EnumMember]
        CardReaderIsBusy,
        [EnumMember]
        CardStatus,
        [EnumMember]
        ChargeNotFound,
        [EnumMember]
        ChargeValidityNotDefined,
        [EnumMember]
        ConfigurationError,
        /// <summary>
        /// Connected is 74 and Disconnected is 84; both are ordinary outcome codes in this enum,
        /// not 0.
        /// </summary>
        [EnumMember]
        Connected,
        [EnumMember]
        ConnectedDeviceCannotBeRemote,
        [EnumMember]
        ContactCreditManagementSupport,
        [EnumMember]
        CreditExpireValidationFailed,
        [EnumMember]
        CustomerCardIDCanNotBeNULL,
        [EnumMember]
        Delete,
        [EnumMember]
        DepericatedCardItem,
        [EnumMember]
        DeviceDoesNotHaveCriteriaToBeCallBack,
        [EnumMember]
        DeviceTypeWithoutDifferentDevice,
        [EnumMember]
        DisabledCardTransactionError,
        [EnumMember]
        Disconnected,
        [EnumMember]
        DuplicateDataBase,
        [EnumMember]
        DuplicateDeviceName,
        [EnumMember]
        ErrorInAction,
        [EnumMember]
        ExitUnsuccessfulDueToInsufficientMainCredit,
        [EnumMember]
        FailureInReloadingRecord,
        [EnumMember]
        FreeLimit,
        [EnumMember]
        GiftCardCreditInvalid,
        [EnumMember]
        GroupVersionInvalid,
        [EnumMember]
        InvalidOperation,
        [EnumMember]
        LocalPrinterIsNotAllow,
        [EnumMember]
        NeedRestart,
        [EnumMember]
        NoChange,
        /// <summary>
        /// None here is 97, not 0; an unset Result field reads as Succeed, so None cannot be used
        /// to detect that no result was set.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        OldData,
        [EnumMember]
        OperationUnSuccessful,
        [EnumMember]
        OutOfLocation,
        [EnumMember]
        Previous,
        [EnumMember]
        QueryTimeConflict,
        [EnumMember]
        ReaderDoesntExists,
        [EnumMember]
        ReaderIsInUse,
        [EnumMember]
        ReaderOutputCodeDuplicate,
        [EnumMember]
        RecordNeedRefresh,
        [EnumMember]
        RecordStateInvalid,
        [EnumMember]
        RefundActionHasBeenDone,
        [EnumMember]
        RejectedCard,
        [EnumMember]
        RelayDetailsDiffrent,
        [EnumMember]
        RelayIndexIsUsedInOtherMode,
        [EnumMember]
        RequestTimeExpired,
        [EnumMember]
        Suspended,
        [EnumMember]
        ThereIsAlreadyAnotherStaticDeviceExists,
        [EnumMember]
        TransactionConflict,
        [EnumMember]
        TryError,
        [EnumMember]
        UnlimitedCreditValidityExtentionNotAllowed,
        [EnumMember]
        ValidityExtentionNotNeeded,
        /// <summary>
        /// WrongAppkey, at 119, is the highest value in Result; every name after it is an alias and
        /// adds no new value.
        /// </summary>
        [EnumMember]
        WrongAppkey,
        /// <summary>
        /// Other names the service and the UI use for outcomes above. They share those values and
        /// travel under the first names.
        /// </summary>
        OK = Succeed,
        /// <summary>
        /// Because many names share 0, Enum.ToString or Enum.GetName on that value may return any
        /// one of them, so code should compare values rather than the text of a name.
        /// </summary>
        Ok = Succeed,
        Success = Succeed,
        Successful = Succeed,
        Succefull = Succeed,
        SuccessFul = Succeed,
        Done = Succeed,
        NoError = Succeed,
        OperationIsSuccessfullCompleted = Succeed,
        SuccessfullCompleted = Succeed,
        ExecutedSuccessfully = Succeed,
        Operation_Success = Succeed,
        OperationSuccessfully = Succeed,
        OperationSuccess = Succeed,
        /// <summary>
        /// The seventeen names from here down all equal DatabaseError, 6, so Enum.Parse of
        /// "SqlException" yields the same value as Enum.Parse of "DatabaseError".
        /// </summary>
        SqlServerError = DatabaseError,
        SqlException = DatabaseError,
        DatabaseProblem = DatabaseError,
        ErrorOnDatabaseAccess = DatabaseError,
        DatabaseFailed = DatabaseError,
        DataBaseException = DatabaseError,
        DataBaseError = DatabaseError,
        DataAccessError = DatabaseError,
        UnhanldedDatabaseException = DatabaseError,
        DatabaseIssue = DatabaseError,
        QueryFailed = DatabaseError,
        CannotOpenConnection = DatabaseError,
        CantOpenConnection = DatabaseError,
        DatabaseConnctionFailed = DatabaseError,
        DatabaseConnectionFailed = DatabaseError,
        DataBaseConnectionProblem = DatabaseError,
        SQLNotAccessible = DatabaseError,
        /// <summary>
        /// These eight names equal ConnectinonError, 3, so a switch over Result cannot list both
        /// ConnectionError and ConnectinonError as cases: they are the same constant and the labels
        /// would clash.
        /// </summary>
        ConnectionError = ConnectinonError,
        ConnectionFailed = ConnectinonError,
        ErrorConnection = ConnectinonError,
        CommunicationError = ConnectinonError,
        ConnectionWithServerWasDisconnected = ConnectinonError,
        CannotConnectToServer = ConnectinonError,
        CannotConnectToSystem = ConnectinonError,
        DataServiceConnectionError = ConnectinonError,
        Error = InternalError,
        SystemError = InternalError,
        ServerError = InternalError,
        UnknownError = InternalError,
        UnknownProblem = InternalError,
        UndefinedError = InternalError,
        ErrorOnServerActivity = InternalError,
        /// <summary>
        /// NotFound here is 13, while ChangeCardResult.NotFound is 1, so casting a number from one
        /// enum to the other does not carry the name across.
        /// </summary>
        NotFound = NotFoundOrRemoved,
        NotExists = NotFoundOrRemoved,
        DataNotExist = NotFoundOrRemoved,
        RecordDeleted = NotFoundOrRemoved,
        DataHasBeenDeleted = NotFoundOrRemoved,
        ItemDeleted = NotFoundOrRemoved,
        CannotFindRow = NotFoundOrRemoved,
        LockedOrNotExists = NotFoundOrRemoved,
        DocumentCouldNotFound = NotFoundOrRemoved,
        DuplicateRow = AlreadyExists,
        FoundDublicate = AlreadyExists,
        Existed = AlreadyExists,
        NameIsNotUniq = AlreadyExists,
        DuplicateUserName = AlreadyExists,
        SerialAlreadyExists = AlreadyExists,
        UniqueConstraintError = AlreadyExists,
        /// <summary>
        /// These twelve names all equal InconsistencyUpdate, 10; InconsistencyInsert at 9 and
        /// InconsistencyDelete at 11 have no aliases.
        /// </summary>
        ConcurrencyViolation = InconsistencyUpdate,
        DataChanged = InconsistencyUpdate,
        DataHasChanged = InconsistencyUpdate,
        EditDataHasBeenChanged = InconsistencyUpdate,
        DataVersionIsChanged = InconsistencyUpdate,
        RecordChanged = InconsistencyUpdate,
        ItemModified = InconsistencyUpdate,
        DbConncurrency = InconsistencyUpdate,
        ConcurrencyIssue = InconsistencyUpdate,
        ItemHasBeenEditedByAnotherUser = InconsistencyUpdate,
        EditErrorOnDataSync = InconsistencyUpdate,
        DeviceConcurrencyProblem = InconsistencyUpdate,
        TokenError = InvalidToken,
        NotLoggedInError = InvalidToken,
        NoAccess = AccessDenied,
        FactorAccessDenied = AccessDenied,
        NullArgument = InvalidData,
        ErrorInput = InvalidData,
        UserOrPassError = WrongUserNameOrPassword,
        UserIsLocked = UserLocked,
        UserIsInactive = UserIsNotActive,
        UserDisabled = UserIsNotActive,
        UserIsAlreadyLoggedIn = AlreadyLoggedIn,
        UserBeingUsed = AlreadyLoggedIn,
        CardHasExpired = CardIsExpired,
        ProductNotActivated = ProductIsNotActivated,
        NotActive = ProductIsNotActivated,
        Assigned = CardIsAssigned,
        /// <summary>
        /// The six names from here down equal CreditNotEnough, 49.
        /// </summary>
        NotEnoughCredit = CreditNotEnough,
        CardNotEnoughCredit = CreditNotEnough,
        NotEnoughCashInTheCard = CreditNotEnough,
        UnEnoughAmount = CreditNotEnough,
        UnsufficientBalance = CreditNotEnough,
        NoCredit = CreditNotEnough,
        ExceedingLimits = LimitationReached,
        LimitationError = LimitationReached,
        OtherNotAllow = LimitationReached,
        /// <summary>
        /// OutOfAbility and the next three names equal BuffetLicenseNotFound, 52.
        /// </summary>
        OutOfAbility = BuffetLicenseNotFound,
        BuffetLicenseNotExist = BuffetLicenseNotFound,
        BuffetLicnseMissing = BuffetLicenseNotFound,
        LicenseHasNotBuffetAccess = BuffetLicenseNotFound,
        CannotRemove = NotRemovedDueToUsed,
        ItemUsed = NotRemovedDueToUsed,
        ComponentUsing = NotRemovedDueToUsed,
        BuffetItemCantBeDeleted = NotRemovedDueToUsed,
        BuffetCanNotBeDeleted = NotRemovedDueToUsed,
        CannotDeleteAccessTemplate = NotRemovedDueToUsed,
        PurchaseTransactionHasRelatedRecord = NotRemovedDueToUsed,
        DeviceBeingUsed = DeviceHasItem,
        DeviceHasItemsCannotBeLocal = DeviceHasItem,
        RelayIndexInUse = RelayDetailDataInUse,
        RelayIndexIsInUse = RelayDetailDataInUse,
        CannotChangeRelayType = RelayTypeIsBeingChanged,
        /// <summary>
        /// RchargeError maps to RevokeRefundDenied, 22, while RchargeCantCancel on the next line
        /// maps to RevokeChargeDenied, 28, so these similar names carry different values.
        /// </summary>
        RchargeError = RevokeRefundDenied,
        RchargeCantCancel = RevokeChargeDenied,
        TransferCantCancel = RevokeTransferDenied,
        CanNotRevokeLastTransfer = RevokeTransferDenied,
        CantReset = ValidityExtentionDenied,
        EditNotAllowed = TransactionEditNotPossible,
        TimeOutShouldBeBiggerThanEntryTime = ExitDateTimeSmallerThanEntranceDateTime,
        MainCreditZero = CreditAmountIsZero,
        NotConnected = DeviceNotConnected,
        PrinterIsNotConnected = DeviceNotConnected,
        PrinterNotReady = DeviceNotConnected,
        NoPrinterInstalled = DeviceNotConnected,
        LessThanMinValue = InvalidAmount,
        MinChargeInvailid = InvalidAmount,
        /// <summary>
        /// ExitCallBackUrl and ReaderAlreadyAttached both equal AlreadyRegisterd, 39.
        /// </summary>
        ExitCallBackUrl = AlreadyRegisterd,
        ReaderAlreadyAttached = AlreadyRegisterd,
        CallbackInDifferentServer = IsNotLocalAnymore,
        DefaultReaderChanged = IsNotLocalAnymore,
    }

    /// <summary>
    /// Values follow declaration order from 0; None is the default of an unset field.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum ScheduleType : byte
    {
        /// <summary>
        /// Values run None 0, SpecialMonths 1, Monthly 2, Weekly 3, Daily 4.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        SpecialMonths,
        [EnumMember]
        Monthly,
        [EnumMember]
        Weekly,
        [EnumMember]
        Daily,
    }

    /// <summary>
    /// FollowMainSetting is 0, so an unset field means the main setting applies.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum TransferCreditExpirationSpecificationType : byte
    {
        /// <summary>
        /// Values run FollowMainSetting 0, OriginExpiration 1, SpecificDays 2,
        /// DestinationExpiration 3; the alias below is 1 and, lacking [EnumMember], is not a
        /// contract name.
        /// </summary>
        [EnumMember]
        FollowMainSetting,
        [EnumMember]
        OriginExpiration,
        [EnumMember]
        SpecificDays,
        [EnumMember]
        DestinationExpiration,
        // 044's name for OriginExpiration.
        OriginExpirationTransfer = OriginExpiration,
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a named member and marks an unset field rather than any
    /// transaction kind.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum UserTransactionType : byte
    {
        /// <summary>
        /// Refund is 1 both here and in CardTransactionType, but the other shared names differ:
        /// CreditCharge is 4 here and 6 there, so casting a UserTransactionType of 4 to
        /// CardTransactionType gives TransferTo.
        /// </summary>
        [EnumMember]
        Refund=1,
        [EnumMember]
        Settlement=2,
        [EnumMember]
        CreditTransfer=3,
        [EnumMember]
        CreditCharge=4,
        [EnumMember]
        GiftCredit=5,
        /// <summary>
        /// Values are explicit, so reordering these lines keeps them; adding a member needs a new
        /// unused number.
        /// </summary>
        [EnumMember]
        BuffetTR = 6,
    }


    /// <summary>
    /// Kind of a card transaction in the card reports; the UI sends these values by number.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum CardTransactionType : byte
    {
        /// <summary>
        /// The eight explicit values run from 1 to 8 with no gaps; 0 names no member, so
        /// Enum.IsDefined returns false for a default field.
        /// </summary>
        [EnumMember]
        Refund = 1,
        [EnumMember]
        Expire = 2,
        [EnumMember]
        Item = 3,
        [EnumMember]
        TransferTo = 4,
        [EnumMember]
        TransferFrom = 5,
        [EnumMember]
        CreditCharge = 6,
        [EnumMember]
        GiftCredit = 7,
        [EnumMember]
        BuffetTR = 8,
    }

    /// <summary>
    /// Outcome of giving a customer a card. The second names are the ones the UI uses for the
    /// same outcomes.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum ChangeCardResult : byte
    {
        /// <summary>
        /// Values run from Succeed at 0 through CustomerHasCard at 5, one per line.
        /// </summary>
        [EnumMember]
        Succeed,
        [EnumMember]
        CardDeleted,
        [EnumMember]
        CardStatus,
        [EnumMember]
        CardCreditAmount,
        [EnumMember]
        CardUsedByOtherCustomer,
        [EnumMember]
        CustomerHasCard,
        /// <summary>
        /// NotExits also equals 0, so a zero result matches both Succeed and NotExits, and testing
        /// for either accepts the other. Each later alias pairs with the member in the same
        /// position above: NotFound 1, InActive 2, ThereIsCredit 3, BelongToOtherCustomer 4,
        /// ThisCustomerHasCard 5.
        /// </summary>
        NotExits = Succeed,
        NotFound = CardDeleted,
        InActive = CardStatus,
        ThereIsCredit = CardCreditAmount,
        BelongToOtherCustomer = CardUsedByOtherCustomer,
        ThisCustomerHasCard = CustomerHasCard,
    }

    /// <summary>
    /// How the gift credit of a charge is worked out. None in a group setting follows the main
    /// setting; the second names are the ones the UI uses.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum GiftCreditSpecificationType : byte
    {
        /// <summary>
        /// Values run None 0, Special 1, Period 2, NotSupported 3; 0 is also the default of an
        /// unset field, so an unset field means following the main setting.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Special,
        [EnumMember]
        Period,
        [EnumMember]
        NotSupported,
        FallowMainSettings = None,
        GiftCreditTable = Special,
        /// <summary>
        /// Amount and GiftCreditTable both equal Special, 1;
        /// CreditExpirationSpecificationType.Amount is also 1, so the two enums agree on that
        /// number.
        /// </summary>
        Amount = Special,
        TimeInterval = Period,
        Date = Period,
        /// <summary>
        /// Both spellings equal NotSupported, 3.
        /// </summary>
        WithoutGiftCredit = NotSupported,
        WithoutCreditGift = NotSupported,
    }

    /// <summary>
    /// How long gift credit stays valid: by the credit's own rule, a number of days, or without
    /// limit.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum GiftCardExpirationSpecificationType : byte
    {
        /// <summary>
        /// Uses the same 0 to 3 layout as GiftCreditSpecificationType and
        /// CreditExpirationSpecificationType, with None at 0 and NotSupported at 3.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        GiftCreditExpirationSpecification,
        [EnumMember]
        GiftCreditExpireDays,
        [EnumMember]
        NotSupported,
        FallowMainSettings = None,
        CreditExpiration = GiftCreditExpirationSpecification,
        SpecificDays = GiftCreditExpireDays,
        /// <summary>
        /// WithoutTimeLimit and withoutTimeLimit differ only in case and both equal 3, so a
        /// case-insensitive Enum.Parse returns 3 whichever of them it matches.
        /// </summary>
        WithoutTimeLimit = NotSupported,
        withoutTimeLimit = NotSupported,
    }

    /// <summary>
    /// How long charged credit stays valid: by the charge amount table, a number of days, or
    /// without limit.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum CreditExpirationSpecificationType : byte
    {
        /// <summary>
        /// Values run None 0, ChargeValue 1, CreditExpireDays 2, NotSupported 3.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        ChargeValue,
        [EnumMember]
        CreditExpireDays,
        [EnumMember]
        NotSupported,
        FallowMainSettings = None,
        CreditAmountTable = ChargeValue,
        Amount = ChargeValue,
        SpecificDays = CreditExpireDays,
        /// <summary>
        /// Date equals CreditExpireDays, 2, and GiftCreditSpecificationType.Date equals Period,
        /// also 2.
        /// </summary>
        Date = CreditExpireDays,
        WithoutTimeLimit = NotSupported,
        withoutTimeLimit = NotSupported,
    }

    /// <summary>
    /// Where the validity of a charge starts: 1 from the charge, 2 from a fixed date.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum CreditExpirationStart : byte
    {
        /// <summary>
        /// No member is 0, so the default of an unset field is not a defined start; FirstCredit is
        /// 1 and Month is 2.
        /// </summary>
        [EnumMember]
        FirstCredit = 1,
        [EnumMember]
        Month = 2,
        /// <summary>
        /// Day is another name for 1; it has no [EnumMember], so only FirstCredit and Month are
        /// contract names.
        /// </summary>
        Day = FirstCredit,
    }

    /// <summary>
    /// Which credit a purchase uses first: 1 gift, 2 charged credit, 3 the one closest to expiry.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum CreditUsePriority : byte
    {
        /// <summary>
        /// Values run Gift 1, Original 2, FromSoonestToLast 3; as in CreditExpirationStart, 0 names
        /// no member.
        /// </summary>
        [EnumMember]
        Gift = 1,
        [EnumMember]
        Original = 2,
        [EnumMember]
        FromSoonestToLast = 3,
        /// <summary>
        /// The three names from here down all equal 3, so a switch can list only one of these four
        /// names as a case.
        /// </summary>
        CloseToExpire = FromSoonestToLast,
        Expiration = FromSoonestToLast,
        UseExpiedCreditFirst = FromSoonestToLast,
    }

}
