/*
 * Wraps domain objects as nodes of a bindable tree with parent links, child collections, expand
 * state and check state. ConvertToItemTree builds the nodes by reading a child-list property
 * through reflection, the static scan and flatten methods walk the result depth-first, and
 * OnPropertyChanged keeps Parentnode in step with Childnode and cascades selection when
 * IsChildSelected is set. A caller-supplied ScanningTreeCall is invoked on each selection change
 * and can be detached from a whole subtree with ClearEvents. The file also holds a small row style
 * selector for DataGrid selection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Collections.ObjectModel;

namespace Minolin.DeviceConsole.UI
{
    public class ItemTreeEntity : Solmevel.DataEntity, System.IComparable
    {
        /// <summary>
        /// Turns on cascading selection in OnPropertyChanged; when false, a selection change only
        /// invokes the callback.
        /// </summary>
        public bool IsChildSelected;
        /// <summary>
        /// Key used by CompareTo, and so by Helper.AddSort; it must be set on both nodes being
        /// compared.
        /// </summary>
        public Nullable<int> ObjectID;
        /// <summary>
        /// The wrapped domain object, passed to callbacks and read by the converters, for example
        /// as a Group.
        /// </summary>
        public object ObjectTree;
        public ScanningTreeCall CallFunctionWhenSeletedChange;
        internal ItemTreeEntity Parentnode;

        /// <summary>
        /// Builds one node per list item, pointing each at parent and the shared callback, then
        /// recurses into the property named nameChild, which must exist on each item and hold a
        /// List&lt;T&gt; or null. A null list returns null, so leaf nodes end with a null Childnode
        /// rather than an empty collection.
        /// </summary>
        public static ObservableCollection<ItemTreeEntity> ConvertToItemTree<T>(ItemTreeEntity parent, List<T> itemlists, string nameChild, ScanningTreeCall SelectedFunction = null)
        {
            ObservableCollection<ItemTreeEntity> itemGroups = new ObservableCollection<ItemTreeEntity>();

            if (itemlists != null)
            {
                foreach (var item in itemlists)
                {
                    ItemTreeEntity itemTree = new ItemTreeEntity();
                    itemTree.Parentnode = parent;
                    itemTree.ObjectTree = item;
                    itemTree.CallFunctionWhenSeletedChange = SelectedFunction;
                    itemTree.Childnode = ConvertToItemTree<T>(itemTree, (List<T>)GetValue<T>(item, nameChild), nameChild, SelectedFunction);
                    itemGroups.Add(itemTree);
                }
                return itemGroups;

            }
            return null;
        }

        /// <summary>
        /// انجام عملیاتی بر روی تمام نودها خارج از بخش 
        /// </summary>
        public static void ScanningItemTree(ObservableCollection<ItemTreeEntity> itemlists, ScanningTreeCall ScanningFunction)
        {
            ObservableCollection<ItemTreeEntity> itemGroups = new ObservableCollection<ItemTreeEntity>();

            if (itemlists != null)
            {
                foreach (var item in itemlists)
                {
                    if (ScanningFunction != null)
                    {
                        // Pre-order: the callback sees a node before any of its descendants, and a
                        // null callback still walks the whole tree.
                        ScanningFunction(item.ObjectTree, item);
                    }
                    ScanningItemTree(item.Childnode, ScanningFunction);

                }
            }
        }

        /// <summary>
        /// Finds the public property by exact name on the item's runtime type and returns its
        /// value; the property must exist, because a missing one leaves the lookup null and the
        /// GetValue call throws NullReferenceException.
        /// </summary>
        private static object GetValue<T>(T item, string FieldName)
        {
            Type type = item.GetType();
            IList<PropertyInfo> props = type.GetProperties();
            var sampleProperty = props.Where(n => n.Name == FieldName)
                                         .Select(n => n)
                                         .FirstOrDefault();
            var record = sampleProperty.GetValue(item, null);
            return record;
        }

        /// <summary>
        /// Flattens the tree in pre-order, parents before children: A with children B and C, where
        /// B has child D, gives A, B, D, C.
        /// </summary>
        public static ObservableCollection<ItemTreeEntity> GetTreeToList(ObservableCollection<ItemTreeEntity> ItemTrees)
        {
            ObservableCollection<ItemTreeEntity> ResultList = new ObservableCollection<ItemTreeEntity>();
            TreeToList(ItemTrees, ResultList);
            return ResultList;
        }

        /// <summary>
        /// Depth-first search of all levels for the given node, compared with ==.
        /// </summary>
        public static bool IsExist(ObservableCollection<ItemTreeEntity> ItemTrees, ItemTreeEntity item)
        {
            foreach (var itemtree in ItemTrees)
            {
                if (item == itemtree)
                    return true;
                else
                    if (itemtree.Childnode != null)
                        if (IsExist(itemtree.Childnode, item))
                            return true;
            }
            return false;
        }

        private static void TreeToList(ObservableCollection<ItemTreeEntity> SubTrees, ObservableCollection<ItemTreeEntity> ListTree)
        {
            if (SubTrees != null)
            {
                foreach (var SubItem in SubTrees)
                {
                    ListTree.Add(SubItem);
                    TreeToList(SubItem.Childnode, ListTree);
                }
            }
        }


        public bool IsAbleChange
        {
            get { return GetValue<bool>("IsAbleChange"); }
            set { SetValue<bool>("IsAbleChange", value); }
        }

        public ObservableCollection<ItemTreeEntity> Childnode
        {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>("Childnode"); }
            set { SetValue<ObservableCollection<ItemTreeEntity>>("Childnode", value); }
        }

        public Visibility IsEditVisibel
        {
            get { return GetValue<Visibility>("IsEditVisibel"); }
            set { SetValue<Visibility>("IsEditVisibel", value); }
        }

        public string NameNode
        {
            get { return GetValue<string>("NameNode"); }
            set { SetValue<string>("NameNode", value); }
        }

        /// <summary>
        /// Walks Parentnode links up to the root, prefixing each ancestor's name and a slash: a
        /// node C under B under A gives "A/B/C". A null own name becomes empty.
        /// </summary>
        public string HierarchicalNameNode
        {
            get
            {
                string str = NameNode??"";
                ItemTreeEntity item = this;
                while (true)
                {                    
                    item = item.Parentnode;
                    if (item != null)
                    {
                        str = item.NameNode + "/" + str;
                    }
                    else
                        break;
                }
                return str;
            }

        }
        
        public bool IsExpended
        {
            get { return GetValue<bool>("IsExpended"); }
            // Collapsing recursively collapses every descendant, and expanding expands every
            // ancestor, so an expanded node is never left under a collapsed parent. The cascade
            // runs before this node stores its own value.
            set
            {
                if (!value)
                {                    
                    if (Childnode != null)
                    {
                        foreach (var node in Childnode)
                        {
                            node.IsExpended = value;
                        }
                    }
                }
                else
                {
                    if (Parentnode != null)
                    {
                        Parentnode.IsExpended = true;
                    }
                }
                SetValue<bool>("IsExpended", value);
            }
        }

        public bool? IsSelected
        {
            get { return GetValue<bool?>("IsSelected"); }
            set { SetValue<bool?>("IsSelected", value); }
        }

        /// <summary>
        /// Handles selection and child-list changes first, then passes the change on to the base
        /// class.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "IsSelected")
            {
                if (IsChildSelected)
                {
                    // Checking a node checks its parent, and if none of its children is checked it
                    // checks all of them; when some are already checked they are left as they are,
                    // so a partial selection survives.
                    if (IsSelected.HasValue && IsSelected.Value)
                    {
                        if (Parentnode != null)
                        {
                            Parentnode.IsSelected = true;
                        }
                        // اکنون در حالت انتخاب هستیم حال اگر هیچ چیلدر انتخاب نشده 
                        // بودندو یا در واقع نود تاچ باید موجب تیک همه چیلدهای خود زده 
                        // شود در این صورت می باید چیلدها را نیز تیک بزنیم
                        if (Childnode != null)
                        {
                            if (!Childnode.Any(c => c.IsSelected.HasValue && c.IsSelected.Value == true))
                            {
                                foreach (var node in Childnode)
                                {
                                    node.IsSelected = true;
                                }
                            }
                        }
                    }
                    // اکنون در حالت انتخاب نیستیم
                    else
                    {
                        // Clearing the check, or setting it to null, clears every child.
                        if (Childnode != null)
                        {
                            foreach (var node in Childnode)
                            {
                                node.IsSelected = false;
                            }
                        }
                    }
                }
                // The callback runs on each IsSelected change whether or not cascading is on,
                // after any cascade above.
                if (CallFunctionWhenSeletedChange != null) CallFunctionWhenSeletedChange(ObjectTree, this);
            }
            if (arg.PropertyName == "Childnode")
            {
                // بروز رسانی مقدار والد 
                if (Childnode != null)
                {
                    foreach (var node in Childnode)
                    {
                        // Reassigning Childnode repoints each new child's Parentnode at this node,
                        // which IsExpended and HierarchicalNameNode rely on.
                        node.Parentnode = this;
                    }
                }
            }
            base.OnPropertyChanged(arg);
        }

        /// <summary>
        /// Removes the given delegate from this node and from every descendant in the flattened
        /// list; removing a delegate a node does not hold leaves that node unchanged.
        /// </summary>
        public void ClearEvents(ScanningTreeCall sd)
        {

            if (Childnode != null)
            {
                ObservableCollection<ItemTreeEntity> items = GetTreeToList(Childnode);
                foreach (var child in items)
                {
                    
                    child.CallFunctionWhenSeletedChange -= sd;
                }
            }
            CallFunctionWhenSeletedChange -= sd;
        }
        public ItemTreeEntity()
        {

            // Every node starts as unchecked (false) rather than null.
            IsSelected = false;
        }
        public int CompareTo(object obj)
        {
            // Both ObjectID values must be set and obj must be an ItemTreeEntity; a null ObjectID
            // throws InvalidOperationException.
            return ObjectID.Value.CompareTo(((ItemTreeEntity)obj).ObjectID.Value);
        }
        public ItemTreeEntity Clone()
        {
            // Copies the plain fields onto the base clone. The clone shares ObjectTree and
            // Parentnode with the original but is not added to that parent's Childnode.
            ItemTreeEntity clone = (base.Clone() as ItemTreeEntity);
            clone.CallFunctionWhenSeletedChange = CallFunctionWhenSeletedChange;
            clone.IsChildSelected = IsChildSelected;
            clone.ObjectID = ObjectID;
            clone.ObjectTree = ObjectTree;
            clone.Parentnode = Parentnode;
            return clone;
        }
    }



    /// <summary>
    /// Gives selected DataGrid rows SeletedStyle and other rows the base choice; the container must
    /// be a DataGridRow, or the cast throws InvalidCastException.
    /// </summary>
    public class StyleRowSeletor : StyleSelector
    {
        public Style SeletedStyle { get; set; }
        public override Style SelectStyle(object item, DependencyObject container)
        {
            DataGridRow dgrow = (DataGridRow)container;

            if (dgrow.IsSelected)
            {
                return this.SeletedStyle;
            }

            return base.SelectStyle(item, container);
        }
    }
}
