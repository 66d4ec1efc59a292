/*
 * Holds the date-time dialog's bindable state in DataEntity's value store through GetValue and
 * SetValue.
 */
using Solmevel;
using System;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    public class DeviceSettingsViewModel : DataEntity
    {
        /// <summary>
        /// Starts in system-clock mode and not busy, so OK sends the PC's current time unless the
        /// user switches mode.
        /// </summary>
        public DeviceSettingsViewModel()
        {
            SystemDateTime = true;
            NotInProgress = true;
        }
        public bool SystemDateTime
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public DateTime? OldDateTime
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// DeviceSettings reads only its hours, minutes and seconds.
        /// </summary>
        public Time? NewTime
        {
            get { return GetValue<Time?>(); }
            set { SetValue(value); }
        }
        public DateTime? NewDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        public bool NotInProgress
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string StatusMessage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }
}
