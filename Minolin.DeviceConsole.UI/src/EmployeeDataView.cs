/*
 * Wraps an employee record from the client socket layer as a bindable view item. Its plain values
 * are stored through the base entity's GetValue/SetValue. It also builds display strings and
 * expander flags from three observable collections. Each collection setter moves a
 * CollectionChanged handler from the old instance to the new one, and that handler raises change
 * notifications for the derived properties, so bound views refresh when items are added or
 * removed. ObjectStateSE bundles a page number with a StateSE mode and, depending on the
 * constructor, an export file name or the employee being edited.
 */
using Solmevel.Presentation;
using Minolin.DeviceConsole.UI;
using System.Collections.Specialized;
using System.Linq;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Each attribute names a derived property first and the collection it is computed from second;
    /// a new derived property needs both an entry here and a notification in the matching handler
    /// below.
    /// </summary>
    [Dependency(nameof(EmployeeDataView.IdentificationName), nameof(EmployeeDataView.IdentificationNames))]
    [Dependency(nameof(EmployeeDataView.IsIdentificationNamesExpanderVisible), nameof(EmployeeDataView.IdentificationNames))]
    [Dependency(nameof(EmployeeDataView.AdminNames), nameof(EmployeeDataView.Admins))]
    [Dependency(nameof(EmployeeDataView.IsAdminExpanderVisible), nameof(EmployeeDataView.Admins))]
    [Dependency(nameof(EmployeeDataView.GroupNames), nameof(EmployeeDataView.Groups))]
    [Dependency(nameof(EmployeeDataView.IsGroupExpanderVisible), nameof(EmployeeDataView.Groups))]
    public class EmployeeDataView : SpecialSubItemEntity
    {
        /// <summary>
        /// Keeps the socket employee passed in, alongside the display fields copied from it.
        /// </summary>
        public readonly Minolin.DeviceConsole.ClientSocket.Employee Original;

        public EmployeeDataView(Minolin.DeviceConsole.ClientSocket.Employee employee)
        {
            Original = employee;
            FullName = employee.FullName;
            PerssonelCode = employee.Code;
            // Status holds a localized resource string rather than a bool, so code that needs the
            // active flag must read Original.IsActive.
            Status = employee.IsActive ? Minolin.DeviceConsole.Resource.Properties.Resources.Active : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive;
        }

        public string FullName
        {
            get { return GetValue<string>(nameof(FullName)); }
            set { SetValue(nameof(FullName), value); }
        }

        public long PerssonelCode
        {
            get { return GetValue<long>(nameof(PerssonelCode)); }
            set { SetValue(nameof(PerssonelCode), value); }
        }

        public bool IsGroupExpanderVisible
        {
            // The expander appears only with two or more groups, because a single group is already
            // fully shown by GroupNames.
            get { return Groups != null && Groups.Count > 1; }
        }

        public string GroupNames
        {
            get
            {
                // Joins the groups with commas and no spaces, skipping the comma after the last
                // index. For example, ["A","B","C"] gives "A,B,C", and a null or empty collection
                // gives "".
                string groupsName = "";
                if (Groups != null)
                {
                    for (int i = 0; i < Groups.Count; i++)
                    {
                        groupsName += Groups[i];
                        if (Groups.Count - 1 != i)
                        {
                            groupsName += ",";
                        }
                    }
                }
                return groupsName;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> Groups
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<string>>(nameof(Groups)); }
            set
            {
                // Detaching from the previous collection first stops a replaced instance from
                // still raising notifications for this view.
                if (Groups != null)
                {
                    Groups.CollectionChanged -= CollectionChange;
                }
                SetValue(nameof(Groups), value);
                // The value must not be null, because the subscription dereferences it after
                // SetValue has already stored it.
                value.CollectionChanged += CollectionChange;
            }
        }

        public string Status
        {
            get { return GetValue<string>(nameof(Status)); }
            set { SetValue(nameof(Status), value); }
        }
        
        public bool IsAdminExpanderVisible
        {
            get { return Admins != null && Admins.Count > 1; }
        }

        public string AdminNames
        {
            get
            {
                string adminsName = "";
                if (Admins != null)
                {
                    for (int i = 0; i < Admins.Count; i++)
                    {
                        adminsName += Admins[i];
                        if (Admins.Count - 1 != i)
                        {
                            adminsName += ",";
                        }
                    }
                }
                return adminsName;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> Admins
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<string>>(nameof(Admins)); }
            set
            {
                // Same handover as for Groups: the old Admins collection loses its handler before
                // the new one is stored.
                if (Admins != null)
                {
                    Admins.CollectionChanged -= CollectionChangeAdmin;
                }
                SetValue(nameof(Admins), value);
                value.CollectionChanged += CollectionChangeAdmin;
            }
        }

        public bool IsIdentificationNamesExpanderVisible
        {
            // Visible when there are several identification nodes, or a single node with more than
            // one child. For example, one node with two children shows the expander, while one
            // node with one child does not.
            get { return IdentificationNames != null && (IdentificationNames.Count > 1 || (IdentificationNames.Count == 1 && IdentificationNames.First().Childnode.Count > 1)); }
        }

        public string IdentificationName
        {
            get
            {
                string IdentificationsName = "";
                if (IdentificationNames != null)
                {
                    // With exactly one node, the text is its name followed by its first child's
                    // name in parentheses. This requires that node to have at least one child,
                    // since Childnode[0] is indexed directly. With two or more nodes, only the
                    // top-level names are joined with commas.
                    if (IdentificationNames.Count == 1)
                    {
                        return IdentificationNames[0].NameNode + " (" + IdentificationNames[0].Childnode[0].NameNode + ")";
                    }
                    for (int i = 0; i < IdentificationNames.Count; i++)
                    {
                        IdentificationsName += IdentificationNames[i].NameNode;
                        if (IdentificationNames.Count - 1 != i)
                        {
                            IdentificationsName += ",";
                        }
                    }
                }
                return IdentificationsName;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> IdentificationNames
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>>(nameof(IdentificationNames)); }
            set
            {
                if (IdentificationNames != null)
                {
                    IdentificationNames.CollectionChanged -= IdentificationNames_CollectionChanged;
                }
                SetValue(nameof(IdentificationNames), value);
                value.CollectionChanged += IdentificationNames_CollectionChanged;
            }
        }

        public string IdentificationType
        {
            get { return GetValue<string>(nameof(IdentificationType)); }
            set { SetValue(nameof(IdentificationType), value); }
        }

        /// <summary>
        /// Raised on any add, remove or reset in Groups. Both the expander flag and the joined
        /// string depend on its contents, so both are notified.
        /// </summary>
        private void CollectionChange(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnNotifyPropertyChanged(nameof(IsGroupExpanderVisible));
            OnNotifyPropertyChanged(nameof(GroupNames));
        }

        private void CollectionChangeAdmin(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnNotifyPropertyChanged(nameof(IsAdminExpanderVisible));
            OnNotifyPropertyChanged(nameof(AdminNames));
        }

        /// <summary>
        /// Both identification properties read the count and the contents, so any change to the
        /// collection refreshes both of them.
        /// </summary>
        private void IdentificationNames_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnNotifyPropertyChanged(nameof(IdentificationName));
            OnNotifyPropertyChanged(nameof(IsIdentificationNamesExpanderVisible));
        }

        public bool Mark
        {
            get { return GetValue<bool>(nameof(Mark)); }
            set { SetValue(nameof(Mark), value); }
        }
    }

    /// <summary>
    /// Describes a requested screen state: a page number, a StateSE mode, and the extra data that
    /// mode needs, namely a file name for export or an employee for edit.
    /// </summary>
    public class ObjectStateSE
    {
        /// <summary>
        /// A page number alone means a search on that page.
        /// </summary>
        public ObjectStateSE(int page)
        {
            Page = page;
            State = StateSE.Search;
        }

        public ObjectStateSE(StateSE stateSE, int page)
        {
            Page = page;
            State = stateSE;
        }

        /// <summary>
        /// Export carries the target file name, and Employee stays null.
        /// </summary>
        public ObjectStateSE(int page, string filename)
        {
            Page = page;
            State = StateSE.Export;
            FileName = filename;
        }

        /// <summary>
        /// Edit always starts at page 1 and carries the chosen employee, and FileName stays null.
        /// </summary>
        public ObjectStateSE(EmployeeDataView employee)
        {
            Page = 1;
            State = StateSE.Edit;
            Employee = employee;
        }

        public int Page { get; set; }

        public StateSE State { get; set; }

        public EmployeeDataView Employee { get; set; }

        public string FileName { get; set; }
    }
}
