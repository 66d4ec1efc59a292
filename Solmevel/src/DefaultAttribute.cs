using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Solmevel
{
    /// <summary>
    /// The value a setting takes when the settings file does not hold it: a value, a new object
    /// made with the given constructor arguments, or a new collection holding the given items.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class DefaultAttribute : Attribute
    {
        private readonly object prvDefaultValue;
        private readonly bool prvConstruct;
        private readonly Type[] prvParameterTypes;
        private readonly object[] prvParameterValues;
        private readonly string[] prvCollectionItems;

        /// <summary>
        /// A new object made with the parameterless constructor.
        /// </summary>
        public DefaultAttribute()
        {
            prvConstruct = true;
            prvParameterValues = new object[0];
        }

        public DefaultAttribute(object defaultValue)
        {
            prvDefaultValue = defaultValue;
        }

        /// <summary>
        /// With isConstructorParameter, a new object made with the value as its one constructor
        /// argument; otherwise the value itself.
        /// </summary>
        public DefaultAttribute(object value, bool isConstructorParameter)
        {
            if (isConstructorParameter)
            {
                prvConstruct = true;
                prvParameterValues = new[] { value };
            }
            else
                prvDefaultValue = value;
        }

        /// <summary>
        /// A new collection holding the items (for a dictionary: key, value, key, value...).
        /// </summary>
        public DefaultAttribute(string[] collectionItems)
        {
            prvConstruct = true;
            prvCollectionItems = collectionItems;
            prvParameterValues = new object[0];
        }

        public DefaultAttribute(object[] constructorParameterValues)
        {
            prvConstruct = true;
            prvParameterValues = constructorParameterValues;
        }

        public DefaultAttribute(Type[] constructorParameterTypes, object[] constructorParameterValues)
        {
            prvConstruct = true;
            prvParameterTypes = constructorParameterTypes;
            prvParameterValues = constructorParameterValues;
        }

        /// <summary>
        /// The default for a property of the given type; objects and collections are made anew
        /// on every call.
        /// </summary>
        public object GetValue(Type type)
        {
            if (!prvConstruct)
                return prvDefaultValue.ChangeTypeTo(type);
            var target = Nullable.GetUnderlyingType(type) ?? type;
            object obj;
            if (prvParameterTypes != null)
                obj = target.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, prvParameterTypes, null).Invoke(prvParameterValues);
            else
                obj = Activator.CreateInstance(target, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.CreateInstance, null, prvParameterValues, null);
            if (prvCollectionItems != null)
                FillCollection(obj);
            return obj;
        }

        private void FillCollection(object collection)
        {
            var interfaces = collection.GetType().GetInterfaces().Where(n => n.IsGenericType).ToList();
            var dictionary = interfaces.FirstOrDefault(n => n.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            var list = interfaces.FirstOrDefault(n => n.GetGenericTypeDefinition() == typeof(ICollection<>));
            if (dictionary != null)
            {
                var types = dictionary.GetGenericArguments();
                var add = dictionary.GetMethod("Add");
                for (int i = 0; i + 1 < prvCollectionItems.Length; i += 2)
                    add.Invoke(collection, new[] { prvCollectionItems[i].ChangeTypeTo(types[0]), prvCollectionItems[i + 1].ChangeTypeTo(types[1]) });
            }
            else if (list != null)
            {
                var type = list.GetGenericArguments()[0];
                var add = list.GetMethod("Add");
                foreach (var item in prvCollectionItems)
                    add.Invoke(collection, new[] { item.ChangeTypeTo(type) });
            }
        }
    }
}
