/*
 * Shows the current announcements for the signed-in user in a child window. On load it shows a
 * busy indicator and requests the list with the user's token. The completion handler reports a
 * connection error or a lone -1 row as a message; otherwise it localizes type-5 target names and
 * binds the list as DataContext. Escape or the return button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Organization
{
    public partial class CurrentAnnouncement : ChildWindow
    {
        public CurrentAnnouncement()
        {
            InitializeComponent();
            // Subscribed here, before ChildWindow_Loaded issues the request, so the reply has a
            // handler; the field initializer has already created the client.
            prvOrganizatioClient.GetCurrentAnnoucementInfoesCompleted += new EventHandler<GetCurrentAnnoucementInfoesCompletedEventArgs>(prvOrganizatioClient_GetCurrentAnnoucementInfoesCompleted);
        }

        private Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient prvOrganizatioClient =
            new General.OrganizationServiceReference.OrganizationServiceClient();

        private void prvOrganizatioClient_GetCurrentAnnoucementInfoesCompleted(object sender, General.OrganizationServiceReference.GetCurrentAnnoucementInfoesCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                // A lone row with AnnouncementID -1 is treated as a failure marker rather than
                // data, and the busy indicator is hidden before the early return.
                if (e.Result.Count == 1 && e.Result[0].AnnouncementID == -1)
                {
                    Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                    uxBusyIndicator.Hide();
                    return;
                }

                foreach (var item in e.Result)
                {
                    // For type 5, TargetName holds a resource key and is replaced by its localized
                    // text.
                    if (item.AnnouncementType == 5)
                    {
                        item.TargetName = Minolin.Time.TextResource.Resources.ResourceManager.GetString(item.TargetName);
                    }
                }

                this.DataContext = e.Result;
            }
            else
            {
                Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();

        }

        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Setting DialogResult closes the ChildWindow with a false result.
                this.DialogResult = false;
            }
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
            prvOrganizatioClient.GetCurrentAnnoucementInfoesAsync(GlobalData.CurrentUser.Token);
        }

        private void uxReturnButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
