/*
 * Holds the state of a dialog that sets the clock of one or more devices: whether to send the
 * system clock or an entered date and/or time, the device's current reading, whether a request is
 * running, and a status text. Each property reads and writes through the base class's keyed
 * GetValue/SetValue store, using its own name as the key.
 */
using System;
using Solmevel;

namespace Minolin.ZK.DeviceManager.Server.UI
{
    public class DeviceSettingsViewModel : DataEntity
    {
        public DeviceSettingsViewModel()
        {
            // Starts on the system-clock option and in the idle state, so OK can be used and the
            // controls are enabled before any reading arrives.
            this.SystemDateTime = true;
            this.NotInProgress = true;
        }
        public bool SystemDateTime
        {
            get { return GetValue<bool>("SystemDateTime"); }
            set { SetValue<bool>("SystemDateTime", value); }
        }
        public bool ChangeTime
        {
            get { return GetValue<bool>("ChangeTime"); }
            set { SetValue<bool>("ChangeTime", value); }
        }
        /// <summary>
        /// Stays null until a single device is read successfully, and goes back to null on any
        /// failed read.
        /// </summary>
        public DateTime? OldDateTime
        {
            get { return GetValue<DateTime?>("OldDateTime"); }
            set { SetValue<DateTime?>("OldDateTime", value); }
        }
        public bool ChangeDate
        {
            get { return GetValue<bool>("ChangeDate"); }
            set { SetValue<bool>("ChangeDate", value); }
        }
        public TimeSpan? NewTime
        {
            get { return GetValue<TimeSpan?>("NewTime"); }
            set { SetValue<TimeSpan?>("NewTime", value); }
        }
        public DateTime? NewDate
        {
            get { return GetValue<DateTime?>("NewDate"); }
            set { SetValue<DateTime?>("NewDate", value); }
        }
        /// <summary>
        /// Set to false while a device read is pending and back to true when it ends.
        /// </summary>
        public bool NotInProgress
        {
            get { return GetValue<bool>("NotInProgress"); }
            set { SetValue<bool>("NotInProgress", value); }
        }
        public string StatusMessage
        {
            get { return GetValue<string>("StatusMessage"); }
            set { SetValue<string>("StatusMessage", value); }
        }
    }
}
