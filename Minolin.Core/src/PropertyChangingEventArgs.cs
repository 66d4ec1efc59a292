/*
 * Carries a pending property change: its name, its type and the proposed value, with a Cancel flag
 * that a handler can set.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Minolin.Core
{
    #region Event Argument


    public class PropertyChangingEventArgs : EventArgs
    {

        public PropertyChangingEventArgs(string propertyName, object value, Type propertyType)
        {
            PropertyType = propertyType;
            Value = value;
            PropertyName = propertyName;
        }
        public string PropertyName { get; private set; }
        public bool Cancel { get; set; }
        /// <summary>
        /// Value is settable, so handlers may replace the proposed value.
        /// </summary>
        public object Value { get; set; }
        public Type PropertyType { get; private set; }
    }
    #endregion
}
