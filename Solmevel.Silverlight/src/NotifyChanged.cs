/*
 * Makes one property notification also notify the properties declared as dependent through
 * PropertyDependencyAttribute, then raises this class's PropertyChanged event unless broadcasting
 * is switched off. Dependency maps are read from attributes once per runtime type and cached in a
 * static dictionary shared by all instances. A per-instance stack holds the names whose
 * notification is in progress, so a name already on it is ignored rather than notified again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Solmevel.Silverlight
{
    public abstract class NotifyChanged : NotifyChangedBase
    {
        /// <summary>
        /// Keyed by runtime type; each value maps a changed property name to the names notified
        /// along with it.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<String, List<String>>> ProfilesPrivate;

        static NotifyChanged()
        {
            ProfilesPrivate = new Dictionary<Type, Dictionary<String, List<String>>>();
        }

        private static Dictionary<String, List<String>> GetProfile(Type type)
        {
            Dictionary<string, List<string>> result;
            if (ProfilesPrivate.ContainsKey(type))
            {
                result = ProfilesPrivate[type];
            }
            else
            {
                // Inherited attributes are included, so dependencies declared on a base class also
                // apply to its subclasses.
                var attributes = type.GetCustomAttributes(typeof(PropertyDependencyAttribute), true)
                    .Cast<PropertyDependencyAttribute>().ToList();

                // Groups every attribute's Targets pairs by Item2 and lists their Item1 values,
                // e.g. pairs (A,B) and (C,B) give B mapped to [A, C]; a type with no attributes
                // caches an empty map.
                result = attributes.SelectMany(n => n.Targets)
                    .GroupBy(n => n.Item2)
                    .ToDictionary(n => n.Key, n => n.Select(m => m.Item1).ToList());

                ProfilesPrivate.Add(type, result);
            }

            return result;
        }

        #region Properties

        public event PropertyChangedEventHandler PropertyChanged;

        private Stack<String> prvProperties;
        #endregion

        #region Fields

        private Boolean prvNotifyEnabled = true;

        #endregion

        #region Constructors
        public NotifyChanged()
        {
            prvProperties = new Stack<string>(50);
        }
        
        #endregion

        #region Methods

        protected sealed override void OnNotifyPropertyChanged(String propertyName)
        {
            // A name already being notified further up the call stack is skipped, so re-entrant
            // notifications for it do nothing.
            if (prvProperties.Contains(propertyName)) return;
            prvProperties.Push(propertyName);
            base.OnNotifyPropertyChanged(propertyName);

            var profiles = GetProfile(GetType());
            if (profiles.ContainsKey(propertyName))
            {
                var targets = profiles[propertyName];
                foreach (var target in targets)
                {
                    // Dependent names go only to the base notification; this class's
                    // PropertyChanged event is raised for the original name alone.
                    base.OnNotifyPropertyChanged(target);
                }
            }
            
            if (prvNotifyEnabled)
            {
                OnProtectedNotifyProeprtyChanged(propertyName);
            }

            // Popping the name lets later changes to it be notified again.
            prvProperties.Pop();
        }

        protected virtual void OnProtectedNotifyProeprtyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 取得是否啟用了屬性變更的廣播
        /// </summary>
        public Boolean IsNotifyEnabled
        {
            get { return prvNotifyEnabled; }
        }

        /// <summary>
        /// 停止屬性變更的廣播
        /// </summary>
        public void DisableNotify()
        {
            prvNotifyEnabled = false;
        }

        /// <summary>
        /// 啟用屬性變更的廣播
        /// </summary>
        public void EnableNotify()
        {
            prvNotifyEnabled = true;
        }

        #endregion
    }
}
