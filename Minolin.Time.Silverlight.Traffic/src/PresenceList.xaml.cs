/*
 * Shows a live list of users and their first and last traffic, and can open a report built from
 * the same filters. When the Loaded event fires with the setting off, it loads reference data
 * through a chain of service calls: organizations, then work groups, then offices, then zones.
 * Each completed handler stores its result in the view model and starts the next call, and only
 * the last one or a failure hides the busy indicator. The Start button checks the time windows and
 * fetches the user list. A one-shot timer then requests details, and each reply starts the timer
 * again until the view model's IsEnded is set. The view model is the DataContext and the state
 * that all handlers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General.TrafficServiceReference;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Controls;
using System.Threading;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.Windows.Browser;
using Minolin.Time.Silverlight.General.ReportServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    public partial class PresenceList : UserControl
    {
        /// <summary>
        /// Shared by the Start call and every poll; its completion handlers are attached once, in
        /// the constructor.
        /// </summary>
        Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficServiceClient prvClient = new Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficServiceClient();
        /// <summary>
        /// Used only for the second step of the reference-data chain.
        /// </summary>
        Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupServiceClient prvWorkGroupClient = new Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupServiceClient();
        /// <summary>
        /// Used for the first, third and fourth steps of the chain: organizations, offices and
        /// zones.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient prvOrganizationClient = new Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient();


        /// <summary>
        /// Bound as DataContext, so filter fields read by the calls below come from the bound
        /// controls, and lists written here show up in them.
        /// </summary>
        PresenceListViewModel prvViewModel = new PresenceListViewModel();
        /// <summary>
        /// A one-shot timer that drives polling; it never has a period, so each tick happens only
        /// after an explicit Change.
        /// </summary>
        Timer prvTimer;

        public PresenceList()
        {
            InitializeComponent();

            prvClient.GetTrafficPanelUsersCompleted += new EventHandler<GetTrafficPanelUsersCompletedEventArgs>(prvClient_GetTrafficPanelUsersCompleted);
            prvClient.GetTrafficPanelDetailsCompleted += new EventHandler<GetTrafficPanelDetailsCompletedEventArgs>(prvClient_GetTrafficPanelDetailsCompleted);

            prvWorkGroupClient.GetWorkGroupsCompleted += new EventHandler<Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetWorkGroupsCompletedEventArgs>(prvWorkGroupClient_GetWorkGroupsCompleted);
            prvOrganizationClient.GetOrganizationsCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetOrganizationsCompletedEventArgs>(prvOrganizationClient_GetOrganizationsCompleted);
            prvOrganizationClient.GetOfficesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetOfficesCompletedEventArgs>(prvOrganizationClient_GetOfficesCompleted);
            prvOrganizationClient.GetZonesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetZonesCompletedEventArgs>(prvOrganizationClient_GetZonesCompleted);
            // A Timer built with only a callback has an infinite due time, so nothing fires until
            // a user list arrives and calls Change.
            prvTimer = new Timer(TimerCallback);

            DataContext = prvViewModel;
            // When the setting is off, the grid columns at positions 4 and 5 are hidden; these
            // positions depend on the column order in the XAML.
            if (!GlobalData.Settings.HasControlPresencePanel) {
                this.uxDataGrid.Columns[4].Visibility = Visibility.Collapsed;
                this.uxDataGrid.Columns[5].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Last step of the chain, so it hides the busy indicator on every outcome. On success it
        /// narrows the full lists to the current user's organization.
        /// </summary>
        void prvOrganizationClient_GetZonesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetZonesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A reply holding only a zone with ID -1 is the service's failure marker, not real
                // data.
                if (e.Result.Count == 1 && e.Result[0].ZoneID == -1)
                {
                    MessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    this.prvViewModel.Zones = e.Result.ToList();
                    // Relies on AllWorkGroups having been stored by the work-group step earlier in
                    // the chain.
                    this.prvViewModel.WorkGroups = this.prvViewModel.AllWorkGroups.Where(n => n.OrganizationID == GlobalData.CurrentUser.OrganizationID).ToList();
                    // An office is kept when some zone has the same ZoneID and belongs to the
                    // user's organization; e.g. with zones 1 (org 3) and 2 (org 5) and user org 3,
                    // offices in zone 2 are dropped.
                    this.prvViewModel.Offices = this.prvViewModel.AllOffices.Where(n => this.prvViewModel.Zones.Any(m => m.OrganizationID == GlobalData.CurrentUser.OrganizationID && m.ZoneID == n.ZoneID)).ToList();
                }
            }
            else
            {
                MessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Third step: keeps every office unfiltered, because filtering needs the zones that the
        /// next call brings. The busy indicator stays up on success, since the chain goes on.
        /// </summary>
        void prvOrganizationClient_GetOfficesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetOfficesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single office with ID -1 marks a fetch failure on the service side.
                if (e.Result.Count == 1 && e.Result[0].OfficeID == -1)
                {
                    uxBusyIndicator.Hide();
                    MessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    this.prvViewModel.AllOffices = e.Result.ToList();
                    this.prvOrganizationClient.GetZonesAsync(GlobalData.CurrentUser.Token);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                MessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// First step of the chain. A reply holding one organization with ID 255 is treated as the
        /// failure reply.
        /// </summary>
        void prvOrganizationClient_GetOrganizationsCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetOrganizationsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].OrganizationID == 255)
                {
                    uxBusyIndicator.Hide();
                    MessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // Copies only the name and ID of each organization into new objects, and drops
                    // any other fields of the service type.
                    this.prvViewModel.Organizations = e.Result.Select(n => new General.OrganizationServiceReference.Organization() { OrganizationName = n.OrganizationName, OrganizationID = n.OrganizationID }).ToList();
                    this.prvWorkGroupClient.GetWorkGroupsAsync(GlobalData.CurrentUser.Token);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                MessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Second step: stores every work group, then asks for offices. A lone work group with ID
        /// -1 marks failure.
        /// </summary>
        void prvWorkGroupClient_GetWorkGroupsCompleted(object sender, Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetWorkGroupsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                {
                    uxBusyIndicator.Hide();
                    MessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    this.prvViewModel.AllWorkGroups = e.Result.ToList();
                    this.prvOrganizationClient.GetOfficesAsync(GlobalData.CurrentUser.Token);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                MessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Handles each poll reply by copying detail fields onto the user objects already in the
        /// list, matched by UserID, so grid rows update in place. The next poll is scheduled even
        /// when this call failed, so a network error does not stop polling.
        /// </summary>
        void prvClient_GetTrafficPanelDetailsCompleted(object sender, GetTrafficPanelDetailsCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    // The reply is applied only when it is not empty and its first item has a
                    // positive UserID; a -1 failure marker therefore changes nothing.
                    if (e.Result.Count > 0 && e.Result[0].UserID > 0)
                    {
                        // Any exception while applying items is swallowed, so the items before it
                        // stay applied and polling goes on.
                        try
                        {
                            foreach (var item in e.Result)
                            {
                                // A returned user that is not in the current list is skipped, and
                                // the remaining items in this reply are still applied.
                                var cUser = this.prvViewModel.Users.FirstOrDefault(n => n.UserID == item.UserID);
                                if (cUser == null)
                                {
                                    continue;
                                }
                                cUser.Last = item.Last;
                                cUser.Count = item.Count;
                                cUser.Presence = item.Presence;
                                cUser.First = item.First;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Rescheduling only after a reply keeps at most one request in flight. The
                // one-second gap runs from reply to next request, so it is not a fixed rate; -1 as
                // the period keeps the timer one-shot.
                if (!this.prvViewModel.IsEnded)
                {
                    prvTimer.Change(1000, -1);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner loop, such as reading e.Result from a faulted
                // call, and shows them. No reschedule follows in that case.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reply to the Start request. Its result becomes the fixed set of rows for this run, and
        /// only success starts polling.
        /// </summary>
        void prvClient_GetTrafficPanelUsersCompleted(object sender, GetTrafficPanelUsersCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single user with ID -1 is the failure marker.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // Replaces the whole list; later detail replies update only users present
                    // here.
                    prvViewModel.Users = e.Result;
                    // The first detail poll runs one second after the list arrives.
                    prvTimer.Change(1000, -1);
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the work is moved to the UI thread through the
        /// Dispatcher before it reads the view model or calls the service.
        /// </summary>
        private void TimerCallback(object state)
        {

            Dispatcher.BeginInvoke(() =>
            {
                // Office, work group, personnel code and presence flag are read again at each
                // tick, so changing them mid-run changes which details come back. The row set
                // stays as fetched, and the time windows are not sent.
                prvClient.GetTrafficPanelDetailsAsync(GlobalData.CurrentUser.Token, GlobalData.CurrentUser.OrganizationID, this.prvViewModel.SelectedOffice == null ? null : (int?)this.prvViewModel.SelectedOffice.OfficeID
                    , this.prvViewModel.SelectedWorkGroup == null ? null : (int?)this.prvViewModel.SelectedWorkGroup.WorkGroupID, this.prvViewModel.PersonnelCode, this.prvViewModel.IsJustPresence);
            });
        }

        /// <summary>
        /// Toggles between starting and stopping a run, based on IsEnded.
        /// </summary>
        private void uxStartButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.IsEnded)
            {
                TimeSpan? firstFrom = null;
                TimeSpan? firstTo = null;
                TimeSpan? lastFrom = null;
                TimeSpan? lastTo = null;

                List<string> errorList = new List<string>();

                // A window is checked only when it is enabled; a disabled window sends null
                // bounds. From equal to To passes, but 09:00 to 08:00 adds an error.
                if (this.prvViewModel.FirstTrafficEnabled)
                {
                    if (this.prvViewModel.FirstTrafficFromTime > this.prvViewModel.FirstTrafficToTime)
                    {
                        errorList.Add(Minolin.Time.TextResource.Resources.FirstTrafficFromAndToNotValid);                        
                    }
                    else
                    {
                        firstFrom = this.prvViewModel.FirstTrafficFromTime;
                        firstTo = this.prvViewModel.FirstTrafficToTime; 
                    }
                }

                if (this.prvViewModel.LastTrafficEnabled)
                {
                    if (this.prvViewModel.LastTrafficFromTime > this.prvViewModel.LastTrafficToTime)
                    {
                        errorList.Add(Minolin.Time.TextResource.Resources.LastTrafficFromAndToNotValid);                        
                    }
                    else
                    {
                        lastFrom = this.prvViewModel.LastTrafficFromTime;
                        lastTo = this.prvViewModel.LastTrafficToTime; 
                    }
                }
                
                // Both window errors can be collected and shown together; no request is sent while
                // any is present.
                if (errorList.Count == 0)
                {
                    // Cleared before the request so the poll handler keeps rescheduling once the
                    // user list arrives.
                    this.prvViewModel.IsEnded = false;

                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);

                    this.prvClient.GetTrafficPanelUsersAsync(
                        GlobalData.CurrentUser.Token,
                        GlobalData.CurrentUser.OrganizationID,
                        this.prvViewModel.SelectedOffice == null ? null : (int?)this.prvViewModel.SelectedOffice.OfficeID,
                        this.prvViewModel.SelectedWorkGroup == null ? null : (int?)this.prvViewModel.SelectedWorkGroup.WorkGroupID,
                        this.prvViewModel.PersonnelCode,
                        this.prvViewModel.IsJustPresence,
                        firstFrom,
                        firstTo,
                        lastFrom,
                        lastTo
                        );                    
                }
                else
                {
                    uxValidationSummary.Show(errorList.ToArray());
                }
            }
            else
            {
                // Stopping does not cancel the timer: a pending tick still sends one request, and
                // its reply is applied but does not reschedule.
                this.prvViewModel.IsEnded = true;
            }
        }

        /// <summary>
        /// With the setting off, the organization chain loads all reference lists. With it on, only
        /// the authorized organizations are assigned here, and no work groups, offices or zones are
        /// loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GlobalData.Settings.HasControlPresencePanel)
            {
                this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                this.prvOrganizationClient.GetOrganizationsAsync(GlobalData.CurrentUser.Token);
            }
            else
                prvViewModel.Organizations = GlobalData.AuthorizedOrganizations.ToList();
        }

        private void uxReportButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errorList = new List<string>();                              

            if (errorList.Count == 0)
            {
                // One condition per filter, keyed by OutputID and all typed Time whatever their
                // value. They use the same filters the Start button sends, with the time bounds
                // nulled when a window is disabled.
                List<ReportCondition> conds = new List<ReportCondition>() 
                { 
                    new ReportCondition { 
                        OutputID = 1, 
                        Type = ConditionType.Time, 
                        ConditionValue = GlobalData.CurrentUser.OrganizationID
                   },
                    new ReportCondition { 
                        OutputID = 2, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.SelectedWorkGroup == null ? null : (int?)this.prvViewModel.SelectedWorkGroup.WorkGroupID
                    },
                    new ReportCondition { 
                        OutputID = 3, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.SelectedOffice == null ? null : (int?)this.prvViewModel.SelectedOffice.OfficeID
                    },
                    new ReportCondition { 
                        OutputID = 4, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.IsJustPresence
                    },                     
                    new ReportCondition { 
                        OutputID = 15, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.PersonnelCode
                    },
                    new ReportCondition { 
                        OutputID = 7, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.FirstTrafficEnabled ? (TimeSpan?)this.prvViewModel.FirstTrafficFromTime : null
                    },
                    new ReportCondition { 
                        OutputID = 8, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.FirstTrafficEnabled ? (TimeSpan?)this.prvViewModel.FirstTrafficToTime : null
                    },
                    new ReportCondition { 
                        OutputID = 9, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.LastTrafficEnabled ? (TimeSpan?)this.prvViewModel.LastTrafficFromTime : null 
                    },
                    new ReportCondition { 
                        OutputID = 10, 
                        Type = ConditionType.Time, 
                        ConditionValue = this.prvViewModel.LastTrafficEnabled ? (TimeSpan?)this.prvViewModel.LastTrafficToTime : null 
                    }
                };

                // FullName is formed as first name, a space, then last name, e.g. "Ann Lee".
                var reportParam = new ReportParam
                {
                    ReportTemplateInfo = new ReportTemplateInfo() { ReportTemplateID = -2 },
                    Conditions = conds.ToObservableCollection<ReportCondition>(),
                    Token = GlobalData.CurrentUser.Token,
                    FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                    UICulture = GlobalData.UICulture
                };

                // The report goes through the host page: the serialized parameters are
                // Base64-encoded into the value of the element with ID "hidden", and then the form
                // with ID "reportForm" is submitted. Both elements must exist on the page.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(reportParam)));

                ((ScriptObject)HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
            }
            else
            {
                uxValidationSummary.Show(errorList.ToArray());
            }
        }

        private void uxBusyIndicator_OnHiding(object sender, CancellableEventArgs e)
        {

        }

    }
}
