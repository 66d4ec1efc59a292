/*
 * Records traffic events in tblInOutData through either OleDb or SqlClient, chosen by
 * Program.InternalData.IsOleDb. CheckCommands lazily builds a per-thread pair of parameterized
 * commands, one counting matching rows and one inserting a row. Exists and Insert must be given a
 * connection by the caller, and they fill those commands by parameter index. Dates and times are
 * stored as packed integers, and the traffic type is stored as a one-byte code.
 */
using Solmevel;
using Minolin.Talrilia.Fingerprint.IPC;
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;

namespace Minolin.Talrilia.Fingerprint {
	public static class Utility {
		public static CultureInfo EnCulture = new CultureInfo("en");

		/// <summary>
		/// Each thread has its own commands, so callers on different threads never share parameter
		/// values; both fields start null on every thread.
		/// </summary>
		[ThreadStatic] private static DbCommand CheckCommandPrivate;
		[ThreadStatic] private static DbCommand InsertCommandPrivate;

		private static void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (e.PropertyName == nameof(Program.InternalData.IsOleDb)) {
				CheckCommands(true);
			}
		}

		/// <summary>
		/// Both commands are rebuilt together whenever the current thread has no check command or a
		/// rebuild is forced. In both branches the parameters are added in the same order, because
		/// Exists and Insert set them by index 0 to 5. OleDb also binds its ? placeholders by
		/// position.
		/// </summary>
		private static void CheckCommands(bool overrideThread = false) {
			if (CheckCommandPrivate == null | overrideThread) {
				if (Program.InternalData.IsOleDb) {
					CheckCommandPrivate = new OleDbCommand("SELECT COUNT(*) FROM dbo.tblInOutData WHERE (CardID = ?) AND (Date = ?) AND (Time = ?)");
					CheckCommandPrivate.CommandType = System.Data.CommandType.Text;
					((OleDbCommand)CheckCommandPrivate).Parameters.Add("CardID", System.Data.OleDb.OleDbType.BigInt);
					((OleDbCommand)CheckCommandPrivate).Parameters.Add("Date", System.Data.OleDb.OleDbType.Integer);
					((OleDbCommand)CheckCommandPrivate).Parameters.Add("Time", System.Data.OleDb.OleDbType.Integer);

					InsertCommandPrivate = new OleDbCommand("INSERT INTO tblInOutData (CardID, Date, Time, InOutType, ReaderType, DeviceName, ReadCounter) VALUES (?,?,?,?,?,?, 0)");
					InsertCommandPrivate.CommandType = System.Data.CommandType.Text;
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("CardID", System.Data.OleDb.OleDbType.BigInt);
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("Date", System.Data.OleDb.OleDbType.Integer);
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("Time", System.Data.OleDb.OleDbType.Integer);
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("InOutType", System.Data.OleDb.OleDbType.UnsignedTinyInt);
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("ReaderType", System.Data.OleDb.OleDbType.UnsignedTinyInt);
					((OleDbCommand)InsertCommandPrivate).Parameters.Add("DeviceName", System.Data.OleDb.OleDbType.WChar, 50);

				} else {
					// SqlClient binds by name, so these parameter names must match the @
					// placeholders in the SQL text.
					CheckCommandPrivate = new SqlCommand("SELECT COUNT(*) FROM dbo.tblInOutData WHERE (CardID = @CardID) AND (Date = @Date) AND (Time = @Time)");
					CheckCommandPrivate.CommandType = System.Data.CommandType.Text;
					((SqlCommand)CheckCommandPrivate).Parameters.Add("@CardID", System.Data.SqlDbType.BigInt);
					((SqlCommand)CheckCommandPrivate).Parameters.Add("@Date", System.Data.SqlDbType.Int);
					((SqlCommand)CheckCommandPrivate).Parameters.Add("@Time", System.Data.SqlDbType.Int);

					InsertCommandPrivate = new SqlCommand("INSERT INTO tblInOutData (CardID, Date, Time, InOutType, ReaderType, DeviceName, ReadCounter) VALUES (@CardID,@Date,@Time,@InOutType,@ReaderType,@DeviceName, 0)");
					InsertCommandPrivate.CommandType = System.Data.CommandType.Text;
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@CardID", System.Data.SqlDbType.BigInt);
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@Date", System.Data.SqlDbType.Int);
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@Time", System.Data.SqlDbType.Int);
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@InOutType", System.Data.SqlDbType.TinyInt);
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@ReaderType", System.Data.SqlDbType.TinyInt);
					((SqlCommand)InsertCommandPrivate).Parameters.Add("@DeviceName", System.Data.SqlDbType.NChar, 50);
				}
			}
		}

		/// <summary>
		/// Returns true when at least one row has the same card id, packed date and packed time,
		/// which lets a caller skip re-inserting an event already stored.
		/// </summary>
		public static bool Exists(IPC.Traffic log, DbConnection connection) {
			CheckCommands();
			CheckCommandPrivate.Connection = connection;
			CheckCommandPrivate.Parameters[0].Value = log.PersonelCode;
			CheckCommandPrivate.Parameters[1].Value = ConvertDate(log.DateTime);
			CheckCommandPrivate.Parameters[2].Value = ConvertTime(log.DateTime);
			var o = (int)CheckCommandPrivate.ExecuteScalar();
			return o > 0;
		}

		/// <summary>
		/// Returns ExecuteNonQuery's affected-row count. ReadCounter is fixed at 0 in the SQL text,
		/// and DeviceName is declared with a size of 50.
		/// </summary>
		public static int Insert(IPC.Traffic log, string deviceName, DbConnection connection) {
			CheckCommands();
			InsertCommandPrivate.Connection = connection;
			InsertCommandPrivate.Parameters[0].Value = log.PersonelCode;
			InsertCommandPrivate.Parameters[1].Value = ConvertDate(log.DateTime);
			InsertCommandPrivate.Parameters[2].Value = ConvertTime(log.DateTime);
			InsertCommandPrivate.Parameters[3].Value = ConvertInOut(log.TrafficType);
			InsertCommandPrivate.Parameters[4].Value = 8;
			InsertCommandPrivate.Parameters[5].Value = deviceName;
			return InsertCommandPrivate.ExecuteNonQuery();
		}

		/// <summary>
		/// Packs the date as yyMMdd in an int: a year ending in 07, month 3 and day 9 give 7*10000
		/// + 3*100 + 9 = 70309, so the century is dropped and leading zeros vanish.
		/// </summary>
		static int ConvertDate(DateTime dateTime) {
			return (dateTime.Year % 100) * 10000 + dateTime.Month * 100 + dateTime.Day;
		}

		/// <summary>
		/// Packs the time as HHmmss in an int, for example 14:05:09 gives 14*10000 + 5*100 + 9 =
		/// 140509; milliseconds are dropped.
		/// </summary>
		static int ConvertTime(DateTime dateTime) {
			return dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second;
		}

		/// <summary>
		/// Maps each listed TrafficType to a fixed byte code; any value not listed falls through to
		/// the same code as Normal.
		/// </summary>
		public static byte ConvertInOut(TrafficType inOutMode) {
			switch (inOutMode) {
				case TrafficType.Enter:
					return 0xE2; //226
				case TrafficType.Exit:
					return 0xEB;//235
				case TrafficType.Mission:
					return 0xCC; //204;
				case TrafficType.Vacation:
					return 0xEC;
				case TrafficType.Normal:
					return 0xED;
				case TrafficType.ServiceDelay:
					return 0xCA;
			}
			return 0xED;
		}
	}
}
