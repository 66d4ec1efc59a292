using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Input;
using Solmevel.Presentation.Commands;

namespace Solmevel.Presentation
{
    /// <summary>
    /// Base of the view models and of the entities shown in views. On top of DataEntity it:
    /// <list type="bullet">
    /// <item>raises PropertyChanged for the properties a [Dependency] names when one they depend on changes;</item>
    /// <item>watches the items of the collections a [MonitorSubItemPropertyChange] names and hands their
    /// property changes to OnSubPropertyChanged;</item>
    /// <item>while DisablePropertyChanged is in force, still tells the listeners (the views) of each change but
    /// skips the OnPropertyChanged overrides, so a handler that sets other properties does not re-enter itself;</item>
    /// <item>offers a Command for views; executing it calls OnExecuteCommand, whose base runs the parameterless method the parameter names, or else hands the parameter to
    /// the Solmevel ObservableCollection holding the entity ("Command:Remove" removes it from there);</item>
    /// <item>copies the values of same-named properties from and to other objects (LoadObject, SaveToObject, Load).</item>
    /// </list>
    /// </summary>
    [DataContract(Namespace = "solmevel")]
    [Serializable]
    public abstract class PresentationEntity : DataEntity
    {
        private static readonly Dictionary<Type, Tuple<ILookup<string, string>, HashSet<string>>> AttributeCache = new Dictionary<Type, Tuple<ILookup<string, string>, HashSet<string>>>();

        [NonSerialized]
        private int prvDisableCount;

        [NonSerialized]
        private ICommand prvCommand;

        [NonSerialized]
        private Dictionary<string, MonitoredItems> prvMonitored;

        [field: NonSerialized]
        internal event EventHandler<ItemCommandExecuteEventArgs> CommandExecuted;

        /// <summary>
        /// The command a view binds to; its parameter goes to OnExecuteCommand.
        /// </summary>
        public ICommand Command
        {
            get { return prvCommand ?? (prvCommand = new DelegateCommand(OnExecuteCommand)); }
        }

        public void DisablePropertyChanged()
        {
            prvDisableCount++;
        }

        public void EnablePropertyChanged()
        {
            if (prvDisableCount > 0)
                prvDisableCount--;
        }

        public bool IsPropertyChangedDisabled()
        {
            return prvDisableCount > 0;
        }

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            var attributes = GetAttributes();
            if (attributes.Item2.Contains(propertyName))
                Monitor(propertyName);
            var arg = new PropertyChangedEventArgs(propertyName);
            if (IsPropertyChangedDisabled())
                base.OnPropertyChanged(arg);
            else
                OnPropertyChanged(arg);
            foreach (var dependent in attributes.Item1[propertyName])
                OnNotifyPropertyChanged(dependent);
        }

        /// <summary>
        /// Called when a property of an item of a monitored collection changes.
        /// </summary>
        protected virtual void OnSubPropertyChanged(object instance, PropertyChangedEventArgs arg)
        {
        }

        protected virtual void OnExecuteCommand(object parameters)
        {
            // A parameter that names a parameterless method of the view model runs it (the methods of its "Commands" region).
            var name = parameters as string;
            var method = name == null ? null : GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, null);
                return;
            }
            var handler = CommandExecuted;
            if (handler != null)
                handler(this, new ItemCommandExecuteEventArgs(parameters));
        }

        /// <summary>
        /// Sets each property of this entity from the same-named readable property of source.
        /// </summary>
        public void LoadObject(object source)
        {
            foreach (var property in GetProperties().Values)
            {
                var from = FindProperty(source, property.Name);
                if (from != null && from.CanRead)
                    Assign(property, this, from.GetValue(source, null));
            }
        }

        /// <summary>
        /// Sets each same-named writable property of target from this entity.
        /// </summary>
        public void SaveToObject(object target)
        {
            foreach (var property in GetProperties().Values)
            {
                var to = FindProperty(target, property.Name);
                if (to != null && to.CanWrite)
                    Assign(to, target, property.GetValue(this, null));
            }
        }

        public void Load(PresentationEntity entity)
        {
            LoadObject(entity);
        }

        private static PropertyInfo FindProperty(object instance, string name)
        {
            return instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(n => n.Name == name && n.GetIndexParameters().Length == 0);
        }

        private static void Assign(PropertyInfo property, object instance, object value)
        {
            if (value == null || property.PropertyType.IsInstanceOfType(value) || value.TryChangeTypeTo(property.PropertyType, null, out value))
                property.SetValue(instance, value, null);
        }

        /// <summary>
        /// The [Dependency] map (changed property to dependents) and the monitored property names of this type.
        /// </summary>
        private Tuple<ILookup<string, string>, HashSet<string>> GetAttributes()
        {
            var type = GetType();
            lock (AttributeCache)
            {
                Tuple<ILookup<string, string>, HashSet<string>> value;
                if (!AttributeCache.TryGetValue(type, out value))
                {
                    var dependencies = type.GetCustomAttributes(typeof(DependencyAttribute), true).Cast<DependencyAttribute>()
                        .SelectMany(a => a.DependsOn.Select(d => new { d, a.PropertyName })).Distinct()
                        .ToLookup(n => n.d, n => n.PropertyName);
                    var monitored = new HashSet<string>(type.GetCustomAttributes(typeof(MonitorSubItemPropertyChangeAttribute), true).Cast<MonitorSubItemPropertyChangeAttribute>().Select(a => a.PropertyName));
                    AttributeCache.Add(type, value = Tuple.Create(dependencies, monitored));
                }
                return value;
            }
        }

        private void Monitor(string propertyName)
        {
            if (prvMonitored == null)
                prvMonitored = new Dictionary<string, MonitoredItems>();
            MonitoredItems old;
            if (prvMonitored.TryGetValue(propertyName, out old))
                old.Detach();
            prvMonitored[propertyName] = new MonitoredItems(this, this[propertyName] as IEnumerable);
        }

        /// <summary>
        /// The items of one monitored collection that this entity listens to.
        /// </summary>
        private sealed class MonitoredItems
        {
            private readonly PresentationEntity prvOwner;
            private readonly IEnumerable prvCollection;
            private readonly List<INotifyPropertyChanged> prvItems = new List<INotifyPropertyChanged>();

            public MonitoredItems(PresentationEntity owner, IEnumerable collection)
            {
                prvOwner = owner;
                prvCollection = collection;
                if (collection == null)
                    return;
                var notifying = collection as INotifyCollectionChanged;
                if (notifying != null)
                    notifying.CollectionChanged += Collection_CollectionChanged;
                Attach(collection);
            }

            public void Detach()
            {
                var notifying = prvCollection as INotifyCollectionChanged;
                if (notifying != null)
                    notifying.CollectionChanged -= Collection_CollectionChanged;
                DetachItems(prvItems.ToList());
            }

            private void Attach(IEnumerable items)
            {
                foreach (var item in items.OfType<INotifyPropertyChanged>())
                {
                    item.PropertyChanged += Item_PropertyChanged;
                    prvItems.Add(item);
                }
            }

            private void DetachItems(IEnumerable items)
            {
                foreach (var item in items.OfType<INotifyPropertyChanged>())
                {
                    item.PropertyChanged -= Item_PropertyChanged;
                    prvItems.Remove(item);
                }
            }

            private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    DetachItems(prvItems.ToList());
                    Attach(prvCollection);
                    return;
                }
                if (e.OldItems != null)
                    DetachItems(e.OldItems);
                if (e.NewItems != null)
                    Attach(e.NewItems);
            }

            private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                prvOwner.OnSubPropertyChanged(sender, e);
            }
        }
    }
}
