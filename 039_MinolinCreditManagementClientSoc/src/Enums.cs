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
        [EnumMember]
        UserDoesHaveRequiredAuthority,
        /// <summary>
        /// The byte base type caps this enum at 256 members, values 0 to 255.
        /// </summary>
        [EnumMember]
        BuffetLicenseNotFound,
    }

    /// <summary>
    /// Values follow declaration order from 0; None is the default of an unset field.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum ScheduleType : byte
    {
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
        [EnumMember]
        FollowMainSetting,
        [EnumMember]
        OriginExpiration,
        [EnumMember]
        SpecificDays,
        [EnumMember]
        DestinationExpiration,
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a named member and marks an unset field rather than any
    /// transaction kind.
    /// </summary>
    [DataContract(Namespace = "http://www.calvitro.com/creditmanagement/clientsocket/entities")]
    public enum UserTransactionType : byte
    {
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

}
