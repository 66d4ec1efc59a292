/*
 * Lets a typed converter be written directly in XAML as a markup extension: ProvideValue hands
 * back the extension object itself, so the object the XAML parser creates becomes the binding's
 * converter. The incoming value, and in the three-argument form the converter parameter, go
 * through ValueConverterBase's To helper before the abstract overrides see them.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Solmevel.Presentation.Converters;

namespace Solmevel.Presentation.Markup
{
    /// <summary>
    /// A typed value converter written in XAML as a markup extension ({local:XConverter}).
    /// </summary>
    public abstract class MarkupValueConverterBase<TSource, TTarget> : MarkupExtension, IValueConverter
    {
        protected abstract TTarget ConvertOverride(TSource value);

        protected abstract TSource ConvertBackOverride(TTarget value);

        /// <summary>
        /// Each occurrence in XAML creates its own instance, and that instance is the converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value already of type TSource passes unchanged; any other value is converted with
            // the binding's culture.
            return ConvertOverride(ValueConverterBase<TSource, TTarget>.To<TSource>(value, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBackOverride(ValueConverterBase<TSource, TTarget>.To<TTarget>(value, culture));
        }
    }

    /// <summary>
    /// A typed value converter markup extension that also receives the binding's ConverterParameter as TParameter.
    /// </summary>
    public abstract class MarkupValueConverterBase<TSource, TTarget, TParameter> : MarkupExtension, IValueConverter
    {
        protected abstract TTarget ConvertOverride(TSource value, TParameter parameters);

        protected abstract TSource ConvertBackOverride(TTarget value, TParameter parameters);

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A ConverterParameter written as an attribute arrives as a string, so a non-string
            // TParameter is reached by conversion through To, not by a cast; for example "5" is
            // not an int and goes through the conversion branch.
            return ConvertOverride(ValueConverterBase<TSource, TTarget>.To<TSource>(value, culture), ValueConverterBase<TSource, TTarget>.To<TParameter>(parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same parameter goes back to ConvertBackOverride, so both directions can depend
            // on it.
            return ConvertBackOverride(ValueConverterBase<TSource, TTarget>.To<TTarget>(value, culture), ValueConverterBase<TSource, TTarget>.To<TParameter>(parameter, culture));
        }
    }
}
