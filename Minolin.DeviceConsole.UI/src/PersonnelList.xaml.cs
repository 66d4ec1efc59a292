/*
 * Shows a pageable list of employees and lets the user search, add, edit, regroup, switch active
 * status, delete and export them, with all server work done through the asynchronous
 * ClientSocketClass calls whose Completed events are wired in the constructor. The first Loaded
 * event starts a fixed chain: the group reply asks for device categories, and the category reply
 * asks for devices page by page. Those lists, together with the two resource name lists built on
 * Loaded, are what turn each Employee into a grid row of readable names. Search copies the filter
 * checkboxes into the prv filter fields, and Back, Next, Receive all and the all-pages export
 * reuse those fields instead of reading the form again. Each summary reply is routed by the
 * ObjectStateSE it carries: Search and CodeSearch fill SubItems, Edit refreshes one row after a
 * status change, and Export feeds prvQueue to WriteExcleFile on a pool thread, which stops when
 * prvIsFetchingFinished and prvIsFetchingFailed say so.
 */
using OfficeOpenXml;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel.Presentation;
using Minolin.DeviceConsole.Resource.Properties;
using Resources = Minolin.DeviceConsole.Resource.Properties.Resources;
using Minolin.Presentation.Markup;
using Minolin.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    ///  بخش پرسنل  
    /// </summary>
    public partial class PersonnelList : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Every server request goes through this client, and each reply arrives as one of the
        /// Completed events subscribed in the constructor; handlers tell replies of the same kind
        /// apart by the user state passed with the request.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds the filters, the group and identification trees and the SubItems rows. The same
        /// instance becomes DataContext, and every handler and the export thread also read it
        /// directly through this field.
        /// </summary>
        private PersonnelViewModel prvViewModel;
        /// <summary>
        /// Filled by the device pages that follow the category reply. Until the first page lands it
        /// is null, and rows built in the meantime get no admin device names.
        /// </summary>
        private List<Device> prvDevices;
        /// <summary>
        /// Shared by both failure paths of the remove handler, so a connection error and a server
        /// refusal count toward the same single message.
        /// </summary>
        private bool prvShowMassage;
        /// <summary>
        /// Employee identification type names. They are looked up by ID with First when rows are
        /// built, when a row is rebuilt after add or edit, and when the export writes column 6.
        /// </summary>
        private List<NameIDPair> prvIdentificationTypes;
        /// <summary>
        /// Device identification type names, used as root node names in the identification filter
        /// tree and in rows rebuilt after add, edit or double click.
        /// </summary>
        private List<NameIDPair> prvDeviceIdentificationTypeName;
        /// <summary>
        /// Personnel code filter captured by the last search or export; Back and Next send it again
        /// unchanged.
        /// </summary>
        private long? prvPersonalID;
        /// <summary>
        /// Group filter as it is sent: the group ID for one group, the negated ID to take in sub
        /// groups, 0 when the group box is ticked with nothing chosen, and null when the group
        /// filter is off.
        /// </summary>
        private int? prvGroupId;
        /// <summary>
        /// Name pattern with % wildcards built from the condition combo. It is null when the name
        /// filter is off or the condition ID is not 1, 2 or 3.
        /// </summary>
        private string prvFullName;
        private bool? prvSubTree;
        /// <summary>
        /// Only-admins flag, copied from the view model on each search or export and sent again
        /// with every later page.
        /// </summary>
        private bool prvJustAdmin;
        /// <summary>
        /// True until the first Loaded event, which then does the full load; any later Loaded event
        /// only reloads groups.
        /// </summary>
        private bool IsCreate;
        /// <summary>
        /// Hand-off between the UI thread, which enqueues employees from export replies or checked
        /// rows, and the pool thread in WriteExcleFile, which dequeues and writes them. A
        /// concurrent queue lets both sides use it at the same time.
        /// </summary>
        private ConcurrentQueue<Employee> prvQueue = new ConcurrentQueue<Employee>();
        /// <summary>
        /// Device categories from the server. Identification children are named from it by
        /// CategotyID, and it is the source of SupportedIdentifications.
        /// </summary>
        private List<DeviceCategory> prvDeviceCategory;
        /// <summary>
        /// Tells the writer thread that no more employees will be queued. The writer keeps looping
        /// while this is false or the queue still holds items.
        /// </summary>
        private bool prvIsFetchingFinished;
        /// <summary>
        /// Set together with prvIsFetchingFinished when an export page fails, so the writer drops
        /// the workbook instead of saving it.
        /// </summary>
        private bool prvIsFetchingFailed;
        /// <summary>
        /// Device identification type filter, taken from the root of the chosen identification
        /// node.
        /// </summary>
        private DeviceIdentificationType? prvDeviceIdentificationType;
        /// <summary>
        /// Category filter, set only when the chosen identification node is a child; choosing a
        /// root node leaves it null.
        /// </summary>
        private int? prvCategory;
        /// <summary>
        /// Employee identification type filter, from the identification type combo when its
        /// checkbox is ticked.
        /// </summary>
        private IdentificationType? prvIdentificationType;


        /// <summary>
        /// Only creates the client and view model and subscribes the reply handlers. No request is
        /// sent until Loaded, so every handler is in place before its first reply can arrive.
        /// </summary>
        public PersonnelList()
        {
            InitializeComponent();
            // The service address and binding options come from application-wide settings, so
            // every instance of this control talks to the same service.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new PersonnelViewModel();
            prvViewModel.LoadObject(UserSetting.Instance);
            prvClientSocket.GetGroupCompleted += prvClientSocket_GetGroupCompleted;
            prvClientSocket.GetSummaryEmployeesCompleted += prvClientSocket_GetSummaryEmployeesCompleted;
            prvClientSocket.RemoveEmployeeCompleted += prvClientSocket_RemoveEmployeeCompleted;
            prvClientSocket.SetEmployeeStatusCompleted += prvClientSocket_SetEmployeeStatusCompleted;
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.GetDeviceCategoriesCompleted += PrvClientSocket_GetDeviceCategoriesCompleted;
            this.Loaded += PersonnelList_Loaded;
            // Set before the first load so sub groups are searched by default.
            prvViewModel.IsSearchSubGroups = true;
            IsCreate = true;
        }

        /// <summary>
        /// Runs each time the control enters the visual tree. It rebuilds the two resource name
        /// lists, starts either the full load or a group reload, then binds the view model and
        /// picks a default name condition.
        /// </summary>
        private void PersonnelList_Loaded(object sender, RoutedEventArgs e)
        {
            // Both lists are rebuilt before any request goes out, so the reply handlers that look
            // names up in them find them filled.
            prvDeviceIdentificationTypeName = ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "DeviceIdentificationType", ExtractType.Sequential, '/', 0);
            prvIdentificationTypes = ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "IdentificationTypes", ExtractType.Sequential, '/', 1);
            // The first load fetches everything; returning to the control only reloads groups.
            if (IsCreate)
            {
                IsCreate = false;
                // Refresh sends the group request that begins the group, category and device
                // chain.
                Refresh();
            }
            else
            {
                // Categories and devices kept from the first load are reused as they are; only the
                // group tree is fetched again.
                prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, true);
            }
            // Set after the requests start; the handlers still reach the view model through the
            // field, not through DataContext.
            this.DataContext = prvViewModel;
            // Checked on every load, so a condition the user already chose is kept when the
            // control comes back.
            if (prvViewModel.ConditionFullName == null)
            {
                // Chooses the first name condition by default once the combo box has its items.
                prvViewModel.ConditionFullName = (uxFullNameConditionComboBox.ItemsSource as List<NameIDPair>)?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Turns the category list into the identification tree used by the search filter, then
        /// asks for the first device page. On any failure it shows a message and never sends the
        /// device request, so prvDevices stays null.
        /// </summary>
        private void PrvClientSocket_GetDeviceCategoriesCompleted(object sender, ClientSocketClass.GetDeviceCategoriesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    // Kept for later lookups that name each identification child by its category.
                    prvDeviceCategory = e.Categories;
                    var Result = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>();
                    foreach (var item in prvDeviceCategory)
                    {

                        ItemTreeEntity itemTree = null; ;
                        // A category that supports several identification types is added under
                        // each of them. For example, a category listed with types 1 and 2 appears
                        // as a child of both root nodes.
                        foreach (var Identification in item.IdentificationTypes)
                        {
                            // Builds a two-level tree: identification types at the root, with the
                            // categories that support them beneath.
                            itemTree = Result.FirstOrDefault(n => n.ObjectID == (int)Identification);
                            // Result is searched by ObjectID on every pass, so each identification
                            // type gets one root no matter how many categories list it.
                            if (itemTree != null)
                            {
                                if (itemTree.Childnode != null)
                                {
                                    itemTree.Childnode.Add(new ItemTreeEntity() { NameNode = item.Description, ObjectID = item.CategotyID, Parentnode = itemTree });
                                }
                                else
                                {
                                    itemTree.Childnode = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>() { new ItemTreeEntity() { NameNode = item.Description, ObjectID = item.CategotyID, Parentnode = itemTree } };
                                }

                            }
                            else
                            {
                                // The ?. gives a root with a null name when the resource list has
                                // no entry for that type.
                                itemTree = new ItemTreeEntity() { NameNode = prvDeviceIdentificationTypeName.FirstOrDefault(idn => idn.ID == (int)Identification)?.Name, ObjectID = (int)Identification };
                                itemTree.Childnode = new System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>() { new ItemTreeEntity() { NameNode = item.Description, ObjectID = item.CategotyID, Parentnode = itemTree } };
                                Result.Add(itemTree);
                            }
                        }


                    }
                    // Once every category is in, a type with a single category loses its child
                    // list and is shown as a leaf.
                    foreach (var itemTree in Result)
                    {
                        // Example: a type supported by only one category becomes a leaf. Choosing
                        // it in the search sends the type with no category, because a root node
                        // has no Parentnode.
                        if (itemTree.Childnode?.Count == 1)
                        {
                            itemTree.Childnode = null;
                        }
                    }

                    prvViewModel.SupportedIdentifications = Result;
                    uxBusyIndicator.Show();
                    // Devices are loaded only after categories, giving a fixed order: groups, then
                    // categories, then devices.
                    prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, new Tuple<bool, int>(true, 1));
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Collects devices page by page. Each reply either replaces or extends prvDevices and then
        /// asks for the next page until IsLastPage, so the list is complete only after the last
        /// reply.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    // Item1 true marks the first page and replaces the list; later pages append
                    // and Item2 holds the page just fetched.
                    var state = (Tuple<bool, int>)e.UserState;
                    if (state.Item1)
                    {
                        prvDevices = e.Devices;
                    }
                    else
                    {
                        // Appending relies on an earlier first page having already set prvDevices.
                        prvDevices.AddRange(e.Devices);
                    }
                    if (!e.IsLastPage)
                    {
                        // Keeps requesting pages until the server reports the last one, so
                        // prvDevices fills over several replies.
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, state.Item2 + 1, new Tuple<bool, int>(false, state.Item2 + 1));
                        uxBusyIndicator.Show();
                    }
                }
                else
                {
                    // A failed page ends the paging and keeps whatever devices earlier pages
                    // added.
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Handles one reply for each employee sent by the status button. Success re-reads that
        /// employee, and failures give their text to the busy indicator instead of showing a
        /// message box here.
        /// </summary>
        private void prvClientSocket_SetEmployeeStatusCompleted(object sender, ClientSocketClass.SetEmployeeStatusCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    // The row passed with the request. Its Original still holds the old IsActive
                    // value at this point; the Edit branch flips it later.
                    var userstate = (EmployeeDataView)e.UserState;
                    // After a status change the employee is fetched again to pick up the new
                    // timestamp.
                    prvClientSocket.GetSummaryEmployeesAsync(App.Token, userstate.Original.ID, null, null, null, null, null, null, false, 1, new ObjectStateSE(userstate));
                    uxBusyIndicator.Hide();
                }
                else
                {
                    uxBusyIndicator.Hide("SetEmployeeStatus", Helper.GetMessage(e.Result));
                }
            }
            else
            {
                uxBusyIndicator.Hide("SetEmployeeStatus", Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError);
            }
        }

        /// <summary>
        /// Removes the grid row for each confirmed delete and lowers the total. Failures show at
        /// most one box, gated by prvShowMassage.
        /// </summary>
        private void prvClientSocket_RemoveEmployeeCompleted(object sender, ClientSocketClass.RemoveEmployeeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    var userstate = ((EmployeeDataView)e.UserState);
                    // The removed row is found by the view object passed as user state when the
                    // delete was sent.
                    prvViewModel.SubItems.Remove(userstate);
                    // Kept in step with the rows removed, with no reload from the server.
                    prvViewModel.TotalRecord--;
                    uxBusyIndicator.Hide();
                }
                else
                {
                    // Shows only the first failure of a delete batch; prvShowMassage is never
                    // cleared here, so later batches stay silent too.
                    if (!prvShowMassage)
                    {
                        prvShowMassage = true;
                        ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                    }
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                if (!prvShowMassage)
                {
                    prvShowMassage = true;
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }
                uxBusyIndicator.Hide();
            }
        }


        /// <summary>
        /// Central reply handler for every employee summary request; the ObjectStateSE user state
        /// picks the branch. Every path except a successful export page ends by hiding the busy
        /// indicator.
        /// </summary>
        private void prvClientSocket_GetSummaryEmployeesCompleted(object sender, ClientSocketClass.GetSummaryEmployeesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    if (e.UserState is ObjectStateSE res)
                    {
                        if (res.State == StateSE.Search)
                        {
                            // Stored for the view. Next asks for Page + 1 without checking this
                            // itself.
                            prvViewModel.IsLastPage = e.IsLastPage;
                            // Holds the count of rows on this page, not a page count.
                            prvViewModel.CountOfPage = e.Employees.Count;
                            System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> datagroup = null;
                            // The device identification names are rebuilt for each reply and used
                            // below to name each identification node.
                            var ressorce = ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "DeviceIdentificationType", ExtractType.Sequential);
                            if (prvViewModel.Groups != null)
                            {
                                // The group tree is flattened once per reply so each row's group
                                // IDs can be joined against it.
                                datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                            }
                            // A search page replaces the grid contents instead of adding to them.
                            prvViewModel.SubItems.Clear();
                            foreach (var employee in e.Employees)
                            {
                                var Personnel = new EmployeeDataView(employee);
                                // First throws if the server sends an identification type missing
                                // from the resource list; the ?. after it never applies.
                                Personnel.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)employee.IdentificationType)?.Name;
                                // Device IDs with no match in prvDevices are skipped. For admin
                                // IDs 4 and 9 where only device 4 is known, Admins holds one name.
                                if (employee.AdminDeviceIDs != null && prvDevices != null)
                                {
                                    Personnel.Admins = new System.Collections.ObjectModel.ObservableCollection<string>();
                                    foreach (var id in employee.AdminDeviceIDs)
                                    {
                                        var device = prvDevices.FirstOrDefault(D => D.ID == id);
                                        if (device != null)
                                        {
                                            Personnel.Admins.Add(device.Name);
                                        }
                                    }
                                }
                                // Groups the employee's identification infos by type. Infos with
                                // type 1 and categories 3 and 5 become one node with ObjectID 1
                                // and two children, and each child keeps its info in ObjectTree,
                                // which the identification column sort reads.
                                Personnel.IdentificationNames = Helper.ToObservableCollection(employee.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity()
                                {
                                    NameNode = ressorce.First(s => s.ID == (int)n.Key)?.Name,
                                    ObjectID = (int)n.Key,
                                    Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                                    {
                                        NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                                        ObjectTree = s,
                                    }))
                                }));
                                // Every row gets a Groups list, empty when no group tree is
                                // loaded, and the group column sort reads its Count.
                                Personnel.Groups = new System.Collections.ObjectModel.ObservableCollection<string>();
                                if (datagroup != null)
                                {
                                    // Group names come from a join with the flattened tree, so
                                    // groups absent from the tree are left out.
                                    Personnel.Groups = Helper.ToObservableCollection(employee.GroupIDs.Join(datagroup, pg => pg, lg => lg.ObjectID, (pg, lg) =>
                                    {
                                        return lg.HierarchicalNameNode;
                                    }));
                                }
                                prvViewModel.SubItems.Add(Personnel);

                            }
                            // Set to 0 before the real value, most likely so a binding sees a
                            // change even when the count repeats.
                            prvViewModel.TotalRecord = 0;
                            prvViewModel.TotalRecord = e.TotalRecord;
                        }
                        else if (res.State == StateSE.Edit)
                        {
                            // A status refresh requests one employee by ID; its timestamp is
                            // copied so the next status change sends the current one.
                            var em = e.Employees.FirstOrDefault();
                            // Employee is the row that was passed along when the status refresh
                            // was requested.
                            var employee = res.Employee;
                            if (employee != null)
                            {
                                // Flips the local active flag rather than reading it from the
                                // reply, so each change must come back once per request.
                                employee.Original.IsActive = !employee.Original.IsActive;
                                // The status text follows the flipped flag, so the grid shows the
                                // new state.
                                employee.Status = employee.Original.IsActive ? Minolin.DeviceConsole.Resource.Properties.Resources.Active : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive;
                                // em is the first employee in the reply; only its timestamp is
                                // taken, and every other field of the row stays as it was.
                                employee.Original.Timestamp = em.Timestamp;
                            }
                        }
                        else if (res.State == StateSE.Export)
                        {
                            // Each employee in this page goes onto the queue on the UI thread,
                            // while the writer may already be dequeuing earlier pages.
                            foreach (var employee in e.Employees)
                            {
                                prvQueue.Enqueue(employee);
                            }
                            // The writer thread is started once, with the first page, and it
                            // consumes later pages as they arrive in the queue.
                            if (res.Page == 1)
                            {
                                // The closure captures this first reply, so the TotalRecord from
                                // page 1 is the total used for the whole progress bar.
                                ThreadPool.QueueUserWorkItem((n) =>
                                {
                                    WriteExcleFile(res.FileName, e.TotalRecord);
                                });
                            }
                            // Requests the next page with the filter fields captured when the
                            // export began, reusing the same state object so Page keeps counting.
                            if (!e.IsLastPage)
                            {
                                res.Page++;
                                prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, res.Page, res);
                            }
                            else
                            {
                                // Set only after the last page's employees have been queued.
                                prvIsFetchingFinished = true;
                            }
                            // Returns early so the busy indicator stays visible while the export
                            // continues.
                            return;
                        }
                        else if (res.State == StateSE.CodeSearch)
                        {
                            // Paging values are fixed here instead of being taken from the reply:
                            // last page is true and CountOfPage is 1.
                            prvViewModel.IsLastPage = true;
                            prvViewModel.CountOfPage = 1;
                            System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> datagroup = null;
                            var ressorce = ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "DeviceIdentificationType", ExtractType.Sequential);
                            if (prvViewModel.Groups != null)
                            {
                                datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                            }
                            // Code lookups append instead of clearing, since one request is sent
                            // per entered code.
                            foreach (var employee in e.Employees)
                            {
                                // Rows are built the same way as in the Search branch.
                                var Personnel = new EmployeeDataView(employee);
                                Personnel.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)employee.IdentificationType)?.Name;
                                if (employee.AdminDeviceIDs != null && prvDevices != null)
                                {
                                    Personnel.Admins = new System.Collections.ObjectModel.ObservableCollection<string>();
                                    foreach (var id in employee.AdminDeviceIDs)
                                    {
                                        var device = prvDevices.FirstOrDefault(D => D.ID == id);
                                        if (device != null)
                                        {
                                            Personnel.Admins.Add(device.Name);
                                        }
                                    }
                                }
                                Personnel.IdentificationNames = Helper.ToObservableCollection(employee.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity()
                                {
                                    NameNode = ressorce.First(s => s.ID == (int)n.Key)?.Name,
                                    ObjectID = (int)n.Key,
                                    Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                                    {
                                        NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                                        ObjectTree = s
                                    }))
                                }));
                                Personnel.Groups = new System.Collections.ObjectModel.ObservableCollection<string>();
                                if (datagroup != null)
                                {
                                    Personnel.Groups = Helper.ToObservableCollection(employee.GroupIDs.Join(datagroup, pg => pg, lg => lg.ObjectID, (pg, lg) =>
                                    {
                                        return lg.HierarchicalNameNode;
                                    }));
                                }
                                prvViewModel.SubItems.Add(Personnel);
                            }
                            prvViewModel.TotalRecord = 0;
                            // Count of rows in the grid, which grows as each code reply arrives.
                            prvViewModel.TotalRecord = prvViewModel.SubItems.Count;
                        }
                        // Reassigns the same view model that DataContext already holds since
                        // Loaded.
                        DataContext = prvViewModel;
                    }
                    else
                    {
                        // Every summary request from this control is expected to carry an
                        // ObjectStateSE.
                        ExMessageBoxWpf.ShowMessageBox(this, "Search employee without ObjectStateSE", Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                    }
                }
                else
                {
                    // A result other than Done is turned into a message by Helper.GetMessage, and
                    // no rows change.
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
            }
            // A failed export page ends the writer, which then saves no part of the list.
            if (e.UserState is ObjectStateSE state && state.State == StateSE.Export)
            {
                // Only failures reach this point with an export state, because a successful export
                // page returns before it.
                prvIsFetchingFailed = true;
                prvIsFetchingFinished = true;
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Rebuilds the group tree from the reply while keeping the chosen group, and on the first
        /// load goes on to request device categories.
        /// </summary>
        private void prvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The group reply reports its outcome in ReturnedValue rather than Result.
                if (e.ReturnedValue == Result.Done)
                {
                    // Rebuilding the tree makes new nodes, so the selection is saved and restored;
                    // GroupInitialize then swaps it for the matching new node.
                    var selected = prvViewModel.SelectedGroup;
                    // The SelectedGroup method, not the view model property of the same name, is
                    // what is passed to ConvertToItemTree here.
                    prvViewModel.Groups = ItemTreeEntity.ConvertToItemTree(null, e.Groups, "SubGroups", SelectedGroup);
                    prvViewModel.SelectedGroup = selected;
                    // ScanningItemTree hands each node to GroupInitialize, which sets the node's
                    // ID and name from its Group, re-sorts siblings and re-selects the saved
                    // group.
                    ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, GroupInitialize);
                    uxBusyIndicator.Show();
                    // A null user state comes from Refresh on first load and starts the category
                    // and device chain; later reloads pass true and refresh groups alone.
                    if (e.UserState == null)
                    {
                        prvClientSocket.GetDeviceCategoriesAsync(App.Token);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Opens the group dialog for the checked rows. When it returns true, it rebuilds each
        /// row's group names and trims its admin devices to those in groups the employee still has.
        /// </summary>
        private void uxGroupingPersonnlButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var selected = prvViewModel.SubItems.Where(em => em.IsSelected).ToList();
            // Groups must exist before employees can be assigned to one.
            if (prvViewModel.Groups.Count > 0)
            {
                if (selected.Count > 0)
                {
                    PersonnelGroupWindow Window = new PersonnelGroupWindow(selected);
                    // A false result leaves every row as it was.
                    if (Window.ShowDialog().Value)
                    {
                        foreach (var employee in selected)
                        {
                            System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> treegroup = null;
                            if (prvViewModel.Groups != null)
                            {
                                // The group tree is flattened again for each employee in the loop.
                                treegroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                            }
                            // When no group tree is loaded, this leaves the row with an empty
                            // group list, since the join below is skipped.
                            if (employee.Groups == null)
                            {
                                employee.Groups = new System.Collections.ObjectModel.ObservableCollection<string>();
                            }
                            else
                            {
                                employee.Groups.Clear();
                            }
                            // Keeps only admin devices whose group is still among the employee's
                            // groups after the dialog.
                            var adminDevices = prvDevices.Where(n => employee.Original.AdminDeviceIDs.Any(s => s == n.ID)).Where(n => employee.Original.GroupIDs.Any(o => o == n.GroupID)).ToList();
                            // Example: if the employee is admin of devices 4 and 7, and only
                            // device 4's group is still among the employee's groups,
                            // AdminDeviceIDs becomes [4] and Admins shows only device 4's name.
                            employee.Original.AdminDeviceIDs = adminDevices.Select(d => d.ID).ToList();
                            employee.Admins = Helper.ToObservableCollection(adminDevices.Select(d => d.Name));
                            if (treegroup != null)
                            {
                                employee.Groups = Helper.ToObservableCollection(employee.Original.GroupIDs.Join(treegroup, pg => pg, lg => lg.ObjectID, (pg, lg) =>
                                {
                                    return lg.HierarchicalNameNode;
                                }));
                            }
                            // The row is unchecked, so it drops out of the next action's
                            // selection.
                            employee.IsSelected = false;
                        }
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_AddGroup, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Copies the form into the prv filter fields and asks for page 1. When the name filter is
        /// ticked it needs both a phrase and a condition, or nothing is sent.
        /// </summary>
        private void uxSearchButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Every filter is reset first so an unchecked box never carries over the value from an
            // earlier search.
            prvFullName = null;
            prvPersonalID = null;
            prvGroupId = null;
            prvSubTree = null;
            prvCategory = null;
            prvIdentificationType = null;
            prvDeviceIdentificationType = null;

            // JustAdmin is read every time, with no enabling checkbox of its own.
            prvJustAdmin = prvViewModel.JustAdmin;
            // The group filter is read only when its checkbox is ticked; otherwise prvGroupId
            // stays null.
            if (prvViewModel.IsGroupEnable)
            {
                if (prvViewModel.SelectedGroup != null)
                {
                    prvGroupId = prvViewModel.SelectedGroup.ObjectID;
                    prvSubTree = prvViewModel.IsSearchSubGroups;
                    if (prvViewModel.IsSearchSubGroups)
                    {
                        // A negative group ID is how the request asks to include sub groups; group
                        // 12 with sub groups is sent as -12.
                        prvGroupId *= -1;
                    }
                }
                else
                {
                    // Group filter on with no group picked sends 0 rather than leaving the filter
                    // out.
                    prvGroupId = 0;
                }
            }
            if (prvViewModel.IsPersonnalCodeEnable)
            {
                prvPersonalID = prvViewModel.PhrasePersonnelCode;
            }
            if (prvViewModel.IsFullNameEnable)
            {
                if (!String.IsNullOrEmpty(prvViewModel.PhraseFullName) && prvViewModel.ConditionFullName != null)
                {
                    // 1 matches anywhere in the name, 2 matches the start, 3 matches the end,
                    // using % wildcards; with phrase "ali", ID 2 sends "ali%".
                    switch (prvViewModel.ConditionFullName.ID)
                    {
                        case 1:
                            prvFullName = String.Format("%{0}%", prvViewModel.PhraseFullName);
                            break;
                        case 2:
                            prvFullName = String.Format("{0}%", prvViewModel.PhraseFullName);
                            break;
                        case 3:
                            prvFullName = String.Format("%{0}", prvViewModel.PhraseFullName);
                            break;
                        // Any other condition ID leaves prvFullName null, so no name filter is
                        // sent.
                        default:
                            break;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                    // The fields cleared and set above stay as they are, so Back and Next then
                    // page with them and with no name filter.
                    return;
                }
            }
            // If the box is ticked but no type is chosen, no identification type filter is sent.
            if (prvViewModel.IsIdentificationType && prvViewModel.SelectedIdentificationType != null)
            {
                prvIdentificationType = (IdentificationType)prvViewModel.SelectedIdentificationType.ID;
            }
            if (prvViewModel.IsIdentificationInfo && prvViewModel.SelectedIdentification != null)
            {
                // A node with a parent is a category under an identification type; a root node is
                // the identification type alone.
                if (prvViewModel.SelectedIdentification.Parentnode != null)
                {
                    // Example: choosing category 5 under type 2 sends type 2 with category 5.
                    prvDeviceIdentificationType = (DeviceIdentificationType)prvViewModel.SelectedIdentification.Parentnode.ObjectID.Value;
                    prvCategory = prvViewModel.SelectedIdentification.ObjectID;
                }
                else
                {
                    prvDeviceIdentificationType = (DeviceIdentificationType)prvViewModel.SelectedIdentification.ObjectID.Value;
                    prvCategory = null;
                }
            }

            uxBusyIndicator.Show();
            // Page is reset so Back and Next count from this search.
            prvViewModel.Page = 1;
            // Page 1 and a state of that page route the reply to the Search branch of the summary
            // handler.
            prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, prvViewModel.Page, new ObjectStateSE(prvViewModel.Page));
        }

        /// <summary>
        /// Resets only view-model state. The captured prv filter fields stay, so Back, Next and
        /// Receive all still carry filters from the last search.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.IsFullNameEnable = false;
            prvViewModel.IsGroupEnable = false;
            prvViewModel.IsPersonnalCodeEnable = false;
            prvViewModel.IsSearchSubGroups = false;
            prvViewModel.ConditionFullName = null;
            prvViewModel.ConditionPersonnalCode = null;
            prvViewModel.Page = 0;
            prvViewModel.TotalRecord = 0;
            prvViewModel.CountOfPage = 0;
            prvViewModel.PhraseFullName = "";
            prvViewModel.PhrasePersonnelCode = null;
            prvViewModel.SelectedGroup = null;
            prvViewModel.SubItems.Clear();
            prvViewModel.Text = "";
        }

        /// <summary>
        /// Asks the server to invert IsActive for every checked row, asking for confirmation first
        /// when any of them is active.
        /// </summary>
        private void uxChangeStatusButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
            if (selected.Count > 0)
            {
                MessageResult massagres;
                // Confirms only when the selection includes an active employee; turning inactive
                // ones back on needs no confirmation.
                if (selected.Any(n => n.Original.IsActive))
                {
                    massagres = ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConfirmChangeStatus, Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question);
                }
                else
                {
                    // A selection with only inactive rows skips the prompt by treating the answer
                    // as Yes.
                    massagres = MessageResult.Yes;
                }
                if (massagres == MessageResult.Yes)
                {
                    // Errors from each status request are shown together once the busy indicator
                    // hides.
                    uxBusyIndicator.OnHiding((ex) =>
                    {
                        // Each entry's Value is one failure text, and the box lists them one per
                        // line.
                        if (ex.Count > 0)
                        {
                            var Massage = string.Empty;
                            foreach (var err in ex)
                            {
                                Massage += err.Value?.ToString() + "\n";
                            }
                            ExMessageBoxWpf.ShowMessageBox(this, Massage, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                        }
                    });
                    // One request per employee; the employee view goes as user state so the reply
                    // can update that row.
                    foreach (var em in selected)
                    {
                        // Show is called once for each request sent.
                        uxBusyIndicator.Show();
                        // Sends the row's current Timestamp with the inverted flag. After success
                        // the Edit branch copies the server's new timestamp back, ready for the
                        // next change.
                        prvClientSocket.SetEmployeeStatusAsync(App.Token, em.Original.ID, em.Original.Timestamp, !em.Original.IsActive, em);
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Sends one removal per checked row after a single confirmation. Rows leave the grid only
        /// as each success reply arrives.
        /// </summary>
        private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
            if (selected.Count > 0)
            {
                // Deleting here does not remove the employee from devices, and the prompt says so
                // first.
                if (ExMessageBoxWpf.Show(Minolin.DeviceConsole.Resource.Properties.Resources.DeletedEmployeeNotDeletedFormDevice + "\n\n" + Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Minolin.DeviceConsole.Resource.Properties.Resources.Question, Presentation.Controls.MessageBoxFaButtons.YesNo, Presentation.Controls.MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    foreach (var em in selected)
                    {
                        uxBusyIndicator.Show();
                        // The Original employee is what gets removed; the view row travels as user
                        // state so the reply can take it out of SubItems.
                        prvClientSocket.RemoveEmployeeAsync(App.Token, em.Original, em);
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
            if (selected.Count > 0)
            {
                // One employee opens the full editor; several open the shared-options window,
                // after which the rows are not refreshed.
                if (selected.Count == 1)
                {
                    var employee = selected.First();
                    var Window = new PersonnelWindow(employee.Original);
                    // The editor works on Original, so the grid fields are copied back from it
                    // only when it returns true.
                    if (Window.ShowDialog() == true)
                    {
                        employee.FullName = employee.Original.FullName;
                        employee.PerssonelCode = employee.Original.Code;
                        employee.Status = employee.Original.IsActive ? Minolin.DeviceConsole.Resource.Properties.Resources.Active : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive;
                        // Every displayed column is rebuilt from Original, including the
                        // identification type name and admin device names.
                        employee.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)employee.Original.IdentificationType)?.Name;
                        if (employee.Original.AdminDeviceIDs != null && prvDevices != null)
                        {
                            employee.Admins = new System.Collections.ObjectModel.ObservableCollection<string>();
                            foreach (var id in employee.Original.AdminDeviceIDs)
                            {
                                var device = prvDevices.FirstOrDefault(D => D.ID == id);
                                if (device != null)
                                {
                                    employee.Admins.Add(device.Name);
                                }
                            }
                        }
                        employee.IdentificationNames = Helper.ToObservableCollection(employee.Original.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity()
                        {
                            NameNode = prvDeviceIdentificationTypeName.First(s => s.ID == (int)n.Key).Name,
                            ObjectID = (int)n.Key,
                            Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                            {
                                NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                                ObjectTree = s,
                            }))
                        }));
                        // Group names come from a join with the flattened tree, in the same
                        // hierarchical form as the search results.
                        var datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                        employee.Groups = Helper.ToObservableCollection(employee.Original.GroupIDs.Join(datagroup, pg => pg, lg => lg.ObjectID, (pg, lg) =>
                        {
                            return lg.HierarchicalNameNode;
                        }));
                        employee.IsSelected = false;
                    }
                }
                else
                {
                    var Window = new ChangeGeneralOptionsEmployeesWindow(selected.Select(n => n.Original).ToList());
                    Window.ShowDialog();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Adds the employee created in PersonnelWindow to the grid as a new row built from
        /// NewPersonnel, without asking the server again.
        /// </summary>
        private void uxAddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PersonnelWindow personnalwindow = new PersonnelWindow();
            if (personnalwindow.ShowDialog() == true)
            {

                EmployeeDataView employee1 = new EmployeeDataView(personnalwindow.NewPersonnel);
                employee1.PerssonelCode = personnalwindow.NewPersonnel.Code;
                // The type name is looked up with First, the same as in the search branch.
                employee1.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)personnalwindow.NewPersonnel.IdentificationType)?.Name;
                if (personnalwindow.NewPersonnel.AdminDeviceIDs != null && prvDevices != null)
                {
                    employee1.Admins = new System.Collections.ObjectModel.ObservableCollection<string>();
                    foreach (var id in personnalwindow.NewPersonnel.AdminDeviceIDs)
                    {
                        var device = prvDevices.FirstOrDefault(D => D.ID == id);
                        if (device != null)
                        {
                            employee1.Admins.Add(device.Name);
                        }
                    }
                }
                employee1.IdentificationNames = Helper.ToObservableCollection(personnalwindow.NewPersonnel.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity()
                {
                    NameNode = prvDeviceIdentificationTypeName.First(s => s.ID == (int)n.Key).Name,
                    ObjectID = (int)n.Key,
                    Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                    {
                        NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                        ObjectTree = s
                    }))
                }));
                employee1.Groups = new System.Collections.ObjectModel.ObservableCollection<string>();
                var datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                for (int index = 0; index < personnalwindow.NewPersonnel.GroupIDs.Count; index++)
                {
                    // Uses the plain group name, not the full path the search results show.
                    var group = datagroup.Where(n => n.ObjectID == personnalwindow.NewPersonnel.GroupIDs[index]).Select(n => n.NameNode).FirstOrDefault();
                    // An ID missing from the flattened tree adds a null entry, because
                    // FirstOrDefault returns null.
                    employee1.Groups.Add(group);
                }
                prvViewModel.SubItems.Add(employee1);
                // Counts the new row locally, with no server reload.
                prvViewModel.TotalRecord++;
            }
        }

        private void uxBackButten_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the filters captured by the last search, so edited but unsearched fields have
            // no effect on paging.
            prvViewModel.Page--;
            prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, prvViewModel.Page, new ObjectStateSE(prvViewModel.Page));
            uxBusyIndicator.Show();
        }

        private void uxNextButten_Click(object sender, RoutedEventArgs e)
        {
            // Page is raised before the request, so the reply fills the grid with the next page of
            // the last search.
            prvViewModel.Page++;
            prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, prvViewModel.Page, new ObjectStateSE(prvViewModel.Page));
            uxBusyIndicator.Show();
        }




        /// <summary>
        /// Drops the chosen group: it closes the popup, unselects the node and empties the box
        /// text, but leaves prvGroupId as the last search set it.
        /// </summary>
        private void Command_Clicknothing(object sender, EventArgs e)
        {
            if (prvViewModel.SelectedGroup != null)
            {
                prvViewModel.OpenPopup = false;
                prvViewModel.SelectedGroup.IsSelected = false;
                prvViewModel.SelectedGroup = null;
                prvViewModel.Text = "";
            }
        }

        /// <summary>
        /// Per-node callback from ScanningItemTree in the group handler. It copies the Group's ID
        /// and name onto the node, re-sorts siblings, and replaces the saved selection with this
        /// node when the IDs match.
        /// </summary>
        private void GroupInitialize(Object objectvalue, ItemTreeEntity item)
        {
            // The scan passes the Group object that produced this node.
            Group group = (Group)objectvalue;
            item.ObjectID = group.ID;
            item.NameNode = group.Name;
            // When the last child of a parent is reached, that parent's children are re-sorted by
            // name.
            if (item.Parentnode != null && item.Parentnode.Childnode.Last() == item)
            {
                // Example: children named B, C, A are replaced by a new collection ordered A, B,
                // C.
                item.Parentnode.Childnode = Helper.ToObservableCollection(item.Parentnode.Childnode.OrderBy(o => o.NameNode));
            }
            // Re-selects the node for the previously chosen group ID and expands every ancestor so
            // it is visible.
            if (prvViewModel.SelectedGroup != null && prvViewModel.SelectedGroup.ObjectID == group.ID)
            {
                // Matching is by ObjectID, so the node saved before the rebuild is replaced by its
                // new counterpart.
                prvViewModel.SelectedGroup = item;
                item.IsSelected = true;
                var node = item.Parentnode;
                while (node != null)
                {
                    node.IsExpended = true;
                    node = node?.Parentnode;
                }
            }
        }

        /// <summary>
        /// Runs for each tree node; builds the box text from the chosen node up to the root, so a
        /// child shows first, e.g. "Team / Branch".
        /// </summary>
        private void SelectedGroup(Object objectvalue, ItemTreeEntity item)
        {
            // IsSelected is a nullable bool, so only a node explicitly set to true counts.
            if (item.IsSelected.HasValue && item.IsSelected.Value)
            {
                // Only a selection made while the popup is open is taken, and taking it closes the
                // popup.
                if (prvViewModel.OpenPopup)
                {
                    prvViewModel.OpenPopup = false;
                    prvViewModel.SelectedGroup = item;
                    prvViewModel.Text = "";
                    do
                    {
                        if (!String.IsNullOrEmpty(prvViewModel.Text))
                        {
                            prvViewModel.Text += " / ";
                        }
                        prvViewModel.Text += item.NameNode;
                        item = item.Parentnode;
                    } while (item != null);
                }
            }
        }

        private void Refresh()
        {
            // Clears groups and selection so the first load starts with an empty filter.
            if (prvViewModel.Groups != null)
            {
                prvViewModel.Groups.Clear();
            }
            prvViewModel.Page = 0;
            prvViewModel.SelectedGroup = null;
            prvViewModel.Text = null;
            // Collects the errors gathered while loading but shows none.
            uxBusyIndicator.OnHiding((ex) =>
            {
                if (ex.Count > 0)
                {
                    var Massage = string.Empty;
                    foreach (var err in ex)
                    {
                        Massage += string.Format("{0} : {1}\n", err.Key, err.Value);
                    }
                }
            });
            // The category and device requests are sent only from the group reply, so this one
            // request is all Refresh has to start.
            prvClientSocket.GetGroupAsync(App.Token, null, null, null, true, null);
            uxBusyIndicator.Show();
        }

        private void uxReceiveAll_Click(object sender, RoutedEventArgs e)
        {
            // Back and Next afterwards also run without these filters, since the cleared fields
            // are what paging sends.
            prvFullName = null;
            prvPersonalID = null;
            prvGroupId = null;
            prvSubTree = null;
            uxBusyIndicator.Show();
            prvViewModel.Page = 1;
            // Clears only name, code and group; identification, category and admin filters from
            // the last search still apply.
            prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, prvViewModel.Page, new ObjectStateSE(prvViewModel.Page));
        }

        private void uxSendEmployeeFingerToCardButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the Original employees, not the grid rows, and nothing in the grid
            // is refreshed afterward.
            var selected = prvViewModel.SubItems.Where(n => n.IsSelected).Select(n => n.Original).ToList();
            if (selected.Count > 0)
            {
                IssuingCards sendEmFCwindow = new IssuingCards(selected);
                sendEmFCwindow.ShowDialog();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the editor for the double-clicked row and rebuilds its columns from Original when
        /// the editor returns true. This matches the single-row edit button except for how group
        /// names are built.
        /// </summary>
        private void uxEmployeesDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender is cast to DataGridRow, and its Item is the bound EmployeeDataView.
            var selected = sender as DataGridRow;
            if (selected.Item != null)
            {
                var employee = selected.Item as EmployeeDataView;

                var Window = new PersonnelWindow(employee.Original);
                if (Window.ShowDialog() == true)
                {
                    employee.FullName = employee.Original.FullName;
                    employee.PerssonelCode = employee.Original.Code;
                    employee.Status = employee.Original.IsActive ? Minolin.DeviceConsole.Resource.Properties.Resources.Active : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive;
                    employee.IdentificationType = prvIdentificationTypes.First(n => n.ID == (int)employee.Original.IdentificationType)?.Name;
                    if (employee.Original.AdminDeviceIDs != null && prvDevices != null)
                    {
                        employee.Admins = new System.Collections.ObjectModel.ObservableCollection<string>();
                        foreach (var id in employee.Original.AdminDeviceIDs)
                        {
                            var device = prvDevices.FirstOrDefault(D => D.ID == id);
                            if (device != null)
                            {
                                employee.Admins.Add(device.Name);
                            }
                        }
                    }
                    employee.IdentificationNames = Helper.ToObservableCollection(employee.Original.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity()
                    {
                        NameNode = prvDeviceIdentificationTypeName.First(s => s.ID == (int)n.Key).Name,
                        ObjectID = (int)n.Key,
                        Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                        {
                            NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                            ObjectTree = s
                        }))
                    }));
                    employee.Groups = new System.Collections.ObjectModel.ObservableCollection<string>();
                    var datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                    // Builds the path by walking up the parents, joined with "/"; a group ID
                    // missing from the tree would leave group null.
                    for (int index = 0; index < employee.Original.GroupIDs.Count; index++)
                    {
                        var group = datagroup.Where(n => n.ObjectID == employee.Original.GroupIDs[index]).FirstOrDefault();
                        var groupstring = group.NameNode;
                        group = group.Parentnode;
                        while (group != null)
                        {
                            // Example: a group C under B under A becomes A/B/C.
                            groupstring = group.NameNode + "/" + groupstring;
                            group = group.Parentnode;
                        }
                        employee.Groups.Add(groupstring);
                    }
                    employee.IsSelected = false;
                }

            }
        }

        /// <summary>
        /// Custom sorts for three list columns. Other columns fall through to the grid's own
        /// sorting, because e.Handled stays false for them.
        /// </summary>
        private void uxPersonnelDataGrid_Sort(object sender, DataGridSortingEventArgs e)
        {
            if (e.Column.SortMemberPath == "GroupNames")
            {
                // Sorting is done by hand for these columns: each click toggles between ascending
                // and descending, starting ascending.
                e.Column.SortDirection = e.Column.SortDirection == null ? System.ComponentModel.ListSortDirection.Ascending : e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
                // The new direction is captured because the queued work and the later reset run
                // after this event returns.
                var dis = e.Column.SortDirection;
                // Reordering is queued to run after the grid's sorting event is done.
                Dispatcher.BeginInvoke((new Action(() =>
                {
                    if (dis == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        // Works on a snapshot, so the current collection stays intact until it is
                        // replaced.
                        var Personnel = prvViewModel.SubItems.ToList();
                        // Rows with more than one group form a separate block, placed after
                        // single-group rows when ascending and before them when descending.
                        var desElements = Personnel.Where(n => n.Groups.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.Groups.Count <= 1).ToList();
                        // Example, ascending: two single-group rows in groups B and A plus one
                        // multi-group row give A, then B, then the multi-group row.
                        desElements.Sort((n, s) => n.GroupNames.CompareTo(s.GroupNames));
                        ascElements.Sort((n, s) => n.GroupNames.CompareTo(s.GroupNames));
                        // A new collection replaces SubItems; the grid picks it up through the
                        // SubItems binding.
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        prvViewModel.SubItems.AddRange(ascElements);
                        prvViewModel.SubItems.AddRange(desElements);

                    }
                    else
                    {
                        var Personnel = prvViewModel.SubItems.ToList();
                        var desElements = Personnel.Where(n => n.Groups.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.Groups.Count <= 1).ToList();
                        // Multiplying by -1 reverses each comparison for the descending pass.
                        desElements.Sort((n, s) => n.GroupNames.CompareTo(s.GroupNames) * -1);
                        ascElements.Sort((n, s) => n.GroupNames.CompareTo(s.GroupNames) * -1);
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        // Descending puts the multi-value block first, mirroring the ascending
                        // layout.
                        prvViewModel.SubItems.AddRange(desElements);
                        prvViewModel.SubItems.AddRange(ascElements);
                    }
                    // The direction arrow is set again after the rebuild, which would otherwise
                    // clear it.
                    Dispatcher.BeginInvoke((new Action(() =>
                    {
                        e.Column.SortDirection = dis;
                    })));
                })));
                // Marked handled so the grid's own sort does not reorder the rows again.
                e.Handled = true;
            }
            else if (e.Column.SortMemberPath == "AdminNames")
            {
                // Same toggle and two-block scheme as the group column, split on the number of
                // admin device names.
                e.Column.SortDirection = e.Column.SortDirection == null ? System.ComponentModel.ListSortDirection.Ascending : e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
                var dis = e.Column.SortDirection;
                Dispatcher.BeginInvoke((new Action(() =>
                {
                    if (dis == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        var Personnel = prvViewModel.SubItems.ToList();
                        var desElements = Personnel.Where(n => n.Admins.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.Admins.Count <= 1).ToList();
                        desElements.Sort((n, s) => n.AdminNames.CompareTo(s.AdminNames));
                        ascElements.Sort((n, s) => n.AdminNames.CompareTo(s.AdminNames));
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        prvViewModel.SubItems.AddRange(ascElements);
                        prvViewModel.SubItems.AddRange(desElements);

                    }
                    else
                    {
                        var Personnel = prvViewModel.SubItems.ToList();
                        var desElements = Personnel.Where(n => n.Admins.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.Admins.Count <= 1).ToList();
                        desElements.Sort((n, s) => n.AdminNames.CompareTo(s.AdminNames) * -1);
                        ascElements.Sort((n, s) => n.AdminNames.CompareTo(s.AdminNames) * -1);
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        prvViewModel.SubItems.AddRange(desElements);
                        prvViewModel.SubItems.AddRange(ascElements);
                    }
                    Dispatcher.BeginInvoke((new Action(() =>
                    {
                        e.Column.SortDirection = dis;
                    })));
                })));
                e.Handled = true;
            }
            else if (e.Column.SortMemberPath == "IdentificationName")
            {
                // Same toggle as the other columns; rows are split on how many identification
                // types they have.
                e.Column.SortDirection = e.Column.SortDirection == null ? System.ComponentModel.ListSortDirection.Ascending : e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
                var dis = e.Column.SortDirection;
                Dispatcher.BeginInvoke((new Action(() =>
                {
                    if (dis == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        var Personnel = prvViewModel.SubItems.ToList();
                        var desElements = Personnel.Where(n => n.IdentificationNames.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.IdentificationNames.Count <= 1).ToList();
                        desElements.Sort((n, s) =>
                        {
                            // Multi-identification rows are compared by their lowest
                            // identification type ID first, then by child count, then by category
                            // IDs in order.
                            var t_n = n.IdentificationNames?.OrderBy(K => K.ObjectID);
                            var enumeratorn = t_n?.GetEnumerator();
                            var t_s = s.IdentificationNames?.OrderBy(K => K.ObjectID);
                            var enumerators = t_s?.GetEnumerator();
                            // Every row in this block has at least two identification nodes, so
                            // both first moves succeed and Current is each row's lowest type.
                            var boolenumeratorn = enumeratorn.MoveNext();
                            var boolenumerators = enumerators.MoveNext();
                            // Example: lowest types 1 and 2 return 1, which places the row with
                            // type 1 after the other, so in this pass larger lowest types come
                            // first.
                            if (enumeratorn.Current.ObjectID < enumerators.Current.ObjectID)
                            {
                                return 1;
                            }
                            if (enumeratorn.Current.ObjectID > enumerators.Current.ObjectID)
                            {
                                return -1;
                            }
                            else
                            {
                                // Only the children of the lowest type are compared; other types
                                // on the row do not affect the order.
                                if (enumeratorn.Current.Childnode.Count == enumerators.Current.Childnode.Count)
                                {
                                    var sn = enumeratorn.Current.Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                    var ss = enumerators.Current.Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                    // Both child lists have the same count here, so moving sn once
                                    // for each ss step keeps them aligned.
                                    while (ss.MoveNext())
                                    {
                                        sn.MoveNext();
                                        if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID < (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                        {
                                            return 1;
                                        }
                                        else if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID > (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                        {
                                            return -1;
                                        }
                                    }
                                    return 0;

                                }
                                else
                                {
                                    // The row with fewer categories under its lowest type returns
                                    // 1 and goes after the other.
                                    if (enumeratorn.Current.Childnode.Count < enumerators.Current.Childnode.Count)
                                    {
                                        return 1;
                                    }
                                    else
                                    {
                                        return -1;
                                    }
                                }
                            }
                        });

                        ascElements.Sort(
                            (n, s) =>
                            {
                                // Single-identification rows compare by their only type ID, then
                                // by child count, then by category IDs in order; rows with none
                                // sort together at one end.
                                var first_n_id_n = n.IdentificationNames?.FirstOrDefault()?.ObjectID;
                                var first_n_id_s = s.IdentificationNames?.FirstOrDefault()?.ObjectID;
                                if (first_n_id_n != null && first_n_id_s != null)
                                {
                                    if (first_n_id_n.Value == first_n_id_s.Value)
                                    {
                                        // Same child comparison as in the block above, applied to
                                        // each row's only type.
                                        if (n.IdentificationNames.First().Childnode.Count == s.IdentificationNames.First().Childnode.Count)
                                        {
                                            var sn = n.IdentificationNames.First().Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                            var ss = s.IdentificationNames.First().Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                            while (ss.MoveNext())
                                            {
                                                sn.MoveNext();
                                                if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID < (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                                {
                                                    return 1;
                                                }
                                                else if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID > (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                                {
                                                    return -1;
                                                }
                                            }
                                            return 0;
                                        }
                                        else
                                        {
                                            if (n.IdentificationNames.First().Childnode.Count < s.IdentificationNames.First().Childnode.Count)
                                            {
                                                return 1;
                                            }
                                            else
                                            {
                                                return -1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Here the smaller type ID returns -1 and comes first:
                                        // with types 1 and 3, the row with type 1 comes before the
                                        // row with type 3.
                                        if (first_n_id_n.Value < first_n_id_s.Value)
                                        {
                                            return -1;
                                        }
                                        else
                                        {
                                            return 1;
                                        }
                                    }
                                }
                                else if (first_n_id_n != null)
                                {
                                    // A row with an identification compared with one without
                                    // returns 1, so rows with no identification come first in this
                                    // pass.
                                    return 1;
                                }
                                else
                                {
                                    return -1;
                                }
                            });
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        prvViewModel.SubItems.AddRange(ascElements);
                        prvViewModel.SubItems.AddRange(desElements);

                    }
                    else
                    {
                        // The descending pass repeats both comparers with every sign reversed and
                        // the blocks swapped.
                        var Personnel = prvViewModel.SubItems.ToList();
                        var desElements = Personnel.Where(n => n.IdentificationNames.Count > 1).ToList();
                        var ascElements = Personnel.Where(n => n.IdentificationNames.Count <= 1).ToList();
                        desElements.Sort((n, s) =>
                        {

                            var t_n = n.IdentificationNames?.OrderBy(K => K.ObjectID);
                            var enumerator_n = t_n?.GetEnumerator();
                            var t_s = s.IdentificationNames?.OrderBy(K => K.ObjectID);
                            var enumerator_s = t_s?.GetEnumerator();
                            var boolenumeratorn = enumerator_n.MoveNext();
                            var boolenumerators = enumerator_s.MoveNext();
                            // Reversed sign: a smaller lowest type now returns -1 and comes first.
                            if (enumerator_n.Current.ObjectID < enumerator_s.Current.ObjectID)
                            {
                                return -1;
                            }
                            if (enumerator_n.Current.ObjectID > enumerator_s.Current.ObjectID)
                            {
                                return 1;
                            }
                            else
                            {
                                if (enumerator_n.Current.Childnode.Count == enumerator_s.Current.Childnode.Count)
                                {
                                    var sn = enumerator_n.Current.Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                    var ss = enumerator_s.Current.Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                    while (ss.MoveNext())
                                    {
                                        sn.MoveNext();
                                        if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID < (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                        {
                                            return -1;
                                        }
                                        else if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID > (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                        {
                                            return 1;
                                        }
                                    }
                                    return 0;
                                }
                                else
                                {
                                    if (enumerator_n.Current.Childnode.Count < enumerator_s.Current.Childnode.Count)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        return 1;
                                    }
                                }
                            }
                        });
                        ascElements.Sort(
                            (n, s) =>
                            {
                                var first_n_id_n = n.IdentificationNames?.FirstOrDefault()?.ObjectID;
                                var first_n_id_s = s.IdentificationNames?.FirstOrDefault()?.ObjectID;
                                // HasValue checks the same thing as the != null tests in the
                                // ascending pass.
                                if (first_n_id_n.HasValue && first_n_id_s.HasValue)
                                {
                                    if (first_n_id_n.Value == first_n_id_s.Value)
                                    {
                                        if (n.IdentificationNames.First().Childnode.Count == s.IdentificationNames.First().Childnode.Count)
                                        {
                                            var sn = n.IdentificationNames.First().Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                            var ss = s.IdentificationNames.First().Childnode.OrderBy(K => (K.ObjectTree as IdentificationInfo).CategoryID).GetEnumerator();
                                            while (ss.MoveNext())
                                            {
                                                sn.MoveNext();
                                                if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID < (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                                {
                                                    return -1;
                                                }
                                                else if ((sn.Current.ObjectTree as IdentificationInfo).CategoryID > (ss.Current.ObjectTree as IdentificationInfo).CategoryID)
                                                {
                                                    return 1;
                                                }
                                            }
                                            return 0;
                                        }
                                        else
                                        {
                                            if (n.IdentificationNames.First().Childnode.Count < s.IdentificationNames.First().Childnode.Count)
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                return 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Larger type IDs come first here, the reverse of the
                                        // ascending pass.
                                        if (first_n_id_n.Value < first_n_id_s.Value)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return -1;
                                        }
                                    }
                                }
                                else if (first_n_id_n.HasValue)
                                {
                                    // Rows with an identification now come before rows without.
                                    return -1;
                                }
                                else
                                {
                                    return 1;
                                }
                            });
                        prvViewModel.SubItems = new ObservableCollection<EmployeeDataView>();
                        prvViewModel.SubItems.AddRange(desElements);
                        prvViewModel.SubItems.AddRange(ascElements);
                    }
                    Dispatcher.BeginInvoke((new Action(() =>
                    {
                        e.Column.SortDirection = dis;
                    })));


                })));
                e.Handled = true;
            }
        }


        private void uxExportEmployeeToExcelButton_Click(object sender, RoutedEventArgs e)
        {
            // Yes exports only checked rows, No re-runs the current search across all pages, and
            // Cancel does nothing.
            var ressult = ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Q_JustSelectedEmployee, Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNoCancel, MessageBoxFaIcon.Question, App.FlowDirection);
            // Both Yes and No first ask for a target file; cancelling that dialog also does
            // nothing.
            if (ressult != MessageResult.Cancel)
            {
                Microsoft.Win32.SaveFileDialog osd = new Microsoft.Win32.SaveFileDialog();
                // Only .xlsx is offered, matching the ExcelPackage workbook that WriteExcleFile
                // saves.
                osd.Filter = "Excel File|*.xlsx";
                if (osd.ShowDialog() == true)
                {

                    if (ressult == MessageResult.Yes)
                    {
                        // Progress is set to 0 here, and the writer sets it back to null when it
                        // finishes or fails.
                        uxBusyIndicator.Progress = 0;
                        uxBusyIndicator.Show();
                        // Only checked rows are queued, using each row's Original employee.
                        foreach (var item in prvViewModel.SubItems.Where(n => n.IsSelected))
                        {
                            prvQueue.Enqueue(item.Original);
                        }
                        // Selected rows are all queued before the writer starts, so fetching is
                        // already complete for this path.
                        prvIsFetchingFailed = false;
                        prvIsFetchingFinished = true;
                        ThreadPool.QueueUserWorkItem((n) =>
                        {
                            // The progress total is the queue length when the writer starts. If
                            // nothing is queued, the loop ends at once and a file with only the
                            // header row is saved.
                            WriteExcleFile(osd.FileName, prvQueue.Count);
                        });
                    }
                    else if (ressult == MessageResult.No)
                    {
                        // The No path copies the form the way the search button does, except that
                        // the identification and category filters are not read and keep what the
                        // last search captured.
                        prvFullName = null;
                        prvPersonalID = null;
                        prvGroupId = null;
                        prvSubTree = null;

                        prvJustAdmin = prvViewModel.JustAdmin;
                        if (prvViewModel.IsGroupEnable)
                        {
                            if (prvViewModel.SelectedGroup != null)
                            {
                                prvGroupId = prvViewModel.SelectedGroup.ObjectID;
                                prvSubTree = prvViewModel.IsSearchSubGroups;
                                if (prvViewModel.IsSearchSubGroups)
                                {
                                    // Same sign rule as the search: a negative ID also takes in
                                    // sub groups.
                                    prvGroupId *= -1;
                                }
                            }
                            else
                            {
                                prvGroupId = 0;
                            }
                        }
                        if (prvViewModel.IsPersonnalCodeEnable)
                        {
                            prvPersonalID = prvViewModel.PhrasePersonnelCode;
                        }
                        if (prvViewModel.IsFullNameEnable)
                        {
                            if (!String.IsNullOrEmpty(prvViewModel.PhraseFullName) && prvViewModel.ConditionFullName != null)
                            {
                                switch (prvViewModel.ConditionFullName.ID)
                                {
                                    case 1:
                                        prvFullName = String.Format("%{0}%", prvViewModel.PhraseFullName);
                                        break;
                                    case 2:
                                        prvFullName = String.Format("{0}%", prvViewModel.PhraseFullName);
                                        break;
                                    case 3:
                                        prvFullName = String.Format("%{0}", prvViewModel.PhraseFullName);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                                // Returns before the busy indicator is shown or any request is
                                // sent.
                                return;
                            }
                        }
                        uxBusyIndicator.Show();
                        // Must be cleared before the first request so the writer does not stop
                        // after the first page.
                        prvIsFetchingFailed = false;
                        prvIsFetchingFinished = false;
                        // State object carries page 1 and the target file name back to the Export
                        // branch of the summary handler.
                        prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, prvPersonalID, prvGroupId, prvFullName, prvIdentificationType, prvDeviceIdentificationType, prvCategory, prvJustAdmin, 1, new ObjectStateSE(1, osd.FileName));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one worksheet from employees taken off prvQueue and saves it to Name; totalRecord
        /// only drives the progress percentage.
        /// </summary>
        public void WriteExcleFile(String Name, int totalRecord)
        {
            try
            {
                // The package lives only for this call; SaveAs writes it once the loop ends.
                using (var p = new ExcelPackage())
                {
                    var ws = p.Workbook.Worksheets.Add("Employee");
                    Employee Emp = null;
                    // Column serves the header loop here and is reset to 1 for each data row.
                    var Column = 1;
                    // The device identification names are built once per export and used for
                    // column 7.
                    var ressorce = ResourceUtility.CreateNameIDPair(typeof(Minolin.DeviceConsole.Resource.Properties.Resources), "DeviceIdentificationType", ExtractType.Sequential);
                    // Column order here must match the case numbers in the row switch below.
                    foreach (var title in new List<String>() { "Code", "Full Name", "Active", "Admin Devices", "Groups", "Identification Type", "Database Identification Exist" })
                    {
                        // Row 1 holds the headers, in bold white text on a dark blue fill.
                        ws.Cells[1, Column].Value = title;
                        ws.Cells[1, Column].Style.Font.Bold = true;
                        ws.Cells[1, Column].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        ws.Cells[1, Column].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.DarkBlue);
                        ws.Cells[1, Column].Style.Font.Color.SetColor(System.Drawing.Color.White);
                        // Widths are picked by header position: Code 20, Full Name 30, Active 15,
                        // Admin Devices 20, Groups 60 and the last two 30 each.
                        ws.Column(Column).Width = new List<int>() { 20, 30, 15, 20, 60, 30, 30 }[Column - 1];
                        Column++;
                    }
                    // Employee rows start on row 2, under the headers.
                    var Row = 2;
                    System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> datagroup = null;
                    // The group tree is flattened once, when the writer starts, and used for every
                    // row's group names.
                    if (prvViewModel.Groups != null)
                    {
                        datagroup = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);
                    }
                    // Runs on a pool thread while the UI thread keeps filling prvQueue page by
                    // page; the loop ends only once fetching is flagged finished and the queue is
                    // drained, so an export that never sets prvIsFetchingFinished never returns.
                    while (!prvIsFetchingFinished || !prvQueue.IsEmpty)
                    {
                        // When the queue is empty this skips to the wait check, and the loop goes
                        // on until fetching is flagged finished.
                        if (prvQueue.TryDequeue(out Emp))
                        {
                            // Progress share per written row; with totalRecord 400 each row adds
                            // 0.25, so after 200 rows the bar reads 50.
                            float percent = 100f / totalRecord;
                            Column = 1;
                            foreach (var title in new List<String>() { "Code", "Full Name", "Active", "Admin Devices", "Groups", "Identification Type", "Database Identification Exist" })
                            {
                                string set = string.Empty;
                                // The title text is not read; the cell content is chosen by column
                                // position.
                                switch (Column)
                                {
                                    case 1:
                                        set = Emp.Code.ToString();
                                        break;
                                    case 2:
                                        if (String.IsNullOrEmpty(Emp.FullName))
                                        {
                                            set = "";
                                        }
                                        else
                                        {
                                            set = Emp.FullName;
                                        }
                                        break;
                                    case 3:
                                        // Fills the Active column from Inclusive, not from
                                        // IsActive as the grid does.
                                        set = Emp.Inclusive ? Minolin.DeviceConsole.Resource.Properties.Resources.Active : Minolin.DeviceConsole.Resource.Properties.Resources.Inactive;
                                        break;
                                    case 4:
                                        // Names are joined with commas and no space: admin devices
                                        // Gate and Lobby give Gate,Lobby. IDs not in prvDevices
                                        // are left out.
                                        bool ystfirst = false;
                                        foreach (var id in Emp.AdminDeviceIDs)
                                        {
                                            var device = prvDevices.FirstOrDefault(D => D.ID == id);
                                            if (device != null)
                                            {
                                                if (ystfirst)
                                                {
                                                    set = set + "," + device.Name;
                                                }
                                                else
                                                {
                                                    set = device.Name;
                                                    ystfirst = true;
                                                }
                                            }
                                        }
                                        break;
                                    case 5:
                                        if (datagroup != null)
                                        {
                                            // Join keeps GroupIDs order and drops IDs not present
                                            // in the flattened group tree.
                                            var groupsss = Emp.GroupIDs.Join(datagroup, (pg) => pg, (lg) => lg.ObjectID, (pg, lg) => lg.HierarchicalNameNode).ToList();
                                            var ystf = false;
                                            foreach (var Group in groupsss)
                                            {
                                                if (ystf)
                                                {
                                                    set = set + "," + Group;
                                                }
                                                else
                                                {
                                                    set = Group;
                                                    ystf = true;
                                                }
                                            }
                                        }
                                        break;
                                    case 6:
                                        // Column 6 takes the employee identification type name
                                        // from prvIdentificationTypes.
                                        set = prvIdentificationTypes.First(n => n.ID == (int)Emp.IdentificationType).Name;
                                        break;
                                    case 7:
                                        var yst = false;
                                        // Column 7 lists each type with each of its categories: a
                                        // type named T with categories C1 and C2 gives T C1,T C2.
                                        var info = Emp.IdentificationInfos.GroupBy(n => n.IdentificationTypeID).Select(n => new ItemTreeEntity
                                        {
                                            NameNode = ressorce.First(s => s.ID == (int)n.Key).Name,
                                            Childnode = Helper.ToObservableCollection(n.Select(s => new ItemTreeEntity()
                                            {
                                                NameNode = prvDeviceCategory?.FirstOrDefault(dc => dc.CategotyID == s.CategoryID)?.Description,
                                            }))
                                        }).ToList();
                                        foreach (var item in info)
                                        {
                                            foreach (var item2 in item.Childnode)
                                            {
                                                if (yst)
                                                {
                                                    set = set + "," + item.NameNode + " " + item2.NameNode;
                                                }
                                                else
                                                {
                                                    set = item.NameNode + " " + item2.NameNode;
                                                    yst = true;
                                                }
                                            }
                                        }
                                        break;

                                    // Column only runs from 1 to 7 here, one per title, so this
                                    // branch is not reached.
                                    default:
                                        set = "Empity";
                                        break;
                                }
                                // Every cell is written as text, including the code.
                                ws.Cells[Row, Column].Value = set;
                                Column++;
                            }
                            Row++;
                            // Row starts at 2 under the header, so Row - 2 is the number of
                            // employees already written.
                            var progress = (byte)((Row - 2) * percent);
                            // Cells are written off the UI thread, so the busy indicator is only
                            // touched through the Dispatcher.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                uxBusyIndicator.Progress = progress;
                            }));
                        }
                        // Waits 100 ms only when more pages are still expected, instead of
                        // spinning on an empty queue.
                        if (!prvIsFetchingFinished && prvQueue.IsEmpty)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    // After a failed page the writer returns without saving, so this call creates
                    // no file at the chosen path.
                    if (prvIsFetchingFailed)
                    {
                        return;
                    }
                    // Any failure in building or saving the workbook, including a locked target
                    // file, goes to the catch below before the success message is queued.
                    p.SaveAs(new System.IO.FileInfo(Name));
                    // The success UI updates are queued to the UI thread, since this method runs
                    // on a pool thread.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        uxBusyIndicator.Hide();
                        uxBusyIndicator.Progress = null;
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_Succeed);
                    }));
                }
            }
            catch (Exception ss)
            {
                // Failures are logged under the method name before the UI is told.
                Program.Logger.AddLog("WriteExcleFile", ss);
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    uxBusyIndicator.Hide();
                    uxBusyIndicator.Progress = null;
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_Failed, Minolin.DeviceConsole.Resource.Properties.Resources.Error, Presentation.Controls.MessageBoxFaButtons.OK);
                }));
            }
        }

        /// <summary>
        /// Changes the code of exactly one checked row; no selection or several selected rows show
        /// a warning instead.
        /// </summary>
        private void uxEditCodeButton_Click(object sender, RoutedEventArgs e)
        {
            var selected = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
            if (selected.Count > 0)
            {
                if (selected.Count == 1)
                {
                    var employee = selected.First();
                    // A code change updates only the code column in the grid.
                    var Window = new ChangeEmployeeCodeWindow(employee.Original);
                    if (Window.ShowDialog() == true)
                    {
                        // Only the code column is copied back from Original.
                        employee.PerssonelCode = employee.Original.Code;
                        employee.IsSelected = false;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectJustOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Fills the grid from a list of codes, sending one request per code; the CodeSearch branch
        /// handles the replies.
        /// </summary>
        private void uxMoreCodeButton_Click(object sender, RoutedEventArgs e)
        {
            // Each entered code sends its own request, and replies arrive in any order.
            var window = new InputExtraEmployeeCodeWindow();//وارد کرد کد
            if (window.ShowDialog() == true)
            {
                // Cleared before any request is sent, because the CodeSearch branch only adds
                // rows.
                prvViewModel.SubItems.Clear();
                // The code count goes along with each request, though the code search branch
                // counts the grid rows instead.
                var totalrerord = window.Codes.Count();
                foreach (var item in window.Codes)
                {
                    // JustAdmin is sent as false and all other filters are left out, so only the
                    // code is matched.
                    prvClientSocket.GetSummaryEmployeesAsync(App.Token, null, item, null, null, null, null, null, false, 1, new ObjectStateSE(StateSE.CodeSearch, totalrerord));
                }
            }
        }
    }
}
