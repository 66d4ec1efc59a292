/*
 * Bindable state for the export window: device choice, date mode and dates, output format,
 * progress and status text, and the loaded logs, each read and written through GetValue and
 * SetValue under its own name.
 */
using System;
using System.Collections.Generic;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    /// <summary>
    /// View model for ExportLogs. Each property is kept by name in Solmevel.DataEntity, and the names
    /// must match the strings the window tests in PropertyChanged.
    /// </summary>
    public class ExportLogsViewModel : Solmevel.DataEntity
    {
        /// <summary>
        /// Defaults: progress bar hidden, no request running, the all-dates mode and the complete
        /// output format.
        /// </summary>
        public ExportLogsViewModel()
        {
            ProgressVisibility = System.Windows.Visibility.Hidden;
            NoProgress = true;
            IsAll = true;
            IsCompleteFormat = true;
        }

        /// <summary>
        /// Null until a device is picked, and the get-logs handler refuses to run without one.
        /// </summary>
        public int? SelectedDeviceID
        {
            get { return GetValue<int?>("SelectedDeviceID"); }
            set { SetValue("SelectedDeviceID", value); }
        }

        public string StatusMessage
        {
            get { return GetValue<string>("StatusMessage"); }
            set { SetValue("StatusMessage", value); }
        }

        public System.Windows.Visibility ProgressVisibility
        {
            get { return GetValue<System.Windows.Visibility>("ProgressVisibility"); }
            set { SetValue("ProgressVisibility", value); }
        }

        /// <summary>
        /// Replaced as a whole after each fetch and null before the first; export treats null and
        /// empty alike.
        /// </summary>
        public List<AttendanceLog> AttendanceLogs
        {
            get { return GetValue<List<AttendanceLog>>("AttendanceLogs"); }
            set { SetValue("AttendanceLogs", value); }
        }

        /// <summary>
        /// True or false when every selected row agrees, null when they differ or nothing is
        /// selected.
        /// </summary>
        public bool? SelectAll
        {
            get { return GetValue<bool?>("SelectAll"); }
            set { SetValue("SelectAll", value); }
        }


        public bool NoProgress
        {
            get { return GetValue<bool>("NoProgress"); }
            set { SetValue("NoProgress", value); }
        }

        public bool IsAll
        {
            get { return GetValue<bool>("IsAll"); }
            set { SetValue("IsAll", value); }
        }

        /// <summary>
        /// When true, the fetch uses today for both bounds and ignores FromDate and ToDate.
        /// </summary>
        public bool IsToday
        {
            get { return GetValue<bool>("IsToday"); }
            set { SetValue("IsToday", value); }
        }

        public bool IsRange
        {
            get { return GetValue<bool>("IsRange"); }
            set { SetValue("IsRange", value); }
        }

        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue("FromDate", value); }
        }

        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue("ToDate", value); }
        }

        /// <summary>
        /// The export handler tests this first, then IsZKFormat, and uses the complete layout
        /// otherwise.
        /// </summary>
        public bool IsOldFormat
        {
            get { return GetValue<bool>("IsOldFormat"); }
            set { SetValue("IsOldFormat", value); }
        }

        public bool IsCompleteFormat
        {
            get { return GetValue<bool>("IsCompleteFormat"); }
            set { SetValue("IsCompleteFormat", value); }
        }

        public bool IsZKFormat
        {
            get { return GetValue<bool>("IsZKFormat"); }
            set { SetValue("IsZKFormat", value); }
        }

        /// <summary>
        /// Returns a fresh view model with the constructor's defaults.
        /// </summary>
        protected override Solmevel.DataEntity CreateInstance()
        {
            return new ExportLogsViewModel();
        }
    }
}
