/*
 * Holds a time of day as three range-checked bytes and converts it to and from the fixed
 * "hh:mm:ss" text. Parse defers to TryParse, which checks ranges itself, so bad text gives false
 * rather than a constructor exception. Equality, hashing and ordering all compare the count of
 * seconds since midnight.
 */
using System;
using System.Text.RegularExpressions;

namespace Solmevel
{
    /// <summary>
    /// A time of day without a date: hours 0-23, minutes and seconds 0-59.
    /// </summary>
    [Serializable]
    public struct Time : IEquatable<Time>, IComparable<Time>
    {
        /// <summary>
        /// Each field needs exactly two digits, so "7:05:00" fails. No group can exceed 99, so
        /// byte.Parse never overflows.
        /// </summary>
        private static readonly Regex TimeRegex = new Regex(@"^([0-9]{2}):([0-9]{2}):([0-9]{2})$");

        private readonly byte prvHours;
        private readonly byte prvMinutes;
        private readonly byte prvSeconds;

        public Time(byte hours, byte minutes, byte seconds)
        {
            if (hours > 23)
                throw new ArgumentException("Invalid Hour.");
            if (minutes > 59)
                throw new ArgumentException("Invalid Minute.");
            if (seconds > 59)
                throw new ArgumentException("Invalid Seconds.");
            prvHours = hours;
            prvMinutes = minutes;
            prvSeconds = seconds;
        }

        public byte Hours
        {
            get { return prvHours; }
        }

        public byte Minutes
        {
            get { return prvMinutes; }
        }

        public byte Seconds
        {
            get { return prvSeconds; }
        }

        /// <summary>
        /// Reads a time written "hh:mm:ss".
        /// </summary>
        public static Time Parse(string time)
        {
            Time value;
            if (!TryParse(time, out value))
                throw new FormatException("Invalid time string.");
            return value;
        }

        public static bool TryParse(string time, out Time value)
        {
            // If parsing fails, value is left as the struct default, 00:00:00.
            value = new Time();
            var m = time == null ? null : TimeRegex.Match(time);
            if (m == null || !m.Success)
                return false;
            byte h = byte.Parse(m.Groups[1].Value), mi = byte.Parse(m.Groups[2].Value), s = byte.Parse(m.Groups[3].Value);
            // Ranges are checked here so that "24:00:00" returns false instead of making the
            // constructor throw.
            if (h > 23 || mi > 59 || s > 59)
                return false;
            value = new Time(h, mi, s);
            return true;
        }

        public override string ToString()
        {
            // D2 pads each part to two digits, so 7, 5 and 0 give "07:05:00", which Parse reads
            // back.
            return prvHours.ToString("D2") + ":" + prvMinutes.ToString("D2") + ":" + prvSeconds.ToString("D2");
        }

        private int TotalSeconds
        {
            // Seconds since midnight, from 0 to 86399. For example, 01:02:03 gives (1*60+2)*60+3 =
            // 3723. Each time has its own value, so it also serves as the hash code.
            get { return (prvHours * 60 + prvMinutes) * 60 + prvSeconds; }
        }

        public bool Equals(Time other)
        {
            return TotalSeconds == other.TotalSeconds;
        }

        public override bool Equals(object obj)
        {
            // An object of any other type gives false.
            return obj is Time && Equals((Time)obj);
        }

        public override int GetHashCode()
        {
            return TotalSeconds;
        }

        public int CompareTo(Time other)
        {
            return TotalSeconds.CompareTo(other.TotalSeconds);
        }

        public static bool operator ==(Time left, Time right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Time left, Time right)
        {
            return !left.Equals(right);
        }

        public static bool operator <(Time left, Time right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(Time left, Time right)
        {
            return left.CompareTo(right) > 0;
        }
    }
}
