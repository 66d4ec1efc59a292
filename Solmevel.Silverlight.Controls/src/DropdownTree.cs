/*
 * A ComboBox whose drop-down shows a TreeView. Picking a node sets SelectedItem and fills a
 * TextBlock with that node's path, written from leaf to root and joined by "/". OnApplyTemplate
 * finds the template parts, moves items added directly into the tree, and builds an item template
 * from ChildrenPath and DisplayMemberPath. SetMetatdata reflects the element type of ItemsSource
 * into two PropertyInfo fields, and the GetHierarchy overloads use these to find an item and read
 * its text. Setting SelectedItem in code records the root-to-leaf chain, which the LayoutUpdated
 * handler then expands and selects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using System.Reflection;
using System.Linq;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// The tree and the deselect link are used only when the template supplies them under these
    /// names.
    /// </summary>
    [TemplatePart(Name = TextContentConst, Type = typeof(TextBlock))]
    [TemplatePart(Name = ContentTreeConst, Type = typeof(TreeView))]
    [TemplatePart(Name = DeselectLinkConst, Type = typeof(HyperlinkButton))]
    [ContentProperty("Items")] 
    public class DropdownTree : ComboBox
    {
        private const string TextContentConst = "TextContent";
        private const string ContentTreeConst = "ContentTree";
        private const string DeselectLinkConst = "DeselectLink";

        private TreeView prvContentTree = null;
        private TextBlock prvTextBlock = null;
        private HyperlinkButton prvDeselectLink = null;

        /// <summary>
        /// Property named by DisplayMemberPath on the element type; null when the path is empty,
        /// the type is unknown or no such property exists, and then ToString supplies the text.
        /// </summary>
        private PropertyInfo prvDisplayMember = null;
        /// <summary>
        /// Property named by ChildrenPath; when null, GetHierarchy(object) searches only the top
        /// level.
        /// </summary>
        private PropertyInfo prvChildren = null;
        /// <summary>
        /// Set around selection changes made in code, so the tree handler and the SelectedItem
        /// callback do not re-trigger each other.
        /// </summary>
        private bool prvSuppressSelectedItemChanged = false;

        #region Properties

        /// <summary>
        /// A separate dependency property that hides ComboBox.SelectedItem; its callback mirrors
        /// each change into the tree.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DropdownTree), new PropertyMetadata(OnSelectedItemPropertyChanged));

        private static void OnChildrenPathPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DropdownTree oObj = target as DropdownTree;
            oObj.SetMetatdata();
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DropdownTree oObj = target as DropdownTree;
            oObj.SetMetatdata();
        }

        /// <summary>
        /// Deselects the old container, selects the new one and rewrites the text. It returns early
        /// while suppressed, because the change came from the tree, and before the template is
        /// applied, because OnApplyTemplate builds the text itself.
        /// </summary>
        private static void OnSelectedItemPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DropdownTree oObj = target as DropdownTree;
            if (oObj.prvSuppressSelectedItemChanged || oObj.prvContentTree == null)
                return;

            if (e.OldValue != null)
            {
                TreeViewItem oItem = oObj.prvContentTree.GetContainerFromItem(e.OldValue);
                if (oItem != null)
                {
                    // Suppression is set only when a new item follows, so the tree handler does
                    // not react to this deselection; when the new value is null, the handler is
                    // allowed to run.
                    oObj.prvSuppressSelectedItemChanged = e.NewValue != null;
                    oItem.IsSelected = false;
                    oObj.prvSuppressSelectedItemChanged = false;
                }
            }
            if (e.NewValue != null)
            {
                // Only realized nodes have containers, so a node under a collapsed parent gives
                // null here; the GetHierarchy call below then records its chain for LayoutUpdated
                // to expand.
                TreeViewItem oItem = oObj.prvContentTree.GetContainerFromItem(e.NewValue);
                if (oItem != null)
                {
                    oItem.IsSelected = true;
                }
            }

            // GetHierarchy(object) returns the text and also refills prvHierarchy; a null value
            // gives "".
            oObj.prvTextBlock.Text = oObj.GetHierarchy(e.NewValue);
        }

        public static readonly DependencyProperty DeselectTitleProperty =
            DependencyProperty.Register("DeselectTitle", typeof(string), typeof(DropdownTree), new PropertyMetadata("Deselect"));

        /// <summary>
        /// With no metadata the default is the first Visibility value, Visible.
        /// </summary>
        public static readonly DependencyProperty DeselectVisibilityProperty =
            DependencyProperty.Register("DeselectVisibility", typeof(Visibility), typeof(DropdownTree), null);

        /// <summary>
        /// A change recomputes prvChildren only; the item template built from ChildrenPath is made
        /// in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty ChildrenPathProperty =
            DependencyProperty.Register("ChildrenPath", typeof(string), typeof(DropdownTree), new PropertyMetadata(OnChildrenPathPropertyChanged));

        /// <summary>
        /// Hides ItemsControl.ItemsSource. This value is what SetMetatdata reflects on and what
        /// GetHierarchy searches, falling back to Items when it is not enumerable.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(DropdownTree), new PropertyMetadata(OnItemsSourcePropertyChanged));
        

        #endregion


        #region Private Variables

        /// <summary>
        /// Chain from the root down to the last found item, built front-first by the recursive
        /// GetHierarchy, consumed and cleared by the LayoutUpdated handler, and cleared at the
        /// start of each top-level GetHierarchy call.
        /// </summary>
        private List<object> prvHierarchy = new List<object>();

        #endregion


        #region Constructor

        public DropdownTree()
            : base()
        {
            this.DefaultStyleKey = typeof(DropdownTree);
        }

        #endregion


        #region Events

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.prvDeselectLink = (HyperlinkButton)this.GetTemplateChild(DeselectLinkConst);
            this.prvTextBlock = (TextBlock)this.GetTemplateChild(TextContentConst);
            this.prvContentTree = (TreeView)this.GetTemplateChild(ContentTreeConst);

            // The display and children properties are refreshed before the text below is built
            // from them; DisplayMemberPath has no change callback of its own.
            this.SetMetatdata();

            if (this.prvContentTree != null)
            {
                this.prvContentTree.LayoutUpdated += new EventHandler(prvContentTree_LayoutUpdated);
                this.prvContentTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(prvContentTree_SelectedItemChanged);
                this.prvContentTree.MouseLeftButtonUp += new MouseButtonEventHandler(prvContentTree_MouseLeftButtonUp);

                // A read-only ItemCollection, such as one fed by an ItemsSource, is left where it
                // is.
                if (!((System.Collections.IList)base.Items).IsReadOnly)
                {
                    // In case the Items property is accessed in Xaml, this will invoke GetContainerForItemOverride.
                    // This will take all elements in the collection and copy them to the new TreeView Control.
                    List<object> lst = base.Items.Cast<object>().ToList();
                    // The list is copied first because the collection cannot be cleared while it
                    // is enumerated; the items are cleared before being added because an element
                    // declared in XAML can have only one parent.
                    base.Items.Clear();
                    foreach (object item in lst)
                    {
                        this.prvContentTree.Items.Add(item);
                    }
                }

                if (!string.IsNullOrEmpty(this.ChildrenPath))
                {
                    if (string.IsNullOrEmpty(this.DisplayMemberPath))
                    {
                        // For example, with ChildrenPath "Children" each node's subnodes bind to
                        // its Children property, and the node text binds to the item itself.
                        HierarchicalDataTemplate dtPath = XamlReader.Parse("<sdk:HierarchicalDataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:sdk=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk\" ItemsSource=\"{Binding " + this.ChildrenPath + "}\"><TextBlock Text=\"{Binding}\"/></sdk:HierarchicalDataTemplate>") as HierarchicalDataTemplate;
                        this.prvContentTree.ItemTemplate = dtPath;
                    }
                    else
                    {
                        HierarchicalDataTemplate dt = XamlReader.Parse("<sdk:HierarchicalDataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:sdk=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk\" ItemsSource=\"{Binding " + this.ChildrenPath + "}\"><TextBlock Text=\"{Binding " + this.DisplayMemberPath + "}\"/></sdk:HierarchicalDataTemplate>") as HierarchicalDataTemplate;
                        this.prvContentTree.ItemTemplate = dt;
                    }
                }
                else
                {
                    // Without ChildrenPath a flat DataTemplate is used, so the tree shows one
                    // level.
                    if (string.IsNullOrEmpty(this.DisplayMemberPath))
                    {
                        DataTemplate dtPath = XamlReader.Parse("<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><TextBlock Text=\"{Binding}\"/></DataTemplate>") as DataTemplate;
                        this.prvContentTree.ItemTemplate = dtPath;
                    }
                    else
                    {

                        DataTemplate dt = XamlReader.Parse("<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><TextBlock Text=\"{Binding " + this.DisplayMemberPath + "}\"/></DataTemplate>") as DataTemplate;
                        this.prvContentTree.ItemTemplate = dt;
                    }
                }

                // Covers a SelectedItem set before the template existed, when the property
                // callback returned early.
                this.prvTextBlock.Text = this.GetHierarchy(this.SelectedItem);
            }

            if (this.prvDeselectLink != null)
            {
                this.prvDeselectLink.Click += new RoutedEventHandler(prvDeselectLink_Click);
            }
        }

        /// <summary>
        /// Expanding a node creates its child containers only on a later layout pass. So each pass
        /// walks the recorded chain as far as containers exist, expands them, and returns at the
        /// first missing one. For the chain [A, B, C], the first pass may expand A and stop at B,
        /// and the next pass expands B and reaches C. With an empty chain nothing happens.
        /// </summary>
        private void prvContentTree_LayoutUpdated(object sender, EventArgs e)
        {
            // If we have a hierarchy, expand each item in the hierarchy.
            // Once the last item is expanded, select it.
            TreeViewItem oContainer = null;
            foreach (object item in prvHierarchy)
            {
                if (oContainer == null)
                {
                    // The first entry is a root item, so it is looked up in the tree itself; later
                    // entries are looked up in the previous container.
                    oContainer = (TreeViewItem)prvContentTree.ItemContainerGenerator.ContainerFromItem(item);
                }
                else
                {
                    oContainer = (TreeViewItem)oContainer.ItemContainerGenerator.ContainerFromItem(item);
                }

                if (oContainer == null)
                {
                    // We must not have any containers, so wait until we get another one.
                    return;
                }

                oContainer.IsExpanded = true;
            }

            // The last container is the target item. Selecting it under suppression keeps the tree
            // handler from writing SelectedItem back, and clearing the chain stops later layout
            // passes from repeating the work.
            if (oContainer != null)
            {
                prvSuppressSelectedItemChanged = true;
                oContainer.IsSelected = true;
                prvSuppressSelectedItemChanged = false;
                prvHierarchy.Clear();
            }
        }
        
        /// <summary>
        /// Derives the element type of ItemsSource and resolves the display and children properties
        /// on it. Both fields are reset to null when no type can be found.
        /// </summary>
        private void SetMetatdata()
        {
            IEnumerable oIEnumerable = this.ItemsSource as IEnumerable;

            if (oIEnumerable == null)
            {
                // If we do not have a IEnumerable object, we cannot process the hierarchy.
                // We need a IEnumerable object to get the element type and thus find the
                // children property.
                prvDisplayMember = null;
                prvChildren = null;
                return;
            }

            Type oType = oIEnumerable.GetType();
            // For a List<Node> the type is Node; only the first generic argument is taken.
            if (oType.IsGenericType)
            {
                oType = oType.GetGenericArguments()[0];
            }
            else
            {
                // For a non-generic collection the type comes from the first element, so an empty
                // collection or a null first element leaves the type unknown.
                IEnumerator i = oIEnumerable.GetEnumerator();
                if (i.MoveNext())
                {
                    if (i.Current != null)
                    {
                        oType = i.Current.GetType();
                    }
                    else
                    {
                        oType = null;
                    }
                }
                else
                {
                    oType = null;
                }
            }

            if (oType == null)
            {
                prvDisplayMember = null;
                prvChildren = null;
            }
            else
            {
                prvDisplayMember = string.IsNullOrEmpty(this.DisplayMemberPath) ? null : oType.GetProperty(this.DisplayMemberPath);
                prvChildren = string.IsNullOrEmpty(this.ChildrenPath) ? null : oType.GetProperty(this.ChildrenPath);
            }
        }

        /// <summary>
        /// Handles a selection made in the tree. The text is built from the selected container's
        /// chain of parents, and SelectedItem is set under suppression so its callback does not
        /// deselect and reselect the same node.
        /// </summary>
        private void prvContentTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (prvSuppressSelectedItemChanged)
                return;

            TreeViewItem oItem = prvContentTree.GetContainerFromItem(e.NewValue);

            if (oItem != null)
            {
                prvTextBlock.Text = this.GetHierarchy(oItem);

                prvSuppressSelectedItemChanged = true;
                this.SelectedItem = this.prvContentTree.SelectedItem;
                prvSuppressSelectedItemChanged = false;
            }
            else
            {
                // No container means the selection was cleared or the node is not realized, so the
                // text is emptied.
                prvTextBlock.Text = "";
            }
        }

        /// <summary>
        /// Clears the tree's selection and SelectedItem together under suppression so neither
        /// handler repeats the work, drops any path still waiting to be expanded, then closes the
        /// drop-down.
        /// </summary>
        private void prvDeselectLink_Click(object sender, RoutedEventArgs e)
        {
            prvSuppressSelectedItemChanged = true;
            object oItem = prvContentTree.SelectedItem;

            if (oItem != null)
            {
                // When the tree holds TreeViewItems declared in XAML, the selected item is the
                // container itself.
                if (oItem is TreeViewItem)
                {
                    ((TreeViewItem)oItem).IsSelected = false;
                }
                else
                {
                    TreeViewItem i = prvContentTree.GetContainerFromItem(oItem);
                    if (i != null) { i.IsSelected = false; }
                }
            }
            this.SelectedItem = null;
            prvTextBlock.Text = "";
            prvHierarchy.Clear();
            prvSuppressSelectedItemChanged = false;

            this.IsDropDownOpen = false;
        }

        /// <summary>
        /// Closes the drop-down after any click inside the tree, including one that only expands a
        /// node.
        /// </summary>
        private void prvContentTree_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.IsDropDownOpen = false;
        }

        #endregion


        #region Methods

        protected override DependencyObject GetContainerForItemOverride()
        {
            // We do not want to put the item contained in TreeView 'ContentTree'.
            return null;
        }

        /// <summary>
        /// Searches depth-first for the item. The display text of each level is joined leaf first,
        /// and the chain is recorded root first. Example: with A containing B and B containing C,
        /// searching C returns "C" at the bottom, then "C/B", then "C/B/A", and prvHierarchy
        /// becomes [A, B, C]. This needs prvChildren to be set, and it returns null when the item
        /// is not in this subtree.
        /// </summary>
        public string GetHierarchy(IEnumerable children, object item)
        {
            foreach (object oChild in children)
            {
                // Null elements are rejected with an exception.
                if (oChild == null)
                {
                    // Don't know how to process 'null' items.
                    throw new InvalidOperationException("Some items in ItemSource is null.");
                }
                else if (oChild.Equals(item))
                {
                    // We found the item, pass it back to the user.
                    prvHierarchy.Insert(0, oChild);

                    if (prvDisplayMember == null)
                    {
                        return oChild.ToString();
                    }
                    else
                    {
                        return prvDisplayMember.GetValue(oChild, null).ToString();
                    }
                }
                else
                {
                    // If the child item has a enumerable list, get it.
                    IEnumerable oIEnum = prvChildren.GetValue(oChild, null) as IEnumerable;

                    if (oIEnum != null)
                    {
                        // Recurse the list.
                        string sChild = GetHierarchy(oIEnum, item);

                        // A non-null result means the item was found under this child, so this
                        // child is part of its chain.
                        if (sChild != null)
                        {
                            // All items passed up are a child of the current item.
                            // Continue to pass up the list.
                            prvHierarchy.Insert(0, oChild);

                            if (prvDisplayMember == null)
                            {
                                return sChild + "/" + oChild.ToString();
                            }
                            else
                            {
                                return sChild + "/" + prvDisplayMember.GetValue(oChild, null).ToString();
                            }
                        }
                    }
                }
            }

            // Not found at this level, so the caller goes on with its next sibling.
            return null;
        }

        /// <summary>
        /// Builds the text for a data item found in ItemsSource, or in Items when ItemsSource is
        /// not enumerable, and returns "" when the item is null or absent.
        /// </summary>
        public string GetHierarchy(object item)
        {
            prvHierarchy.Clear();

            if (item == null)
            {
                // If there is no selected item, return a empty string
                return "";
            }

            IEnumerable oIEnumerable = (this.ItemsSource as IEnumerable) ?? this.Items;

            // Without a children property only the top level is searched, and prvHierarchy stays
            // empty.
            if (prvChildren == null)
            {
                bool Found = false;

                foreach (var c in oIEnumerable)
                {
                    if (Object.Equals(c, item))
                    {
                        Found = true;
                        break;
                    }
                }

                if (Found)
                {
                    if (prvDisplayMember == null)
                    {
                        return item.ToString();
                    }
                    else
                    {
                        return prvDisplayMember.GetValue(item, null).ToString();
                    }
                }
                else
                {
                    return "";
                }
            }
            else
            {
                // Get the hierarchy.
                string sHierarchy = GetHierarchy(oIEnumerable, item);

                return sHierarchy == null ? "" : sHierarchy;
            }
        }

        /// <summary>
        /// Reads a container's text from its Header, using the display property when one is set; a
        /// null header gives "".
        /// </summary>
        private string GetHeaderString(TreeViewItem item)
        {
            object oHeader = item.Header;
            string sRet = "";

            if (oHeader != null)
            {
                if (prvDisplayMember == null)
                {
                    sRet = oHeader.ToString();
                }
                else
                {
                    sRet = prvDisplayMember.GetValue(oHeader, null).ToString();
                }
            }

            return sRet;
        }

        /// <summary>
        /// Builds the leaf-first path by walking parent containers. For a node C under B under A,
        /// the result is "C/B/A". A root node gives just its own header, because the parent lookup
        /// yields null, which returns "".
        /// </summary>
        private string GetHierarchy(TreeViewItem item)
        {
            prvHierarchy.Clear();

            if (item == null)
            {
                // If there is no selected item, return a empty string
                return "";
            }

            string parentHierarchy = GetHierarchy(TreeViewExtensions.GetParentTreeViewItem(item));

            return parentHierarchy == "" ? GetHeaderString(item) :
                GetHeaderString(item) + "/" + GetHierarchy(TreeViewExtensions.GetParentTreeViewItem(item));
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Returns the from the Items Control, Inherited from ItemControl.
        /// If the ContentTree is not reported, then the Items Control found in
        /// the base class will be returned.
        /// </summary>
        public new ItemCollection Items
        {
            get
            {
                // Before the template is applied this is the ComboBox's own collection, which
                // OnApplyTemplate later empties into the tree.
                return this.prvContentTree == null ? base.Items : this.prvContentTree.Items;
            }
        }


        /// <summary>
        /// Hides ComboBox.SelectedItem, so the base selection is not used by this control.
        /// </summary>
        public new object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public string DeselectTitle
        {
            get { return (string)this.GetValue(DeselectTitleProperty); }
            set { this.SetValue(DeselectTitleProperty, value); }
        }

        public string ChildrenPath
        {
            get { return (string)this.GetValue(ChildrenPathProperty); }
            set { this.SetValue(ChildrenPathProperty, value); }
        }

        public new object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public Visibility DeselectVisibility
        {
            get { return (Visibility)this.GetValue(DeselectVisibilityProperty); }
            set { this.SetValue(DeselectVisibilityProperty, value); }
        }

        #endregion


    }
}
