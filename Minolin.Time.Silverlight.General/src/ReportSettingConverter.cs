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
        /// <summary>
        /// Treats a radio-button style choice as checked when the stored byte equals the parameter
        /// byte. A missing parameter throws.
        /// </summary>
        protected override Nullable<bool> Convert(byte value, object[] parameters, CultureInfo culture)
        {
            if (parameters == null || parameters.Length == 0)
                throw new InvalidOperationException("No parameter value");

            byte parm = System.Convert.ToByte(parameters[0]);

            return parm == value;
        }

        /// <summary>
        /// Binding back stores the parameter's byte whatever the bool is, so it relies on only the
        /// checked option writing back.
        /// </summary>
        protected override byte ConvertBack(Nullable<bool> value, object[] parameters, CultureInfo culture)
        {
            return System.Convert.ToByte(parameters[0]);
        }
    }
}
