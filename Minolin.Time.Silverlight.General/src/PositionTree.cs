/*
 * Turns a flat list of positions into an editable tree and applies user edits to it.
 * GetPositionTree picks a root, either by position ID or through an authorized organization's
 * position. GetPositionTreePrivate then recursively hangs each position under the node whose
 * PositionID equals its ParentID, setting each node's Parent. The Move methods, Remove and Undo
 * rework the Children collections and Parent links in place and record edits in StatusID: 3 marks
 * a removed node and blocks moves, a moved node at 0 becomes 4, and inserted placeholders get 1.
 * PositionTreeInfo is a plain tree node without notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.General
{
    public class PositionTree : Position
    {
        public ObservableCollection<PositionTree> Children { get; set; }

        /// <summary>
        /// Read-only, and it raises no change notification of its own. It is recomputed from
        /// PositionName on every read.
        /// </summary>
        public string PositionNameEx { get { return GlobalData.XmlConverter.Convert(PositionName); } }

        #region FullName

        private string prvFullName = "";

        public string FullName
        {
            get { return prvFullName; }
            set
            {
                // string.Equals also accepts null on either side.
                if (!string.Equals(prvFullName, value))
                {
                    prvFullName = value;
                    RaisePropertyChanged("FullName");
                }
            }
        }
        #endregion

        #region UserID

        private int prvUserID;

        public int UserID
        {
            get { return prvUserID; }
            set
            {
                if (!prvUserID.Equals(value))
                {
                    prvUserID = value;
                    RaisePropertyChanged("UserID");
                }
            }
        }
        #endregion

        #region StatusID

        private byte prvStatusID;

        public byte StatusID
        {
            get { return prvStatusID; }
            set
            {
                if (!prvStatusID.Equals(value))
                {
                    prvStatusID = value;
                    // IsNotRemoved is derived from StatusID, so it is raised along with it.
                    // Nothing is raised when the value is unchanged.
                    RaisePropertyChanged("IsNotRemoved");
                    RaisePropertyChanged("StatusID");
                }
            }
        }

        #endregion

        public bool IsNotRemoved { get { return StatusID != 3; } }

        public byte OldStatusID { get; private set; }

        /// <summary>
        /// Copies only the name, ID and status, recursing through Children. A null Children leaves
        /// the copy's Children unassigned.
        /// </summary>
        public PositionTreeExtend ToPositionTreeExtend()
        {
            PositionTreeExtend pos = new PositionTreeExtend()
            {
                PositionName = PositionName,
                PositionID = PositionID,
                StatusID = StatusID
            };

            if (Children != null) pos.Children = Children.Select(n => n.ToPositionTreeExtend()).ToObservableCollection();

            return pos;
        }

        /// <summary>
        /// Hides the base Clone. The new node shares the original's Parent and gets a new
        /// collection holding the same child objects. Those children's Parent still points at the
        /// original, so MoveLeft re-points them.
        /// </summary>
        public new PositionTree Clone()
        {
            return new PositionTree(Parent)
            {
                Level = Level,
                OldStatusID = OldStatusID,
                ParentID = ParentID,
                PositionID = PositionID,
                PositionName = PositionName,
                StatusID = StatusID,
                Children = Children.ToObservableCollection()
            };
        }

        /// <summary>
        /// Returns at most one root: the first position with the given ID, together with its whole
        /// subtree. The root has no Parent, which the Move methods read as the top of the tree. The
        /// result is empty if no position matches.
        /// </summary>
        public static ObservableCollection<PositionTree> GetPositionTree(IEnumerable<Position> titles, int positionID)
        {
            ObservableCollection<PositionTree> parent = new ObservableCollection<PositionTree>();

            Position position = titles.FirstOrDefault(n => n.PositionID == positionID);

            if (position != null)
            {
                PositionTree pt = new PositionTree()
                {
                    ParentID = position.ParentID,
                    PositionID = position.PositionID,
                    PositionName = position.PositionName,
                    Level = position.Level
                };

                pt.Children = GetPositionTreePrivate(titles, pt);

                parent.Add(pt);
            }

            return parent;
        }

        /// <summary>
        /// A byte argument selects this overload and an int selects the other. The root is the
        /// position of the first authorized organization with this ID. The result is empty if
        /// either lookup fails.
        /// </summary>
        public static ObservableCollection<PositionTree> GetPositionTree(IEnumerable<Position> titles, byte organizationID)
        {
            Organization organization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID == organizationID);

            ObservableCollection<PositionTree> parent = new ObservableCollection<PositionTree>();

            if (organization != null)
            {
                Position position = titles.FirstOrDefault(n => n.PositionID == organization.PositionID);
                if (position != null)
                {
                    PositionTree pt = new PositionTree()
                    {
                        ParentID = position.ParentID,
                        PositionID = position.PositionID,
                        PositionName = position.PositionName,
                        Level = position.Level
                    };

                    pt.Children = GetPositionTreePrivate(titles, pt);

                    parent.Add(pt);
                }
            }

            return parent;
        }

        /// <summary>
        /// Builds the tree depth-first. Each child is a position whose ParentID equals the parent's
        /// PositionID. It is created with Parent set and its own subtree filled before being added,
        /// in the order of titles. Each level rescans all of titles.
        /// </summary>
        private static ObservableCollection<PositionTree> GetPositionTreePrivate(IEnumerable<Position> titles, PositionTree parent)
        {
            ObservableCollection<PositionTree> children = new ObservableCollection<PositionTree>();

            PositionTree pt = null;

            foreach (Position position in titles.Where(n => n.ParentID == parent.PositionID))
            {
                pt = new PositionTree(parent)
                {
                    PositionID = position.PositionID,
                    PositionName = position.PositionName,
                    Level = position.Level,
                    ParentID = position.ParentID
                };

                pt.Children = GetPositionTreePrivate(titles, pt);

                children.Add(pt);
            }
            return children;
        }

        /// <summary>
        /// Matches any Position, whether a PositionTree or not, by PositionID alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is PositionTree) && !(obj is Position))) return false;

            Position org = (Position)obj;

            return PositionID == org.PositionID;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equals compares only PositionID, so distinct nodes such as placeholders can compare
        /// equal. Searching by reference finds this exact node. Returns -1 when the node is absent.
        /// </summary>
        private static int IndexOfReference(IList<PositionTree> list, PositionTree node)
        {
            for (int i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], node)) return i;
            return -1;
        }

        /// <summary>
        /// Leaves Parent null, which marks a root.
        /// </summary>
        public PositionTree()
            : base()
        { }

        public PositionTree(PositionTree parent)
            : base()
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Set only by the constructor and by the editing methods below, which keep it in step with
        /// the Children collection that holds the node.
        /// </summary>
        public PositionTree Parent { get; private set; }

        /// <summary>
        /// Moves the node, at the front, into the nearest earlier sibling of its parent that has
        /// children. Example: the grandparent's children are [A with children, B empty, P], with P
        /// at index 2. B is empty and not first, so the loop steps back to A and picks it. If P is
        /// first, the node goes to the front of the grandparent instead. If no earlier sibling has
        /// children, nothing moves.
        /// </summary>
        public void MoveUp()
        {
            if (StatusID == 3) return;

            // A grandparent is required, so roots and their direct children cannot move this way.
            if (Parent == null || Parent.Parent == null) return;

            PositionTree newParent = null;
            int index = IndexOfReference(Parent.Parent.Children, Parent);

            if (index > 0)
            {
                while (true)
                {
                    PositionTree pt = Parent.Parent.Children[index - 1];
                    // Only siblings that have children qualify. The loop stops at the first one
                    // found or at index 0.
                    if (pt.Children != null && pt.Children.Count > 0) newParent = pt;
                    if (newParent != null || index - 1 == 0) break;
                    index--;
                }
            }
            else
            {
                newParent = Parent.Parent;
            }

            if (newParent != null)
            {
                Parent.Children.RemoveAt(IndexOfReference(Parent.Children, this));
                Parent = newParent;
                newParent.Children.Insert(0, this);
                ParentID = newParent.PositionID;
                // An unchanged node (0) is marked as moved (4). Other statuses, such as 1, are
                // kept.
                if (StatusID == 0)
                    StatusID = 4;
            }
        }

        /// <summary>
        /// Mirror of MoveUp. It scans later siblings of the parent and appends the node at the end
        /// of the first one with children. When the parent is last, the node goes to the end of the
        /// grandparent's children instead.
        /// </summary>
        public void MoveDown()
        {
            if (StatusID == 3) return;

            if (Parent == null || Parent.Parent == null) return;

            PositionTree newParent = null;
            int index = IndexOfReference(Parent.Parent.Children, Parent);

            if (index < Parent.Parent.Children.Count - 1)
            {
                while (true)
                {
                    PositionTree pt = Parent.Parent.Children[index + 1];
                    if (pt.Children != null && pt.Children.Count > 0) newParent = pt;
                    if (newParent != null || index + 1 == (Parent.Parent.Children.Count - 1)) break;
                    index++;
                }
            }
            else
            {
                newParent = Parent.Parent;
            }

            if (newParent != null)
            {
                Parent.Children.RemoveAt(IndexOfReference(Parent.Children, this));
                Parent = newParent;
                newParent.Children.Add(this);
                ParentID = newParent.PositionID;
                if (StatusID == 0)
                    StatusID = 4;
            }
        }

        /// <summary>
        /// Lifts the node one level, to the end of its grandparent's children, and lowers Level by
        /// one.
        /// </summary>
        public void MoveRight()
        {
            if (StatusID == 3) return;

            if (Parent == null || Parent.Parent == null) return;

            Parent.Children.RemoveAt(IndexOfReference(Parent.Children, this));
            Parent.Parent.Children.Add(this);
            Level--;
            // ParentID must be read from Parent.Parent before Parent is reassigned. In the other
            // order it would take the great-grandparent's ID.
            ParentID = Parent.Parent.PositionID;
            Parent = Parent.Parent;
            if (StatusID == 0)
                StatusID = 4;
        }

        /// <summary>
        /// Pushes the node one level down, under a new empty placeholder with StatusID 1.
        /// </summary>
        public void MoveLeft()
        {
            if (StatusID == 3) return;

            // At the root, the node stays in place and becomes the placeholder itself. A clone
            // takes over its name, ID and children and becomes its only child.
            if (Parent == null)
            {
                // Cloning before Children.Clear matters: the clone holds its own collection of the
                // children, so clearing this one leaves them under the clone. The children's
                // Parent links are moved to the clone, because Clone leaves them on the original.
                PositionTree q = Clone();
                q.Parent = this;
                foreach (PositionTree child in q.Children) child.Parent = q;

                PositionName = string.Empty;
                StatusID = 1;

                Children.Clear();
                ParentID = null;
                PositionID = 0;

                // Points at the placeholder, whose PositionID is now 0.
                q.ParentID = 0;

                q.Level++;

                Children.Add(q);

            }
            else
            {
                // Example: the parent's children [X, this, Y], with index 1, become [X, pt, this,
                // Y] after the insert and [X, pt, Y] after the removal, with this now under pt.
                int index = IndexOfReference(Parent.Children, this);

                PositionTree pt = new PositionTree(Parent)
                {
                    ParentID = Parent.PositionID,
                    StatusID = 1,
                    Level = (byte)(Parent.Level + 1),
                    Children = new ObservableCollection<PositionTree>()
                };

                Parent.Children.Insert(index, pt);

                // The insert moved this node one place on.
                Parent.Children.RemoveAt(index + 1);

                pt.Children.Add(this);

                Parent = pt;
                // Cleared rather than set, because pt was given no PositionID.
                ParentID = null;
                this.Level++;
                if (StatusID == 0)
                    StatusID = 4;
            }
        }

        /// <summary>
        /// A saved node (PositionID above 0) is only marked 3, together with its subtree, and stays
        /// in the tree. A node without a PositionID is taken out of its parent's children along
        /// with its whole subtree.
        /// </summary>
        public void Remove()
        {
            if (PositionID > 0)
            {
                StatusID = 3;

                // ToList takes a snapshot because removing an unsaved child deletes it from this
                // collection during the loop, which would otherwise throw.
                foreach (PositionTree child in Children.ToList())
                {
                    child.Remove();
                }
            }
            else
            {
                Parent.Children.RemoveAt(IndexOfReference(Parent.Children, this));
            }
        }

        /// <summary>
        /// Resets StatusID to 0 for the node and its whole subtree, whatever it was, including
        /// placeholders at 1. Positions changed by moves are not restored.
        /// </summary>
        public void Undo()
        {
            StatusID = 0;

            foreach (PositionTree child in Children.ToList())
            {
                child.Undo();
            }
        }
    }

    /// <summary>
    /// Plain counterpart of PositionTree, with no change notification and no editing. Parent is
    /// fixed by the constructor.
    /// </summary>
    public class PositionTreeInfo : Position
    {
        public PositionTreeInfo()
            : base()
        { }

        public PositionTreeInfo(PositionTreeInfo parent)
            : base()
        {
            this.Parent = parent;
        }

        #region FullName

        public string FullName { get; set; }

        #endregion

        #region UserID

        public int UserID { get; set; }

        #endregion

        #region Count

        public int Count { get; set; }

        #endregion

        public PositionTreeInfo Parent { get; private set; }

        public ObservableCollection<PositionTreeInfo> Children { get; set; }
    }
}
