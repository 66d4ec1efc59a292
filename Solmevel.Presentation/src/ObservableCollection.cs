/*
 * Wraps the framework's ObservableCollection so that every PresentationEntity item is subscribed
 * to its CommandExecuted event while it is in the collection and unsubscribed when it leaves. The
 * overrides of insert, set, remove and clear keep that subscription in step with membership.
 */
using System;
using System.Collections.Generic;

namespace Solmevel.Presentation
{
    /// <summary>
    /// An observable collection that adds ranges and passes on the commands its entities execute:
    /// "Command:Remove" removes the entity, then ItemCommandExecute is raised with the entity as sender.
    /// </summary>
    [Serializable]
    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        /// <summary>
        /// Subscribers are left out of serialization, so a serialized collection does not drag its
        /// listeners along.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ItemCommandExecuteEventArgs> ItemCommandExecute;

        /// <summary>
        /// Each item goes through Add, so listeners get one CollectionChanged per item.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void ForEach(Action<T> action)
        {
            foreach (var item in this)
                action(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attach(item);
        }

        /// <summary>
        /// The outgoing entity is detached before replacement so it stops routing its commands
        /// here.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            Detach(this[index]);
            base.SetItem(index, item);
            Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// The entities are detached before clearing because they can no longer be reached once
        /// base.ClearItems has run.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this)
                Detach(item);
            base.ClearItems();
        }

        /// <summary>
        /// Items that are not PresentationEntity get no subscription and are stored as usual.
        /// </summary>
        private void Attach(T item)
        {
            var entity = item as PresentationEntity;
            if (entity != null)
                entity.CommandExecuted += Item_CommandExecuted;
        }

        private void Detach(T item)
        {
            var entity = item as PresentationEntity;
            if (entity != null)
                entity.CommandExecuted -= Item_CommandExecuted;
        }

        /// <summary>
        /// An entity added twice is subscribed twice, so one "Command:Remove" runs this handler
        /// twice: each run removes one occurrence, and ItemCommandExecute is raised twice.
        /// </summary>
        private void Item_CommandExecuted(object sender, ItemCommandExecuteEventArgs e)
        {
            // Remove goes through RemoveItem, which detaches the entity before listeners hear of
            // the command.
            if (Equals(e.Parameters, "Command:Remove"))
                Remove((T)sender);
            var handler = ItemCommandExecute;
            if (handler != null)
                handler(sender, e);
        }
    }
}
