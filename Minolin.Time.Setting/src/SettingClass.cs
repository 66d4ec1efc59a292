/*
 * Reads, updates and resets rows of the settings table through typed table adapters, and moves
 * stored attendance data forward when the application start date is advanced. The update and reset
 * methods either open their own connection and transaction or join a transaction the caller passes
 * in; when they join one, they leave commit, rollback and closing to the caller. Before
 * MaxPersonelCodeLength changes, ValidatePersonelCodeLength resizes existing personnel codes
 * inside that same transaction, so a later failure rolls the codes back too. Outcomes are returned
 * in a Result instead of being thrown, and audit entries go through LogClass.
 */
using Minolin.Time.Framework;
using Minolin.Time.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using static Minolin.Time.Framework.Result;
using Minolin.Time.Setting.SettingDataSetTableAdapters;

namespace Minolin.Time.Setting
{
    public static class SettingClass
    {
        /// <summary>
        /// Returns every setting as a name-to-value map. If ApplicationStartDate has no value, it
        /// is first filled with today, and ProcessApplicationStartDate depends on this when it
        /// reads that option with .Value. Any failure while loading returns an empty dictionary
        /// instead of an exception, including a duplicate SettingName that makes ToDictionary
        /// throw.
        /// </summary>
        public static Dictionary<string, string> GetSettings()
        {
            if (TimeSettings.Instance.ApplicationStartDate == null)
            {
                Logger.AddLog("Application start date is null", Solmevel.LoggingLevel.Info);
                // Goes through the TimeSettings setter, which stores the date as text in its fixed
                // invariant format.
                TimeSettings.Instance.ApplicationStartDate = DateTime.Today;
            }

            Dictionary<string, string> result = null;

            try
            {
                SettingDataSet.SettingDataTable settingData = new SettingTableAdapter().GetSettings();

                result = settingData.ToDictionary(n => n.SettingName, m => m.SettingValue);
            }
            catch
            {
                result = new Dictionary<string, string>();
            }
            return result;
        }
        /// <summary>
        /// حساب تعداد روز جاری شدن شیفت
        /// </summary>
        /// <param name="length">طول شیفت</param>
        /// <param name="startTime">زمان شروع شیفت</param>
        /// <returns>طول ان شیفت</returns>
        public static int GetShiftLength(int startTime, int length)
        {
            // Turns a shift, given in minutes with 1440 per day, into the number of days its cycle
            // spans. The end minute startTime + length is rounded down to a day boundary when its
            // time of day is not after startTime, and up otherwise, then divided by 1440. Example:
            // start 480 and length 600 end at 1080; the remainder 1080 is after 480, so it rounds
            // up to 1440 and gives 1. Start 1320 and length 480 end at 1800; the remainder 360 is
            // not after 1320, so it rounds down to 1440 and also gives 1.
            length = startTime + length;
            int reminder;
            reminder = length % 1440;

            // A remainder equal to startTime means the shift ends at its own start time of day,
            // which is a whole number of days: start 0 and length 1440 give 1440, then 1.
            if (reminder <= startTime)
            {
                length -= reminder;
            }
            else if (reminder > startTime)
            {
                length += 1440 - reminder;
            }

            return length / 1440;
        }

        /// <summary>
        /// Rebases stored calendars, employment history, work-group profiles and shifts to a later
        /// application start date inside the caller's transaction tr, and neither commits nor rolls
        /// back. When date is not after the stored start date truncated to midnight, nothing is
        /// changed. The stored ApplicationStartDate must hold a value.
        /// </summary>
        public static void ProcessApplicationStartDate(DateTime date, SqlTransaction tr)
        {
            Logger.AddLog("Application start date is change to " + date.ToString(), Solmevel.LoggingLevel.Info);
            var lastStartDate = TimeSettings.Instance.ApplicationStartDate.Value.Date;
            if (date > lastStartDate)
            {
                var persianDate = new PersianCalendar();
                QueriesTableAdapter adapter = new QueriesTableAdapter();
                var adapterUserQueryDataTabl = new DataTable1TableAdapter();
                WorkGroupShiftTableAdapter shiftAdapter = new WorkGroupShiftTableAdapter();
                UserShiftTableAdapter userShiftAdapter = new UserShiftTableAdapter();
                LastWorkGroupProfileTableAdapter lastWGPAdapter = new LastWorkGroupProfileTableAdapter();

                // All five adapters get the same connection and transaction, so every delete and
                // update below succeeds or rolls back together with the caller's work.
                adapter.Connection = tr.Connection;
                shiftAdapter.Connection = tr.Connection;
                userShiftAdapter.Connection = tr.Connection;
                lastWGPAdapter.Connection = tr.Connection;
                adapterUserQueryDataTabl.Connection = tr.Connection;

                adapter.Transaction = tr;
                shiftAdapter.Transaction = tr;
                userShiftAdapter.Transaction = tr;
                lastWGPAdapter.Transaction = tr;
                adapterUserQueryDataTabl.Transaction = tr;

                // The year comes from today in the Persian calendar, not from date. If no calendar
                // row exists for that year, one is inserted and InsertCalendar's return value is
                // used as its ID.
                var year = persianDate.GetYear(DateTime.Today);

                var calID = adapter.GetCalendarID(year);

                if (calID == null)
                {
                    calID = Convert.ToInt32(adapter.InsertCalendar(year.ToString(), persianDate.GetYear(DateTime.Today)));
                }

                // Earlier work-group calendar rows are deleted before the remaining ones are moved
                // to date under calID.
                adapter.DeleteWorkGroupsCalendarLessThanApplicationStartDate(date);

                adapter.UpdateWorkGroupCalendarStartDate(date, (int)calID);

                adapter.DeleteEmploymentHistoryLessThanApplicationStartDate(date);

                // Adds an employment-history record that runs from date to ten years after it.
                adapter.InsertEmploymentHistory(date, date.AddYears(10));

                adapter.UpdateEmploymentHistoryDate(date);

                // Each row pairs a work group with its last profile before date (LastBefore). The
                // group's earliest profile start is read first because both the user-data update
                // and the profile delete below need it, and .Value requires that it exists.
                var lastWGP = lastWGPAdapter.GetData(date);

                foreach (var item in lastWGP)
                {
                    var WGPMinStart = adapter.GetWorkGroupProfileMinStartDate(item.WorkGroupID);

                    var userWorkGroupInformation = adapterUserQueryDataTabl.GetData(item.WorkGroupID, item.LastBefore);

                    foreach (var item1 in userWorkGroupInformation)
                    {
                        // Each user row of that earlier profile passes its Value and LawID,
                        // together with the group and WGPMinStart, before the group's older
                        // profiles are deleted and its profile start is moved to date.
                        adapterUserQueryDataTabl.UpdateQuery(item1.Value, item1.LawID, item.WorkGroupID, WGPMinStart.Value);
                    }

                    adapter.DeleteWorkGroupProfileLessThanDate(date, item.WorkGroupID, WGPMinStart.Value);

                    adapter.UpdateWorkGroupProfileStartDate(date, item.WorkGroupID);
                }

                adapter.DeleteWorkGroupsShiftLessThanApplicationStartDate(date);

                var workGroupShifts = shiftAdapter.GetData(date);

                foreach (var item in workGroupShifts)
                {
                    // Rebases the rotation offset so each shift keeps its place in its cycle after
                    // its start moves to date. It adds the whole days elapsed (TotalDays truncated
                    // by the cast) to the old offset and takes the result modulo the cycle length
                    // in days. Example: a 3-day cycle that starts 10 days before date with offset
                    // 1 gets (10 + 1) % 3 = 2.
                    var calcLength = GetShiftLength(item.StartTime, item.Length);
                    int diffDays = (int)(date - item.StartDate).TotalDays;
                    int newOffsest = ((diffDays + item.Offset) % calcLength);
                    shiftAdapter.UpdateData(date, newOffsest, item.WorkGroupShiftID);
                }

                adapter.DeleteUsersShiftLessThanApplicationStartDate(date);

                adapter.UpdateUsersProfileLessThanApplicationStartDate(date);

                var usersShifts = userShiftAdapter.GetData(date);

                foreach (var item in usersShifts)
                {
                    // User shifts are rebased with the same arithmetic as the work-group shifts
                    // above.
                    var calcLength = GetShiftLength(item.StartTime, item.Length);
                    int diffDays = (int)(date - item.StartDate).TotalDays;
                    int newOffsest = ((diffDays + item.Offset) % calcLength);
                    userShiftAdapter.UpdateData(date, newOffsest, item.UserShiftID);
                }

                adapter.DeleteUsersWorkGroupsLessThanApplicationStartDate(date);

                adapter.UpdateUsersWorkGroupStartDate(date);

                // The daily, monthly and yearly tables are cleared only after all source rows have
                // been moved, and InvalidProcess runs last.
                adapter.DeleteDailyOccuredItems();

                adapter.DeleteUsersDailyInfos();

                adapter.DeleteUsersMonthlyInfos();

                adapter.DeleteUsersYearlyInfos();

                adapter.InvalidProcess();

            }
        }
        /// <summary>
        /// Sets one setting by name. Without tr, it opens the adapter's connection and begins a
        /// ReadCommitted transaction, then commits, rolls back and closes on its own. With tr, it
        /// joins that transaction and leaves ending it to the caller. If the open fails, the
        /// exception is recorded in the result and nothing else runs. A non-zero actorID adds an
        /// audit entry on success.
        /// </summary>
        public static Result UpdateSetting(string key, string value, int actorID = 0, SqlTransaction tr = null)
        {
            var result = new Result();
            var adapter = new SettingTableAdapter();
            var conn = adapter.Connection;

            // True means this method owns the transaction, so it alone commits, rolls back and
            // closes the connection.
            bool isTransactional = tr == null;

            try
            {
                if (tr == null)
                {
                    conn.Open();
                }
                else
                {
                    conn = tr.Connection;
                    adapter.Connection = conn;
                }
            }
            catch (Exception ex)
            {
                Logger.AddLog("Update Setting :", ex, Solmevel.LoggingLevel.Info);
                result.SetResultByException(Entity.Setting, ex);
            }

            // Only an open connection continues, so a joined transaction must already sit on an
            // open connection or the method returns a default result.
            if (conn.State == ConnectionState.Open)
            {
                if (tr == null)
                {
                    tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                try
                {
                    // The transaction is set before the length check because
                    // ValidatePersonelCodeLength reuses this adapter's connection and transaction
                    // to rewrite personnel codes. The check must also run before the row is
                    // updated, since it compares against the stored length. If value is not a
                    // number from 0 to 255, byte.Parse throws and the catch below handles it.
                    adapter.Transaction = tr;

                    // The personnel code length check runs only when key is MaxPersonelCodeLength.
                    // It uses the new value as the target length.
                    if (key != "MaxPersonelCodeLength" || ValidatePersonelCodeLength(adapter, byte.Parse(value)))
                    {
                        // Success requires exactly one changed row. Any other count, such as 0 for
                        // an unknown key, rolls back an owned transaction and reports
                        // NoEffectedItem.
                        if (adapter.UpdateSetting(value, key) == 1)
                        {
                            if (actorID != 0)
                            {
                                // Passing tr means the audit entry commits or rolls back together
                                // with the update.
                                LogClass.AddLog(actorID, LogAction.Update, Entity.Setting, tr: tr);
                            }

                            result.IsSucceeded = true;
                            if (isTransactional)
                            {
                                tr.Commit();
                            }
                        }
                        else
                        {
                            if (isTransactional)
                            {
                                tr.Rollback();
                            }
                            result.ErrorType = ErrorType.NoEffectedItem;
                        }
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.SettingMaxPersonelCodeLengthConstraint;
                        if (isTransactional)
                        {
                            tr.Rollback();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.AddLog("Update Setting :", ex, Solmevel.LoggingLevel.Info);

                    if (isTransactional)
                    {
                        tr.Rollback();
                    }

                    //بررسی فنی خطا جهت درج در جدول عملیات
                    if (actorID != 0)
                    {
                        bool isSetted = false;

                        // SetResultByException fills the result from the exception and reports
                        // through isSetted whether it did. A failure entry is logged only in that
                        // case, and without passing tr.
                        result.SetResultByException(Entity.Setting, ex, out isSetted);

                        if (isSetted)
                        {
                            LogClass.AddLog(actorID, LogAction.UpdateFailed, Entity.Setting);
                        }
                    }
                }
                finally
                {
                    // A caller's connection is left open for its further work.
                    if (isTransactional)
                    {
                        conn.Close();
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Writes a batch of settings in one transaction, owned or joined in the same way as
        /// UpdateSetting. values must contain MaxPersonelCodeLength; otherwise its indexer throws
        /// KeyNotFoundException, and the catch rolls back and records it. The row count of each
        /// update is not checked, and the audit entry is written whatever actorID is.
        /// </summary>
        public static Result UpdateSettings(Dictionary<string, string> values, int actorID, SqlTransaction tr = null)
        {
            var result = new Result();
            var adapter = new SettingTableAdapter();
            var conn = adapter.Connection;

            bool isTransactional = tr == null;

            try
            {
                if (tr == null)
                {
                    conn.Open();
                }
                else
                {
                    conn = tr.Connection;
                    adapter.Connection = conn;
                }
            }
            catch (Exception ex)
            {
                Logger.AddLog("Update Settings :", ex, Solmevel.LoggingLevel.Info);
                result.SetResultByException(Entity.Setting, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                if (tr == null)
                {
                    tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                try
                {
                    adapter.Transaction = tr;

                    // Personnel codes are resized before any row is written, so the validator
                    // still reads the old stored MaxPersonelCodeLength. Updating that row first
                    // would make the current and new lengths equal and skip the resize.
                    if (ValidatePersonelCodeLength(adapter, byte.Parse( values["MaxPersonelCodeLength"])))
                    {
                        foreach (var item in values)
                        {
                            adapter.UpdateSetting(item.Value, item.Key);
                        }

                        LogClass.AddLog(actorID, LogAction.Update, Entity.Setting, tr: tr);

                        result.IsSucceeded = true;
                        if (isTransactional)
                        {
                            tr.Commit();
                        }
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.SettingMaxPersonelCodeLengthConstraint;
                        if (isTransactional)
                        {
                            tr.Rollback();
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logger.AddLog("Update Settings :", ex, Solmevel.LoggingLevel.Info);

                    if (isTransactional)
                    {
                        tr.Rollback();
                    }

                    //بررسی فنی خطا جهت درج در جدول عملیات
                    bool isSetted = false;

                    result.SetResultByException(Entity.Setting, ex, out isSetted);

                    if (isSetted)
                    {
                        LogClass.AddLog(actorID, LogAction.UpdateFailed, Entity.Setting);
                    }

                }
                finally
                {
                    if (isTransactional)
                    {
                        conn.Close();
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Restores every setting to its default in its own transaction at the default isolation
        /// level. Personnel codes are first resized to the DefaultValue of the
        /// MaxPersonelCodeLength row. If that row does not exist, First throws, and the catch rolls
        /// back and records the error.
        /// </summary>
        public static Result ResetSettings(int actorID)
        {
            var result = new Result();
            var adapter = new SettingTableAdapter();
            var conn = adapter.Connection;
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Logger.AddLog("Reset Settings :", ex, Solmevel.LoggingLevel.Info);
                result.SetResultByException(Entity.Setting, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                SqlTransaction tr = conn.BeginTransaction();

                try
                {
                    adapter.Transaction = tr;
                    if (ValidatePersonelCodeLength(adapter, byte.Parse(adapter.GetSettingByName("MaxPersonelCodeLength").First().DefaultValue)))
                    {
                        // Runs after the validator, which compares against the stored value that
                        // this reset replaces.
                        adapter.ResetSettings();

                        LogClass.AddLog(actorID, LogAction.Update, Entity.Setting, tr: tr);

                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.SettingMaxPersonelCodeLengthConstraint;
                        tr.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    Logger.AddLog("Reset Settings :", ex, Solmevel.LoggingLevel.Info);

                    tr.Rollback();

                    //بررسی فنی خطا جهت درج در جدول عملیات
                    bool isSetted = false;

                    result.SetResultByException(Entity.Setting, ex, out isSetted);

                    if (isSetted)
                    {
                        LogClass.AddLog(actorID, LogAction.UpdateFailed, Entity.Setting);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return result;
        }
        /// <summary>
        /// Restores one setting to its default, and only the key MaxPersonelCodeLength triggers a
        /// resize of personnel codes. The reset's return value is not checked, so any key that does
        /// not throw is reported as a success.
        /// </summary>
        public static Result ResetSetting(string key, int actorID)
        {
            var result = new Result();
            var adapter = new SettingTableAdapter();
            var conn = adapter.Connection;
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Logger.AddLog("Reset Setting :", ex, Solmevel.LoggingLevel.Info);
                result.SetResultByException(Entity.Setting, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                SqlTransaction tr = conn.BeginTransaction();

                try
                {
                    adapter.Transaction = tr;
                    if (key != "MaxPersonelCodeLength" || ValidatePersonelCodeLength(adapter, byte.Parse(adapter.GetSettingByName("MaxPersonelCodeLength").First().DefaultValue)))
                    {
                        adapter.ResetSetting(key);

                        LogClass.AddLog(actorID, LogAction.Update, Entity.Setting, tr: tr);

                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        result.IsSucceeded = false;
                        result.ErrorType = ErrorType.SettingMaxPersonelCodeLengthConstraint;
                        tr.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    Logger.AddLog("Reset Setting :", ex, Solmevel.LoggingLevel.Info);

                    tr.Rollback();

                    //بررسی فنی خطا جهت درج در جدول عملیات

                    bool isSetted = false;

                    result.SetResultByException(Entity.Setting, ex, out isSetted);

                    if (isSetted)
                    {
                        LogClass.AddLog(actorID, LogAction.UpdateFailed, Entity.Setting);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Resizes existing personnel codes from the stored MaxPersonelCodeLength to length, using
        /// the adapter's connection and transaction, and returns whether the change is allowed. A
        /// longer length calls FillPersonelCodesByZero. A shorter one proceeds only after a zero
        /// count from GetCountNoneZeroStartedPersonelCode. An equal length changes nothing and
        /// returns true. Because it writes data, every caller runs it inside a transaction it can
        /// roll back.
        /// </summary>
        private static bool ValidatePersonelCodeLength(SettingTableAdapter adapter, byte length)
        {
            // If the row does not exist, First throws; if the text is not a byte, byte.Parse
            // throws. Either exception reaches the caller's catch.
            var currentLength = byte.Parse(adapter.GetSettingByName("MaxPersonelCodeLength").First().SettingValue);
            // This adapter shares the caller's connection and transaction.
            QueriesTableAdapter queriesAdapter = new QueriesTableAdapter();
            // Without the transaction, commands on a connection that has an open SqlTransaction
            // are rejected by SqlClient.
            queriesAdapter.Connection = adapter.Connection;
            queriesAdapter.Transaction = adapter.Transaction;
            var result = true;

            if (length > currentLength)
            {
                queriesAdapter.FillPersonelCodesByZero(length);
            }
            else if (length < currentLength)
            {
                // The argument is the number of characters being dropped: current 8 and new 6 pass
                // 2. A null count is treated as a refusal, the same as a non-zero count.
                int? count = queriesAdapter.GetCountNoneZeroStartedPersonelCode(currentLength - length);
                if (count != null && count == 0)
                {
                    // currentLength - (currentLength - length) equals length, so the target length
                    // is passed: 6 in the example above.
                    queriesAdapter.RemovePersonelCodeZero(currentLength - (currentLength - length));
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// چک کردن تاریخ سیستم
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns>در صورت برابر بودن تاریخ داده شده با تاریخ سیستم نال و در غیر این صورت تاریخ سیستم برمیگرداند</returns>
        public static DateTime? CheckSystemDate(DateTime datetime)
        {
            try
            {
                // Only the calendar day is compared, so any time of day today counts as a match.
                if (datetime.Date == DateTime.Today)
                    return null;
                return DateTime.Today;
            }
            catch
            {
                return DateTime.Today;
            }
        }
    }
}
