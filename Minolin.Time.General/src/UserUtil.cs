/*
 * Static helpers that run user-related queries and updates through generated table adapters. They
 * cover roles, positions, employment status, passwords, session tokens, work-calendar periods and
 * product-limit counts. Each write method follows the same order: open the adapter's connection,
 * begin a transaction, run the update, write the success log inside that transaction, then commit.
 * A failure rolls back and reports through a Result. The reserved IDs int.MinValue and
 * int.MaxValue that ValidateToken hands out are handled specially by the role, position and
 * password methods. The Invalid*Process methods collect the users a change affects and pass each
 * one to InvalidUserProcess with a start date clamped to the user's employment date.
 */
using Solmevel;
using Solmevel.OptionsManagement;
using Minolin.Common;
using Minolin.Time.Framework;
using Minolin.Time.Log;
using Minolin.Time.Process;
using Minolin.Time.Setting;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace Minolin.Time.General
{
    /// <summary>
    /// Holds no per-call state apart from the thread-static employment adapter, so each other
    /// method creates a fresh UserUtil adapter with its own default connection unless a transaction
    /// is passed in.
    /// </summary>
    public static class UserUtil
    {
        /// <summary>
        /// ThreadStatic gives every thread its own adapter instance, so the employment lookups
        /// below never share one adapter object across threads.
        /// </summary>
        [ThreadStatic] private static GeneralDataSetTableAdapters.EmploymentHistoryTableAdapter EmploymentAdapterField;

        public static GeneralDataSetTableAdapters.EmploymentHistoryTableAdapter EmploymentAdapter
        {
            get
            {
                // The compare-exchange stores the new adapter only while the field is still null,
                // so the first call on a thread fixes the instance and later calls on that thread
                // keep returning it.
                Interlocked.CompareExchange(ref EmploymentAdapterField, new GeneralDataSetTableAdapters.EmploymentHistoryTableAdapter(), null);
                return EmploymentAdapterField;
            }
        }

        /// <summary>
        /// Stores the settings value as its decimal string; any exception is logged and swallowed,
        /// so callers get no signal that the update failed.
        /// </summary>
        public static void UpdateLocalData(int userID, int localSettings)
        {
            GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
            try
            {
                tableAdapter.UpdateUserLocalSettings(localSettings.ToString(), userID);
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateLocalData :", ex);
            }
        }
        public static int? GetPositionIDByUserID(int userID)
        {
            // This reserved ID has no row in the database, so it is returned unchanged as its own
            // position ID without querying.
            if (userID == int.MinValue)//ادمین
                return int.MinValue;
            return new GeneralDataSetTableAdapters.UserUtil().GetPositionIDByUserID(userID);
        }

        /// <summary>
        /// Passes straight through to the adapter query; a null result is returned as null.
        /// </summary>
        public static int? GetUpperPositionUserID(int userID)
           => new GeneralDataSetTableAdapters.UserUtil().GetUpperPositionUserID(userID);
        /// <summary>
        /// When a transaction is given, the adapter is bound to its connection and transaction so
        /// the read takes part in that transaction; otherwise it uses its own connection.
        /// </summary>
        public static byte? GetRoleIDByUserID(int userID, SqlTransaction tr = null)
        {
            // The two reserved IDs produced by ValidateToken always get role 5 without a query,
            // which IsUserInActorRole treats as a role that can act on every user.
            if (userID == int.MinValue || userID == int.MaxValue)
                return 5;
            if (tr != null)
            {
                var ut = new GeneralDataSetTableAdapters.UserUtil();
                ut.Connection = tr.Connection;
                ut.Transaction = tr;
                return ut.GetRoleIDByUserID(userID);
            }
            return new GeneralDataSetTableAdapters.UserUtil().GetRoleIDByUserID(userID);
        }
        public static int? GetUserIDByPersonelCode(string personelCode)
        {
            // The code is parsed as a number and zero-padded to the configured length, e.g. "42"
            // with a maximum length of 6 becomes "000042"; non-numeric text throws a
            // FormatException to the caller.
            personelCode = long.Parse(personelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
            return new GeneralDataSetTableAdapters.UserUtil().GetUserIDByPersonelCode(personelCode);
        }
        /// <summary>
        /// The card is looked up as of today; Convert.ToInt32 turns a null database result into 0,
        /// so the caller gets 0 rather than null for an unknown card.
        /// </summary>
        public static int? GetUserIDByCardNumber(string cardNumber)
            => Convert.ToInt32(new GeneralDataSetTableAdapters.UserUtil().GetUserIDByCardSerial(DateTime.Today, cardNumber));
        /// <summary>
        /// Decides whether the actor may act on the user by first finding the actor's role and then
        /// running the role-specific query. A positive user ID returned by that query means yes.
        /// </summary>
        public static bool IsUserInActorRole(int userID, int actorID)
        {
            // Reserved actor IDs resolve to role 5 here through GetRoleIDByUserID, without
            // touching the database.
            byte? actorRoleID = GetRoleIDByUserID(actorID);
            int? UID = null;
            switch (actorRoleID)
            {
                case 2:
                    // The role 2 check is the only one that depends on the date, and it is
                    // evaluated for today.
                    UID = new GeneralDataSetTableAdapters.UserUtil().GetUserIDByRoleID2(userID, actorID, DateTime.Today);
                    break;
                case 3:
                    UID = new GeneralDataSetTableAdapters.UserUtil().GetUserIDByRoleID3(actorID, userID);
                    break;
                case 4:
                    UID = new GeneralDataSetTableAdapters.UserUtil().GetUserIDByRoleID4(userID, actorID);
                    break;
                case 5:
                    // Role 5 needs no query: the user's own ID is used, so any positive user ID
                    // passes.
                    UID = userID;
                    break;

                // Any other role, or a null role, leaves UID null and the method returns false.
                default:
                    break;
            }
            return UID.HasValue && UID.Value > 0;
        }
        /// <summary>
        /// Returns the user ID only when the actor may act on that user, and null otherwise. Unlike
        /// GetUserIDByPersonelCode, the code is passed to the query without zero-padding.
        /// </summary>
        public static int? IsUserInActorRole(string personelCode, int actorID)
        {
            int? userID = new GeneralDataSetTableAdapters.UserUtil().GetUserIDByPersonelCode(personelCode);
            if (userID.HasValue)
                if (!IsUserInActorRole(userID.Value, actorID))
                    userID = null;
            return userID;
        }
        /// <summary>
        /// The query returns a child count for the position; zero means a leaf, and a null result
        /// is also treated as a leaf.
        /// </summary>
        public static bool IsLeafPosition(int positionID)
        {
            var positionHasChild = new GeneralDataSetTableAdapters.UserUtil().IsLeafPosition(positionID);
            if (positionHasChild.HasValue)
                return positionHasChild == 0;
            return true;
        }
        /// <summary>
        /// Flags a user as deleted. Success needs at least one affected row; with zero rows the
        /// transaction is rolled back and the result is marked OperationFaild.
        /// </summary>
        public static Result SetUserDelete(int userID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
            SqlConnection cn = tableAdapter.Connection;
            try
            {
                // If opening fails, the result already carries the error and the state check below
                // skips the whole transaction block.
                cn.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("SetUserDelete :", ex);
                Utility.SetResultByException(result, Entity.General, ex);
            }
            if (cn.State == ConnectionState.Open)
            {
                SqlTransaction tr = cn.BeginTransaction();
                try
                {
                    tableAdapter.Transaction = tr;
                    if (tableAdapter.SetUserDelete(userID) > 0)
                    {
                        // Passing the transaction makes the audit entry commit or roll back
                        // together with the delete.
                        LogClass.AddLog(actorID, LogAction.SetUserDelete, Entity.General, userID, tr);
                        tr.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFaild;
                        // This error entry is written without the transaction, so it survives the
                        // rollback just above.
                        LogClass.AddLog(actorID, LogAction.SetUserDeleteError, Entity.General, userID);
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("SetUserDelete :", ex);
                    tr.Rollback();
                    // needLog is set by SetResultByException and decides whether this exception
                    // also gets an audit entry.
                    Utility.SetResultByException(result, Entity.General, ex, out bool needLog);
                    if (needLog)
                        LogClass.AddLog(actorID, LogAction.SetUserDeleteError, Entity.General);
                }
                finally
                {
                    cn.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Restores a deleted user by personnel code and, on success, puts the restored user's ID
        /// string in result.Value. It also repairs the user's position inside the same transaction.
        /// </summary>
        public static Result SetUserUndelete(string personelCode, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
            SqlConnection cn = tableAdapter.Connection;
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("SetUserUndelete :", ex);
                Utility.SetResultByException(result, Entity.General, ex);
            }
            if (cn.State == ConnectionState.Open)
            {
                SqlTransaction tr = cn.BeginTransaction();
                try
                {
                    tableAdapter.Transaction = tr;
                    // The undelete query returns the restored user ID, and a value of 0 or less
                    // means no user was restored.
                    int userID = Convert.ToInt32(tableAdapter.SetUserUndelete(personelCode));
                    if (userID > 0)
                    {
                        #region اصلاح موقعیت

                        var positionID = tableAdapter.GetPositionIDByUserID(userID);
                        // IsLeafPosition creates its own adapter, so this check runs on a separate
                        // connection outside the open transaction.
                        if (!IsLeafPosition(positionID.Value))// موقعیت پایه نباید بودن فرد را چک کند چون برگ است
                        {
                            // Only a non-leaf position whose state for this user comes back as
                            // false triggers a move; a null state leaves the position as it is.
                            var isActive = tableAdapter.GetPositionState(positionID.Value, userID);
                            if (isActive.HasValue && !isActive.Value)
                            {
                                int lastValidPosition = 0;
                                // Walks down through first children until none is left, so
                                // lastValidPosition ends as the deepest first-child descendant.
                                // For a chain 10 → 11 → 12 it ends at 12.
                                while ((positionID = tableAdapter.GetFirstChildPostion(positionID.Value)).HasValue)
                                {
                                    lastValidPosition = positionID.Value;
                                }

                                // If the position had no first child the loop never runs and 0 is
                                // written as the new position.
                                tableAdapter.UpdateUserPosition(lastValidPosition, userID);
                            }
                        }

                        #endregion اصلاح موقعیت

                        LogClass.AddLog(actorID, LogAction.SetUserUnDelete, Entity.General, userID, tr);
                        tr.Commit();
                        result.IsSucceeded = true;
                        result.Value = userID.ToString();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFaild;
                        LogClass.AddLog(actorID, LogAction.SetUserUnDeleteError, Entity.General, userID);
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("SetUserUndelete :", ex);
                    tr.Rollback();
                    Utility.SetResultByException(result, Entity.General, ex, out bool needLog);
                    if (needLog)
                        LogClass.AddLog(actorID, LogAction.SetUserUnDeleteError, Entity.General);
                }
                finally
                {
                    cn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the user's status under the same open-transaction-log-commit pattern; zero affected
        /// rows rolls back and reports OperationFaild.
        /// </summary>
        public static Result UpdateUserStatus(byte userStatusID, int userID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
            SqlConnection cn = tableAdapter.Connection;
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateUserStatus :", ex);
                Utility.SetResultByException(result, Entity.General, ex);
            }
            if (cn.State == ConnectionState.Open)
            {
                SqlTransaction tr = cn.BeginTransaction();
                try
                {
                    tableAdapter.Transaction = tr;
                    if (tableAdapter.UpdateUserStatus(userStatusID, userID) > 0)
                    {
                        LogClass.AddLog(actorID, LogAction.UpdateUserStatus, Entity.General, userID, tr);
                        tr.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFaild;
                        LogClass.AddLog(actorID, LogAction.UpdateUserStatusError, Entity.General, userID);
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateUserStatus :", ex);
                    tr.Rollback();
                    Utility.SetResultByException(result, Entity.General, ex, out bool needLog);
                    if (needLog)
                        LogClass.AddLog(actorID, LogAction.UpdateUserStatusError, Entity.General);
                }
                finally
                {
                    cn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Changes a password. The admin ID is handled through TimeSettings, and every other user
        /// goes through the user table, where the old password must match.
        /// </summary>
        public static Result UpdatePassword(byte[] oldPassword, byte[] newPassword, int userID)
        {
            Result result = new Result();
            // The admin's password lives in settings, not the user table, so it is compared and
            // stored as a Base64 string of the raw bytes.
            if (userID == int.MinValue)
            {
                TimeSettings sett = new TimeSettings();
                sett.InitializeConnection();
                SqlConnection cn = sett.Connection as SqlConnection;

                try
                {
                    cn.Open();
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdatePassword :", ex);
                    Utility.SetResultByException(result, Entity.General, ex);
                }
                if (cn.State == ConnectionState.Open)
                {
                    SqlTransaction tr = cn.BeginTransaction();
                    // The settings object is bound to the transaction so that writing
                    // AdminPassword and the log entry commit together.
                    sett.Transaction = tr;
                    try
                    {
                        // A mismatch rolls back and returns WrongPassword; unlike the user branch,
                        // no error audit entry is written here.
                        if (Convert.ToBase64String(oldPassword) == sett.AdminPassword)
                        {
                            sett.AdminPassword = Convert.ToBase64String(newPassword);
                            LogClass.AddLog(userID, LogAction.UpdateUserPassword, Entity.General, null, tr);
                            result.IsSucceeded = true;
                            tr.Commit();
                        }
                        else
                        {
                            tr.Rollback();
                            result.ErrorType = ErrorType.WrongPassword;
                        }
                    }
                    catch (Exception ex)
                    {
                        Result.Logger.AddLog("UpdatePassword :", ex);
                        tr.Rollback();
                        Utility.SetResultByException(result, Entity.General, ex);
                    }
                }
            }
            else
            {
                GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
                SqlConnection cn = tableAdapter.Connection;
                try
                {
                    cn.Open();
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdatePassword :", ex);
                    Utility.SetResultByException(result, Entity.User, ex);
                }
                if (cn.State == ConnectionState.Open)
                {
                    SqlTransaction tr = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    try
                    {
                        tableAdapter.Transaction = tr;
                        // The old password is part of the update, so exactly one affected row
                        // means it matched; any other count is reported as WrongPassword.
                        if (tableAdapter.UpdatePassword(newPassword, userID, oldPassword) == 1)
                        {
                            LogClass.AddLog(userID, LogAction.UpdateUserPassword, Entity.General, null, tr);
                            result.IsSucceeded = true;
                            tr.Commit();
                        }
                        else
                        {
                            tr.Rollback();
                            result.ErrorType = ErrorType.WrongPassword;
                        }
                    }
                    catch (Exception ex)
                    {
                        Result.Logger.AddLog("UpdatePassword :", ex);
                        tr.Rollback();
                        Utility.SetResultByException(result, Entity.General, ex, out bool needLog);
                        if (needLog)
                            LogClass.AddLog(userID, LogAction.UpdateUserPasswordError, Entity.General);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Resets a user's password to the hash of their own personnel code. A missing code or an
        /// update that does not touch exactly one row rolls back and reports PasswordResetFailed.
        /// </summary>
        public static Result ResetPassword(int userID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.UserUtil tableAdapter = new GeneralDataSetTableAdapters.UserUtil();
            SqlConnection cn = tableAdapter.Connection;
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("ResetPassword :", ex);
                Utility.SetResultByException(result, Entity.User, ex);
            }
            if (cn.State == ConnectionState.Open)
            {
                SqlTransaction tr = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    tableAdapter.Transaction = tr;
                    // The code is read inside the same transaction, so it is the value that gets
                    // hashed and written.
                    string personelCode = tableAdapter.GetUserPersonelCode(userID);
                    if (personelCode != null)
                    {
                        if (tableAdapter.UpdateUserPassword(GlobalClass.HashPassword(personelCode), userID) == 1)
                        {
                            LogClass.AddLog(actorID, LogAction.UpdateUserPassword, Entity.General, null, tr);
                            tr.Commit();
                            result.IsSucceeded = true;
                        }
                        else
                        {
                            tr.Rollback();
                            result.ErrorType = ErrorType.PasswordResetFailed;
                            LogClass.AddLog(actorID, LogAction.UpdateUserPasswordError, Entity.General);
                        }
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.PasswordResetFailed;
                        LogClass.AddLog(actorID, LogAction.UpdateUserPasswordError, Entity.General);
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("ResetPassword :", ex);
                    tr.Rollback();
                    Utility.SetResultByException(result, Entity.General, ex, out bool needLog);
                    if (needLog)
                        LogClass.AddLog(actorID, LogAction.UpdateUserPasswordError, Entity.General);
                }
                finally
                {
                    cn.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the adapter's count for this law type and subtype; a null result is returned as
        /// null.
        /// </summary>
        public static int? GetLawRequestCount(byte lawTypeID, int lawSubTypeID)
        {
            return new GeneralDataSetTableAdapters.UserUtil().GetLawRequestCount(lawTypeID, lawSubTypeID);
        }
        /// <summary>
        /// Returns true when any personnel code is longer than length, false when none is, and null
        /// when the query throws.
        /// </summary>
        public static bool? IsPersonelCodeLengthGreaterThanParam(int length)
        {
            try
            {
                int? result = new GeneralDataSetTableAdapters.UserUtil().GetFirstPersonelCodeLengthMoreThanLength(length);
                return result != null;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("IsPersonelCodeLengthGreaterThanParam :", ex);
                return null;
            }
        }
        /// <summary>
        /// A null query result compares as false in result &gt; 0, so only a positive match returns
        /// true; null is returned only on an exception.
        /// </summary>
        public static bool? IsUnderPosition(int userID, int targetUserID)
        {
            try
            {
                int? result = new GeneralDataSetTableAdapters.UserUtil().GetUserUnderPosition(userID, targetUserID);
                return result > 0;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("IsUnderPosition :", ex);
                return null;
            }
        }
        /// <summary>
        /// The employment row is the latest history valid on today's date, falling back to the
        /// user's first history; First throws when the user has no history at all.
        /// </summary>
        public static byte GetEmploymentStatusID(int userID, out byte employmentTypeID)
        {
            var employmentHistory = (EmploymentAdapter.GetLastEmploymentHistory(userID, DateTime.Today)).FirstOrDefault();
            if (employmentHistory == null)
            {
                employmentHistory = EmploymentAdapter.GetFirstEmploymentHistory(userID).First();
            }
            employmentTypeID = employmentHistory.EmploymentTypeID;
            return GetEmploymentStatusID(employmentHistory, DateTime.Today);
        }

        /// <summary>
        /// Same lookup as the overload above, without returning the employment type.
        /// </summary>
        public static byte GetEmploymentStatusID(int userID)
        {
            var employmentHistory = (EmploymentAdapter.GetLastEmploymentHistory(userID, DateTime.Today)).FirstOrDefault();
            if (employmentHistory == null)
            {
                employmentHistory = EmploymentAdapter.GetFirstEmploymentHistory(userID).First();
            }
            return GetEmploymentStatusID(employmentHistory, DateTime.Today);
        }

        /// <summary>
        /// Uses the given date both to choose the history row and to classify it, so past dates
        /// give the status as it was then.
        /// </summary>
        public static byte GetEmploymentStatusID(int userID, DateTime datetime)
        {
            var employmentHistory = (EmploymentAdapter.GetLastEmploymentHistory(userID, datetime)).FirstOrDefault();
            if (employmentHistory == null)
            {
                employmentHistory = EmploymentAdapter.GetFirstEmploymentHistory(userID).First();
            }
            return GetEmploymentStatusID(employmentHistory, datetime);
        }

        /// <summary>
        /// An expire date, when present, takes precedence over the end date.
        /// </summary>
        public static DateTime GetEmploymentEndDate(int userID)
        {
            var employmentHistory = (EmploymentAdapter.GetLastEmploymentHistory(userID, DateTime.Today)).FirstOrDefault();
            if (employmentHistory == null)
            {
                employmentHistory = EmploymentAdapter.GetFirstEmploymentHistory(userID).First();
            }
            return employmentHistory.IsExpireDateNull() ? employmentHistory.EndDate : employmentHistory.ExpireDate;
        }

        /// <summary>
        /// Returns the status plus the type and period of the chosen history row; endDate is
        /// ExpireDate when set, otherwise EndDate.
        /// </summary>
        public static byte GetEmploymentStatusID(int userID, out byte employmentTypeID, out DateTime startDate,
            out DateTime endDate)
        {
            var employmentHistory = (EmploymentAdapter.GetLastEmploymentHistory(userID, DateTime.Today)).FirstOrDefault();
            if (employmentHistory == null)
            {
                employmentHistory = EmploymentAdapter.GetFirstEmploymentHistory(userID).First();
            }
            employmentTypeID = employmentHistory.EmploymentTypeID;
            startDate = employmentHistory.StartDate;
            endDate = employmentHistory.IsExpireDateNull() ? employmentHistory.EndDate : employmentHistory.ExpireDate;
            return GetEmploymentStatusID(employmentHistory, DateTime.Today);

        }

        /// <summary>
        /// Classifies against today. A set expire date gives 2 if it has passed and 3 otherwise.
        /// Without one, the result is 1 if the end date has passed, 4 if the start date is still
        /// ahead, and 3 otherwise.
        /// </summary>
        public static byte GetEmploymentStatusID(DateTime startDate, DateTime endDate, DateTime? expireDate)
        {
            if (expireDate.HasValue)
                return (byte)(expireDate < DateTime.Today ? 2 : 3);
            return (byte)(endDate < DateTime.Today ? 1 : startDate > DateTime.Today ? 4 : 3);
        }

        /// <summary>
        /// Same classification as the public overload but against datetime. For example, a row with
        /// no expire date, a start 5 days after datetime and an end a year later gives 4.
        /// </summary>
        private static byte GetEmploymentStatusID(GeneralDataSet.EmploymentHistoryRow row, DateTime datetime)
        {
            return (byte)(row.IsExpireDateNull() ? row.EndDate < datetime ? 1 :
                row.StartDate > datetime ? 4 : 3 : row.ExpireDate < datetime ? 2 : 3);
        }

        /// <summary>
        /// A position counts as root when no ancestor above it has any users assigned.
        /// </summary>
        public static bool IsRootPosition(int positionID)
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();

            return IsRootPositionPrivate(positionID, util);
        }

        /// <summary>
        /// Passes straight through to the adapter query for the root position's user ID.
        /// </summary>
        public static int? GetRootPositionUserID()
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            return util.GetRootPositionUserID();
        }

        /// <summary>
        /// Recurses up the parent chain with one shared adapter. It returns false at the first
        /// ancestor whose user count is positive, and true once a position has no parent. For P3 →
        /// P2 → P1 where only P1 has users, asking about P3 checks P2 (empty), then P1 (occupied),
        /// and returns false.
        /// </summary>
        private static bool IsRootPositionPrivate(int positionID, GeneralDataSetTableAdapters.UserUtil util)
        {
            var parentPosition = util.GetParentPosition(positionID);
            if (parentPosition.HasValue)
            {
                var userCount = util.GetPositionUserCount(parentPosition.Value);
                if (userCount.HasValue && userCount.Value > 0)
                    return false;
                return IsRootPositionPrivate(parentPosition.Value, util);
            }
            return true;
        }

        /// <summary>
        /// Finds the work month containing date for a work group, using the group's work-year start
        /// day, and returns the month number with its start and end.
        /// </summary>
        public static byte GetCurrentMonthByWorkGroupID(int workGroupID, DateTime date, SqlTransaction transaction,
            out DateTime start, out DateTime end)
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            // Binding to the caller's transaction lets the lookup see rows that transaction has
            // written but not committed.
            if (transaction != null)
            {
                util.Connection = transaction.Connection;
                util.Transaction = transaction;
            }

            // Value throws when the work group has no configured start day.
            var yrStartDay = util.GetWorkYearStartDay(workGroupID).Value;
            return Settings.GetCurrentMonth(yrStartDay, date, out start, out end);
        }

        /// <summary>
        /// Same as the work-group version, but the work-year start day is looked up through the
        /// user.
        /// </summary>
        public static byte GetCurrentMonthByUserID(int userID, DateTime date, SqlTransaction transaction, out DateTime start,
            out DateTime end)
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            if (transaction != null)
            {
                util.Connection = transaction.Connection;
                util.Transaction = transaction;
            }

            var yrStartDay = util.GetWorkYearStartDayByUser(userID).Value;
            return Settings.GetCurrentMonth(yrStartDay, date, out start, out end);
        }
        /// <summary>
        /// Computes the start and end of a given month and year of the user's work year, rather
        /// than the month containing a date.
        /// </summary>
        public static void GetCurrentMonthByUserID(int userID, byte month, ushort year, SqlTransaction transaction, 
            out DateTime start, out DateTime end)
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            if (transaction != null)
            {
                util.Connection = transaction.Connection;
                util.Transaction = transaction;
            }

            var yrStartDay = util.GetWorkYearStartDayByUser(userID).Value;
             Settings.GetCurrentMonth(yrStartDay, year,month, out start, out end);
        }
        /// <summary>
        /// Needs both the start day and the start month of the work year to place date in a
        /// relative year, and returns that year with its bounds.
        /// </summary>
        public static ushort GetCurrentYear(int workGroupID, DateTime date, SqlTransaction transaction, out DateTime start,
            out DateTime end)
        {
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            if (transaction != null)
            {
                util.Connection = transaction.Connection;
                util.Transaction = transaction;
            }

            var yrStartDay = util.GetWorkYearStartDay(workGroupID).Value;
            var yrStartMonth = util.GetWorkYearStartMonth(workGroupID).Value;
            return Settings.GetCurrentRelativeYear(yrStartDay, yrStartMonth, date, out start, out end);
        }

        /// <summary>
        /// Returns null both when no delegation exists and when the query throws, after logging the
        /// error.
        /// </summary>
        public static int? GetUserIDDelegatedToMe(int userID)
        {
            try
            {
                return new GeneralDataSetTableAdapters.UserUtil().GetUserIDDelegatedToMe(userID);
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetUserIDDelegatedToMe :", ex);
                return null;
            }
        }

        /// <summary>
        /// Runs a single-cell query that yields 1 when the server reports the client host as its
        /// own machine; any failure is logged and gives false.
        /// </summary>
        public static bool IsLocalSqlServer()
        {
            bool isLocalServer = false;
            SqlConnection conn = new SqlConnection(Properties.Settings.Default.MinolinTimeConnectionString);
            SqlCommand cmd = new SqlCommand("SELECT Case when HOST_NAME()=Case When CharIndex('',@@SERVERNAME)=0 then @@SERVERNAME else LEFT(@@SERVERNAME,CharIndex('',@@SERVERNAME)-1) end then 1 else 0 end", conn);
            try
            {
                conn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    var result = reader.Read();
                    isLocalServer = reader[0].ToString() == "1";
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("IsLocalSqlServer :", ex);
            }
            finally
            {
                conn.Close();
            }
            return isLocalServer;
        }

        /// <summary>
        /// Marks the user's processing as invalid from the given day onward, then tries to process
        /// them again. CallerMemberName records which method asked, and the bulk methods below pass
        /// their own names explicitly.
        /// </summary>
        public static bool InvalidUserProcess(int userID, DateTime date, SqlTransaction tr = null,
            [CallerMemberName] string caller = "")
        {
            try
            {
                GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
                if (tr != null)
                {
                    util.Connection = tr.Connection;
                    util.Transaction = tr;
                }

                // Only the date part is used, so a time of day never shifts the invalidation
                // start.
                util.InvalidUserProcess(userID, date.Date);

                // The result is whatever TryProcess returns; any exception from either step is
                // logged and gives false.
                return GlobalClass.TryProcess(userID, caller);
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid User Process", ex);
                return false;
            }
        }
        /// <summary>
        /// Invalidates every user of a work group whose schedule may change from date onward. Each
        /// user is restarted from the latest of their first work-group date, date and their
        /// employment date.
        /// </summary>
        public static void InvalidWorkGroupProcess(int workGroupID, DateTime date)
        {
            try
            {
                var wgFirstDateTA = new GeneralDataSetTableAdapters.UserFirstWorkGroupTableAdapter();
                var dt = wgFirstDateTA.GetUsersFirstWorkGroupDate(workGroupID, date, DateTime.Today);
                foreach (var GuRow in dt)
                {
                    DateTime firstDate = GuRow.FirstDate;
                    if (firstDate < date)
                        firstDate = date;
                    if (firstDate < GuRow.EmploymentDate)
                        firstDate = GuRow.EmploymentDate;
                    // No transaction is passed, so each user is invalidated on a separate
                    // connection, and a failure for one user does not stop the loop because
                    // InvalidUserProcess catches its own errors.
                    InvalidUserProcess(GuRow.UserID, firstDate, 
                        caller: "InvalidWorkGroupProcess");
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid WorkGroup Process", ex);
            }
        }
        /// <summary>
        /// Invalidates users of work groups that use the shift, starting from each user's first
        /// date on that shift but never before their employment date.
        /// </summary>
        public static void InvalidWorkGroupsShiftProcess(int shiftID)
        {
            try
            {
                var wgFirstDateTA = new GeneralDataSetTableAdapters.UserFirstWorkGroupTableAdapter();
                var dt = wgFirstDateTA.GetUsersWorkGroupShiftDate(shiftID);
                foreach (var GuRow in dt)
                {
                    DateTime firstDate = GuRow.FirstDate;
                    if (firstDate < GuRow.EmploymentDate)
                        firstDate = GuRow.EmploymentDate;
                    InvalidUserProcess(GuRow.UserID, firstDate, 
                        caller: "InvalidWorkGroupsShiftProcess");
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid WorkGroup Shift Process", ex);
            }
        }
        /// <summary>
        /// Same as the work-group shift version, but for users assigned the shift directly.
        /// </summary>
        public static void InvalidUsersShiftProcess(int shiftID)
        {
            try
            {
                var wgFirstDateTA = new GeneralDataSetTableAdapters.UserFirstWorkGroupTableAdapter();
                var dt = wgFirstDateTA.GetUsersShiftDate(shiftID);
                foreach (var GuRow in dt)
                {
                    DateTime firstDate = GuRow.FirstDate;
                    if (firstDate < GuRow.EmploymentDate)
                        firstDate = GuRow.EmploymentDate;
                    InvalidUserProcess(GuRow.UserID, firstDate, 
                        caller: "InvalidUsersShiftProcess");
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid Users Shift Process", ex);
            }
        }
        /// <summary>
        /// Every user on the request is restarted from the same date, with no clamping to
        /// employment dates.
        /// </summary>
        public static void InvalidRequestProcess(int requestID, DateTime date)
        {
            try
            {
                var wgFirstDateTA = new GeneralDataSetTableAdapters.UserFirstWorkGroupTableAdapter();
                var dt = wgFirstDateTA.GetRequestUsers(requestID);
                foreach (var GuRow in dt)
                {
                    InvalidUserProcess(GuRow.UserID, date, 
                        caller: "InvalidRequestProcess");
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid Request Process", ex);
            }
        }
        /// <summary>
        /// Invalidates users whose work groups use the calendar, with the same date clamping as
        /// InvalidWorkGroupProcess.
        /// </summary>
        public static void InvalidCalendarProcess(DateTime date)
        {
            try
            {
                var wgFirstDateTA = new GeneralDataSetTableAdapters.UserFirstWorkGroupTableAdapter();
                var dt = wgFirstDateTA.GetUsersFirstCalendarWorkGroupDate(date, DateTime.Today);
                foreach (var GuRow in dt)
                {
                    DateTime firstDate = GuRow.FirstDate;
                    if (firstDate < date)
                        firstDate = date;
                    if (firstDate < GuRow.EmploymentDate)
                        firstDate = GuRow.EmploymentDate;
                    InvalidUserProcess(GuRow.UserID, firstDate, 
                        caller: "InvalidCalendarProcess");
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Invalid Calendar Process", ex);
            }
        }

        /// <summary>
        /// Returns how many more personnel fit under the product limit, not counting dataCount
        /// existing rows. With a limit of 100, 80 users and dataCount 5, it returns 100 - 75 = 25.
        /// A null count returns 0.
        /// </summary>
        public static int GetUserCount(int dataCount, bool isDBCount = false)
        {
            var count = new GeneralDataSetTableAdapters.UserUtil().GetUserCount();
            if (count != null)
                return (int)GlobalData.ProductLimitations["PersonelCount"] - (count.Value - dataCount);
            return 0;
        }

        /// <summary>
        /// Returns the remaining operator slots for the role using the same limit minus (count
        /// minus dataCount) formula. A null count returns 0, and any role outside 1 to 5 uses a
        /// limit of 0.
        /// </summary>
        public static int GetOperatorCount(byte roleID, int dataCount)
        {
            var count = new GeneralDataSetTableAdapters.UserUtil().GetOperatorCount(roleID);
            if (count != null)
            {
                int limit = 0;
                switch (roleID)
                {
                    case 1:
                        limit = count.Value - dataCount - 2;
                        break;
                    case 2:
                        limit = (int)GlobalData.ProductLimitations["WorkGroupOperatorCount"];
                        break;
                    case 3:
                        limit = (int)GlobalData.ProductLimitations["OfficeOperatorCount"];
                        break;
                    case 4:
                        limit = (int)GlobalData.ProductLimitations["OrganizationOperatorCount"];
                        break;
                    case 5:
                        // Setting the limit to dataCount makes the result dataCount - count +
                        // dataCount for this role.
                        limit = dataCount;//هر تعداد متصدی مشترک با پرسنل مجاز است
                        break;
                }
                return limit - (count.Value - dataCount);
            }
            return 0;
        }

        /// <summary>
        /// Remaining work-group slots, computed with the same formula as GetUserCount.
        /// </summary>
        public static int GetWorkGroupCount(int dataCount)
        {
            var count = new GeneralDataSetTableAdapters.UserUtil().GetWorkGroupCount();
            if (count != null)
                return (int)GlobalData.ProductLimitations["WorkGroupCount"] - (count.Value - dataCount);
            return 0;
        }

        /// <summary>
        /// Remaining device slots, computed with the same formula as GetUserCount.
        /// </summary>
        public static int GetDeviceCount(int dataCount)
        {
            var count = new GeneralDataSetTableAdapters.UserUtil().GetDeviceCount();
            if (count != null)
                return (int)GlobalData.ProductLimitations["DeviceCount"] - (count.Value - dataCount);
            return 0;
        }

        /// <summary>
        /// Remaining calendar slots for the given year only, computed with the same formula as
        /// GetUserCount.
        /// </summary>
        public static int GetCalendarCount(int dataCount, int year)
        {
            var count = new GeneralDataSetTableAdapters.UserUtil().GetCalendarCount(year);
            if (count != null)
                return (int)GlobalData.ProductLimitations["CalendarCount"] - (count.Value - dataCount);
            return 0;
        }

        /// <summary>
        /// True once the count has reached the limit. A null count makes Value throw, and that is
        /// caught and returned as null like any other error.
        /// </summary>
        public static bool? WorkGroupLimitationReached()
        {
            try
            {
                var count = new GeneralDataSetTableAdapters.UserUtil().GetWorkGroupCount();
                return (int)GlobalData.ProductLimitations["WorkGroupCount"] <= count.Value;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("WorkGroupLimitationReached :", ex);
                return null;
            }
        }
        /// <summary>
        /// True once the personnel count has reached the limit; errors and a null count give null.
        /// </summary>
        public static bool? UserLimitationReached()
        {
            try
            {
                var count = new GeneralDataSetTableAdapters.UserUtil().GetUserCount();
                return (int)GlobalData.ProductLimitations["PersonelCount"] <= count.Value;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UserLimitationReached :", ex);
                return null;
            }
        }

        /// <summary>
        /// True once the calendar count for the year has reached the limit; errors and a null count
        /// give null.
        /// </summary>
        public static bool? CalendarLimitationReached(int year)
        {
            try
            {
                var count = new GeneralDataSetTableAdapters.UserUtil().GetCalendarCount(year);
                return (int)GlobalData.ProductLimitations["CalendarCount"] <= count.Value;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("CalendarLimitationReached :", ex);
                return null;
            }
        }

        /// <summary>
        /// True once the device count has reached the limit; errors and a null count give null.
        /// </summary>
        public static bool? DeviceLimitationReached()
        {
            try
            {
                var count = new GeneralDataSetTableAdapters.UserUtil().GetDeviceCount();
                return (int)GlobalData.ProductLimitations["DeviceCount"] <= count.Value;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeviceLimitationReached :", ex);
                return null;
            }
        }

        /// <summary>
        /// Roles 2 to 4 compare their count with their own limit, role 5 is never limited, and
        /// every other role is reported as already at its limit.
        /// </summary>
        public static bool? OperatorLimitationReached(byte roleID)
        {
            try
            {
                var count = new GeneralDataSetTableAdapters.UserUtil().GetOperatorCount(roleID);
                switch (roleID)
                {
                    case 2:
                        return (int)GlobalData.ProductLimitations["WorkGroupOperatorCount"] <= count.Value;
                    case 3:
                        return (int)GlobalData.ProductLimitations["OfficeOperatorCount"] <= count.Value;
                    case 4:
                        return (int)GlobalData.ProductLimitations["OrganizationOperatorCount"] <= count.Value;
                    case 5:
                        return false;//هر تعداد متصدی مشترک با پرسنل مجاز است
                    default:
                        return true;
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("OperatorLimitationReached :", ex);
                return null;
            }
        }

        /// <summary>
        /// True when the query reports at least one invalid processing entry for the user from the
        /// checked date; a null count gives false.
        /// </summary>
        public static bool HasInvalidProcess(int userID, DateTime dateTime)
        {
            if (dateTime.Date == DateTime.Today)
                dateTime = dateTime.AddDays(-1); //اگر امروز فردا مرخصی ثبت شود باید دیروز نیز پردازش شود
            var counts = new GeneralDataSetTableAdapters.UserUtil().HasInvalidProcess(userID, dateTime);
            if (counts != null && counts.Value > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Resolves a token to a user ID. Two fixed strings map to the reserved IDs int.MaxValue
        /// and int.MinValue without a database check. Any other token must exist in the database
        /// and have a recent enough last check-in. userID stays 0 unless the result succeeds.
        /// </summary>
        public static Result ValidateToken(byte[] token, bool updateLastCheck, out int userID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            userID = 0;
            try
            {
                string tokenStr = Encoding.UTF8.GetString(token);
                if (tokenStr == "<SUPPORT_TOKEN>")
                {
                    result.IsSucceeded = true;
                    userID = int.MaxValue;
                }
                else if (tokenStr == "<ADMIN_TOKEN>")
                {
                    result.IsSucceeded = true;
                    userID = int.MinValue;
                }
                else
                {
                    // Token bytes are matched in the database as given; the decoded string is used
                    // only for the two fixed comparisons above.
                    var dtUserID = util.ValidateToken(token);
                    if (dtUserID.HasValue)
                    {
                        var checkIn = util.GetUserLastCheckIn(dtUserID.Value);
                        // A zero TokenTimeout disables expiry. Otherwise, a missing check-in or
                        // one older than the timeout sends the caller to re-authenticate with
                        // AuthenticationNeededYouModified.
                        if ((checkIn.HasValue && DateTime.Now - checkIn.Value <= GlobalData.TokenTimeout)
                            || GlobalData.TokenTimeout == TimeSpan.Zero)
                        {
                            // Updating the check-in time slides the timeout window forward from
                            // now.
                            if (updateLastCheck)
                                util.UpdateUserLastCheckIn(DateTime.Now, dtUserID.Value);
                            userID = dtUserID.Value;
                            result.IsSucceeded = true;
                        }
                        else
                        {
                            result.ErrorType = ErrorType.AuthenticationNeededYouModified;
                        }
                    }
                    else
                    {
                        result.ErrorType = ErrorType.AuthenticationNeeded;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including from decoding or the database, is reported as
                // InvalidToken.
                Result.Logger.AddLog("Validate token", ex);
                result.ErrorType = ErrorType.InvalidToken;
            }

            return result;
        }

        /// <summary>
        /// Returns null both when the office has no zone and when the query throws.
        /// </summary>
        public static int? GetZoneIDByOfficeID(int officeID)
        {
            try
            {
                return new GeneralDataSetTableAdapters.UserUtil().GetZoneIDByOfficeID(officeID);
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetZoneIDByOfficeID :", ex);
                return null;
            }
        }

        /// <summary>
        /// Value throws when the query returns null, so callers get an exception instead of false.
        /// </summary>
        public static bool HasGrantAccess(int userID, int accessID)
        {
            return new GeneralDataSetTableAdapters.UserUtil().GetGrantAccessByUserID(userID, accessID).Value;
        }

        /// <summary>
        /// True when date falls within ApplicationHistoryLock months before today; with a lock of
        /// 3, anything older than three months before today returns false. Errors, such as reading
        /// the setting, also give false.
        /// </summary>
        public static bool CanUpdateHistory(DateTime date)
        {
            try
            {
                var threshold = DateTime.Today.AddMonths(-TimeSettings.Instance.ApplicationHistoryLock);//حداکثر سابقه ثبت پردازش برابر میباشد با این مدت زمان
                return date >= threshold;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("CanUpdateHistory", ex);
                return false;
            }
        }
    }
}
