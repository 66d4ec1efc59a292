/*
 * Records user actions in the UserLog table and reads or deletes them through one shared filter.
 * LogTableAdapter writes one entry per call. LogInfoTableAdapter builds both its SELECT and its
 * DELETE from the same Filter text, so a given set of filter arguments names the same rows whether
 * they are listed or removed. Listed rows come back in a LogInfoDataTable, whose LogInfoRow reads
 * each column by name and offers null checks for EntityID and ObjectID.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Log
{
    public class LogDataSet : DataSet
    {
        public class LogInfoDataTable : TypedTable<LogInfoRow>
        {
            /// <summary>
            /// The base constructor takes the table name, then one name and type pair per column;
            /// these are the names LogInfoRow reads and the columns GetFilteredLogInfo selects, so
            /// a rename must change all three together.
            /// </summary>
            public LogInfoDataTable()
                : base("LogInfo", "UserLogID", typeof(int), "UserID", typeof(int), "LogDate", typeof(DateTime),
                      "ActionID", typeof(byte), "EntityID", typeof(byte), "ObjectID", typeof(int), "LogData", typeof(string))
            {
            }
        }

        public class LogInfoRow : TypedRow
        {
            public LogInfoRow(DataRowBuilder builder) : base(builder) { }
            public int UserLogID { get { return Get<int>("UserLogID"); } set { Set("UserLogID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public DateTime LogDate { get { return Get<DateTime>("LogDate"); } set { Set("LogDate", value); } }
            public byte ActionID { get { return Get<byte>("ActionID"); } set { Set("ActionID", value); } }
            public byte EntityID { get { return Get<byte>("EntityID"); } set { Set("EntityID", value); } }
            public int ObjectID { get { return Get<int>("ObjectID"); } set { Set("ObjectID", value); } }
            public bool IsEntityIDNull() { return IsNull("EntityID"); }
            public bool IsObjectIDNull() { return IsNull("ObjectID"); }
        }
    }
}

namespace Minolin.Time.Log.LogDataSetTableAdapters
{
    public class LogTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// entityID and objectID are the only nullable arguments, which matches the two columns
        /// LogInfoRow can report as null.
        /// </summary>
        public int Insert(int userID, DateTime logDate, byte actionID, byte? entityID, int? objectID, string logData)
        {
            return Execute("INSERT INTO UserLog (UserID, LogDate, ActionID, EntityID, ObjectID, LogData) VALUES (@UserID, @LogDate, @ActionID, @EntityID, @ObjectID, @LogData)",
                "@UserID", userID, "@LogDate", logDate, "@ActionID", actionID, "@EntityID", entityID, "@ObjectID", objectID, "@LogData", logData);
        }
    }

    public class LogInfoTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Each condition holds for every row when its parameter is NULL, so a null argument drops
        /// that condition, and the date bounds are inclusive. Example: userID 7 with every other
        /// argument null matches every entry of user 7; adding an actionID narrows that to the
        /// entries of user 7 with that action.
        /// </summary>
        private const string Filter = " WHERE (@UserID IS NULL OR UserID = @UserID) AND (@FromDate IS NULL OR LogDate >= @FromDate) AND (@ToDate IS NULL OR LogDate <= @ToDate)"
            + " AND (@ActionID IS NULL OR ActionID = @ActionID) AND (@EntityID IS NULL OR EntityID = @EntityID)";

        public LogDataSet.LogInfoDataTable GetFilteredLogInfo(int? userID, DateTime? fromDate, DateTime? toDate, byte? actionID, byte? entityID)
        {
            // Newest entries come first.
            return Fill(new LogDataSet.LogInfoDataTable(), "SELECT UserLogID, UserID, LogDate, ActionID, EntityID, ObjectID, LogData FROM UserLog" + Filter + " ORDER BY LogDate DESC",
                "@UserID", userID, "@FromDate", fromDate, "@ToDate", toDate, "@ActionID", actionID, "@EntityID", entityID);
        }

        /// <summary>
        /// Uses the same Filter as GetFilteredLogInfo, so the same arguments delete exactly the
        /// rows that call would list; with every argument null, every condition is true and the
        /// whole log is deleted.
        /// </summary>
        public int DeleteLogFiltered(int? userID, DateTime? fromDate, DateTime? toDate, byte? actionID, byte? entityID)
        {
            return Execute("DELETE FROM UserLog" + Filter, "@UserID", userID, "@FromDate", fromDate, "@ToDate", toDate, "@ActionID", actionID, "@EntityID", entityID);
        }
    }
}
