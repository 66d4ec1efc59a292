/*
 * Turns a DateTime into text from a token pattern, then parses that text into the requested
 * numeric type or returns it as a string. A leading "{J}" takes the year, month and day from
 * ShamsiDate.FromGregorian, while hours, minutes and seconds always come from the original
 * DateTime. Tokens are swapped by plain regex substitution, longest form first. DateTimeFormatings
 * lists ready-made patterns in this syntax.
 */
using System;
using System.Text.RegularExpressions;

namespace Minolin.DeviceConsole.UI
{
    public static class GlobalData
    {
        /// <summary>
        /// Token patterns are literal and case-sensitive; each longer token is replaced before its
        /// shorter form, because running "d" first would turn "dd" on the 5th into "55".
        /// </summary>
        private static readonly Regex Day1 = new Regex("d");

        private static readonly Regex Day2 = new Regex("dd");

        private static readonly Regex Month1 = new Regex("M");

        private static readonly Regex Month2 = new Regex("MM");

        private static readonly Regex Year2 = new Regex("yy");

        private static readonly Regex Year4 = new Regex("yyyy");

        private static readonly Regex Hour1 = new Regex("H");

        private static readonly Regex Hour2 = new Regex("HH");

        private static readonly Regex Minute1 = new Regex("m");

        private static readonly Regex Minute2 = new Regex("mm");

        private static readonly Regex Minute3 = new Regex("mmm");

        /// <summary>
        /// Matches "mmm" followed by a width from 1 to 99, e.g. "mmm5".
        /// </summary>
        private static readonly Regex Minute31 = new Regex("mmm([1-9][0-9]?)");

        private static readonly Regex Second1 = new Regex("s");

        private static readonly Regex Second2 = new Regex("ss");

        /// <summary>
        /// Patterns start with "{G}" (Gregorian) or "{J}" (date taken from ShamsiDate in Format);
        /// unprefixed entries are treated as Gregorian.
        /// </summary>
        public static readonly string[] DateTimeFormatings = new[]
        {
            "{G}yyyy/MM/dd",
            "{G}yy/MM/dd",
            "{G}yyyyMMdd",
            "{G}yyMMdd",
            "{G}yyyy/MM/dd HH:mm",
            "{G}yyyy/MM/dd HH:mm:ss",
            "{G}yyyyMMdd HHmm",
            "{G}yyyyMMddHHmmss",
            "{G}yy/MM/dd HH:mm",
            "{G}yy/MM/dd HH:mm:ss",
            "{G}yyyy/dd/MM",
            "{G}yy/dd/MM",
            "{G}yyyy/dd/MM HH:mm",
            "{G}yyyy/dd/MM HH:mm:ss",
            "{G}yy/dd/MM HH:mm",
            "{G}yy/dd/MM HH:mm:ss",
            "{J}yyyy/MM/dd",
            "{J}yy/MM/dd",
            "{J}yyyyMMdd",
            "{J}yyMMdd",
            "{J}yyyy/MM/dd HH:mm",
            "{J}yyyy/MM/dd HH:mm:ss",
            "{J}yyyyMMddHHmm",
            "{J}yyyyMMddHHmmss",
            "{J}yy/MM/dd HH:mm",
            "{J}yy/MM/dd HH:mm:ss",
            "HH:mm",
            "HH:mm:ss",
            "mmm",
            "{G}Date",
            "Time"
        };

        public static object Format(DateTime dateTime, string formatting, int? length, TypeCode targetType)
        {
            // Only a "{J}" at position 0 switches to the ShamsiDate path; any other text,
            // including no prefix, stays Gregorian.
            var isGreg = formatting.IndexOf("{J}") != 0;

            // Strips the prefix; formatting must be at least three characters long or Substring
            // throws ArgumentOutOfRangeException.
            if (formatting.Substring(0, 3) == "{J}" || formatting.Substring(0, 3) == "{G}")
                formatting = formatting.Substring(3);

            if (!isGreg)
            {
                var date = Solmevel.Localization.ShamsiDate.FromGregorian(dateTime);
                // Year4 must run before Year2, otherwise "yyyy" would become two copies of the
                // two-digit year.
                formatting = Year4.Replace(formatting, date.Year.ToString("D4"));
                // The two-digit year keeps the last two digits and left-pads short years, e.g.
                // 1403 gives "03" and 5 gives "05".
                var year2 = date.Year.ToString();
                if (year2.Length > 2)
                    year2 = year2.Substring(year2.Length - 2, 2);
                else if (year2.Length < 2) year2 = year2.PadLeft(2, '0');
                formatting = Year2.Replace(formatting, year2);
                formatting = Month2.Replace(formatting, date.Month.ToString("D2"));
                formatting = Month1.Replace(formatting, date.Month.ToString());
                formatting = Day2.Replace(formatting, date.Day.ToString("D2"));
                formatting = Day1.Replace(formatting, date.Day.ToString());
            }
            else
            {
                formatting = Year4.Replace(formatting, dateTime.Year.ToString("D4"));
                var sYear2 = dateTime.Year.ToString();
                if (sYear2.Length > 2)
                    sYear2 = sYear2.Substring(sYear2.Length - 2, 2);
                else if (sYear2.Length < 2) sYear2 = sYear2.PadLeft(2, '0');
                formatting = Year2.Replace(formatting, sYear2);
                formatting = Month2.Replace(formatting, dateTime.Month.ToString("D2"));
                formatting = Month1.Replace(formatting, dateTime.Month.ToString());
                formatting = Day2.Replace(formatting, dateTime.Day.ToString("D2"));
                formatting = Day1.Replace(formatting, dateTime.Day.ToString());
            }
            formatting = Hour2.Replace(formatting, dateTime.Hour.ToString("D2"));
            formatting = Hour1.Replace(formatting, dateTime.Hour.ToString());

            // Minutes since midnight, used by the "mmm" tokens; 13:45 gives "825".
            var min30 = ((int)dateTime.TimeOfDay.TotalMinutes).ToString();

            {
                // Matches are found once, before any replacement, so lengthDifrance carries the
                // shift from earlier replacements to keep later match indexes right, e.g.
                // replacing "mmm5" (4 chars) with "00825" (5 chars) moves later matches one place
                // right.
                var matchCollection = Minute31.Matches(formatting);
                var lengthDifrance = 0;
                foreach (Match match in matchCollection)
                {
                    // A width smaller than the value keeps the last digits and a larger one
                    // left-pads with zeros: "825" with width 2 gives "25", with width 5 gives
                    // "00825".
                    var length2 = int.Parse(match.Groups[1].Value);
                    string min2;
                    if (min30.Length > length2)
                        min2 = min30.Substring(min30.Length - length2, length2);
                    else if (min30.Length < length2) min2 = min30.PadLeft(length2, '0');
                    else min2 = min30;
                    formatting = formatting.Substring(0, match.Index + lengthDifrance) + min2 +
                                 formatting.Substring(match.Index + lengthDifrance + match.Length);
                    lengthDifrance = lengthDifrance - match.Length + min2.Length;
                }
            }
            // Runs after the width form so "mmm5" is not taken as plain "mmm" plus a digit;
            // minutes and seconds then follow the same longest-first order.
            formatting = Minute3.Replace(formatting, min30);
            formatting = Minute2.Replace(formatting, dateTime.Minute.ToString("D2"));
            formatting = Minute1.Replace(formatting, dateTime.Minute.ToString());
            formatting = Second2.Replace(formatting, dateTime.Second.ToString("D2"));
            formatting = Second1.Replace(formatting, dateTime.Second.ToString());

            // Numeric types parse the finished text with the current culture, so only digit-only
            // results such as "20240305" from "{G}yyyyMMdd" succeed; separators like "/" or ":"
            // cause FormatException, values too big for the type cause OverflowException, and any
            // other TypeCode throws InvalidOperationException.
            switch (targetType)
            {
                case TypeCode.SByte:
                    return sbyte.Parse(formatting);

                case TypeCode.Byte:
                    return byte.Parse(formatting);

                case TypeCode.Int16:
                    return short.Parse(formatting);

                case TypeCode.UInt16:
                    return ushort.Parse(formatting);

                case TypeCode.Int32:
                    return int.Parse(formatting);

                case TypeCode.UInt32:
                    return uint.Parse(formatting);

                case TypeCode.Int64:
                    return long.Parse(formatting);

                case TypeCode.UInt64:
                    return ulong.Parse(formatting);

                case TypeCode.String:
                    return formatting;

                case TypeCode.Decimal:
                    return decimal.Parse(formatting);

                default:
                    throw new InvalidOperationException(string.Format("Can not convert to '{0}' Type", targetType));
            }
        }
    }
}
