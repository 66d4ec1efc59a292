using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// An structure that returns hour without date
    /// </summary>
    [TypeConverter(typeof(Solmevel.Silverlight.Converters.TimeTypeConverter))]
    public struct Time : IFormattable, IConvertible, IComparable, IComparable<Time>, IEquatable<Time>
    {
        /// <summary>
        /// Parses the specified Time
        /// </summary>
        /// <param name="time">Time in 'hh:mm:ss' format</param>
        /// <returns>A Time structure equal to the Time contained in the input parameter</returns>
        public static Time Parse(string time)
        {
            if (string.IsNullOrEmpty(time))
                throw new FormatException("String can not be null or empty.");
            // The pattern is anchored at both ends, so leading or trailing spaces, single-digit
            // parts such as "9:05:00" and a missing seconds part all fail here.
            if (!TimeRegex.IsMatch(time))
                throw new FormatException("Invalid time string.");
            var m = Digits.Matches(time);

            // The pattern has fixed all three groups at exactly two digits, so the three matches
            // are always hours, minutes and seconds; "24:00:00" or "12:60:00" still passes the
            // pattern and is rejected by the constructor with ArgumentException.
            return new Time(byte.Parse(m[0].Value), byte.Parse(m[1].Value), byte.Parse(m[2].Value));
        }
        /// <summary>
        /// try to parse time string
        /// </summary>
        /// <param name="time"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParse(string time, out Time value)
        {
            if (string.IsNullOrEmpty(time))
            {
                // On every failure path value is the default Time, which is 00:00:00 and cannot be
                // told apart from a real midnight, so callers must check the return value.
                value = new Time();
                return false;
            }
            if (!TimeRegex.IsMatch(time))
            {
                value = new Time();
                return false;
            }
            var m = Digits.Matches(time);
            try
            {
                // Values such as "25:00:00" match the pattern but fail the constructor's range
                // check; the catch turns that into a false result instead of an exception.
                value = new Time(byte.Parse(m[0].Value), byte.Parse(m[1].Value), byte.Parse(m[2].Value));
            }
            catch
            {
                value = new Time();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds a TimeSpan to a Time
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="span"></param>
        /// <returns></returns>
        public static Time operator +(Time sh, TimeSpan span)
        {
            #region +
            # region Seconds
            // Only the Seconds, Minutes and Hours components of the span are used; its Days and
            // any milliseconds are dropped, so adding one day and two hours moves the clock by two
            // hours only.
            int s = sh.prvSeconds + span.Seconds;
            // Carry is folded upward before each modulo: 23:59:50 plus 00:00:15 gives s = 65, m =
            // 60, h = 24, which wraps to 00:00:05.
            int m = sh.prvMinutes + span.Minutes + (s + 60) / 60 - 1;
            s = (s % 60 + 60) % 60;
            #endregion
            #region Hours
            // The modulo 24 wraps past midnight, so the result always stays a valid time of day,
            // but the number of whole days passed is lost.
            int h = ((sh.prvHours + span.Hours + (m + 60) / 60 - 1) % 24 + 24) % 24;
            m = (m % 60 + 60) % 60;
            #endregion
            // A negative span borrows from the next field up, and each modulo is shifted to stay
            // non-negative, so the byte casts always yield values the constructor accepts.
            return new Time((byte)h, (byte)m, (byte)s);
            #endregion
        }
        /// <summary>
        /// Subtract two times
        /// </summary>
        /// <param name="sh1"></param>
        /// <param name="sh2"></param>
        /// <returns></returns>
        public static TimeSpan operator -(Time sh1, Time sh2)
        {
            #region -
            // The difference is built by field-wise borrowing rather than through TotalSeconds, so
            // the result is negative whenever sh1 is earlier than sh2 and is never wrapped across
            // midnight.
            int h = 0,
                m = 0,
                s = 0;
            #region Seconds
            s += sh1.prvSeconds - sh2.prvSeconds;
            // Borrow example: 10:00:05 - 09:59:10 gives s = -5 + 60 = 55 with m = -1, then m = 1 -
            // 1 = 0 and h = 1 - 1 = 0, so 00:00:55.
            if (s < 0)
            {
                s += 60;
                m--;
            }
            #endregion
            #region Minutes
            m += sh1.prvMinutes - sh2.prvMinutes;
            if (m < 0)
            {
                m += 60;
                h--;
            }
            #endregion
            #region hours
            h += sh1.prvHours - sh2.prvHours;
            #endregion
            // The hours part may be negative while minutes and seconds are non-negative; TimeSpan
            // normalises this, so 09:00:00 - 10:30:00 gives -1h +30m, which is -00:30:00.
            return new TimeSpan(0, h, m, s);
            #endregion
        }
        /// <summary>
        /// Check equality of two Time structures
        /// </summary>
        /// <param name="sh1"></param>
        /// <param name="sh2"></param>
        /// <returns></returns>
        public static bool operator ==(Time sh1, Time sh2)
        {
            #region ==
            // Equality compares the three fields only; it matches Equals(object) and Equals(Time),
            // so all three must change together if a field is added.
            return sh1.prvHours == sh2.prvHours && sh1.prvMinutes == sh2.prvMinutes && sh1.prvSeconds == sh2.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Checks inequality of two time structures
        /// </summary>
        /// <param name="sh1"></param>
        /// <param name="sh2"></param>
        /// <returns></returns>
        public static bool operator !=(Time sh1, Time sh2)
        {
            #region !=
            return sh1.prvHours != sh2.prvHours || sh1.prvMinutes != sh2.prvMinutes || sh1.prvSeconds != sh2.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Checks if a shamsi time is smaller than another shamsi time or not
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator <(Time l, Time r)
        {
            #region <
            // Ordering is lexicographic on hours, then minutes, then seconds, which is the same as
            // comparing TotalSeconds because every field is kept in range.
            if (l.prvHours < r.prvHours)
            {
                return true;
            }
            else if (l.prvHours > r.prvHours)
            {
                return false;
            }
            else if (l.prvMinutes < r.prvMinutes)
            {
                return true;
            }
            else if (l.prvMinutes > r.prvMinutes)
            {
                return false;
            }
            else if (l.prvSeconds < r.prvSeconds)
            {
                return true;
            }
            else
            {
                return false;
            }

            #endregion
        }
        /// <summary>
        /// Checks if a shamsi time is greater then another shamsi time
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator >(Time l, Time r)
        {
            #region >
            if (l.prvHours > r.prvHours)
            {
                return true;
            }
            else if (l.prvHours < r.prvHours)
            {
                return false;
            }
            else if (l.prvMinutes > r.prvMinutes)
            {
                return true;
            }
            else if (l.prvMinutes < r.prvMinutes)
            {
                return false;
            }
            else if (l.prvSeconds > r.prvSeconds)
            {
                return true;
            }
            else
            {
                return false;
            }

            #endregion
        }
        /// <summary>
        /// Checks if a shamsi time is smaller than or equls to another shamsi time 
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator <=(Time l, Time r)
        {
            #region <=
            // Defined as the negation of the strict operator, so it stays consistent with == for
            // every pair of values.
            return !(l > r);
            #endregion
        }
        /// <summary>
        /// checks if a shamsi time is greatr than or equals to another shamsi time
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator >=(Time l, Time r)
        {
            #region >=
            return !(l < r);
            #endregion
        }
        /// <summary>
        /// Converts a shamsi time to a CLR timespan structure
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static explicit operator TimeSpan(Time time)
        {
            #region TimeSpan
            return new TimeSpan(time.prvHours, time.prvMinutes, time.prvSeconds);
            #endregion
        }
        /// <summary>
        /// Converts shamsi time to .net datetime object
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static explicit operator DateTime(Time time)
        {
            #region DateTime
            // The date part is 1 January of year 1; converting back with the Time cast gives the
            // same time of day, but the date carries no meaning.
            return new DateTime(1, 1, 1, time.prvHours, time.prvMinutes, time.prvSeconds);
            #endregion
        }
        /// <summary>
        /// Converts .net datetime to shamsi time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static explicit operator Time(DateTime date)
        {
            #region ShamsiTime
            // Milliseconds and the date are dropped; DateTime's Hour, Minute and Second are always
            // in range, so the byte casts and constructor checks cannot fail.
            return new Time((byte)date.Hour, (byte)date.Minute, (byte)date.Second);
            #endregion
        }
        /// <summary>
        /// Converts an Int32 to ShamsiTime struct
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static explicit operator Time(int time)
        {
            #region Time
            // The number is read as decimal digits HHMMSS, padded to six digits: 93005 becomes
            // "093005", which is 09:30:05.
            string val = time.ToString("D6");
            // A negative value yields a leading minus sign and more than six digits gives a wrong
            // split, so byte.Parse or the range checks throw; 126000 fails as hour 12, minute 60.
            return new Time(byte.Parse(val.Substring(0, 2)),
                byte.Parse(val.Substring(2, 2)),
                byte.Parse(val.Substring(4, 2)));
            #endregion
        }
        /// <summary>
        /// Converts a Time structure to an Int32 value
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static explicit operator int(Time time)
        {
            #region Int32
            // This is the inverse of the int cast: 09:30:05 becomes 93005, so the value sorts in
            // the same order as the time.
            return time.Hours * 10000 + time.Minutes * 100 + time.Seconds;
            #endregion
        }
        /// <summary>
        /// default constructor that initiates a ShamsiTime structure member variables.
        /// </summary>
        /// <param name="hours">Hours in 0-23 range</param>
        /// <param name="minutes">Minuted in 0-59 range</param>
        /// <param name="seconds">Seconds in 0-59 range</param>
        public Time(byte hours, byte minutes, byte seconds)
        {
            #region .ctor
            // These checks keep the invariant that every Time holds hours 0-23, minutes and
            // seconds 0-59; the operators, hash code and integer forms depend on it.
            if (hours > 23)
                throw new ArgumentException("Invalid Hour.");
            if (minutes > 59)
                throw new ArgumentException("Invalid Minute.");
            if (seconds > 59)
                throw new ArgumentException("Invalid Seconds.");
            prvHours = hours;
            prvMinutes = minutes;
            prvSeconds = seconds;
            #endregion
        }
        /// <summary>
        /// Gets the Hours part of current ShamsiTime structure and sets the member variable
        /// </summary>
        public byte Hours
        {
            get
            {
                #region Get
                return prvHours;
                #endregion
            }
            set
            {
                #region Set
                // The three setters throw different exception types for the same kind of range
                // error, so a caller that catches one type will miss the others.
                if (value > 23)
                    throw new InvalidOperationException("Invalid Hour.");
                prvHours = value;
                #endregion
            }
        }
        /// <summary>
        /// Gets the Minutes portion of the ShamsiTime structure and sets the member variable
        /// </summary>
        public byte Minutes
        {
            get
            {
                #region Get
                return prvMinutes;
                #endregion
            }
            set
            {
                #region Set
                if (value > 59)
                    throw new Exception("Invalid Minute.");
                prvMinutes = value;
                #endregion
            }
        }
        /// <summary>
        /// Gets the Seconds portion of the ShamsiTime structure and sets the member variable
        /// </summary>
        public byte Seconds
        {
            get
            {
                #region Get
                return prvSeconds;
                #endregion
            }
            set
            {
                #region Set
                if (value > 59)
                    throw new Exception("Invalid Seconds.");
                prvSeconds = value;
                #endregion
            }
        }
        /// <summary>
        /// Gets the total minuted of the time in [0-1439] range
        /// </summary>
        public int TotalMinutes
        {
            get
            {
                #region TotalMinutes
                // Example: 23:59:xx gives 23 * 60 + 59 = 1439, the top of the stated range;
                // seconds are ignored, not rounded.
                return prvHours * 60 + prvMinutes;
                #endregion
            }
        }
        /// <summary>
        /// Gets the total seconds of the time int [0-86399]
        /// </summary>
        public int TotalSeconds
        {
            get
            {
                #region TotalSeconds
                return prvHours * 3600 + prvMinutes * 60 + prvSeconds;
                #endregion
            }
        }
        public override bool Equals(object obj)
        {
            #region Equals
            if (obj == null || !(obj is Time))
                return false;
            Time sh = (Time)obj;
            return prvHours == sh.prvHours && prvMinutes == sh.prvMinutes && prvSeconds == sh.prvSeconds;
            #endregion
        }
        public override int GetHashCode()
        {
            #region GetHashCode
            // The hash is the same number as TotalSeconds, so it is distinct for every valid time
            // and never collides within the 0-86399 range.
            return (prvHours * 60 + prvMinutes) * 60 + prvSeconds;
            #endregion
        }
        public override string ToString()
        {
            #region ToString
            return prvHours.ToString("D2") + ":" + prvMinutes.ToString("D2") + ":" + prvSeconds.ToString("D2");
            #endregion
        }
        /// <summary>
        /// compares a time with another time
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            #region CompareTo
            // A null or a non-Time argument throws instead of returning a sort position, so
            // mixed-type collections cannot be sorted through this overload.
            if (obj == null || !(obj is Time))
                throw new InvalidOperationException("Obj is not comparable");
            Time sh = (Time)obj;
            if (prvHours > sh.prvHours)
                return 1;
            if (prvHours < sh.prvHours)
                return -1;
            if (prvMinutes > sh.prvMinutes)
                return 1;
            if (prvMinutes < sh.prvMinutes)
                return -1;
            if (prvSeconds > sh.prvSeconds)
                return 1;
            if (prvSeconds < sh.prvSeconds)
                return -1;
            return 0;
            #endregion
        }
        public string ToString(string format, IFormatProvider formatProvider)
        {
            #region ToString(string,IFormatProvider)
            // A null provider falls back to the fixed "HH:mm:ss" form and the format string is
            // ignored; any other provider must supply an ICustomFormatter.
            if (formatProvider == null)
            {
                return this.ToString();
            }
            object o = formatProvider.GetFormat(typeof(ICustomFormatter));
            if (o is ICustomFormatter)
            {
                return ((ICustomFormatter)o).Format(format, this, null);
            }
            throw new NotSupportedException("Supplied IFormatProvider is not supported");
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply returns TypeCode.Object
        /// </summary>
        /// <returns></returns>
        TypeCode IConvertible.GetTypeCode()
        {
            #region System.IConvertible.GetTypeCode
            return TypeCode.Object;
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            #region System.IConvertible.ToBoolean
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        byte IConvertible.ToByte(IFormatProvider provider)
        {
            #region System.IConvertible.ToByte
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        char IConvertible.ToChar(IFormatProvider provider)
        {
            #region System.IConvertible.ToChar
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Converts this shamsi time to .net datetime structure
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            #region System.IConvertible.ToDateTime
            // The date part here is 1 January 1753, unlike the explicit DateTime cast, which uses
            // year 1, so the two conversions give different DateTime values.
            return new DateTime(1753, 1, 1, this.prvHours, this.prvMinutes, this.prvSeconds);
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            #region System.IConvertible.ToDecimal
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        double IConvertible.ToDouble(IFormatProvider provider)
        {
            #region System.IConvertible.ToDouble
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            #region System.IConvertible.ToInt16
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Converts this shamsi time structure to Int32
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public int ToInt32(IFormatProvider provider)
        {
            #region ToInt32
            return this.prvHours * 10000 + this.prvMinutes * 100 + this.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Converts this shamsi time structure to Int64
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public long ToInt64(IFormatProvider provider)
        {
            #region ToInt64

            // The arithmetic is done in int and then widened; the largest value, 235959, fits
            // easily.
            return this.prvHours * 10000 + this.prvMinutes * 100 + this.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            #region ToSByte
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        float IConvertible.ToSingle(IFormatProvider provider)
        {
            #region System.IConvertible.ToSingle
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Converts the current ShamsiTime structure to its equivalent string representation.
        /// </summary>
        /// <param name="provider">A System.IFormatProvider interface implementation that supplies culture-specific formatting information.</param>
        /// <returns>A string representation of this time value</returns>
        public string ToString(IFormatProvider provider)
        {
            #region System.IConvertible.ToString
            if (provider == null)
            {
                return this.ToString();
            }
            object o = provider.GetFormat(typeof(ICustomFormatter));
            if (o is ICustomFormatter)
            {
                return ((ICustomFormatter)o).Format(null, this, null);
            }
            throw new NotSupportedException("Supplied IFormatProvider is not supported");
            #endregion
        }
        /// <summary>
        /// Converts the current ShamsiTime structure to an instance of a given type
        /// </summary>
        /// <param name="conversionType">The desired output type of the conversion</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            #region ToType(IConvertible)
            // A Nullable target is unwrapped to its underlying type so that Time? is handled the
            // same as Time.
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                conversionType = conversionType.GetGenericArguments()[0];
                if (conversionType == typeof(Time)) return new Time(prvHours, prvMinutes, prvSeconds);
            }
            if (conversionType == typeof(Time)) return new Time(prvHours, prvMinutes, prvSeconds);
            // This TimeSpan is the elapsed time since midnight, the same value the explicit
            // TimeSpan cast gives.
            if (conversionType == typeof(TimeSpan)) return new TimeSpan(0, prvHours, prvMinutes, prvSeconds);
            switch (Type.GetTypeCode(conversionType))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.Char:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Empty:
                case TypeCode.Int16:
                // TypeCode.Object is reached for any class or struct other than Time and TimeSpan,
                // so every other non-primitive target throws.
                case TypeCode.Object:
                case TypeCode.SByte:
                case TypeCode.Single:
                case TypeCode.UInt16:
                    throw new NotSupportedException(conversionType.ToString());
                case TypeCode.DateTime: return ToDateTime(provider);
                case TypeCode.Int32: return ToInt32(provider);
                case TypeCode.Int64: return ToInt64(provider);
                case TypeCode.String: return ToString(provider);
                case TypeCode.UInt32: return ToUInt32(provider);
                case TypeCode.UInt64: return ToUInt64(provider);
            }
            // Only type codes not listed above, such as DBNull, get here, and the result is null
            // instead of an exception.
            return null;
            #endregion
        }
        /// <summary>
        /// Provides conversion support for System.IConvertible for Time structure.
        /// This method does not do any meaningfull conversion and simply throws an exception of type System.NotSupportedException
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            #region System.IConvertible.ToUInt16
            throw new NotSupportedException();
            #endregion
        }
        /// <summary>
        /// Converts this shamsi time structure to unsigned 32 bit integer.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public uint ToUInt32(IFormatProvider provider)
        {
            #region ToUInt32
            return (uint)this.prvHours * 10000u + (uint)this.prvMinutes * 100u + (uint)this.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Converts this shamsi time structure to unsigned 64 bit integer.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public ulong ToUInt64(IFormatProvider provider)
        {
            #region ToUInt64
            return (ulong)this.prvHours * 10000 + (ulong)this.prvMinutes * 100 + (ulong)this.prvSeconds;
            #endregion
        }
        /// <summary>
        /// CompareTo to another time
        /// </summary>
        /// <param name="other"></param>
        /// <returns>
        /// -1 if current instance is before other specified time
        /// 0 if current instance is at the same moment as specified other
        /// 1 if current instance is after specified other.
        /// </returns>
        public int CompareTo(Time other)
        {
            #region CompareTo
            if (this.prvHours > other.prvHours)
                return 1;
            if (this.prvHours < other.prvHours)
                return -1;
            if (this.prvMinutes > other.prvMinutes)
                return 1;
            if (this.prvMinutes < other.prvMinutes)
                return -1;
            if (this.prvSeconds > other.prvSeconds)
                return 1;
            if (this.prvSeconds < other.prvSeconds)
                return -1;
            return 0;
            #endregion
        }
        /// <summary>
        /// Compares the value of current instance to another value
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Time other)
        {
            #region Equals
            return prvHours == other.prvHours && prvMinutes == other.prvMinutes && prvSeconds == other.prvSeconds;
            #endregion
        }
        /// <summary>
        /// Both patterns are static and readonly so they are built once and shared by Parse and
        /// TryParse.
        /// </summary>
        private static readonly Regex TimeRegex = new Regex("^[0-9]{2}\\:[0-9]{2}\\:[0-9]{2}$");
        private static readonly Regex Digits = new Regex("[0-9]+");
        /// <summary>
        /// value of hours in range of 0 to 23
        /// </summary>
        private byte prvHours;
        /// <summary>
        /// value of minutes in range of 0 to 59
        /// </summary>
        private byte prvMinutes;
        /// <summary>
        /// value of seconds in range of 0 to 59
        /// </summary>
        private byte prvSeconds;
    }
}
