/*
 * Links a ChangeEmployeeCodeState to a group of check-style controls, each passing one state as
 * the converter parameter: a control is checked when the bound state equals its parameter. A
 * shared instance is kept in StaticConvertor.
 */
using System;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    public class PersonalCodeChangeStateConvertor : IValueConverter
    {

        public static PersonalCodeChangeStateConvertor StaticConvertor { get; set; }

        static PersonalCodeChangeStateConvertor()
        {
            StaticConvertor = new PersonalCodeChangeStateConvertor();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ChangeEmployeeCodeState)
            {
                ChangeEmployeeCodeState val = (ChangeEmployeeCodeState)value;
                // The parameter must be a ChangeEmployeeCodeState value, not a name string;
                // anything else throws InvalidCastException.
                ChangeEmployeeCodeState Paramerter = (ChangeEmployeeCodeState)parameter;
                return val == Paramerter;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the parameter when the value is true, so the control that was checked sets the
        /// state.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking gives Binding.DoNothing, so the control losing its check does not
            // overwrite the state set by the one gaining it.
            if (!(value is bool) || !(bool)value)
            {
                return Binding.DoNothing;
            }
            var Param = (ChangeEmployeeCodeState)parameter;
            return Param;
        }
    }
}
