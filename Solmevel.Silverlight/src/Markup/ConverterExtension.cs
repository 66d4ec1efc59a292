using System;
using System.Text;
using System.Windows.Data;
using System.Globalization;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Abstract value converter with string parameter support
    /// </summary>
    public abstract class ConverterExtension<Tsource, Ttarget> : MarkupExtension<IValueConverter>, IValueConverter
    {
        /// <summary>
        /// Converter method
        /// </summary>
        protected abstract Ttarget Convert(Tsource value, Object[] parameters, CultureInfo culture);

        /// <summary>
        /// Reversing convert method
        /// </summary>
        protected abstract Tsource ConvertBack(Ttarget value, Object[] parameters, CultureInfo culture);

        /// <summary>
        /// Typed version of TargetObject instead of Object-Type defined in base class.
        /// </summary>
        /// <remarks>
        /// This property extract exactly a binding instance as a target object.
        /// </remarks>
        protected Binding TargetObject
        {
            get
            {
                return base.TargetObject as Binding;
            }
        }

        /// <summary>
        /// Null value convertation method forwards parameter instead of value
        /// </summary>
        protected virtual Ttarget ConvertNull(Object[] parameters, CultureInfo culture)
        {
            return default(Ttarget);
        }

        /// <summary>
        /// Reverse null value convertation method
        /// </summary>
        protected virtual Tsource ConvertBackNull(Object[] parameters, CultureInfo culture)
        {
            return default(Tsource);
        }

        /// <summary>
        /// Convert Method parameters resolver.
        /// </summary>
        protected virtual object[] ResolveParameters(object parameter, Type targetType, CultureInfo culture)
        {
            // A null parameter gives null, not an empty array, so Convert overrides must handle a
            // null parameters argument.
            if (parameter == null)
            {
                return null;
            }
            string parameterString = parameter as string;
            if (parameterString == null)
            {
                return new[] { parameter };
            }
            // A string parameter is split on ';', so "a;b" becomes two entries and "" becomes a
            // single empty entry.
            return parameterString.Split(new[] { ';' });
        }

        protected sealed override IValueConverter ProvideValueOverride()
        {
            Initialize();
            return this;
        }

        protected virtual void Initialize()
        { }

        /// <summary>
        /// The binding target type must be exactly Ttarget. A subtype or a nullable wrapper also
        /// throws.
        /// </summary>
        object IValueConverter.Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Ttarget))
            {
                throw new InvalidOperationException("Type mismatch");
            }

            // ConvertNull is used when a null meets a value-type source or target. Any other null is
            // cast to Tsource and goes to Convert.
            return ((targetType.IsValueType || typeof(Tsource).IsValueType) && value == null)
                ? ConvertNull(ResolveParameters(parameter, targetType, culture), culture)
                : Convert((Tsource)value, ResolveParameters(parameter, targetType, culture), culture);
        }


        /// <summary>
        /// The reverse direction checks against Tsource with the same exact-type rule.
        /// </summary>
        object IValueConverter.ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Tsource))
            {
                throw new InvalidOperationException("Type mismatch");
            }

            return ((targetType.IsValueType || typeof(Ttarget).IsValueType) && value == null)
                ? ConvertBackNull(ResolveParameters(parameter, targetType, culture), culture)
                : ConvertBack((Ttarget)value, ResolveParameters(parameter, targetType, culture), culture);
        }
    }

    /// <summary>
    /// Abstract value converter with string parameter support
    /// </summary>
    public abstract class ConverterExtension : MarkupExtension<IValueConverter>, IValueConverter
    {
        /// <summary>
        /// Converter method
        /// </summary>
        protected abstract Object Convert(Object value, Type targetType, String[] parameters, CultureInfo culture);

        /// <summary>
        /// Reversing convert method
        /// </summary>
        protected abstract Object ConvertBack(Object value, Type targetType, String[] parameters, CultureInfo culture);

        /// <summary>
        /// Typed version of TargetObject instead of Object-Type defined in base class.
        /// </summary>
        /// <remarks>
        /// This property extract exactly a binding instance as a target object.
        /// </remarks>
        protected Binding TargetObject
        {
            get
            {
                return base.TargetObject as Binding;
            }
        }

        /// <summary>
        /// Convert Method parameters resolver.
        /// </summary>
        protected virtual string[] ResolveParameters(object parameter, Type targetType, CultureInfo culture)
        {
            if (parameter == null)
            {
                // Unlike the generic base, a null parameter gives an empty array, so overrides can
                // always index-check instead of null-check.
                return new string[0];
            }

            var parameterString = parameter as string;
            if (parameterString == null)
            {
                return new[] { parameter.ToString() };
            }
            else
            {
                // Derived classes can override Seperator to change the split character.
                return parameterString.Split(new[] {Seperator});
            }
        }

        protected virtual char Seperator
        {
            get
            {
                return ';';
            }
        }

        protected sealed override IValueConverter ProvideValueOverride()
        {
            Initialize();
            return this;
        }

        protected virtual void Initialize()
        { }

        #region Implementation of IValueConverter
        Object IValueConverter.Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, ResolveParameters(parameter, targetType, culture), culture);
        }


        Object IValueConverter.ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return ConvertBack(value, targetType, ResolveParameters(parameter, targetType, culture), culture);
        }

        #endregion
    }
}
