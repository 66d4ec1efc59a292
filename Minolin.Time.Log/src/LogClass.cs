/*
 * Writes user activity records to a log table, and reads or deletes them, through typed table
 * adapters. The AddLog overloads all lead to the six-argument version, which does the insert.
 * AddExceptionLog stores a stack trace as the log data, and one overload returns a failure instead
 * of throwing it. RemoveLog and GetLogs report database failures through a Result value or a
 * marker entry rather than an exception.
 */
using Minolin.Time.Framework;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Minolin.Time.Log
{
    public static class LogClass
    {
        public static void AddExceptionLog(int userID, LogAction action, Exception ee)
        {
            // The stack trace is passed as logData, so no lookup is made, and the write runs
            // outside any transaction.
            AddLog(userID, action, Minolin.Time.Framework.Entity.Exception, null, ee.StackTrace, null);
        }
        /// <summary>
        /// Returns the caught exception instead of throwing it; null means the insert went through.
        /// </summary>
        public static Exception AddLog(int userID, LogAction action, Minolin.Time.Framework.Entity? entity, int? objectID)
        {
            try
            {
                // The null argument binds to the transaction parameter, so this calls the
                // five-parameter overload with no transaction.
                AddLog(userID, action, entity, objectID, null);
            }
            catch(Exception ee)
            {
                return ee;
            }
            
            return null;
        }
        public static void AddLog(int userID, LogAction action, Minolin.Time.Framework.Entity? entity, int? objectID = null, SqlTransaction tr = null)
        {
            AddLog(userID, action, entity, objectID, null, tr);

        }
        public static void AddLog(int userID, LogAction action, Minolin.Time.Framework.Entity? entity, int? objectID, string logData, SqlTransaction transaction)
        {
            // A user ID of int.MinValue or int.MaxValue writes no record at all.
            if (userID == int.MinValue || userID == int.MaxValue)
                return;
            Minolin.Time.Log.LogDataSetTableAdapters.LogTableAdapter adapter = new Minolin.Time.Log.LogDataSetTableAdapters.LogTableAdapter();
            // Using the caller's connection and transaction makes the insert commit or roll back
            // together with the caller's work.
            if (transaction != null)
            {
                adapter.Connection = transaction.Connection;
                adapter.Transaction = transaction;
            }
            if(logData==null)
                logData = GetLogData(objectID, entity, adapter.Connection);
            // A null entity is stored as a null entity ID, because the byte cast keeps the value
            // nullable.
            adapter.Insert(userID, DateTime.Now, (byte)action, (byte?)entity, objectID, logData);
        }

        public static Result RemoveLog(int? userID, byte? actionID, byte? entityID, DateTime fromDate, DateTime toDate)
        {
            var r = new Result();
            Minolin.Time.Log.LogDataSetTableAdapters.LogInfoTableAdapter adapter = new Minolin.Time.Log.LogDataSetTableAdapters.LogInfoTableAdapter();
            try
            {
                adapter.DeleteLogFiltered(userID, fromDate, toDate, actionID, entityID);
                // Any exception skips this line, so IsSucceeded stays unset and ErrorType becomes
                // Database.
                r.IsSucceeded = true;
            }
            catch
            {
                r.ErrorType = ErrorType.Database;
            }
            return r;

        }
        public static List<LogInfo> GetLogs(int? userID, byte? actionID, byte? entityID, DateTime? fromDate, DateTime? toDate)
        {
            var res = new List<LogInfo>();
            LogDataSet.LogInfoDataTable data;
            try
            {
                data = new LogDataSetTableAdapters.LogInfoTableAdapter().GetFilteredLogInfo(userID, fromDate, toDate, actionID, entityID);
                // Only IDs and the date are copied from each row; FirstName, LastName and LogData
                // stay unset.
                res.AddRange(data.Select(n => new LogInfo() { LogID = n.UserLogID, ActionID = n.ActionID, Date = n.LogDate, EntityID = n.IsEntityIDNull() ? null : (byte?)n.EntityID, ObjectID = n.IsObjectIDNull() ? null : (int?)n.ObjectID, UserID = n.UserID }));
            }
            catch
            {
                // A failed query returns a one-item list with LogID -1, which callers can tell
                // apart from an empty result.
                res.Add(new LogInfo { LogID = -1 });
            }

            return res;
        }

        private static string GetLogData(int? objectID, Minolin.Time.Framework.Entity? entity, SqlConnection connection)
        {
            return null;
        }
    }

    public class LogInfo
    {
        public int LogID { get; set; }
        public byte? ActionID { get; set; }
        public int UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime Date { get; set; }
        public byte? EntityID { get; set; }
        public int? ObjectID { get; set; }
        public string LogData { get; set; }
    }
}
