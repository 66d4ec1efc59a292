/*
 * Resolves a dotted "Type.Property" name to a public static property and provides its PropertyInfo
 * by default, or its current value when JustMetaData is false. Names with a colon go through the
 * XAML type resolver; otherwise TypeResolver gets either the full type name before the last dot
 * or, for a single-dot name, that name prefixed with this class's namespace.
 */
using System;
using System.Reflection;
using System.Linq;

namespace Solmevel.Silverlight.Markup
{
    public class Static : MarkupExtension<Object>
    {
        public Static() {
            // Defaults to metadata so the PropertyInfo can be handed to consumers such as
            // ItemConverter.Source, which reads the value on each use.
            JustMetaData = true;
        }
        public String TypeName { get; set; }

        public bool JustMetaData { get; set; }
        
        protected override object ProvideValueOverride()
        {
            if (String.IsNullOrEmpty(TypeName))
            {
                return null;
            }

            var lastDot = TypeName.LastIndexOf('.');
            // A name without a dot has no property part and gives null.
            if (lastDot == -1)
            {
                return null;
            }
            Type type = null;

            if (TypeName.Contains(':'))
            {
                try
                {
                    // Example: "local:Lists.Cities" sends "local:Lists" to the resolver and then
                    // reads the property Cities.
                    type = ResolveType(TypeName.Substring(0, lastDot));
                }
                catch { }
            }
            else
            {
                var firstDot = TypeName.IndexOf('.');
                string typeExtension = TypeName;
                if (firstDot == lastDot)
                {
                    // Example: "Lists.Cities" becomes the namespace of this instance's runtime
                    // type plus ".Lists", which for Static itself is
                    // Solmevel.Silverlight.Markup.Lists.
                    typeExtension = this.GetType().Namespace + "." + TypeName.Substring(0, firstDot);
                }
                else
                {
                    typeExtension = TypeName.Substring(0, lastDot);
                }
                type = TypeResolver.GetType(typeExtension);
            }
            if (type == null)
            {
                return null;
            }
            // Only public static properties are found; a missing one gives null in both modes.
            var property = type.GetProperty(TypeName.Substring(lastDot + 1), BindingFlags.Static | BindingFlags.Public);

            if (JustMetaData)
            {
                return property;
            }
            if (property == null)
            {
                return null;
            }
            else
            {
                return property.GetValue(null, null);
            }
        }
    }
}
