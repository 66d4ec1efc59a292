/*
 * Reads, creates, edits and deletes calendars and their per-day holiday rows through typed table
 * adapters. Failures come back as sentinel IDs or as Result objects instead of exceptions. Listing
 * picks a query by the caller's role value and caps each year's rows with
 * UserUtil.GetCalendarCount. Add and Edit hold the shared static lock CalendarAsync for the
 * duplicate-name check and the calendar row write, then release it before writing day rows in the
 * same SQL transaction. Edit finds the earliest date where the day rows changed; that date
 * decides, through UserUtil.CanUpdateHistory, whether the transaction commits.
 */
using Solmevel.Localization;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using Minolin.Time.WorkGroup.CalendarDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace Minolin.Time.WorkGroup
{
    /// <summary>
    /// Handles Calendar Operations
    /// </summary>
    public static class CalendarClass
    {
        /// <summary>
        /// sync Calendar Manage Async
        /// </summary>
        private static volatile object CalendarAsync = new object();

        /// <summary>
        /// Get Authorized Calendars
        /// </summary>
        /// <param name="actorID">Requested User</param>
        public static List<CalendarInfo> GetAuthorizedCalendars(int actorID)
        {
            // If an exception occurs, this list keeps any calendars already added and then
            // receives a marker entry, so callers must check for CalendarID -1 among the results.
            List<CalendarInfo> Calendars = new List<CalendarInfo>();
            try
            {
                // The role value picks the query: roles 2 and 3 share one adapter query, role 4
                // has its own, and role 5 reads every calendar.
                byte? userRole = UserUtil.GetRoleIDByUserID(actorID, null);
                CalendarDataSet.CalendarDataTable dt = null;
                switch (userRole)
                {
                    case 2:
                    case 3:
                        dt = new CalendarTableAdapter().GetAuthorizedCalendar(actorID);
                        break;
                    case 4:
                        dt = new CalendarTableAdapter().GetAuthorizedCalendarByRoleID4(actorID);
                        break;
                    case 5:
                        dt = new CalendarTableAdapter().GetCalendars();
                        break;
                    default:
                        // Any other role, including a null role, gets an empty table, so the
                        // method returns an empty list rather than an error marker.
                        dt = new CalendarDataSet.CalendarDataTable();
                        break;
                }
                // Rows are grouped by Year and each group is cut to the count GetCalendarCount
                // returns for that group's size and year. For example, a year with 5 rows and a
                // returned limit of 3 keeps the first 3 rows in table order.
                foreach (IGrouping<int, CalendarDataSet.CalendarRow> group in dt.GroupBy(n => n.Year))
                {
                    // A null Count column becomes 0 workgroups.
                    Calendars.AddRange(group.Select(n => new CalendarInfo
                    {
                        CalendarID = n.CalendarID,
                        CalendarName = n.CalendarName,
                        CalendarYear = n.Year,
                        OrganizationID = n.OrganizationID,
                        WorkgroupCount = n.IsCountNull() ? 0 : n.Count
                    }).Take(UserUtil.GetCalendarCount(group.Count(), group.Key)));
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetAuthorizedCalendars :", ex);
                // The -1 marker is appended after any partial results, so it is not necessarily
                // the only entry.
                Calendars.Add(new CalendarInfo
                {
                    CalendarID = -1
                });
            }
            return Calendars;
        }

        /// <summary>
        /// Get Calendar By ID
        /// </summary>
        /// <param name="calendarID">Calendar ID</param>
        /// <param name="actorID">Requested User ID</param>
        public static Calendar GetCalendar(int calendarID, int actorID)
        {
            Calendar Calendar;
            CalendarDataSet.CalendarDataTable dt = null;
            try
            {
                // This read only tests whether the calendar exists; the row is read again below to
                // build the result.
                dt = new CalendarTableAdapter().GetCalendarByCalendarID(calendarID);
                if (dt.Count > 0)
                {
                    // First() takes the first matching row. The day list comes from a separate
                    // query, with HolidayTypeID widened to byte? to fit CalendarDay.
                    Calendar = new CalendarTableAdapter().GetCalendarByCalendarID(calendarID).Select(n => new Calendar
                    {
                        CalendarID = n.CalendarID,
                        CalendarName = n.CalendarName,
                        CalendarYear = n.Year,
                        OrganizationID = n.OrganizationID,
                        Weekends = n.Weekends,
                        WorkgroupCount = n.IsCountNull() ? 0 : n.Count,
                        CalendarDays = new CalendarDayTableAdapter().GetCalendarDaysByCalendarID(calendarID).Select(m => new CalendarDay
                        {
                            HolidayTypeID = (byte?)m.HolidayTypeID,
                            Date = m.Date
                        }).ToList()
                    }).First();
                }
                else
                {
                    // CalendarID -2 signals that no row matched, distinct from -1, which signals
                    // an exception.
                    Calendar = new Calendar
                    {
                        CalendarID = -2
                    };
                }
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetCalendar :", ex);
                Calendar = new Calendar
                {
                    CalendarID = -1
                };
            }
            return Calendar;
        }

        /// <summary>
        /// Add Calendar
        /// </summary>
        /// <param name="calendar">Calendar Object</param>
        /// <param name="actorID">Requested User ID</param>
        public static Result AddCalendar(Calendar calendar, int actorID)
        {
            // These pre-checks run outside any lock, connection or try block. A null answer maps
            // to ErrorType.OutOfMemoryException as written, true means the year's limit is
            // reached, and otherwise the year is checked next.
            bool? isFullCalendarInYear = UserUtil.CalendarLimitationReached(calendar.CalendarYear);
            if (!isFullCalendarInYear.HasValue)
            {
                return new Result
                {
                    IsSucceeded = false,
                    ErrorType = ErrorType.OutOfMemoryException
                };
            }
            else if (isFullCalendarInYear.Value)
            {
                return new Result
                {
                    IsSucceeded = false,
                    ErrorType = ErrorType.CannotInsertCalendar
                };
            }
            else if (calendar.CalendarYear < ShamsiDate.FromGregorian(TimeSettings.Instance.ApplicationStartDate.Value).Year)
            {
                return new Result
                {
                    IsSucceeded = false,
                    ErrorType = ErrorType.CannotInsertCalendarStartedDate
                };
            }
            // isLocked records whether this thread still owns CalendarAsync, because the lock is
            // released early after the calendar row insert and the finally block must not release
            // it twice.
            bool isLocked = false;
            Result res = new Result();
            CalendarTableAdapter calendarAdapter = new CalendarTableAdapter();
            SqlConnection myConnection = calendarAdapter.Connection;
            // The lock is taken before the try, so the finally block only runs once the monitor is
            // actually owned.
            Monitor.Enter(CalendarAsync);
            isLocked = true;
            try
            {
            try
            {
                // If opening fails, the error is written into res, the State test below is false,
                // and res returns with IsSucceeded left at its default.
                myConnection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddCalendar :", ex);
                Utility.SetResultByException(res, Entity.WorkGroup, ex);
            }
            if (myConnection.State == ConnectionState.Open)
            {
                // Every adapter command in this method is given this transaction, because ADO.NET
                // requires commands on a connection with a pending local transaction to be
                // enlisted in it.
                SqlTransaction myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    calendarAdapter.Transaction = myTransaction;
                    // Passing null for the ID means no calendar is excluded from the duplicate
                    // search. The lifted comparison dup > 0 is false for null, so a null result
                    // counts as no duplicate.
                    int? dup = calendarAdapter.GetCalendarDuplicate(calendar.CalendarName, null, calendar.OrganizationID, calendar.CalendarYear);
                    int calendarID;
                    if (dup > 0)
                    {
                        // On a duplicate only ErrorType is set. Nothing is committed, and the
                        // pending transaction is discarded when the connection closes in the
                        // finally block.
                        res.ErrorType = ErrorType.WorkGroupNameRepinative;
                    }
                    else
                    {
                        // InsertCalendar's scalar result is converted to the new calendar's ID,
                        // which keys the day rows below.
                        calendarID = Convert.ToInt32(calendarAdapter.InsertCalendar(
                        calendar.CalendarName,
                        calendar.CalendarYear,
                        calendar.Weekends,
                        calendar.OrganizationID));
                        // The lock is released once the calendar row exists. The day rows are
                        // still written in the same transaction, so they commit or roll back
                        // together with the calendar row.
                        Monitor.Exit(CalendarAsync);
                        isLocked = false;
                        CalendarDayTableAdapter calendardayAdapter = new CalendarDayTableAdapter() { Connection = myConnection, Transaction = myTransaction };
                        foreach (CalendarDay calendarday in calendar.CalendarDays)
                        {
                            // Any day whose insert reports no affected rows throws, and a null
                            // HolidayTypeID throws on .Value. Both go to the catch and roll back
                            // the calendar row as well.
                            if (!(calendardayAdapter.InsertCalendarDay(calendarID,
                            calendarday.HolidayTypeID.Value,
                            calendarday.Date) > 0))
                            {
                                throw new Exception();
                            }
                        }
                        // The audit entry is written inside the transaction, so it exists only if
                        // the calendar commits.
                        LogClass.AddLog(actorID, LogAction.AddCalendar, Entity.WorkGroup, calendarID, myTransaction);
                        myTransaction.Commit();
                        res.IsSucceeded = true;
                        res.ErrorType = ErrorType.SuccessfulInsert;
                        // The new ID is returned to the caller as a string in Value.
                        res.Value = calendarID.ToString();
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddCalendar :", ex);
                    myTransaction.Rollback();
                    bool sqlexception = false;
                    // When the helper reports an SQL exception, an invalid-add entry is logged
                    // without the transaction, so it survives the rollback.
                    Utility.SetResultByException(res, Entity.WorkGroup, ex, out sqlexception);
                    if (sqlexception)
                    {
                        LogClass.AddLog(actorID, LogAction.AddInvalidCalendar, Entity.WorkGroup, null);
                    }
                }
                finally
                {
                    // Close runs on every path after a successful open, including the duplicate
                    // path, which never commits.
                    myConnection.Close();
                }
            }
            }
            finally
            {
            // The lock is released here only if the early release was not reached, for example on
            // a duplicate, a failed open or an exception thrown before it.
            if (isLocked)
            {
                Monitor.Exit(CalendarAsync);
            }
            }
            return res;
        }

        /// <summary>
        /// Edit Calendar
        /// </summary>
        /// <param name="calendar">Calendar Object</param>
        /// <param name="actorID">Requested User ID</param>
        public static Result EditCalendar(Calendar calendar, int actorID)
        {
            Result res = new Result();
            CalendarTableAdapter calendarAdapter = new CalendarTableAdapter();
            SqlConnection myConnection = calendarAdapter.Connection;
            // isLocked starts true because Enter on the next line always runs before the try
            // block.
            bool isLocked = true;
            Monitor.Enter(CalendarAsync);
            try
            {
            try
            {
                myConnection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditCalendar :", ex);
                Utility.SetResultByException(res, Entity.WorkGroup, ex);
            }
            if (myConnection.State == ConnectionState.Open)
            {
                SqlTransaction myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                calendarAdapter.Transaction = myTransaction;
                try
                {
                    // The calendar's own ID is passed so that its existing row is not counted as a
                    // duplicate of itself.
                    int? dup = calendarAdapter.GetCalendarDuplicate(calendar.CalendarName, calendar.CalendarID, calendar.OrganizationID, calendar.CalendarYear);
                    if (dup > 0)
                    {
                        res.ErrorType = ErrorType.WorkGroupNameRepinative;
                    }
                    else
                    {
                        int result = calendarAdapter.UpdateCalendar(calendar.CalendarName,
                    calendar.CalendarYear,
                    calendar.Weekends,
                    calendar.OrganizationID,
                    calendar.CalendarID);
                        Monitor.Exit(CalendarAsync);
                        isLocked = false;
                        CalendarDayTableAdapter calendarDayAdapter = new CalendarDayTableAdapter() { Connection = myConnection, Transaction = myTransaction };
                        // The existing day rows, sorted by date, are captured before deletion so
                        // the old and new sets can be compared after the replacement.
                        List<CalendarDay> currentRows = calendarDayAdapter.GetCalendarDaysByCalendarID(calendar.CalendarID).OrderBy(m => m.Date).Select(n => new CalendarDay
                        {
                            HolidayTypeID = (byte?)n.HolidayTypeID,
                            Date = n.Date
                        }).ToList();

                        // Day rows are replaced wholesale: all rows for the calendar are deleted
                        // and the supplied ones inserted, all inside the transaction.
                        result = calendarDayAdapter.DeleteCalendarDay(calendar.CalendarID);
                        foreach (CalendarDay calendarday in calendar.CalendarDays)
                        {
                            calendarDayAdapter.InsertCalendarDay(calendar.CalendarID,
                                calendarday.HolidayTypeID.Value,
                                calendarday.Date);
                        }
                        // minDate ends as the earliest date where the old and new day sets differ,
                        // or stays null if they are identical.
                        DateTime? minDate = null;
                        // Both sequences are walked in date order, side by side, like a merge.
                        using (var newRowEnum = calendar.CalendarDays.Where(n => n.HolidayTypeID != null).OrderBy(m => m.Date).GetEnumerator())
                        using (var currentRowEnum = currentRows.GetEnumerator())
                        {
                            bool hasNew = newRowEnum.MoveNext();
                            bool hasCurrent = currentRowEnum.MoveNext();
                            // Worked example: old {1st type 1, 5th type 2} and new {1st type 1,
                            // 5th type 3}. The first pair matches and both advance; the second
                            // pair differs in type on equal dates, so minDate becomes the 5th. If
                            // new only adds a 9th after all old rows match, the old side runs out
                            // first and minDate becomes the 9th.
                            while (true)
                            {
                                if (!hasNew)
                                {
                                    if (hasCurrent)
                                    {
                                        minDate = currentRowEnum.Current.Date;
                                    }
                                    break;
                                }
                                else if (!hasCurrent)
                                {
                                    minDate = newRowEnum.Current.Date;
                                    break;
                                }
                                else
                                {
                                    // A pair matches only when both the date and the holiday type
                                    // are equal; then both sides advance.
                                    if (newRowEnum.Current.Date == currentRowEnum.Current.Date && newRowEnum.Current.HolidayTypeID == currentRowEnum.Current.HolidayTypeID)
                                    {
                                        hasNew = newRowEnum.MoveNext();
                                        hasCurrent = currentRowEnum.MoveNext();
                                    }
                                    else
                                    {
                                        // On the first mismatch, the earlier of the two current
                                        // dates is the first point of divergence, since everything
                                        // before it matched.
                                        if (newRowEnum.Current.Date > currentRowEnum.Current.Date)
                                        {
                                            minDate = currentRowEnum.Current.Date;
                                        }
                                        else
                                        {
                                            minDate = newRowEnum.Current.Date;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        // The edit log is written in the transaction before the history decision,
                        // so a refusal rolls it back too.
                        LogClass.AddLog(actorID, LogAction.EditCalendar, Entity.WorkGroup, calendar.CalendarID, myTransaction);
                        if (minDate != null)
                        {
                            // CanUpdateHistory decides whether changes reaching back to minDate
                            // are allowed. A refusal rolls back the calendar update, the day
                            // replacement and the log entry together.
                            if (UserUtil.CanUpdateHistory((DateTime)minDate))
                            {
                                myTransaction.Commit();
                                res.IsSucceeded = true;
                                res.ErrorType = ErrorType.SuccessfulUpdate;
                                // InvalidCalendarProcess is called with the earliest changed date
                                // only after a successful commit.
                                UserUtil.InvalidCalendarProcess((DateTime)minDate);
                            }
                            else
                            {
                                res.IsSucceeded = false;
                                res.ErrorType = ErrorType.UpdateCalendarRefused;
                                myTransaction.Rollback();
                            }
                        }
                        else
                        {
                            // Identical day sets need no history check, so name, year, weekend and
                            // organization changes commit directly.
                            myTransaction.Commit();
                            res.IsSucceeded = true;
                            res.ErrorType = ErrorType.SuccessfulUpdate;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditCalendar :", ex);
                    myTransaction.Rollback();
                    bool sqlexception = false;
                    Utility.SetResultByException(res, Entity.WorkGroup, ex, out sqlexception);
                    if (sqlexception)
                    {
                        LogClass.AddLog(actorID, LogAction.EditInvalidCalendar, Entity.WorkGroup, calendar.CalendarID);
                    }
                }
                finally
                {
                    myConnection.Close();
                }
            }
            }
            finally
            {
            // The lock is released here when the early release after UpdateCalendar was not
            // reached, for example on a duplicate, a failed open or an earlier exception.
            if (isLocked)
            {
                Monitor.Exit(CalendarAsync);
            }
            }
            return res;
        }

        /// <summary>
        /// Remove Calendar
        /// </summary>
        /// <param name="calendarID">Calendar ID</param>
        /// <param name="actorID">Requested User ID</param>
        public static Result RemoveCalendar(int calendarID, int actorID)
        {
            // Removal takes no lock and runs as a single delete plus audit log in one transaction.
            Result res = new Result();
            CalendarTableAdapter calendarAdapter = new CalendarTableAdapter();
            SqlConnection myConnection = calendarAdapter.Connection;
            try
            {
                myConnection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveCalendar :", ex);
                Utility.SetResultByException(res, Entity.WorkGroup, ex);
            }
            if (myConnection.State == ConnectionState.Open)
            {
                SqlTransaction myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                calendarAdapter.Transaction = myTransaction;
                try
                {
                    int result = calendarAdapter.DeleteCalendar(calendarID);
                    // The delete log shares the transaction, so it is rolled back if the commit
                    // does not happen.
                    LogClass.AddLog(actorID, LogAction.DeleteCalendar, Entity.WorkGroup, calendarID, myTransaction);
                    myTransaction.Commit();
                    res.IsSucceeded = true;
                    res.ErrorType = ErrorType.SuccessfulDelete;
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveCalendar :", ex);
                    myTransaction.Rollback();
                    bool sqlexception = false;
                    Utility.SetResultByException(res, Entity.WorkGroup, ex, out sqlexception);
                    if (sqlexception)
                    {
                        // The invalid-delete entry is logged without the transaction, so it
                        // persists after the rollback.
                        LogClass.AddLog(actorID, LogAction.DeleteInvalidCalendar, Entity.WorkGroup, calendarID);
                    }

                }
                finally
                {
                    myConnection.Close();
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Holds Calendar Information
    /// </summary>
    public class CalendarInfo
    {
        /// <summary>
        /// Gets or Sets Calendar ID
        /// </summary>
        public int CalendarID { get; set; }

        /// <summary>
        /// Gets or Sets Calendar Name
        /// </summary>
        public string CalendarName { get; set; }

        /// <summary>
        /// Gets or Sets Calendar Year
        /// </summary>
        public int CalendarYear { get; set; }

        /// <summary>
        /// Gets or Sets Assigned Workgroups on Calendar
        /// </summary>
        public int WorkgroupCount { get; set; }

        /// <summary>
        /// Gets or Sets organization in which calendar is created
        /// 0 : Is Common Calendar
        /// </summary>
        public byte OrganizationID { get; set; }
    }

    /// <summary>
    /// Holds Calendar Information
    /// </summary>
    public class Calendar : CalendarInfo
    {
        /// <summary>
        /// Gets or Sets Calendar Weekends
        /// </summary>
        public byte Weekends { get; set; }

        /// <summary>
        /// Gets or Sets Calendar Days
        /// </summary>
        public List<CalendarDay> CalendarDays { get; set; }
    }
    /// <summary>
    /// Holds Calendar Day Information
    /// </summary>
    public class CalendarDay
    {
        /// <summary>
        /// Gets or Sets Calendar Holiday Type
        /// </summary>
        public byte? HolidayTypeID { get; set; }

        /// <summary>
        /// Gets or Sets Calendar Day
        /// </summary>
        public DateTime Date { get; set; }
    }
}
