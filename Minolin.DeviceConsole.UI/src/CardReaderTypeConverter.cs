/*
 * Binds a CardReaderType setting to a set of check-style controls, one per member: each control
 * passes a member name as the parameter, is checked when the setting equals that member, and
 * writes the member back when it becomes checked.
 */
using System;
using System.Windows.Data;


namespace Minolin.DeviceConsole.UI
{
    public class CardReaderTypeConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The parameter must be a member name string; a bad name, a null parameter or a
                // value that is not a CardReaderType is logged and yields false.
                CardReaderType Parameter = (CardReaderType)Enum.Parse(typeof(CardReaderType), (string)parameter);
                CardReaderType InstanceType = (CardReaderType)value;
                return Parameter == InstanceType;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("CardReaderTypeConverter  Convert", ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the member named by the parameter, or Binding.DoNothing when the value is false.
        /// On failure it falls back to Desimal.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a bool is not filtered here and goes on to return the parsed
            // parameter.
            if (value is bool && !(bool)value)
                return Binding.DoNothing;
            try
            {
                CardReaderType Parameter = (CardReaderType)Enum.Parse(typeof(CardReaderType), (string)parameter);
                return Parameter;
            }
            catch(Exception ex)
            {
                Program.Logger.AddLog("CardReaderTypeConverter  Convert", ex);
            }
            return CardReaderType.Desimal;
        }
    }
}
