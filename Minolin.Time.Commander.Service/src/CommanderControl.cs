/*
 * Handles remote requests that change the process and backup schedules. Each setter compares the
 * period with the MinPeriodValue app setting. If it is long enough, the setter writes the values
 * into the shared Program.Init settings and saves them. A save failure is only logged, and the
 * call still returns true, so true means the values were accepted in memory. False means the
 * period was too short and nothing changed.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using Minolin.Time.Commander.Socket;

namespace Minolin.Time.Commander.Service
{
    /// <summary>
    /// One shared instance serves every call, and calls may run at the same time, each writing to
    /// the shared Program.Init.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CommanderControl : ICommanderControl
    {
        public bool SetProcessSchedule(TimeSpan startTime, TimeSpan period)
        {
            // MinPeriodValue is parsed on every call. If the setting is missing or malformed,
            // TimeSpan.Parse throws out of the method before anything is written.
            if (period >= TimeSpan.Parse(ConfigurationManager.AppSettings["MinPeriodValue"]))
            {
                Program.Init.ProcessPeriod = period;
                Program.Init.ProcessStartTime = startTime;
                try
                {
                    Program.Init.SaveData();
                    Program.AddLog("Save Process Init Data");
                }
                catch (Exception e)
                {
                    Program.AddLog("Error saving data.",e);
                }
                return true;
            }
            else
                return false;
        }
        public bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count)
        {
            if (period >= TimeSpan.Parse(ConfigurationManager.AppSettings["MinPeriodValue"]))
            {
                Program.Init.BackupPeriod = period;
                Program.Init.BackupStartTime = startTime;
                Program.Init.MaxBackupCount = count;
                try
                {
                    Program.Init.SaveData();
                }
                catch (Exception e)
                {
                    Program.AddLog("Error saving data.",e);
                }
                return true;
            }
            else
                return false;
        }
    }
}
