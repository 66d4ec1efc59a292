/*
 * Turns a nullable bool into one of up to three slash-separated texts from Resources, using
 * Resources.Status unless the parameter names another resource key.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل مقادیر این چنینی 
    /// true
    /// flase
    /// null
    /// </summary>
    public class NullableDualConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] values;
            // The resource order is false/true/null: with "No/Yes/Unknown", false gives "No" and
            // null gives "Unknown", while a two-part string makes null give null.
            if (parameter == null)
                values = Resources.Status.Split('/');
            else
                values = Resources.ResourceManager.GetString(parameter.ToString()).Split('/');

            Nullable<bool> source = (Nullable<bool>)value;

            if (!source.HasValue)
                return values.Length == 3 ? values[2] : null;
            else if (source.Value)
                return values[1];
            else
                return values[0];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
