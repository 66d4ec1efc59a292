using System;
using System.Globalization;
using System.Windows.Data;

namespace Solmevel.Presentation.Converters
{
    /// <summary>
    /// A typed value converter: the bound value is brought to TSource (or TTarget going back)
    /// before the override sees it.
    /// </summary>
    public abstract class ValueConverterBase<TSource, TTarget> : IValueConverter
    {
        protected abstract TTarget ConvertOverride(TSource value);

        protected abstract TSource ConvertBackOverride(TTarget value);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertOverride(To<TSource>(value, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBackOverride(To<TTarget>(value, culture));
        }

        /// <summary>
        /// A value as T: kept when it is one, else converted (null gives default(T)).
        /// </summary>
        internal static T To<T>(object value, CultureInfo culture)
        {
            return value is T ? (T)value : (T)value.ChangeTypeTo(typeof(T), culture);
        }
    }
}
