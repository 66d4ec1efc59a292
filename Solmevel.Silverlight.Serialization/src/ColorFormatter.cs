/*
 * Converts between Color values and eight hex digits in alpha, red, green, blue order, each
 * channel taking two digits. Format always writes uppercase digits, for example A=255, R=0, G=128,
 * B=192 gives "FF0080C0", which Parse turns back into the same channels. Parse throws on a wrong
 * length or bad digits; TryParse catches those failures and returns false with a null instance.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace Solmevel.Silverlight.Serialization
{
    class ColorFormatter : ICustomFormatterParser
    {
        public object Parse(string format, string arg, IFormatProvider formatProvider)
        {
            // The length is checked before any Substring call, so a string of any other length
            // fails with a clear message rather than a substring error.
            if (arg.Length != 8)
            {
                throw new FormatException("Arg length must be 8.");
            }

            // Digits 0-1 become alpha, 2-3 red, 4-5 green and 6-7 blue; Substring(6) takes the
            // last two because the length is fixed at 8.
            Color result = Color.FromArgb(
                byte.Parse(arg.Substring(0, 2), NumberStyles.HexNumber),
                byte.Parse(arg.Substring(2, 2), NumberStyles.HexNumber),
                byte.Parse(arg.Substring(4, 2), NumberStyles.HexNumber),
                byte.Parse(arg.Substring(6), NumberStyles.HexNumber));

            return result;
        }

        public bool TryParse(string format, string arg, IFormatProvider formatProvider, out object instance)
        {
            instance = null;

            if (arg.Length != 8)
            {
                return false;
            }

            try
            {
                instance = Color.FromArgb(
                    byte.Parse(arg.Substring(0, 2), NumberStyles.HexNumber),
                    byte.Parse(arg.Substring(2, 2), NumberStyles.HexNumber),
                    byte.Parse(arg.Substring(4, 2), NumberStyles.HexNumber),
                    byte.Parse(arg.Substring(6), NumberStyles.HexNumber));
            }
            catch
            {
                // Any parse failure, such as a non-hex digit, maps to false instead of
                // propagating.
                return false;
            }

            return true;
        }
        
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
            {
                throw new ArgumentNullException("arg");
            }

            if (arg is Color)
            {
                Color c = (Color)arg;
                // "X2" pads each byte to two digits, so a channel value of 5 becomes "05" and the
                // result is always 8 characters.
                return c.A.ToString("X2") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
            }

            throw new InvalidOperationException("Color type expected.");
        }
    }
}
