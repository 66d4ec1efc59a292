/*
 * Keeps each element of an ObservableCollection wired to the collection. Inserting or setting an
 * item subscribes to its PropertyChanged and SubPropertyChanged events and gives it a parent name
 * and its position; removing or clearing unsubscribes it and resets those values. Every item event
 * is raised again as this collection's SubPropertyChanged, with this collection added as one more
 * level. That level carries the collection's own parent name and index, so a change deep in a tree
 * of INotification objects reaches the top together with the path it took. Positions are
 * renumbered after inserts and removals so each item's Index matches its slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Notifies listeners of dynamic changes, such as when items are added and removed or the whole list is refreshed.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    public class NotifyCollection<T> : ObservableCollection<T>, INotification
        where T : INotification
    {
        /// <summary>
        /// The collection's own slot in its parent, assigned through the explicit INotification
        /// properties below; both values are added to every forwarded event, and -1 means no
        /// position.
        /// </summary>
        private String prvParentName;
        private Int32 prvIndex;

        #region Implicit Implementations

        /// <summary>
        /// Routes INotification subscribers to the base collection's INotifyPropertyChanged event,
        /// so they receive the collection's own notifications such as Count changes.
        /// </summary>
        event PropertyChangedEventHandler INotification.PropertyChanged
        {
            add
            {
                (this as INotifyPropertyChanged).PropertyChanged += value;
            }
            remove
            {
                (this as INotifyPropertyChanged).PropertyChanged -= value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property changes value.
        /// </summary>
        public event SubPropertyChangedEventHandler SubPropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public NotifyCollection()
            : base()
        {
            prvIndex = -1;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="NotifyCollection{T}"/>
        /// </summary>
        /// <param name="list">An <see cref="IEnumerable{T}"/> of items to enclose by this collection.</param>
        public NotifyCollection(IEnumerable<T> list)
            : this()
        {
            // Goes through Add, so each item is hooked and indexed by InsertItem.
            AddRange(list);
        }

        #endregion

        #region Members

        /// <summary>
        /// Each inserted item is hooked to this collection and told its position; the items that
        /// shift afterwards are told their new positions.
        /// </summary>
        protected override void InsertItem(Int32 index, T item)
        {
            item.SubPropertyChanged += new SubPropertyChangedEventHandler(item_SubPropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            item.ParentName = this.GetType().FullName;
            item.Index = index;
            base.InsertItem(index, item);
            // Items after the insertion point shift by one. For example, inserting x at 1 into
            // [a,b,c] gives [a,x,b,c], and b and c are renumbered to 2 and 3.
            for (Int32 i = index + 1; i < Count; i++)
                this[i].Index = i;
        }

        /// <summary>
        /// Called when a sub property changes.
        /// </summary>
        protected virtual void OnSubPropertyChanged(SubPropertyChangedEventArgs arg)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate.
            SubPropertyChangedEventHandler eh = SubPropertyChanged;
            if (eh != null)
                eh(this, arg);
        }

        private void item_SubPropertyChanged(Object sender, SubPropertyChangedEventArgs e)
        {
            // The same event-args object travels up the chain, and each level appends itself.
            e.Add(this, prvParentName, this.prvIndex);
            OnSubPropertyChanged(e);
        }

        private void item_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // A plain property change starts a new hierarchy at the item, recording its position,
            // and then adds this collection as the next level.
            SubPropertyChangedEventArgs arg = new SubPropertyChangedEventArgs(sender, e.PropertyName, (sender as INotification).Index);
            arg.Add(this, prvParentName, prvIndex);
            OnSubPropertyChanged(arg);
        }

        protected override void RemoveItem(int index)
        {
            T eh = base[index];
            eh.SubPropertyChanged -= item_SubPropertyChanged;
            eh.PropertyChanged -= item_PropertyChanged;
            eh.ParentName = null;
            eh.Index = -1;
            base.RemoveItem(index);
            // Removing index 1 from [a,b,c] leaves c at slot 1, so it is renumbered from 2 to 1.
            for (Int32 i = index; i < Count; i++)
                this[i].Index = i;
        }

        protected override void ClearItems()
        {
            // Every item is detached before the base clears the list so none keeps forwarding into
            // this collection; no renumbering is needed afterwards.
            foreach (var item in this)
            {
                item.SubPropertyChanged -= item_SubPropertyChanged;
                item.PropertyChanged -= item_PropertyChanged;
                item.ParentName = null;
                item.Index = -1;
            }
            base.ClearItems();
        }

        /// <summary>
        /// Replacement keeps the slot, so only the outgoing and incoming items change and the other
        /// positions stay valid.
        /// </summary>
        protected override void SetItem(Int32 index, T item)
        {
            T eh = base[index];
            eh.SubPropertyChanged -= item_SubPropertyChanged;
            eh.PropertyChanged -= item_PropertyChanged;
            eh.ParentName = null;
            eh.Index = -1;
            item.SubPropertyChanged += new SubPropertyChangedEventHandler(item_SubPropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            item.ParentName = this.GetType().FullName;
            item.Index = index;
            base.SetItem(index, item);
        }

        public void AddRange(IEnumerable<T> list)
        {
            foreach (T item in list)
            {
                this.Add(item);
            }
        }
        #endregion

        #region Properties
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
