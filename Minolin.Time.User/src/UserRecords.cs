/*
 * Reads and changes people's records through typed table adapters. Each read wraps its query in
 * Read or ReadList, which log any exception and return null or an empty list, and maps rows
 * through Fill, ToUserInfo, ToProfile or ToUser. Each write goes through Transact, which opens one
 * connection and transaction, runs a body whose adapters are bound to it by On, and commits only
 * when the body's Result succeeds. Changes to employment, work group and law history share one
 * shape: a CanUpdateHistory check on the earliest affected date, then the change itself (zero rows
 * means ItemNotFound), then UserUtil.InvalidUserProcess and a log entry in the same transaction.
 * The licence checks return bool?: null means the licence could not be read, and true means the
 * limit is reached.
 */
using Minolin.Time.Framework;
using Minolin.Time.Framework.Data;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using Minolin.Time.User.UserDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Minolin.Time.User
{
    /// <summary>
    /// People's records for the user screens: the record itself, employment periods, work groups,
    /// personal law profiles, operator roles and their targets. Writes run in one transaction
    /// and are logged; a change of history the settings no longer allow is refused.
    /// </summary>
    public static partial class UserClass
    {
        #region Reading

        public static UserProfile GetUserProfile(int userID)
        {
            // Unlike the personnel-code overload, no actor scope is passed (a null role and actor
            // 0). A missing row gives null through ToProfile, and a query error gives null through
            // Read.
            return Read("GetUserProfile", () => ToProfile(new UserInfoTableAdapter().GetUserInfoByUserID(userID, null, 0).FirstOrDefault()));
        }

        /// <summary>
        /// The card of a person the actor controls; null for anyone else.
        /// </summary>
        public static UserProfile GetUserProfile(string personelCode, int actorID)
        {
            // Only people not deleted (false) and within ScopeRole(actorID) match, and the first
            // matching row is taken.
            return Read("GetUserProfile", () => ToProfile(new UserInfoTableAdapter().GetUserInfoByPersonelCode(PadPersonelCode(personelCode), false, ScopeRole(actorID), actorID).FirstOrDefault()));
        }

        public static UserInfo GetUserInfoByUserID(int userID, bool underControl, bool underPosition, bool justDelegate, int actorID)
        {
            // The query itself is unscoped. The flags are applied afterwards in ToUserInfo, so a
            // row the actor may not see becomes null, the same as a missing one.
            return Read("GetUserInfoByUserID", () => ToUserInfo(new UserInfoTableAdapter().GetUserInfoByUserID(userID, null, 0).FirstOrDefault(), underControl, underPosition, justDelegate, actorID));
        }

        /// <summary>
        /// The person with the code (deleted ones too unless deleted says), when the flags allow:
        /// underControl, in the actor's role scope; underPosition, below the actor in the org chart;
        /// justDelegate, the one who delegated to the actor. Null otherwise.
        /// </summary>
        public static UserInfo GetUserInfoByPersonelCode(string personelCode, bool underControl, bool underPosition, bool justDelegate, int actorID, bool? deleted)
        {
            // deleted is passed straight to the query. As in GetUserInfoByUserID, the scope
            // filtering happens on the returned row in ToUserInfo.
            return Read("GetUserInfoByPersonelCode", () => ToUserInfo(new UserInfoTableAdapter().GetUserInfoByPersonelCode(PadPersonelCode(personelCode), deleted, null, 0).FirstOrDefault(),
                underControl, underPosition, justDelegate, actorID));
        }

        public static User GetUser(int userID)
        {
            // ToUser runs further queries for the operator targets and, when HasIndividualLaw is
            // set, for the law profile. Each of these uses its own adapter, outside this read.
            return Read("GetUser", () => ToUser(new UserInfoTableAdapter().GetUserInfoByUserID(userID, null, 0).FirstOrDefault()));
        }

        public static User GetUser(string personelCode, int actorID)
        {
            // This is the same scoped, not-deleted lookup as the profile overload, but mapped to
            // the full editable User.
            return Read("GetUser", () => ToUser(new UserInfoTableAdapter().GetUserInfoByPersonelCode(PadPersonelCode(personelCode), false, ScopeRole(actorID), actorID).FirstOrDefault()));
        }

        /// <summary>
        /// People whose field (SearchParameter) contains the key word, among those the actor controls.
        /// </summary>
        public static List<UserInfo> AdvanceSearchUser(SearchParameter parameter, string keyWord, int? workGroupID, int? officeID, byte? organizationID, int actorID)
        {
            // SearchParameter is sent as its byte value. ReadList then trims the rows to the
            // figure UserUtil.GetUserCount gives for the row count.
            return ReadList("AdvanceSearchUser", () => new UserInfoTableAdapter().SearchUsers((byte)parameter, keyWord, workGroupID, officeID, organizationID, ScopeRole(actorID), actorID));
        }

        /// <summary>
        /// The people of the work groups today, among those the actor controls (int.MinValue: all).
        /// </summary>
        public static List<UserInfo> GetUserInfosByWorkGroupIDs(List<int> workGroupIDs, int actorID)
        {
            // The IDs reach the query as one comma-separated string, so [3, 7] becomes "3,7" and
            // an empty list becomes an empty string.
            return ReadList("GetUserInfosByWorkGroupIDs", () => new UserInfoTableAdapter().GetUserInfosByWorkGroupIDs(string.Join(",", workGroupIDs), ScopeRole(actorID), actorID));
        }

        public static List<UserInfo> GetOperatorInfosByRoleID(byte roleID, int actorID)
        {
            // This is scoped like the other lists: ScopeRole yields null for int.MinValue, and
            // otherwise the actor's role or 0.
            return ReadList("GetOperatorInfosByRoleID", () => new UserInfoTableAdapter().GetOperatorsByRoleID(roleID, ScopeRole(actorID), actorID));
        }

        /// <summary>
        /// How many operators each role has, cut to the licensed count.
        /// </summary>
        public static List<OperatorCount> GetOperatorCount(int actorID)
        {
            try
            {
                // Each role's count is capped by what UserUtil.GetOperatorCount allows for it, and
                // Math.Min keeps the result from exceeding the real count. A role with 5 operators
                // and an allowance of 3 shows 3.
                return new UserInfoTableAdapter().GetOperatorCounts().Select(n => new OperatorCount { RoleID = (byte)n.ID, Count = Math.Min(n.Count, UserUtil.GetOperatorCount((byte)n.ID, n.Count)) }).ToList();
            }
            catch (Exception exception)
            {
                // On failure the caller gets an empty list, which looks the same as having no
                // operators.
                Result.Logger.AddLog("GetOperatorCount :", exception);
                return new List<OperatorCount>();
            }
        }

        public static List<int> GetOperatorTargets(int userID)
        {
            try
            {
                // Only the target IDs are kept. ToUser fills User.TargetIDs from here, so a failed
                // read leaves that list empty rather than null.
                return new UserInfoTableAdapter().GetOperatorTargets(userID).Select(n => n.ID).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetOperatorTargets :", exception);
                return new List<int>();
            }
        }

        public static List<EmploymentHistory> GetUserEmploymentHistories(int userID)
        {
            try
            {
                // Rows are mapped through ToEmployment, which turns a missing type into 0 and
                // keeps a null expire date as null.
                return new EmploymentHistoryTableAdapter().GetEmploymentHistories(userID).Select(ToEmployment).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserEmploymentHistories :", exception);
                return new List<EmploymentHistory>();
            }
        }

        /// <summary>
        /// The work group's people with their latest employment (the employment window's group
        /// tab); a single entry with UserID -1 when the query fails.
        /// </summary>
        public static List<UserEmployment> GetUserEmployments(int workGroupID)
        {
            try
            {
                // A row with a null StartDate is a group member with no employment, and it gets
                // status 0 instead of a computed one. EndDate is filled twice, as
                // EmploymentEndDate and as EndDate, from the same column.
                return new EmploymentHistoryTableAdapter().GetWorkGroupEmployments(workGroupID).Select(n => new UserEmployment
                {
                    UserID = n.UserID,
                    EmploymentStartDate = n.Field<DateTime?>("StartDate"),
                    EmploymentEndDate = n.Field<DateTime?>("EndDate"),
                    EmploymentStatusID = n.IsNull("StartDate") ? (byte)0 : UserUtil.GetEmploymentStatusID(n.StartDate, n.EndDate, n.Field<DateTime?>("ExpireDate")),
                    FirstName = n.Field<string>("FirstName"),
                    LastName = n.Field<string>("LastName"),
                    OfficeID = n.Field<int?>("OfficeID") ?? 0,
                    PersonelCode = n.Field<string>("PersonelCode"),
                    EndDate = n.Field<DateTime?>("EndDate")
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserEmployments :", exception);
                // The -1 entry lets the caller tell a failed read apart from a group with no
                // people, which gives an empty list.
                return new List<UserEmployment> { new UserEmployment { UserID = -1 } };
            }
        }

        public static List<UserWorkGroup> GetUserWorkGroups(int userID)
        {
            try
            {
                // UserWorkGroupID identifies the period row itself. RemoveUserWorkGroup deletes
                // temporary periods by this ID and regular ones by user and start date.
                return new UserWorkGroupTableAdapter().GetUserWorkGroups(userID).Select(n => new UserWorkGroup
                {
                    UserWorkGroupID = n.UserWorkGroupID,
                    WorkGroupID = n.Field<int?>("WorkGroupID"),
                    WorkGroupName = n.Field<string>("WorkGroupName"),
                    StartDate = n.Field<DateTime?>("StartDate"),
                    EndDate = n.Field<DateTime?>("EndDate"),
                    IsTemporary = n.Field<bool>("IsTemporary"),
                    ShiftTypeID = n.Field<byte?>("ShiftTypeID")
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserWorkGroups :", exception);
                return new List<UserWorkGroup>();
            }
        }

        public static List<UserLawProfile> GetUserLawProfiles(int userID)
        {
            try
            {
                // StartDate is read as a required column, while EndDate and ExpireDate may be
                // null.
                return new UserLawProfileTableAdapter().GetUserLawProfiles(userID).Select(n => new UserLawProfile
                {
                    UserProfileID = n.UserProfileID,
                    StartDate = n.StartDate,
                    EndDate = n.Field<DateTime?>("EndDate"),
                    ExpireDate = n.Field<DateTime?>("ExpireDate")
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserLawProfiles :", exception);
                return new List<UserLawProfile>();
            }
        }

        /// <summary>
        /// The law values in force for the person on the date (IsDefault: from the work group).
        /// </summary>
        public static List<LawData> GetUserProfileLawValues(int userID, DateTime startDate, bool isTemporary)
        {
            try
            {
                // Each value gets the requested date as its StartDate, not a date taken from the
                // row.
                return new UserLawProfileTableAdapter().GetLawValues(userID, startDate, isTemporary)
                    .Select(n => new LawData { LawID = n.LawID, CurrentValue = n.Value, IsDefault = n.IsDefault, StartDate = startDate }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetUserProfileLawValues :", exception);
                return new List<LawData>();
            }
        }

        /// <summary>
        /// The person's law profile in force today (their work group's when they have none of
        /// their own: ProfileID 0).
        /// </summary>
        public static LawProfile GetUserProfileLaw(int userID, int workGroupID)
        {
            try
            {
                // LastOrDefault takes the last profile, in query order, that has started by today.
                // When there is none, ProfileID is 0 and StartDate is today.
                var own = new UserLawProfileTableAdapter().GetUserLawProfiles(userID).Where(n => n.StartDate <= DateTime.Today).LastOrDefault();
                var startDate = own == null ? DateTime.Today : own.StartDate;
                return new LawProfile
                {
                    ProfileID = own == null ? 0 : own.UserProfileID,
                    StartDate = startDate,
                    Laws = GetUserProfileLawValues(userID, DateTime.Today, false)
                };
            }
            catch (Exception exception)
            {
                // On failure this returns null, and ToUser then leaves UserProfileLaw null.
                Result.Logger.AddLog("GetUserProfileLaw :", exception);
                return null;
            }
        }

        #endregion

        #region The record

        /// <summary>
        /// Adds the person with their first employment, work group and operator targets. Refused
        /// while the licensed number of people is reached, and with one result for each identity
        /// another record already has (GetDuplicates).
        /// </summary>
        public static List<Result> AddUser(User user, int actorID)
        {
            // false lets the add go on; true gives LimitationReached; null gives
            // LicenseDecodingError.
            var limit = UserUtil.UserLimitationReached();
            if (limit != false)
                return new List<Result> { new Result { ErrorType = limit == null ? ErrorType.LicenseDecodingError : ErrorType.LimitationReached } };
            // A null userID marks a new person, so any role above 1 is checked against the
            // operator licence.
            var roleLimit = CheckRoleLimit(user.RoleID, null);
            if (roleLimit != null)
                return new List<Result> { roleLimit };
            // Duplicates, or the single failure result from the read, stop the add before any
            // transaction opens. Each duplicate Result carries the other record's UserID.
            var duplicates = ReadDuplicates(user);
            if (duplicates.Count > 0)
                return duplicates;
            return new List<Result>
            {
                Transact("AddUser", Entity.User, transaction =>
                {
                    // The code is padded before the insert, just as every lookup here pads it, so
                    // stored and searched codes take the same form.
                    user.PersonelCode = PadPersonelCode(user.PersonelCode);
                    var userID = On(new UserInfoTableAdapter(), transaction).InsertUser(user);
                    // An employment without an end date is stored as open-ended, using
                    // DateTime.MaxValue.Date.
                    if (user.EmploymentStartDate.HasValue)
                        On(new EmploymentHistoryTableAdapter(), transaction).InsertEmploymentHistory(userID, user.EmploymentTypeID, user.EmploymentStartDate.Value,
                            user.EmploymentEndDate ?? DateTime.MaxValue.Date, null);
                    // The work group starts on the employment start date, or today when there is
                    // none.
                    if (user.WorkGroupID.HasValue)
                        On(new UserWorkGroupTableAdapter(), transaction).InsertUserWorkGroup(userID, user.WorkGroupID.Value, user.EmploymentStartDate ?? DateTime.Today, null);
                    // A null Laws list still inserts the profile row, just with no detail rows.
                    if (user.UserProfileLaw != null)
                    {
                        var profiles = On(new UserLawProfileTableAdapter(), transaction);
                        // The profile starts on its own StartDate and is stored with no expire
                        // date.
                        var profileID = profiles.InsertUserProfile(userID, user.UserProfileLaw.StartDate, null);
                        foreach (var law in user.UserProfileLaw.Laws ?? new List<LawData>())
                            profiles.InsertProfileDetail(profileID, law.LawID, law.CurrentValue);
                    }
                    // SetRole runs in the same transaction, so a failure there also undoes the
                    // insert.
                    SetRole(transaction, userID, user.RoleID, user.AccessTemplateID, user.TargetIDs);
                    LogClass.AddLog(actorID, LogAction.Insert, Entity.User, userID, transaction);
                    // Value carries the new user ID as text.
                    return new Result { IsSucceeded = true, Value = userID.ToString() };
                })
            };
        }

        /// <summary>
        /// Saves the record unless another has its identity or it changed since it was read
        /// (UserModified).
        /// </summary>
        public static List<Result> EditUser(User user, int actorID)
        {
            // Passing the UserID lets a person keep their current role without being counted
            // against the limit again.
            var roleLimit = CheckRoleLimit(user.RoleID, user.UserID);
            if (roleLimit != null)
                return new List<Result> { roleLimit };
            var duplicates = ReadDuplicates(user);
            if (duplicates.Count > 0)
                return duplicates;
            return new List<Result>
            {
                Transact("EditUser", Entity.User, transaction =>
                {
                    user.PersonelCode = PadPersonelCode(user.PersonelCode);
                    // When zero rows are updated, the record is taken to have changed since it was
                    // read, and Transact rolls back.
                    if (On(new UserInfoTableAdapter(), transaction).UpdateUser(user) == 0)
                        return new Result { ErrorType = ErrorType.UserModified };
                    SetRole(transaction, user.UserID, user.RoleID, user.AccessTemplateID, user.TargetIDs);
                    LogClass.AddLog(actorID, LogAction.Update, Entity.User, user.UserID, transaction);
                    return new Result { IsSucceeded = true, Value = user.UserID.ToString() };
                })
            };
        }

        /// <summary>
        /// One result per identity of the user that another record holds: personnel code, user
        /// name, national code; the Deleted* kinds when that record is deleted.
        /// </summary>
        public static List<Result> GetDuplicates(User user, UserDataSet.UserInfoDataTable others)
        {
            var results = new List<Result>();
            // check takes a column reader, the user's value and the two error kinds. An empty or
            // null value never matches, so blank identities are never duplicates.
            Action<Func<DataRow, string>, string, ErrorType, ErrorType> check = (field, value, active, deleted) =>
            {
                // Only the first matching row counts for each identity, so there is at most one
                // result per identity and at most three in all.
                var same = others.FirstOrDefault(n => !string.IsNullOrEmpty(value) && field(n) == value);
                // For example, a personnel code held by a deleted record gives
                // DeletedUserDuplicatedWithPersonelCode, with that record's UserID as Value.
                if (same != null)
                    results.Add(new Result { ErrorType = same.Field<bool>("IsDeleted") ? deleted : active, Value = same.UserID.ToString() });
            };
            check(n => n.Field<string>("PersonelCode"), user.PersonelCode, ErrorType.UserDuplicatedWithPersonelCode, ErrorType.DeletedUserDuplicatedWithPersonelCode);
            check(n => n.Field<string>("UserName"), user.UserName, ErrorType.UserDuplicatedWithUserName, ErrorType.DeletedUserDuplicatedWithUserName);
            check(n => n.Field<string>("NationalCode"), user.NationalCode, ErrorType.UserDuplicatedWithNationalCode, ErrorType.DeletedUserDuplicatedWithNationalCode);
            return results;
        }

        public static Result EditUserDeleted(int userID, bool deleted)
        {
            // Exactly one updated row means success, and any other count gives UserNotFound. No
            // log entry is written here.
            return Transact("EditUserDeleted", Entity.User, transaction =>
                On(new UserInfoTableAdapter(), transaction).UpdateUserDeleted(userID, deleted) == 1 ? new Result { IsSucceeded = true } : new Result { ErrorType = ErrorType.UserNotFound });
        }

        /// <summary>
        /// Removes the person's record for good (SQL Server refuses while traffics or requests
        /// still name them).
        /// </summary>
        public static Result RemoveUserFromDB(int userID, int actorID)
        {
            return Transact("RemoveUserFromDB", Entity.User, transaction =>
            {
                // A refusal from the database throws, and Transact turns it into a Result through
                // SetResultByException for Entity.User.
                if (On(new UserInfoTableAdapter(), transaction).DeleteUser(userID) == 0)
                    return new Result { ErrorType = ErrorType.UserNotFound };
                LogClass.AddLog(actorID, LogAction.Delete, Entity.User, userID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        /// <summary>
        /// Moves the person to another work group, office and position: the current work group
        /// period ends on expireDate and the new one starts the day after.
        /// </summary>
        public static Result ChangeUserOrganization(int workGroupID, int officeID, int positionID, DateTime expireDate, int userID, int actorID)
        {
            // The history check uses expireDate, which is the last day of the old period.
            if (!UserUtil.CanUpdateHistory(expireDate))
                return new Result { ErrorType = ErrorType.CannotUpdateHistory };
            return Transact("ChangeUserOrganization", Entity.User, transaction =>
            {
                On(new UserInfoTableAdapter(), transaction).UpdateUserOrganization(officeID, positionID, userID);
                var workGroups = On(new UserWorkGroupTableAdapter(), transaction);
                // Both calls use the day after expireDate. With expireDate on day D, the open
                // period is closed with D+1 and the new period starts on D+1.
                workGroups.CloseOpenUserWorkGroup(userID, expireDate.AddDays(1));
                workGroups.InsertUserWorkGroup(userID, workGroupID, expireDate.AddDays(1), null);
                // InvalidUserProcess gets the old period's last day and runs in the same
                // transaction as the move.
                UserUtil.InvalidUserProcess(userID, expireDate, transaction);
                LogClass.AddLog(actorID, LogAction.Update, Entity.User, userID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        /// <summary>
        /// Makes the person an operator of the role over the targets with the template's rights.
        /// Refused while the licensed number of operators of the role is reached.
        /// </summary>
        public static Result UpdateUserRoleAndAccessTemplate(int userID, byte roleID, int accessTemplateID, List<int> targetIDs, int actorID)
        {
            // This is the same role-limit check as in EditUser, and it passes before any
            // connection opens.
            var roleLimit = CheckRoleLimit(roleID, userID);
            if (roleLimit != null)
                return roleLimit;
            return Transact("UpdateUserRoleAndAccessTemplate", Entity.User, transaction =>
            {
                // SetRole replaces rights and targets completely, so targetIDs must list every
                // target the operator keeps.
                SetRole(transaction, userID, roleID, accessTemplateID, targetIDs);
                LogClass.AddLog(actorID, LogAction.Update, Entity.User, userID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        /// <summary>
        /// Adds the people of an import file that are not there yet (by personnel code), each with
        /// an employment from their start date; none when the licence does not allow them all.
        /// Value is how many were added.
        /// </summary>
        public static Result ImportUsersBaseInfos(List<UserBaseInfo> infos, int actorID)
        {
            // This is the same licence check as in AddUser, made once for the whole file.
            var limit = UserUtil.UserLimitationReached();
            if (limit != false)
                return new Result { ErrorType = limit == null ? ErrorType.LicenseDecodingError : ErrorType.LimitationReached };
            return Transact("ImportUsersBaseInfos", Entity.User, transaction =>
            {
                // room is read once and caps how many new people this import may add.
                var room = UserUtil.GetUserCount(0);
                var users = On(new UserInfoTableAdapter(), transaction);
                var employments = On(new EmploymentHistoryTableAdapter(), transaction);
                int added = 0;
                foreach (var info in infos)
                {
                    var code = PadPersonelCode(info.PersonnelCode);
                    // A person whose padded code already exists is skipped and not counted. The
                    // query runs on the import's own transaction, so a code repeated later in the
                    // file finds the row just inserted and is skipped too.
                    if (users.GetSameIdentityUsers(code, null, null, 0).Count > 0)
                        continue;
                    // Reaching room fails the whole import, because the failed Result makes
                    // Transact roll back. With room 2 and three new people, the third sees added =
                    // 2, and nothing is kept.
                    if (added >= room)
                        return new Result { ErrorType = ErrorType.LimitationReached };
                    // Imported people get RoleID 1 and an open-ended employment of type 1 from
                    // their start date.
                    var userID = users.InsertUser(new User { PersonelCode = code, FirstName = info.FirstName, LastName = info.LastName, RoleID = 1 });
                    employments.InsertEmploymentHistory(userID, 1, info.EmploymentStartDate, DateTime.MaxValue.Date, null);
                    LogClass.AddLog(actorID, LogAction.Insert, Entity.User, userID, transaction);
                    added++;
                }
                return new Result { IsSucceeded = true, Value = added.ToString() };
            });
        }

        #endregion

        #region Employment

        public static Result AddEmploymentHistory(EmploymentHistory employment, int userID, int actorID)
        {
            // A single person is handled as a one-element list of the bulk version.
            return AddEmploymentHistories(employment, new List<int> { userID }, actorID);
        }

        public static Result AddEmploymentHistories(EmploymentHistory employment, List<int> userIDs, int actorID)
        {
            // The history check runs once on the shared start date, and every listed person gets
            // the same employment.
            if (!UserUtil.CanUpdateHistory(employment.StartDate))
                return new Result { ErrorType = ErrorType.CannotUpdateHistory };
            return Transact("AddEmploymentHistory", Entity.EmploymentHistory, transaction =>
            {
                var adapter = On(new EmploymentHistoryTableAdapter(), transaction);
                foreach (var userID in userIDs)
                {
                    adapter.InsertEmploymentHistory(userID, employment.EmploymentTypeID, employment.StartDate, employment.EndDate, employment.ExpireDate);
                    // InvalidUserProcess is called for each person from the employment's start
                    // date, inside the same transaction.
                    UserUtil.InvalidUserProcess(userID, employment.StartDate, transaction);
                    LogClass.AddLog(actorID, LogAction.Insert, Entity.EmploymentHistory, userID, transaction);
                }
                return new Result { IsSucceeded = true };
            });
        }

        public static Result EditEmploymentHistory(EmploymentHistory employment, int userID, DateTime oldStartDate, int actorID)
        {
            // from is the earlier of the new and old start dates. Moving a start from day 10 back
            // to day 5, or from day 5 forward to day 10, both check and invalidate from day 5.
            var from = employment.StartDate < oldStartDate ? employment.StartDate : oldStartDate;
            // The row is found by userID and oldStartDate. When none matches, the update count is
            // 0 and the result is ItemNotFound.
            return EmploymentChange("EditEmploymentHistory", from, userID, actorID, LogAction.Update, adapter =>
                adapter.UpdateEmploymentHistory(employment.EmploymentTypeID, employment.StartDate, employment.EndDate, employment.ExpireDate, userID, oldStartDate));
        }

        public static Result RemoveEmploymentHistory(DateTime startDate, int userID, int actorID)
        {
            // Deleting checks history and invalidates from the removed employment's start date.
            return EmploymentChange("RemoveEmploymentHistory", startDate, userID, actorID, LogAction.Delete, adapter => adapter.DeleteEmploymentHistory(userID, startDate));
        }

        /// <summary>
        /// Ends the employment early (the person left) or, with null, undoes that.
        /// </summary>
        public static Result EditEmploymentHistoryExpireDate(int userID, DateTime oldStartDate, DateTime? expireDate, int actorID)
        {
            // Setting an expire date checks history from that date, and clearing it (null) checks
            // from the employment's start.
            return EmploymentChange("EditEmploymentHistoryExpireDate", expireDate ?? oldStartDate, userID, actorID, LogAction.Update,
                adapter => adapter.UpdateExpireDate(expireDate, userID, oldStartDate));
        }

        /// <summary>
        /// change receives the adapter bound to the transaction and returns the rows affected; 0
        /// rolls back with ItemNotFound. from drives both the CanUpdateHistory check, made before
        /// any connection opens, and the InvalidUserProcess call.
        /// </summary>
        private static Result EmploymentChange(string name, DateTime from, int userID, int actorID, LogAction action, Func<EmploymentHistoryTableAdapter, int> change)
        {
            if (!UserUtil.CanUpdateHistory(from))
                return new Result { ErrorType = ErrorType.CannotUpdateHistory };
            return Transact(name, Entity.EmploymentHistory, transaction =>
            {
                if (change(On(new EmploymentHistoryTableAdapter(), transaction)) == 0)
                    return new Result { ErrorType = ErrorType.ItemNotFound };
                UserUtil.InvalidUserProcess(userID, from, transaction);
                LogClass.AddLog(actorID, action, Entity.EmploymentHistory, userID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        #endregion

        #region Work groups

        /// <summary>
        /// Puts the person in the work group from its start date (closing the open period). It may
        /// not start before their employment. isChangeUserShift also ends their personal shifts.
        /// </summary>
        public static Result AddUserWorkGroup(UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift, int actorID)
        {
            // StartDate and WorkGroupID must be set. The insert's return value is what
            // WorkGroupChange tests for zero.
            return WorkGroupChange("AddUserWorkGroup", userWorkGroup, userWorkGroup.StartDate.Value, userID, isChangeUserShift, actorID, LogAction.Insert, adapter =>
            {
                // The open period is closed at the new start before the insert.
                adapter.CloseOpenUserWorkGroup(userID, userWorkGroup.StartDate.Value);
                return adapter.InsertUserWorkGroup(userID, userWorkGroup.WorkGroupID.Value, userWorkGroup.StartDate.Value, userWorkGroup.EndDate);
            });
        }

        public static Result EditUserWorkGroup(UserWorkGroup userWorkGroup, DateTime oldStartDate, int userID, bool isChangeUserShift, int actorID)
        {
            // As with employment, from is the earlier of the new and old start dates.
            var from = userWorkGroup.StartDate.Value < oldStartDate ? userWorkGroup.StartDate.Value : oldStartDate;
            return WorkGroupChange("EditUserWorkGroup", userWorkGroup, from, userID, isChangeUserShift, actorID, LogAction.Update, adapter =>
                adapter.UpdateUserWorkGroup(userWorkGroup.WorkGroupID.Value, userWorkGroup.StartDate.Value, userWorkGroup.EndDate, userID, oldStartDate));
        }

        public static Result RemoveUserWorkGroup(UserWorkGroup userWorkGroup, int userID, int actorID)
        {
            // Because no userWorkGroup is passed on, removal skips the employment-start check and
            // never ends shifts, and a missing StartDate checks history from today. Temporary
            // periods are deleted by their row ID, regular ones by user and start date.
            return WorkGroupChange("RemoveUserWorkGroup", null, userWorkGroup.StartDate ?? DateTime.Today, userID, false, actorID, LogAction.Delete, adapter =>
                userWorkGroup.IsTemporary ? adapter.DeleteTemporaryWorkGroup(userWorkGroup.UserWorkGroupID) : adapter.DeleteUserWorkGroup(userID, userWorkGroup.StartDate.Value));
        }

        private static Result WorkGroupChange(string name, UserWorkGroup userWorkGroup, DateTime from, int userID, bool isChangeUserShift, int actorID, LogAction action,
            Func<UserWorkGroupTableAdapter, int> change)
        {
            if (!UserUtil.CanUpdateHistory(from))
                return new Result { ErrorType = ErrorType.CannotUpdateHistory };
            // Only adds and edits are checked against the employment start, and the check is
            // skipped when the person has no employment.
            if (userWorkGroup != null)
            {
                // The first employment row in query order is read with its own adapter, outside
                // the transaction that follows.
                var employmentStart = new EmploymentHistoryTableAdapter().GetEmploymentHistories(userID).Select(n => (DateTime?)n.StartDate).FirstOrDefault();
                // For example, a work group starting on day 3 for someone employed from day 5 is
                // refused.
                if (employmentStart.HasValue && userWorkGroup.StartDate < employmentStart)
                    return new Result { ErrorType = ErrorType.UserWorkGroupStartDateIsLessThanUserEmploymentStartDate };
            }
            return Transact(name, Entity.User, transaction =>
            {
                var adapter = On(new UserWorkGroupTableAdapter(), transaction);
                if (change(adapter) == 0)
                    return new Result { ErrorType = ErrorType.ItemNotFound };
                // Personal shifts are ended from the same from date that was used for the history
                // check.
                if (isChangeUserShift)
                    adapter.EndUserShifts(userID, from);
                UserUtil.InvalidUserProcess(userID, from, transaction);
                LogClass.AddLog(actorID, action, Entity.User, userID, transaction);
                return new Result { IsSucceeded = true };
            });
        }

        #endregion

        #region Law profiles

        /// <summary>
        /// Gives the person their own law values from the profile's start date (until expireDate).
        /// </summary>
        public static Result AddUserLawProfile(LawProfile lawProfile, DateTime? expireDate, int userID, int actorID)
        {
            // InsertUserProfile returns the new profile ID, which LawProfileChange uses for the
            // detail rows and as Value.
            return LawProfileChange("AddUserLawProfile", lawProfile.StartDate, userID, actorID, LogAction.Insert, adapter =>
                adapter.InsertUserProfile(userID, lawProfile.StartDate, expireDate), lawProfile);
        }

        public static Result EditUserLawProfile(LawProfile lawProfile, DateTime? expireDate, int actorID)
        {
            // userID is filled by the change lambda inside the transaction and read back through
            // the closure by LawProfileChange.
            int userID = 0;
            return LawProfileChange("EditUserLawProfile", lawProfile.StartDate, null, actorID, LogAction.Update, adapter =>
            {
                userID = adapter.GetUserIDByProfileID(lawProfile.ProfileID);
                // Zero updated rows becomes 0, the not-found signal; otherwise the existing
                // profile ID is returned.
                return adapter.UpdateUserProfile(lawProfile.StartDate, expireDate, lawProfile.ProfileID) == 0 ? 0 : lawProfile.ProfileID;
            }, lawProfile, () => userID);
        }

        public static Result RemoveUserLawProfile(UserLawProfile profile, int actorID)
        {
            int userID = 0;
            // No lawProfile is passed, so no detail rows are written after the delete.
            return LawProfileChange("RemoveUserLawProfile", profile.StartDate, null, actorID, LogAction.Delete, adapter =>
            {
                userID = adapter.GetUserIDByProfileID(profile.UserProfileID);
                return adapter.DeleteUserProfile(profile.UserProfileID) == 0 ? 0 : profile.UserProfileID;
            }, null, () => userID);
        }

        /// <summary>
        /// A userID known up front takes precedence over changedUserID. Edit and remove pass null,
        /// plus a closure that reports the user found during change.
        /// </summary>
        private static Result LawProfileChange(string name, DateTime from, int? userID, int actorID, LogAction action, Func<UserLawProfileTableAdapter, int> change,
            LawProfile lawProfile, Func<int> changedUserID = null)
        {
            if (!UserUtil.CanUpdateHistory(from))
                return new Result { ErrorType = ErrorType.CannotUpdateHistory };
            return Transact(name, Entity.User, transaction =>
            {
                var adapter = On(new UserLawProfileTableAdapter(), transaction);
                // change returns a profile ID, or 0 when nothing was found.
                var profileID = change(adapter);
                if (profileID == 0)
                    return new Result { ErrorType = ErrorType.ItemNotFound };
                // Detail rows are inserted for whatever laws lawProfile carries, after the profile
                // row exists.
                foreach (var law in lawProfile?.Laws ?? new List<LawData>())
                    adapter.InsertProfileDetail(profileID, law.LawID, law.CurrentValue);
                // changedUserID is called only here, after change has run, so it sees the value
                // change stored.
                var user = userID ?? changedUserID();
                UserUtil.InvalidUserProcess(user, from, transaction);
                LogClass.AddLog(actorID, action, Entity.User, user, transaction);
                return new Result { IsSucceeded = true, Value = profileID.ToString() };
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The refusal when the person would become an operator of a role whose licensed count is
        /// reached (or the licence can't be read); null otherwise.
        /// </summary>
        private static Result CheckRoleLimit(byte roleID, int? userID)
        {
            // Roles 0 and 1 are never limited, and a person keeping their current role is not
            // counted again.
            if (roleID <= 1 || (userID.HasValue && UserUtil.GetRoleIDByUserID(userID.Value) == roleID))
                return null;
            var limit = UserUtil.OperatorLimitationReached(roleID);
            // false allows the change; null gives LicenseDecodingError; true gives
            // LimitationReached.
            return limit == false ? null : new Result { ErrorType = limit == null ? ErrorType.LicenseDecodingError : ErrorType.LimitationReached };
        }

        /// <summary>
        /// The role that limits the actor's lists; null (everyone) for int.MinValue, the callers
        /// that act for the system.
        /// </summary>
        private static byte? ScopeRole(int actorID)
        {
            // An actor with no role found gets 0, so only int.MinValue yields null.
            return actorID == int.MinValue ? (byte?)null : UserUtil.GetRoleIDByUserID(actorID) ?? 0;
        }

        /// <summary>
        /// This binds an adapter to the transaction's connection and transaction. Each adapter used
        /// inside a Transact body goes through it, so its commands are part of that transaction.
        /// </summary>
        internal static T On<T>(T adapter, SqlTransaction transaction) where T : TableAdapterBase
        {
            adapter.Connection = transaction.Connection;
            adapter.Transaction = transaction;
            return adapter;
        }

        /// <summary>
        /// Runs body in a transaction, committed only when its result succeeds.
        /// </summary>
        internal static Result Transact(string name, Entity entity, Func<SqlTransaction, Result> body)
        {
            try
            {
                // The connection comes from a new UserInfoTableAdapter, and the using block
                // disposes it on every path.
                using (var connection = new UserInfoTableAdapter().Connection)
                {
                    connection.Open();
                    var transaction = connection.BeginTransaction();
                    var result = body(transaction);
                    // Only a succeeded Result commits. Any refusal a body returns, such as
                    // ItemNotFound or LimitationReached, rolls back everything it has already
                    // written.
                    if (result.IsSucceeded)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                    return result;
                }
            }
            catch (Exception exception)
            {
                // An exception from the body or the commit skips the commit. It is logged under
                // name and mapped to a Result for entity by SetResultByException.
                Result.Logger.AddLog(name + " :", exception);
                var result = new Result();
                result.SetResultByException(entity, exception);
                return result;
            }
        }

        /// <summary>
        /// Any exception becomes null after logging, so a caller sees a failed read the same way as
        /// a missing row.
        /// </summary>
        private static T Read<T>(string name, Func<T> read) where T : class
        {
            try
            {
                return read();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog(name + " :", exception);
                return null;
            }
        }

        private static List<UserInfo> ReadList(string name, Func<UserDataSet.UserInfoDataTable> query)
        {
            try
            {
                var table = query();
                // Each row is mapped by Fill, and the list is cut to the figure
                // UserUtil.GetUserCount gives for the row count.
                return table.Select(n => Fill(n, new UserInfo())).Take(UserUtil.GetUserCount(table.Count)).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog(name + " :", exception);
                return new List<UserInfo>();
            }
        }

        private static List<Result> ReadDuplicates(User user)
        {
            try
            {
                // The personnel code is padded as it is on insert, and GetDuplicates then decides
                // identity by identity on the rows returned.
                return GetDuplicates(user, new UserInfoTableAdapter().GetSameIdentityUsers(PadPersonelCode(user.PersonelCode), user.UserName, user.NationalCode, user.UserID));
            }
            catch (Exception exception)
            {
                // A read failure yields a one-element list holding the mapped error. AddUser and
                // EditUser treat it like a duplicate and stop.
                Result.Logger.AddLog("ReadDuplicates :", exception);
                var result = new Result();
                result.SetResultByException(Entity.User, exception);
                return new List<Result> { result };
            }
        }

        /// <summary>
        /// Role, rights template (the rights it grants) and the targets an operator controls.
        /// </summary>
        private static void SetRole(SqlTransaction transaction, int userID, byte roleID, int accessTemplateID, List<int> targetIDs)
        {
            var users = On(new UserInfoTableAdapter(), transaction);
            var accesses = On(new AccessTableAdapter(), transaction);
            // Old rights are deleted before the template is applied, so the person ends up with
            // only the template's rights. A template ID of 0 stores null and applies nothing.
            accesses.DeleteUserAccesses(userID);
            users.UpdateUserRole(roleID, accessTemplateID == 0 ? (int?)null : accessTemplateID, userID);
            if (accessTemplateID != 0)
                accesses.ApplyTemplate(accessTemplateID, userID);
            // Targets are cleared for every role and written back only for roles 2 to 4, so a move
            // to any other role drops them.
            users.DeleteOperatorTargets(userID);
            if (roleID >= 2 && roleID <= 4)
                foreach (var targetID in targetIDs ?? new List<int>())
                    users.InsertOperatorTarget(roleID, targetID, userID);
        }

        private static UserInfo ToUserInfo(UserDataSet.UserInfoRow row, bool underControl, bool underPosition, bool justDelegate, int actorID)
        {
            // Each set flag is a separate filter and all must pass. A missing row or any failed
            // filter gives null.
            if (row == null)
                return null;
            // int.MinValue skips the role-scope test, but it still faces the position and
            // delegation tests.
            if (underControl && actorID != int.MinValue && !UserUtil.IsUserInActorRole(row.UserID, actorID))
                return null;
            // A null from IsUnderPosition counts as no.
            if (underPosition && UserUtil.IsUnderPosition(actorID, row.UserID) != true)
                return null;
            // With justDelegate, only the person who delegated to the actor passes.
            if (justDelegate && UserUtil.GetUserIDDelegatedToMe(actorID) != row.UserID)
                return null;
            return Fill(row, new UserInfo());
        }

        private static UserProfile ToProfile(UserDataSet.UserInfoRow row)
        {
            if (row == null)
                return null;
            // Fill sets the fields shared with UserInfo, and the lines below add the profile-only
            // columns.
            var profile = Fill(row, new UserProfile());
            profile.UserName = row.Field<string>("UserName");
            profile.OfficeName = row.Field<string>("OfficeName");
            profile.OrganizationName = row.Field<string>("OrganizationName");
            profile.ZoneName = row.Field<string>("ZoneName");
            profile.WorkGroupName = row.Field<string>("WorkGroupName");
            // A missing work year start defaults to day 1 of month 1.
            profile.WorkYearStartDay = row.Field<byte?>("WorkYearStartDay") ?? 1;
            profile.WorkYearStartMonth = row.Field<byte?>("WorkYearStartMonth") ?? 1;
            profile.LocalSettings = row.Field<string>("LocalSettings");
            // IsRootPosition is asked only when a position is set, since 0 means no position.
            profile.IsRootPosition = profile.PositionID != 0 && UserUtil.IsRootPosition(profile.PositionID);
            profile.IsAutoRefer = row.Field<bool?>("IsAutoRefer");
            profile.ShiftTypeID = row.Field<byte?>("ShiftTypeID");
            return profile;
        }

        /// <summary>
        /// The method is generic so that UserInfo and UserProfile fill their shared fields from one
        /// place.
        /// </summary>
        private static T Fill<T>(UserDataSet.UserInfoRow n, T info) where T : UserInfo
        {
            info.UserID = n.UserID;
            info.PersonelCode = n.Field<string>("PersonelCode");
            info.FirstName = n.Field<string>("FirstName");
            info.LastName = n.Field<string>("LastName");
            info.NationalCode = n.Field<string>("NationalCode");
            info.CellPhone = n.Field<string>("CellPhone");
            info.Email = n.Field<string>("Email");
            info.RoleID = n.Field<byte>("RoleID");
            info.UserStatusID = n.Field<byte>("UserStatusID");
            // Missing IDs become 0, except WorkGroupID, which stays null to mean no work group.
            info.PositionID = n.Field<int?>("PositionID") ?? 0;
            info.OfficeID = n.Field<int?>("OfficeID") ?? 0;
            info.OrganizationID = n.Field<byte?>("OrganizationID") ?? 0;
            info.ZoneID = n.Field<int?>("ZoneID") ?? 0;
            info.WorkGroupID = n.Field<int?>("WorkGroupID");
            info.AccessTemplateID = n.Field<int?>("AccessTemplateID") ?? 0;
            info.AccessTemplateName = n.Field<string>("AccessTemplateName");
            info.ThumbImage = n.Field<byte[]>("ThumbImage");
            info.EmploymentTypeID = n.Field<byte?>("EmploymentTypeID") ?? 0;
            info.EmploymentStartDate = n.Field<DateTime?>("EmploymentStartDate");
            info.EmploymentEndDate = n.Field<DateTime?>("EmploymentEndDate");
            // EmploymentStatusID is computed only when an employment start date exists; otherwise
            // it keeps its default.
            if (info.EmploymentStartDate.HasValue)
                info.EmploymentStatusID = UserUtil.GetEmploymentStatusID(info.EmploymentStartDate.Value, info.EmploymentEndDate.Value, n.Field<DateTime?>("EmploymentExpireDate"));
            info.HasIndividualLaw = n.Field<bool>("HasIndividualLaw");
            info.HasIndividualShift = n.Field<bool>("HasIndividualShift");
            return info;
        }

        private static User ToUser(UserDataSet.UserInfoRow n)
        {
            if (n == null)
                return null;
            // OldWorkGroupID keeps the work group as it was read, beside the editable WorkGroupID.
            // TargetIDs comes from GetOperatorTargets, and UserProfileLaw comes from
            // GetUserProfileLaw only when HasIndividualLaw is set. Both are separate queries, and
            // a failure in either gives an empty list or null rather than an exception.
            return new User
            {
                UserID = n.UserID,
                PersonelCode = n.Field<string>("PersonelCode"),
                FirstName = n.Field<string>("FirstName"),
                LastName = n.Field<string>("LastName"),
                FatherName = n.Field<string>("FatherName"),
                NationalCode = n.Field<string>("NationalCode"),
                UserName = n.Field<string>("UserName"),
                RoleID = n.Field<byte>("RoleID"),
                UserStatusID = n.Field<byte>("UserStatusID"),
                AccessTemplateID = n.Field<int?>("AccessTemplateID") ?? 0,
                TargetIDs = GetOperatorTargets(n.UserID),
                AuthenticationTypeID = n.Field<byte?>("AuthenticationTypeID") ?? 0,
                PositionID = n.Field<int?>("PositionID") ?? 0,
                OfficeID = n.Field<int?>("OfficeID") ?? 0,
                TitleID = n.Field<int?>("TitleID"),
                TransportServiceID = n.Field<int?>("TransportServiceID"),
                WorkGroupID = n.Field<int?>("WorkGroupID"),
                OldWorkGroupID = n.Field<int?>("WorkGroupID"),
                ZoneID = n.Field<int?>("ZoneID") ?? 0,
                TemporaryWorkGroupID = n.Field<int?>("TemporaryWorkGroupID"),
                CardID = n.Field<int?>("CardID"),
                EmploymentTypeID = n.Field<byte?>("EmploymentTypeID") ?? 0,
                EmploymentStartDate = n.Field<DateTime?>("EmploymentStartDate"),
                EmploymentEndDate = n.Field<DateTime?>("EmploymentEndDate"),
                UserProfileLaw = n.Field<bool>("HasIndividualLaw") ? GetUserProfileLaw(n.UserID, n.Field<int?>("WorkGroupID") ?? 0) : null,
                BirthDate = n.Field<DateTime?>("BirthDate"),
                Gender = n.Field<bool?>("Gender"),
                MaritalStatusID = n.Field<byte?>("MaritalStatusID"),
                BodyStatusID = n.Field<byte?>("BodyStatusID"),
                EducationLevelID = n.Field<byte?>("EducationLevelID"),
                CountryID = n.Field<byte?>("CountryID"),
                ProvinceID = n.Field<int?>("ProvinceID"),
                CityID = n.Field<int?>("CityID"),
                Address = n.Field<string>("Address"),
                HomePhone = n.Field<string>("HomePhone"),
                CellPhone = n.Field<string>("CellPhone"),
                EmergencyPhone = n.Field<string>("EmergencyPhone"),
                Email = n.Field<string>("Email"),
                BankAccount = n.Field<string>("BankAccount"),
                ThumbImage = n.Field<byte[]>("ThumbImage"),
                ConcurrencyData = n.Field<byte[]>("ConcurrencyData")
            };
        }

        private static EmploymentHistory ToEmployment(UserDataSet.EmploymentHistoryRow n)
        {
            // A missing type becomes 0, and an expire date that is null in the row stays null.
            return new EmploymentHistory
            {
                EmploymentTypeID = n.Field<byte?>("EmploymentTypeID") ?? 0,
                StartDate = n.StartDate,
                EndDate = n.EndDate,
                ExpireDate = n.IsExpireDateNull() ? (DateTime?)null : n.ExpireDate
            };
        }

        #endregion
    }
}
