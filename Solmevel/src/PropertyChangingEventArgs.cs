using System;

namespace Solmevel
{
    /// <summary>
    /// Passed before a property of a DataEntity changes. A handler can set Cancel to stop the
    /// change or replace Value to change what is stored.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName, object value, Type propertyType)
        {
            PropertyName = propertyName;
            Value = value;
            PropertyType = propertyType;
        }

        public string PropertyName { get; private set; }

        public bool Cancel { get; set; }

        public object Value { get; set; }

        public Type PropertyType { get; private set; }
    }
}
