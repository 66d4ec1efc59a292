/*
 * A dialog that creates or edits an announcement. Without an AnnouncementInfo it starts with an
 * empty view model; with one, on load it asks the organization service for the announcement's
 * other data and builds the view model from the reply. The OK button checks the view model's
 * fields and gathers every message. Only when there are none does it build an Announcement and
 * send it with an asynchronous add or edit call, chosen by whether info was supplied. Each
 * completion handler hides the busy indicator and closes the dialog with a true result only on
 * success; otherwise it shows a message.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using TextResources = Minolin.Time.TextResource.Resources;

#endregion

namespace Minolin.Time.Silverlight.Organization
{
    public partial class AnnouncementWindow : ChildWindow
    {
        /// <summary>
        /// One client serves the fetch, add and edit calls, and each of their completion events is
        /// subscribed once in the constructor.
        /// </summary>
        private readonly OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        /// <summary>
        /// Null means create mode; the Loaded handler and the OK button both branch on it.
        /// </summary>
        private AnnouncementInfo prvAnnoucementInfo;
        /// <summary>
        /// Stays null until Loaded creates it in create mode, or until the fetch completes
        /// successfully in edit mode.
        /// </summary>
        private AnnouncementViewModel prvViewModel;

        public AnnouncementWindow(AnnouncementInfo announcementInfo)
        {
            InitializeComponent();

            prvAnnoucementInfo = announcementInfo;
            // Subscribing here, before Loaded starts the fetch, ensures the completion handler is
            // attached when the reply arrives.
            prvOrganizationClient.GetAnnoucementOtherInfoCompleted +=
                prvOrganizationClient_GetAnnoucementOtherInfoCompleted;
            prvOrganizationClient.AddAnnouncementCompleted += prvOrganizationClient_AddAnnouncementCompleted;
            prvOrganizationClient.EditAnnouncementCompleted += prvOrganizationClient_EditAnnouncementCompleted;
        }

        private void prvOrganizationClient_EditAnnouncementCompleted(object sender, EditAnnouncementCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    DialogResult = true;
                }
                else
                {
                    // The name of the error type is used as the resource key, so the message shown
                    // is the text stored under that name.
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void prvOrganizationClient_AddAnnouncementCompleted(object sender, AddAnnouncementCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The server returns the new ID as text in Value; int.Parse throws if it is
                    // not integer text. Writing it into Announcement lets the caller read the
                    // saved ID after the dialog closes.
                    Announcement.AnnouncementID = int.Parse(e.Result.Value);
                    DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void prvOrganizationClient_GetAnnoucementOtherInfoCompleted(object sender,
                                                                            GetAnnoucementOtherInfoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A reply holding exactly one target equal to -1 is treated as a failed fetch. No
                // view model is built, so a later OK click shows FetchException.
                if (e.Result.Targets.Count == 1 && e.Result.Targets[0] == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    prvViewModel = new AnnouncementViewModel(prvAnnoucementInfo, e.Result);
                    DataContext = prvViewModel;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Null here means the load has not finished or failed, so there is nothing to validate
            // or save.
            if (prvViewModel == null)
            {
                SolmevelMessageBox.Show(TextResources.FetchException);
                return;
            }
            var errors = new List<string>();
            if (prvViewModel.AnnouncementTitle == null || prvViewModel.AnnouncementTitle.Trim() == "")
            {
                errors.Add(TextResources.PleaseEnterTitle);
            }
            else
            {
                // The trimmed title is written back so the saved announcement carries no
                // surrounding whitespace.
                prvViewModel.AnnouncementTitle = prvViewModel.AnnouncementTitle.Trim();
            }
            if (prvViewModel.AnnouncementType == null)
            {
                errors.Add(TextResources.PleaseSelectAnnoncementType);
            }
            if (prvViewModel.HasOrganization)
            {
                if (prvViewModel.SelectedOrganization == null)
                {
                    errors.Add(TextResources.PleaseSelectOrganization);
                }
            }
            // Type 5 is exempt from needing a selected target. A null type casts to null, which is
            // not 5, so the target check still runs.
            if (((int?)prvViewModel.AnnouncementType != 5) &&
                (prvViewModel.Targets == null || !prvViewModel.Targets.Any(n => n.Select)))
            {
                errors.Add(TextResources.PleaseSelectAtLeastOneTarget);
            }
            if (prvViewModel.StartDate == null)
            {
                errors.Add(TextResources.PleaseEnterStartDate);
            }
            else if (prvViewModel.StartDate < DateTime.Today)
            {
                errors.Add(TextResources.StartDateIsBeforeToday);
            }

            if (prvViewModel.EndDate == null)
            {
                errors.Add(TextResources.PleaseEnterEndDate);
            }
            else if (prvViewModel.EndDate < DateTime.Today)
            {
                errors.Add(TextResources.EndDateIsBeforeToday);
            }

            // This runs only when both dates are present, and equal start and end dates pass.
            if (prvViewModel.EndDate != null && prvViewModel.StartDate != null &&
                prvViewModel.StartDate > prvViewModel.EndDate)
            {
                errors.Add(TextResources.StartDateShouldBeLessThanEndDate);
            }

            if (prvViewModel.Content == null || prvViewModel.Content.Trim() == "")
            {
                errors.Add(TextResources.PleaseEnterAnnouncementContent);
            }
            else
            {
                prvViewModel.Content = prvViewModel.Content.Trim();
            }

            // All collected messages are shown together, and nothing is sent to the server.
            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
                return;
            }

            // Announcement is set before the async call so that AddAnnouncementCompleted can put
            // the new ID on this same object.
            Announcement = prvViewModel.ToAnnouncement();
            if (prvAnnoucementInfo == null)
            {
                uxBusyIndicator.Show(TextResources.Inserting);
                prvOrganizationClient.AddAnnouncementAsync(GlobalData.CurrentUser.Token, Announcement);
            }
            else
            {
                uxBusyIndicator.Show(TextResources.Updating);
                prvOrganizationClient.EditAnnouncementAsync(GlobalData.CurrentUser.Token, Announcement);
            }
        }

        /// <summary>
        /// Holds the announcement that was sent; callers read it after a true DialogResult.
        /// </summary>
        public Announcement Announcement { get; private set; }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// In create mode no server call is needed; edit mode shows the busy indicator until
        /// GetAnnoucementOtherInfoCompleted hides it.
        /// </summary>
        private void MinolinChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (prvAnnoucementInfo == null)
            {
                prvViewModel = new AnnouncementViewModel();
                DataContext = prvViewModel;
            }
            else
            {
                uxBusyIndicator.Show(TextResources.LoadingData);
                prvOrganizationClient.GetAnnoucementOtherInfoAsync(GlobalData.CurrentUser.Token,
                                                                   prvAnnoucementInfo.AnnouncementID);
            }
        }
    }
}
