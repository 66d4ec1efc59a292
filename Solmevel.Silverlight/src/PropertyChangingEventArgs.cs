using System;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Provides data for the <see cref="NotifyPropertyChanged.PropertyChanging"/> event.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(String propertyName, Object value, Type propertyType)
        {
            PropertyType = propertyType;
            Value = value;
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the property that is about to change.
        /// </summary>
        public String PropertyName
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicates whether the changing of the property should be cancelled or not. Default to False.
        /// </summary>
        public Boolean Cancel
        {
            // Set by a PropertyChanging listener; when true, SetValue keeps the old value and
            // raises no PropertyChanged.
            get;
            set;
        }

        /// <summary>
        /// Gets the value of the property that is about to change.
        /// </summary>
        public Object Value
        {
            // Settable so a listener can substitute the value that will be stored.
            get;
            set;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        public Type PropertyType
        {
            get;
            private set;
        }
    }
}
