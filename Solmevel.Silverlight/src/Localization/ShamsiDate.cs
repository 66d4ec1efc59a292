using System;
using System.Globalization;

namespace Solmevel.Silverlight.Localization
{
    /// <summary>
    /// A date of the Iranian (Jalali) calendar. The conversion to and from the Gregorian calendar,
    /// the month lengths and the leap years follow the framework's PersianCalendar.
    /// </summary>
    public struct ShamsiDate : IFormattable, IComparable<ShamsiDate>, IEquatable<ShamsiDate>
    {
        private static readonly PersianCalendar Calendar = new PersianCalendar();
        internal static readonly string[] DayOfWeekNames = { "یکشنبه", "دوشنبه", "سه شنبه", "چهارشنبه", "پنجشنبه", "جمعه", "شنبه" };

        private ushort prvYear;
        private byte prvMonth;
        private byte prvDay;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a day the calendar does not have.
        /// </summary>
        public ShamsiDate(byte day, byte month, ushort year)
        {
            if (!CheckDate(day, month, year))
                throw new ArgumentOutOfRangeException("day", String.Format("{0}/{1}/{2} is not a valid Shamsi date.", year, month, day));
            prvDay = day;
            prvMonth = month;
            prvYear = year;
        }

        public ushort Year { get { return prvYear; } set { prvYear = value; } }
        public byte Month { get { return prvMonth; } set { prvMonth = value; } }
        public byte Day { get { return prvDay; } set { prvDay = value; } }

        public bool IsLeap { get { return IsLeapYear(prvYear); } }

        public string DayOfWeekName
        {
            get { return DayOfWeekNames[(int)ToDateTime().DayOfWeek]; }
        }

        public static ShamsiDate Today
        {
            get { return FromGregorian(DateTime.Today); }
        }

        public static ShamsiDate FromGregorian(DateTime date)
        {
            return new ShamsiDate((byte)Calendar.GetDayOfMonth(date), (byte)Calendar.GetMonth(date), (ushort)Calendar.GetYear(date));
        }

        public DateTime ToDateTime()
        {
            return Calendar.ToDateTime(prvYear, prvMonth, prvDay, 0, 0, 0, 0);
        }

        public static bool IsLeapYear(ushort year)
        {
            return Calendar.IsLeapYear(year);
        }

        public static int DaysInMonth(byte month, ushort year)
        {
            return Calendar.GetDaysInMonth(year, month);
        }

        public static bool CheckDate(byte day, byte month, ushort year)
        {
            return year >= 1 && year <= Calendar.GetYear(Calendar.MaxSupportedDateTime) - 1
                && month >= 1 && month <= 12
                && day >= 1 && day <= DaysInMonth(month, year);
        }

        /// <summary>
        /// Reads year, month and day in that order, separated by '/', '-' or '.'.
        /// </summary>
        public static ShamsiDate Parse(string text)
        {
            ShamsiDate result;
            if (!TryParse(text, out result))
                throw new FormatException("'" + text + "' is not a Shamsi date in year/month/day form.");
            return result;
        }

        public static bool TryParse(string text, out ShamsiDate result)
        {
            result = default(ShamsiDate);
            if (String.IsNullOrEmpty(text))
                return false;
            string[] parts = text.Trim().Split('/', '-', '.');
            ushort year;
            byte month, day;
            if (parts.Length != 3
                || !UInt16.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out year)
                || !Byte.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out month)
                || !Byte.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out day)
                || !CheckDate(day, month, year))
                return false;
            result = new ShamsiDate(day, month, year);
            return true;
        }

        /// <summary>
        /// The date that many days later (earlier for a negative count).
        /// </summary>
        public static ShamsiDate operator +(ShamsiDate date, int days)
        {
            return FromGregorian(date.ToDateTime().AddDays(days));
        }

        /// <summary>
        /// The date that many days earlier.
        /// </summary>
        public static ShamsiDate operator -(ShamsiDate date, int days)
        {
            return date + -days;
        }

        /// <summary>
        /// The next day.
        /// </summary>
        public static ShamsiDate operator ++(ShamsiDate date)
        {
            return date + 1;
        }

        /// <summary>
        /// The day's place in the Iranian week, which starts on Saturday: Saturday 0 ... Friday 6.
        /// </summary>
        public byte DayOfWeek
        {
            get { return (byte)(((int)ToDateTime().DayOfWeek + 1) % 7); }
        }

        /// <summary>
        /// As yyyy/mm/dd, e.g. 1393/01/01.
        /// </summary>
        public override string ToString()
        {
            return ToString("yyyy/mm/dd", null);
        }

        /// <summary>
        /// Formats with the provider's ICustomFormatter when it has one, otherwise with
        /// ShamsiDateFormatter's patterns.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            ICustomFormatter formatter = formatProvider == null ? null : formatProvider.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
            return (formatter ?? new ShamsiDateFormatter()).Format(format, this, formatProvider);
        }

        public int CompareTo(ShamsiDate other)
        {
            int result = prvYear.CompareTo(other.prvYear);
            if (result == 0)
                result = prvMonth.CompareTo(other.prvMonth);
            return result == 0 ? prvDay.CompareTo(other.prvDay) : result;
        }

        public bool Equals(ShamsiDate other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is ShamsiDate && Equals((ShamsiDate)obj);
        }

        public override int GetHashCode()
        {
            return (prvYear << 9) | (prvMonth << 5) | prvDay;
        }
    }
}
