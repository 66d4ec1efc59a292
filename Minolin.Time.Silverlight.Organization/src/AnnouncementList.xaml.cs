/*
 * Drives the announcement list screen. On load it asks the organization service for per-status
 * counts and turns them into named groups. When a group is picked, it fetches that group's
 * announcements. Adding, editing and removing go through dialogs or service calls, and their
 * results are patched into the loaded list and group counts locally rather than by reloading.
 * Group choice follows the dates: an announcement ending before today goes to group 3, one
 * starting after today to group 1, and any other to group 2. The busy indicator is shown before
 * each service call and hidden by that call's completion handler on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Organization
{
    public partial class AnnouncementList : UserControl
    {
        /// <summary>
        /// Set as the DataContext; every handler reads and writes the lists, counts and selections
        /// through it.
        /// </summary>
        AnnouncementListViewModel prvViewModel;
        /// <summary>
        /// One client per control, with its completion events wired once in the constructor, so
        /// each async call's result arrives at the matching handler below.
        /// </summary>
        OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        public AnnouncementList()
        {
            this.InitializeComponent();
            prvViewModel = new AnnouncementListViewModel();
            // Watching the view model lets a change of the selected group start a fetch of that
            // group's announcements.
            prvViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(prvViewModel_PropertyChanged);
            this.DataContext = prvViewModel;
            prvOrganizationClient.GetAnnouncementStatusCountCompleted += new EventHandler<GetAnnouncementStatusCountCompletedEventArgs>(prvOrganizationClient_GetAnnouncementStatusCountCompleted);
            prvOrganizationClient.GetAnnoucementInfoesCompleted += new EventHandler<GetAnnoucementInfoesCompletedEventArgs>(prvOrganizationClient_GetAnnoucementInfoesCompleted);
            prvOrganizationClient.RemoveAnnouncementCompleted += new EventHandler<RemoveAnnouncementCompletedEventArgs>(prvOrganizationClient_RemoveAnnouncementCompleted);
        }

        /// <summary>
        /// Runs after the server removal; the removed item comes back as UserState because
        /// uxRemoveButton_Click passes it as the third argument.
        /// </summary>
        void prvOrganizationClient_RemoveAnnouncementCompleted(object sender, RemoveAnnouncementCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    AnnouncementGroup xGroup = null;
                    AnnouncementInfo xAnnInfo = (AnnouncementInfo)e.UserState;
                    // Picks the group the item was counted in from its dates. For example, an item
                    // ending yesterday is in group 3, one starting tomorrow is in group 1, and one
                    // running today is in group 2. First throws if AnnouncementGroups lacks that
                    // ID.
                    if (xAnnInfo.EndDate < DateTime.Today)
                    {
                        xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 3);
                    }
                    else if (xAnnInfo.StartDate > DateTime.Today)
                    {
                        xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 1);
                    }
                    else
                    {
                        xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 2);
                    }
                    xGroup.GroupCount--;
                    prvViewModel.AnnouncementInfoes.Remove(xAnnInfo);
                }
                else
                {
                    // On a refused removal, the error type's name is used as the resource key for
                    // the message text.
                    SolmevelMessageBox.Show(Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.ServerConnentionError);
            }
            // Hidden on success, on refusal and on connection error alike.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A null group clears the announcement list; any other group starts a fetch whose result
        /// lands in prvOrganizationClient_GetAnnoucementInfoesCompleted.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedAnnouncementGroup")
            {
                if (prvViewModel.SelectedAnnouncementGroup == null)
                {
                    prvViewModel.AnnouncementInfoes = null;
                }
                else
                {
                    uxBusyIndicator.Show(Time.TextResource.Resources.LoadingData);
                    prvOrganizationClient.GetAnnoucementInfoesAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedAnnouncementGroup.ID);
                }
            }
        }

        void prvOrganizationClient_GetAnnoucementInfoesCompleted(object sender, GetAnnoucementInfoesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A reply of exactly one entry with AnnouncementID -1 is treated as a failed fetch
                // and shown as an error instead of being bound; an empty reply is bound as an
                // empty list.
                if (e.Result.Count == 1 && e.Result[0].AnnouncementID == -1)
                {
                    SolmevelMessageBox.Show(Time.TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.AnnouncementInfoes = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        void prvOrganizationClient_GetAnnouncementStatusCountCompleted(object sender, GetAnnouncementStatusCountCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Same rule as the announcement fetch: a lone entry with count -1 is treated as a
                // failure.
                if (e.Result.Count == 1 && e.Result[0].AnnoucementCount == -1)
                {
                    SolmevelMessageBox.Show(Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // Inner join of the status counts with the names from the AnnouncementStates
                    // resource, matching Status to ID. A status with no matching name yields no
                    // group, and neither does a named status the server did not return.
                    List<NameIDPair> xAnnouncementStates = ResourceUtility.CreateNameIDPair(this, "AnnouncementStates");
                    prvViewModel.AnnouncementGroups = e.Result.Join(xAnnouncementStates, n => n.Status, n => n.ID,
                        (m, n) => new AnnouncementGroup()
                        {
                            ID = (byte)n.ID,
                            GroupCount = m.AnnoucementCount,
                            GroupName = GlobalData.XmlConverter.Convert(n.Name),
                        }
                    ).ToList();
                }
            }
            else
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Clears both lists before asking for the counts again; the groups are rebuilt in the
        /// count completion handler, and announcements are fetched again only once a group is
        /// selected.
        /// </summary>
        private void Refresh()
        {
            uxBusyIndicator.Show(Time.TextResource.Resources.LoadingData);
            prvViewModel.AnnouncementInfoes = null;
            prvViewModel.AnnouncementGroups = null;
            prvOrganizationClient.GetAnnouncementStatusCountAsync(GlobalData.CurrentUser.Token);
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new announcement; Window_Closed handles the
            // result.
            AnnouncementWindow xWindow = new AnnouncementWindow(null);
            xWindow.Closed += Window_Closed;
            xWindow.Show();
        }

        /// <summary>
        /// Only an accepted dialog changes anything.
        /// </summary>
        void Window_Closed(object sender, EventArgs e)
        {
            AnnouncementWindow xWindow = (AnnouncementWindow)sender;
            if (xWindow.DialogResult.HasValue && xWindow.DialogResult.Value)
            {
                Announcement xAnnouncement = xWindow.Announcement;
                // The new item is added to the visible list only when it belongs to the selected
                // group: group 2 if it starts today, group 1 if it starts later. For example, a
                // start date of tomorrow adds the row with group 1 selected but not with group 2.
                if (prvViewModel.SelectedAnnouncementGroup != null)
                {
                    if ((prvViewModel.SelectedAnnouncementGroup.ID == 2 && xAnnouncement.StartDate == DateTime.Today)
                        || (prvViewModel.SelectedAnnouncementGroup.ID == 1 && xAnnouncement.StartDate > DateTime.Today))
                    {
                        prvViewModel.AnnouncementInfoes.Add(new AnnouncementInfo() { AnnouncementID = xAnnouncement.AnnouncementID, AnnouncementTitle = xAnnouncement.AnnouncementTitle, AnnouncementType = xAnnouncement.AnnouncementType, StartDate = xAnnouncement.StartDate, EndDate = xAnnouncement.EndDate, HasAccess = true });
                    }
                }
                // The count is raised whether or not the row was shown: group 2 for a start of
                // today, group 1 for any other start date.
                AnnouncementGroup xGroup = null;
                if (xAnnouncement.StartDate == DateTime.Today)
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 2);
                }
                else
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 1);
                }
                xGroup.GroupCount++;
            }
        }

        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedAnnouncementInfo == null)
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                // Items without HasAccess cannot be edited; rows added by Window_Closed are given
                // HasAccess true.
                if (prvViewModel.SelectedAnnouncementInfo.HasAccess == false)
                    SolmevelMessageBox.Show(Time.TextResource.Resources.NotAccessAccordingToRole);
                else
                {
                    AnnouncementWindow xWindow = new AnnouncementWindow(prvViewModel.SelectedAnnouncementInfo);
                    xWindow.Closed += Window_Update;
                    xWindow.Show();
                }
            }
        }

        /// <summary>
        /// Moves the edited item between groups in three steps: lower the count of the group its
        /// old dates put it in, adjust the visible list, then raise the count of the group chosen
        /// by the new start date. For example, an item starting next week, edited to start today
        /// with group 1 selected, takes one from group 1, is removed from the list and adds one to
        /// group 2.
        /// </summary>
        void Window_Update(object sender, EventArgs e)
        {
            AnnouncementWindow xWindow = (AnnouncementWindow)sender;
            if (xWindow.DialogResult.HasValue && xWindow.DialogResult.Value)
            {
                AnnouncementGroup xGroup = null;
                Announcement xUpdatedAnn = xWindow.Announcement;
                // The old dates are read before the item is overwritten below, so the decrement
                // hits its previous group.
                AnnouncementInfo xSelAnn = prvViewModel.SelectedAnnouncementInfo;
                if (xSelAnn.EndDate < DateTime.Today)
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 3);
                }
                else if (xSelAnn.StartDate > DateTime.Today)
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 1);
                }
                else
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 2);
                }
                xGroup.GroupCount--;
                if (prvViewModel.SelectedAnnouncementGroup != null)
                {
                    // With group 3 selected, the row is always removed, since the later branch
                    // keeps only rows whose new start date fits group 1 or 2.
                    if (prvViewModel.SelectedAnnouncementGroup.ID== 3)
                    {
                        prvViewModel.AnnouncementInfoes.Remove(prvViewModel.SelectedAnnouncementInfo);
                    }
                    else if ((prvViewModel.SelectedAnnouncementGroup.ID == 2 && xUpdatedAnn.StartDate == DateTime.Today)
                        || (prvViewModel.SelectedAnnouncementGroup.ID == 1 && xUpdatedAnn.StartDate > DateTime.Today))
                    {
                        // The existing row object is changed in place; its HasAccess is left as it
                        // was.
                        xSelAnn.AnnouncementID = xUpdatedAnn.AnnouncementID;
                        xSelAnn.AnnouncementTitle = xUpdatedAnn.AnnouncementTitle;
                        xSelAnn.AnnouncementType = xUpdatedAnn.AnnouncementType;
                        xSelAnn.StartDate = xUpdatedAnn.StartDate;
                        xSelAnn.EndDate = xUpdatedAnn.EndDate;
                    }
                    else
                    {
                        prvViewModel.AnnouncementInfoes.Remove(prvViewModel.SelectedAnnouncementInfo);
                    }
                }
                // Same rule as Window_Closed: a start of today counts in group 2, any other start
                // date in group 1.
                if (xUpdatedAnn.StartDate == DateTime.Today)
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 2);
                }
                else
                {
                    xGroup = prvViewModel.AnnouncementGroups.First(n => n.ID == 1);
                }
                xGroup.GroupCount++;
            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedAnnouncementInfo == null)
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                // The removal is sent only after a Yes in the confirmation. The selected item
                // rides along as UserState so the completion handler knows which row and group to
                // update.
                SolmevelMessageBox.Show(Time.TextResource.Resources.ConfirmRemove, Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(Time.TextResource.Resources.LoadingData);
                        prvOrganizationClient.RemoveAnnouncementAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedAnnouncementInfo.AnnouncementID, prvViewModel.SelectedAnnouncementInfo);
                    }
                });
            }
        }

        private void uxRegfreshButton_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void uxShowButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedAnnouncementInfo == null)
            {
                SolmevelMessageBox.Show(Time.TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                AnnouncementShowWindow xWindow = new AnnouncementShowWindow(prvViewModel.SelectedAnnouncementInfo);
                xWindow.Show();
            }
        }

        private void uxCurrentUserButton_Click(object sender, RoutedEventArgs e)
        {
            CurrentAnnouncement currentUserAnn = new CurrentAnnouncement();
            currentUserAnn.Show();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // No reload while GlobalData.IsLoggingOff is set.
            if (!GlobalData.IsLoggingOff)
            {
                Refresh();
            }
        }
    }
}
