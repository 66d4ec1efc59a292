using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Solmevel
{
    /// <summary>
    /// Base of the data objects: property values live in one dictionary keyed by property name,
    /// which is what the serializers carry (WCF data contracts, binary, settings files), and each
    /// change raises PropertyChanging and PropertyChanged. Enumerating an entity gives the names
    /// of its public properties. IPv4 values, which entities of devices hold, are known to the
    /// serializers; a subclass names its other value types with KnownType.
    /// </summary>
    [DataContract(Namespace = "solmevel")]
    [KnownType(typeof(IPv4))]
    [Serializable]
    public abstract class DataEntity : INotifyPropertyChanged, IEnumerable<string>, ICloneable
    {
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> PropertyCache = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        [DataMember(Name = "Values")]
        private EntityValueDictionary prvValues;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event EventHandler<PropertyChangingEventArgs> PropertyChanging;

        protected DataEntity()
        {
            prvValues = new EntityValueDictionary();
        }

        private EntityValueDictionary Values
        {
            // Deserializers do not run the constructor, so an entity read without values starts empty.
            get { return prvValues ?? (prvValues = new EntityValueDictionary()); }
        }

        /// <summary>
        /// Gets or sets a value by property name, without change notification.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return Values.TryGetValue(propertyName, out value) ? value : null;
            }
            set
            {
                PropertyInfo property;
                if (value != null && GetProperties().TryGetValue(propertyName, out property) && !property.PropertyType.IsInstanceOfType(value))
                    value = value.ChangeTypeTo(property.PropertyType);
                Values[propertyName] = value;
            }
        }

        /// <summary>
        /// The public instance properties of this entity's type, by name.
        /// </summary>
        public Dictionary<string, PropertyInfo> GetProperties()
        {
            var type = GetType();
            lock (PropertyCache)
            {
                Dictionary<string, PropertyInfo> properties;
                if (!PropertyCache.TryGetValue(type, out properties))
                {
                    properties = new Dictionary<string, PropertyInfo>();
                    foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (p.GetIndexParameters().Length == 0 && p.CanRead && p.CanWrite && !properties.ContainsKey(p.Name))
                            properties.Add(p.Name, p);
                    }
                    PropertyCache.Add(type, properties);
                }
                return properties;
            }
        }

        /// <summary>
        /// Returns the stored value of a property (the calling property when no name is given),
        /// or default(T) when none is stored. A value stored in another type (as a serializer
        /// may give it back) is converted to T.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            if (!Values.TryGetValue(propertyName, out value) || value == null)
                return default(T);
            if (value is T)
                return (T)value;
            var converted = value.ChangeTypeTo(typeof(T));
            Values[propertyName] = converted;
            return (T)converted;
        }

        /// <summary>
        /// Stores a value for the calling property.
        /// </summary>
        protected bool SetValue(object value, [CallerMemberName] string propertyName = null)
        {
            PropertyInfo property;
            var type = GetProperties().TryGetValue(propertyName, out property) ? property.PropertyType : typeof(object);
            return SetValue(propertyName, value, type);
        }

        /// <summary>
        /// Stores a value. Returns false when the value equals the one stored; otherwise
        /// PropertyChanging is raised (a handler may cancel or replace the value) and then
        /// PropertyChanged.
        /// </summary>
        protected virtual bool SetValue<T>(string propertyName, T value)
        {
            return SetValue(propertyName, value, typeof(T));
        }

        private bool SetValue(string propertyName, object value, Type type)
        {
            object old;
            Values.TryGetValue(propertyName, out old);
            if (Equals(old, value))
                return false;
            var arg = new PropertyChangingEventArgs(propertyName, value, type);
            OnPropertyChanging(arg);
            if (arg.Cancel)
                return false;
            Values[propertyName] = arg.Value;
            OnNotifyPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs arg)
        {
            var handler = PropertyChanging;
            if (handler != null)
                handler(this, arg);
        }

        protected virtual void OnNotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, arg);
        }

        /// <summary>
        /// Creates the empty entity that Clone fills; a type without a parameterless constructor
        /// overrides it.
        /// </summary>
        protected virtual DataEntity CreateInstance()
        {
            return (DataEntity)Activator.CreateInstance(GetType(), true);
        }

        /// <summary>
        /// A copy holding the same values (the values themselves are shared, not copied).
        /// </summary>
        public virtual object Clone()
        {
            var copy = CreateInstance();
            foreach (var item in Values)
                copy.Values[item.Key] = item.Value;
            return copy;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return GetProperties().Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
