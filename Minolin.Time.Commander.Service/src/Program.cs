/*
 * Entry point and shared state for the service. The static constructor creates the single
 * CommanderService and loads the ServiceInit settings before Main passes the service to
 * ServiceBase.Run. The service, its timer callbacks and CommanderControl reach Init, IsStopping
 * and AddLog through this class. Logging appends timestamped ASCII lines to a file in the base
 * directory, only when EnableLogging is exactly "true", compared case-sensitively.
 */
using Minolin.Time.Commander.Service;
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Reflection;

namespace Minolin.Time.Commander.Service
{
	static class Program
	{
		internal const string LogFileName = "MinolinTimeCommanderService.log";
		static Program()
		{
			Service = new CommanderService();
			Init = new ServiceInit();
			Init.LoadData();
		}
		/// <summary>
		/// Logs the message, then the type, message and stack trace as separate lines. It then
		/// recurses into each loader exception of a ReflectionTypeLoadException, or otherwise into
		/// the inner exception chain.
		/// </summary>
		internal static void AddLog(string log,Exception ee)
		{
			if (string.Compare(ConfigurationManager.AppSettings["EnableLogging"], "true", false) == 0)
			{
				AddLog(log);
				AddLog("\tType: " + ee.GetType().ToString());
				AddLog("\tMessage: " + ee.Message);
				AddLog("\tTrace: " + ee.StackTrace);
				if (ee is ReflectionTypeLoadException)
				{
					var r = (ReflectionTypeLoadException)ee;
					var exs = r.LoaderExceptions;
					if (exs != null)
					{
						foreach (var item in exs)
						{
							AddLog("\tLoader Exception", item);
						}
					}
				}
				else
				{
					if (ee.InnerException != null)
						AddLog("\tInner Exception", ee.InnerException);
				}
			}
		}
		internal static void AddLog(string log)
		{
			if (string.Compare(ConfigurationManager.AppSettings["EnableLogging"], "true", false) == 0)
			{
				try
				{
					// Write failures are swallowed, so logging never throws into callers.
					File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + LogFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + log + "\r\n",Encoding.ASCII);
				}
				catch
				{
				}
			}
		}
		internal static readonly ServiceInit Init;
		internal static volatile bool IsStopping = false;
		private static readonly CommanderService Service;
		internal static CommanderService CommanderService
		{
			get { return Service; }
		}
		private static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
			ServicesToRun = new System.ServiceProcess.ServiceBase[] 
			{ 
				Service
			};
			System.ServiceProcess.ServiceBase.Run(ServicesToRun);
		}
		/// <summary>
		/// Drops whole days from a positive span, then truncates to the minute. For example,
		/// 1.02:03:45 becomes 02:03:00.
		/// </summary>
		public static TimeSpan RemoveSeconds(this TimeSpan t)
		{
			if (t.Days > 0)
				t = new TimeSpan(t.Ticks % TimeSpan.FromDays(1).Ticks);
			return new TimeSpan((t.Ticks - t.Ticks % TimeSpan.FromMinutes(1).Ticks));
		}
		public static TimeSpan RemoveSeconds(this DateTime d)
		{
			return RemoveSeconds(d.TimeOfDay);
		}
	}
}
