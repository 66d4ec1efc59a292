/*
 * Spells out integers in words by working on their decimal digit string in three-digit groups. The
 * Generate overloads handle the sign and pass the magnitude to GeneratePrivate, which splits
 * anything over nine digits into a leading part and a nine-digit tail. SubBillion splits nine
 * digits into million, thousand and units groups, and SubThouzand writes each group as hundreds,
 * tens and units words from the static tables. In Normal format every word is cardinal, while
 * DateSequetial and Sequential give only the last written word its ordinal form, and Sequential
 * also appends seqprefix.
 */
using System;
namespace Solmevel.Silverlight.Localization
{
    public static class LetterdNumber
    {
        /// <summary>
        /// Word tables indexed by a single digit. Index 0 is empty, so a zero digit adds no word
        /// and is skipped when words are joined. Each seq table holds the ordinal form used for the
        /// last word in a non-Normal format.
        /// </summary>
        private static string[] hundreds = new string[] { "", "یکصد", "دویست", "سیصد", "چهارصد", "پانصد", "ششصد", "هفتصد", "هشتصد", "نهصد" };
        private static string[] seqhundreds = new string[] { "", "صدم", "دویستم", "سیصدم", "چهارصدم", "پانصدم", "ششصدم", "هفتصدم", "هشتصدم", "نهصدم" };
        private static string[] tens = new string[] { "", "ده", "بیست", "سی", "چهل", "پنجاه", "شصت", "هفتاد", "هشتاد", "نود" };
        private static string[] seqtens = new string[] { "", "دهم", "بیستم", "سیم", "چهلم", "پنجاهم", "شصتم", "هفتادم", "هشتادم", "نودم" };
        private static string[] digits = new string[] { "", "یک", "دو", "سه", "چهار", "پنج", "شش", "هفت", "هشت", "نه" };
        private static string[] seqdigits = new string[] { "", "یکم", "دوم", "سوم", "چهارم", "پنجم", "ششم", "هفتم", "هشتم", "نهم" };
        /// <summary>
        /// Indexed by the units digit for the values 10 to 19, which take one word instead of a
        /// tens word plus a units word.
        /// </summary>
        private static string[] ten = new string[] { "ده", "یازده", "دوازده", "سیزده", "چهارده", "پانزده", "شانزده", "هفده", "هجده", "نوزده" };
        private static string[] seqten = new string[] { "دهم", "یازدهم", "دوازدهم", "سیزدهم", "چهاردهم", "پانزدهم", "شانزدهم", "هفدهم", "هجدهم", "نوزدهم" };
        private static string zero = "صفر";
        private static string seqzero = "صفرم";
        private static string thousand = "هزار";
        private static string seqthousand = "هزارم";
        private static string million = "میلیون";
        private static string seqmillion = "میلیونم";
        private static string billion = "میلیارد";
        private static string seqbillion = "میلیاردم";
        /// <summary>
        /// Joins consecutive words and is written with a space on each side.
        /// </summary>
        private static string seperator = "و";
        private static string negative = "منفی";
        /// <summary>
        /// Appended after the final ordinal word in Sequential format only; DateSequetial stops at
        /// the ordinal word.
        /// </summary>
        private static string seqprefix = "ین";

        public static string Generate(int number, LetteredNumberFormat format)
        {
            // A negative value is written as the negative word and a space, followed by the words
            // for its magnitude.
            if (number >= 0)
                return GeneratePrivate(number.ToString(), format);
            return negative + " " + GeneratePrivate((-number).ToString(), format);
        }

        public static string Generate(uint number, LetteredNumberFormat format)
        {
            return GeneratePrivate(number.ToString(), format);
        }

        public static string Generate(short number, LetteredNumberFormat format)
        {
            // Short and ushort magnitudes have at most five digits, and byte and sbyte at most
            // three, so these overloads call SubBillion or SubThouzand directly instead of
            // GeneratePrivate.
            if (number >= 0)
                return SubBillion(number.ToString(), false, format);
            return negative + " " + SubBillion((-number).ToString(), false, format);
        }

        public static string Generate(ushort number, LetteredNumberFormat format)
        {
            return SubBillion(number.ToString(), false, format);
        }

        public static string Generate(byte number, LetteredNumberFormat format)
        {
            return SubThouzand(number.ToString(), false, format);
        }

        public static string Generate(sbyte number, LetteredNumberFormat format)
        {
            if (number >= 0)
                return SubThouzand(number.ToString(), false, format);
            return negative + " " + SubThouzand((-number).ToString(), false, format);
        }

        public static string Generate(long number, LetteredNumberFormat format)
        {
            // Any failure inside, including the IndexOutOfRangeException for a 19-digit magnitude
            // such as long.MaxValue, is rethrown as an OverflowException with the original as
            // inner exception.
            try
            {
                if (number >= 0)
                    return GeneratePrivate(number.ToString(), format);
                return negative + " " + GeneratePrivate((-number).ToString(), format);
            }
            catch (Exception ex)
            {
                throw new OverflowException("Number must be 18 digits maximum.", ex);
            }
        }

        public static string Generate(ulong number, LetteredNumberFormat format)
        {
            // Values of 19 or 20 digits reach this catch in the same way.
            try
            {
                return GeneratePrivate(number.ToString(), format);
            }
            catch (Exception ex)
            {
                throw new OverflowException("Number must be 18 digits maximum.", ex);
            }
        }

        public static string Generate(int number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(uint number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(short number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(ushort number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(byte number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(sbyte number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(long number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        public static string Generate(ulong number)
        {
            return Generate(number, LetteredNumberFormat.Normal);
        }

        /// <summary>
        /// Receives the magnitude as a decimal digit string from the Generate overloads. The string
        /// "0" is answered here with the zero word for the format, since the group helpers have no
        /// word for a zero digit.
        /// </summary>
        private static string GeneratePrivate(string number, LetteredNumberFormat format)
        {
            if (number == "0")
                switch (format)
                {
                    case LetteredNumberFormat.Normal:
                        return zero;
                    case LetteredNumberFormat.DateSequetial:
                        return seqzero;
                    case LetteredNumberFormat.Sequential:
                        return seqzero + seqprefix;
                }
            if (number.Length > 18)
                throw new IndexOutOfRangeException("Maximum 18 digits allowed.");
            string result = "";
            // Numbers longer than nine digits split into a leading part of Length - 9 digits and a
            // nine-digit tail. For example, 12345678901 gives "12" billion followed by
            // "345678901".
            if (number.Length > 9)
            {
                int mod = number.Length - 9;
                // When the nine-digit tail is all zero in an ordinal format, the ordinal billion
                // word ends the number and the tail is not written.
                if (Int32.Parse(number.Substring(mod, 9)) == 0 && format != LetteredNumberFormat.Normal)
                {
                    result += SubBillion(number.Substring(0, mod), false, LetteredNumberFormat.Normal) + " " + seqbillion;
                    if (format == LetteredNumberFormat.Sequential)
                        result += seqprefix;
                }
                else
                {
                    // The tail is passed with added set to true, so its first word begins with the
                    // separator and its spaces. An all-zero tail returns an empty string, leaving
                    // billion as the last word.
                    result += SubBillion(number.Substring(0, mod), false, LetteredNumberFormat.Normal) + " " + billion + SubBillion(number.Substring(mod, 9), true, LetteredNumberFormat.Normal);
                }
            }
            else
            {
                result += SubBillion(number, false, format);
            }
            return result;
        }

        /// <summary>
        /// Pads the digits to nine and renders the million, thousand and units groups in order,
        /// appending the group word after each nonempty group. The added flag tells whether a word
        /// is already written, so the next one is prefixed with the separator. For 1002003 in
        /// Normal format the result is digits[1] and million, then seperator, digits[2] and
        /// thousand, then seperator and digits[3], all joined by spaces.
        /// </summary>
        private static string SubBillion(string number, bool added, LetteredNumberFormat format)
        {
            if (number.Length > 9)
                throw new IndexOutOfRangeException("Maximum 9 digits allowed.");

            if (number.Length < 9)
                number = new string('0', 9 - number.Length) + number;
            string result = "";
            // Only the units group takes the requested format. When million or thousand is the
            // last nonzero group, its ordinal form comes from the group word instead.
            LetteredNumberFormat f = LetteredNumberFormat.Normal;

            for (int i = 0; i < 3; i++)
            {
                if (i == 2)
                    f = format;
                string temp = SubThouzand(number.Substring(i * 3, 3), added, f);
                if (temp != "")
                {
                    switch (i)
                    {
                        case 2:
                            result += temp;
                            break;
                        case 1:
                            // If the units group is zero in an ordinal format, thousand becomes
                            // the ordinal last word, and setting i to 2 ends the loop so the units
                            // group is not rendered.
                            if (Int32.Parse(number.Substring(6, 3)) == 0 && format != LetteredNumberFormat.Normal)
                            {
                                result += temp + " " + seqthousand;
                                if (format == LetteredNumberFormat.Sequential)
                                    result += seqprefix;
                                i = 2;
                            }
                            else
                                result += temp + " " + thousand;
                            break;
                        case 0:
                            // Likewise, an all-zero lower six digits makes million the ordinal
                            // last word and stops the loop.
                            if (Int32.Parse(number.Substring(3, 6)) == 0 && format != LetteredNumberFormat.Normal)
                            {
                                result += temp + " " + seqmillion;
                                if (format == LetteredNumberFormat.Sequential)
                                    result += seqprefix;
                                i = 2;
                            }
                            else
                                result += temp + " " + million;
                            break;
                    }
                    added = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Pads to three digits and writes the hundreds, tens and units words in turn. Each word
        /// after the first is joined by seperator with spaces. For 115 in Sequential format this
        /// gives hundreds[1], then seqten[5] with seqprefix.
        /// </summary>
        private static string SubThouzand(string number, bool added, LetteredNumberFormat format)
        {
            if (number.Length > 3)
                throw new IndexOutOfRangeException("Maximum 3 digits allowed.");

            if (number.Length < 3)
                number = new string('0', 3 - number.Length) + number;
            string result = "";
            string temp = null;

            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 2:
                        if (format == LetteredNumberFormat.Normal)
                            temp = digits[Int32.Parse(number.Substring(2, 1))];
                        else
                        {
                            temp = seqdigits[Int32.Parse(number.Substring(2, 1))];
                            if (format == LetteredNumberFormat.Sequential)
                                temp += seqprefix;
                        }
                        break;
                    case 1:
                        int k = Int32.Parse(number.Substring(1, 1));
                        // A tens digit of 1 takes the single word for 10 to 19 from the units
                        // digit, and i++ skips the units step.
                        if (k == 1)
                        {
                            if (format == LetteredNumberFormat.Normal)
                                temp = ten[Int32.Parse(number.Substring(2, 1))];
                            else
                            {
                                temp = seqten[Int32.Parse(number.Substring(2, 1))];
                                if (format == LetteredNumberFormat.Sequential)
                                    temp += seqprefix;
                            }
                            i++;
                        }
                        else
                        {
                            // In an ordinal format a zero units digit makes the tens word last, so
                            // it takes the ordinal form and the loop ends. For example, 120 in
                            // DateSequetial gives hundreds[1] and seqtens[2].
                            if (Int32.Parse(number.Substring(2, 1)) == 0 && format != LetteredNumberFormat.Normal)
                            {
                                temp = seqtens[k];
                                if (format == LetteredNumberFormat.Sequential)
                                    temp += seqprefix;
                                i = 2;
                            }
                            else
                                temp = tens[k];

                        }
                        break;
                    case 0:
                        // When the last two digits are zero in an ordinal format, the hundreds
                        // word is ordinal and the loop ends.
                        if (Int32.Parse(number.Substring(1, 2)) == 0 && format != LetteredNumberFormat.Normal)
                        {
                            temp = seqhundreds[Int32.Parse(number.Substring(0, 1))];
                            if (format == LetteredNumberFormat.Sequential)
                                temp += seqprefix;
                            i = 2;
                        }
                        else
                            temp = hundreds[Int32.Parse(number.Substring(0, 1))];
                        break;
                }
                // Empty entries from zero digits are skipped, so no separator is written for them.
                if (temp != "")
                {
                    if (added)
                        result += " " + seperator + " " + temp;
                    else
                        result += temp;
                    added = true;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Renders a numeric argument in words through the long overload of LetterdNumber.Generate.
    /// </summary>
    public class LetteredNumberFormatter : ICustomFormatter, IFormatProvider
    {
        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                throw new ArgumentNullException("arg");

            LetteredNumberFormat f = LetteredNumberFormat.Normal;
            // "Sequential" and "DateSequential" select those forms; any other string, including
            // null, gives Normal.
            if (format == "DateSequential" || format == "Sequential")
                f = format == "Sequential" ? LetteredNumberFormat.Sequential : LetteredNumberFormat.DateSequetial;

            // Convert.ToInt64 rounds fractional values and throws OverflowException outside the
            // long range. The long overload then enforces the 18-digit limit.
            long nm = Convert.ToInt64(arg);
            return LetterdNumber.Generate(nm, f);
        }

        #endregion

        #region IFormatProvider Members

        /// <summary>
        /// Returns itself only for ICustomFormatter, so String.Format with this provider sends each
        /// argument to Format.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        #endregion
    }
}
