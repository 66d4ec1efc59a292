/*
 * Reads and writes work groups, their calendars, their law profiles and users' temporary work
 * groups through typed table adapters, and returns plain DTOs or a Result. Each reader runs one
 * query, copies the rows into DTOs and, if the query or mapping throws, logs the error and returns
 * a sentinel whose ID is -1. The writers share one pattern. They open the adapter's connection and
 * start a transaction, bind any extra adapters to that same connection and transaction, and do the
 * writes. They then write the audit entry inside the transaction and either commit, or roll back
 * and fill the Result. The calendar, profile-detail and temporary-group writers ask
 * UserUtil.CanUpdateHistory before committing and call UserUtil.InvalidWorkGroupProcess after a
 * commit. Two static lock objects serialize the calendar and work-group writers and the
 * temporary-group writers inside this process.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Solmevel;
using Solmevel.Localization;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using Minolin.Time.WorkGroup.CalendarDataSetTableAdapters;
using Minolin.Time.WorkGroup.WorkGroupDataSetTableAdapters;
using Result = Minolin.Time.Framework.Result;

namespace Minolin.Time.WorkGroup
{
    using static Minolin.Time.Framework.Result;

    public static class WorkGroupClass
    {
        /// <summary>
        /// Lock taken by AddWorkGroupCalendar, EditWorkGroupCalendar, AddWorkGroup and
        /// EditWorkGroup around their reads and writes of calendar and work-group rows. Each of
        /// them releases it as soon as its writes are done, before the audit entry and the commit,
        /// so the lock is held for less time than the transaction. Each also keeps a bool flag, so
        /// the finally block exits the monitor only if this thread still holds it. A second
        /// Monitor.Exit without ownership throws SynchronizationLockException.
        /// </summary>
        private static readonly object WorkGroupAsync = new object();
        /// <summary>
        /// Lock for AddUserTemporaryWorkGroup and RemoveUserTemporaryWorkGrou, used with the same
        /// early release and lockSuccess flag as WorkGroupAsync. The two locks are separate
        /// objects, so a temporary-group write never waits on a calendar or work-group write.
        /// </summary>
        private static readonly object UserTemporaryWorkGroupAsync = new object();
        /// <summary>
        /// فهرست مجموعه کاری ها را میدهد
        /// </summary>
        /// <returns>مجموعه کاری</returns>
        public static List<WorkGroupInfo> GetWorkGroups()
        {
            WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
            List<WorkGroupInfo> list = new List<WorkGroupInfo>();
            try
            {
                // Today's date is passed as the query's reference date, so the same call can
                // return different rows on different days.
                WorkGroupDataSet.WorkGroupDataTable userInfoResult = workGroupTableAdapter.GetWorkGroups(DateTime.Today);
                // The Is...Null checks come before the nullable columns are read, because a typed
                // DataRow property throws StrongTypingException on DBNull. A missing calendar
                // becomes null and a missing description becomes an empty string. Take then trims
                // the list to the count UserUtil.GetWorkGroupCount returns for the row count. For
                // example, 10 rows with a returned count of 3 keep only the first 3 rows in query
                // order.
                list.AddRange(userInfoResult.Select(n => new WorkGroupInfo
                {
                    Status = n.Status,
                    WorkGroupID = n.WorkGroupID,
                    WorkGroupName = n.WorkGroupName,
                    CalendarID = n.IsCalendarIDNull() ? (int?)null : n.CalendarID,
                    CalendarStartDate = n.IsCalendarStartDateNull() ? (DateTime?)null : n.CalendarStartDate,
                    Description = n.IsDescriptionNull() ? String.Empty : n.Description,
                    OrganizationID = n.OrganizationID,
                    ProfileStartDate = n.ProfileStartDate,
                    ShiftTypeID = n.ShiftTypeID
                }).Take(UserUtil.GetWorkGroupCount(userInfoResult.Count)));
            }
            catch (Exception exception)
            {
                // On failure the caller gets a one-item list holding WorkGroupID -1 and name
                // "Nan", not an empty list. Callers must test the ID to tell a failure apart from
                // real data.
                Logger.AddLog("GetWorkGroupProfileLawValues :", exception,LoggingLevel.Weak);
                list.Add(new WorkGroupInfo
                {
                    WorkGroupID = -1,
                    WorkGroupName = "Nan"
                });
            }
            // An empty list here means the query succeeded and returned no rows, which is distinct
            // from the -1 sentinel.
            return list;
        }

        /// <summary>
        /// فهرست مجموعه کاری هایی که کاربر اجازه دسترسی به آن را دارد را میدهد
        /// </summary>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>فهرست مجموعه کاری</returns>
        public static List<WorkGroupInfo> GetAuthorizedWorkGroups(int actorID)
        {
            List<WorkGroupInfo> list = new List<WorkGroupInfo>();
            try
            {
                WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
                WorkGroupDataSet.WorkGroupDataTable workGroupDataTable;
                // The actor's role ID picks the query below. The second argument is passed as
                // null.
                var actorRoleId = UserUtil.GetRoleIDByUserID(actorID,null);
                workGroupTableAdapter.ClearBeforeFill = false;
                // Roles 2, 3 and 4 each call their own query with the actor's ID and today's date.
                // Role 5 calls the same unfiltered query as GetWorkGroups. Any other role,
                // including an unknown ID, falls to default and gets an empty table, so that actor
                // receives an empty list and not the error sentinel.
                switch (actorRoleId)
                {
                    case 2:
                        {
                            workGroupDataTable = workGroupTableAdapter.GetWorkGroupsByRoleID2(actorID, DateTime.Today);
                            break;
                        }
                    case 3:
                        {
                            workGroupDataTable = workGroupTableAdapter.GetWorkGroupsByRoleID3(actorID, DateTime.Today);
                            break;
                        }
                    case 4:
                        {
                            workGroupDataTable = workGroupTableAdapter.GetWorkGroupsByRoleID4(actorID, DateTime.Today);
                            break;
                        }
                    case 5:
                        {
                            workGroupDataTable = workGroupTableAdapter.GetWorkGroups(DateTime.Today);
                            break;
                        }
                    default:
                        {
                            workGroupDataTable = new WorkGroupDataSet.WorkGroupDataTable();
                            break;
                        }
                }
                // The row mapping and the UserUtil.GetWorkGroupCount cap are the same as in
                // GetWorkGroups, so both methods shape their results the same way.
                list.AddRange(workGroupDataTable.Select(n => new WorkGroupInfo
                {
                    Status = n.Status,
                    WorkGroupID = n.WorkGroupID,
                    WorkGroupName = n.WorkGroupName,
                    CalendarID = n.IsCalendarIDNull() ? (int?)null : n.CalendarID,
                    CalendarStartDate = n.IsCalendarStartDateNull() ? (DateTime?)null : n.CalendarStartDate,
                    Description = n.IsDescriptionNull() ? String.Empty : n.Description,
                    OrganizationID = n.OrganizationID,
                    ProfileStartDate = n.ProfileStartDate,
                    ShiftTypeID = n.ShiftTypeID
                }).Take(UserUtil.GetWorkGroupCount(workGroupDataTable.Count)));
            }
            catch (Exception exception)
            {
                // This sentinel's name is "NAN" in upper case, while the other readers use "Nan".
                // Compare WorkGroupID against -1, never the name.
                Logger.AddLog("GetAuthorizedWorkGroups :", exception,LoggingLevel.Weak);
                list.Add(new WorkGroupInfo
                {
                    WorkGroupID = -1,
                    WorkGroupName = "NAN"
                });
            }
            return list;
        }

        /// <summary>
        /// فهرست تقویم های مجموعه کاری را میدهد
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <returns>فهرست تقویم های مجموعه کاری</returns>
        public static List<WorkGroupCalendar> GetWorkGroupCalendars(int workGroupID)
        {
            try
            {
                // The lower date bound for the query is built as ShamsiDate(day 1, month 1, year
                // 1390), converted to a Gregorian DateTime. The argument order (day, month, year)
                // matches the other ShamsiDate constructions in this class.
                DateTime date = new ShamsiDate(1, 1, 1390).ToDateTime();
                // WorkGroupID is copied from the argument, not read from the row. An EndDate that
                // is DBNull becomes null, so the last calendar of a work group can be open-ended.
                return new WorkGroupCalendarTableAdapter().GetWorkGroupCalendars(workGroupID, date).Select(n => new WorkGroupCalendar
                {
                    CalendarID = n.CalendarID,
                    EndDate = n.IsEndDateNull() ? (DateTime?)null : n.EndDate,
                    StartDate = n.StartDate,
                    WorkGroupID = workGroupID,
                    WorkGroupCalendarID = n.WorkGroupCalendarID
                }).ToList();
            }
            catch (Exception exception)
            {
                // The error sentinel carries CalendarID -1, and its other fields stay at their
                // defaults.
                Logger.AddLog("GetWorkGroupCalendars :", exception,LoggingLevel.Weak);
                var lst = new List<WorkGroupCalendar>();
                lst.Add(new WorkGroupCalendar { CalendarID = -1 });
                return lst;
            }
        }

        /// <summary>
        /// فهرست پروفایل های مجموعه کاری را میدهد
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <returns>فهرست پروفایل های مجموعه کاری</returns>
        public static List<WorkGroupProfile> GetWorkGroupProfiles(int workGroupID)
        {
            List<WorkGroupProfile> result = new List<WorkGroupProfile>();
            try
            {
                // The rows are sorted by StartDate in ascending order, so each profile can take
                // its end date from the next row's start date in the loop below.
                List<WorkGroupDataSet.WorkGroupProfileRow> dtList = new WorkGroupProfileTableAdapter().GetWorkGroupProfiles(workGroupID).OrderBy(n => n.StartDate).ToList();
                // Each profile except the last ends where the next one starts. For example, start
                // dates Jan 1, Mar 1 and Jun 1 give [Jan 1 – Mar 1] and [Mar 1 – Jun 1], and the
                // Jun 1 profile is added below with no end date. For 0 or 1 rows the loop body
                // never runs.
                for (int i = 0; i < dtList.Count - 1; i++)
                {
                    result.Add(new WorkGroupProfile
                    {
                        StartDate = dtList[i].StartDate,
                        EndDate = dtList[i + 1].StartDate,
                        WorkGroupProfileID = dtList[i].WorkGroupProfileID
                    });
                }
                // The latest profile is added without an EndDate, which marks it as still in
                // effect. The guard stops an index of -1 when the table is empty, in which case
                // the result stays empty.
                if (dtList.Count > 0)
                {
                    result.Add(new WorkGroupProfile
                    {
                        StartDate = dtList[dtList.Count - 1].StartDate,
                        WorkGroupProfileID =
                dtList[dtList.Count - 1].WorkGroupProfileID
                    });
                }
                
            }
            catch (Exception exception)
            {
                Logger.AddLog("GetWorkGroupProfiles :", exception,LoggingLevel.Weak);
                // The sentinel with ID -1 is appended to whatever was already in the list. If the
                // exception hit partway through the mapping, the earlier profiles are still
                // present before it.
                result.Add(new WorkGroupProfile { WorkGroupProfileID = -1 });
            }

            return result;
        }

        /// <summary>
        /// مشخصات مجموعه کاری را میدهد
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <param name="startDate">تاریخ شروع</param>
        /// <returns>مشخصات مجموعه کاری</returns>
        public static List<LawData> GetWorkGroupProfileLawValues(int workGroupID, DateTime startDate)
        {
            try
            {
                // Each detail row becomes a LawData, with the row's Value copied to CurrentValue.
                // The work-group ID and the start date go straight to the query, and the query
                // decides which details match.
                var result = new WorkGroupProfileDetailTableAdapter().GetWorkGroupProfileDetailsByStartDate(workGroupID, startDate).Select(n => new LawData
                {
                    CurrentValue = n.Value,
                    LawID = n.LawID,
                    StartDate = n.StartDate
                }).ToList();
                return result;
            }
            catch (Exception exception)
            {
                // The error result is a one-item list with LawID -1.
                Logger.AddLog("GetWorkGroupProfileLawValues :", exception,LoggingLevel.Weak);
                var lst = new List<LawData>();
                lst.Add(new LawData() { LawID = -1 });
                return lst;
            }
        }
        /// <summary>
        /// پروفایل وابسته به مجموعه کاری را اضافه میکند
        /// </summary>
        /// <param name="workGroupProfile">پروفایل وابسته به مجموعه کاری</param>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسس</returns>
        public static Result AddWorkGroupProfile(LawProfile workGroupProfile, int workGroupID, int actorID)
        {
            // The Result starts with its defaults. It reports success only if the commit below
            // runs.
            Result result = new Result();
            WorkGroupProfileTableAdapter workGroupProfileTableAdapter = new WorkGroupProfileTableAdapter();
            SqlConnection connection = workGroupProfileTableAdapter.Connection;
            // If the open fails, the exception is turned into the Result here and execution
            // continues. The connection-state check below then skips every write, and the method
            // returns that error Result.
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("AddWorkGroupProfile :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroupProfile, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                // A SqlCommand on a connection with a pending local transaction must carry that
                // transaction, or it throws InvalidOperationException. That is why the detail
                // adapter gets both the connection and the transaction before its first insert.
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                workGroupProfileTableAdapter.Transaction = transaction;
                try
                {
                    WorkGroupProfileDetailTableAdapter profileDetailTableAdapter = new WorkGroupProfileDetailTableAdapter();
                    profileDetailTableAdapter.Transaction = transaction;
                    profileDetailTableAdapter.Connection = connection;
                    // The insert's returned object is converted to the new profile's ID. That ID
                    // links each detail row below and is returned in Result.Value on success.
                    int profileID = Convert.ToInt32(workGroupProfileTableAdapter.InsertWorkGroupProfile(
                        workGroupProfile.StartDate,
                        workGroupID));
                    // One detail row is inserted per law. An empty Laws list creates a profile
                    // with no details, and a null list throws, which rolls back the profile insert
                    // as well.
                    foreach (LawData law in workGroupProfile.Laws)
                    {
                        profileDetailTableAdapter.InsertProfileDetail(law.LawID, law.CurrentValue, profileID);
                    }
                    // The audit entry joins the transaction, so it is committed or rolled back
                    // together with the profile and its details.
                    LogClass.AddLog(actorID,
                                    LogAction.Insert,
                                    Entity.WorkGroupProfile,
                                    profileID,
                                    transaction);
                    // The history check runs only after every insert has executed. When it fails,
                    // the inserts and the audit entry are all rolled back, and the Result carries
                    // OutRangeHistoryActiton.
                    if (UserUtil.CanUpdateHistory(workGroupProfile.StartDate))
                    {
                        transaction.Commit();
                        result.Value = profileID.ToString();
                        result.IsSucceeded = true;
                        result.ErrorType = ErrorType.SuccessInsert;
                        // Invalidation runs only after a successful commit. It receives the work
                        // group and the profile's start date.
                        UserUtil.InvalidWorkGroupProcess(workGroupID, workGroupProfile.StartDate);
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.OutRangeHistoryActiton;
                        transaction.Rollback();
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("AddWorkGroupProfile :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // SetResultByException fills the Result and reports through logError whether
                    // an error audit entry is wanted. That entry is written with no transaction,
                    // because the transaction has already been rolled back.
                    Utility.SetResultByException(result, Entity.WorkGroupProfile, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorInsert, Entity.WorkGroupProfile);
                    }
                }
                finally
                {
                    // The connection is closed on every path that got past a successful open,
                    // including the rollback paths.
                    connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// پروفایل وابسته به مجموعه کاری را ویرایش میکند
        /// </summary>
        /// <param name="workGroupProfile">پروفایل وابسته به مجموعه کاری</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result EditWorkGroupProfile(LawProfile workGroupProfile, int actorID)
        {
            Result result = new Result();
            WorkGroupProfileTableAdapter workGroupProfileTableAdapter = new WorkGroupProfileTableAdapter();
            SqlConnection connection = workGroupProfileTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("EditWorkGroupProfile :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroupProfile, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                workGroupProfileTableAdapter.Transaction = transaction;
                try
                {
                    WorkGroupProfileDetailTableAdapter profileDetailTableAdapter = new WorkGroupProfileDetailTableAdapter();
                    profileDetailTableAdapter.Connection = connection;
                    profileDetailTableAdapter.Transaction = transaction;
                    // The profile's start date is overwritten first, inside the transaction, so a
                    // later failure in the detail loop also undoes this change.
                    workGroupProfileTableAdapter.UpdateWorkGroupProfileStartDate(workGroupProfile.StartDate, workGroupProfile.ProfileID);
                    foreach (LawData law in workGroupProfile.Laws)
                    {
                        // Each law is upserted. The update returns the affected-row count, and 0
                        // means the profile has no detail for that law yet, so a detail row is
                        // inserted instead. Laws missing from the list keep their stored values,
                        // because nothing deletes them.
                        if (profileDetailTableAdapter.UpdateWorkGroupProfileDetail(law.CurrentValue, law.LawID, workGroupProfile.ProfileID) == 0)
                        {
                            profileDetailTableAdapter.InsertProfileDetail(law.LawID, law.CurrentValue, workGroupProfile.ProfileID);
                        }
                    }

                    // The work group is looked up inside the transaction, before the commit, so it
                    // can be invalidated afterwards. If the profile does not exist, the lookup
                    // returns null and no invalidation is done.
                    int? workGroupId = workGroupProfileTableAdapter.GetWorkGroupIDByProfileID(workGroupProfile.ProfileID);
                    // The audit entry records the profile ID and is written inside the
                    // transaction, before the history check decides whether to commit.
                    LogClass.AddLog(actorID,
                                                    LogAction.Update,
                                                    Entity.WorkGroupProfile,
                                                    workGroupProfile.ProfileID,
                                                    transaction);
                    // The history check uses the new start date from the caller, not the value
                    // stored before the edit.
                    if (UserUtil.CanUpdateHistory(workGroupProfile.StartDate))
                    {
                        transaction.Commit();
                        result.IsSucceeded = true;
                        result.ErrorType = ErrorType.SuccessUpdate;
                        if (workGroupId.HasValue)
                        {
                            UserUtil.InvalidWorkGroupProcess(workGroupId.Value,
                                                             workGroupProfile.StartDate);
                        }
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.OutRangeHistoryActiton;
                        transaction.Rollback();
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("EditWorkGroupProfile :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // If logError is set, an ErrorUpdate audit entry is written with the profile
                    // ID, outside the rolled-back transaction.
                    Utility.SetResultByException(result, Entity.WorkGroupProfile, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorUpdate, Entity.WorkGroupProfile, workGroupProfile.ProfileID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// پروفایل وابسته به مجموعه کاری را حذف میکند
        /// </summary>
        /// <param name="workGroupProfile">پروفایل وابسته به مجموعه کاری</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result RemoveWorkGroupProfile(WorkGroupProfile workGroupProfile, int actorID)
        {
            Result result = new Result();
            WorkGroupProfileTableAdapter workGroupProfileTableAdapter = new WorkGroupProfileTableAdapter();
            SqlConnection connection = workGroupProfileTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("RemoveWorkGroupProfile :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroupProfile, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                workGroupProfileTableAdapter.Transaction = transaction;
                try
                {
                    // The owning work group is read before the delete, because the lookup needs
                    // the profile row to still exist. The ID is used after the commit for
                    // invalidation.
                    int? workGroupID = workGroupProfileTableAdapter.GetWorkGroupIDByProfileID(workGroupProfile.WorkGroupProfileID);
                    workGroupProfileTableAdapter.DeleteWorkGroupProfile(workGroupProfile.WorkGroupProfileID);
                    LogClass.AddLog(actorID,
                                                    LogAction.Delete,
                                                    Entity.WorkGroupProfile,
                                                    workGroupProfile.WorkGroupProfileID,
                                                    transaction);
                    // The history check uses the StartDate on the object the caller passed in, not
                    // a value read from the database.
                    if (UserUtil.CanUpdateHistory(workGroupProfile.StartDate))
                    {
                        transaction.Commit();
                        result.IsSucceeded = true;
                        result.ErrorType = ErrorType.SuccessDelete;
                        if (workGroupID.HasValue)
                        {
                            UserUtil.InvalidWorkGroupProcess(workGroupID.Value, workGroupProfile.StartDate);
                        }
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.OutRangeHistoryActiton;
                        transaction.Rollback();
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("RemoveWorkGroupProfile :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // On failure the delete and its audit entry are rolled back, and if logError
                    // is set an ErrorDelete entry is written with the profile ID.
                    Utility.SetResultByException(result, Entity.WorkGroupProfile, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorDelete, Entity.WorkGroupProfile, workGroupProfile.WorkGroupProfileID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            return result;
        }

        /// <summary>
        /// تقویم مجموعه کاری را اضافه میکند
        /// </summary>
        /// <param name="workGroupCalendar">تقویم مجموعه کاری</param>
        /// <param name="beforeCalendarID">تقویم قبلی</param>
        /// <param name="beforeStartDate">تاریخ شروع تقویم قبلی</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result AddWorkGroupCalendar(WorkGroupCalendar workGroupCalendar, int beforeCalendarID, DateTime? beforeStartDate, int actorID)
        {
            // The flag is true while this thread holds WorkGroupAsync. The outer finally exits the
            // monitor only in that case.
            bool calendarAsyncLock = false;
            Result result = new Result();
            WorkGroupCalendarTableAdapter workGroupCalendarTableAdapter = new WorkGroupCalendarTableAdapter();
            SqlConnection connection = workGroupCalendarTableAdapter.Connection;
            // The lock is taken before the outer try, and every later path, including a failed
            // open, passes through the finally block that releases it.
            Monitor.Enter(WorkGroupAsync);
            calendarAsyncLock = true;
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("AddWorkGroupCalendar :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroupCalendar, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    workGroupCalendarTableAdapter.Transaction = transaction;
                    // StartDate.Value is required, and a null StartDate throws before anything is
                    // written. EndDate may be null for an open-ended calendar. The returned object
                    // becomes the new row's ID, which goes into Result.Value on success.
                    int calendarID = Convert.ToInt32(workGroupCalendarTableAdapter.InsertWorkGroupCalendar(
                        workGroupCalendar.CalendarID,
                        workGroupCalendar.WorkGroupID,
                        workGroupCalendar.StartDate.Value,
                        workGroupCalendar.EndDate
                        ));
                    // The previous calendar is only updated when the caller supplies its start
                    // date and the new calendar starts later. The new start date is then passed as
                    // the end date of the row matched by beforeCalendarID, the work group and
                    // beforeStartDate. For example, a previous calendar from Jan 1 and a new one
                    // from Apr 1 pass Apr 1 for the previous row. If the new calendar starts on or
                    // before the previous one, the previous row is left unchanged.
                    if (beforeStartDate.HasValue && workGroupCalendar.StartDate > beforeStartDate)
                    {
                        workGroupCalendarTableAdapter.UpdateWorkGroupCalendarEndDate(workGroupCalendar.StartDate, beforeCalendarID, workGroupCalendar.WorkGroupID, beforeStartDate.Value);
                    }

                    // The lock is released as soon as the calendar rows are written, before the
                    // audit entry and the commit. The flag is cleared so the finally block does
                    // not exit the monitor a second time.
                    Monitor.Exit(WorkGroupAsync);
                    calendarAsyncLock = false;
                    LogClass.AddLog(actorID,
                                    LogAction.Insert,
                                    Entity.WorkGroupCalendar,
                                    workGroupCalendar.WorkGroupID, transaction);

                    // The history check uses the new calendar's start date. On success only
                    // IsSucceeded and Value are set, and ErrorType keeps its default.
                    if (UserUtil.CanUpdateHistory(workGroupCalendar.StartDate.Value))
                    {
                        transaction.Commit();
                        result.Value = calendarID.ToString();
                        result.IsSucceeded = true;
                        UserUtil.InvalidWorkGroupProcess(workGroupCalendar.WorkGroupID, workGroupCalendar.StartDate.Value);
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.OutRangeHistoryActiton;
                        transaction.Rollback();
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("AddWorkGroupCalendar :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // On failure the insert, the end-date update and the audit entry are rolled
                    // back. The ErrorInsert entry is written with no record ID.
                    Utility.SetResultByException(result, Entity.WorkGroupCalendar, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorInsert, Entity.WorkGroupCalendar);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            // This exit runs only if the early release was never reached. That happens when the
            // open failed, when the connection was not open, or when an exception occurred before
            // the writes finished.
            if (calendarAsyncLock)
            {
                Monitor.Exit(WorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// تقویم مجموعه کاری را ویرایش میکند
        /// </summary>
        /// <param name="workGroupCalendar">تقویم مجموعه کاری</param>
        /// <param name="oldStartDate">تاریخ شروع قبل از ویرایش</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result EditWorkGroupCalendar(WorkGroupCalendar workGroupCalendar, DateTime oldStartDate, int actorID)
        {
            bool calendarAsyncLock = false;
            Result result = new Result();
            WorkGroupCalendarTableAdapter workGroupCalendarTableAdapter = new WorkGroupCalendarTableAdapter();
            SqlConnection connection = workGroupCalendarTableAdapter.Connection;
            Monitor.Enter(WorkGroupAsync);
            calendarAsyncLock = true;
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("EditWorkGroupCalendar :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroupCalendar, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    workGroupCalendarTableAdapter.Transaction = transaction;
                    // The old start date is converted to the Shamsi calendar to find which Shamsi
                    // year the edit affects.
                    ShamsiDate minDate = ShamsiDate.FromGregorian(oldStartDate);
                    // These are the first and last day of that Shamsi year. The last day is day 30
                    // of month 12 in a leap year and day 29 otherwise, following
                    // firstDayShamsiYear.IsLeap.
                    ShamsiDate firstDayShamsiYear = new ShamsiDate(1, 1, minDate.Year);
                    ShamsiDate endDayShamsiYear = new ShamsiDate(firstDayShamsiYear.IsLeap ? (byte)30 : (byte)29,
                                                                  12, firstDayShamsiYear.Year);
                    //take out the past year that the old startdate is in that year(for example take out 1388 if the startdate is in 1388)
                    List<WorkGroupDataSet.WorkGroupCalendarRow> list = workGroupCalendarTableAdapter.GetWorkGroupCalendarsInYear(
                                                                        workGroupCalendar.WorkGroupID, endDayShamsiYear.ToDateTime().AddDays(1),
                                                                        firstDayShamsiYear.ToDateTime()).ToList();

                    // The row whose StartDate equals oldStartDate is taken out of the list. A null
                    // result means no row in that year had that start date.
                    WorkGroupDataSet.WorkGroupCalendarRow currentCalendarRow = list.RemoveBy(n => n.StartDate == oldStartDate).
                                                                               FirstOrDefault();
                    if (currentCalendarRow != null)
                    {
                        // The matched row is changed in memory to the new calendar and start date,
                        // put back into the list, and the list is re-sorted by start date. The new
                        // start date can therefore move this row before or after its neighbours.
                        currentCalendarRow.CalendarID = workGroupCalendar.CalendarID;
                        currentCalendarRow.StartDate = workGroupCalendar.StartDate.Value;
                        list.Insert(0, currentCalendarRow);
                        list = list.OrderBy(n => n.StartDate).ToList();
                        // If any row in the year is open-ended, the last row stays open-ended
                        // (null). Otherwise it ends at the latest EndDate among the rows. Max
                        // reads EndDate only when no row is DBNull, so the typed accessor cannot
                        // throw here.
                        DateTime? maxDate = list.Any(n => n.IsEndDateNull()) ? (DateTime?)null : list.Max(n => n.EndDate);
                        // Every row in the year is rewritten so it ends where the next one starts,
                        // and the last row takes maxDate. For example, rows starting on day 10 and
                        // day 100 of the year, with the second ending at E, where the second is
                        // moved to day 150, become [day 10 – day 150] and [day 150 – E].
                        for (int i = 0; i < list.Count; i++)
                        {
                            WorkGroupDataSet.WorkGroupCalendarRow row = list[i];
                            if (i == list.Count - 1)
                            {
                                workGroupCalendarTableAdapter.UpdateWorkGroupCalendar(row.CalendarID, row.StartDate, maxDate, row.WorkGroupCalendarID);
                            }
                            else
                            {
                                workGroupCalendarTableAdapter.UpdateWorkGroupCalendar(row.CalendarID, row.StartDate, list[i + 1].StartDate, row.WorkGroupCalendarID);
                            }
                        }
                        // The lock is released after the rows are rewritten, and the flag is
                        // cleared for the finally block.
                        Monitor.Exit(WorkGroupAsync);
                        calendarAsyncLock = false;
                        LogClass.AddLog(actorID,
                                        LogAction.Update,
                                        Entity.WorkGroupCalendar,
                                        workGroupCalendar.WorkGroupID, transaction);
                        // The history check and the invalidation both use the first day of the
                        // affected Shamsi year, not the new start date, which matches the
                        // whole-year span the loop rewrote.
                        if (UserUtil.CanUpdateHistory(firstDayShamsiYear.ToDateTime()))
                        {
                            transaction.Commit();
                            result.IsSucceeded = true;
                            UserUtil.InvalidWorkGroupProcess(workGroupCalendar.WorkGroupID, firstDayShamsiYear.ToDateTime());
                        }
                        else
                        {
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.OutRangeHistoryActiton;
                            transaction.Rollback();
                        }
                    }
                    else
                    {
                        // No row matched the old start date, so nothing was written. The Result
                        // reports UserModified, and the lock is released in the outer finally
                        // block.
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.UserModified;
                    }


                }

                catch (Exception exception)
                {
                    Logger.AddLog("EditWorkGroupCalendar :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // The Result is filled from the exception after the rollback. If logError is
                    // set, the audit entry below uses LogAction.Update with no record ID.
                    Utility.SetResultByException(result, Entity.WorkGroupCalendar, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.Update, Entity.WorkGroupCalendar);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            if (calendarAsyncLock)
            {
                Monitor.Exit(WorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// تقویم مجموعه کاری را حذف میکند
        /// </summary>
        /// <param name="workGroupCalendar">تقویم مجموعه کاری</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result RemoveWorkGroupCalendar(WorkGroupCalendar workGroupCalendar, int actorID)
        {
            Result result = new Result();
            WorkGroupCalendarTableAdapter workGroupCalendarTableAdapter = new WorkGroupCalendarTableAdapter();
            SqlConnection connection = workGroupCalendarTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("RemoveWorkGroupCalendar :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                // This method takes no lock object and starts a transaction with the connection's
                // default isolation level.
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    workGroupCalendarTableAdapter.Transaction = transaction;

                    // The earliest calendar start date of the work group is read before the
                    // delete, so the comparison below still counts the row being deleted.
                    DateTime? minDate = workGroupCalendarTableAdapter.GetMinimumWorkGroupCalendarStartDate(workGroupCalendar.WorkGroupID);
                    // Exactly one row must be deleted, matched by calendar, work group and start
                    // date. Any other count rolls back and reports UserModified.
                    if (workGroupCalendarTableAdapter.DeleteWorkGroupCalendar(workGroupCalendar.CalendarID, workGroupCalendar.WorkGroupID, workGroupCalendar.StartDate.Value) == 1)
                    {

                        // When the deleted row was the earliest and had an end date, the row
                        // starting at that end date has its start moved back to the deleted row's
                        // start. For example, deleting [Jan 1 – Apr 1] moves the row starting Apr
                        // 1 to start on Jan 1, so the history still begins on Jan 1. In every
                        // other case, the deleted row's end date, which may be null, and its start
                        // date go to UpdateWorkGroupCalendarEndDateWithoutCalendar.
                        if (minDate.Value == workGroupCalendar.StartDate && workGroupCalendar.EndDate != null)
                        {
                            workGroupCalendarTableAdapter.UpdateWorkGroupCalendarStartDate(workGroupCalendar.StartDate.Value, workGroupCalendar.WorkGroupID, workGroupCalendar.EndDate.Value);
                        }

                        else
                        {
                            workGroupCalendarTableAdapter.UpdateWorkGroupCalendarEndDateWithoutCalendar(
                                workGroupCalendar.EndDate, workGroupCalendar.StartDate,
                                workGroupCalendar.WorkGroupID);
                        }
                        LogClass.AddLog(actorID,
                                        LogAction.Delete,
                                        Entity.WorkGroupCalendar,
                                        workGroupCalendar.WorkGroupID, transaction);
                        // The history check uses the deleted row's start date. When it fails, the
                        // delete, the start or end update and the audit entry are all rolled back.
                        if (UserUtil.CanUpdateHistory(workGroupCalendar.StartDate.Value))
                        {
                            result.IsSucceeded = true;
                            transaction.Commit();
                            UserUtil.InvalidWorkGroupProcess(workGroupCalendar.WorkGroupID, workGroupCalendar.StartDate.Value);
                        }
                        else
                        {
                            result.IsSucceeded = false;
                            result.ErrorType = ErrorType.OutRangeHistoryActiton;
                            transaction.Rollback();
                        }
                    }
                    else
                    {
                        transaction.Rollback();
                        result.ErrorType = ErrorType.UserModified;
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("RemoveWorkGroupCalendar :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    Utility.SetResultByException(result, Entity.WorkGroupCalendar, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorDelete, Entity.WorkGroupCalendar, workGroupCalendar.WorkGroupID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            return result;
        }

        /// <summary>
        /// مجموعه کاری را حذف میکند
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result RemoveWorkGroup(int workGroupID, int actorID)
        {
            Result result = new Result();
            WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
            SqlConnection connection = workGroupTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("RemoveWorkGroup :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    workGroupTableAdapter.Transaction = transaction;
                    // The work group can be deleted only when the user-role count is null or 0.
                    // Otherwise nothing is written and the Result reports
                    // NotManipulatableWorkGroup.
                    int? countUser = workGroupTableAdapter.GetWorkGroupUserRoleCount(workGroupID);
                    if (countUser == null || countUser == 0)
                    {
                        // The work-group delete must affect exactly one row. Only then are the
                        // group's announcement targets deleted and DeleteUnusedAnnouncements run,
                        // all in the same transaction. Zero affected rows rolls back and reports
                        // UserModified.
                        if (workGroupTableAdapter.DeleteWorkGroup(workGroupID) == 1)
                        {
                            workGroupTableAdapter.DeleteAnnouncementTarget(workGroupID);
                            workGroupTableAdapter.DeleteUnusedAnnouncements();
                            LogClass.AddLog(actorID,
                                            LogAction.Delete,
                                            Entity.WorkGroup,
                                            workGroupID, transaction);
                            // This method makes no history check and no invalidation call, and it
                            // commits as soon as the audit entry is written.
                            result.IsSucceeded = true;
                            transaction.Commit();
                        }
                        else
                        {
                            transaction.Rollback();
                            result.ErrorType = ErrorType.UserModified;
                        }
                    }
                    else
                    {
                        result.ErrorType = ErrorType.NotManipulatableWorkGroup;
                        result.IsSucceeded = false;
                    }

                }

                catch
                (Exception exception)
                {
                    Logger.AddLog("RemoveWorkGroup :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // On failure the deletes are rolled back, and if logError is set an
                    // ErrorDelete entry is written with the work-group ID.
                    Utility.SetResultByException(result, Entity.WorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorDelete, Entity.WorkGroup, workGroupID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            return result;
        }

        /// <summary>
        /// وضعیت فعال/غیر فعال مجموعه کاری را به روز رسانی میکند
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <param name="status">فعال/غیر فعال</param>
        /// <param name="actorID">کاربر فعال</param>
        /// <returns>نتیجه پروسس</returns>
        public static Result UpdateWorkGroupStatus(int workGroupID, bool status, int actorID)
        {
            Result result = new Result();
            WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
            SqlConnection connection = workGroupTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("UpdateWorkGroupStatus :", exception, LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    workGroupTableAdapter.Transaction = transaction;
                    // Exactly one row must change. An update that affects none rolls back and
                    // reports UserModified.
                    if (workGroupTableAdapter.UpdateWorkGroupStatus(status, workGroupID) == 1)
                    {

                        LogClass.AddLog(actorID,
                                                        LogAction.Update,
                                                        Entity.WorkGroup,
                                                        workGroupID, transaction);
                        result.IsSucceeded = true;
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                        result.ErrorType = ErrorType.UserModified;
                    }
                }

                catch
                (Exception exception)
                {
                    Logger.AddLog("UpdateWorkGroupStatus :", exception, LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // On failure the status change is rolled back, and if logError is set an
                    // ErrorUpdate entry is written with the work-group ID.
                    Utility.SetResultByException(result, Entity.WorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorUpdate, Entity.WorkGroup, workGroupID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            return result;
        }

        /// <summary>
        /// مجموعه کاری را اضافه میکند
        /// </summary>
        /// <param name="workGroup">اطلاعات مجموعه کاری</param>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result AddWorkGroup(WorkGroup workGroup, int actorID)
        {
            // The work-group limit is checked before any lock or connection is taken. A null
            // answer returns NanException, true returns MaxWorkGroup, and only false continues.
            var mayChange = UserUtil.WorkGroupLimitationReached();
            if (!mayChange.HasValue)
            {
                return new Result { ErrorType = ErrorType.NanException, IsSucceeded = false };
            }
            if (mayChange.Value)
            {
                return new Result { ErrorType = ErrorType.MaxWorkGroup, IsSucceeded = false };
            }
            bool calendarAsyncLock = false;
            var result = new Result();
            WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
            SqlConnection connection = workGroupTableAdapter.Connection;
            // The lock is taken before the connection opens and is held through the duplicate
            // check and every insert. Another AddWorkGroup or EditWorkGroup in this process
            // therefore cannot pass its own duplicate check in between.
            Monitor.Enter(WorkGroupAsync);
            calendarAsyncLock = true;
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("AddWorkGroup :", exception, LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.WorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    int currentWorkGroupProfile;
                    WorkGroupProfileTableAdapter workGroupProfileTableAdapter = new WorkGroupProfileTableAdapter();
                    WorkGroupProfileDetailTableAdapter profileDetailTableAdapter = new WorkGroupProfileDetailTableAdapter();
                    // Chained assignments give all four adapters this one connection and
                    // transaction, so the work group, its calendar, its profile and the details
                    // commit or roll back together.
                    profileDetailTableAdapter.Connection = workGroupProfileTableAdapter.Connection = connection;
                    WorkGroupCalendarTableAdapter workGroupCalendarTableAdapter = new WorkGroupCalendarTableAdapter();
                    workGroupCalendarTableAdapter.Connection = connection;
                    workGroupCalendarTableAdapter.Transaction =
                        profileDetailTableAdapter.Transaction =
                        workGroupProfileTableAdapter.Transaction = workGroupTableAdapter.Transaction = transaction;
                    // Names are checked for duplicates within the organization. The null third
                    // argument excludes no work group, because the new one has no ID yet. A count
                    // above 0 writes nothing and returns DuplicateWorkGroup.
                    if (workGroupTableAdapter.GetWorkGroupDuplicate(workGroup.WorkGroupName, workGroup.OrganizationID, null).Value > 0)
                    {
                        result.ErrorType = ErrorType.DuplicateWorkGroup;
                    }
                    else
                    {
                        // The calendar's year is read through a new CalendarTableAdapter that is
                        // not bound to this connection or transaction. CalendarID.Value must be
                        // set, and the returned year must not be null.
                        int calendarYear = new CalendarTableAdapter().GetCalendarYear(workGroup.CalendarID.Value).Value;
                        DateTime calendarStartDateTime;
                        GetCalendarStartDate(calendarYear, out calendarStartDateTime);
                        // The first profile always starts at the application start date, whatever
                        // start date was chosen for the calendar.
                        DateTime profileStartDate = TimeSettings.Instance.ApplicationStartDate.Value;
                        // The value returned by InsertWorkGroup is used as the work-group ID for
                        // the calendar insert, the profile insert, the audit entry and
                        // Result.Value.
                        currentWorkGroupProfile = Convert.ToInt32(workGroupTableAdapter.InsertWorkGroup(
                                                                                              workGroup.WorkGroupName,
                                                                                              workGroup.Description,
                                                                                              true,
                                                                                              workGroup.OrganizationID,
                                                                                              workGroup.ShiftTypeID));
                        // The first calendar is inserted with a null end date, so it stays
                        // open-ended until a later calendar closes it.
                        workGroupCalendarTableAdapter.InsertWorkGroupCalendar(
                                                        workGroup.CalendarID.Value,
                                                        currentWorkGroupProfile,
                                                        calendarStartDateTime,
                                                        null);
                        int profileID =
                                Convert.ToInt32(workGroupProfileTableAdapter.InsertWorkGroupProfile(
                                                             profileStartDate,
                                                             currentWorkGroupProfile));
                        foreach (LawData law in workGroup.Profile.Laws)
                        {
                            profileDetailTableAdapter.InsertProfileDetail(law.LawID, law.CurrentValue, profileID);
                        }

                        // The lock is released once all rows are inserted, before the audit entry
                        // and the commit.
                        Monitor.Exit(WorkGroupAsync);
                        calendarAsyncLock = false;
                        LogClass.AddLog(actorID, LogAction.Insert, Entity.WorkGroup, currentWorkGroupProfile, transaction);
                        transaction.Commit();
                        // Result.Value joins the new ID, the profile start and the calendar start
                        // with semicolons, for example "42;2021/03/21;2021/03/21". No culture is
                        // passed, so "/" becomes the current culture's date separator and the
                        // year, month and day follow the current culture's calendar.
                        result.Value = currentWorkGroupProfile + ";" + profileStartDate.ToString("yyyy/MM/dd") + ";" + calendarStartDateTime.ToString("yyyy/MM/dd");
                        result.IsSucceeded = true;
                    }
                }

                catch
              (Exception exception)
                {
                    Logger.AddLog("AddWorkGroup :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    Utility.SetResultByException(result, Entity.WorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorInsert, Entity.WorkGroup);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            if (calendarAsyncLock)
            {
                Monitor.Exit(WorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// اطلاعات مجموعه کاری را ویرایش میکند
        /// </summary>
        /// <param name="workGroup">اطلاعات مجموعه کاری</param>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result EditWorkGroup(WorkGroup workGroup, int actorID)
        {
            bool calendarAsyncLock = false;
            Result result = new Result();
            WorkGroupTableAdapter workGroupTableAdapter = new WorkGroupTableAdapter();
            SqlConnection connection = workGroupTableAdapter.Connection;
            // Unlike AddWorkGroup, this method takes the lock only after the connection is open
            // and the transaction has begun.
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("EditWorkGroup :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.AccessGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    WorkGroupProfileTableAdapter workGroupProfileTableAdapter = new WorkGroupProfileTableAdapter();
                    WorkGroupProfileDetailTableAdapter profileDetailTableAdapter = new WorkGroupProfileDetailTableAdapter();
                    WorkGroupCalendarTableAdapter workGroupCalendarTableAdapter = new WorkGroupCalendarTableAdapter();
                    workGroupCalendarTableAdapter.Connection =
                        profileDetailTableAdapter.Connection = workGroupProfileTableAdapter.Connection = connection;
                    workGroupCalendarTableAdapter.Transaction = profileDetailTableAdapter.Transaction =
                                                                workGroupProfileTableAdapter.Transaction =
                                                                workGroupTableAdapter.Transaction = transaction;
                    // The lock is held across the duplicate check and the update, the same span
                    // AddWorkGroup covers, so two add or edit calls in this process cannot both
                    // pass the name check for the same name.
                    Monitor.Enter(WorkGroupAsync);
                    calendarAsyncLock = true;
                    // The work group's own ID is passed as the exclusion, so saving a work group
                    // under its current name does not count as a duplicate.
                    if (workGroupTableAdapter.GetWorkGroupDuplicate(workGroup.WorkGroupName, workGroup.OrganizationID, workGroup.WorkGroupID).Value > 0)
                    {
                        // Both branches release the lock and clear the flag. The duplicate branch
                        // then leaves the transaction uncommitted.
                        Monitor.Exit(WorkGroupAsync);
                        calendarAsyncLock = false;
                        result.ErrorType = ErrorType.DuplicateWorkGroup;
                    }
                    else
                    {
                        // Only the work-group row is updated here. Calendars and profiles are
                        // edited through their own methods.
                        workGroupTableAdapter.UpdateWorkGroup(
                                                                workGroup.WorkGroupName,
                                                                workGroup.Description,
                                                                workGroup.OrganizationID,
                                                                workGroup.ShiftTypeID,
                                                                workGroup.WorkGroupID);
                        Monitor.Exit(WorkGroupAsync);
                        calendarAsyncLock = false;
                        LogClass.AddLog(actorID,
                                        LogAction.Update,
                                        Entity.WorkGroup,
                                        workGroup.WorkGroupID, transaction);
                        result.IsSucceeded = true;
                        // No history check or invalidation is done, and the commit follows the
                        // audit entry directly.
                        transaction.Commit();
                    }
                }

                catch
             (Exception exception)
                {
                    Logger.AddLog("EditWorkGroup :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    Utility.SetResultByException(result, Entity.WorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID,
                                                               LogAction.ErrorUpdate,
                                                               Entity.WorkGroup,
                                                               workGroup.WorkGroupID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            if (calendarAsyncLock)
            {
                Monitor.Exit(WorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// پروفایل یک مجموعه کاری را به تاریخ مشخصی را میدهد
        /// </summary>
        /// <param name="workGroupID">شماره مجموعه کاری</param>
        /// <param name="date">تاریخ </param>
        /// <returns>پروفایل</returns>
        public static LawProfile GetWorkGroupProfile(int workGroupID, DateTime? date)
        {
            try
            {
                // A null date means today.
                DateTime mDate = date.HasValue ? date.Value : DateTime.Today;
                // The first row the query returns for this work group and date is taken as the
                // profile. When there is none, the method returns ProfileID -2 without setting
                // Laws, which callers can tell apart from the -1 error sentinel.
                WorkGroupDataSet.WorkGroupProfileRow workGroupProfileRow = new WorkGroupProfileTableAdapter().GetLastWorkGroupProfileByDate(workGroupID, mDate).FirstOrDefault();
                if (workGroupProfileRow == null)
                {
                    return new LawProfile { ProfileID = -2 };
                }
                else
                {
                    // The law values are looked up by work group and date, not by the profile ID
                    // found above. Both results come from the same work-group ID and date.
                    WorkGroupDataSet.WorkGroupProfileDetailDataTable workGroupProfileDetailDataTable = new WorkGroupProfileDetailTableAdapter().GetWorkGroupProfileDetailsByStartDate(workGroupID, mDate);
                    return new LawProfile
                    {
                        Laws = workGroupProfileDetailDataTable.Select(n => new LawData
                        {
                            StartDate = n.StartDate,
                            LawID = n.LawID,
                            CurrentValue = n.Value
                        }).ToList(),
                        ProfileID = workGroupProfileRow.WorkGroupProfileID,
                        StartDate = workGroupProfileRow.StartDate
                    };
                }
            }
            catch (Exception exception)
            {
                Logger.AddLog("GetWorkGroupProfile :", exception,LoggingLevel.Weak);
                // The error result has ProfileID -1 and an empty Laws list, unlike the -2 "no
                // profile" result, which leaves Laws unset.
                LawProfile value = new LawProfile();
                value.Laws = new List<LawData>();
                value.ProfileID = -1;
                return value;
            }

        }

        /// <summary>
        /// تعداد کاربران هر مجموعه را میدهد
        /// </summary>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>فهرست تعداد کاربران مجموعه</returns>
        public static List<WorkGroupUserCount> GetWorkGroupUserCount(int actorID)
        {
            var result = new List<WorkGroupUserCount>();
            try
            {
                var actorRoleId = UserUtil.GetRoleIDByUserID(actorID, null);
                WorkGroupUserCountTableAdapter workGroupTableAdapter = new WorkGroupUserCountTableAdapter();
                WorkGroupDataSet.WorkGroupUserCountDataTable WorkGroupUserCountResult = null;
                // This uses the same role dispatch as GetAuthorizedWorkGroups. Roles 2 to 4 pass
                // the actor's ID, role 5 is unfiltered, and any other role gets an empty table.
                switch (actorRoleId)
                {
                    case 2:
                        {
                            WorkGroupUserCountResult = workGroupTableAdapter.GetWorkGroupUserCountByRoleID2(actorID, DateTime.Today);
                            break;
                        }
                    case 3:
                        {
                            WorkGroupUserCountResult = workGroupTableAdapter.GetWorkGroupUserCountByRoleID3(actorID, DateTime.Today);
                            break;
                        }
                    case 4:
                        {
                            WorkGroupUserCountResult = workGroupTableAdapter.GetWorkGroupUserCountByRoleID4(actorID, DateTime.Today);
                            break;
                        }
                    case 5:
                        {
                            WorkGroupUserCountResult = workGroupTableAdapter.GetWorkGroupUserCount(DateTime.Today);
                            break;
                        }
                    default:
                        {
                            WorkGroupUserCountResult = new WorkGroupDataSet.WorkGroupUserCountDataTable();
                            break;
                        }
                }
                // A DBNull user count becomes 0. The list is capped with
                // UserUtil.GetWorkGroupCount over the row count, the same cap used for the
                // work-group lists.
                result.AddRange(WorkGroupUserCountResult.Select(n => new WorkGroupUserCount()
                {
                    UserCount = n.IsUserCountNull() ? 0 : n.UserCount,
                    WorkGroupID = n.WorkGroupID
                }).Take(UserUtil.GetWorkGroupCount(WorkGroupUserCountResult.Count)));
            }
            catch (Exception exception)
            {
                Logger.AddLog("GetWorkGroupUserCount :", exception,LoggingLevel.Weak);
                result.Add(new WorkGroupUserCount()
                {
                    WorkGroupID = -1
                });
            }
            return result;
        }

        /// <summary>
        /// فهرست مجاز مجموعه های کاری جایگزین در مرخصی ها را میدهد
        /// </summary>
        /// <param name="userID">شماره کاربر</param>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>فهرست مجاز مجموعه های کاری جایگزین</returns>
        public static List<UserTemporaryWorkGroup> GetUserTemporaryWorkGroups(int userID, int actorID)
        {
            try
            {
                var actorRoleId = UserUtil.GetRoleIDByUserID(actorID, null);
                // The table starts out empty, so the default branch, for a role outside 2 to 5,
                // returns an empty list and not the error sentinel.
                WorkGroupDataSet.UserTemporaryWorkGroupDataTable userTemporaryWorkGroupResult = new WorkGroupDataSet.UserTemporaryWorkGroupDataTable();
                switch (actorRoleId)
                {
                    case 2:
                        {
                            userTemporaryWorkGroupResult = new UserTemporaryWorkGroupTableAdapter().GetUserWorkGroupTemporaryByRoleID2(actorID, userID);
                            break;
                        }
                    case 3:
                        {
                            userTemporaryWorkGroupResult = new UserTemporaryWorkGroupTableAdapter().GetUserWorkGroupTemporaryByRoleID3(actorID, userID);
                            break;
                        }
                    case 4:
                        {
                            userTemporaryWorkGroupResult = new UserTemporaryWorkGroupTableAdapter().GetUserWorkGroupTemporaryByRoleID4(actorID, userID);
                            break;
                        }
                    case 5:
                        {
                            // The role-5 query takes only the target user's ID, while the role 2
                            // to 4 queries also take the actor's ID.
                            userTemporaryWorkGroupResult = new UserTemporaryWorkGroupTableAdapter().GetUserWorkGroupTemporaryByRoleID5(userID);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // EndDate is the ExpireDate when one is set and the row's EndDate otherwise. For
                // example, an end on the 30th with an expiry on the 15th reports the 15th. The
                // row's TemporaryGroupID becomes UserTemporaryWorkGroupID, and the list is capped
                // like the other role-filtered readers.
                return userTemporaryWorkGroupResult.Select(n => new UserTemporaryWorkGroup
                {
                    EndDate = n.IsExpireDateNull() ? n.EndDate : n.ExpireDate,
                    StartDate = n.StartDate,
                    UserTemporaryWorkGroupID = n.TemporaryGroupID,
                    WorkGroupID = n.WorkGroupID,
                    UserID = n.UserID
                }).Take(UserUtil.GetWorkGroupCount(userTemporaryWorkGroupResult.Count)).ToList();
            }
            catch (Exception exception)
            {
                Logger.AddLog("GetUserTemporaryWorkGroups :", exception,LoggingLevel.Weak);
                var lst = new List<UserTemporaryWorkGroup>();
                // The error result is a one-item list with UserTemporaryWorkGroupID -1.
                lst.Add(new UserTemporaryWorkGroup() { UserTemporaryWorkGroupID = -1 });
                return lst;
            }
        }

        /// <summary>
        /// مجموعه کاری مجاز جایگزین در مرخصی را اضافه میکند
        /// </summary>
        /// <param name="temporary">اطلاعات مجموعه کاری مجاز جایگزین در مرخصی</param>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>نتیجه پروسس</returns>
        public static Result AddUserTemporaryWorkGroup(UserTemporaryWorkGroup temporary, int actorID)
        {
            // The flag is true while this thread holds UserTemporaryWorkGroupAsync, and the outer
            // finally exits the monitor only in that case.
            bool lockSuccess = false;
            Result result = new Result();
            UserTemporaryWorkGroupTableAdapter userTemporaryWorkGroupTableAdapter = new UserTemporaryWorkGroupTableAdapter();
            SqlConnection connection = userTemporaryWorkGroupTableAdapter.Connection;
            Monitor.Enter(UserTemporaryWorkGroupAsync);
            lockSuccess = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("AddUserTemporaryWorkGroup :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.UserTemporaryWorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    userTemporaryWorkGroupTableAdapter.Transaction = transaction;
                    // The insert's returned object becomes the new record's ID. That ID is used
                    // for the audit entry and returned in Result.Value after the commit.
                    int insertID =
                        Convert.ToInt32(userTemporaryWorkGroupTableAdapter.InsertUserTemporaryWorkGroup(
                            temporary.UserID,
                            temporary.WorkGroupID,
                            temporary.StartDate,
                            temporary.EndDate));
                    // The lock is released right after the insert, before the audit entry and the
                    // commit, and the flag is cleared so the finally block does not exit again.
                    Monitor.Exit(UserTemporaryWorkGroupAsync);
                    lockSuccess = false;
                    LogClass.AddLog(actorID,
                                    LogAction.Insert,
                                    Entity.UserTemporaryWorkGroup,
                                    insertID, transaction);
                    transaction.Commit();
                    result.Value = insertID.ToString();
                    result.IsSucceeded = true;
                }

                catch
             (Exception exception)
                {
                    Logger.AddLog("AddUserTemporaryWorkGroup :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    Utility.SetResultByException(result, Entity.UserTemporaryWorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorInsert, Entity.UserTemporaryWorkGroup);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            if (lockSuccess)
            {
                Monitor.Exit(UserTemporaryWorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// مجموعه کاری مجاز جایگزین در مرخصی را حذف میکند
        /// </summary>
        /// <param name="temporaryID">شماره مجموعه کاری جایگزین در مرخصی</param>
        /// <param name="actorID">شماره کاربر فعال</param>
        /// <returns>نتیجه پروسه</returns>
        public static Result RemoveUserTemporaryWorkGrou(int temporaryID, int actorID)
        {
            bool lockSuccess = false;
            Result result = new Result();
            UserTemporaryWorkGroupTableAdapter userTemporaryWorkGroupTableAdapter = new UserTemporaryWorkGroupTableAdapter();
            SqlConnection connection = userTemporaryWorkGroupTableAdapter.Connection;
            Monitor.Enter(UserTemporaryWorkGroupAsync);
            lockSuccess = true;
            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                Logger.AddLog("RemoveUserTemporaryWorkGrou :", exception,LoggingLevel.Weak);
                Utility.SetResultByException(result, Entity.UserTemporaryWorkGroup, exception);
            }
            if (connection.State == System.Data.ConnectionState.Open)
            {
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    userTemporaryWorkGroupTableAdapter.Transaction = transaction;
                    // Exactly one row must be affected. Otherwise the transaction rolls back, the
                    // Result reports UserModified, and the lock is released by the outer finally.
                    if (userTemporaryWorkGroupTableAdapter.DeleteUserTemporaryWorkGroupExpireDate(temporaryID) == 1)
                    {
                        Monitor.Exit(UserTemporaryWorkGroupAsync);
                        lockSuccess = false;
                        LogClass.AddLog(actorID,
                                        LogAction.Delete,
                                        Entity.UserTemporaryWorkGroup,
                                        temporaryID, transaction);
                        result.IsSucceeded = true;
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                        result.ErrorType = ErrorType.UserModified;
                    }
                }

                catch (Exception exception)
                {
                    Logger.AddLog("RemoveUserTemporaryWorkGrou :", exception,LoggingLevel.Weak);
                    transaction.Rollback();
                    bool logError = false;
                    // On failure the change is rolled back, and if logError is set an ErrorDelete
                    // entry is written with temporaryID.
                    Utility.SetResultByException(result, Entity.UserTemporaryWorkGroup, exception, out logError);

                    if (logError)
                    {
                        LogClass.AddLog(actorID, LogAction.ErrorDelete, Entity.UserTemporaryWorkGroup, temporaryID);
                    }
                }
                finally
                {
                    connection.Close();
                }

            }
            }
            finally
            {
            if (lockSuccess)
            {
                Monitor.Exit(UserTemporaryWorkGroupAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// فهرست مجموعه های کاری سازمان را میدهد
        /// </summary>
        /// <param name="organizationID">شماره سازمان</param>
        /// <returns>فهرست مجموعه های کاری</returns>
        public static List<WorkGroupNameID> GetWorkGroupInfo(byte organizationID)
        {
            WorkGroupInfoTableAdapter workGroupInfoTableAdapter = new WorkGroupInfoTableAdapter();
            List<WorkGroupNameID> resultList = new List<WorkGroupNameID>();
            try
            {
                // The organization's work groups are mapped to ID and name only, with no role
                // filter and no UserUtil.GetWorkGroupCount cap.
                resultList.AddRange(workGroupInfoTableAdapter.GetOrganizationWorkGroups(organizationID).Select(n => new WorkGroupNameID()
                {
                    WorkGroupID = n.WorkGroupID,
                    WorkGroupName = n.WorkGroupName
                }));
            }
            catch (Exception exception)
            {
                // The error result is a one-item list with WorkGroupID -1 and name "Nan".
                Logger.AddLog("GetWorkGroupProfileLawValues :", exception,LoggingLevel.Weak);
                resultList.Add(new WorkGroupNameID
                {
                    WorkGroupID = -1,
                    WorkGroupName = "Nan"
                });
            }
            return resultList;
        }

        /// <summary>
        /// تاریخ شروع سال جدید را میدهد
        /// </summary>
        /// <param name="calendarYear">سال</param>
        /// <param name="dateTime">تاریخ شروع تقویم</param>
        private static void GetCalendarStartDate(int calendarYear, out DateTime dateTime)
        {
            // The years are compared in the Shamsi calendar. Both today's year and the calendar's
            // year are Shamsi years, and ApplicationStartDate must have a value.
            ushort currentYear = ShamsiDate.Today.Year;
            DateTime applicationStart = TimeSettings.Instance.ApplicationStartDate.Value;
            // If the calendar's year is later than the current year, the start is day 1 of month 1
            // of the year after the current one, not of the calendar's own year. For example,
            // current year 1400 and calendar year 1402 give day 1 of month 1 of 1401.
            if (currentYear < calendarYear)
            {
                dateTime = new ShamsiDate(1, 1, (ushort)(currentYear + 1)).ToDateTime();
            }
            else if (currentYear == calendarYear)
            {
                // For the current year, the start is day 1 of the year when the application
                // started in an earlier year. Otherwise it is the application start date itself,
                // so the calendar never begins before the application start.
                if (ShamsiDate.FromGregorian(applicationStart).Year < currentYear)
                {
                    dateTime = new ShamsiDate(1, 1, currentYear).ToDateTime();
                }
                else
                {
                    dateTime = applicationStart;
                }
            }
            else
            {
                // For a past calendar year, the start is the later of the application start and
                // day 1 of that year. For example, calendar year 1398 with an application start
                // partway through 1399 gives the application start date. An application start in
                // 1397 gives day 1 of month 1 of 1398.
                ShamsiDate selectCalendarYeatStart = new ShamsiDate(1, 1, (ushort)calendarYear);
                if (ShamsiDate.FromGregorian(applicationStart) > selectCalendarYeatStart)
                {
                    dateTime = applicationStart;
                }
                else
                {
                    dateTime = selectCalendarYeatStart.ToDateTime();
                }
            }
        }
    }
}
