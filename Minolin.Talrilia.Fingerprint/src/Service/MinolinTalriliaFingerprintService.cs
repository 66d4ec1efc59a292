/*
 * Runs as a Windows service that gathers Traffic records from devices through an ActiveX host form
 * and writes each record not already present to a SQL database. Start-up loads settings, builds
 * the form on a dedicated STA dispatcher thread and subscribes to its live-log event. Unless
 * scheduling is disabled, it then arms a one-shot timer. Each tick moves onto that dispatcher,
 * reads the log of every configured device and re-arms the timer through GetNextTimer, so
 * scheduled passes never overlap. Live pushes arrive through the event handler and use the same
 * exists-then-insert check.
 */
using Solmevel;
using Solmevel.Threading;
using Minolin.Talrilia.Fingerprint.IPC;
using Minolin.Talrilia.Fingerprint.Properties;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Minolin.Talrilia.Fingerprint.Service
{
    partial class MinolinTalriliaFingerprintService : ServiceBase
    {
        /// <summary>
        /// Maps a device verify code to a TrafficType using only its remainder modulo 8. For
        /// example, 11 gives 3 and so Vacation, and 12 gives 4 and so Mission. A remainder of 0 or
        /// 7, or any negative remainder from a negative code, gives Normal.
        /// </summary>
        public static IPC.TrafficType ConvertToInOutMode(int nVerify, int nEnrollNum)
        {
            var inOutMode = nVerify % 8;

            switch (inOutMode)
            {
                case 1:
                    return TrafficType.Enter;
                case 2:
                    return TrafficType.Exit;
                case 4:
                    return TrafficType.Mission;
                case 5:
                    return TrafficType.ServiceDelay;
                case 3:
                case 6:
                    return TrafficType.Vacation;
                default:
                    return TrafficType.Normal;
            }
        }

        public MinolinTalriliaFingerprintService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Single STA thread that owns prvForm and its ActiveX controls; scheduled collection
        /// passes are queued onto it.
        /// </summary>
        private Dispatcher prvDispatcher;

        protected override void OnStart(string[] args)
        {
            Program.Logger.AddLog("Loading settings");

            // A settings load failure is only logged, and start-up continues with whatever
            // InternalData already holds.
            try
            {
                Program.InternalData.LoadData();
            }
            catch (Exception exp)
            {
                Program.Logger.AddLog("Loading settings error", exp);
            }


            // ActiveX controls need a single-threaded apartment, so the form gets its own STA
            // dispatcher thread instead of the service thread.
            prvDispatcher = Dispatcher.Create(ApartmentState.STA, ThreadPriority.Normal);
            Thread.Sleep(500);
            // The form is created, wired to the live-log handler and shown inside the dispatcher
            // so its controls belong to that thread. An error here is logged, and prvForm may stay
            // null.
            prvDispatcher.Invoke(() =>
            {
                try
                {
                    Program.Logger.AddLog("Initializing Ocx...");

                    prvForm = new OcxHostForm();
                    prvForm.OnReceiveGLogData += PrvTalrilia_OnReceiveGLogData;
                    prvForm.Show();
                }
                catch (Exception exp)
                {
                    Program.Logger.AddLog("Ocx initialization error", exp);
                }
            });


            Program.Logger.AddLog("Starting Timer...");
            // With scheduling disabled, no timer is created and only live pushes are stored. A
            // period of -1 makes the timer fire once, and each tick re-arms it.
            if (!Program.InternalData.IsSchedulingDisabled)
            {
                prvTrafficSchedulingTimer = new Timer(TrafficSchedulingTimerCallback);
                prvTrafficSchedulingTimer.Change(GetNextTimer(), -1);
            }
        }

        /// <summary>
        /// Runs one scheduled collection pass on the dispatcher thread, then schedules the next
        /// one.
        /// </summary>
        private void TrafficSchedulingTimerCallback(object state)
        {
            Program.Logger.AddLog("Starting Scheduled Traffic Operation...");
            prvDispatcher.BeginInvoke(n =>
            {
                var connection = new SqlConnection(Program.InternalData.ConnectionString);
                try
                {
                    connection.Open();
                }
                catch (Exception exp)
                {
                    Program.Logger.AddLog("Sql Connection Error", exp);
                }

                // If the connection could not be opened, the pass is skipped but the timer is
                // still re-armed below.
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    try
                    {
                        try
                        {

                            Program.Logger.AddLog($"Start Gathering Traffics...");
                            foreach (var item in Program.InternalData.Devices)
                            {
                                // GetTraffics catches exceptions thrown from this callback. A
                                // failed Exists or Insert therefore ends only the current device's
                                // read, and the loop moves on to the next device.
                                prvForm.GetTraffics(item, att =>
                                {
                                    // Records already stored are skipped, so reading the same
                                    // records again on a later pass adds no duplicates.
                                    if (!Utility.Exists(att, connection))
                                        Utility.Insert(att, item.ID.ToString(), connection);
                                });
                            }
                            Program.Logger.AddLog($"Finish Gathering Traffics...");

                        }
                        catch (Exception exp)
                        {
                            Program.Logger.AddLog("Insert error", exp);
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                // Re-arming only after the work finishes means the next delay is measured from the
                // end of this pass.
                prvTrafficSchedulingTimer.Change(GetNextTimer(), -1);





            }, null);
        }

        /// <summary>
        /// One-shot timer re-armed after each pass; it stays null when scheduling is disabled.
        /// </summary>
        private Timer prvTrafficSchedulingTimer;
        private OcxHostForm prvForm;

        /// <summary>
        /// Returns the delay in milliseconds until the next scheduled pass, never less than
        /// MinSchedulingDifference.
        /// </summary>
        private int GetNextTimer()
        {
            var min = Settings.Default.MinSchedulingDifference;
            TimeSpan difference = TimeSpan.Zero;
            if (Program.InternalData.IsTimesOfDay)
            {
                var list = Program.InternalData.TimesOfDay.OrderBy(n => n).ToList();
                int i;
                var now = DateTime.Now;
                var timeOfDay = now.TimeOfDay;

                // Finds the earliest configured time of day that is at least min ahead of now.
                // With times 08:00 and 17:00, a one-minute min and now at 16:59:30, 17:00 is only
                // 30 seconds away and is passed over, so i ends equal to the count.
                for (i = 0; i < list.Count; i++)
                {
                    difference = list[i] - timeOfDay;
                    if (difference >= min)
                        break;
                }
                // No slot is left today, so the first time tomorrow is used, measured from the
                // full current date and time.
                if (i == list.Count)
                {
                    var tmp = now.Date.AddDays(1).Add(list[0]);
                    difference = tmp - now;
                    Program.Logger.AddLog($"Next Time is {tmp}");
                }
                else
                    Program.Logger.AddLog($"Next Time is {now.Date.Add(list[i])}");
            }
            else
            {
                // Otherwise a fixed interval is used. Periode.Value throws if no period is set.
                difference = Program.InternalData.Periode.Value;
            }

            // Clamps short intervals, such as a tiny Periode, up to the minimum.
            if (difference < min)
            {
                Program.Logger.AddLog($"Very low difference {difference} reset to minimum {min}");
                difference = min;
            }
            return (int)difference.TotalMilliseconds;
        }


        /// <summary>
        /// Stores a log record that a device pushes live. Spaces are stripped from the IP string so
        /// it can match a configured device's IpAddress text. An enroll number of zero or less
        /// counts as a heartbeat and is only logged.
        /// </summary>
        private void PrvTalrilia_OnReceiveGLogData(object sender, AxFPCLOCK_SVRLib._DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent e)
        {
            var tmp = e.astrDeviceIP.Replace(" ", "").Trim();
            if (e.anSEnrollNumber > 0)
            {
                // Pushes from devices that are not in InternalData.Devices are dropped.
                var device = Program.InternalData.Devices.FirstOrDefault(n => n.IpAddress.ToString() == tmp);
                if (device == null)
                {
                    Program.Logger.AddLog($"Device not found {tmp}");
                    return;
                }
                var connection = new SqlConnection(Program.InternalData.ConnectionString);
                Program.Logger.AddLog($"Device found online {tmp} Code :{e.anSEnrollNumber}", LoggingLevel.Debug);
                Traffic traffic = new Traffic();
                traffic.DateTime = e.anLogDate;
                traffic.DeviceID = device.ID;
                traffic.TrafficType = MinolinTalriliaFingerprintService.ConvertToInOutMode(e.anVerifyMode, e.anSEnrollNumber);
                traffic.PersonelCode = e.anSEnrollNumber;

                try
                {
                    connection.Open();
                }
                catch (Exception exp)
                {
                    Program.Logger.AddLog("Sql Connection Error", exp);
                }

                // If the connection failed to open, this pushed record is not saved here.
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    try
                    {
                        {
                            if (!Utility.Exists(traffic, connection))
                                Utility.Insert(traffic, device.ID.ToString(), connection);

                        }
                    }
                    catch (Exception exp)
                    {
                        Program.Logger.AddLog("Insert error", exp);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }



            }
            else
                Program.Logger.AddLog($"Device Heart Beat {tmp}  {Thread.CurrentThread.ManagedThreadId}", LoggingLevel.Debug);
        }


        /// <summary>
        /// Stops the dispatcher thread that hosts the form.
        /// </summary>
        protected override void OnStop()
        {
            prvDispatcher.Stop(false);

        }




        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
