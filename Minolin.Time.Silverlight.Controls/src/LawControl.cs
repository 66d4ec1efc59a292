/*
 * Builds a scrollable law editor from ItemSource. Each time the property takes a new value, Fill
 * throws away every row and expander and rebuilds them from the LawInfo entries, wrapping each one
 * in a LawItem kept in LawItems. Rows are grouped under one Expander per LawTypeID, and each row
 * binds two-way to its LawItem's IsDefault and CurrentValue. SetExpanders works on the expanders
 * the last Fill created, so it acts only after items are filled. The internal accessors read and
 * write the underlying LawInfo, passed in as object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// Law editor used by the settings, work-group, user and law-view screens. ItemSource holds
    /// LawInfo entries; each is shown through a LawItem (default flag and current value), laws of
    /// one law type under one expander.
    /// </summary>
    public class LawControl : UserControl
    {
        /// <summary>
        /// The change callback runs only when the value changes. Assigning the same collection
        /// again does not rebuild the rows, and adding to or removing from that collection is not
        /// observed.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty =
            DependencyProperty.Register("ItemSource", typeof(IEnumerable), typeof(LawControl),
            new PropertyMetadata(null, OnItemSourceChanged));

        private readonly ScrollViewer prvScrollViewer = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly StackPanel prvPanel = new StackPanel();
        /// <summary>
        /// Holds one expander per LawTypeID. Each Fill rebuilds it and SetExpanders walks it.
        /// </summary>
        private readonly Dictionary<int, Expander> prvExpanders = new Dictionary<int, Expander>();

        public LawControl()
        {
            LawItems = new List<LawItem>();
            prvScrollViewer.Content = prvPanel;
            Content = prvScrollViewer;
        }

        public IEnumerable ItemSource
        {
            get { return (IEnumerable)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        /// <summary>
        /// Disabling the inner panel disables every row's controls but not the ScrollViewer around
        /// it, so a read-only list can still be scrolled.
        /// </summary>
        public bool ContentEnabled
        {
            get { return prvPanel.IsEnabled; }
            set { prvPanel.IsEnabled = value; }
        }

        public List<LawItem> LawItems { get; private set; }

        private static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LawControl)d).Fill(e.NewValue as IEnumerable);
        }

        /// <summary>
        /// Clearing comes before the null check, so a null ItemSource leaves the control empty and
        /// LawItems empty.
        /// </summary>
        private void Fill(IEnumerable items)
        {
            LawItems.Clear();
            prvExpanders.Clear();
            prvPanel.Children.Clear();
            if (items == null)
                return;

            // OfType skips nulls and entries that are not LawInfo.
            foreach (var law in items.OfType<LawInfo>())
            {
                var lawItem = new LawItem(this, law)
                {
                    LawTypeID = law.LawTypeID,
                    LawID = law.LawID,
                    LawName = law.LawName,
                    ParentID = law.ParentID,
                    ControlTypeID = law.ControlTypeID,
                    DefaultValue = law.DefaultValue,
                    IsPermanent = law.IsPermanent,
                    Group = law.Group
                };
                LawItems.Add(lawItem);

                Expander expander;
                // The first law of each type creates its expander and appends it to the panel.
                // Groups therefore appear in the order their first law occurs in ItemSource, and
                // the header shows the LawTypeID number itself.
                if (!prvExpanders.TryGetValue(lawItem.LawTypeID, out expander))
                {
                    expander = new Expander { Header = lawItem.LawTypeID, Content = new StackPanel() };
                    prvExpanders.Add(lawItem.LawTypeID, expander);
                    prvPanel.Children.Add(expander);
                }
                ((StackPanel)expander.Content).Children.Add(CreateRow(lawItem));
            }
        }

        private static UIElement CreateRow(LawItem lawItem)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, DataContext = lawItem };
            // Permanent laws still show their default flag, but the user cannot change it.
            var isDefault = new CheckBox { IsEnabled = !lawItem.IsPermanent };
            isDefault.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsDefault") { Mode = BindingMode.TwoWay });
            var value = new TextBox { MinWidth = 80 };
            // A TwoWay TextBox binding writes CurrentValue back when the box loses focus, not on
            // each keystroke.
            value.SetBinding(TextBox.TextProperty, new Binding("CurrentValue") { Mode = BindingMode.TwoWay });
            row.Children.Add(isDefault);
            row.Children.Add(new TextBlock { Text = lawItem.LawName });
            row.Children.Add(value);
            return row;
        }

        /// <summary>Opens the groups that hold a law with a value of its own (not the default).</summary>
        public void SetExpanders()
        {
            foreach (var pair in prvExpanders)
                pair.Value.IsExpanded = LawItems.Any(n => n.LawTypeID == pair.Key && !n.IsDefault);
        }

        public double GetScrollPosition()
        {
            return prvScrollViewer.VerticalOffset;
        }

        public void SetScrollPosition(double position)
        {
            prvScrollViewer.ScrollToVerticalOffset(position);
        }

        /// <summary>
        /// The item must be a LawInfo; any other object makes the cast throw InvalidCastException.
        /// </summary>
        internal bool GetIsDefault(object item)
        {
            return ((LawInfo)item).IsDefault;
        }

        internal void SetIsDefault(object item, bool value)
        {
            ((LawInfo)item).IsDefault = value;
        }

        internal string GetCurrentValue(object item)
        {
            return ((LawInfo)item).CurrentValue;
        }

        internal void SetCurrentValue(object item, string value)
        {
            ((LawInfo)item).CurrentValue = value;
        }

        internal void SetIsChanged(object item, bool value)
        {
            ((LawInfo)item).IsChanged = value;
        }
    }
}
