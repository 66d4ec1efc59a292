/*
 * Holds the state that the device setting window binds to: a nullable date and time, the language
 * and function-mode choice lists with their current selections, and an enable flag and a checked
 * flag for each of the four settings. Every property reads and writes through the base class's
 * GetValue/SetValue under a key string equal to the property name. The window's change handler
 * compares against those same strings, so a key must not be renamed on its own. The window sets
 * each enable flag when the loaded settings carry that value, and reads the flags when it builds
 * what to write.
 */
using Solmevel;
using Minolin.Presentation.Markup;
using System;
using System.Collections.ObjectModel;

namespace Minolin.DeviceConsole.UI
{
    public class DeviceSettingViewModel : DataEntity
    {
        /// <summary>
        /// Null when the field is cleared; the window then shows an error and may refill it. Only
        /// the year, month and day of this value are written to devices.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return GetValue<DateTime?>("Date");
            }
            set
            {
                SetValue("Date", value);
            }
        }

        /// <summary>
        /// Only hours, minutes and seconds are written; for example 1.02:03:04.5 is sent as
        /// 02:03:04.
        /// </summary>
        public TimeSpan? GeneralTime
        {
            get
            {
                return GetValue<TimeSpan?>("GeneralTime");
            }
            set
            {
                SetValue("GeneralTime", value);
            }
        }

        /// <summary>
        /// Each item's ID is the integer value of a Language member, so SelectedLanguage can be
        /// found by casting a loaded setting's language to int.
        /// </summary>
        public ObservableCollection<NameIDPair> Language
        {
            get
            {
                return GetValue<ObservableCollection<NameIDPair>>("Language");
            }
            set
            {
                SetValue<ObservableCollection<NameIDPair>>("Language", value);
            }
        }

        public ObservableCollection<NameIDPair> FunctionModes
        {
            get
            {
                return GetValue<ObservableCollection<NameIDPair>>("FunctionModes");
            }
            set
            {
                SetValue<ObservableCollection<NameIDPair>>("FunctionModes", value);
            }
        }

        public NameIDPair SelectedLanguage
        {
            get
            {
                return GetValue<NameIDPair>("SelectedLanguage");
            }
            set
            {
                SetValue("SelectedLanguage", value);
            }
        }

        /// <summary>
        /// Null when no item in FunctionModes has the loaded mode's ID; a null selection means no
        /// function mode is written.
        /// </summary>
        public NameIDPair SeletedFunctionMode
        {
            get
            {
                return GetValue<NameIDPair>("SeletedFunctionMode");
            }
            set
            {
                SetValue("SeletedFunctionMode", value);
            }
        }

        /// <summary>
        /// True only when the first loaded setting has a date; when false, no date is written at
        /// all.
        /// </summary>
        public bool IsDateEnable
        {
            get
            {
                return GetValue<bool>("IsDateEnable");
            }
            set
            {
                SetValue("IsDateEnable", value);
            }
        }

        /// <summary>
        /// When cleared while the date is enabled, each device keeps its own loaded date instead of
        /// the one shown.
        /// </summary>
        public bool IsDateChecked
        {
            get
            {
                return GetValue<bool>("IsDateChecked");
            }
            set
            {
                SetValue("IsDateChecked", value);
            }
        }

        public bool IsTimeEnable
        {
            get
            {
                return GetValue<bool>("IsTimeEnable");
            }
            set
            {
                SetValue("IsTimeEnable", value);
            }
        }

        public bool IsTimeChecked
        {
            get
            {
                return GetValue<bool>("IsTimeChecked");
            }
            set
            {
                SetValue("IsTimeChecked", value);
            }
        }

        public bool IsLanguageEnable
        {
            get
            {
                return GetValue<bool>("IsLanguageEnable");
            }
            set
            {
                SetValue("IsLanguageEnable", value);
            }
        }

        public bool IsLanguageChecked
        {
            get
            {
                return GetValue<bool>("IsLanguageChecked");
            }
            set
            {
                SetValue("IsLanguageChecked", value);
            }
        }

        public bool IsFunctionModeEnable
        {
            get
            {
                return GetValue<bool>("IsFunctionModeEnable");
            }
            set
            {
                SetValue("IsFunctionModeEnable", value);
            }
        }

        public bool IsFunctionModeChecked
        {
            get
            {
                return GetValue<bool>("IsFunctionModeChecked");
            }
            set
            {
                SetValue("IsFunctionModeChecked", value);
            }
        }
    }
}
