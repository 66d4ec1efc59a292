using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.ComponentModel;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Contains data, which notifies subscribers of the depending changes.
    /// </summary>
    public abstract class NotifyPropertyChanged : NotifyChanged, INotification, IEnumerable<String>, System.Collections.IEnumerable
    {
        #region Variables
        /// <summary>
        /// Keyed by property name; each entry holds both the original and the current value.
        /// </summary>
        private readonly Dictionary<String, FieldItem> prvValues;
        private String prvParentName;
        private Int32 prvIndex;
        #endregion

        #region Events
        /// <summary>
        /// Indicates a property change is about to occur
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Occurs when a property of a child class changes value.
        /// </summary>
        public event SubPropertyChangedEventHandler SubPropertyChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        protected NotifyPropertyChanged()
        {
            prvIndex = -1;
            prvValues = new Dictionary<String, FieldItem>(50);
        }
        #endregion

        #region Members
        /// <summary>
        /// Called before a property is changed.
        /// </summary>
        protected virtual void OnPropertyChanging(PropertyChangingEventArgs arg)
        {
            PropertyChangingEventHandler eh = PropertyChanging;
            if (eh != null)
                eh(this, arg);
        }

        /// <summary>
        /// Sets the property value to the original value.
        /// </summary>
        protected virtual void SetOriginalValue(String propertyName, Object value)
        {
            // On first use the value becomes both original and current, so the property does not
            // count as changed.
            if (prvValues.ContainsKey(propertyName))
                prvValues[propertyName].SetValue(value, true);
            else
                prvValues.Add(propertyName, new FieldItem(value));
        }

        /// <summary>
        /// Sets the property value to the given value.
        /// </summary>
        /// <returns>
        /// Returns true if the sevel property value was changed; otherwise
        ///  it returns false..
        /// </returns>
        protected virtual Boolean SetValue<T>(String propertyName, T value)
        {
            FieldItem item;

            if (prvValues.ContainsKey(propertyName))
                item = prvValues[propertyName];
            else
            {
                // A property seen for the first time starts at default(T) as its original, so
                // setting it to any other value marks it changed.
                item = new FieldItem(default(T));
                prvValues.Add(propertyName, item);
            }

            // Equal values return false at once: no PropertyChanging, no PropertyChanged.
            Boolean differs = item.Differs(value);
            if (differs)
            {
                PropertyChangingEventArgs arg = new PropertyChangingEventArgs(propertyName, value, typeof(T));

                // Listeners may cancel the change or replace arg.Value; the stored value is
                // arg.Value, not the value passed in.
                OnPropertyChanging(arg);

                if (!arg.Cancel)
                {
                    Object previousValue = item.GetValue(false);
                    item.SetValue(arg.Value, false);
                    // The stored value, arg.Value, is the one hooked, so a substituted object is
                    // the one whose changes are forwarded.
                    RewireChild(propertyName, previousValue as INotification, arg.Value as INotification);

                    OnNotifyPropertyChanged(propertyName);
                }
            }
            // Returns true even when a listener cancelled, because it reports whether the value
            // differed, not whether it was stored.
            return differs;
        }

        /// <summary>
        /// Moves the change forwarding of property <paramref name="name"/> from its old child
        /// value to its new one. Values that are not INotification are ignored.
        /// </summary>
        private void RewireChild(String name, INotification oldChild, INotification newChild)
        {
            // The old value is unhooked first so a replaced child stops raising events
            // through this object.
            if (oldChild != null)
            {
                oldChild.PropertyChanged -= NotifyPropertyChangedBase_PropertyChanged;
                oldChild.SubPropertyChanged -= NotifyPropertyChangedBase_SubPropertyChanged;
            }
            if (newChild != null)
            {
                newChild.ParentName = name;
                newChild.PropertyChanged += new PropertyChangedEventHandler(NotifyPropertyChangedBase_PropertyChanged);
                newChild.SubPropertyChanged += new SubPropertyChangedEventHandler(NotifyPropertyChangedBase_SubPropertyChanged);
            }
        }

        /// <summary>
        /// Called when a sub property changes.
        /// </summary>
        protected virtual void OnSubPropertyChanged(SubPropertyChangedEventArgs arg)
        {
            SubPropertyChangedEventHandler eh = SubPropertyChanged;
            if (eh != null)
                eh(this, arg);
        }

        private void NotifyPropertyChangedBase_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // A child's own property change starts a new hierarchy; the child records under the
            // property name it is stored in.
            SubPropertyChangedEventArgs prvArg = new SubPropertyChangedEventArgs(sender as INotification, e.PropertyName, -1);
            prvArg.Add(this, (sender as INotification).ParentName, prvIndex);
            OnSubPropertyChanged(prvArg);
        }

        private void NotifyPropertyChangedBase_SubPropertyChanged(Object sender, SubPropertyChangedEventArgs e)
        {
            e.Add(this, (sender as INotification).ParentName, prvIndex);
            OnSubPropertyChanged(e);
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        protected virtual T GetOriginalValue<T>(String propertyName)
        {
            // Reading an unknown property registers it with default(T) as both values, so reads
            // also grow the dictionary.
            T value;
            if (prvValues.ContainsKey(propertyName))
                value = (T)prvValues[propertyName].GetValue(true);
            else
            {
                value = default(T);
                prvValues.Add(propertyName, new FieldItem(value));
            }

            return value;
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        protected virtual T GetValue<T>(String propertyName)
        {
            T value;
            if (prvValues.ContainsKey(propertyName))
                value = (T)prvValues[propertyName].GetValue(false);
            else
            {
                value = default(T);
                prvValues.Add(propertyName, new FieldItem(value));
            }

            return value;
        }

        /// <summary>
        /// Removes all the original values.
        /// </summary>
        public void ResetOriginal()
        {
            // Makes the current values the new baseline, so HasChanged becomes false until the
            // next edit.
            foreach (KeyValuePair<String, FieldItem> item in prvValues)
                item.Value.ResetOriginal();
        }

        /// <summary>
        /// Removes all of the changed values.
        /// </summary>
        public void Reset()
        {
            // Keys are copied first because removing from the dictionary during enumeration would
            // throw.
            IEnumerable<String> keys = prvValues.Keys.ToList();
            // Notification is suspended around the loop; what DisableNotify and EnableNotify do
            // with the raised names lies in NotifyChanged.
            DisableNotify();
            foreach (String key in keys)
            {
                prvValues.Remove(key);
                OnNotifyPropertyChanged(key);
            }
            EnableNotify();
        }

        /// <summary>
        /// Restores to the original values.
        /// </summary>
        public void Revert()
        {
            DisableNotify();
            foreach (KeyValuePair<String, FieldItem> item in prvValues)
            {
                INotification oldChild = item.Value.GetValue(false) as INotification;
                item.Value.Revert();
                INotification newChild = item.Value.GetValue(false) as INotification;
                if (!Object.ReferenceEquals(oldChild, newChild))
                    RewireChild(item.Key, oldChild, newChild);
                OnNotifyPropertyChanged(item.Key);
            }
            EnableNotify();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns true if any value has been created or modified.
        /// </summary>
        public Boolean HasChanged
        {
            get 
            { 
                // A property counts as changed when object.Equals finds its original and current
                // values different.
                return prvValues.Any(n => n.Value.IsChanged);
            }
        }
        #endregion

        /// <summary>
        /// Helper class for keeping current and original values.
        /// </summary>
        private class FieldItem
        {
            private Object prvOriginal;
            private Object prvCurrent;

            public FieldItem(Object value)
            {
                prvOriginal = value;
                prvCurrent = value;
            }

            public Boolean IsChanged
            {
                get { return !object.Equals(prvOriginal, prvCurrent); }
            }

            public void SetValue(Object value, Boolean original)
            {
                if (original)
                {
                    prvOriginal = value;
                }
                else
                {
                    prvCurrent = value;
                }
            }

            public Object GetValue(Boolean original)
            {
                return original ? prvOriginal : prvCurrent;
            }

            public Boolean Differs(Object value)
            {
                return !object.Equals(prvCurrent, value);
            }

            public void ResetOriginal()
            {
                prvOriginal = prvCurrent;
            }

            public void Revert()
            {
                prvCurrent = prvOriginal;
            }
        }
        #region Implicit Implementations
        IEnumerator<String> IEnumerable<String>.GetEnumerator()
        {
            return prvValues.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return prvValues.Keys.GetEnumerator();
        }

        /// <summary>
        /// Gets the <see cref="Object"/> that is contained by the specified
        /// property.
        /// </summary>
        public Object this[String propertyName]
        {
            // Throws KeyNotFoundException for a name that has never been set or read.
            get { return prvValues[propertyName].GetValue(false); }
        }

        String INotification.ParentName
        {
            get
            {
                return prvParentName;
            }
            set
            {
                prvParentName = value;
            }
        }

        Int32 INotification.Index
        {
            get
            {
                return prvIndex;
            }
            set
            {
                prvIndex = value;
            }
        }
        #endregion
    }
}
