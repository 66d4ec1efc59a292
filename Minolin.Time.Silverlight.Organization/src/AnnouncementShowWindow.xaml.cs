/*
 * Displays one announcement in a read-only child window. Loading shows the busy indicator and asks
 * the organization service for the announcement's extra info. When that reply arrives, the
 * announcement type and the current user's role decide the next step. The window either builds the
 * view at once, or sends a second request for workgroups, offices or organizations and passes the
 * first reply along as user state. Every path ends by hiding the busy indicator, and successful
 * paths assign an AnnouncementView as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

using Solmevel.Silverlight.Controls;
using System.Linq;
using Solmevel.Silverlight.Markup;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Organization
{
    public partial class AnnouncementShowWindow : ChildWindow
    {
        /// <summary>
        /// One client per service for the window's lifetime; the constructor attaches the
        /// completion handlers to them.
        /// </summary>
        private OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        private WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        /// <summary>
        /// Summary passed in by the caller; each completion handler reads it to build the view.
        /// </summary>
        private AnnouncementInfo prvAnnoucementInfo;
        /// <summary>
        /// Replaced by whichever handler builds a view last, and always the same object that
        /// becomes DataContext.
        /// </summary>
        private AnnouncementView prvView;

        public AnnouncementShowWindow(AnnouncementInfo announcementInfo)
        {
            InitializeComponent();

            prvAnnoucementInfo = announcementInfo;

            // Handlers are attached here, before ChildWindow_Loaded sends the first request, so
            // every completion reaches them.
            prvOrganizationClient.GetAnnoucementOtherInfoCompleted +=
                new System.EventHandler<GetAnnoucementOtherInfoCompletedEventArgs>(prvOrganizationClient_GetAnnoucementOtherInfoCompleted);

            prvOrganizationClient.GetOrganizationOfficesCompleted +=
                new System.EventHandler<GetOrganizationOfficesCompletedEventArgs>(prvOrganizationClient_GetOrganizationOfficesCompleted);

            prvOrganizationClient.GetOrganizationsCompleted +=
                new System.EventHandler<GetOrganizationsCompletedEventArgs>(prvOrganizationClient_GetOrganizationsCompleted);

            prvWorkGroupClient.GetWorkGroupInfoCompleted +=
                new System.EventHandler<Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetWorkGroupInfoCompletedEventArgs>(prvWorkGroupClient_GetWorkGroupInfoCompleted);
        }

        /// <summary>
        /// Handles the office list requested for office announcements. The join keeps only offices
        /// whose ID is also in info.Targets, dropping untargeted offices and target IDs with no
        /// matching office. For example, offices 3, 5, 8 and targets 5, 8, 9 give pairs for 5 and
        /// 8.
        /// </summary>
        private void prvOrganizationClient_GetOrganizationOfficesCompleted(object sender, GetOrganizationOfficesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A one-item list whose ID equals -1 is treated as a fetch failure instead of
                // data.
                if (e.Result.Count == 1 && e.Result[0].OfficeID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // The cast relies on the AnnouncementOtherInfo passed as the third argument to
                    // GetOrganizationOfficesAsync in the other-info handler.
                    AnnouncementOtherInfo info = (AnnouncementOtherInfo)e.UserState;

                    // Passing true stops the constructor from filling Targets, which are set on
                    // the next line from the service's list instead.
                    prvView = new AnnouncementView(prvAnnoucementInfo, info, true);
                    prvView.Targets = e.Result.Join(info.Targets,
                                                    n => n.OfficeID,
                                                    n => n,
                                                    (m, n) => new NameIDPair(m.OfficeID, m.OfficeName)).ToList();

                    DataContext = prvView;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            // Runs after both success and failure, so the indicator started on load is cleared
            // either way.
            uxBusyIndicator.Hide();
        }
        /// <summary>
        /// Same flow as the office handler, with workgroups joined on WorkGroupID against the
        /// target IDs carried in the user state.
        /// </summary>
        private void prvWorkGroupClient_GetWorkGroupInfoCompleted(object sender, GetWorkGroupInfoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    AnnouncementOtherInfo info = (AnnouncementOtherInfo)e.UserState;

                    prvView = new AnnouncementView(prvAnnoucementInfo, info, true);
                    prvView.Targets = e.Result.Join(info.Targets,
                                                    n => n.WorkGroupID,
                                                    n => n,
                                                    (m, n) => new NameIDPair(m.WorkGroupID, m.WorkGroupName)).ToList();

                    DataContext = prvView;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }
        /// <summary>
        /// Same flow for organizations, except the failure check compares the single ID with 255
        /// instead of -1.
        /// </summary>
        private void prvOrganizationClient_GetOrganizationsCompleted(object sender, GetOrganizationsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].OrganizationID == 255)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    AnnouncementOtherInfo info = (AnnouncementOtherInfo)e.UserState;

                    prvView = new AnnouncementView(prvAnnoucementInfo, info, true);
                    prvView.Targets = e.Result.Join(info.Targets,
                                                    n => n.OrganizationID,
                                                    n => n,
                                                    (m, n) => new NameIDPair(m.OrganizationID, m.OrganizationName)).ToList();

                    DataContext = prvView;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }
        /// <summary>
        /// First reply of the load chain; it decides whether a second request is needed before a
        /// view can be shown.
        /// </summary>
        private void prvOrganizationClient_GetAnnoucementOtherInfoCompleted(object sender, GetAnnoucementOtherInfoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // No follow-up request is sent on this path, so the indicator must be hidden here.
                if (e.Result.Targets.Count == 1 && e.Result.Targets[0] == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    uxBusyIndicator.Hide();
                }
                else
                {
                    // Only these three type and role pairs fetch names from a service; any other
                    // combination falls through to the final else.
                    if (prvAnnoucementInfo.AnnouncementType == (byte)AnnouncementType.ByWorkGroup &&
                        GlobalData.CurrentUser.RoleID == (int)RolesName.OrganizationAdmin)
                    {
                        // e.Result goes in as user state so the completion handler can read its
                        // Targets and build the view from it.
                        prvWorkGroupClient.GetWorkGroupInfoAsync(GlobalData.CurrentUser.Token,
                                                                 GlobalData.CurrentUser.OrganizationID,
                                                                 e.Result);
                    }
                    else if (prvAnnoucementInfo.AnnouncementType == (byte)AnnouncementType.ByOffice &&
                             GlobalData.CurrentUser.RoleID == (int)RolesName.OrganizationSuperviser)
                    {
                        prvOrganizationClient.GetOrganizationOfficesAsync(GlobalData.CurrentUser.Token,
                                                                          GlobalData.CurrentUser.OrganizationID,
                                                                          e.Result);
                    }
                    else if (prvAnnoucementInfo.AnnouncementType == (byte)AnnouncementType.ByOrganization &&
                             GlobalData.CurrentUser.RoleID == (int)RolesName.GroupSuperviser)
                    {
                        prvOrganizationClient.GetOrganizationsAsync(GlobalData.CurrentUser.Token, e.Result);
                    }
                    else
                    {
                        // Passing false lets the view resolve target names from the globally
                        // authorized lists instead of a service reply.
                        prvView = new AnnouncementView(prvAnnoucementInfo, e.Result, false);

                        DataContext = prvView;

                        uxBusyIndicator.Hide();
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Setting DialogResult closes the ChildWindow, so Escape dismisses it with a false result.
        /// </summary>
        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
            }
        }
        private void uxReturnButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Starts the load chain; the indicator stays visible until one of the completion handlers
        /// hides it.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);

            prvOrganizationClient.GetAnnoucementOtherInfoAsync(GlobalData.CurrentUser.Token,
                                                               prvAnnoucementInfo.AnnouncementID);
        }
    }    
}
