/*
 * Holds the client's settings as properties of a FileSettings subclass, each reading and writing
 * through the base GetValue/SetValue pair instead of its own backing field. One shared Instance is
 * built when the type is first used, so every caller reads and changes the same values. Device
 * list, database, schedule and password settings sit beside several IgnoreSaving properties that
 * carry view state such as an error flag, a message and a selected time.
 */
using Solmevel;
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using System.Windows;
using Minolin.Installer;

namespace Minolin.ZK.DeviceManager.Client.Common
{
    [IniFile("Settings")]
    [Serialization(SerializationType.AllExceptIgnored)]
    public class ApplicationSettings : FileSettings
    {
        /// <summary>
        /// Created once by the static initializer, so settings set here are seen by any other code
        /// that reads Instance.
        /// </summary>
        public static readonly ApplicationSettings Instance = new ApplicationSettings();

        #region General

        /// <summary>
        /// The empty object array gives the collection an empty default, not null.
        /// </summary>
        [Default(new object[] { })]
        public ObservableCollection<DeviceData> Devices { get => GetValue<ObservableCollection<DeviceData>>(); set => SetValue(value); }
        public bool ClearOnExport { get => GetValue<bool>(); set => SetValue(value); }

        public bool HasDatabase { get => GetValue<bool>(); set => SetValue(value); }
        /// <summary>
        /// The default targets the local default instance with Windows integrated authentication,
        /// not a stored user and password.
        /// </summary>
        [Default("Data Source=.;Initial Catalog=dbDataCenter;Integrated Security=True")]
        public string ConnectionString { get => GetValue<string>(); set => SetValue(value); }

        public bool HasSchedule { get => GetValue<bool>(); set => SetValue(value); }
        public string Password { get => GetValue<string>(); set => SetValue(value); }
        [Default(new object[] { })]
        public ObservableCollection<TimeSpan> TimesOfTheDay { get => GetValue<ObservableCollection<TimeSpan>>(); set => SetValue(value); }
        public byte PeriodType { get => GetValue<byte>(); set => SetValue(value); }
        /// <summary>
        /// Nullable, but it defaults to 1 rather than null.
        /// </summary>
        [Default((byte)1)]
        public byte? DayPeriod { get => GetValue<byte?>(); set => SetValue(value); }

        /// <summary>
        /// Marked IgnoreSaving, so the AllExceptIgnored serialization set on the class leaves this
        /// and the other marked properties out.
        /// </summary>
        [IgnoreSaving]
        public bool IsError { get => GetValue<bool>(); set => SetValue(value); }
        [IgnoreSaving]
        public string Message { get => GetValue<string>(); set => SetValue(value); }
        [IgnoreSaving]
        public byte? MM { get => GetValue<byte?>(); set => SetValue(value); }
        [IgnoreSaving]
        public byte? HH { get => GetValue<byte?>(); set => SetValue(value); }
        [IgnoreSaving]
        public TimeSpan? SelectedTime { get => GetValue<TimeSpan?>(); set => SetValue(value); }
        [Default((byte)30, true)]
        public BitManager MonthPeriod { get => GetValue<BitManager>(); set => SetValue(value); }
        [Default((byte)7, true)]
        public BitManager WeekPeriod { get => GetValue<BitManager>(); set => SetValue(value); }

        #endregion
    }
}
