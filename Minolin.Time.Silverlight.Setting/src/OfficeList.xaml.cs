/*
 * A Silverlight control that lists the authorized offices with their used counts, grouped by
 * organization, and lets the user add, edit or remove them. On Loaded it asks the organization
 * service for used counts. The completion handler joins the offices held in GlobalData with their
 * zones and with the returned counts to build the grid source. Add and edit go through an
 * OfficeWindow, while remove goes through the service; each change updates both the grid source
 * and GlobalData.AuthorizedOffices. Progress is raised with true when a service call starts and
 * with false when it completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using System.ComponentModel;
using System.Windows.Data;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
namespace Minolin.Time.Silverlight.Setting
{
    public partial class OfficeList : UserControl
    {
        /// <summary>
        /// Created only outside the design tool, together with its completion handlers.
        /// </summary>
        General.OrganizationServiceReference.OrganizationServiceClient prvOrganizationClient;
        // Starts empty, so a row added before the initial load finishes has a source to go
        // into; the load replaces it.
        ObservableCollection<OfficeUsedCountInfo> prvOfficeInfoGridSource = new ObservableCollection<OfficeUsedCountInfo>();
        /// <summary>
        /// Hosts can listen to this to show or hide a busy indicator around each service call.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progress;
        public OfficeList():this(false)
        { }

        /// <summary>
        /// In wizard mode the edit and remove buttons are collapsed, so only adding is offered.
        /// </summary>
        public OfficeList(bool isWizardMode)
        {
            InitializeComponent();
            if (!DesignerProperties.IsInDesignTool)
            {
                prvOrganizationClient = new General.OrganizationServiceReference.OrganizationServiceClient();
                prvOrganizationClient.GetAuthorizedOfficesUsedCountCompleted += new EventHandler<General.OrganizationServiceReference.GetAuthorizedOfficesUsedCountCompletedEventArgs>(prvOrganizationClient_GetAuthorizedOfficesUsedCountCompleted);
                prvOrganizationClient.RemoveOfficeCompleted += new EventHandler<General.OrganizationServiceReference.RemoveOfficeCompletedEventArgs>(prvOrganizationClient_RemoveOfficeCompleted);
                if (isWizardMode)
                    uxEditOfficeButton.Visibility = uxRemoveOfficeButton.Visibility = Visibility.Collapsed;
            }
        }

        #region Event
        private void prvOrganizationClient_GetAuthorizedOfficesUsedCountCompleted(object sender, General.OrganizationServiceReference.GetAuthorizedOfficesUsedCountCompletedEventArgs e)
        {
            // Progress is hidden before any branch, so the indicator clears on errors as well as
            // on success.
            OnProgress(false, null);
            if (e.Error == null)
            {
                // A result with exactly one row whose OfficeID is -1 is treated as the service's
                // failure signal, not as data.
                if (e.Result.Count == 1 && e.Result[0].OfficeID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // Both joins are inner joins, so an office whose ZoneID matches no authorized
                    // zone is dropped. The zone supplies the OrganizationID used for grouping.
                    // With three offices but counts for only two, the second join yields two rows.
                    var c = GlobalData.AuthorizedOffices.Join(GlobalData.AuthorizedZones, (n) => n.ZoneID, (m) => m.ZoneID, (a, b) => new { a.Description, a.OfficeID, a.OfficeName, b.OrganizationID, a.ZoneID });
                    // The collection is replaced, not cleared, so the grid still points at the old
                    // view until RefreshOfficeDataGrid rebinds it.
                    prvOfficeInfoGridSource = new ObservableCollection<OfficeUsedCountInfo>(
                        c.Join(e.Result, (n) => n.OfficeID, (m) => m.OfficeID, (a, b) => new OfficeUsedCountInfo
                        {
                            Description = a.Description,
                            OfficeID = a.OfficeID,
                            OfficeName = a.OfficeName,
                            OrganizationID = a.OrganizationID,
                            ZoneID = a.ZoneID,
                            UsedCount = b.UsedCount
                        }));
                   
                    RefreshOfficeDataGrid();
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        void prvOrganizationClient_RemoveOfficeCompleted(object sender, General.OrganizationServiceReference.RemoveOfficeCompletedEventArgs e)
        {
            OnProgress(false, null);
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The global list is matched by OfficeID, while the grid source is matched by
                    // reference. The reference is the same object that was passed as user state
                    // when the call started.
                    GlobalData.AuthorizedOffices.RemoveBy((n) => n.OfficeID == ((OfficeUsedCountInfo)e.UserState).OfficeID);
                    prvOfficeInfoGridSource.Remove((OfficeUsedCountInfo)e.UserState);
                }
                else
                {
                    // The name of the error type is used as the resource key for the message text.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }
        #endregion Event
        void OnProgress(bool isShow, string message) 
        {
            if (this.Progress != null)
                this.Progress(this, new ProgressEventArgs(isShow, message));
        }

        #region Button's Click
        private void uxAddOfficeButton_Click(object sender, RoutedEventArgs e)
        {
            var form = new OfficeWindow();
            form.Closed += (a,b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        // The new row and a matching Office entry are both added. The Office copy
                        // carries no OrganizationID or used count, because the Office type has no
                        // such fields here.
                        prvOfficeInfoGridSource.Add(form.OfficeInfo);
                        GlobalData.AuthorizedOffices.Add(new General.OrganizationServiceReference.Office
                        {
                            Description = form.OfficeInfo.Description,
                            OfficeID = form.OfficeInfo.OfficeID,
                            OfficeName = form.OfficeInfo.OfficeName,
                            ZoneID = form.OfficeInfo.ZoneID
                        });
                        RefreshOfficeDataGrid();
                    }
                };
            form.Show();
        }
        private void uxEditOfficeButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOfficeDataGrid.SelectedItem != null)
            {
                var item = uxOfficeDataGrid.SelectedItem as OfficeUsedCountInfo;
                // The window edits a clone, so a cancelled dialog leaves the row untouched. Only
                // Description, OfficeName and ZoneID are copied back on OK.
                var form = new OfficeWindow(item.Clone());
                form.Closed += (a, b) =>
                    {
                        if (form.DialogResult.HasValue && form.DialogResult.Value)
                        {
                            item.Description = form.OfficeInfo.Description;
                            item.OfficeName = form.OfficeInfo.OfficeName;
                            item.ZoneID = form.OfficeInfo.ZoneID;
                            // First throws InvalidOperationException if the global list has no
                            // office with this ID.
                            var tmp = GlobalData.AuthorizedOffices.First((n) => n.OfficeID == form.OfficeInfo.OfficeID);
                            tmp.Description = form.OfficeInfo.Description;
                            tmp.OfficeName = form.OfficeInfo.OfficeName;
                            tmp.ZoneID = form.OfficeInfo.ZoneID;
                            // The rebind regroups the rows, since the group view may not track
                            // property changes on existing items.
                            RefreshOfficeDataGrid();
                        }
                    };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }
        private void uxRemoveOfficeButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOfficeDataGrid.SelectedItem != null)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == DialogResult.Yes)
                    {
                        // The selection is read when the user answers the confirmation, not when
                        // the button was clicked.
                        var selectedItem = uxOfficeDataGrid.SelectedItem as OfficeUsedCountInfo;
                        OnProgress(true,Minolin.Time.TextResource.Resources.Removing);
                        // The item goes along as user state so the completion handler knows which
                        // row to remove.
                        prvOrganizationClient.RemoveOfficeAsync(GlobalData.CurrentUser.Token,selectedItem.OfficeID,selectedItem);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }
        #endregion Button's Click

        private void RefreshOfficeDataGrid()
        {
            // Clearing first makes the grid release the old view before the new one is assigned.
            uxOfficeDataGrid.ItemsSource = null;
            var tmp = new PagedCollectionView(prvOfficeInfoGridSource);
            // Each group's header text is supplied by uxOfficeDataGrid_GroupHeaderRequest.
            tmp.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxOfficeDataGrid.ItemsSource = tmp;
        }

        private void uxOfficeDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The group name is the boxed OrganizationID value. Unboxing to byte throws
            // InvalidCastException unless that property is a byte.
            var organID = (byte)e.CollectionViewGroup.Name;
            // First throws if the organization is absent from GlobalData.AuthorizedOrganizations.
            var org = GlobalData.AuthorizedOrganizations.First((n) => n.OrganizationID == organID);
            e.HeaderText = GlobalData.XmlConverter.Convert(org.OrganizationName);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The fetch is skipped while logging off and in the designer. Each later Loaded event
            // starts a fresh fetch, which replaces the grid source.
            if(!GlobalData.IsLoggingOff)
            if (!DesignerProperties.IsInDesignTool)
            {
                OnProgress(true, Minolin.Time.TextResource.Resources.LoadingData);
                prvOrganizationClient.GetAuthorizedOfficesUsedCountAsync(GlobalData.CurrentUser.Token);
            }
        }
    }
}
