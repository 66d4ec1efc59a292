/*
 * Tree nodes carry a three-state IsChecked that is kept in step with their children. Both the tree
 * and its items make every container a SolmevelTreeViewItem and bind its IsChecked to
 * IsCheckedPath or to a template's IsCheckedSource. Setting a node to true or false pushes that
 * value to each realized child, while null restores the children's saved states and recomputes the
 * node. After a change a node asks its parent to recompute from its children, so changes spread
 * upward, and two suppression flags keep these pushes and recomputes from feeding back into each
 * other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solmevel.Silverlight.Controls
{
    public class SolmevelTreeView : TreeView
    {
        /// <summary>
        /// Every node is a SolmevelTreeViewItem so it can carry a three-state check.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SolmevelTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SolmevelTreeViewItem;
        }

        /// <summary>
        /// The binding is set under suppression so that its first value does not push down onto the
        /// node's children.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            SolmevelTreeViewItem oTVI = element as SolmevelTreeViewItem;

            if (oTVI != null)
            {
                if (!string.IsNullOrEmpty(IsCheckedPath))
                {
                    // Bind elements in the tree for the IsChecked property to a path.
                    oTVI.SuppressChanged();
                    oTVI.SetBinding(SolmevelTreeViewItem.IsCheckedProperty, new Binding(IsCheckedPath));
                    oTVI.UnSuppressChanged();
                }
                else if (ItemTemplate is SolmevelHierarchicalDataTemplate)
                {
                    // Bind elements in the tree for the IsChecked property to a 'Data' directive.

                    oTVI.SuppressChanged();
                    oTVI.SetBinding(SolmevelTreeViewItem.IsCheckedProperty, ((SolmevelHierarchicalDataTemplate)ItemTemplate).IsCheckedSource);
                    oTVI.UnSuppressChanged();
                }
            }
        }

        public string IsCheckedPath { get; set; }
    }

    public class SolmevelHierarchicalDataTemplate : HierarchicalDataTemplate
    {
        /// <summary>
        /// A binding applied to each container's IsChecked when this template is the item template
        /// and no IsCheckedPath is set.
        /// </summary>
        public Binding IsCheckedSource { get; set; }
    }

    [TemplatePart(Name = "uxCheckBox", Type = typeof(CheckBox))]
    public class SolmevelTreeViewItem : TreeViewItem
    {
        #region Variables

        /// <summary>
        /// Checkbox state saved by StoreCheckState before a parent overwrites it, so that returning
        /// the parent to null can restore it.
        /// </summary>
        private bool? prvCheckState = false;
        private CheckBox prvCheckBox = null;

        #endregion

        #region Properties

        /// <summary>
        /// The attribute is only descriptive; the real default comes from the property metadata.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        internal static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(SolmevelTreeViewItem),
            new PropertyMetadata(false, IsCheckedChanged));

        #endregion




        #region Constructor

        public SolmevelTreeViewItem()
        {
            this.DefaultStyleKey = typeof(SolmevelTreeViewItem);
            prvCheckState = false;
        }
        #endregion

        #region Events

        public override void OnApplyTemplate()
        {
            // This is the template's checkbox; each use of it checks for null first, so a template
            // without one still works.
            prvCheckBox = (CheckBox)GetTemplateChild("uxCheckBox");

            base.OnApplyTemplate();
        }

        #endregion

        #region Variables

        /// <summary>
        /// Set while this node pushes a value to its children, because each child change calls back
        /// into ChildrenChanged on this node.
        /// </summary>
        private bool prvSuppressChildrenChanged;
        /// <summary>
        /// Set while IsChecked is changed from inside, so OnIsCheckedChanged skips pushing the
        /// value down again.
        /// </summary>
        private bool prvSuppressIsCheckedChanged;

        #endregion

        #region Properties

        private static void IsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            SolmevelTreeViewItem oTVI = (SolmevelTreeViewItem)obj;
            oTVI.OnIsCheckedChanged(e);
        }

        #endregion

        #region Methods

        internal void SuppressChanged()
        {
            prvSuppressIsCheckedChanged = true;
            prvSuppressChildrenChanged = true;
        }

        internal void UnSuppressChanged()
        {
            prvSuppressIsCheckedChanged = false;
            prvSuppressChildrenChanged = false;
        }

        /// <summary>
        /// Called when one of the this.Items are changed
        /// </summary>
        private void ChildrenChanged()
        {
            // Returns while this node is pushing to its children. Otherwise, after the first of
            // several children was set, a recompute would see mixed values and turn this node
            // null.
            if (prvSuppressChildrenChanged)
                return;

            List<SolmevelTreeViewItem> lstChildren = new List<SolmevelTreeViewItem>();

            foreach (object item in Items)
            {
                SolmevelTreeViewItem oTVI = item as SolmevelTreeViewItem;
                if (oTVI == null)
                {
                    oTVI = ItemContainerGenerator.ContainerFromItem(item) as SolmevelTreeViewItem;
                }

                if (oTVI != null) { lstChildren.Add(oTVI); }
            }

            // Gives one entry per distinct child value. For example, [true, true] gives [true] and
            // the node becomes true, while [true, false] gives two entries and the node becomes
            // null; with no realized children there are no entries, which also gives null.
            List<bool?> groups = lstChildren.GroupBy(n => n.IsChecked).Select(n => n.Key).ToList();
            // The recomputed value must not push down, but OnIsCheckedChanged still notifies this
            // node's parent, so the recompute climbs the tree.
            prvSuppressIsCheckedChanged = true;
            IsChecked = groups.Count == 1 ? (bool?)groups[0] : null;
            if (prvCheckBox != null) { prvCheckBox.IsChecked = IsChecked; }

            prvSuppressIsCheckedChanged = false;
        }

        private void StoreCheckState()
        {
            // Saves the checkbox value, not the IsChecked property.
            if (prvCheckBox != null) { prvCheckState = prvCheckBox.IsChecked; }
        }

        private void RetrieveCheckState()
        {
            if (prvCheckBox != null) { prvCheckBox.IsChecked = prvCheckState; }
        }

        #endregion

        #region Override methods

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SolmevelTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SolmevelTreeViewItem;
        }

        /// <summary>
        /// Pushes a true or false value down to the children. For a null value, it restores the
        /// children's saved states and recomputes this node from them. Afterwards the parent always
        /// recomputes, even when the push was suppressed.
        /// </summary>
        protected virtual void OnIsCheckedChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!prvSuppressIsCheckedChanged)
            {
                bool? CurrentState = (bool?)e.OldValue;
                bool? NewState = (bool?)e.NewValue;
                switch (NewState)
                {
                    case true:
                        {
                            prvSuppressChildrenChanged = true;
                            foreach (object item in Items)
                            {
                                SolmevelTreeViewItem oTVI = item as SolmevelTreeViewItem;
                                if (oTVI == null)
                                {
                                    oTVI = ItemContainerGenerator.ContainerFromItem(item) as SolmevelTreeViewItem;
                                }

                                if (oTVI == null) { continue; }

                                // Leaving the indeterminate state overwrites the children, so
                                // their states are saved first for a later return to null.
                                if (CurrentState == null)
                                {
                                    oTVI.StoreCheckState();
                                }

                                oTVI.IsChecked = true;
                            }
                            prvSuppressChildrenChanged = false;
                            break;
                        }
                    case false:
                        {
                            prvSuppressChildrenChanged = true;
                            foreach (object item in Items)
                            {
                                SolmevelTreeViewItem oTVI = item as SolmevelTreeViewItem;
                                if (oTVI == null)
                                {
                                    oTVI = ItemContainerGenerator.ContainerFromItem(item) as SolmevelTreeViewItem;
                                }

                                if (oTVI == null) { continue; }

                                if (CurrentState == null)
                                {
                                    oTVI.StoreCheckState();
                                }

                                oTVI.IsChecked = false;
                            }
                            prvSuppressChildrenChanged = false;
                            break;
                        }
                    default:
                        {
                            // A node with children becomes null by restoring their saved states
                            // and then recomputing itself, which may give true or false again.
                            if (HasItems)
                            {
                                prvSuppressChildrenChanged = true;
                                foreach (object item in Items)
                                {
                                    SolmevelTreeViewItem oTVI = item as SolmevelTreeViewItem;
                                    if (oTVI == null)
                                    {
                                        oTVI = ItemContainerGenerator.ContainerFromItem(item) as SolmevelTreeViewItem;
                                    }
                                    if (oTVI != null) { oTVI.RetrieveCheckState(); }
                                }
                                prvSuppressChildrenChanged = false;

                                ChildrenChanged();
                            }
                            else
                            {
                                // A leaf cannot be indeterminate, so it becomes false. That nested
                                // change notifies the parent itself, so the return skips the
                                // second notification below.
                                IsChecked = false;
                                if (prvCheckBox != null) { prvCheckBox.IsChecked = false; }
                                return;
                            }
                            break;
                        }
                }
            }

            // Runs for every change, suppressed or not, so the parent recomputes from its
            // children.
            SolmevelTreeViewItem oTVI2 = (SolmevelTreeViewItem)TreeViewExtensions.GetParentTreeViewItem(this);
            if (oTVI2 != null)
            {
                oTVI2.ChildrenChanged();
            }
        }

        /// <summary>
        /// Binds nested containers in the same way as the tree does, under suppression for the same
        /// reason.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            SolmevelTreeViewItem oTVI = element as SolmevelTreeViewItem;

            if (oTVI != null)
            {
                string sCheckPath = null;

                // Nested nodes take IsCheckedPath from the owning SolmevelTreeView so every level
                // binds the same way.
                SolmevelTreeView oTV = TreeViewExtensions.GetParentTreeView(this) as SolmevelTreeView;
                if (oTV != null)
                {
                    sCheckPath = oTV.IsCheckedPath;
                }

                if (!string.IsNullOrEmpty(sCheckPath))
                {
                    oTVI.SuppressChanged();
                    oTVI.SetBinding(SolmevelTreeViewItem.IsCheckedProperty, new Binding(sCheckPath));
                    oTVI.UnSuppressChanged();
                }
                else if (ItemTemplate is SolmevelHierarchicalDataTemplate)
                {
                    oTVI.SuppressChanged();
                    oTVI.SetBinding(SolmevelTreeViewItem.IsCheckedProperty, ((SolmevelHierarchicalDataTemplate)ItemTemplate).IsCheckedSource);
                    oTVI.UnSuppressChanged();
                }
            }
        }
        #endregion
    }
}
