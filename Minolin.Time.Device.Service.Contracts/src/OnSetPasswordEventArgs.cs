/*
 * Carry IDeviceManager's date-time, password, calendar and language calls between each operation
 * and its event handlers. Set args hold the requested value behind a private setter. Get args hold
 * a settable result that keeps its default, with ReturnValue Success, until a handler writes it.
 */
using Solmevel.ServiceModel;
using System;

namespace Minolin.Time.Device.Service
{
    public class OnSetDateTimeEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// The DateTime? is stored as given, null included; this args type does not say what null
        /// requests.
        /// </summary>
        public OnSetDateTimeEventArgs(int deviceID, DateTime? dateTime)
        {
            this.DeviceID = deviceID;
            this.DateTime = dateTime;
        }

        public int DeviceID { get; private set; }

        public DateTime? DateTime { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetDateTimeEventArgs : HostOperationEventArgs
    {
        public OnGetDateTimeEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }

        /// <summary>
        /// Stays null until a handler sets it, which keeps an unset result distinct from any real
        /// time.
        /// </summary>
        public DateTime? DateTime { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetPasswordEventArgs : HostOperationEventArgs
    {
        public OnSetPasswordEventArgs(int deviceID, string password)
        {
            this.DeviceID = deviceID;
            this.Password = password;
        }
        public int DeviceID { get; private set; }

        /// <summary>
        /// The password string is stored as given, with no length or null check.
        /// </summary>
        public string Password { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetCalendarTypeEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// The requested calendar is fixed at construction; handlers can read it but not change it.
        /// </summary>
        public OnSetCalendarTypeEventArgs(int deviceID, CalendarType calendarType)
        {
            this.DeviceID = deviceID;
            this.CalendarType = calendarType;
        }

        public int DeviceID { get; private set; }

        public CalendarType CalendarType { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetCalendarTypeEventArgs : HostOperationEventArgs
    {
        public OnGetCalendarTypeEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }

        /// <summary>
        /// Starts as Jalali, the zero value, so an unset result reads as Jalali with ReturnValue
        /// Success.
        /// </summary>
        public CalendarType CalendarType { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetLanguageEventArgs : HostOperationEventArgs
    {
        public OnSetLanguageEventArgs(int deviceID, Language language)
        {
            this.DeviceID = deviceID;
            this.Language = language;
        }
        public int DeviceID { get; private set; }

        public Language Language { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetLanguageEventArgs : HostOperationEventArgs
    {
        public OnGetLanguageEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }

        /// <summary>
        /// Starts at default(Language), the enum's zero value, until a handler sets it.
        /// </summary>
        public Language Language { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
}
