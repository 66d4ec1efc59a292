/*
 * Lets the caller pick a user and asks the user service to reset that user's password. The
 * constructor hooks the completion event and can preset the user. The reset button checks that a
 * user is chosen, then sends the current session token with that user's ID. On completion the
 * window closes with a true result or shows an error message.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserResetPasswordWindow : ChildWindow
    {
        #region property
        /// <summary>
        /// One client per window, so the handler wired in the constructor receives the reply to
        /// each reset request.
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        #endregion

        #region constructor
        public UserResetPasswordWindow(Minolin.Time.Silverlight.General.UserServiceReference.UserInfo userInfo)
        {
            InitializeComponent();
            prvUserClient.ResetPasswordCompleted += new System.EventHandler<Minolin.Time.Silverlight.General.UserServiceReference.ResetPasswordCompletedEventArgs>(prvUserClient_ResetPasswordCompleted);
            if (userInfo != null)
            {
                uxUserSearchControl.UserInfo = userInfo;
            }
        }
       
        #endregion

        #region event handler

        #region user client
        void prvUserClient_ResetPasswordCompleted(object sender, Minolin.Time.Silverlight.General.UserServiceReference.ResetPasswordCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // Error is set when the call itself failed, so Result is read only when Error is null.
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Setting DialogResult closes the window and reports success to its opener.
                    this.DialogResult = true;
                }
                else
                {
                    // The enum name of ErrorType serves as the resource key, so each error type
                    // needs a matching text resource.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError, null);
            }
        }

        #endregion

        #region control
       
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> lprvErrorMessages = new List<string>();
            if (uxUserSearchControl.UserInfo == null)
            {
                lprvErrorMessages.Add(Minolin.Time.TextResource.Resources.PleaseSearchTheUser);
            }
            // Any collected message blocks the request and is shown in the validation summary
            // instead.
            if (lprvErrorMessages.Count > 0)
            {
                uxValidationSummery.Show(lprvErrorMessages.ToArray());
            }
            else
            {
                prvUserClient.ResetPasswordAsync(GlobalData.CurrentUser.Token, uxUserSearchControl.UserInfo.UserID);
            }
        }
        #endregion

        #endregion
    }
}
