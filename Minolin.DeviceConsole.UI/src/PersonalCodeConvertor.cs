/*
 * Displays a personnel code when one is present and eight asterisks otherwise; a shared instance
 * is kept in StaticConvertor, and the conversion is one-way.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Minolin.DeviceConsole.UI
{
    public class PersonalCodeConvertor : IValueConverter
    {

        public static PersonalCodeConvertor StaticConvertor { get; set; }
        static PersonalCodeConvertor()
        {
            StaticConvertor = new PersonalCodeConvertor();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //برای مخفی سازی کد مقدار آون را برفی گردانیم
            if (value is long?)
            {
                long? val = (long?)value;
                if (val.HasValue)
                {
                    return val.Value;
                }
                else
                {
                    return "********";
                }
            }
            else
            {
                // A null value fails the is test and lands here, as does a value of any other
                // type, such as an int.
                return "********";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
