/*
 * Keeps menu items in an observable collection and exposes the visible ones as FilteredMenuItems.
 * A change notification for that property is raised whenever the collection changes or any item's
 * Visible changes. Value packs the items' visibility into an int, with bit i holding item i.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Minolin.Time.Silverlight
{
    public class MenuItemCollectionClass : ObservableCollection<MenuItemClass>
    {
        protected override void InsertItem(int index, MenuItemClass item)
        {
            // Subscribing on insert means a later Visible change on any added item refreshes
            // FilteredMenuItems.
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            base.InsertItem(index, item);
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
                this.OnPropertyChanged(new PropertyChangedEventArgs("FilteredMenuItems"));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            this.OnPropertyChanged(new PropertyChangedEventArgs("FilteredMenuItems"));
        }

        /// <summary>
        /// Builds a new list on each read, keeping collection order.
        /// </summary>
        public List<MenuItemClass> FilteredMenuItems
        {
            get { return this.Where(n => n.Visible).ToList(); }
        }

        public int Value
        {
            get
            {
                int value = 0;
                // Walks from the last item down and shifts after every index except 0, so item 0
                // ends in bit 0. With three items visible, hidden, visible: 1, shift to 2, shift
                // to 4, then or 1 gives 5 (binary 101).
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].Visible) value |= 1;
                    if (i > 0) value <<= 1;
                }
                return value;
            }
            set
            {
                // Reads bits from the lowest up, so 5 with three items makes items 0 and 2 visible
                // and item 1 hidden. Bits beyond Count are ignored.
                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Visible = ((value & 1) == 1);
                    value >>= 1;
                }
            }
        }
    }
}
