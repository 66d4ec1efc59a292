/*
 * Base for the markup extensions here: when XAML asks for a value, it records the target object
 * and property, the root object and the type resolver from the service provider, then lets the
 * subclass build the value in ProvideValueOverride. The recorded properties are set only by that
 * call, so they stay null when an instance is created and used from code.
 */
using System;
using System.Windows.Markup;
using System.Xaml;

namespace Solmevel.Silverlight.Markup
{
    public abstract class MarkupExtension<T> : IMarkupExtension<T> where T : class
    {
        T IMarkupExtension<T>.ProvideValue(IServiceProvider serviceProvider)
        {
            // Set first so overrides can tell an instance provided by XAML from one created in
            // code.
            IsMarkupExtension = true;

            IProvideValueTarget pvt = serviceProvider.GetService(typeof (IProvideValueTarget)) as IProvideValueTarget;
            // Each service may be absent; the matching properties then keep their earlier values.
            if (pvt != null)
            {
                TargetObject = pvt.TargetObject;
                TargetProperty = pvt.TargetProperty;
            }

            IRootObjectProvider rop = serviceProvider.GetService(typeof (IRootObjectProvider)) as IRootObjectProvider;
            if (rop != null)
            {
                RootObject = rop.RootObject;
            }

            prvTypeResolver = serviceProvider.GetService(typeof (IXamlTypeResolver)) as IXamlTypeResolver;

            return ProvideValueOverride();
        }

        protected abstract T ProvideValueOverride();


        protected object TargetObject { get; private set; }


        protected object TargetProperty { get; private set; }


        protected object RootObject { get; private set; }


        protected bool IsMarkupExtension { get; private set; }


        /// <summary>
        /// Returns null when no resolver was captured or when it throws for the name.
        /// </summary>
        protected virtual Type ResolveType(string xamlTypeName)
        {
            Type type = null;
            if (prvTypeResolver != null)
            {
                try
                {
                    type = prvTypeResolver.Resolve(xamlTypeName);
                }
                catch
                {
                }
            }

            return type;
        }

        private IXamlTypeResolver prvTypeResolver;
    }
}
