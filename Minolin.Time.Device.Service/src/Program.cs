/*
 * Runs DeviceService as a Windows service and provides file logging. Log lines are appended to a
 * file next to the executable, and an exception is written with its type, message, trace and every
 * inner exception.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace Minolin.Time.Device.Service
{
	static class Program
	{
		internal const string LogFileName = "MinolinTimeDeviceService.log";
		internal static void AddLog(string log, Exception ee)
		{
			AddLog(log);
			AddLog("\tType: " + ee.GetType().ToString());
			AddLog("\tMessage: " + ee.Message);
			AddLog("\tTrace: " + ee.StackTrace);
			if (ee.InnerException != null)
				AddLog("\tInner Exception", ee.InnerException);
		}
		internal static void AddLog(string log)
		{
			// The comparison is case-sensitive, so only the exact setting "true" turns logging on.
			// A missing setting compares as less than "true" and leaves logging off. Write errors
			// are swallowed.
			if (string.Compare(ConfigurationManager.AppSettings["EnableLogging"], "true", false) == 0)
			{
				try
				{
					File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + LogFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + log + "\r\n", Encoding.ASCII);
				}
				catch
				{
				}
			}
		}
		private static void Main()
		{
			System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] { new DeviceService() });
		}
	}
}
