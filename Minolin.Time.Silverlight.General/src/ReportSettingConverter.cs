using System;
using System.Windows;
using System.Globalization;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Silverlight.Framework;
using Solmevel.Silverlight.Markup;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// نوع گزارشگیری از سازمان
    /// شامل فردی
    /// و یا سازمانی
    /// </summary>
    public class ReportSettingConverter : ConverterExtension<byte, Nullable<bool>>
    {
        private byte prvValue;

        /// <summary>
        /// Treats a radio-button style choice as checked when the stored byte equals the parameter
        /// byte. A missing parameter throws.
        /// </summary>
        protected override Nullable<bool> Convert(byte value, object[] parameters, CultureInfo culture)
        {
            if (parameters == null || parameters.Length == 0)
                throw new InvalidOperationException("No parameter value");

            byte parm = System.Convert.ToByte(parameters[0]);

            prvValue = value;
            return parm == value;
        }

        /// <summary>
        /// Binding back stores the parameter's byte only for the checked option; an option being
        /// unchecked gives back the stored byte it last read, so the chosen setting stays.
        /// </summary>
        protected override byte ConvertBack(Nullable<bool> value, object[] parameters, CultureInfo culture)
        {
            return value == true ? System.Convert.ToByte(parameters[0]) : prvValue;
        }
    }
}
