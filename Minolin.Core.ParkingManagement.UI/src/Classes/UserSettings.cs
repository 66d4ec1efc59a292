/*
 * Stores user choices for the parking UI in a settings class built on FileSettings and marked for
 * JSON serialization: the selected parking, doors, relays and monitor, serial-port and POS values,
 * the user name and database connection details. One shared static instance is created when the
 * type is first used. Every property reads through GetValue and writes through SetValue from the
 * base class, so storage behaviour lives there. The database-related properties and
 * AuthenticationMode check the current value before writing. Two small data holders sit beside it:
 * one with a title, status and detail, and one with a key and name.
 */
namespace Minolin.Core.ParkingManagement.UI.Classes
{
    /// <summary>
    /// Carries a title, a numeric status and a detail text as plain settable properties, with no
    /// behaviour of its own.
    /// </summary>
    public class ProblemDetails
    {
        public string Title { get; set; }
        public int Status { get; set; }
        public string Detail { get; set; }

    }
    [Serialization(SerializationType.Json)]
    public class UserSettings : FileSettings
    {
        /// <summary>
        /// Assigned once by the static constructor below and readonly, so the reference cannot be
        /// replaced afterwards; the implicit public constructor still allows other instances.
        /// </summary>
        public static readonly UserSettings Instanse;
        static UserSettings()
        {
            Instanse = new UserSettings();
        }
        #region Properties

        /// <summary>
        /// Neither accessor passes a key, so GetValue and SetValue alone decide which stored entry
        /// each property maps to.
        /// </summary>
        public long? SelectedParkingID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? SelectedEnterDoorID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? SelectedExitDoorID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public string SelectedEnterDoorName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string ComPort
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string BaudRate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool? RegisterAutoLog
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

        public string PosKey
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string PosPort
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string PosIP
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string SelectedExitDoorName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public long? SelectedEnterDoorRelayID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? SelectedExitDoorRelayID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public long? SelectedExitDoorMonitorID
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }

        public string UserName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        /// <summary>
        /// Reads the current value through the getter and calls SetValue only when it differs. For
        /// example, assigning the same name twice makes one SetValue call, not two. The same guard
        /// is used by DbPassword, DbUserName, AuthenticationMode and ServerName.
        /// </summary>
        public string DbName
        {
            get => GetValue<string>();
            set
            {
                if (value != this.DbName)
                {
                    SetValue(value);
                }
            }
        }

        public string DbPassword
        {
            get => GetValue<string>();
            set
            {
                if (value != this.DbPassword)
                {
                    SetValue(value);
                }
            }
        }

        public string DbUserName
        {
            get => GetValue<string>();
            set
            {
                if (value != this.DbUserName)
                {
                    SetValue(value);
                }
            }
        }

        public bool AuthenticationMode
        {
            get => GetValue<bool>();
            set
            {
                if (value != this.AuthenticationMode)
                {
                    SetValue(value);
                }
            }
        }

        public string ServerName
        {
            get => GetValue<string>();
            set
            {
                if (value != this.ServerName)
                {
                    SetValue(value);
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Pairs a key with a name; nothing in UserSettings refers to it.
    /// </summary>
    public class PosType
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }
}
