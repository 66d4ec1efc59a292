/*
 * Exposes one shared settings object whose date and conflict-flag properties are stored as keyed
 * values through the inherited GetValue and SetValue. Its static constructor loads stored values,
 * overwrites LastDate with the current local time and saves, so first use of the class records
 * that moment.
 */
using System;

using Solmevel;

namespace Minolin.DeviceConsole.ServerTimeMonitoring.Entity {
    [IniFile("CheckTime")]
    [Serialization((SerializationType) 0x2)]
    public class ServiceSetting : FileSettings {
        public static ServiceSetting Instance;

        static ServiceSetting() {
            Instance = new ServiceSetting();
            // Load failures are swallowed, so construction still reaches the save.
            try {
                Instance.LoadData();
            } catch { }

            Instance.LastDate = DateTime.Now;
            Instance.SaveData();
        }
        #region Properties

        public DateTime? LastDate {
            get { return GetValue<DateTime?>("LastDate"); }
            set { SetValue("LastDate", value); }
        }

        public DateTime? LastDateWithoutConflict {
            get { return GetValue<DateTime?>("LastDateWithoutConflict"); }
            set { SetValue("LastDateWithoutConflict", value); }
        }

        public DateTime? NewDateWithConflict {
            get { return GetValue<DateTime?>("NewDateWithConflict"); }
            set { SetValue("NewDateWithConflict", value); }
        }

        public bool HasDateTimeConflict {
            get { return GetValue<bool>("HasDateTimeConflict"); }
            set { SetValue("HasDateTimeConflict", value); }
        }

        #endregion
    }
}
