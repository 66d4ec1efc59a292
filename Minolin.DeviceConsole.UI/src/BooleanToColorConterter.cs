/*
 * Turns a bound value into a brush, with the converter parameter choosing the mode: "Background"
 * reads the value as a bool for a selection highlight, and "Foreground" reads it as an
 * ItemTreeEntity and greys out groups without access.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    public class BooleanToColorConterter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((string)parameter == "Background")
            {
                if ((bool)value==true)
                {
                    return Brushes.SkyBlue;
                }
                else
                {
                    return Brushes.Transparent;
                }
            }
            else if((string)parameter == "Foreground")
            {
                ItemTreeEntity item = (ItemTreeEntity)value;
                if (item.ObjectTree != null)
                {
                    // The cast assumes every non-null ObjectTree here is a Group; any other type
                    // throws InvalidCastException.
                    Group Group = (Group)item.ObjectTree;
                        if (Group.HasAccess)
                            return Brushes.Black;
                    else
                        return Brushes.Gray;
                }
                else
                    return Brushes.Black;
            }
            // Any other parameter, including null, ends here and returns the integer 0 rather than
            // a brush.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing back always yields Transparent, whatever the value.
            return Brushes.Transparent;
        }

        #endregion
    }
}
