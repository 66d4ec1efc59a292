/*
 * Builds a tri-state permission tree from a flat list of access details linked by ParentID, and
 * keeps checkbox states consistent between parents and children. GetTree builds the nodes
 * recursively without raising notifications, then derives each parent's state from its leaves,
 * bottom-up. After that, setting IsGranted on a node pushes the value down to its descendants and
 * recomputes its ancestors. The prv flags record which direction a change came from, so the two
 * passes do not bounce back into each other. UpdateAccess writes the tree's states back into the
 * detail list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.Setting
{
    public class AccessTemplateDetailTree : NotifyPropertyChangedBase
    {
        public List<AccessTemplateDetailTree> Children
        {
            get { return GetValue<List<AccessTemplateDetailTree>>("Children"); }
            set { SetValue("Children", value); }
        }

        public int AccessID
        {
            get { return GetValue<int>("AccessID"); }
            set { SetValue("AccessID", value); }
        }

        public bool? IsGranted
        {
            get { return GetValue<bool?>("IsGranted"); }
            set { SetValue("IsGranted", value); }
        }

        public AccessTemplateDetailTree Parent
        {
            get { return GetValue<AccessTemplateDetailTree>("Parent"); }
            set { SetValue("Parent", value); }
        }

        public bool IsThreeState
        {
            get { return GetValue<bool>("IsThreeState"); }
            set { SetValue("IsThreeState", value); }
        }


        //----------------------------------------------------
        static List<AccessTemplateDetailTree> GetTreePrivate(IEnumerable<AccessTemplateDetail> details, AccessTemplateDetailTree parent)
        {
            // Root nodes are the details whose ParentID is null; every level rescans the whole
            // details sequence for matching ParentIDs.
            var pid = parent == null ? new int?() : parent.AccessID;
            var list = new List<AccessTemplateDetailTree>();
            foreach (var dtl in details.Where(n => n.ParentID == pid))
            {
                var node = new AccessTemplateDetailTree
                {
                    AccessID = dtl.AccessID,
                    Parent = parent
                };
                // At this point node.Children and the parent's Children are still unassigned, so a
                // notifying set would run foreach over a null list in OnNotifyPropertyChanged.
                node.SafeSetIsGranted(dtl.IsGranted);
                node.Children = GetTreePrivate(details, node);
                list.Add(node);
            }
            return list;
        }
        //----------------------------------------------------

        public static List<AccessTemplateDetailTree> GetTree(IEnumerable<AccessTemplateDetail> details)
        {
            var list = GetTreePrivate(details, null);
            // Until this loop runs, every node holds its own detail's value; the loop replaces
            // each parent's value with one derived from its children.
            foreach (var m in list)
            {
                m.RefershChildren();
            }
            return list;
        }
        //----------------------------------------------------

        //-------------------------------------------------
        bool? prvPreValue;
        /// <summary>
        /// False while a child pushes a state up through SetByChild, which stops this node from
        /// pushing that state back down.
        /// </summary>
        bool prvParentSet;
        /// <summary>
        /// False while a parent pushes a state down through SetByParent, which stops this node from
        /// recomputing that parent.
        /// </summary>
        bool prvChildSet;
        //-------------------------------------------------

        public AccessTemplateDetailTree()
            : base()
        {
            prvChildSet = true;
            prvParentSet = true;
            // A child restored without a prior StoreValue becomes false.
            prvPreValue = false;
        }
        //----------------------------------------------------
        bool prvSuppressPropertyChange;
        /// <summary>
        /// Reads IsGranted before it changes, so this reacts only when the node is leaving the null
        /// state. If the children then disagree, their values are saved so that a later return to
        /// null can restore the mix, and the node becomes three-state.
        /// </summary>
        protected override void OnPropertyChanging(Solmevel.Silverlight.PropertyChangingEventArgs arg)
        {
            if (!IsGranted.HasValue && Children != null && arg.PropertyName == "IsGranted")
            {
                // More than one group means at least two distinct child values, for example true
                // and false, or true and null.
                if (Children.Count > 0
                    && Children.GroupBy(n => n.IsGranted).Count() > 1) 
                {
                    foreach (var c in Children)
                    {
                        c.StoreValue();
                    }
                    IsThreeState = true;
                }
            }
            base.OnPropertyChanging(arg);
        }
        //----------------------------------------------------


        //----------------------------------------------------
        void RefershChildren()
        {
            // Leaves keep the value read from their detail.
            if (Children.Count == 0)
                return;

            // Post-order: the children are settled before this node reads them.
            foreach(var c in Children)
            {
                c.RefershChildren();
            }
            bool? state;
            // Example: children true and true give true, false and false give false, and true with
            // false or with any null give null.
            if(Children.All(n => n.IsGranted.HasValue && n.IsGranted.Value))
            {
                state = true;
            }
            else if(Children.All(n => n.IsGranted.HasValue && !n.IsGranted.Value))
            {
                state = false;
            }
            else
            {
                state = null;
            }
            // Suppressed, so computing states during load triggers no propagation.
            SafeSetIsGranted(state);
        }
        //----------------------------------------------------
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            // prvSuppressPropertyChange is true only inside SafeSetIsGranted.
            if (propertyName == "IsGranted" && !prvSuppressPropertyChange)
            {
                // False here means the change came from a child, so the new value is not pushed
                // back down.
                if (prvParentSet)
                {
                    if (IsGranted.HasValue)
                    {
                        foreach (var child in Children)
                        {
                            // The child passes the value on to its own children but does not
                            // recompute this node.
                            child.SetByParent(IsGranted);
                        }
                    }
                    else
                    {
                        //You must first update the Chilren becuse SetByChild() may frobidden it.
                        foreach (var child in Children)
                        {
                            // Each child gets back the value saved in OnPropertyChanging, or false
                            // if none was saved.
                            child.RestoreValue();
                        }
                        if (Children.Count > 0)
                        {
                            bool? state;
                            if (Children.All(n => n.IsGranted.HasValue && n.IsGranted.Value))
                            {
                                state = true;
                            }
                            else if (Children.All(n => n.IsGranted.HasValue && !n.IsGranted.Value))
                            {
                                state = false;
                            }
                            else
                            {
                                state = null;
                            }
                            // Suppressed, so the recomputed state is not pushed down over the
                            // values just restored.
                            SafeSetIsGranted(state);
                        }
                    }
                }
                // A value that came from the parent is not reported back to it.
                if (Parent != null && prvChildSet)
                {
                    bool? state;
                    // Includes this node among the siblings: for example, siblings false with this
                    // node now true give null for the parent.
                    if (Parent.Children.All(n => n.IsGranted.HasValue && n.IsGranted.Value))
                    {
                        state = true;
                    }
                    else if (Parent.Children.All(n => n.IsGranted.HasValue && !n.IsGranted.Value))
                    {
                        state = false;
                    }
                    else
                    {
                        state = null;
                    }
                    // The parent does not push this state down again, but it still recomputes its
                    // own parent, so the change climbs to the root.
                    Parent.SetByChild(state);
                }
            }
        }
        //----------------------------------------------------
        public void UpdateAccess(IEnumerable<AccessTemplateDetail> list)
        {
            //----------------------------------
            var f = list.First(n => n.AccessID == AccessID);
            // Null and true both write true; only false writes false. First throws
            // InvalidOperationException when no detail has this AccessID.
            f.IsGranted = IsGranted == null || IsGranted.Value;
            //----------------------------------
            foreach (var child in Children)
            {
                child.UpdateAccess(list);
            }
        }
        //----------------------------------------------------
        void SafeSetIsGranted(bool? value)
        {
            // Only OnNotifyPropertyChanged checks this flag; OnPropertyChanging still runs.
            prvSuppressPropertyChange = true;
            IsGranted = value;
            prvSuppressPropertyChange = false;
        }

        //----------------------------------------------------

        //----------------------------------------------------

        void SetByParent(bool? state)
        {
            // RestoreValue also goes through here, so restored values never climb back up.
            prvChildSet = false;
            IsGranted = state;
            prvChildSet = true;
        }

        void SetByChild(bool? state)
        {
            prvParentSet = false;
            IsGranted = state;
            prvParentSet = true;
        }
        //----------------------------------------------------

        void StoreValue()
        {
            // Called only from a parent's OnPropertyChanging, when its children disagree.
            prvPreValue = IsGranted;
        }

        //----------------------------------------------------
        void RestoreValue()
        {
            SetByParent(prvPreValue);
        }
    }
}
