/*
 * Shows the transfer templates held by a remote service and lets the user add, edit, remove and
 * enable or disable them, or retransfer traffic for the selected ones. On load the control binds
 * its view model and requests the templates, and the completion handler rebuilds SubItems from the
 * reply. Add, edit, remove and status change each alter SubItems locally and then send the whole
 * resulting list with SetTransferTemplatesAsync, so every save carries the full set rather than
 * one change. A retransfer shows a busy indicator and enables a one-second timer that polls task
 * progress until the retransfer completion handler turns the timer off and hides the indicator.
 */
using Solmevel.Presentation;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for TemplateManagment.xaml
    /// </summary>
    public partial class TemplateManagment : UserControl
    {
        /// <summary>
        /// Holds SubItems, the rows on screen. It becomes the DataContext only in the Loaded
        /// handler, and every handler below reads or replaces its collection.
        /// </summary>
        private TemplateManagmentViewModel prvViewModel;

        /// <summary>
        /// A single client carries every request, and its completion events are wired once in the
        /// constructor, so each result arrives in one of the handlers below.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Drives progress polling during a retransfer. A DispatcherTimer starts disabled, and only
        /// uxReTransfer_Click turns it on.
        /// </summary>
        private DispatcherTimer prvTimer;

        #region Constructor

        public TemplateManagment()
        {
            InitializeComponent();
            prvViewModel = new TemplateManagmentViewModel();
            // The service address comes from application settings, and the binding options come
            // from App, so every request from this control goes to that endpoint.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetTransferTemplatesCompleted += new EventHandler<ClientSocketClass.GetTransferTemplatesCompletedEventArgs>(PrvClientSocket_GetTransferTemplatesCompleted);
            prvClientSocket.SetTransferTemplatesCompleted += new EventHandler<ClientSocketClass.SetTransferTemplatesCompletedEventArgs>(PrvClientSocket_SetTransferTemplatesCompleted);
            prvClientSocket.RetransferTrafficsCompleted += new EventHandler<ClientSocketClass.RetransferTrafficsCompletedEventArgs>(PrvClientSocket_ReTransferTrafficsCompleted);
            prvClientSocket.GetProgressTaskCompleted += new EventHandler<ClientSocketClass.ProgressTaskEventArgs>(PrvClientSocket_GetProgressTaskCompleted);
            // The interval is one second, but nothing runs until IsEnabled is set during a
            // retransfer.
            prvTimer = new DispatcherTimer();
            prvTimer.Tick += new EventHandler(PrvTimer_Tick);
            prvTimer.Interval = new TimeSpan(0, 0, 1);
            // The first fetch waits for Loaded, where DataContext is assigned before the request
            // is sent.
            Loaded += new RoutedEventHandler(TemplateManagmentWindow_Loaded);
        } 

        #endregion

        #region Methods

        /// <summary>
        /// Handles the reply to a save. Success needs no further work because SubItems was already
        /// changed before sending. A failed result is turned into text by Helper.GetMessage, and a
        /// transport error shows the generic connection message.
        /// </summary>
        private void PrvClientSocket_SetTransferTemplatesCompleted(object sender, ClientSocketClass.SetTransferTemplatesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            // This runs on every path, so the indicator is hidden whatever the outcome.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Handles the template fetch. On failure the previous SubItems is left unchanged and only
        /// a message is shown.
        /// </summary>
        private void PrvClientSocket_GetTransferTemplatesCompleted(object sender, ClientSocketClass.GetTransferTemplatesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    // A fresh collection replaces the old one instead of merging, so rows and
                    // their selection from earlier fetches are dropped.
                    prvViewModel.SubItems = new ObservableCollection<TemplateManagmentViewData>();
                    // Each row keeps a reference to its source template in TemplateTransffer, so
                    // later saves send these same objects back. Status text is chosen from
                    // IsEnable: true gives Active and false gives IsNotActive. Condition is not
                    // filled here.
                    prvViewModel.SubItems.AddRange(e.TransferTemplates.Select(n => new TemplateManagmentViewData()
                        {
                            Server = n.ServerName,
                            DataBase = n.DataBaseName,
                            Table = n.TableName,
                            TemplateName = n.TempalateName,
                            TemplateTransffer = n,
                            Status = n.IsEnable ? Resource.Properties.Resources.Active : Resource.Properties.Resources.IsNotActive
                        }));
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Each tick sends one progress request. Replies come back through
        /// PrvClientSocket_GetProgressTaskCompleted.
        /// </summary>
        private void PrvTimer_Tick(object sender, EventArgs e)
        {
            prvClientSocket.GetProgressTaskAsync(App.Token);
        }

        /// <summary>
        /// Errors and non-success results are ignored without a message, and the timer keeps
        /// polling until the retransfer completes.
        /// </summary>
        private void PrvClientSocket_GetProgressTaskCompleted(object sender, ClientSocketClass.ProgressTaskEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success && e.Progress != null)
                {
                    // Only the first progress entry whose MethodID equals 1304 is used, and all
                    // other entries are ignored.
                    var progress = e.Progress.FirstOrDefault(n => n.MethodID == 1304);
                    // A missing entry or a null Percent shows 0. Otherwise the value is cast to
                    // byte, so a Percent of 45 shows 45.
                    uxBusyIndicator.Progress = (byte)((progress == null || progress.Percent == null) ? 0 : progress.Percent);
                }
            }
        }

        /// <summary>
        /// Handles the end of a retransfer. Only a failed result or a transport error produces a
        /// message, and success is silent.
        /// </summary>
        private void PrvClientSocket_ReTransferTrafficsCompleted(object sender, ClientSocketClass.RetransferTrafficsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != ClientSocket.Result.Success)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            // Polling stops when the request completes, whatever the outcome, and the indicator
            // is hidden.
            prvTimer.IsEnabled = false;
            uxBusyIndicator.Hide();
        }

        #endregion

        #region Events

        /// <summary>
        /// Binds the view model and then requests the template list for the current App.Token.
        /// </summary>
        private void TemplateManagmentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = prvViewModel;
            prvClientSocket.GetTransferTemplatesAsync(App.Token);
        }

        /// <summary>
        /// Opens the editor empty. Only a dialog result of true adds a row, and cancelling changes
        /// nothing.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            AddEditTransferTemplateWindow window = new AddEditTransferTemplateWindow();
            if (window.ShowDialog() == true)
            {
                // SubItems is null until a fetch succeeds, so the collection is created here
                // before the first add.
                if (prvViewModel.SubItems == null)
                {
                    prvViewModel.SubItems = new ObservableCollection<TemplateManagmentViewData>();
                }

                prvViewModel.SubItems.Add(new TemplateManagmentViewData()
                {
                    Server = window.TemplateTransffer.ServerName,
                    DataBase = window.TemplateTransffer.DataBaseName,
                    Table = window.TemplateTransffer.TableName,
                    TemplateName = window.TemplateTransffer.TempalateName,
                    TemplateTransffer = window.TemplateTransffer,
                    Status = window.TemplateTransffer.IsEnable ? Resource.Properties.Resources.Active : Resource.Properties.Resources.IsNotActive
                });

                // Converts the rows back to their template objects, including unchanged ones, and
                // sends the full list to replace what the service holds.
                var transferTemplates = prvViewModel.SubItems.Select(n => n.TemplateTransffer).ToList();
                prvClientSocket.SetTransferTemplatesAsync(App.Token, transferTemplates, null);
            }
        }

        /// <summary>
        /// Removal needs at least one selected row and an OK confirmation. Rows are removed locally
        /// first, and then the remaining list is saved. If every row is removed, an empty list is
        /// sent.
        /// </summary>
        private void uxRemove_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems != null)
            {
                var selectedTempTransfers = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
                if (selectedTempTransfers.Count > 0)
                {
                    var result = ExMessageBoxWpf.Show(Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Resource.Properties.Resources.Question, MessageBoxFaButtons.OKCancel, MessageBoxFaIcon.Question);
                    if (result == MessageResult.OK)
                    {
                        // The loop runs over the ToList copy because removing items from SubItems
                        // while enumerating a live query over it would throw.
                        foreach (var item in selectedTempTransfers)
                        {
                            prvViewModel.SubItems.Remove(item);
                        }

                        var transferTemplates = prvViewModel.SubItems.Select(n => n.TemplateTransffer).ToList();
                        prvClientSocket.SetTransferTemplatesAsync(App.Token, transferTemplates, null);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// Edit needs exactly one selected row. With none selected it shows SelectOneItem. With
        /// more than one, or with SubItems null, it shows SelectJustOneItem.
        /// </summary>
        private void uxEdit_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems != null)
            {
                var selectedTempTransfers = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
                if (selectedTempTransfers.Count <= 1)
                {
                    if (selectedTempTransfers.Count > 0)
                    {
                        // The editor is seeded with the selected row's template, and on OK it
                        // exposes the result through TemplateTransffer.
                        AddEditTransferTemplateWindow window = new AddEditTransferTemplateWindow(selectedTempTransfers.First().TemplateTransffer);
                        if (window.ShowDialog() == true)
                        {
                            if (prvViewModel.SubItems == null)
                            {
                                prvViewModel.SubItems = new ObservableCollection<TemplateManagmentViewData>();
                            }
                            // The selection flag is cleared on the old row before it leaves the
                            // collection.
                            selectedTempTransfers.First().IsSelected = false;
                            // The edited row is removed and a new one is appended, so the edited
                            // template moves to the end of the list.
                            prvViewModel.SubItems.Remove(selectedTempTransfers.First());
                            // The enabled flag is copied from the old template, so editing never
                            // changes active status. Only the status button toggles it.
                            window.TemplateTransffer.IsEnable = selectedTempTransfers.First().TemplateTransffer.IsEnable;
                            prvViewModel.SubItems.Add(new TemplateManagmentViewData()
                            {
                                Server = window.TemplateTransffer.ServerName,
                                DataBase = window.TemplateTransffer.DataBaseName,
                                Table = window.TemplateTransffer.TableName,
                                TemplateName = window.TemplateTransffer.TempalateName,
                                TemplateTransffer = window.TemplateTransffer,
                                Status = window.TemplateTransffer.IsEnable ? Resource.Properties.Resources.Active : Resource.Properties.Resources.IsNotActive
                            });

                            var transferTemplates = prvViewModel.SubItems.Select(n => n.TemplateTransffer).ToList();
                            prvClientSocket.SetTransferTemplatesAsync(App.Token, transferTemplates, null);
                        }
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectJustOneItem);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectJustOneItem);
            }
        }

        /// <summary>
        /// Toggles each selected template on its own. If one active and one inactive row are
        /// selected, they become inactive and active. Rows stay in place, and only Status is
        /// rewritten.
        /// </summary>
        private void uxChangeStatusButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SubItems != null)
            {
                var selectedTempTransfers = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
                if (selectedTempTransfers.Count > 0)
                {
                    foreach (var item in selectedTempTransfers)
                    {
                        item.TemplateTransffer.IsEnable = !item.TemplateTransffer.IsEnable;
                        item.Status = item.TemplateTransffer.IsEnable ? Resource.Properties.Resources.Active : Resource.Properties.Resources.IsNotActive;
                    }

                    // As with add and remove, the whole list is saved, not just the toggled rows.
                    var transferTemplates = prvViewModel.SubItems.Select(n => n.TemplateTransffer).ToList();
                    prvClientSocket.SetTransferTemplatesAsync(App.Token, transferTemplates, null);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        /// <summary>
        /// The date dialog opens before the selection is checked. With nothing selected, the user
        /// fills in dates and then sees SelectOneItem.
        /// </summary>
        private void uxReTransfer_Click(object sender, RoutedEventArgs e)
        {
            TransferTrafficByDate window = new TransferTrafficByDate();
            if (window.ShowDialog() == true)
            {
                // A null SubItems is treated as an empty collection, which gives a count of 0 and
                // the message below.
                var transferTemplates = (prvViewModel.SubItems ?? new ObservableCollection<TemplateManagmentViewData>()).Where(n => n.IsSelected).Select(n => n.TemplateTransffer).ToList();
                if (transferTemplates.Count > 0)
                {
                    // Sends the date range, the OnlyNonTransferredTraffic flag and only the
                    // selected templates.
                    prvClientSocket.RetransferTrafficsAsync(App.Token, window.ViewModel.DateFrom, window.ViewModel.DateTo, window.ViewModel.OnlyNonTransferredTraffic, transferTemplates, null);
                    uxBusyIndicator.Show();
                    // Polling starts only after the request is sent, and
                    // PrvClientSocket_ReTransferTrafficsCompleted turns it off.
                    prvTimer.IsEnabled = true;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneItem);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// The view model bound as DataContext. SubItems comes from its SpecialDataEntity base, and
    /// IsTemplateSelected is kept in the base's keyed value store.
    /// </summary>
    public class TemplateManagmentViewModel : SpecialDataEntity<TemplateManagmentViewData>
    {
        /// <summary>
        /// Is Template Selected
        /// </summary>
        public TemplateManagmentViewData IsTemplateSelected
        {
            // The string key identifies the stored value, so the getter and setter must use the
            // same text.
            get { return GetValue<TemplateManagmentViewData>("IsTemplateSelected"); }
            set { SetValue("IsTemplateSelected", value); }
        }
    }

    /// <summary>
    /// One grid row. Its display fields are copied from TemplateTransffer when the row is built, so
    /// later changes to the template do not show unless a field is set again, as the status button
    /// does for Status.
    /// </summary>
    public class TemplateManagmentViewData : SpecialSubItemEntity
    {
        /// <summary>
        /// Template Name
        /// </summary>
        public string TemplateName
        {
            get { return GetValue<string>("TemplateName"); }
            set { SetValue("TemplateName", value); }
        }

        /// <summary>
        /// Server
        /// </summary>
        public string Server
        {
            get { return GetValue<string>("Server"); }
            set { SetValue("Server", value); }
        }

        /// <summary>
        /// Database
        /// </summary>
        public string DataBase
        {
            get { return GetValue<string>("DataBase"); }
            set { SetValue("DataBase", value); }
        }

        /// <summary>
        /// Table
        /// </summary>
        public string Table
        {
            get { return GetValue<string>("Table"); }
            set { SetValue("Table", value); }
        }

        /// <summary>
        /// Condition
        /// </summary>
        public string Condition
        {
            get { return GetValue<string>("Condition"); }
            set { SetValue("Condition", value); }
        }

        /// <summary>
        /// Status
        /// </summary>
        public string Status
        {
            get { return GetValue<string>("Status"); }
            set { SetValue("Status", value); }
        }

        /// <summary>
        /// Unlike the other properties, this plain auto-property bypasses the keyed store. It holds
        /// the object that saves and retransfers send to the service.
        /// </summary>
        public TransfferTemplate TemplateTransffer { get; set; }
    }
}
