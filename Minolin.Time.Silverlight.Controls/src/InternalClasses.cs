/*
 * Models a shift for a rota view as a tree of plain objects. Each shift owns collections of work
 * items and traffic entries, and gives each added child a back-reference to itself as Parent. Work
 * items use that Parent to remove themselves and to check their time span against the shift's
 * Length. Start, Length, WorkItems and Color go through the base class's GetValue/SetValue so they
 * can raise change notifications, while the other properties are plain auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Solmevel.Silverlight;
using System.Collections.Specialized;

namespace Minolin.Time.Silverlight.Controls
{
    public class InternalDateShiftItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    public class InternalShiftItem : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Creates both collections and subscribes to their changes, so that children added later
        /// get their Parent set by the handlers below.
        /// </summary>
        public InternalShiftItem()
        {
            WorkItems = new NotifyCollection<InternalWorkItem>();
            Traffics = new ObservableCollection<InternalTraffic>();
            WorkItems.CollectionChanged += new NotifyCollectionChangedEventHandler(WorkItems_CollectionChanged);
            Traffics.CollectionChanged += new NotifyCollectionChangedEventHandler(Traffics_CollectionChanged);
        }

        void Traffics_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled, and only the first entry of NewItems gets its Parent
            // assigned; removals leave the child's Parent in place.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as InternalTraffic).Parent = this;
            }
        }

        void WorkItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as InternalWorkItem).Parent = this;
            }
        }

        public TimeSpan Start { get { return GetValue<TimeSpan>("Start"); } set { SetValue("Start", value); } }
        public TimeSpan Length { get { return GetValue<TimeSpan>("Length"); } set { SetValue("Length", value); } }
        public byte DayIndex { get; private set; }
        public bool IsGap { get; set; }
        public Brush BackgroundColor { get; set; }
        public ObservableCollection<InternalTraffic> Traffics { get; internal set; }
        public NotifyCollection<InternalWorkItem> WorkItems { get { return GetValue<NotifyCollection<InternalWorkItem>>("WorkItems"); } internal set { SetValue("WorkItems", value); } }

        public InternalShiftItem Next { get; internal set; }
        public InternalShiftItem Pre { get; internal set; }

        /// <summary>
        /// Each WorkItems[0].Remove() call goes back through the item's Parent to this collection
        /// and shrinks it by one, so the loop ends once the list is empty.
        /// </summary>
        public void RemoveWorkItems()
        {
            while (WorkItems.Count > 0)
            {
                WorkItems[0].Remove();
            }
        }
    }

    public class InternalWorkItem : NotifyPropertyChangedBase
    {
        public TimeSpan Start { get { return GetValue<TimeSpan>("Start"); } set { SetValue("Start", value); } }
        public TimeSpan Length { get { return GetValue<TimeSpan>("Length"); } set { SetValue("Length", value); } }
        public Color Color { get { return GetValue<Color>("Color"); } set { SetValue("Color", value); } }

        /// <summary>
        /// Set by the owning shift when the item is added to its WorkItems; Remove and
        /// ValidateValue dereference it.
        /// </summary>
        internal InternalShiftItem Parent { get; set; }

        public void Remove()
        {
            Parent.WorkItems.Remove(this);
        }

        /// <summary>
        /// Accepts a span that ends at or before the parent shift's Length: with Length 8h, s=6h
        /// and l=2h gives 8h (true), but l=3h gives 9h (false).
        /// </summary>
        public bool ValidateValue(TimeSpan s ,TimeSpan l )
        {
            if (s + l > Parent.Length)
            {
                return false;
            }
            return true;
        }
    }

    public class InternalTraffic : NotifyPropertyChangedBase
    {
        public TimeSpan Start { get { return GetValue<TimeSpan>("Start"); } set { SetValue("Start", value); } }
        public TimeSpan Length { get { return GetValue<TimeSpan>("Length"); } set { SetValue("Length", value); } }
        public Color Color { get; set; }
        public bool IsValid { get; set; }

        /// <summary>
        /// Assigned by the owning shift's Traffics handler when the entry is added.
        /// </summary>
        internal InternalShiftItem Parent { get; set; }
    }
}
