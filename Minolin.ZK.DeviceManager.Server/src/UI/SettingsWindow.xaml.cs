/*
 * Hosts the settings dialog, which binds its controls directly to the shared settings object in
 * GlobalData, plus the value converters and error item type its bindings use. OK runs Validate to
 * rebuild the error list, then ShowError to reveal or hide the error panel. Only when no errors
 * remain are the times sorted, saved and the dialog accepted. Any other close reloads the settings
 * from storage, because edits are written straight into the shared object while the dialog is
 * open.
 */
namespace Minolin.ZK.DeviceManager.Server.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Solmevel;
    using Solmevel.Presentation.Converters;
    using Solmevel.Presentation.Controls;
    using Solmevel.Presentation.Markup;
    using Minolin.ZK.DeviceManager.Server.Common;
    using Minolin.ZK.DeviceManager.Server.Common.Ipc;
    using Minolin.ZK.DeviceManager.Server.Properties;

    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// Created once and bound as the error list's source, so Validate only clears and refills
        /// it and the bound list follows the collection's change notifications.
        /// </summary>
        private ObservableCollection<ErrorItem> prvErrors;

        public SettingsWindow()
        {
            this.InitializeComponent();

            this.prvErrors = new ObservableCollection<ErrorItem>();

            this.uxErrorContainer.ItemsSource = this.prvErrors;
            // Reading GlobalData.Settings runs GlobalData's static constructor on first use, so
            // the settings are loaded before any binding reads them.
            this.DataContext = GlobalData.Settings;
        }

        /// <summary>
        /// Rebuilds the error list from the current settings without touching the UI panels;
        /// ShowError decides whether to display it.
        /// </summary>
        private void Validate()
        {
            this.prvErrors.Clear();

            if (GlobalData.Settings.ServerIP == null)
            {
                // The title is the label resource minus its final character.
                this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.PSAddressIP.Substring(0, Properties.Resources.PSAddressIP.Length - 1), Description = Properties.Resources.InvalidAddressIP });
            }

            // A missing port passes; only a present value outside 1..65535 fails, so 0 and 70000
            // are both reported.
            if (GlobalData.Settings.ServerPort != null && (GlobalData.Settings.ServerPort.Value <= 0 || GlobalData.Settings.ServerPort.Value > 65535))
            {
                this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.PSPort.Substring(0, Properties.Resources.PSPort.Length - 1), Description = Properties.Resources.InvalidDevicePort });
            }

            if (GlobalData.Settings.HasDatabase)
            {
                if (string.IsNullOrEmpty(GlobalData.Settings.ConnectionString))
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.SpecificDatabase, Description = Properties.Resources.DatabaseSpecificationIinvalid });
                }
            }

            if (GlobalData.Settings.TimeHasDatabase)
            {
                if (string.IsNullOrEmpty(GlobalData.Settings.TimeConnectionString))
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.TimeWeb, Description = Properties.Resources.DatabaseTimeWebIinvalid });
                }
            }

            // Only one period check runs, picked by PeriodType (0 daily, 1 weekly, 2 monthly); the
            // hours check below runs for every schedule type.
            if (GlobalData.Settings.HasSchedule)
            {
                // A daily period needs a value other than null or 0.
                if (GlobalData.Settings.PeriodType == 0 && (GlobalData.Settings.DayPeriod == null || GlobalData.Settings.DayPeriod == 0))
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.DailySchedule, Description = Properties.Resources.DailyPeriodShouldGreaterThanZero });
                }
                else if (GlobalData.Settings.PeriodType == 1 && !GlobalData.Settings.WeekPeriod.Any(n => n.Value))
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.WeeklySchedule, Description = Properties.Resources.PleaseSelectLeastOneDayOfWeek });
                }
                else if (GlobalData.Settings.PeriodType == 2 && !GlobalData.Settings.MonthPeriod.Any(n => n.Value))
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.MonthlySchedule, Description = Properties.Resources.PleaseSelectLeastOneDayOfMonth });
                }

                if (GlobalData.Settings.TimesOfTheDay.Count == 0)
                {
                    this.prvErrors.Add(new ErrorItem { Title = Properties.Resources.HoursSchedule, Description = Properties.Resources.PleaseSpecifyLeastOneHourOfDay });
                }
            }
        }

        /// <summary>
        /// On success, setting DialogResult to true closes the dialog, and Window_Closed then skips
        /// the reload.
        /// </summary>
        private void uxOkButton_Click(object sender, RoutedEventArgs e)
        {
            Validate();

            if (!ShowError())
            {
                // Replaces the collection with a sorted copy so the times are saved in ascending
                // order.
                GlobalData.Settings.TimesOfTheDay = new ObservableCollection<TimeSpan>(
                    GlobalData.Settings.TimesOfTheDay.OrderBy(n => n));

                GlobalData.Settings.SaveData();

                this.DialogResult = true;
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Adds HH:MM to the schedule only if no existing time lies strictly within five minutes of
        /// it; times exactly five minutes apart are accepted.
        /// </summary>
        private void uxAddTimeButton_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalData.Settings.HH != null && GlobalData.Settings.MM != null)
            {
                // HH and MM are checked against 23 and 59 here, so newTime is always below one
                // day.
                if (GlobalData.Settings.MM > 59 || GlobalData.Settings.HH > 23)
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.TheClockEnterIsNotValid;
                }
                else
                {
                    this.uxStatusBarLabel.Text = "";
                    bool valid = true;
                    var newTime = new TimeSpan(GlobalData.Settings.HH.Value, GlobalData.Settings.MM.Value, 0);
                    var delta = new TimeSpan(0, 5, 0);
                    var day = new TimeSpan(1, 0, 0, 0);
                    var ts1 = newTime - delta;
                    var ts2 = newTime + delta;
                    // Near midnight the window crosses the day boundary, so the window and the
                    // existing times are both shifted onto a 0..48 hour scale. Example: adding
                    // 00:02 gives the window 23:57..24:07; existing times up to 23:55 move forward
                    // a day, so 00:00 becomes 24:00 and is rejected, while 23:58 stays and is also
                    // rejected.
                    if (ts1 < TimeSpan.Zero)
                    {
                        ts1 += day;
                        ts2 += day;
                        valid = !GlobalData.Settings.TimesOfTheDay.Select(n => n <= day - delta ? n + day : n).Any(n => n > ts1 && n < ts2);
                    }
                    else if (ts2 > day)
                    {
                        valid = !GlobalData.Settings.TimesOfTheDay.Select(n => n < delta ? n + day : n).Any(n => n > ts1 && n < ts2);
                    }
                    else
                    {
                        valid = !GlobalData.Settings.TimesOfTheDay.Any(n => n > ts1 && n < ts2);
                    }

                    if (!valid)
                    {
                        MessageBox.Show(Properties.Resources.ValidationScheduleMessage, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        GlobalData.Settings.TimesOfTheDay.Add(newTime);
                    }
                }
            }
            else
            {
                this.uxStatusBarLabel.Text = Properties.Resources.TheClockEnterIsNotValid;
            }
        }

        /// <summary>
        /// Removes the selected time by value; with nothing selected it shows a message instead.
        /// </summary>
        private void uxRemoveTimeButton_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalData.Settings.SelectedTime != null)
            {
                this.uxStatusBarLabel.Text = "";
                GlobalData.Settings.TimesOfTheDay.Remove(GlobalData.Settings.SelectedTime.Value);
            }
            else
            {
                MessageBox.Show(Properties.Resources.PleaseSelectHours, Properties.Resources.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
        }

        /// <summary>
        /// Shows or hides the error panel and its backing border together, and returns true when
        /// errors exist, which blocks saving.
        /// </summary>
        private bool ShowError()
        {
            if (prvErrors.Count > 0)
            {
                this.uxDummyBorder.Visibility = Visibility.Visible;
                this.uxErrorContainer.Visibility = Visibility.Visible;
            }
            else
            {
                this.uxDummyBorder.Visibility = Visibility.Collapsed;
                this.uxErrorContainer.Visibility = Visibility.Collapsed;
            }

            return prvErrors.Count > 0;
        }

        /// <summary>
        /// A null or false DialogResult means the dialog was not accepted, so reloading discards
        /// the edits the bindings already wrote into the shared settings.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.DialogResult != true)
            {
                GlobalData.Settings.LoadData();
            }
        }

        /// <summary>
        /// Shows messages raised by the database connector control in the status bar.
        /// </summary>
        private void SqlDatabaseConnector_ErrorMessage(object sender, MessageAvailableEventArgs e)
        {
            this.uxStatusBarLabel.Text = e.Message;
        }
    }

    /// <summary>
    /// Holds the process-wide settings instance that this window binds to.
    /// </summary>
    public static class GlobalData
    {
        public static ApplicationSettings Settings;
        /// <summary>
        /// Runs once, on first access to GlobalData, creating the settings and loading the stored
        /// values.
        /// </summary>
        static GlobalData()
        {
            Settings = new ApplicationSettings();
            Settings.LoadData();
        }
    }

    /// <summary>
    /// One-way converter from a connection state to fixed display text; states not listed yield an
    /// empty string.
    /// </summary>
    [ValueConversion(typeof(ConnectionState), typeof(string))]
    public class StateConverter : ValueConverterBase<ConnectionState, string>
    {
        /// <summary>
        /// Converting back is not supported, so bindings using this converter must be one-way.
        /// </summary>
        protected override ConnectionState ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        protected override string ConvertOverride(ConnectionState value)
        {
            switch (value)
            {
                case ConnectionState.Unknown: return "نا معلوم";
                case ConnectionState.Disconnected: return "عدم اتصال";
                case ConnectionState.Connecting: return "در حال اتصال";
                case ConnectionState.Connected: return "متصل";
                case ConnectionState.IncorrectPassword: return "خطای رمز دستگاه";
            }

            return "";
        }
    }

    /// <summary>
    /// One-way converter from an in/out mode to fixed display text; modes not listed yield an empty
    /// string.
    /// </summary>
    public class InOutTypeConverter : ValueConverterBase<InOutMode, string>
    {
        protected override InOutMode ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        protected override string ConvertOverride(InOutMode value)
        {
            switch(value)
            {
                case InOutMode.CheckIn: return "ورود";
                case InOutMode.CheckOut: return "خروج";
                case InOutMode.BreakOut: return "تاخیر سرویس";
                case InOutMode.OtIn: return "مأموریت";
                case InOutMode.OtOut: return "مرخصی";
                case InOutMode.Normal: return "عادی";
            }

            return "";
        }
    }

    /// <summary>
    /// Maps a zero-based day index to the matching entry of WeekDayNames.
    /// </summary>
    public class WeekDayConverter : ValueConverterBase<int, string>
    {
        public static readonly string[] WeekDayNames =
        {
            "شنبه",
            "یکشنبه",
            "دوشنبه",
            "سه شنبه",
            "چهار شنبه",
            "پنجشنبه",
            "جمعه"
        };

        protected override int ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        protected override string ConvertOverride(int value)
        {
            // The value is used directly as an index, so only 0 through 6 are valid.
            return WeekDayNames[value];
        }
    }

    /// <summary>
    /// One-way converter that turns a zero-based day-of-month index into its one-based label, e.g.
    /// 0 becomes "1" and 30 becomes "31".
    /// </summary>
    public class MonthDayConverter : ValueConverterBase<int, string>
    {
        protected override int ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        protected override string ConvertOverride(int value)
        {
            return (value + 1).ToString();
        }
    }

    /// <summary>
    /// One entry in the error list; Validate fills both parts from the resource strings.
    /// </summary>
    public class ErrorItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
