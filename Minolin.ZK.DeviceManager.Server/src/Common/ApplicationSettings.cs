/*
 * Holds the server's settings as one shared Instance of a Solmevel.FileSettings subclass, with
 * every property stored through the base class's GetValue and SetValue. The settings cover the
 * device list, switches and connection strings for a main, a time and an in-out database, a
 * password, the server endpoint and the export schedule. The schedule fields meet in
 * GetNextSchedule. It reads PeriodType to choose a daily, weekly or monthly rule, combines
 * TimesOfTheDay with DayPeriod, WeekPeriod or MonthPeriod to find the next run, and returns the
 * wait until it in milliseconds.
 */
using Solmevel;
using Solmevel.Localization;
using Minolin.Installer;
using Minolin.ZK.DeviceManager.Server.UI.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Minolin.ZK.DeviceManager.Server.Common
{
    [Solmevel.IniFile("Settings")]
    [Solmevel.Serialization(Solmevel.SerializationType.Json)]
    public class ApplicationSettings : Solmevel.FileSettings
    {
        #region Instance
        /// <summary>
        /// The one instance that GetNextSchedule reads; values set on any other instance are not
        /// seen by the scheduler.
        /// </summary>
        public static readonly ApplicationSettings Instance = new ApplicationSettings();
        #endregion
        #region Core Properties
        [Solmevel.Default()]
        public ObservableCollection<DeviceData> Devices
        {
            get { return GetValue<ObservableCollection<DeviceData>>(); }
            set { SetValue(value); }
        }
        public bool ClearOnExport
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        [Solmevel.Default(true)]
        public bool HasDatabase
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string ConnectionString
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public bool TimeHasDatabase
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        [Solmevel.Default("Data Source=localhost;Initial Catalog=MinolinTime;Integrated Security=True")]
        public string TimeConnectionString
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool InOutHasDatabase
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        [Solmevel.Default("Data Source=localhost;Initial Catalog=dbDataCenter;Integrated Security=True")]
        public string InOutConnectionString
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public bool HasSchedule
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string Password
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Run times within a day. Each schedule branch calls Min() on this list when no slot
        /// qualifies, and LINQ's Min throws on an empty sequence, so scheduling needs at least one
        /// entry.
        /// </summary>
        [Solmevel.Default()]
        public ObservableCollection<TimeSpan> TimesOfTheDay
        {
            get { return GetValue<ObservableCollection<TimeSpan>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 0:Daily
        /// 1:Weekly
        /// 2:Monthly
        /// </summary>
        public byte PeriodType
        {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Number of days the daily rule skips ahead when no slot is left today; GetNextSchedule
        /// reads DayPeriod.Value, so it needs a value whenever PeriodType is 0.
        /// </summary>
        [Solmevel.Default((byte)1)]
        public byte? DayPeriod
        {
            get { return GetValue<byte?>(); }
            set { SetValue(value); }
        }
        [Solmevel.IgnoreSaving]
        public byte? MM
        {
            get { return GetValue<byte?>(); }
            set { SetValue(value); }
        }
        [Solmevel.IgnoreSaving]
        public byte? HH
        {
            get { return GetValue<byte?>(); }
            set { SetValue(value); }
        }
        [Solmevel.IgnoreSaving]
        public TimeSpan? SelectedTime
        {
            get { return GetValue<TimeSpan?>(); 
            }
            set { SetValue(value); }
        }
        /// <summary>
        /// Day-of-month switches for the monthly rule; GetNextSchedule matches each enabled entry's
        /// Index against the Shamsi day number of the date it checks.
        /// </summary>
        [Solmevel.Default((byte)30, true)]
        public Solmevel.BitManager MonthPeriod
        {
            get { return GetValue<Solmevel.BitManager>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Weekday switches for the weekly rule; each enabled entry's Index is matched against
        /// Utility.ToByte(DayOfWeek), where Saturday is 0 and Friday is 6. At least one entry must
        /// be enabled, because the wrap-around step calls First on the enabled entries.
        /// </summary>
        [Solmevel.Default((byte)7, true)]
        public Solmevel.BitManager WeekPeriod
        {
            get { return GetValue<Solmevel.BitManager>(); }
            set { SetValue(value); }
        }
        #endregion
        #region Helper Properties
        public IPv4? ServerIP
        {
            get { return GetValue<IPv4?>(); }
            set { SetValue(value); }
        }
        public int? ServerPort
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        #endregion
        #region Methods
        public override void LoadData()
        {
            base.LoadData();
        }
        /// <summary>
        /// Finds the next scheduled moment and returns the wait until it in milliseconds. A time of
        /// day counts as still available only if it is more than five minutes ahead of now, so a
        /// slot that is about to start is pushed to the next eligible day instead.
        /// </summary>
        public static long GetNextSchedule()
        {
            var now = DateTime.Now;
            var next = now.Date;
            var diff = now.TimeOfDay;
            var least = new TimeSpan(0, 5, 0);
            // PeriodType 0 is daily and 1 is weekly; every other value falls through to the
            // monthly rule.
            switch (Instance.PeriodType)
            {
                case 0:
                    // First picks the first qualifying entry in collection order, not necessarily
                    // the soonest, so the list order decides which slot wins. Example: with times
                    // 08:00 and 17:00 at 16:58 no slot qualifies (17:00 is only 2 minutes ahead),
                    // so the else branch gives 08:00 on the day DayPeriod days later.
                    if (Instance.TimesOfTheDay.Any(n => n - diff > least))
                    {
                        var data = Instance.TimesOfTheDay.First(n => n - diff > least);
                        next = next + data;
                    }
                    else
                    {
                        next = next.AddDays(Instance.DayPeriod.Value) + Instance.TimesOfTheDay.Min();
                    }
                    break;
                case 1:
                    // Today counts only when its weekday bit is set and some slot is still more
                    // than five minutes away.
                    if (Instance.WeekPeriod.Any(n => n.Value && n.Index == Utility.ToByte(next.DayOfWeek)) && Instance.TimesOfTheDay.Any(n => n - diff > least))
                    {
                        var data = Instance.TimesOfTheDay.First(n => n - diff > least);
                        next = next + data;
                    }
                    else
                    {
                        // Otherwise the first enabled weekday after today in WeekPeriod's order,
                        // within the same Saturday-based week: on Monday (2) with only Thursday
                        // (5) enabled, 5 - 2 = 3 days ahead, at the earliest time.
                        if (Instance.WeekPeriod.Any(n => n.Value && n.Index > Utility.ToByte(next.DayOfWeek)))
                        {
                            var data = Instance.WeekPeriod.First(n => n.Value && n.Index > Utility.ToByte(next.DayOfWeek));
                            next = next.AddDays((data.Index - Utility.ToByte(next.DayOfWeek))) + Instance.TimesOfTheDay.Min();
                        }
                        else
                        {
                            // No enabled day remains this week, so the date wraps into the next
                            // week: on Monday (2) with only Saturday (0) enabled, 0 - 2 + 7 = 5
                            // days ahead lands on Saturday.
                            var data = Instance.WeekPeriod.First(n => n.Value);
                            next = next.AddDays((data.Index - Utility.ToByte(next.DayOfWeek)) + 7) + Instance.TimesOfTheDay.Min();
                        }
                    }
                    break;
                default:
                    // Monthly rule: today is converted to a ShamsiDate, and its Day is compared
                    // with the MonthPeriod indices.
                    var shamsiDate = Solmevel.Localization.ShamsiDate.FromGregorian(next);
                    if (Instance.MonthPeriod.Any(n => n.Value && n.Index == shamsiDate.Day) && Instance.TimesOfTheDay.Any(n => n - diff > least))
                    {
                        var data = Instance.TimesOfTheDay.First(n => n - diff > least);
                        next = next + data;
                    }
                    else
                    {
                        // Moves to day 1 of the current Shamsi month (the constructor takes day,
                        // month, year); sMonth and sYear then act as a cursor for the month-length
                        // checks.
                        shamsiDate = new ShamsiDate(1, shamsiDate.Month, shamsiDate.Year);
                        var sMonth = shamsiDate.Month;
                        var sYear = shamsiDate.Year;
                        if (Instance.MonthPeriod.Any(n => n.Value && n.Index > shamsiDate.Day))
                        {
                            var data = Instance.MonthPeriod.First(n => n.Value && n.Index > shamsiDate.Day);
                            // Advances the cursor, wrapping month 12 to month 1 of the next year,
                            // until the chosen day number fits within that month's length.
                            while (data.Index > ShamsiDate.DaysInMonth(sMonth, sYear))
                            {
                                sMonth++;
                                if (sMonth > 12)
                                {
                                    sMonth = 1;
                                    sYear++;
                                }
                            }
                            shamsiDate = new ShamsiDate((byte)data.Index, shamsiDate.Month, shamsiDate.Year);
                        }
                        else
                        {
                            // Reached when no enabled entry has an Index above the day set just
                            // before. The search moves to the following month, and the first
                            // enabled day is placed in the first month from there that is long
                            // enough to hold it.
                            sMonth++;
                            if (sMonth > 12)
                            {
                                sMonth = 1;
                                sYear++;
                            }
                            var data = Instance.MonthPeriod.First(n => n.Value);
                            while (data.Index > ShamsiDate.DaysInMonth(sMonth, sYear))
                            {
                                sMonth++;
                                if (sMonth > 12)
                                {
                                    sMonth = 1;
                                    sYear++;
                                }
                            }
                            shamsiDate = new ShamsiDate((byte)data.Index, sMonth, sYear);
                        }
                        // Converts back to a Gregorian DateTime and adds the earliest time of day.
                        next = shamsiDate.ToDateTime() + Instance.TimesOfTheDay.Min();
                    }
                    break;
            }
            Program.Logger.AddLog("Next Event: " + next.ToString() + " Interval:" + (next - now).ToString());
            // The cast drops any fraction of a millisecond. Example: now 16:58 and next 08:00 the
            // following day differ by 15 h 2 min, returned as 54,120,000.
            return (long)(next - now).TotalMilliseconds;
        }
        #endregion
    }
}
