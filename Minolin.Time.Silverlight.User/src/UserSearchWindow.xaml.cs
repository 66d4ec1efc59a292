/*
 * Looks up a user's record by personnel code and shows it as the window's data context. A code
 * typed in the box (sent by the search button or the Enter key) or picked in the advanced search
 * dialog goes to the user service asynchronously with the current user's token. The completion
 * handler hides the busy indicator and clears the shown record. It then binds the result, or shows
 * a message for a failed call or a negative result ID. The edit button opens the bound record in a
 * separate window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserSearchWindow : ChildWindow
    {
        /// <summary>
        /// The constructor hooks this client's completion events, so replies to requests sent
        /// through it reach the handlers below.
        /// </summary>
        private UserServiceClient prvUserClient = new UserServiceClient();

        public UserSearchWindow()
        {
            InitializeComponent();
            prvUserClient.GetUserByPersonelCodeCompleted += new System.EventHandler<GetUserByPersonelCodeCompletedEventArgs>(prvUserClient_GetUserByPersonelCodeCompleted);
            prvUserClient.GetUserCardexCompleted += new System.EventHandler<GetUserCardexCompletedEventArgs>(prvUserClient_GetUserCardexCompleted);
        }


        /// <summary>
        /// Clears DataContext before checking the reply, so a failed or rejected lookup leaves no
        /// earlier user on screen and the edit button does nothing. IDs -1, -2 and -3 each show
        /// their own message, and any other ID binds the result.
        /// </summary>
        private void prvUserClient_GetUserCardexCompleted(object sender, GetUserCardexCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                DataContext = null;
                if (e.Result.UserID == -1) SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else if (e.Result.UserID == -2) SolmevelMessageBox.Show(TextResource.Resources.NotAccessAccordingToRole);
                else if (e.Result.UserID == -3) SolmevelMessageBox.Show(TextResource.Resources.UserNotFound);
                else DataContext = e.Result;
            }
            else SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Handles replies to the lookup by personnel code the same way as the cardex handler
        /// above.
        /// </summary>
        private void prvUserClient_GetUserByPersonelCodeCompleted(object sender, GetUserByPersonelCodeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                DataContext = null;
                if (e.Result.UserID == -1) SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else if (e.Result.UserID == -2) SolmevelMessageBox.Show(TextResource.Resources.NotAccessAccordingToRole);
                else if (e.Result.UserID == -3) SolmevelMessageBox.Show(TextResource.Resources.UserNotFound);
                else DataContext = e.Result;
            }
            else SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void uxAdvanceSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show(delegate(UserInfo userData)
            {
                if (userData != null)
                {
                    // Copies the picked code into the box first, so the request and the visible
                    // field hold the same code.
                    this.uxPersonelCodeTextBox.Text = userData.PersonelCode;

                    this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                    this.prvUserClient.GetUserCardexAsync(GlobalData.CurrentUser.Token, this.uxPersonelCodeTextBox.Text);
                }
            });
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Trimming writes back to the box, so a code made only of spaces becomes empty and is
            // rejected below before any request is sent.
            this.uxPersonelCodeTextBox.Text = this.uxPersonelCodeTextBox.Text.Trim();
            if (this.uxPersonelCodeTextBox.Text == string.Empty)
            {
                this.uxValidationSummery.Show(TextResource.Resources.PleaseEnterPersonelCode);
                return;
            }

            this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
            this.prvUserClient.GetUserCardexAsync(GlobalData.CurrentUser.Token, this.uxPersonelCodeTextBox.Text);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxPersonelCodeTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Reuses the search handler, which reads neither argument, so passing null is
            // harmless.
            if (e.Key == Key.Enter) uxSearchButton_Click(null, null);
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            // DataContext is null until a lookup succeeds, so the button does nothing before then.
            if (DataContext != null)
            {
                UserWindow window = new UserWindow(DataContext as UserInfo);
                window.Show();
            }
        }
    }
}
