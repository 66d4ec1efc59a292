/*
 * Runs the service that hosts the command endpoint and drives a remote client on timers.
 * Construction starts three timers. OnStart then loads settings, builds both bindings, creates the
 * host and client pair in prvHost, opens the client and then the host, and sends one process
 * request and one auto-traffic request. Process and auto-traffic each run on a one-shot timer that
 * re-arms itself every 4 hours and only calls out during the hours IsRunHour allows. Process
 * traffic runs every 30 minutes at any hour. The CalculateNext methods derive a next run time from
 * Program.Init's start time and period.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Threading;
using Minolin.Time.Commander.Socket;

namespace Minolin.Time.Commander.Service
{
	public partial class CommanderService : ServiceBase
	{
		/// <summary>
		/// This constructor runs inside Program's static constructor, so the timers start counting
		/// before OnStart. The first ticks come after 5 seconds and may find prvHost still null, in
		/// which case the callbacks' catch blocks log the exception.
		/// </summary>
		public CommanderService()
		{
			InitializeComponent();
			// Due once after 5 s with no period. The callback re-arms it to 4 hours (14,400,000
			// ms) only after its work, so ticks cannot overlap.
			prvProcessTimer = new Timer(ProcessTimerCallBack,null, 5000,Timeout.Infinite);
			// Repeats every 1,800,000 ms (30 minutes) and is not limited by IsRunHour.
			prvProcessTraffic = new Timer(ProcessTrafficCallBack,null, 5000, 1000 * 30 * 60);
			prvTrafficTimer = new Timer(TrafficTimerCallBack, null, 5000, Timeout.Infinite);
		}
		/// <summary>
		/// Volatile because it is written on the start thread and read from timer threads.
		/// </summary>
		private volatile CommanderSide<CommanderControl> prvHost;
		private Timer prvProcessTimer;
		private Timer prvTrafficTimer;
		private Timer prvProcessTraffic;
		/// <summary>
		/// A computed next run closer than this to now is pushed one more period ahead.
		/// </summary>
		private static readonly TimeSpan MinNextDiff = new TimeSpan(0,30,0);
		private void Client_ProcessCompleted(object sender,ProcessCompletedEventArgs e)
		{
			if(e.Error != null)
				Program.AddLog("In Process Compeleted",e.Error);
		}
		private void TrafficTimerCallBack(object state)
		{
			if (IsRunHour(DateTime.Now))
			{
				Program.AddLog("Auto Traffic is Started");
				// prvHost is assigned only in PrepareService. If host setup failed, this throws on
				// the timer thread; the error is logged and the timer is still re-armed below.
				try
				{
					prvHost.Client.AutoTrafficAsync();
				}
				catch (Exception ex)
				{
					Program.AddLog("Faild to run Auto Traffic.", ex);
				}
			}
			// Re-armed whether or not the job ran, so the hours that fall inside the run window
			// depend on when the service started.
			prvTrafficTimer.Change(14400000, Timeout.Infinite);
		}
		private void ProcessTrafficCallBack(object state)
		{
			try
			{
				Program.AddLog("Process Traffic is Started");
				// Unlike the other two callbacks, this call is not limited by IsRunHour.
				prvHost.Client.ProcessTrafficAsync();
			}
			catch (Exception ex)
			{
				Program.AddLog("Faild to run Process Traffic.",ex);
			}
		}

		private void ProcessTimerCallBack(object state)
		{
			Program.AddLog("In Process Callback");
			if (IsRunHour(DateTime.Now))
			{
				Program.AddLog("Start Process");
				try
				{
					prvHost.Client.ProcessAsync();
				}
				catch (Exception ex)
				{
					Program.AddLog("Faild to run Process.", ex);
				}
			}
			prvProcessTimer.Change(14400000, Timeout.Infinite);
		}
		/// <summary>
		/// The rule both 4-hour timers share: only hours 1 through 6 start a job. A tick at exactly
		/// 07:00 or later, or before 01:00, is skipped.
		/// </summary>
		public static bool IsRunHour(DateTime time)
		{
			return time.TimeOfDay.Hours >= 1 && time.TimeOfDay.Hours < 7;
		}
		public void StopScheduler()
		{
		}
		public void StartScheduler()
		{
		}
		private DateTime prvNextProcess = new DateTime();
		private DateTime prvNextBackup = new DateTime();
		/// <summary>
		/// Same calculation as CalculateNextProcess, using the backup period and start time. The
		/// result goes to prvNextBackup and is not logged.
		/// </summary>
		public void CalculateNextBackup()
		{
			var period = (int)Program.Init.BackupPeriod.TotalMinutes;
			var nowDate = DateTime.Now;
			// Time of day is truncated to whole minutes, so seconds do not shift the result.
			var nowTime = nowDate.RemoveSeconds();
			if (nowTime < Program.Init.BackupStartTime)
			{
				nowDate = nowDate.AddDays(-1);
				nowTime = nowTime + new TimeSpan(1, 0, 0, 0);
			}
			var diffTime = (int)(nowTime - Program.Init.BackupStartTime).TotalMinutes;
			var per = (period - (diffTime % period)) + (int)nowTime.TotalMinutes;
			var res = nowDate.Date + new TimeSpan(0, per, 0);
			if(res - DateTime.Now < MinNextDiff)
				res = res + Program.Init.BackupPeriod;
			prvNextBackup = res;
		}
		public void CalculateNextProcess()
		{
			// Expects a period of at least one minute. Below that it casts to 0 and the modulo
			// below throws DivideByZeroException.
			var period = (int)Program.Init.ProcessPeriod.TotalMinutes;
			var nowDate = DateTime.Now;
			var nowTime = nowDate.RemoveSeconds();
			// Before today's start time, the anchor is yesterday's start. nowDate moves back a day
			// and nowTime forward 24 h, so the difference stays positive.
			if (nowTime < Program.Init.ProcessStartTime)
			{
				nowDate = nowDate.AddDays(-1);
				nowTime = nowTime + new TimeSpan(1, 0, 0, 0);
			}
			var diffTime = (int)(nowTime - Program.Init.ProcessStartTime).TotalMinutes;
			// Adds to now the minutes left until the next slot. Example: start 18:10, period 240,
			// now 20:35 gives diff 145, so per = 95 + 1235 = 1330 minutes, which is 22:10 today.
			// At 03:00, nowTime becomes 27:00 (1620), diff is 530 and 530 % 240 is 50, so per =
			// 190 + 1620 = 1810, which is yesterday + 30:10, or 06:10 today. Exactly on a slot,
			// the result is one full period later.
			var per=(period - (diffTime % period)) + (int)nowTime.TotalMinutes;
			var res = nowDate.Date + new TimeSpan(0, per, 0);
			if (res - DateTime.Now < MinNextDiff)
				res = res + Program.Init.ProcessPeriod;
			Program.AddLog("Next process time is : " + res.ToString());
			prvNextProcess = res;
		}

		
		/// <summary>
		/// Each stage logs and returns on failure, so later stages are skipped and prvHost may stay
		/// null or unopened.
		/// </summary>
		private void PrepareService()
		{
			Program.AddLog("Starting Service...");
			Program.AddLog("Loading Initialize Data...");
			try
			{
				Program.Init.LoadData();
			}
			catch (Exception e)
			{
				Program.AddLog("Loading Initialize Data failed.",e);
				return;
			}

			Program.AddLog("Initializing Host...");
			try
			{
				var hostUrl = ConfigurationManager.AppSettings["RemoteServiceAddress"];
				var hostCredentialType = ConfigurationManager.AppSettings["RemoteServiceCredential"];
				var winServiceAddress = ConfigurationManager.AppSettings["WinServiceAddress"];
				Binding tcpBinding=null;
				Binding hostBinding = null;
				var cType = HttpClientCredentialType.Basic;
				// A setting containing "windows" in any case selects Windows credentials; anything
				// else keeps Basic. A missing setting throws here and is logged below.
				if (hostCredentialType.ToLower().Contains("windows"))
					cType = HttpClientCredentialType.Windows;
				// The client binding to RemoteServiceAddress gets transport security only when the
				// address contains "https".
				if(hostUrl.ToLower().Contains("https"))
					tcpBinding = new BasicHttpBinding() {SendTimeout=new TimeSpan(1,0,0),ReceiveTimeout = new TimeSpan(1,0,0), Security = new BasicHttpSecurity() { Mode = BasicHttpSecurityMode.Transport, Transport = new HttpTransportSecurity() { ClientCredentialType = cType } } };
				else
					// Without transport security the credential type means nothing; Mono would still ask for the
					// credentials, so none is set.
					tcpBinding = new BasicHttpBinding() { SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0) };
				// The local endpoint gets WSHttpBinding with transport security for https, and a
				// plain BasicHttpBinding otherwise.
				if (winServiceAddress.ToLower().Contains("https"))
					hostBinding = new WSHttpBinding(SecurityMode.Transport) { SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0) };
				else
					hostBinding = new BasicHttpBinding() { SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0) };
				// Arguments are the local host address and binding, then the remote address and
				// its binding.
				prvHost = new CommanderSide<CommanderControl>(ConfigurationManager.AppSettings["WinServiceAddress"],hostBinding,ConfigurationManager.AppSettings["RemoteServiceAddress"],tcpBinding);
				// Subscribed before the first ProcessAsync, so errors from that call's completion
				// are logged.
				prvHost.Client.ProcessCompleted += Client_ProcessCompleted;
				// Opened here, so the two calls below do not both try to open it (Mono refuses that).
				prvHost.Client.Open();
			}
			catch (Exception e)
			{
				Program.AddLog("Intializing Host failed.",e);
				return;
			}
			Program.AddLog("Done.");
			
			Program.AddLog("Opening host...");
			try
			{
				prvHost.Host.Open();
			}
			catch (Exception e)
			{
				Program.AddLog("Host opening faild.",e);
				return;
			}
			Program.AddLog("Done.");


			try
			{
				Program.AddLog("Process In Prepare Started");
				// Runs once at start regardless of IsRunHour. If ProcessAsync throws, the
				// AutoTrafficAsync call after it is skipped.
				prvHost.Client.ProcessAsync();
				Program.AddLog("Process In Prepare Ended");
				Program.AddLog("Auto Traffic is Started");
				prvHost.Client.AutoTrafficAsync();
			}
			catch (Exception e)
			{
				Program.AddLog("Process In Prepare Exception", e);
			}
		}


		private void Client_NotifyCompleted(object sender,AsyncCompletedEventArgs e)
		{
			if(e.Error != null)
				Program.AddLog("Error In Notification Response.",e.Error);
		}
		internal void PrivateStop()
		{
			Program.IsStopping = true;
			Program.AddLog("Stopping Service ...");
			Program.AddLog("Scheduler Stopped.");
		}
		protected override void OnStart(string[] args)
		{
			PrepareService();
		}
		protected override void OnStop()
		{
			Program.IsStopping = true;
			PrivateStop();
		}
	}
	
}
