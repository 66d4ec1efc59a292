/*
 * Picks from a list the first item whose Path property equals Value, and provides that item as the
 * XAML value. The list comes from the instance's Source or, when that is unset, from a static list
 * set through SourceEnumerable, which all Selector instances share. Value is converted to the
 * property's type before comparing, so text written in XAML can match typed properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace Solmevel.Silverlight.Markup
{
    public class Selector : MarkupExtension<Object>
    {
        /// <summary>
        /// Shared by every Selector; assigning SourceEnumerable replaces it for all instances that
        /// have no Source of their own.
        /// </summary>
        private static IEnumerable SourcePrivate;
        private static Type ElementTypePrivate;
        private IEnumerable prvSource;
        private Type prvElementType;

        public static IEnumerable SourceEnumerable
        {
            set
            {
                ElementTypePrivate = null;
                SourcePrivate = null;

                if (value != null)
                {
                    var type = value.GetType();
                    // Only generic collections are kept, with their first generic argument as the
                    // element type; a non-generic list or an array clears the source, so the
                    // extension then returns null.
                    if (type.IsGenericType)
                    {
                        ElementTypePrivate = type.GetGenericArguments()[0];
                        SourcePrivate = value;
                    }
                }

            }
        }

        /// <summary>
        /// This property get assigned by attaching behavior
        /// </summary>
        public IEnumerable Source
        {
            get
            {
                if (prvSource == null)
                {
                    return SourcePrivate;
                }
                else return prvSource;
            }

            set
            {
                prvElementType = null;
                prvSource = null;

                if (value != null)
                {
                    var type = value.GetType();
                    if (type.IsGenericType)
                    {
                        prvElementType = type.GetGenericArguments()[0];
                        prvSource = value;
                    }
                }
            }
        }


        /// <summary>
        /// Falls back the same way as Source, so an instance's own source always pairs with its own
        /// element type.
        /// </summary>
        private Type ElementType
        {
            get
            {
                if (prvElementType == null)
                {
                    return ElementTypePrivate;
                }
                else
                    return prvElementType;
            }
        }

        public String Path { get; set; }


        public String Value { get; set; }
        
        protected override object ProvideValueOverride()
        {
            var source = Source;           
            var elType = ElementType;
            PropertyInfo pathProperty = null;
            if (elType != null && !String.IsNullOrEmpty(Path))
            {
                pathProperty = elType.GetProperty(Path);
            }

            Object value = null;
            // When Value is empty, value stays null and matches items whose property is null.
            if (!String.IsNullOrEmpty(Value)&& pathProperty!=null)
            {
                // Example: Value "3" with an Int32 Path property becomes the int 3;
                // Convert.ChangeType throws if the text does not parse.
                value = Convert.ChangeType(Value, pathProperty.PropertyType, null);
            }

            if (source != null)
            {
                foreach (var item in source)
                {
                    // Returns on the first match; with no match, or no source, the result is null.
                    if (Object.Equals(pathProperty.GetValue(item,null), value))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }
}
