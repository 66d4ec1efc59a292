/*
 * Moves attendance logs into and out of the tblInOutData table and converts their fields to and
 * from the table's integer and code formats. Exists and Insert share per-thread commands built by
 * CheckCommands. Insert stores rows with ReadCounter 0, GetTraffics reads such rows back, and
 * UpdateTraffic sets ReadCounter to 1 by the CardID, Date and Time key. Read and Write use one
 * comma-separated line per log in the same field order, so Read can replay a file that Write
 * produced.
 */
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;

namespace Minolin.ZK.DeviceManager.Client.Common
{
    public static class Utility
    {
        /// <summary>
        /// Used for the export date pattern so its separators do not follow the machine's current
        /// culture.
        /// </summary>
        public static readonly CultureInfo EnCulture = new CultureInfo("en");

        /// <summary>
        /// Each thread gets its own command, and a field initializer would run on only one thread,
        /// so CheckCommands creates them lazily on each thread's first use.
        /// </summary>
        [ThreadStatic]
        private static SqlCommand CheckCommandPrivate;
        [ThreadStatic]
        private static SqlCommand InsertCommandPrivate;

        private static SqlCommand GetTrafficCommand = new SqlCommand("SELECT CardID, Date, Time, InOutType, DeviceName FROM dbo.tblInOutData WHERE (ReadCounter = 0)");
        private static SqlCommand UpdateTrafficCommand = new SqlCommand("UPDATE dbo.tblInOutData SET ReadCounter = 1 WHERE (CardID = @CardID) AND (Date = @Date) AND (Time = @Time)");
        private static SqlParameter ParamCardID = UpdateTrafficCommand.Parameters.Add("@CardID", SqlDbType.BigInt);
        private static SqlParameter ParamDate = UpdateTrafficCommand.Parameters.Add("@Date", SqlDbType.Int);
        private static SqlParameter ParamTime = UpdateTrafficCommand.Parameters.Add("@Time", SqlDbType.Int);

        /// <summary>
        /// Passing overrideThread as true rebuilds both commands even when this thread already has
        /// them. Exists and Insert set parameters by index, so reordering these Add calls would
        /// bind values to the wrong columns.
        /// </summary>
        private static void CheckCommands(bool overrideThread = false)
        {
            if (CheckCommandPrivate == null | overrideThread)
            {
                CheckCommandPrivate = new SqlCommand("SELECT COUNT(*) FROM dbo.tblInOutData WHERE (CardID = @CardID) AND (Date = @Date) AND (Time = @Time)");
                CheckCommandPrivate.CommandType = CommandType.Text;
                CheckCommandPrivate.Parameters.Add("@CardID", SqlDbType.BigInt);
                CheckCommandPrivate.Parameters.Add("@Date", SqlDbType.Int);
                CheckCommandPrivate.Parameters.Add("@Time", SqlDbType.Int);

                InsertCommandPrivate = new SqlCommand("INSERT INTO tblInOutData (CardID, Date, Time, InOutType, ReaderType, DeviceName, ReadCounter) VALUES (@CardID,@Date,@Time,@InOutType,@ReaderType,@DeviceName, 0)");
                InsertCommandPrivate.CommandType = CommandType.Text;
                InsertCommandPrivate.Parameters.Add("@CardID", SqlDbType.BigInt);
                InsertCommandPrivate.Parameters.Add("@Date", SqlDbType.Int);
                InsertCommandPrivate.Parameters.Add("@Time", SqlDbType.Int);
                InsertCommandPrivate.Parameters.Add("@InOutType", SqlDbType.TinyInt);
                InsertCommandPrivate.Parameters.Add("@ReaderType", SqlDbType.TinyInt);
                InsertCommandPrivate.Parameters.Add("@DeviceName", SqlDbType.NChar, 50);
            }
        }

        /// <summary>
        /// Returns every row not yet marked read; the connection must already be open for
        /// ExecuteReader, and the table is filled before the reader is disposed.
        /// </summary>
        public static DataTable GetTraffics(SqlConnection connection)
        {
            GetTrafficCommand.Connection = connection;
            DataTable table = new DataTable();
            using (SqlDataReader reader = GetTrafficCommand.ExecuteReader())
                table.Load(reader);

            return table;
        }

        /// <summary>
        /// Expects a row shaped like those from GetTraffics, because it reads CardID, Date and
        /// Time; every stored row with that key is marked read.
        /// </summary>
        public static void UpdateTraffic(DataRow row, SqlConnection connection)
        {
            UpdateTrafficCommand.Connection = connection;
            ParamCardID.Value = row["CardID"];
            ParamDate.Value = row["Date"];
            ParamTime.Value = row["Time"];

            UpdateTrafficCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Matches on the same key that Insert writes, so calling this first prevents storing a log
        /// twice. The cast relies on COUNT(*) returning an Int32.
        /// </summary>
        public static bool Exists(AttendanceLog log, SqlConnection connection)
        {
            CheckCommands();
            CheckCommandPrivate.Connection = connection;
            CheckCommandPrivate.Parameters[0].Value = log.UserID;
            CheckCommandPrivate.Parameters[1].Value = ConvertDate(log.DateTime);
            CheckCommandPrivate.Parameters[2].Value = ConvertTime(log.DateTime);

            Int32 count = (Int32)CheckCommandPrivate.ExecuteScalar();
            return count > 0;
        }

        /// <summary>
        /// Returns the affected row count; ReadCounter is stored as 0, so a later GetTraffics picks
        /// the row up.
        /// </summary>
        public static int Insert(AttendanceLog log, string deviceName, SqlConnection connection)
        {
            CheckCommands();
            InsertCommandPrivate.Connection = connection;
            InsertCommandPrivate.Parameters[0].Value = log.UserID;
            InsertCommandPrivate.Parameters[1].Value = ConvertDate(log.DateTime);
            InsertCommandPrivate.Parameters[2].Value = ConvertTime(log.DateTime);
            InsertCommandPrivate.Parameters[3].Value = ConvertInOut(log.InOutMode);
            InsertCommandPrivate.Parameters[4].Value = 8;
            InsertCommandPrivate.Parameters[5].Value = deviceName;

            return InsertCommandPrivate.ExecuteNonQuery();
        }

        #region Conversion

        /// <summary>
        /// Packs a two-digit year, the month and the day: year ending 07, month 12, day 31 gives
        /// 7*10000 + 12*100 + 31 = 71231, and the century is lost.
        /// </summary>
        private static int ConvertDate(DateTime dateTime)
        {
            return dateTime.Year % 100 * 10000 + dateTime.Month * 100 + dateTime.Day;
        }

        /// <summary>
        /// Packs HHMMSS: 14:05:09 gives 14*10000 + 5*100 + 9 = 140509, with milliseconds dropped.
        /// </summary>
        private static int ConvertTime(DateTime dateTime)
        {
            return dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second;
        }

        /// <summary>
        /// Unknown modes fall to the Normal code 237.
        /// </summary>
        public static byte ConvertInOut(InOutMode inOutMode)
        {
            switch (inOutMode)
            {
                case InOutMode.Enter:
                    return 226;
                case InOutMode.Exit:
                    return 235;
                case InOutMode.Service:
                    return 202;
                case InOutMode.Mission:
                    return 204;
                case InOutMode.Vacation:
                    return 236;
                case InOutMode.Normal:
                default:
                    return 237;
            }
        }

        /// <summary>
        /// Inverse of the overload above for its six codes; any other code also becomes Normal, so
        /// unknown values never survive a round trip.
        /// </summary>
        public static InOutMode ConvertInOut(byte inOutModeCode)
        {
            switch (inOutModeCode)
            {
                case 226:
                    return InOutMode.Enter;
                case 235:
                    return InOutMode.Exit;
                case 202:
                    return InOutMode.Service;
                case 204:
                    return InOutMode.Mission;
                case 236:
                    return InOutMode.Vacation;
                case 237:
                    return InOutMode.Normal;
                default:
                    return InOutMode.Normal;
            }
        }

        /// <summary>
        /// Equals ((int)dayOfWeek + 1) % 7, so Saturday is 0 and Friday is 6; Wednesday (3) gives
        /// 4. The default branch is reached only by values outside the DayOfWeek range.
        /// </summary>
        public static byte ConvertDayOfWeek(DayOfWeek dayOfWeek)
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

        #endregion

        #region Export

        /// <summary>
        /// A fixed name in the application base directory, shared by every caller in the process.
        /// </summary>
        public static string TempFile
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + "MinolinZkTempLog.temp"; }
        }

        /// <summary>
        /// Returns false with both outputs null when the line is null at end of stream or is empty;
        /// otherwise it expects the five fields Write produces. A malformed line throws from
        /// Enum.Parse, long.Parse, int.Parse or ParseExact instead of returning false.
        /// </summary>
        public static bool Read(StreamReader str, out AttendanceLog log, out string stri)
        {
            var val = str.ReadLine();
            if (string.IsNullOrEmpty(val))
            {
                log = null;
                stri = null;
                return false;
            }

            log = new AttendanceLog();
            var res = val.Split(',');
            log.InOutMode = (InOutMode)Enum.Parse(typeof(InOutMode), res[0]);
            log.UserID = long.Parse(res[1]);
            log.VerifyMode = (VerifyMode)Enum.Parse(typeof(VerifyMode), res[2]);
            log.DateTime = DateTime.ParseExact(res[3], "yyyy/MM/dd HH:mm:ss", EnCulture);
            stri = res[3];
            log.DeviceID = int.Parse(res[4]);
            return true;
        }

        /// <summary>
        /// Enums are written by name, which Enum.Parse in Read accepts, and the date uses the same
        /// pattern and culture that Read parses.
        /// </summary>
        public static void Write(AttendanceLog log, StreamWriter str)
        {
            str.Write(log.InOutMode);
            str.Write(',');
            str.Write(log.UserID);
            str.Write(',');
            str.Write(log.VerifyMode);
            str.Write(',');
            str.Write(log.DateTime.ToString("yyyy/MM/dd HH:mm:ss", EnCulture));
            str.Write(',');
            str.Write(log.DeviceID);
            str.WriteLine();
        }
        #endregion
    }
}
