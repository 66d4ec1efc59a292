using System;

namespace Minolin.Framework
{
    public enum SerialNumberType
    {
        Hex,
        Decimal
    }

    /// <summary>
    /// Status reports success. Value carries any payload as Object, so callers must know its type
    /// to cast it.
    /// </summary>
    public class Result
    {
        public Boolean Status { get; set; }
        public Object Value { get; set; }
    }

    /// <summary>
    /// Members are numbered by position from zero, so inserting or reordering one renumbers every
    /// member after it, including values already stored as numbers.
    /// </summary>
    public enum ResultType
    {
        Duplicated,                 // Duplicated Record
        Used,                       // When updating or deleting records
        Systemic,                   // Required by System
        Cascade,                    // When enabling or disabling a record causes
        Failure,
        NoDateBaseFound,
        DatabaseLoginFailed,
        SQLException,
        ItemNotFound,
        InComplete,
        UpdateFailure,
        SomeUpdateFound,
        NotRemovedDueToUsed,
        RemoveException,
        RemoveSucceed,
        UnableToEditDueToStatus,
        UnableToRemoveDueToStatus,
        InsertException,
        DuplicatedItem,
        UpdateException,
        InsertSucceed,
        FetchException,         // When trying to system can't fetch the actual password for the user
        NAN,                     // Not a Number
        DuplicatedNationalCode,
        UpdateSucced,
        NotEditableDouToUsedReserve,
        DuplicatedItemOfYear,

        PasswordMissmatches,
        UserNotFound,
        DietGroupLocked,
        DeparmentLocked,
        UserLocked,
        WrongPassword,
        UserNotEmployee,
        AccountInUser,

        NoProductKey,
        KeyNotActivated,
        DuplictedUserName,
        InsertFailure,
        UserIsInActive,
        InsertedButNotAssign,
        UpdatedButNotAssign,
        RemovingIsDone,
        SavingIsnotDone,
        RemovingIsnotDone,
        Connected,
        Disconnected,
        Required,
        Unknown
    }
}
