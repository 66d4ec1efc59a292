/*
 * Drives a traffic log screen. It loads devices, groups and device types from a service client in
 * a fixed chain, searches and pages traffic records into a grid, deletes selected rows or a whole
 * search, asks a device to download its traffic, and exports rows to a text or .xlsx file. Every
 * service request is an Async call whose reply arrives in a completion handler wired in the
 * constructor. Several handlers start the next request themselves, so the order of work lives in
 * the handlers rather than in one method. The criteria of the last search are kept in the
 * prvSearch fields, so paging, delete-all and export-all reuse them. Export runs a writer on a
 * thread pool thread. The writer drains a shared concurrent queue of record batches until a shared
 * finished flag is set, while the UI thread keeps enqueuing pages fetched in the background.
 */
using Solmevel;
using Microsoft.Win32;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using Minolin.Presentation.Markup;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for TrafficList.xaml
    /// </summary>
    public partial class TrafficList : UserControl
    {
        #region Fields

        /// <summary>
        /// One client is shared by every request on this screen. Its completion handlers are
        /// subscribed once in the constructor; subscribing again would make each handler run twice
        /// per reply, because C# events call every subscriber.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds the grid rows, paging state, device list, group tree and the search form values.
        /// It becomes the DataContext only in Loaded, so bindings see nothing before the control is
        /// loaded.
        /// </summary>
        TrafficViewModel prvViewModel;
        /// <summary>
        /// Created in Loaded, so it stays null until then. It shows the face shot of whichever grid
        /// row is selected.
        /// </summary>
        TrafficPictuerWindow prvTrafficPictuer;
        /// <summary>
        /// Raised when a row selection pushes an image to the picture window, and cleared once
        /// focus has been handed back. Only activations caused by a selection pull focus back to
        /// this screen; activating the picture window by hand leaves it in front.
        /// </summary>
        bool prvIsLostActivate = false;
        /// <summary>
        /// Filled in Loaded by splitting the TrafficTypes resource. The grid uses the numeric
        /// traffic type as an index into it, so a type value beyond its length would throw
        /// IndexOutOfRangeException while rows are built.
        /// </summary>
        string[] prvTrafficTypes;
        Solmevel.Localization.ShamsiDateFormatter prvShamsiDateFormatter = new Solmevel.Localization.ShamsiDateFormatter();
        /// <summary>
        /// This is the hand-off between the UI thread and the export writer. The UI thread enqueues
        /// one list per page, first the grid rows and then pages from the background fetch.
        /// WriteFile or WriteExcleFile dequeues them in the same order. ConcurrentQueue keeps
        /// enqueue and dequeue from different threads consistent without extra locking here.
        /// </summary>
        ConcurrentQueue<List<TrafficDateView>> prvQueue = new ConcurrentQueue<List<TrafficDateView>>();
        /// <summary>
        /// Tells the export writer that no more pages will arrive. The fetch handler sets it on an
        /// empty page, the writer sets it itself in single-page mode, and each export button sets
        /// it back to false before starting a writer.
        /// </summary>
        bool prvIsFetchingFinished = false;

        /// <summary>
        /// The device type list is loaded last in the startup chain. The grid uses it to turn a
        /// device's TypeID into a type description. It stays null until that reply succeeds, and
        /// Reset replaces it with a fresh list.
        /// </summary>
        List<DeviceType> prvDeviceTypes;

        /// <summary>
        /// The prvSearch fields hold the criteria of the last Search click. Next, Back, Delete All
        /// and Export All read them rather than the live form, so editing the form without
        /// searching again does not change what those buttons act on. This one and the three that
        /// follow are cleared at the start of the click, before validation, so a rejected search
        /// leaves them empty.
        /// </summary>
        int? prvSearchDeviceID;
        /// <summary>
        /// Assigned only after validation passes, so a rejected search keeps the previous personnel
        /// code.
        /// </summary>
        long? prvSearchPersonnelCode;
        DateTime? prvSearchStartDate;
        /// <summary>
        /// Kept exactly as picked. Each request adds one day at the call site, and this field
        /// itself is never shifted.
        /// </summary>
        DateTime? prvSearchEndDate;
        /// <summary>
        /// Null when no validity type is selected in the form, which sends no validity filter.
        /// </summary>
        bool? prvSearchIsValid;
        /// <summary>
        /// Also assigned only after validation passes. Receive All passes its own true value and
        /// leaves this field unchanged.
        /// </summary>
        bool prvOnlyNonTransferredTraffic;
        #endregion

        #region ctor
        /// <summary>
        /// Sets defaults on the view model, applies saved user settings, creates the service client
        /// and wires every completion handler. No request is sent until Loaded.
        /// </summary>
        public TrafficList()
        {
            InitializeComponent();
           

            // The default date range runs from the first day of the current Shamsi month to now.
            prvViewModel = new TrafficViewModel() { IsDateEnabled = true, StartDate = new Solmevel.Localization.ShamsiDate(1, Solmevel.Localization.ShamsiDate.Today.Month, Solmevel.Localization.ShamsiDate.Today.Year).ToDateTime(), EndDate = DateTime.Now };
            // Subscribed before LoadObject, so any change notifications raised while settings are
            // applied also reach the handler. The handler only reacts to SelectedTraffic.
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            prvViewModel.LoadObject(UserSetting.Instance);
            // Network work waits for Loaded, when the busy indicator and the hosting window exist.
            Loaded += TrafficList_Loaded;

            // One client serves the whole screen. All completion handlers below are wired to it
            // once here.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);

            // Each handler checks Error first, which means the call itself failed and is shown as
            // a connection error. It then checks the service code in Result or ReturnedValue, and
            // hides the busy indicator on any failure.
            prvClientSocket.GetTrafficLogsCompleted += prvClientSocket_GetTrafficLogsCompleted;
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.RemoveTrafficLogsCompleted += prvClientSocket_RemoveTrafficLogsCompleted;
            prvClientSocket.GetGroupCompleted += PrvClientSocket_GetGroupCompleted;
            prvClientSocket.GetDeviceTypeCompleted += PrvClientSocket_GetDeviceTypeCompleted;
            prvClientSocket.DownloadTrafficsCompleted += PrvClientSocket_DownloadTrafficsCompleted;
        }

        /// <summary>
        /// This is the last step of the load chain (devices, then groups, then device types). The
        /// busy indicator is only hidden here on success, since earlier steps re-show it.
        /// </summary>
        private void PrvClientSocket_GetDeviceTypeCompleted(object sender, ClientSocketClass.GetDeviceTypeCompletedEventArgs e)
        {
            // This step follows a successful group load. Any failure here ends the chain with
            // device types still at their previous value.
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Succeed)
                {
                    // The list is replaced wholesale on every reload, for example after Reset.
                    prvDeviceTypes = e.DeviceTypes;
                    uxBusyIndicator.Hide();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error,
                      MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                      MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// This rebuilds the group tree and restores the previous selection by ObjectID, expanding
        /// its ancestors so it is visible. When finished, it requests device types.
        /// </summary>
        private void PrvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Succeed)
                {
                    // The old selection is kept because assigning Groups builds new tree nodes.
                    // The saved node is used only for its ObjectID, which finds its replacement
                    // during the scan below.
                    var prevSelectedGroup = prvViewModel.SelectedGroup;
                    prvViewModel.Groups = ItemTreeEntity.ConvertToItemTree<Minolin.DeviceConsole.ClientSocket.Group>(null, e.Groups, "SubGroups");
                    prvViewModel.SelectedGroup = prevSelectedGroup;
                    // The callback receives each source Group and its tree node. It copies the ID
                    // and name onto the node, sorts the siblings, and selects again the node whose
                    // ObjectID matches the saved selection.
                    ItemTreeEntity.ScanningItemTree(prvViewModel.Groups, (s, p) =>
                    {
                        var itm = (ClientSocket.Group)s;
                        p.ObjectID = itm.ID;
                        p.NameNode = itm.Name;
                        if (p.Parentnode != null)
                        {
                            // Children are sorted by name once the last child has been visited, so
                            // each parent is sorted one time.
                            if (p.Parentnode.Childnode.Last() == p)
                            {
                                p.Parentnode.Childnode = p.Parentnode.Childnode.OrderBy(o => o.NameNode).ToObservableCollection();
                            }
                        }
                        if (prvViewModel.SelectedGroup != null)
                        {
                            if (prvViewModel.SelectedGroup.ObjectID == itm.ID)
                            {
                                // The new node replaces the saved one. Later nodes in the scan are
                                // then compared with this node's ObjectID, which holds the same
                                // ID, so the match stays stable.
                                prvViewModel.SelectedGroup = p;
                                p.IsSelected = true;
                                var temp = p.Parentnode;
                                while (temp != null)
                                {
                                    temp.IsExpended = true;
                                    temp = temp?.Parentnode;
                                }
                            }
                        }
                    });
                    // Device types are requested only after groups succeed. A failed group reply
                    // stops here and device types are not asked for.
                    prvClientSocket.GetDeviceTypeAsync(App.Token, null, null);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Resource.Properties.Resources.Error,
                      MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                      MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// The UserState tuple tells the two delete modes apart. When Item1 is true, the whole
        /// search was deleted, so the grid is cleared. Otherwise one selected row was removed, and
        /// the next selected row is deleted in turn. This makes multi-row deletes sequential, one
        /// request at a time.
        /// </summary>
        private void prvClientSocket_RemoveTrafficLogsCompleted(object sender, ClientSocketClass.RemoveTrafficLogsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // The cast relies on every RemoveTrafficLogsAsync call passing a Tuple<bool,
                    // TrafficDateView> as its state. Both delete buttons and the follow-up call
                    // below do so.
                    var state = ((Tuple<bool, TrafficDateView>)e.UserState);
                    if (state.Item1)
                    {
                        // Only the visible rows are cleared. TotalRecord and Page keep their
                        // values until the next search.
                        prvViewModel.SubItems.Clear();
                        uxBusyIndicator.Hide();
                    }
                    else
                    {
                        // The deleted row must be removed first so that FirstOrDefault finds the
                        // next selected row. If it stayed, the same row would be picked and sent
                        // again on every reply.
                        prvViewModel.SubItems.Remove(state.Item2);
                        var item = prvViewModel.SubItems.FirstOrDefault(n => n.IsSelected);
                        if (item != null)
                        {
                            // The row is matched by its device, personnel code, validity and exact
                            // timestamp, passed as both start and end of the range. The state
                            // again marks a single-row delete.
                            prvClientSocket.RemoveTrafficLogsAsync(App.Token, item.DeviceID, item.PersonnelCode, item.Date, item.Date, item.IsValid, Tuple.Create<bool, TrafficDateView>(false, item));
                        }
                        else
                        {
                            uxBusyIndicator.Hide();
                        }
                    }
                }
                else
                {
                    // A failure stops the sequence. Rows deleted so far are already gone from the
                    // grid, and the remaining selected rows stay in it.
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                                                         MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                                              MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                uxBusyIndicator.Hide();
            }

        }
        #endregion

        #region Method

        private void TrafficList_Loaded(object sender, RoutedEventArgs e)
        {
            // The picture window is created here rather than in the constructor. Its Activated
            // event is used to hand focus back to the window hosting this control.
            prvTrafficPictuer = new TrafficPictuerWindow();
            prvTrafficPictuer.Activated += prvTrafficPicture_Activated;
            // Bindings see the view model only from this point, just before the first device
            // request.
            DataContext = prvViewModel;
            uxBusyIndicator.Show();
            // The state carries (isFirstPage, pageNumber). The first page replaces the device
            // list, and later pages append to it.
            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, Tuple.Create(true, 1));
            // TrafficTypes is a slash-separated list, indexed by the numeric traffic type.
            prvTrafficTypes = Resource.Properties.Resources.TrafficTypes.Split('/');
        }



        /// <summary>
        /// Selecting a row shows its face shot in the picture window. The flag makes the focus
        /// return to this window when the picture window takes activation.
        /// </summary>
        private void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTraffic")
            {
                // A cleared selection sends nothing, so the picture window keeps showing the last
                // image.
                if (prvViewModel.SelectedTraffic != null)
                {
                    // The flag is raised before SetImage, in case showing the image activates the
                    // picture window. Its Activated handler then finds the flag already set.
                    prvIsLostActivate = true;
                    prvTrafficPictuer.SetImage(prvViewModel.SelectedTraffic.FaceShot);
                }
            }
        }

        /// <summary>
        /// Runs when the picture window gains focus. If a row selection caused that, focus goes
        /// back to the window containing this control.
        /// </summary>
        private void prvTrafficPicture_Activated(object sender, EventArgs e)
        {
            if (prvIsLostActivate)
            {
                Window win = Window.GetWindow(this);
                // GetWindow returns null when the control is not hosted in a window, and the
                // null-conditional call then does nothing.
                win?.Activate();
                prvIsLostActivate = false;
            }
        }

        /// <summary>
        /// Handles one page of the device list. The Tuple&lt;bool, int&gt; state says whether this
        /// is the first page and which page number it was, so the handler knows whether to replace
        /// or append and which page to ask for next.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    var state = (Tuple<bool, int>)e.UserState;
                    if (state.Item1)
                    {
                        prvViewModel.Devices = e.Devices.ToObservableCollection();
                        // The device chosen in the last search is selected again only if it
                        // appears on the first page. A device on a later page is not selected
                        // again.
                        prvViewModel.SelectedDevice = e.Devices.FirstOrDefault(n => n.ID == prvSearchDeviceID);
                        // The indicator is hidden per page and shown again just below whenever
                        // another request follows, so it stays visible across the whole chain.
                        uxBusyIndicator.Hide();
                    }
                    else
                    {
                        // Appends to the collection created from the first page.
                        prvViewModel.Devices.AddRange(e.Devices);
                        uxBusyIndicator.Hide();
                    }
                    // Devices are paged, and each completed page requests the next one. After the
                    // last page, the group load starts.
                    if (!e.IsLastPage)
                    {
                        // For example, after page 1 the next request asks for page 2 with state
                        // (false, 2), then page 3 with (false, 3), until the service reports
                        // IsLastPage.
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, state.Item2 + 1, Tuple.Create(false, state.Item2 + 1));
                        uxBusyIndicator.Show();
                    }
                    else
                    {
                        // Groups are requested once, after the final device page.
                        prvClientSocket.GetGroupAsync(App.Token, null, null, null, true);
                        uxBusyIndicator.Show();
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                                                         MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                                              MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// A null UserState means normal page browsing, which replaces the grid. A non-null
        /// UserState is a background page for "export all", which is queued for the writer and
        /// chains the next page.
        /// </summary>
        private void prvClientSocket_GetTrafficLogsCompleted(object sender, ClientSocketClass.GetTrafficLogsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Set for browsing pages and background export pages alike. The last reply
                    // received decides the value.
                    prvViewModel.IsLastPage = e.IsLastPage;
                    if (e.UserState == null)
                    {
                        // Builds ID and name pairs from the IdentificationTypes resource, so
                        // numeric identification types can be shown as text.
                        var ressorce = ResourceUtility.CreateNameIDPair(typeof(Resources), "IdentificationTypes");

                        // The grid is emptied before the new page is added, so an empty reply
                        // leaves it empty.
                        prvViewModel.SubItems.Clear();
                        if (e.TrafficLogs != null && e.TrafficLogs.Count > 0)
                        {
                            List<TrafficDateView> trafficDate = new List<TrafficDateView>();
                            foreach (var t in e.TrafficLogs)
                            {
                                var td = new TrafficDateView();
                                td.DeviceID = t.DeviceID;
                                td.Date = t.TrafficDate;
                                // Time is rounded to whole seconds, so a timestamp such as
                                // 08:00:59.6 shows as 08:01:00.
                                td.Time = TimeSpan.FromSeconds(Math.Round(t.TrafficDate.TimeOfDay.TotalSeconds));
                                // A record from a device that is not in the loaded list shows the
                                // Unknown text for both the device name and the type name.
                                var dev = prvViewModel.Devices.FirstOrDefault(n => n.ID == t.DeviceID);
                                td.DeviceName = dev != null ? dev.Name : Resource.Properties.Resources.Unknown;
                                td.DeviceTypeName = Resource.Properties.Resources.Unknown;
                                if (dev != null)
                                {
                                    var TypeName = prvDeviceTypes.FirstOrDefault(n => n.ID == dev.TypeID);
                                    if (TypeName != null)
                                    {
                                        td.DeviceTypeName = TypeName.Description;
                                    }
                                }
                                td.PersonnelCode = t.EmployeeCode;
                                // The numeric type indexes the split resource list, so a type of 0
                                // selects the first entry.
                                td.TrafficType = t.TrafficType.HasValue ? prvTrafficTypes[(int)t.TrafficType.Value] : Resource.Properties.Resources.Unknown;
                                // A missing traffic type maps to ID 0. Export field 4 later looks
                                // that ID up in the template's custom type dictionary.
                                td.TrafficTypeID = t.TrafficType.HasValue ? (int)t.TrafficType.Value : 0;
                                td.TrafficCode = t.CustomTrafficTypeCode;
                                // First throws if the server sends an identification type that has
                                // no resource entry.
                                td.IdentificationType = t.IdentificationType.HasValue ? ressorce.First(n => n.ID == (int)t.IdentificationType.Value).Name : "";
                                // A null or undecodable face shot becomes a null image rather than
                                // an error.
                                td.FaceShot = ConvertByteToImageSource(t.FaceShot);
                                td.IsValid = t.IsValid;
                                td.FullName = t.FullName;
                                td.TransferTraffic = t.IsTransferred;
                                trafficDate.Add(td);
                            }
                            prvViewModel.SubItems.AddRange(trafficDate);
                        }
                        else
                        {
                            // An empty page returns the page counter to the previous page. This
                            // undoes a Next that went past the end.
                            prvViewModel.Page--;
                        }
                        uxBusyIndicator.Hide();
                        // The value is set to zero first so that a change notification fires even
                        // when the total is unchanged.
                        prvViewModel.TotalRecord = 0;
                        prvViewModel.TotalRecord = e.TotalLogs;
                    }
                    else
                    {
                        // Export pages build lighter rows, without face shots or validity and
                        // transfer flags.
                        var ressorce = ResourceUtility.CreateNameIDPair(typeof(Resources), "IdentificationTypes");

                        if (e.TrafficLogs != null && e.TrafficLogs.Count > 0)
                        {
                            // The state is (validity filter, page number). It is passed along
                            // unchanged apart from the page, so every export page uses the filter
                            // captured when the export started.
                            var state = (Tuple<bool?, int>)e.UserState;

                            // The whole page is turned into a list with ToList before it is
                            // enqueued. The writer thread therefore gets finished rows and never
                            // runs this selector itself.
                            prvQueue.Enqueue(e.TrafficLogs.Select(t =>
                            {
                                var td = new TrafficDateView() { Date = t.TrafficDate };
                                td.Time = TimeSpan.FromSeconds(Math.Round(t.TrafficDate.TimeOfDay.TotalSeconds));
                                td.PersonnelCode = t.EmployeeCode;
                                td.TrafficTypeID = t.TrafficType.HasValue ? (int)t.TrafficType.Value : 0;
                                td.TrafficCode = t.CustomTrafficTypeCode;
                                // Looks the device up by ID and falls back to the Unknown text.
                                td.DeviceName = prvViewModel.Devices.Any(n => n.ID == t.DeviceID) ? prvViewModel.Devices.First(n => n.ID == t.DeviceID).Name : Resource.Properties.Resources.Unknown;
                                td.DeviceID = t.DeviceID;
                                td.FullName = t.FullName;
                                td.IdentificationType = t.IdentificationType.HasValue ? ressorce.First(n => n.ID == (int)t.IdentificationType.Value).Name : "";
                                return td;
                            }).ToList());

                            // The next page is requested only after this one is queued. An empty
                            // page ends the chain by setting the finished flag.
                            prvClientSocket.GetTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvOnlyNonTransferredTraffic, state.Item1, state.Item2 + 1, Tuple.Create(state.Item1, state.Item2 + 1));
                        }
                        else
                        {
                            // The flag is set on the UI thread. The writer sees it at its next
                            // loop check, after at most one 100 ms sleep.
                            prvIsFetchingFinished = true;
                        }

                        // The writer reads TotalRecord at the start of each batch to size its
                        // progress step, so this keeps the step in line with the service total.
                        prvViewModel.TotalRecord = e.TotalLogs;
                    }

                }
                else
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                                                   MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                                              MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            }
        }

        /// <summary>
        /// Clears the grid and paging, then runs the whole startup load chain again from device
        /// page 1. Devices, groups and device types are all fetched again.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.Devices != null)
            {
                // Clearing before setting it to null empties the collection that any binding still
                // holds, not only the reference.
                prvViewModel.Devices.Clear();
                prvViewModel.Devices = null;
            }

            prvViewModel.Page = 0;
            prvViewModel.TotalRecord = 0;
            // The prvSearch fields are not reset, so Next and Back still page with the criteria of
            // the previous search.
            prvViewModel.SelectedDevice = null;
            prvViewModel.IsDateEnabled = true;
            prvViewModel.PersonnelCode = null;
            prvViewModel.SubItems.Clear();

            uxBusyIndicator.Show();
            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, Tuple.Create(true, 1));

        }

        /// <summary>
        /// Validates the dates, copies the form into the prvSearch fields, resets to page 1 and
        /// requests the first page. No UserState is passed, so the reply lands in the browsing
        /// branch.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            prvSearchDeviceID = null;
            prvSearchStartDate = null;
            prvSearchEndDate = null;
            prvSearchIsValid = null;
            if (prvViewModel.IsDateEnabled)
            {
                // With the date filter on, both dates are required. The start may equal the end,
                // which searches that one full day.
                if (prvViewModel.StartDate == null || prvViewModel.EndDate == null || prvViewModel.StartDate > prvViewModel.EndDate)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_InvalidDate, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                    return;
                }
            }
            // Years before 1800 are rejected even when the date filter is off, because the pickers
            // may still hold values out of range.
            if (prvViewModel.EndDate != null && prvViewModel.EndDate.Value.Year < 1800 || prvViewModel.StartDate != null && prvViewModel.StartDate.Value.Year < 1800)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_InvalidDate, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
                return;
            }
            if (prvViewModel.IsDateEnabled)
            {
                // With the filter off, both search dates stay null and the request carries no date
                // bounds.
                prvSearchStartDate = prvViewModel.StartDate;
                prvSearchEndDate = prvViewModel.EndDate;
            }
            prvViewModel.SubItems.Clear();
            if (prvViewModel.SelectedTrafficLogValidityType != null)
            {
                // Validity ID 1 means valid records only. Any other selected ID means invalid
                // records only.
                if (prvViewModel.SelectedTrafficLogValidityType.ID == 1)
                {
                    prvSearchIsValid = true;
                }
                else
                {
                    prvSearchIsValid = false;
                }
            }

            prvOnlyNonTransferredTraffic = prvViewModel.OnlyNonTransferredTraffic;

            // Page is reset before the request, so a new search always starts from the first page,
            // whatever page was shown before.
            prvViewModel.Page = 1;
            uxBusyIndicator.Show();
            // The device comes from the view model's DeviceID property.
            prvSearchDeviceID = prvViewModel.DeviceID;
            prvSearchPersonnelCode = prvViewModel.PersonnelCode;
            // The end date is moved forward by one day so that records from anywhere on the chosen
            // end day are included.
            prvClientSocket.GetTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvOnlyNonTransferredTraffic, prvSearchIsValid, prvViewModel.Page);
        }

        /// <summary>
        /// Page is increased before the reply arrives. If the reply is empty, the handler steps it
        /// back, so pressing Next past the end keeps the page number but leaves the grid empty.
        /// </summary>
        private void uxNextButten_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.Page++;
            uxBusyIndicator.Show();
            prvClientSocket.GetTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvOnlyNonTransferredTraffic, prvSearchIsValid, prvViewModel.Page);
        }

        /// <summary>
        /// Steps back one page with the stored criteria and replaces the grid with that page's
        /// rows.
        /// </summary>
        private void uxBackButten_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.Page--;
            uxBusyIndicator.Show();
            prvClientSocket.GetTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvOnlyNonTransferredTraffic, prvSearchIsValid, prvViewModel.Page);
        }

        /// <summary>
        /// Deletes the selected rows, one request at a time, after a yes or no confirmation. With
        /// nothing selected it only shows a hint.
        /// </summary>
        private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems.Any(n => n.IsSelected))
            {
                if (ExMessageBoxWpf.Show(Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == Minolin.Presentation.Controls.MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // Only the first selected row is sent. The completion handler then deletes the
                    // remaining selected rows one by one.
                    var item = prvViewModel.SubItems.First(n => n.IsSelected);
                    // The state (false, item) tells the completion handler this is a single-row
                    // delete and which row to take out of the grid.
                    prvClientSocket.RemoveTrafficLogsAsync(App.Token, item.DeviceID, item.PersonnelCode, item.Date, item.Date, item.IsValid, Tuple.Create<bool, TrafficDateView>(false, item));
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information,
                                               MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// Needs at least one row in the grid, so a search must have returned results before the
        /// whole search can be deleted.
        /// </summary>
        private void uxDeleteAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems.Count > 0)
            {
                if (ExMessageBoxWpf.Show(Resource.Properties.Resources.Err_ConfirmDeleteSearchedAllPages, Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == Minolin.Presentation.Controls.MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // This deletes everything matching the last search, across all pages, not just
                    // the visible rows.
                    prvClientSocket.RemoveTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvSearchIsValid, Tuple.Create<bool, TrafficDateView>(true, null));
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SearchItems, Resource.Properties.Resources.Information,
                                               MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }

        }

        /// <summary>
        /// Exports only the selected rows of the current page. The list is queued once and the
        /// writer runs in single-page mode, so it stops after that one batch.
        /// </summary>
        private void uxExportButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems.Any(n => n.IsSelected))
            {
                SaveFileDialog osd = new SaveFileDialog();
                // The file format is decided from the chosen name's ending alone. The filter the
                // user picked in the dialog is not read.
                osd.Filter = "Text File|*.txt|Excel File|*.xlsx";
                if (osd.ShowDialog() == true)
                {
                    // Any name not ending in .xlsx is written as text. ".txt" is appended unless
                    // the name already contains it anywhere.
                    if (!osd.SafeFileName.ToLower().EndsWith(".xlsx"))
                    {
                        string fileName = osd.FileName;
                        if (!fileName.ToLower().Contains(".txt"))
                        {
                            fileName += ".txt";
                        }
                        uxBusyIndicator.Progress = 0;
                        uxBusyIndicator.Show();
                        // The selection is copied with ToList, so later changes to the grid do not
                        // alter what is written.
                        prvQueue.Enqueue(prvViewModel.SubItems.Where(m => m.IsSelected).ToList());
                        // The flag is reset after enqueuing, and before the worker starts, so the
                        // worker does not exit early because of an earlier export.
                        prvIsFetchingFinished = false;
                        // The writer runs on a thread pool thread so the UI stays responsive. It
                        // sends progress and completion back through the Dispatcher.
                        ThreadPool.QueueUserWorkItem((n) => { WriteFile(fileName, true); });
                    }
                    else
                    {
                        uxBusyIndicator.Progress = 0;
                        uxBusyIndicator.Show();
                        prvQueue.Enqueue(prvViewModel.SubItems.Where(m => m.IsSelected).ToList());
                        prvIsFetchingFinished = false;
                        // The name is used as picked, since its .xlsx ending was already checked.
                        ThreadPool.QueueUserWorkItem((n) => { WriteExcleFile(osd.FileName, true); });
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information,
                                               MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// Exports every page of the last search. The current grid rows are queued as page 1 and
        /// the writer starts in multi-page mode. A background fetch chain then queues page 2, page
        /// 3 and so on, until an empty page sets the finished flag.
        /// </summary>
        private void uxExportAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems.Count > 0)
            {
                SaveFileDialog osd = new SaveFileDialog();
                osd.Filter = "Text File|*.txt|Excel File|*.xlsx";
                if (osd.ShowDialog() == true)
                {
                    if (!osd.SafeFileName.ToLower().EndsWith(".xlsx"))
                    {
                        string fileName = osd.FileName;
                        if (!fileName.ToLower().Contains(".txt"))
                        {
                            fileName += ".txt";
                        }
                        uxBusyIndicator.Progress = 0;
                        uxBusyIndicator.Show();
                        prvQueue.Enqueue(prvViewModel.SubItems.ToList());
                        prvIsFetchingFinished = false;
                        ThreadPool.QueueUserWorkItem((n) => { WriteFile(fileName, false); });

                    }
                    else
                    {
                        uxBusyIndicator.Progress = 0;
                        uxBusyIndicator.Show();
                        prvQueue.Enqueue(prvViewModel.SubItems.ToList());
                        prvIsFetchingFinished = false;
                        ThreadPool.QueueUserWorkItem((n) => { WriteExcleFile(osd.FileName, false); });
                    }
                    // Worked out from the form with the same rule as Search: ID 1 gives true,
                    // other IDs give false, and no selection gives null.
                    bool? trafficValidity = null;
                    if (prvViewModel.SelectedTrafficLogValidityType != null)
                    {
                        if (prvViewModel.SelectedTrafficLogValidityType.ID == 1)
                        {
                            trafficValidity = true;
                        }
                        else
                        {
                            trafficValidity = false;
                        }
                    }
                    // Page 1 is already queued from the grid, so the fetch chain starts at page 2.
                    // The validity filter is re-read from the view model here, not taken from the
                    // last search.
                    prvClientSocket.GetTrafficLogsAsync(App.Token, prvSearchDeviceID, prvSearchPersonnelCode, prvSearchStartDate, prvSearchEndDate?.AddDays(1), prvOnlyNonTransferredTraffic, trafficValidity, 2, Tuple.Create(trafficValidity, 2));

                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SearchItems, Resource.Properties.Resources.Information,
                                               MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// Opens the export template editor modally. WriteFile reads the template at the start of
        /// every batch and WriteExcleFile reads it once per export, so saved edits apply to later
        /// output.
        /// </summary>
        private void uxExportTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            ExportTemplateWindow Window = new ExportTemplateWindow();
            Window.ShowDialog();
        }

        /// <summary>
        /// This is the consumer side of the text export. It takes record batches off the queue,
        /// formats each record through the export template, and appends it to the file, reporting
        /// progress to the busy indicator through the Dispatcher. With isSinglePage it ends after
        /// the first pass; otherwise it waits for prvIsFetchingFinished.
        /// </summary>
        private void WriteFile(string fileName, bool isSinglePage)
        {
            // The loop ends only when fetching is finished and the queue is drained. A page
            // enqueued after the flag is set would still be written, because IsEmpty is checked on
            // each pass.
            while (!prvIsFetchingFinished || !prvQueue.IsEmpty)
            {
                List<TrafficDateView> items;
                // A false TryDequeue only means the next page has not arrived yet. The loop then
                // sleeps and tries again.
                if (prvQueue.TryDequeue(out items))
                {
                    // Read once per batch, so a template saved during an export applies from the
                    // next batch on.
                    ExportTemplate exportTemplate = ApplicationSettings.Instance.ExportTemplate;
                    StringBuilder sb = new StringBuilder();
                    bool isFirstField = true;
                    // With 100 records or fewer, each record adds a fixed step of 100 /
                    // TotalRecord percent. For example, 40 records give a step of 2, so 40 records
                    // reach 80. Above 100 records, one percent is added every TotalRecord / 100
                    // records; for example, 2500 records add one percent every 25 records.
                    bool backgroundProgress = this.prvViewModel.TotalRecord <= 100;
                    int progressCount = 0;
                    int percent = 0;

                    if (backgroundProgress)
                    {
                        // Integer division is used here. A TotalRecord of zero would throw, so
                        // this path assumes at least one record was reported by the last search.
                        percent = 100 / prvViewModel.TotalRecord;
                    }
                    else
                    {
                        // For 150 records this gives 1, so progress rises by one for every record.
                        // For 2500 records it gives 25.
                        percent = prvViewModel.TotalRecord / 100;
                    }


                    // The file is opened in append mode on every page. Each page is added to
                    // whatever the file already holds, including content from an earlier export to
                    // the same name.
                    using (StreamWriter sw = new StreamWriter(fileName, true, Encoding.Unicode))
                    {
                        // Only fields marked IsOutput are written, in the template's order. Field
                        // IDs 1 to 11 map to record properties, and any other ID writes the
                        // field's Name as a literal.
                        var fields = exportTemplate.Fields.Where(n => n.IsOutput).ToList();
                        foreach (TrafficDateView item in items)
                        {
                            foreach (Field f in fields)
                            {
                                string value = string.Empty;

                                // Field IDs map as follows: 1 personnel code, 2 date, 3 time, 4
                                // custom traffic type text, 5 traffic code, 6 device name, 7 date
                                // and time, 8 device ID, 9 device type name, 10 full name, 11
                                // identification type.
                                switch (f.ID)
                                {
                                    case 1:
                                        value = item.PersonnelCode.HasValue ? item.PersonnelCode.Value.ToString() : "";
                                        break;
                                    case 2:
                                        if (item.Date.HasValue)
                                        {
                                            if (exportTemplate.IsGregorian)
                                            {
                                                DateTime td = item.Date.Value;
                                                // The tokens are replaced longest first, so "yyyy"
                                                // is consumed before "yyy", "yy" and "y". For
                                                // example, "yyyy/MM/dd" for 5 March 2023 becomes
                                                // "2023/03/05". A literal letter y, M or d in the
                                                // format is replaced as well.
                                                value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                // Month tokens follow the same longest-first order,
                                                // so "MM" is used up before the single "M" could
                                                // split it.
                                                value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                            }
                                            else
                                            {
                                                // When the template is not Gregorian, the same
                                                // tokens are filled from the Shamsi calendar date of
                                                // the record.
                                                Solmevel.Localization.ShamsiDate td = Solmevel.Localization.ShamsiDate.FromGregorian(item.Date.Value);
                                                // Here td is a Shamsi date, so Year, Month and Day
                                                // are Shamsi values. The year comes out 621 or 622
                                                // lower than the Gregorian year of the same record.
                                                value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                            }
                                        }
                                        break;
                                    case 3:
                                        if (item.Time.HasValue)
                                        {
                                            // Time format type IDs below 3, or no type selected,
                                            // use TimeFormatText. Higher IDs write minutes since
                                            // midnight instead; for example, 08:30:15 becomes
                                            // "510".
                                            if (exportTemplate.SelectedTimeFormatType == null || exportTemplate.SelectedTimeFormatType.ID < 3)
                                            {
                                                var td = item.Time.Value;
                                                // "HH" and "hh" both give the 24-hour value, because
                                                // TimeSpan has no AM/PM. For example, "HH:mm" at
                                                // 14:05 gives "14:05".
                                                value = exportTemplate.TimeFormatText.Replace("HH", td.Hours.ToString("D2")).Replace("hh", td.Hours.ToString("D2")).Replace("H", td.Hours.ToString()).Replace("h", td.Hours.ToString());
                                                // Minutes and seconds are replaced after hours. For
                                                // example, "HH:mm:ss" at 09:04:07 becomes
                                                // "09:04:07", while "H:m" gives "9:4".
                                                value = value.Replace("mm", td.Minutes.ToString("D2")).Replace("m", td.Minutes.ToString());
                                                value = value.Replace("ss", td.Seconds.ToString("D2")).Replace("s", td.Seconds.ToString());
                                            }
                                            else
                                            {
                                                // The cast drops the part of a minute, so 08:30:59
                                                // still gives 510, which is 8 × 60 + 30.
                                                value = ((long)item.Time.Value.TotalMinutes).ToString();
                                            }
                                        }
                                        break;
                                    case 4:
                                        // The indexer throws if the template has no entry for this
                                        // traffic type ID.
                                        value = exportTemplate.CustomTypesDictionary[item.TrafficTypeID];
                                        break;
                                    case 5:
                                        value = item.TrafficCode.HasValue ? item.TrafficCode.ToString() : "";
                                        break;
                                    case 6:
                                        value = item.DeviceName == null ? "" : item.DeviceName;
                                        break;
                                    case 7:
                                        // Field 7 joins the date format of field 2 and the time
                                        // format of field 3 into one value.
                                        if (item.Date.HasValue)
                                        {
                                            if (exportTemplate.IsGregorian)
                                            {
                                                DateTime td = item.Date.Value;
                                                value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                            }
                                            else
                                            {
                                                Solmevel.Localization.ShamsiDate td = Solmevel.Localization.ShamsiDate.FromGregorian(item.Date.Value);
                                                value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                            }
                                            // The date and time are joined by a single space. When
                                            // the date is missing, only the time is written.
                                            value += " ";
                                        }

                                        if (item.Time.HasValue)
                                        {
                                            if (exportTemplate.SelectedTimeFormatType == null || exportTemplate.SelectedTimeFormatType.ID < 3)
                                            {
                                                var td = item.Time.Value;
                                                // value already holds the date and a space. The
                                                // minute and second replacements below run over the
                                                // whole value, date part included.
                                                value += exportTemplate.TimeFormatText.Replace("HH", td.Hours.ToString("D2")).Replace("hh", td.Hours.ToString("D2")).Replace("H", td.Hours.ToString()).Replace("h", td.Hours.ToString());
                                                value = value.Replace("mm", td.Minutes.ToString("D2")).Replace("m", td.Minutes.ToString());
                                                value = value.Replace("ss", td.Seconds.ToString("D2")).Replace("s", td.Seconds.ToString());
                                            }
                                            else
                                            {
                                                // With minutes since midnight, the value is the date
                                                // text, a space, then 510 for a time of 08:30.
                                                value += ((long)item.Time.Value.TotalMinutes).ToString();
                                            }
                                        }
                                        break;
                                    case 8:
                                        value = item.DeviceID.ToString();
                                        break;
                                    case 9:
                                        value = item.DeviceTypeName == null ? "" : item.DeviceTypeName;
                                        break;
                                    case 10:
                                        value = item.FullName == null ? "" : item.FullName;
                                        break;
                                    case 11:
                                        // Holds text set when the row was built, or an empty
                                        // string when the record had no identification type.
                                        value = item.IdentificationType;
                                        break;
                                    default:
                                        // A field with any other ID writes its own Name, which
                                        // lets a template insert fixed text in the output.
                                        value = f.Name;
                                        break;
                                }


                                // The value is padded on the left with the first character of
                                // FillChar, up to CharCount. For example, "42" with fill "0" and a
                                // count of 5 becomes "00042". A value already that long is left
                                // unchanged.
                                if (!String.IsNullOrEmpty(f.FillChar))
                                {
                                    if (f.LeftToRight)
                                    {
                                        value = value.PadLeft(f.CharCount, f.FillChar[0]);
                                    }
                                    else
                                    {
                                        value = value.PadLeft(f.CharCount, f.FillChar[0]);
                                    }
                                }

                                string leftText = f.LeftText;
                                string rightText = f.RightText;

                                // The escapes \t and \s in LeftText and RightText become a tab and
                                // a space. They are replaced only when followed by a space or when
                                // they end the text.
                                if (leftText?.Contains("\\t ") == true || leftText?.EndsWith("\\t") == true)
                                {
                                    leftText = leftText.Replace("\\t", "\t");
                                }


                                if (rightText?.Contains("\\t ") == true || rightText?.EndsWith("\\t") == true)
                                {
                                    rightText = rightText.Replace("\\t", "\t");
                                }
                                if (leftText?.Contains("\\s ") == true || leftText?.EndsWith("\\s") == true)
                                {
                                    leftText = leftText.Replace("\\s", " ");
                                }
                                if (rightText?.Contains("\\s ") == true || rightText?.EndsWith("\\s") == true)
                                {
                                    rightText = rightText.Replace("\\s", " ");
                                }

                                // LeftText and RightText wrap the value. A null one adds nothing,
                                // because string.Format treats null arguments as empty.
                                value = string.Format("{0}{1}{2}", leftText, value, rightText);
                                // The first field of a record gets nothing in front of it, so
                                // separators appear only between fields.
                                if (isFirstField)
                                {
                                    sb.Append(value);
                                    isFirstField = false;
                                }
                                else
                                {
                                    // A selected separator type with ID 7 appends nothing between
                                    // fields. Other IDs index the static table from 1, and with no
                                    // type selected the free text FieldSeparatorText is used.
                                    if (exportTemplate.SelectedFieldSeparatorType != null)
                                    {
                                        if (exportTemplate.SelectedFieldSeparatorType?.ID != 7)
                                        {
                                            // The table is indexed from 1, so separator ID 1 takes
                                            // the first entry of FieldSeparatorTypesStatic.
                                            sb.Append(ExportTemplate.FieldSeparatorTypesStatic[exportTemplate.SelectedFieldSeparatorType.ID - 1]);
                                        }
                                    }
                                    else
                                    {
                                        sb.Append(exportTemplate.FieldSeparatorText);
                                    }
                                    sb.Append(value);
                                }
                            }
                            // Reset so the next record again starts without a leading separator.
                            isFirstField = true;
                            if (exportTemplate.SelectedRecordSeparatorType == null)
                            {
                                // With no record separator type selected, the free text
                                // RecordSeparatorText ends each record.
                                sb.Append(exportTemplate.RecordSeparatorText);
                            }
                            else
                            {
                                // For records, a separator type with ID 7 means a line break,
                                // while other IDs index the static table from 1.
                                if (exportTemplate.SelectedRecordSeparatorType.ID == 7)
                                {
                                    sb.Append(Environment.NewLine);
                                }
                                else
                                {
                                    sb.Append(ExportTemplate.RecordSeparatorTypesStatic[exportTemplate.SelectedRecordSeparatorType.ID - 1]);
                                }
                            }
                            // The file is flushed after each record, so a partial file holds
                            // complete records up to the last one written.
                            sw.Write(sb.ToString());
                            sw.Flush();
                            sb.Clear();

                            // progressCount counts the records of this batch only and starts again
                            // at zero for every dequeued page.
                            progressCount++;
                            if (backgroundProgress)
                            {
                                this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // progressCount is captured by the closure, so the value shown
                                    // is whatever the counter holds when the dispatcher runs, not
                                    // when this call was queued.
                                    uxBusyIndicator.Progress = (byte)(progressCount * percent);

                                }), null);

                            }
                            else
                            {
                                // This uses modulo by percent. percent is at least 1 here, because
                                // TotalRecord is above 100.
                                if (progressCount % percent == 0)
                                {
                                    this.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        // The export button set Progress to 0, so Value exists
                                        // here. Each step adds one to the shown value when the
                                        // action runs on the UI thread.
                                        uxBusyIndicator.Progress = (byte)(uxBusyIndicator.Progress.Value + 1);

                                    }), null);

                                }
                            }

                        }
                    }
                }
                // A single-page export stops after its one batch. Multi-page exports poll every
                // 100 ms for the next page until the fetch chain sets the flag.
                if (isSinglePage)
                {
                    prvIsFetchingFinished = true;
                }
                else
                {
                    // The sleep also follows a batch that was just written, so each page adds at
                    // least 100 ms.
                    Thread.Sleep(100);
                }
            }
            // Completion is posted to the UI thread, which owns the busy indicator and the message
            // box. Progress is set back to null after the indicator is hidden.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                uxBusyIndicator.Hide();
                uxBusyIndicator.Progress = null;
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_Succeed);

            }), null);

        }

        /// <summary>
        /// This is the spreadsheet counterpart of WriteFile. It builds the whole workbook in memory
        /// and saves it once at the end, so nothing is written until every page has been consumed.
        /// Row 1 holds the bold header row, and records start at row 2.
        /// </summary>
        private void WriteExcleFile(string fileName, bool isSinglePage)
        {
            // Any exception inside, from a field lookup to the final save, ends the export and is
            // passed only to the logger. The user gets no error message from this method.
            try
            {
                using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage())
                {
                    // One worksheet named Traffic holds the rows of all pages.
                    OfficeOpenXml.ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Traffic");
                    ExportTemplate exportTemplate = ApplicationSettings.Instance.ExportTemplate;
                    var fields = exportTemplate.Fields.Where(n => n.IsOutput).ToList();
                    int col = 1;
                    // Header cells take each output field's Name, in the same order the data
                    // columns use, so column n of every row matches header n.
                    foreach (Field f2 in fields)
                    {
                        worksheet.Cells[1, col].Value = f2.Name;
                        worksheet.Cells[1, col].Style.Font.Bold = true;
                        worksheet.Cells[1, col].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        worksheet.Cells[1, col].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.DarkBlue);
                        worksheet.Cells[1, col].Style.Font.Color.SetColor(System.Drawing.Color.White);
                        col++;
                    }


                    // row starts at 1 and is increased before each record, which is why the first
                    // record lands in row 2.
                    int row = 1;
                    // The identification dictionary is built here, but rows use the
                    // IdentificationType text already stored on each item.
                    var ressorce = ResourceUtility.CreateNameIDPair(typeof(Resources), "IdentificationTypes").ToDictionary(n => n.ID, n => n.Name);
                    // Same wait loop as WriteFile. It ends only once the finished flag is set and
                    // the queue is empty.
                    while (!prvIsFetchingFinished || !prvQueue.IsEmpty)
                    {
                        List<TrafficDateView> items;
                        if (prvQueue.TryDequeue(out items))
                        {
                            // The progress step is worked out per batch, the same way as in
                            // WriteFile.
                            bool backgroundProgress = this.prvViewModel.TotalRecord <= 100;
                            int progressCount = 0;
                            int percent = 0;
                            if (backgroundProgress)
                            {
                                percent = 100 / prvViewModel.TotalRecord;
                            }
                            else
                            {
                                percent = prvViewModel.TotalRecord / 100;
                            }
                            foreach (TrafficDateView item in items)
                            {
                                // col starts again at 1 for every record, so each record fills its
                                // row from the first column onward.
                                col = 1;
                                row++;
                                foreach (Field f in fields)
                                {

                                    string value = string.Empty;

                                    // Each field ID builds its value the same way as in WriteFile,
                                    // so one template gives the same text in a cell as in a text
                                    // field.
                                    switch (f.ID)
                                    {
                                        case 1:
                                            value = item.PersonnelCode.HasValue ? item.PersonnelCode.Value.ToString() : "";
                                            break;
                                        case 2:
                                            if (item.Date.HasValue)
                                            {
                                                if (exportTemplate.IsGregorian)
                                                {
                                                    DateTime td = item.Date.Value;
                                                    value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                    value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                    value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                                }
                                                else
                                                {
                                                    Solmevel.Localization.ShamsiDate td = Solmevel.Localization.ShamsiDate.FromGregorian(item.Date.Value);
                                                    value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                    value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                    value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                                }
                                            }
                                            break;
                                        case 3:
                                            if (item.Time.HasValue)
                                            {
                                                if (exportTemplate.SelectedTimeFormatType == null || exportTemplate.SelectedTimeFormatType.ID < 3)
                                                {
                                                    var td = item.Time.Value;
                                                    value = exportTemplate.TimeFormatText.Replace("HH", td.Hours.ToString("D2")).Replace("hh", td.Hours.ToString("D2")).Replace("H", td.Hours.ToString()).Replace("h", td.Hours.ToString());
                                                    value = value.Replace("mm", td.Minutes.ToString("D2")).Replace("m", td.Minutes.ToString());
                                                    value = value.Replace("ss", td.Seconds.ToString("D2")).Replace("s", td.Seconds.ToString());
                                                }
                                                else
                                                {
                                                    value = ((long)item.Time.Value.TotalMinutes).ToString();
                                                }
                                            }
                                            break;
                                        case 4:
                                            // A traffic type ID missing from the dictionary throws
                                            // here, and the catch below then ends the whole
                                            // export.
                                            value = exportTemplate.CustomTypesDictionary[item.TrafficTypeID];
                                            break;
                                        case 5:
                                            value = item.TrafficCode.HasValue ? item.TrafficCode.ToString() : "";
                                            break;
                                        case 6:
                                            value = item.DeviceName == null ? "" : item.DeviceName;
                                            break;
                                        case 7:
                                            if (item.Date.HasValue)
                                            {
                                                if (exportTemplate.IsGregorian)
                                                {
                                                    DateTime td = item.Date.Value;
                                                    value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                    value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                    value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                                }
                                                else
                                                {
                                                    Solmevel.Localization.ShamsiDate td = Solmevel.Localization.ShamsiDate.FromGregorian(item.Date.Value);
                                                    value = exportTemplate.DateFormatText.Replace("yyyy", Extention.ToString(td.Year, 4, true)).Replace("yyy", Extention.ToString(td.Year, 3, true)).Replace("yy", Extention.ToString(td.Year, 2, true)).Replace("y", Extention.ToString(td.Year, 1, true));
                                                    value = value.Replace("MM", Extention.ToString(td.Month, 2, true)).Replace("M", Extention.ToString(td.Month, 1, true));
                                                    value = value.Replace("dd", Extention.ToString(td.Day, 2, true)).Replace("d", Extention.ToString(td.Day, 1, true));
                                                }
                                                value += " ";
                                            }
                                            if (item.Time.HasValue)
                                            {
                                                if (exportTemplate.SelectedTimeFormatType == null || exportTemplate.SelectedTimeFormatType.ID < 3)
                                                {
                                                    var td = item.Time.Value;
                                                    value += exportTemplate.TimeFormatText.Replace("HH", td.Hours.ToString("D2")).Replace("hh", td.Hours.ToString("D2")).Replace("H", td.Hours.ToString()).Replace("h", td.Hours.ToString());
                                                    value = value.Replace("mm", td.Minutes.ToString("D2")).Replace("m", td.Minutes.ToString());
                                                    value = value.Replace("ss", td.Seconds.ToString("D2")).Replace("s", td.Seconds.ToString());
                                                }
                                                else
                                                {
                                                    value += ((long)item.Time.Value.TotalMinutes).ToString();
                                                }
                                            }
                                            break;
                                        case 8:
                                            value = item.DeviceID.ToString();
                                            break;
                                        case 9:
                                            value = item.DeviceTypeName == null ? "" : item.DeviceTypeName;
                                            break;
                                        case 10:
                                            value = item.FullName == null ? "" : item.FullName;
                                            break;
                                        case 11:
                                            value = item.IdentificationType;
                                            break;
                                        default:
                                            value = f.Name;
                                            break;
                                    }



                                    if (!String.IsNullOrEmpty(f.FillChar))
                                    {
                                        if (f.LeftToRight)
                                        {
                                            value = value.PadLeft(f.CharCount, f.FillChar[0]);
                                        }
                                        else
                                        {
                                            value = value.PadLeft(f.CharCount, f.FillChar[0]);
                                        }
                                    }

                                    // Unlike the text export, LeftText and RightText are written
                                    // raw, and the \t and \s escapes are not expanded. Separators
                                    // are not used, since each field gets its own cell.
                                    value = string.Format("{0}{1}{2}", f.LeftText, value, f.RightText);
                                    // Every cell gets a string, so numeric fields such as the
                                    // personnel code and device ID are stored as text.
                                    worksheet.Cells[row, col].Value = value;
                                    col++;

                                }
                            }

                            // progressCount is increased once per page batch here, not per record,
                            // because it sits outside the item loop.
                            progressCount++;
                            if (backgroundProgress)
                            {
                                this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    uxBusyIndicator.Progress = (byte)(progressCount * percent);

                                }), null);

                            }
                            else
                            {
                                if (progressCount % percent == 0)
                                {
                                    this.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        uxBusyIndicator.Progress = (byte)(uxBusyIndicator.Progress.Value + 1);

                                    }), null);

                                }
                            }
                        }

                        // In single-page mode this runs after the first pass, so the loop ends as
                        // soon as the queue is empty.
                        if (isSinglePage)
                        {
                            prvIsFetchingFinished = true;
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                    // The success message is queued before SaveAs runs. If saving throws, the
                    // exception is only logged and the message has already been posted.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        uxBusyIndicator.Hide();
                        uxBusyIndicator.Progress = null;
                        ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_Succeed);

                    }), null);

                    excelPackage.SaveAs(new System.IO.FileInfo(fileName));
                }
            }
            catch (Exception ex)
            {
                // Logged with the method name as its source.
                Program.Logger.AddLog("WriteExcleFile", ex);
            }
        }

        /// <summary>
        /// This returns null for a null array, or when decoding fails. The stream is left open
        /// because the BitmapImage reads from StreamSource.
        /// </summary>
        private BitmapImage ConvertByteToImageSource(byte[] image)
        {
            if (image != null)
            {
                MemoryStream ms = new MemoryStream(image);
                BitmapImage bImg = new BitmapImage();
                try
                {
                    bImg.BeginInit();
                    bImg.StreamSource = ms;
                    bImg.EndInit();
                    return bImg;
                }
                catch
                {
                }
            }
            return null;
        }
        #endregion

        private void uxReceiveAll_Click(object sender, RoutedEventArgs e)
        {
            // Page is reset to 1 for this listing. No UserState is given, so the reply fills the
            // grid through the browsing branch.
            prvViewModel.Page = 1;
            uxBusyIndicator.Show();
            // This fetches only non-transferred traffic with no other filters. It bypasses the
            // stored search fields, so Next and Back then page with the last Search criteria
            // instead.
            prvClientSocket.GetTrafficLogsAsync(App.Token, null, null, null, null, true, null, prvViewModel.Page);
        }

        /// <summary>
        /// Asks the device chosen in the search for its traffic: the dates of the range, or else
        /// the one kind picked in the option window.
        /// </summary>
        private void uxDownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // A device must be picked in the search form. The request goes to that device even if
            // no search has run.
            if (prvViewModel.SelectedDevice == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectDevice, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                return;
            }
            var window = new TrafficOptionWindow();
            // Cancelling the option window sends nothing and leaves the busy indicator hidden.
            if (window.ShowDialog() != true)
                return;
            var option = window.ViewModel;
            uxBusyIndicator.Show();
            // ToDate is moved forward one day, so the chosen end day is included in full, as in
            // searches; a null ToDate stays null. The traffic type is sent only when no date range
            // is chosen.
            prvClientSocket.DownloadTrafficsAsync(App.Token, prvViewModel.SelectedDevice.ID, option.IsDateSelected ? option.FromDate : null, option.IsDateSelected ? option.ToDate?.AddDays(1) : null, option.IsDateSelected ? null : option.TrafficType, null);
        }

        /// <summary>
        /// Hides the busy indicator first, then shows exactly one message: a connection error, the
        /// service's result message, or success.
        /// </summary>
        private void PrvClientSocket_DownloadTrafficsCompleted(object sender, ClientSocketClass.DownloadTrafficsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error != null)
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            else if (e.Result != Result.Succeed)
                ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            else
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_Succeed);
        }
    }


}
