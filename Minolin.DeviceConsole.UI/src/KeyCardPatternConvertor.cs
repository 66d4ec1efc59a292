/*
 * Shows a key held as a byte array as a hex string, and parses a 12-digit hex string back into six
 * bytes.
 */
using System;
using System.Windows.Data;
using System.Globalization;




namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// کنترلر مربوط به کلبد این شماره 
    /// این تبدیل کنند باینری به رشته و بر عکس می باشد
    /// </summary>
    public class KeyCardPatternConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                CultureInfo culture)
        {
            if (value != null)
            {
                byte[] Names = value as Byte[];
                // BitConverter gives uppercase pairs joined by dashes, so bytes 0x0A and 0xFF
                // become "0A-FF" and then "0AFF".
                string hex = System.BitConverter.ToString(Names);
                return hex.Replace("-", "");
            }
            else
                return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string Hex = value as String;
            // Only 12 characters, that is six bytes, are accepted; any other length throws
            // InvalidOperationException, while a pair that is not hex returns an empty string
            // instead of bytes.
            if (Hex.Length != 12)
                throw new InvalidOperationException();
            byte[] result = new byte[6];
            for (int i = 0; i < Hex.Length / 2; i++)
            {
                byte val;
                if (!byte.TryParse(Hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out val))
                    return "";
                result[i] = val;

            }
            return result;
        }
    }
}
