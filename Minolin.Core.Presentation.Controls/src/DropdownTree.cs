/*
 * Turns a ComboBox into a tree picker: the drop-down hosts a TreeView, and choosing a node there
 * sets this control's own SelectedItem property, whose change callback renders the choice into a
 * content presenter as a slash-joined path, a display name or a templated object. Items added to
 * the Items collection are mirrored into the tree once the template is applied, and
 * OnApplyTemplate copies whatever was added before that. When IsCanSearchTree is set, opening the
 * drop-down makes it editable, and typing in the search box hides tree nodes. It compares header
 * strings, or, with ItemsSource, model properties read by reflection through DisplayMemberPath and
 * the hierarchical template's child binding path. An optional "none" text block clears the
 * selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Control = System.Windows.Controls.Control;
using ListViewItem = System.Windows.Controls.ListViewItem;
using TextBox = System.Windows.Controls.TextBox;

namespace Minolin.Core.Presentation.Controls
{
    [TemplatePart(Name = ContentTreeConst, Type = typeof(TreeView))]
    [TemplatePart(Name = NoneTextBlockConst, Type = typeof(TextBlock))]
    [TemplatePart(Name = SeletedContentPresenterConst, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = DropDownScrollViewer, Type = typeof(ScrollViewer))]
    [TemplatePart(Name = TextBoxSearch, Type = typeof(System.Windows.Controls.TextBox))]
    public class DropdownTree : ComboBox
    {
        /// <summary>
        /// These names must match x:Name values in the control template; GetTemplateChild returns
        /// null for any name the template lacks.
        /// </summary>
        private const string ContentTreeConst = "ContentTree";
        private const string SelectedTreeConst = "ContentP";
        private const string NoneTextBlockConst = "uxNoneTextBlock";
        private const string SeletedContentPresenterConst = "uxSeletedContentPresenter";
        private const string DropDownScrollViewer = "DropDownScrollViewer";
        private const string TextBoxSearch = "uxSearchItems";
        /// <summary>
        /// Registered on DropdownTree, so it is a different property from
        /// ItemsControl.DisplayMemberPath; its value is used as a property name read by reflection
        /// from each model object, both for the selection path text and for search.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DisplayMemberPathProperty = System.Windows.DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(DropdownTree), new System.Windows.PropertyMetadata(""));
        /// <summary>
        /// Two-way by default and pushed on every change, so a binding source sees a new node as
        /// soon as the tree selection changes; ItemSelectedChange refreshes the displayed content.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedItemProperty = System.Windows.DependencyProperty.Register("SelectedItem", typeof(object), typeof(DropdownTree), new System.Windows.FrameworkPropertyMetadata(ItemSelectedChange) { BindsTwoWayByDefault = true, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        /// <summary>
        /// When true, the none block clears the selection and NoneText is shown for an empty
        /// selection; when false the block is collapsed and OnApplyTemplate selects the first item
        /// instead.
        /// </summary>
        public static readonly System.Windows.DependencyProperty NoneTextVisiblityProperty = System.Windows.DependencyProperty.Register("NoneTextVisiblity", typeof(bool), typeof(DropdownTree), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty NoneTextProperty = System.Windows.DependencyProperty.Register("NoneText", typeof(string), typeof(DropdownTree), new System.Windows.PropertyMetadata("None"));
        /// <summary>
        /// Only read on drop-down open and close, where it switches IsEditable.
        /// </summary>
        public static readonly DependencyProperty IsCanSearchTreeProperty = DependencyProperty.Register("IsCanSearchTree", typeof(bool), typeof(DropdownTree), new PropertyMetadata(false));

        /// <summary>
        /// Template parts; all stay null until OnApplyTemplate runs.
        /// </summary>
        private TreeView prvContentTree;
        private TextBlock prvNoneTextBlock;
        private ContentPresenter prvSeletedContentPresenter;
        /// <summary>
        /// Created in the constructor and exposed through Items; its changes are copied into
        /// prvContentTree's own Items.
        /// </summary>
        private ObservableCollection<object> prvItems;
        private ScrollViewer prvDropDownScrollViewer;
        private TextBox prvTextBoxSearch;
        public bool IsCanSearchTree
        {
            get { return (bool)GetValue(IsCanSearchTreeProperty); }
            set { SetValue(IsCanSearchTreeProperty, value); }
        }

        /// <summary>
        /// Runs for every SelectedItem change but returns early until the presenter exists, which
        /// is why OnApplyTemplate calls it again. A string result is shown as plain text and
        /// tooltip. Any other result is shown only when ItemTemplate is set; otherwise the
        /// presenter keeps its previous content.
        /// </summary>
        public static void ItemSelectedChange(System.Windows.DependencyObject doj, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DropdownTree tree = doj as DropdownTree;
            if (tree.prvSeletedContentPresenter == null)
                return;
            object item = tree.GetStringItemSelect();
            if (item is string)
            {
                tree.prvSeletedContentPresenter.Content = item;
                tree.ToolTip = item;
                // Cleared so an ItemTemplate applied for an earlier object selection does not try
                // to render the string.
                tree.prvSeletedContentPresenter.ContentTemplate = null;
            }
            else
            {
                if (tree.ItemTemplate != null)
                {
                    tree.prvSeletedContentPresenter.Content = item;
                    tree.prvSeletedContentPresenter.ContentTemplate = tree.ItemTemplate;
                }
            }
        }


        static DropdownTree()
        {
            // Points the default style lookup at this type, so the theme must supply a
            // DropdownTree style with the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropdownTree), new System.Windows.FrameworkPropertyMetadata(typeof(DropdownTree)));

        }

        public DropdownTree()
        {
            // The collection and its handler are set up before any caller can add items; changes
            // made before the template exists are ignored by the handler and picked up by the copy
            // loop in OnApplyTemplate.
            prvItems = new ObservableCollection<object>();
            prvItems.CollectionChanged += PrvItems_CollectionChanged;
            DropDownOpened += DropdownTree_DropDownOpened;
            DropDownClosed += DropdownTree_DropDownClosed;
        }

        /// <summary>
        /// Undoes DropdownTree_DropDownOpened: the control leaves edit mode and takes focus back
        /// when the drop-down closes.
        /// </summary>
        private void DropdownTree_DropDownClosed(object sender, EventArgs e)
        {
            if (IsCanSearchTree)
            {
                IsEditable = false;
                Focus();
            }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }
        /// <summary>
        /// Hides Selector.SelectedItem, so code holding a ComboBox or Selector reference reads the
        /// base property, not the tree selection.
        /// </summary>
        public new object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }


        public bool NoneTextVisiblity
        {
            get { return (bool)GetValue(NoneTextVisiblityProperty); }
            set { SetValue(NoneTextVisiblityProperty, value); }
        }

        public string NoneText
        {
            get { return (string)GetValue(NoneTextProperty); }
            set { SetValue(NoneTextProperty, value); }
        }


        /// <summary>
        /// Hides ItemsControl.Items; items placed here go into the tree, not into the ComboBox's
        /// own item list.
        /// </summary>
        public ObservableCollection<object> Items
        {
            get { return prvItems; }
        }


        private void DropdownTree_DropDownOpened(object sender, EventArgs e)
        {
            if (IsCanSearchTree)
            {
                IsEditable = true;
            }
        }

        /// <summary>
        /// Keeps the tree's item list in step with Items. Move is ignored, so the tree keeps its
        /// old order. Replace removes the old item and appends the new one, so [A,B,C] with B
        /// replaced by D shows as [A,C,D]. Reset rebuilds the tree from the current Items.
        /// </summary>
        private void PrvItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (prvContentTree != null)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        {
                            foreach (object item in e.NewItems)
                            {
                                prvContentTree.Items.Add(item);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Move:
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        {
                            foreach (object item in e.OldItems)
                            {
                                prvContentTree.Items.Remove(item);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        {
                            // OldItems[i] is paired with NewItems[i] for each replaced entry.
                            for (int i = 0; i < e.NewItems.Count; i++)
                            {
                                prvContentTree.Items.Remove(e.OldItems[i]);
                                prvContentTree.Items.Add(e.NewItems[i]);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        {
                            prvContentTree.Items.Clear();
                            foreach (object item in Items)
                            {
                                prvContentTree.Items.Add(item);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Order matters: parts are found and handlers hooked first, then pre-existing items are
        /// copied into the tree, then the none block is configured, and only after
        /// base.OnApplyTemplate is the initial selection shown or chosen.
        /// </summary>
        public override void OnApplyTemplate()
        {
            prvContentTree = GetTemplateChild(ContentTreeConst) as TreeView;
            prvSeletedContentPresenter = GetTemplateChild(SeletedContentPresenterConst) as ContentPresenter;
            prvDropDownScrollViewer = GetTemplateChild(DropDownScrollViewer) as ScrollViewer;
            prvTextBoxSearch = GetTemplateChild(TextBoxSearch) as TextBox;
            if (prvContentTree != null)
            {
                prvContentTree.MouseLeftButtonUp += PrvContentTree_MouseLeftButtonUp;
            }
            if (prvTextBoxSearch != null)
            {
                prvTextBoxSearch.TextChanged += PrvTextBoxSearch_TextChanged;
            }
            
            prvContentTree.SelectedItemChanged += PrvContentTree_SelectedItemChanged;
            // Items added before the template existed were skipped by PrvItems_CollectionChanged
            // because prvContentTree was null, so they are copied here.
            foreach (object item in Items)
            {
                prvContentTree.Items.Add(item);
            }

            prvNoneTextBlock = GetTemplateChild(NoneTextBlockConst) as TextBlock;
            if (prvNoneTextBlock != null)
            {
                if (NoneTextVisiblity)
                {
                    if (SelectedItem == null)
                    {
                        // Shows NoneText when nothing is selected and NoneTextVisiblity is true.
                        prvSeletedContentPresenter.Content = NoneText;
                    }
                    prvNoneTextBlock.MouseEnter += TextBlack_MouseEnter;
                    prvNoneTextBlock.MouseLeave += TextBlack_MouseLeave;
                    prvNoneTextBlock.PreviewMouseLeftButtonDown += TextBlack_PreviewMouseLeftButtonDown;
                }
                else
                {
                    prvNoneTextBlock.Visibility = Visibility.Collapsed;
                }
            }
            base.OnApplyTemplate();
            // With the none block hidden the user has no way to return to an empty selection, so
            // the first item is chosen; FirstOrDefault gives null for an empty Items, leaving
            // nothing selected. Setting SelectedItem here runs ItemSelectedChange now that the
            // presenter is known.
            if(!NoneTextVisiblity && SelectedItem ==null && Items != null)
            {
                SelectedItem = Items.FirstOrDefault();
            }
            else if (SelectedItem != null)
            {
                // A SelectedItem set before the template existed was skipped at the presenter null
                // check, so the callback is run by hand; it does not read the event args.
                ItemSelectedChange(this, new DependencyPropertyChangedEventArgs());
            }

        }

        /// <summary>
        /// Non-empty text filters the tree, and empty text shows and expands every node again.
        /// Matching is a case-sensitive, culture-sensitive substring test via string.IndexOf, so
        /// "app" does not match "Apple".
        /// </summary>
        private void PrvTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(prvTextBoxSearch.Text.Length>0)
            {
                // Without ItemsSource the tree holds the items themselves, so headers are read
                // from the generated containers.
                if(ItemsSource==null)
                {
                    for (int i = 0; i < prvContentTree.Items.Count; i++)
                    {
                        // ContainerFromIndex gives null for an item whose container has not been
                        // generated; such items are skipped.
                        TreeViewItem item = (TreeViewItem)prvContentTree.ItemContainerGenerator.ContainerFromIndex(i);

                        if (item != null)
                        {
                            // Expanded first so the child containers that SearchTreeViewItem asks
                            // for can exist.
                            item.ExpandSubtree();
                            string strheader = item.Header as string;
                            // SearchTreeViewItem is called before the header test so children are
                            // filtered even when this node itself matches.
                            if (SearchTreeViewItem(item) || (strheader != null && strheader.IndexOf(prvTextBoxSearch.Text) >= 0))
                            {
                                item.Visibility = Visibility.Visible;

                            }
                            else if (strheader != null)
                            {
                                // A top-level node with a non-string header is never hidden.
                                item.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                    
                }
                else
                {
                    // ItemsSource must implement IEnumerable<T> of a reference type; otherwise
                    // this cast throws.
                    IEnumerable<object> iEnumerables = (IEnumerable<object>)ItemsSource;
                    string childName = "";
                    // The child collection's property name comes from the
                    // HierarchicalDataTemplate's ItemsSource binding path, for example "Children"
                    // from {Binding Children}; with no such binding it stays "" and no child
                    // levels are searched.
                    if (prvContentTree.ItemTemplate != null)
                    {
                        if (prvContentTree.ItemTemplate is HierarchicalDataTemplate)
                        {
                            HierarchicalDataTemplate hierarchical = prvContentTree.ItemTemplate as HierarchicalDataTemplate;
                            if (hierarchical.ItemsSource is System.Windows.Data.Binding)
                            {
                                System.Windows.Data.Binding bindingitem = hierarchical.ItemsSource as System.Windows.Data.Binding;
                                childName = bindingitem.Path.Path;
                            }
                        }
                    }
                    GetHerahicalyFindNameTree(iEnumerables, childName, DisplayMemberPath);
                }
                
            }
            else
            {
                // Restores the whole tree: every generated node is made visible and fully
                // expanded.
                for (int i = 0; i < prvContentTree.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)prvContentTree.ItemContainerGenerator.ContainerFromIndex(i);
                    if (item != null)
                    {
                        item.ExpandSubtree();
                        ShowTreeViewItem(item);
                        item.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Clearing SelectedItem only runs the callback when the value actually changes, so the
        /// content is also set here directly to cover a selection that was already null.
        /// </summary>
        private void TextBlack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SelectedItem = null;
            prvSeletedContentPresenter.Content = NoneText;
            prvSeletedContentPresenter.ContentTemplate = null;
            IsDropDownOpen = false;
        }
        private void TextBlack_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover underline; these handlers are attached only when NoneTextVisiblity is true.
            prvNoneTextBlock.TextDecorations = TextDecorations.Underline;
        }
        private void TextBlack_MouseLeave(object sender, MouseEventArgs e)
        {
            prvNoneTextBlock.TextDecorations = null;
        }
        private void PrvContentTree_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only closes the drop-down; the selection itself arrives through
            // PrvContentTree_SelectedItemChanged.
            IsDropDownOpen = false;
        }
        private void PrvContentTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // e.NewValue is the tree's item: a data object with ItemsSource, or the item as placed
            // in Items (a TreeViewItem when nodes are added directly).
            SelectedItem = e.NewValue;
        }
        /// <summary>
        /// Picks what the presenter shows. A selected TreeViewItem gives a path of headers from
        /// root to node, for example "Fruit/Apple". With DisplayMemberPath it gives a path of
        /// display names found by reflection. Without it, it gives the object itself. A null
        /// selection gives NoneText when that is allowed, and every other path falls back to "".
        /// </summary>
        private object GetStringItemSelect()
        {
            string strValue = "";
            if (SelectedItem is TreeViewItem)
            {
                List<TreeViewItem> items = new List<TreeViewItem>();
                items.Add(SelectedItem as TreeViewItem);
                // If the node's container carries an ItemTemplate, the container object is
                // returned, so ItemSelectedChange shows it through ItemTemplate instead of as
                // text.
                var tresw = GetTreeViewItem(prvContentTree, SelectedItem);
                if (tresw.ItemTemplate != null)
                {
                    return tresw;
                }
                // Climbs the visual tree; GetSelectedTreeViewItemParent returns null at a
                // top-level node, which ends the loop with the selected node first and the root
                // last in items.
                while (tresw != null)
                {
                    tresw = GetSelectedTreeViewItemParent(tresw) as TreeViewItem;
                    if (tresw != null) items.Add(tresw);
                }
                // Walked from the end so the root header comes first; a null header adds nothing
                // but its separator is still written. Unlike GetHerarhicaly, this path ignores
                // FlowDirection.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    strValue += (items[i].Header)?.ToString();
                    if (i != 0)
                        strValue += "/";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(DisplayMemberPath))
                {
                    if (SelectedItem != null)
                    {
                        // Without the tree or its ItemTemplate there is no child binding path, and
                        // "" is returned.
                        if (prvContentTree != null && prvContentTree.ItemTemplate != null)
                        {
                            string childName = "";
                            if (prvContentTree.ItemTemplate is HierarchicalDataTemplate)
                            {
                                HierarchicalDataTemplate hierarchical = prvContentTree.ItemTemplate as HierarchicalDataTemplate;
                                if (hierarchical.ItemsSource is System.Windows.Data.Binding)
                                {
                                    System.Windows.Data.Binding bindingitem = hierarchical.ItemsSource as System.Windows.Data.Binding;
                                    childName = bindingitem.Path.Path;
                                }
                            }
                            // Falls back to Items when ItemsSource is unset. GetHerarhicaly gives
                            // null when the object is not found, and ItemSelectedChange then
                            // treats it as a non-string result.
                            return strValue = GetHerarhicaly((IEnumerable<object>)(ItemsSource ?? Items), SelectedItem, childName, DisplayMemberPath);
                        }
                    }
                    else
                    {
                        if (NoneTextVisiblity)
                        {
                            return NoneText;
                        }
                    }
                }
                else
                {
                    if (SelectedItem != null)
                    {
                        // The object goes to the presenter as is; it shows as text only if it is a
                        // string, otherwise only through ItemTemplate.
                        return SelectedItem;
                    }
                    else
                    {
                        if (NoneTextVisiblity)
                        {
                            return NoneText;
                        }
                    }
                }
            }
            return strValue;
        }
        /// <summary>
        /// Finds the container for item by reference equality, not Equals. It first scans the
        /// top-level items with the collection view's current pointer, which moves that pointer as
        /// a side effect. It then searches depth-first into each generated top-level container,
        /// expanding it on the way, and returns null when nothing matches.
        /// </summary>
        private TreeViewItem GetTreeViewItem(TreeView tree, object item)
        {
            if (tree != null)
            {
                if (tree.ItemContainerGenerator != null)
                {
                    if (tree.Items.MoveCurrentToFirst())
                    {
                        do
                        {
                            if (tree.Items.CurrentItem == item)
                                return (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(tree.Items.CurrentPosition);
                        } while (tree.Items.MoveCurrentToNext());
                        for (int i = 0; i < tree.Items.Count; i++)
                        {
                            var treeitem = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(i);
                            if (treeitem != null)
                            {
                                treeitem.IsExpanded = true;
                                treeitem = GetTreeViewItem(treeitem, item);
                                if (treeitem != null)
                                {
                                    return treeitem;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Filters trees whose items were added directly. Only string headers are compared; a child
        /// with any other header keeps its current visibility. The method returns true if a child
        /// or something below it matched. A child is also forced visible when something below it
        /// matched, so matches deep in the tree keep their ancestors shown.
        /// </summary>
        private bool SearchTreeViewItem(TreeViewItem tree)
        {
            bool isitemFind = false;
            if (tree != null)
            {
                if (tree.ItemContainerGenerator != null)
                {
                    // First pass: each direct child is judged by its own header. Second pass:
                    // recursion, where a child whose header failed but whose descendant matched is
                    // shown again.
                    if (tree.Items.MoveCurrentToFirst())
                    {
                        do
                        {
                            var treeitem = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(tree.Items.CurrentPosition);
                            string strheader = treeitem?.Header as string;
                            if (strheader != null)
                            {
                                if (strheader.IndexOf(prvTextBoxSearch.Text) >= 0)
                                {
                                    treeitem.Visibility = Visibility.Visible;
                                    isitemFind = true;
                                }
                                else
                                {
                                    treeitem.Visibility = Visibility.Collapsed;
                                }
                            }

                        } while (tree.Items.MoveCurrentToNext());
                        for (int i = 0; i < tree.Items.Count; i++)
                        {
                            var treeitem = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(i);
                            if (treeitem != null)
                            {
                                treeitem.IsExpanded = true;
                                if (SearchTreeViewItem(treeitem))
                                {
                                    treeitem.Visibility = Visibility.Visible;
                                    isitemFind = true;
                                }
                            }
                        }
                    }
                }
            }
            return isitemFind;
        }




        /// <summary>
        /// Recursive reset used when the search text is cleared; containers not yet generated are
        /// skipped.
        /// </summary>
        private void ShowTreeViewItem(TreeViewItem tree)
        {
            if (tree != null)
            {
                if (tree.ItemContainerGenerator != null)
                {
                    for (int i = 0; i < tree.Items.Count; i++)
                    {
                        var treeitem = (TreeViewItem)tree.ItemContainerGenerator.ContainerFromIndex(i);
                        if (treeitem != null)
                        {
                            treeitem.Visibility = Visibility.Visible;
                            treeitem.ExpandSubtree();
                            ShowTreeViewItem(treeitem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same search as the TreeView overload, one level down: direct children by reference
        /// first, then this node is expanded and each generated child is searched in turn,
        /// returning the first match depth-first.
        /// </summary>
        private TreeViewItem GetTreeViewItem(TreeViewItem Items, object item)
        {
            if (Items != null)
            {
                if (Items.Items.MoveCurrentToFirst())
                {
                    do
                    {
                        if (Items.Items.CurrentItem == item)
                            return (TreeViewItem)Items.ItemContainerGenerator.ContainerFromIndex(Items.Items.CurrentPosition);
                    } while (Items.Items.MoveCurrentToNext());
                    Items.IsExpanded = true;
                    for (int i = 0; i < Items.Items.Count; i++)
                    {
                        var treeitem = (TreeViewItem)Items.ItemContainerGenerator.ContainerFromIndex(i);
                        if (treeitem != null)
                            treeitem = GetTreeViewItem(treeitem, item);
                        if (treeitem != null)
                        {
                            return treeitem;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Skips the panels and presenters between nested items in the visual tree until it reaches
        /// a TreeViewItem or the TreeView. Reaching the TreeView means item is top-level, so null
        /// is returned. The item must sit inside a TreeView's visual tree.
        /// </summary>
        private ItemsControl GetSelectedTreeViewItemParent(TreeViewItem item)
        {
            System.Windows.DependencyObject parent = VisualTreeHelper.GetParent(item);
            if (parent is TreeView) return null;
            while (!(parent is TreeViewItem || parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent is TreeView)
                return null;
            return parent as ItemsControl;
        }
        /// <summary>
        /// Search over top-level model objects. A node stays visible if its own display name
        /// contains the text or any descendant matches, and is collapsed otherwise; objects whose
        /// display value is null are left as they are. Every object must expose a public property
        /// named by objectName, and its container must already be generated.
        /// </summary>
        private bool GetHerahicalyFindNameTree(IEnumerable<object> iEnumrable, string childname, string objectName)
        {
            bool isitemFind = false;
            bool headerfind = false;
            foreach (var item in iEnumrable)
            {
                Type modelType = item.GetType();
                headerfind = false;
                PropertyInfo prop = modelType.GetProperty(childname);
                // With childname "" or a missing property, prop is null here and the object is
                // treated as a leaf.
                IEnumerable<object> iEnumerable = prop?.GetValue(item, null) as IEnumerable<object>;
                prop = modelType.GetProperty(objectName);
                object nameValue = prop.GetValue(item, null);

                if (nameValue != null)
                {
                    TreeViewItem treeitem = (TreeViewItem)prvContentTree.ItemContainerGenerator.ContainerFromItem(item);
                    treeitem.ExpandSubtree();
                    string titlename = nameValue.ToString();

                    if (titlename.IndexOf(prvTextBoxSearch.Text) >= 0)
                    {
                        treeitem.Visibility = Visibility.Visible;
                        isitemFind = true;
                        headerfind = true;
                    }
                    // An empty child collection is treated like a leaf.
                    if (iEnumerable != null && iEnumerable.Count() > 0)
                    {
                        if (GetHerahicalyFindNameChild(iEnumerable, childname, objectName, treeitem))
                        {
                            treeitem.Visibility = Visibility.Visible;
                            isitemFind = true;
                        }
                        else
                        {
                            // A node whose own name matched stays visible even when none of its
                            // children do.
                            if(!headerfind)
                                treeitem.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        if (!headerfind)
                            treeitem.Visibility = Visibility.Collapsed;
                    }
                }
            }
            return isitemFind;
        }

        /// <summary>
        /// Same rule one level down, with containers taken from the parent node's generator. Here
        /// each object must also expose the childname property. For text "pp" under Fruit{Apple,
        /// Pear}, Apple matches and is shown, Pear is collapsed, and Fruit is kept visible because
        /// a child matched.
        /// </summary>
        private bool GetHerahicalyFindNameChild(IEnumerable<object> iEnumrable, string childname, string objectName, TreeViewItem itemTree)
        {
            bool isitemFind = false;
            bool headerfind = false;
            foreach (var item in iEnumrable)
            {
                Type modelType = item.GetType();
                headerfind = false;
                PropertyInfo prop = modelType.GetProperty(childname);
                IEnumerable<object> iEnumerable = prop.GetValue(item, null) as IEnumerable<object>;
                prop = modelType.GetProperty(objectName);
                object nameValue = prop.GetValue(item, null);

                if (nameValue != null)
                {
                    TreeViewItem treeitem = (TreeViewItem)itemTree.ItemContainerGenerator.ContainerFromItem(item);
                    treeitem.ExpandSubtree();
                    string titlename = nameValue.ToString();
                    if (titlename.IndexOf(prvTextBoxSearch.Text) >= 0)
                    {
                        treeitem.Visibility = Visibility.Visible;
                        isitemFind = true;
                        headerfind = true;
                    }
                    if (iEnumerable != null && iEnumerable.Count() > 0)
                    {
                        if (GetHerahicalyFindNameChild(iEnumerable, childname, objectName, treeitem))
                        {
                            treeitem.Visibility = Visibility.Visible;
                            isitemFind = true;
                        }
                        else
                        {
                            if (!headerfind)
                                treeitem.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        if (!headerfind)
                            treeitem.Visibility = Visibility.Collapsed;
                    }
                }
            }
            return isitemFind;
        }
        /// <summary>
        /// Depth-first search by reference that builds the display-name path from root to item. For
        /// Fruit containing Apple, the inner call returns "Apple" and this level returns
        /// "Fruit/Apple", or "Apple/Fruit" under RightToLeft. It returns null when item is not in
        /// this branch and "" when a name on the path is null.
        /// </summary>
        private string GetHerarhicaly(IEnumerable<object> iEnumrable, object item, string childname, string objectName)
        {
            foreach (var element in iEnumrable)
            {
                Type elementType = element.GetType();
                if (element == item)
                {
                    var propertyinfo = elementType.GetProperty(objectName);
                    var nameinfo = propertyinfo.GetValue(element, null);
                    if (nameinfo != null)
                    {
                        return propertyinfo.GetValue(element, null).ToString();
                    }
                    else
                        return "";
                }
                PropertyInfo prop = elementType.GetProperty(childname);
                IEnumerable<object> iEnumerable = prop?.GetValue(element, null) as IEnumerable<object>;
                if (iEnumerable != null)
                {
                    string name = GetHerarhicaly(iEnumerable, item, childname, objectName);
                    // An empty name from below counts the same as not found, so the loop moves on
                    // to the remaining siblings.
                    if (!string.IsNullOrEmpty(name))
                    {
                        prop = elementType.GetProperty(objectName);
                        var nameValueType = prop.GetValue(element, null);
                        if (nameValueType != null)
                        {
                            string nameValue = nameValueType.ToString();
                            if (this.FlowDirection == FlowDirection.LeftToRight)
                            {
                                return nameValue + "/" + name;
                            }
                            else
                            {
                                return name + "/" + nameValue;
                            }
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
            }
            return null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only when the control itself holds focus: the first Down opens the drop-down and the
            // next Down moves focus into the tree. The key is still passed to base.OnKeyDown
            // afterwards.
            if (this.IsFocused)
            {
                switch (e.Key)
                {
                    case Key.Down:
                        {
                            if (!this.IsDropDownOpen)
                            {
                                this.IsDropDownOpen = true;
                            }
                            else
                            {
                                this.prvContentTree.Focus();
                            }
                        }
                        break;
                }
            }
            base.OnKeyDown(e);
        }
    }
}
