/*
 * Enumerates named outcome codes for duplicates, database and SQL failures, insert, update and
 * remove results, user, password and lock states, product key checks and connection state.
 */
namespace Minolin.Silverlight.Framework
{
	/// <summary>
	/// Members take consecutive values from 0 in declaration order, so inserting a member before
	/// others changes the numbers of every later member.
	/// </summary>
	public enum ResultType
	{
		Duplicated,
		Used,
		Systemic,
		Cascade,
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
        FetchException,
        NAN,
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
