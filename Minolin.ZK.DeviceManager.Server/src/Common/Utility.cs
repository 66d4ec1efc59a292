/*
 * Writes attendance log records into three SQL Server table sets and converts device enums into
 * the codes those tables store. CheckTable creates the AttendanceLog table if it is absent, using
 * one command shared by all threads. The per-row commands are kept per thread and built lazily by
 * CheckCommands. Each Exists or Insert method calls it first, then rebinds the command to the
 * caller's connection and optional transaction, fills the parameters from the AttendanceLog and
 * executes it. Exists and Insert target AttendanceLog, TimeExists and TimeInsert target Traffic
 * and UserDailyInfo, and InOutExists and InOutInsert target tblInOutData; in each pair, a check
 * counts matching rows and an insert writes the row.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Minolin.ZK.DeviceManager.Server.Service;
using Solmevel;
using Minolin.Installer;

namespace Minolin.ZK.DeviceManager.Server.Common
{
    public static class Utility
    {
        /// <summary>
        /// One command instance shared by every thread; CheckTable swaps its Connection on each
        /// call.
        /// </summary>
        static SqlCommand CheckAndCreatePrivate;
        static Utility()
        {
            // The IF OBJECT_ID guard leaves an existing dbo.AttendanceLog untouched, so repeated
            // CheckTable calls only create the table once.
            CheckAndCreatePrivate = new SqlCommand(
@"IF OBJECT_ID(N'dbo.AttendanceLog', N'U') IS NULL
BEGIN
CREATE TABLE [dbo].[AttendanceLog]([ID] [int] IDENTITY(1,1) NOT NULL,[UserID] [bigint] NOT NULL,[DateTime] [datetime] NOT NULL,[DeviceID] [int] NOT NULL,[AttendanceType] [int] NOT NULL,[AuthenticationType] [int] NOT NULL,[InsertDateTime] [datetime] NOT NULL,CONSTRAINT [PK_AttendanceLog] PRIMARY KEY([ID] ASC))
END");
        }
        /// <summary>
        /// The connection must be open, as ExecuteNonQuery requires; no transaction is attached
        /// here.
        /// </summary>
        public static void CheckTable(SqlConnection connection)
        {
            CheckAndCreatePrivate.Connection = connection;
            CheckAndCreatePrivate.ExecuteNonQuery();
        }
        /// <summary>
        /// ThreadStatic gives each thread its own set of these commands, so parameter values set
        /// during one thread's call are not overwritten by another thread. Each field starts null
        /// on a new thread until CheckCommands fills it.
        /// </summary>
        [ThreadStatic]
        static SqlCommand CheckCommandPrivate;
        [ThreadStatic]
        static SqlCommand InsertCommandPrivate;
        [ThreadStatic]
        static SqlCommand TimeCheckCommandPrivate;
        [ThreadStatic]
        static SqlCommand TimeInsertCommandPrivate;
        [ThreadStatic]
        static SqlCommand TimeUpdateCommandPrivate;
        [ThreadStatic]
        static SqlCommand InOutCheckCommandPrivate;
        [ThreadStatic]
        static SqlCommand InOutInsertCommandPrivate;
        /// <summary>
        /// Builds all seven per-thread commands at once and tests only CheckCommandPrivate, so the
        /// other six are taken to exist whenever that one is non-null.
        /// </summary>
        private static void CheckCommands()
        {
            if (CheckCommandPrivate == null)
            {
                CheckCommandPrivate = new SqlCommand("SELECT COUNT(*) FROM dbo.AttendanceLog WHERE (UserID = @UserID) AND (DateTime = @DateTime) AND (DeviceID = @DeviceID)");
                CheckCommandPrivate.CommandType = CommandType.Text;
                CheckCommandPrivate.Parameters.Add("@UserID", SqlDbType.BigInt);
                CheckCommandPrivate.Parameters.Add("@DateTime", SqlDbType.DateTime);
                CheckCommandPrivate.Parameters.Add("@DeviceID", SqlDbType.Int);
                InsertCommandPrivate = new SqlCommand("INSERT INTO [dbo].[AttendanceLog] ([UserID],[DateTime],[DeviceID],[AttendanceType],[AuthenticationType],[InsertDateTime]) VALUES (@UserID,@DateTime,@DeviceID,@AttendanceType,@AuthenticationType,@InsertDateTime)");
                InsertCommandPrivate.CommandType = CommandType.Text;
                InsertCommandPrivate.Parameters.Add("@UserID", SqlDbType.BigInt);
                InsertCommandPrivate.Parameters.Add("@DateTime", SqlDbType.DateTime);
                InsertCommandPrivate.Parameters.Add("@DeviceID", SqlDbType.Int);
                InsertCommandPrivate.Parameters.Add("@AttendanceType", SqlDbType.Int);
                InsertCommandPrivate.Parameters.Add("@AuthenticationType", SqlDbType.Int);
                InsertCommandPrivate.Parameters.Add("@InsertDateTime", SqlDbType.DateTime);
                // The in-out table stores date and time as integers, produced by ConvertDate and
                // ConvertTime.
                InOutCheckCommandPrivate = new SqlCommand("SELECT COUNT(*) FROM dbo.[tblInOutData] WHERE (CardID = @InOutCard) AND (Date = @InOutDate) AND (Time = @InOutTime)");
                InOutCheckCommandPrivate.CommandType = CommandType.Text;
                InOutCheckCommandPrivate.Parameters.Add("@InOutCard", SqlDbType.BigInt);
                InOutCheckCommandPrivate.Parameters.Add("@InOutDate", SqlDbType.Int);
                InOutCheckCommandPrivate.Parameters.Add("@InOutTime", SqlDbType.Int);
                // ReadCounter is always written as 0.
                InOutInsertCommandPrivate = new SqlCommand("INSERT INTO [dbo].[tblInOutData] ([CardID],[Date],[Time],[InOutType],[ReaderType],[DeviceName],[ReadCounter]) VALUES (@InOutCard,@InOutDate,@InOutTime,@InOutType,@ReaderType,@DeviceName,0)");
                InOutInsertCommandPrivate.CommandType = CommandType.Text;
                InOutInsertCommandPrivate.Parameters.Add("@InOutCard", SqlDbType.BigInt);
                InOutInsertCommandPrivate.Parameters.Add("@InOutDate", SqlDbType.Int);
                InOutInsertCommandPrivate.Parameters.Add("@InOutTime", SqlDbType.Int);
                InOutInsertCommandPrivate.Parameters.Add("@InOutType", SqlDbType.TinyInt);
                InOutInsertCommandPrivate.Parameters.Add("@ReaderType", SqlDbType.TinyInt);
                InOutInsertCommandPrivate.Parameters.Add("@DeviceName", SqlDbType.NVarChar,50);

                // Counts Traffic rows for the user whose PersonelCode equals @UserID at the given
                // instant.
                TimeCheckCommandPrivate = new SqlCommand("SELECT COUNT(*) FROM dbo.Traffic INNER JOIN dbo.[User] ON dbo.Traffic.UserID = dbo.[User].UserID WHERE(dbo.[User].PersonelCode = @UserID) AND(dbo.Traffic.Date = @Date)");
                TimeCheckCommandPrivate.CommandType = CommandType.Text;
                TimeCheckCommandPrivate.Parameters.Add("@UserID", SqlDbType.BigInt);
                TimeCheckCommandPrivate.Parameters.Add("@Date", SqlDbType.DateTime);
                // Inserts one row per User row whose PersonelCode, cast to INT, equals @UserID,
                // and takes the internal UserID from that row. When no such user exists, nothing
                // is inserted and the result is 0.
                TimeInsertCommandPrivate = new SqlCommand("INSERT INTO Traffic ([UserID],[Date],[TrafficeTypeID],[Deleted]) SELECT [UserID],@Date,@TrafficeTypeID,0 from [User] WHERE CAST(PersonelCode AS INT)=@UserID");
                TimeInsertCommandPrivate.CommandType = CommandType.Text;
                TimeInsertCommandPrivate.Parameters.Add("@UserID", SqlDbType.BigInt);
                TimeInsertCommandPrivate.Parameters.Add("@Date", SqlDbType.DateTime);
                TimeInsertCommandPrivate.Parameters.Add("@TrafficeTypeID", SqlDbType.TinyInt);

                // Clears IsValid on that user's UserDailyInfo rows for the given date.
                TimeUpdateCommandPrivate = new SqlCommand("UPDATE UserDailyInfo SET IsValid=0 FROM UserDailyInfo INNER JOIN [User] ON UserDailyInfo.UserID=[User].UserID WHERE CAST([User].PersonelCode AS INT)=@UserID AND UserDailyInfo.[Date]=@Date");
                TimeUpdateCommandPrivate.CommandType = CommandType.Text;
                TimeUpdateCommandPrivate.Parameters.Add("@UserID", SqlDbType.BigInt);
                TimeUpdateCommandPrivate.Parameters.Add("@Date", SqlDbType.DateTime);

            }
        }
        /// <summary>
        /// Seconds are dropped from the log time, matching how TimeInsert stores it, so the lookup
        /// works at minute precision: 08:15:42 is checked as 08:15:00.
        /// </summary>
        public static bool TimeExists(AttendanceLog log, SqlConnection connection, SqlTransaction tr = null)
        {
            CheckCommands();
            TimeCheckCommandPrivate.Connection = connection;
            TimeCheckCommandPrivate.Transaction = tr;
            TimeCheckCommandPrivate.Parameters["@UserID"].Value = log.UserID;
            TimeCheckCommandPrivate.Parameters["@Date"].Value = new DateTime(log.DateTime.Year, log.DateTime.Month, log.DateTime.Day, log.DateTime.Hour, log.DateTime.Minute,0);
            // COUNT(*) comes back as an int, so the direct cast holds.
            int count = (int)TimeCheckCommandPrivate.ExecuteScalar();
            return count > 0;
        }
        /// <summary>
        /// Writes the traffic entry and marks the user's day invalid. It returns the number of rows
        /// inserted into Traffic, not the number updated.
        /// </summary>
        public static int TimeInsert(AttendanceLog log, SqlConnection connection, SqlTransaction tr = null)
        {
            CheckCommands();
            TimeInsertCommandPrivate.Connection = connection;
            TimeInsertCommandPrivate.Transaction = tr;
            TimeInsertCommandPrivate.Parameters["@UserID"].Value = log.UserID;
            TimeInsertCommandPrivate.Parameters["@Date"].Value = new DateTime(log.DateTime.Year, log.DateTime.Month, log.DateTime.Day, log.DateTime.Hour, log.DateTime.Minute,0);
            // The traffic type uses the ToByte code, not the ToByteCenter code that tblInOutData
            // uses.
            TimeInsertCommandPrivate.Parameters["@TrafficeTypeID"].Value = log.InOutMode.ToByte();


            // The update runs first, on the same connection and transaction, with the time cut to
            // 00:00:00 so it compares against the day alone.
            TimeUpdateCommandPrivate.Connection = connection;
            TimeUpdateCommandPrivate.Transaction = tr;
            TimeUpdateCommandPrivate.Parameters["@UserID"].Value = log.UserID;
            TimeUpdateCommandPrivate.Parameters["@Date"].Value = new DateTime(log.DateTime.Year, log.DateTime.Month, log.DateTime.Day, 0,0,0);
            TimeUpdateCommandPrivate.ExecuteNonQuery();

            return TimeInsertCommandPrivate.ExecuteNonQuery();
        }
        /// <summary>
        /// Matches on user, exact timestamp and device, the same three values Insert writes, so a
        /// true result means this log line is already stored.
        /// </summary>
        public static bool Exists(AttendanceLog log, SqlConnection connection, SqlTransaction tr = null)
        {
            CheckCommands();
            CheckCommandPrivate.Connection = connection;
            CheckCommandPrivate.Transaction = tr;
            CheckCommandPrivate.Parameters["@UserID"].Value = log.UserID;
            CheckCommandPrivate.Parameters["@DateTime"].Value = log.DateTime;
            CheckCommandPrivate.Parameters["@DeviceID"].Value = log.DeviceID;
            int count = (int)CheckCommandPrivate.ExecuteScalar();
            return count > 0;
        }
        public static int Insert(AttendanceLog log, SqlConnection connection, SqlTransaction tr = null)
        {
            CheckCommands();
            InsertCommandPrivate.Connection = connection;
            InsertCommandPrivate.Transaction = tr;
            InsertCommandPrivate.Parameters["@UserID"].Value = log.UserID;
            InsertCommandPrivate.Parameters["@DateTime"].Value = log.DateTime;
            InsertCommandPrivate.Parameters["@DeviceID"].Value = log.DeviceID;
            InsertCommandPrivate.Parameters["@AttendanceType"].Value = (int)log.InOutMode;
            InsertCommandPrivate.Parameters["@AuthenticationType"].Value = (int)log.VerifyMode;
            // InsertDateTime records the local server time at insertion, independent of the device
            // timestamp.
            InsertCommandPrivate.Parameters["@InsertDateTime"].Value = DateTime.Now;

            return InsertCommandPrivate.ExecuteNonQuery();
        }
        /// <summary>
        /// Unlike the other checks, the transaction parameter has no default here, though null can
        /// still be passed.
        /// </summary>
        public static bool InOutExists(AttendanceLog log, SqlConnection connection, SqlTransaction tr)
        {
            CheckCommands();
            InOutCheckCommandPrivate.Connection = connection;
            InOutCheckCommandPrivate.Transaction = tr;
            InOutCheckCommandPrivate.Parameters["@InOutCard"].Value = log.UserID;
            InOutCheckCommandPrivate.Parameters["@InOutDate"].Value = ConvertDate(log.DateTime);
            InOutCheckCommandPrivate.Parameters["@InOutTime"].Value = ConvertTime(log.DateTime);
            int count = (int)InOutCheckCommandPrivate.ExecuteScalar();
            return count > 0;
        }
        public static int InOutInsert(AttendanceLog log, String deviceName, SqlConnection connection, SqlTransaction tr)
        {
            CheckCommands();
            InOutInsertCommandPrivate.Connection = connection;
            InOutInsertCommandPrivate.Transaction = tr;
            InOutInsertCommandPrivate.Parameters["@InOutCard"].Value = log.UserID;
            InOutInsertCommandPrivate.Parameters["@InOutDate"].Value = ConvertDate(log.DateTime);
            InOutInsertCommandPrivate.Parameters["@InOutTime"].Value = ConvertTime(log.DateTime);
            InOutInsertCommandPrivate.Parameters["@InOutType"].Value = log.InOutMode.ToByteCenter();
            // ReaderType receives the device ID.
            InOutInsertCommandPrivate.Parameters["@ReaderType"].Value = log.DeviceID;
            InOutInsertCommandPrivate.Parameters["@DeviceName"].Value = deviceName;

            return InOutInsertCommandPrivate.ExecuteNonQuery();
        }
        /// <summary>
        /// Packs a date as YYMMDD and drops the century: a year ending in 24, month 3, day 5
        /// becomes 240305.
        /// </summary>
        static int ConvertDate(DateTime dateTime)
        {
            return ((dateTime.Year % 100) * 10000) + (dateTime.Month * 100) + dateTime.Day;
        }
        /// <summary>
        /// Packs a time as HHMMSS: 14:07:09 becomes 140709.
        /// </summary>
        static int ConvertTime(DateTime dateTime)
        {
            return (dateTime.Hour * 10000) + (dateTime.Minute * 100) + dateTime.Second;
        }

        /// <summary>
        /// Maps device attendance types to InOutMode; meal start, meal end and any unlisted value
        /// all become Normal.
        /// </summary>
        public static InOutMode ToInOutMode(AttendanceType attendanceType)
        {

            switch (attendanceType)
            {
                case AttendanceType.ClockIn:
                    return InOutMode.CheckIn;
                case AttendanceType.ClockOut:
                    return InOutMode.CheckOut;
                case AttendanceType.BreakOut:
                    return InOutMode.BreakOut;
                case AttendanceType.BreakIn:
                    return InOutMode.BreakIn;
                case AttendanceType.OTin:
                    return InOutMode.OtIn;
                case AttendanceType.OTout:
                    return InOutMode.OtOut;
                case AttendanceType.MealStart:
                    return InOutMode.Normal;
                case AttendanceType.MealEnd:
                    return InOutMode.Normal;
                default:
                    return InOutMode.Normal;
            }
        }
        /// <summary>
        /// Others and any unlisted value map to FaceAndFingerprintAndPassword.
        /// </summary>
        public static VerifyMode ToVerifyMode(VerificationMode verificationMode)
        {

            switch (verificationMode)
            {
                case VerificationMode.Password:
                    return VerifyMode.Password;
                case VerificationMode.Fingerprint:
                    return VerifyMode.Fingerprint;
                case VerificationMode.Card:
                    return VerifyMode.Card;
                case VerificationMode.Others:
                    return VerifyMode.FaceAndFingerprintAndPassword;
                default:
                    return VerifyMode.FaceAndFingerprintAndPassword;
            }
        }
        /// <summary>
        /// Numbers weekdays from Saturday as 0 through Friday as 6; these are the indices
        /// GetNextSchedule compares with WeekPeriod. Only values outside the enum reach the default
        /// arm.
        /// </summary>
        public static byte ToByte(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Friday:
                    return 6;
                case DayOfWeek.Monday:
                    return 2;
                case DayOfWeek.Saturday:
                    return 0;
                case DayOfWeek.Sunday:
                    return 1;
                case DayOfWeek.Thursday:
                    return 5;
                case DayOfWeek.Tuesday:
                    return 3;
                case DayOfWeek.Wednesday:
                    return 4;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Extension giving the TrafficeTypeID code for Traffic rows; Normal, BreakIn and any
        /// unlisted value share code 1.
        /// </summary>
        public static byte ToByte(this InOutMode inOutMode)
        {
            switch (inOutMode)
            {
                case InOutMode.CheckIn:
                    return 2;
                case InOutMode.CheckOut:
                    return 3;
                case InOutMode.BreakOut:
                    return 6;
                case InOutMode.OtIn:
                    return 5;
                case InOutMode.OtOut:
                    return 4;
                case InOutMode.Normal:
                case InOutMode.BreakIn:
                default:
                    return 1;
            }
        }
        /// <summary>
        /// Extension giving the InOutType code for tblInOutData rows; Normal, BreakIn and any
        /// unlisted value share code 237.
        /// </summary>
        public static byte ToByteCenter(this InOutMode inOutMode)
        {
            switch (inOutMode)
            {
                case InOutMode.CheckIn:
                    return 226;
                case InOutMode.CheckOut:
                    return 235;
                case InOutMode.BreakOut:
                    return 202;
                case InOutMode.OtIn:
                    return 204;
                case InOutMode.OtOut:
                    return 236;
                case InOutMode.Normal:
                case InOutMode.BreakIn:
                default:
                    return 237;
            }
        }
    }
}
