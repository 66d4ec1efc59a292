/*
 * Stores property values in a dictionary keyed by property name and raises change notifications
 * when a stored value differs. SetValue raises a cancelable PropertyChanging, stores the value
 * left in the event args, and rewires child values that implement INotification: the old child is
 * detached and the new one gets this property's name as its ParentName. Changes inside children
 * come back through two private handlers and are re-raised as SubPropertyChanged, each level
 * adding itself to the args, so the event climbs the whole tree. Enumerating the object yields the
 * names of the stored properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// 實作屬性變動通知
    /// </summary>
    [DataContract]
    public abstract class NotifyPropertyChangedBase : NotifyChangedBase, INotification, IEnumerable<String>
    {
        /// <summary>
        /// 往父項目傳遞屬性變動通知
        /// </summary>
        [field: IgnoreDataMember]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// 往父項目傳遞屬性變動通知
        /// </summary>
        [field: IgnoreDataMember]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 往父項目傳遞子項目屬性變動之詳細通知
        /// </summary>
        [field: IgnoreDataMember]
        public event SubPropertyChangedEventHandler SubPropertyChanged;

        [IgnoreDataMember]
        private Dictionary<String, Object> prvValues;

        [IgnoreDataMember]
        private String prvParentName;

        [IgnoreDataMember]
        private Int32 prvIndex;

        protected NotifyPropertyChangedBase()
        {
            // Index stays -1 until it is assigned through INotification.Index.
            prvIndex = -1;
            prvValues = new Dictionary<string, object>(50);
        }

        #region Methods

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs arg)
        {
            PropertyChangingEventHandler handler = this.PropertyChanging;

            if (handler != null)
            {
                handler(this, arg);
            }
        }

        /// <summary>
        /// Runs the base notification before raising this class's PropertyChanged event.
        /// </summary>
        protected override void OnNotifyPropertyChanged(String propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual bool SetValue<T>(String propertyName, T value)
        {
            // Rebuilds the dictionary if it is missing, as after data contract deserialization,
            // which does not run the constructor.
            if (prvValues == null) prvValues = new Dictionary<string, object>();

            Object old;
            if (prvValues.ContainsKey(propertyName))
            {
                old = prvValues[propertyName];
            }
            else
            {
                old = default(T);
                prvValues.Add(propertyName, old);
            }
            // The first access stores default(T), so setting an int property to 0 compares boxed 0
            // with 0, finds them equal, raises nothing and returns false.
            var result = !Object.Equals(old, value);
            if (result)
            {
                #region 屬性變更通知

                var arg = new PropertyChangingEventArgs(propertyName, value, typeof(T));
                OnPropertyChanging(arg);
                // A handler can cancel the change through arg.Cancel, in which case nothing is
                // stored and no PropertyChanged is raised.
                if (!arg.Cancel)
                {
                    // Stores arg.Value rather than value, so a value replaced by a
                    // PropertyChanging handler is the one kept.
                    prvValues[propertyName] = arg.Value;

                    // 檢查是否有"舊"物件且有實作INotification
                    // 有的話：
                    // 1. 移除parentName設定
                    // 2. 移除 NotifyPropertyChangedBase_PropertyChanged
                    // 3. 移除 NotifyPropertyChangedBase_SubPropertyChanged
                    if (old != null && old is INotification)
                    {
                        (old as INotification).ParentName = null;
                        (old as INotification).PropertyChanged -= NotifyPropertyChangedBase_PropertyChanged;
                        (old as INotification).SubPropertyChanged -= NotifyPropertyChangedBase_SubPropertyChanged;
                    }

                    // 檢查是否有"新"物件且有實作INotification
                    // 有的話：
                    // 1. 設定parentName
                    // 2. 註冊PropertyChanged事件處理
                    // 3. 註冊SubPropertyChanged事件處理
                    if (arg.Value != null && arg.Value is INotification)
                    {
                        (arg.Value as INotification).ParentName = propertyName;
                        (arg.Value as INotification).PropertyChanged += NotifyPropertyChangedBase_PropertyChanged;
                        (arg.Value as INotification).SubPropertyChanged += NotifyPropertyChangedBase_SubPropertyChanged;
                    }

                    // Raised only after the children are rewired, so listeners see the new value
                    // already hooked up.
                    OnNotifyPropertyChanged(propertyName);
                }

                #endregion
            }

            // Reports whether the value differed, even when a handler canceled the change.
            return result;
        }

        /// <summary>
        /// Stores the value under the name of the calling property.
        /// </summary>
        protected bool SetValue(Object value, [CallerMemberName] String propertyName = null)
        {
            // The compiler fills propertyName with the calling member's name; the value is passed
            // as Object, so the args carry typeof(Object).
            return SetValue<Object>(propertyName, value);
        }

        protected virtual void OnSubPropertyChanged(SubPropertyChangedEventArgs arg)
        {
            SubPropertyChangedEventHandler handler = SubPropertyChanged;

            if (handler != null)
            {
                handler(this, arg);
            }
        }

        private void NotifyPropertyChangedBase_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Starts a new chain for a direct child change with index -1, then adds this object,
            // the property name the child is stored under and this object's own Index.
            var eventArg = new SubPropertyChangedEventArgs(sender as INotification, e.PropertyName, -1);
            eventArg.Add(this, (sender as INotification).ParentName, prvIndex);
            OnSubPropertyChanged(eventArg);
        }
        private void NotifyPropertyChangedBase_SubPropertyChanged(Object sender, SubPropertyChangedEventArgs e)
        {
            // Appends this level to the child's existing args and raises them again, so each
            // ancestor adds one entry as the event moves up.
            e.Add(this, (sender as INotification).ParentName, prvIndex);
            OnSubPropertyChanged(e);
        }

        protected virtual T GetValue<T>([CallerMemberName] String propertyName = null)
        {
            T result;

            if (prvValues == null) prvValues = new Dictionary<string, object>();

            if (prvValues.ContainsKey(propertyName))
            {
                // T must match the stored value's type, or the cast throws.
                result = (T)prvValues[propertyName];
            }
            else
            {
                result = default(T);
                // Reading an unknown name also stores it, so it then appears in enumeration and in
                // the indexer.
                prvValues.Add(propertyName, result);
            }

            return result;
        }

        IEnumerator<String> IEnumerable<String>.GetEnumerator()
        {
            // Yields every name passed to SetValue or GetValue so far.
            return prvValues.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return prvValues.Keys.GetEnumerator();
        }

        #endregion

        #region Properties

        [IgnoreDataMember]
        public Object this[String propertyName]
        {
            // A name never set or read throws KeyNotFoundException.
            get { return prvValues[propertyName]; }
        }

        [IgnoreDataMember]
        String INotification.ParentName
        {
            get { return prvParentName; }
            set { prvParentName = value; }
        }

        [IgnoreDataMember]
        int INotification.Index
        {
            get { return prvIndex; }
            set { prvIndex = value; }
        }
        #endregion
    }
}
