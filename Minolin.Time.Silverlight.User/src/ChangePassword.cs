/*
 * Shows a child window where the signed-in user changes their own password. The OK handler checks
 * the three byte-array fields of the bound view model for null and for a matching repeat. Any
 * problems are listed in the validation summary; otherwise the busy indicator is shown and the
 * asynchronous update is started. The completion handler, wired in the constructor, hides the
 * indicator. It then either closes the window with a true dialog result or shows a message for the
 * service's error type or for a connection error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// .فرم تغییر رمز کاربری جاری
    /// </summary> 
    public partial class CurrentUserChangePassword : ChildWindow
    {
        private Minolin.Time.Silverlight.General.UserServiceReference.UserServiceClient prvUserClient = new General.UserServiceReference.UserServiceClient();
        private ChangePassViewModel prvViewModel = new ChangePassViewModel();

        /// <summary>
        /// ایجاد یک نمونه جدید از فرم تغییر رمز کاربری جاری
        /// </summary>
        public CurrentUserChangePassword()
        {
            InitializeComponent();
            // Binding to the view model lets the password inputs fill the byte arrays that the OK
            // handler validates and sends.
            DataContext = prvViewModel;

            prvUserClient.UpdatePasswordCompleted += new EventHandler<General.UserServiceReference.UpdatePasswordCompletedEventArgs>(prvUserClient_UpdatePasswordCompleted);
        }

        private void prvUserClient_UpdatePasswordCompleted(object sender, General.UserServiceReference.UpdatePasswordCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // On a failed result, the message text is looked up in the resource manager under
                // the name of the returned ErrorType value.
                if (e.Result.IsSucceeded)
                {
                    // Setting DialogResult to true closes the child window, and callers can read
                    // it as success.
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        #region  ------------------  Event Handlers ------------------

        /// <summary>
        /// .متد رویداد دکمه کنسل
        /// </summary> 
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// متد رویداد دکمه  تائید
        /// </summary> 
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errorMessage = new List<string>();
            // This flag tracks only the two new-password fields, so the match check runs only when
            // both are present. If both are missing, two messages appear and no mismatch message
            // is added.
            bool isPasswordEntered = true;

            // A missing old password adds its own message but does not affect the flag, so the
            // new-password match is still checked.
            if (prvViewModel.OldPassword == null)
                errorMessage.Add(TextResource.Resources.PreviousPasswordNotEntere);

            if (prvViewModel.NewPassword == null)
            {
                errorMessage.Add(TextResource.Resources.PleaseEnterPassword);
                isPasswordEntered = false;
            }

            if (prvViewModel.NewPasswordRepeate == null)
            {
                errorMessage.Add(TextResource.Resources.PleaseEnterRepeatPassword);
                isPasswordEntered = false;
            }

            if (isPasswordEntered)
            {
                if (!GlobalClass.Equals(prvViewModel.NewPassword, prvViewModel.NewPasswordRepeate))
                    errorMessage.Add(TextResource.Resources.RepeatlyPasswordIsDifference);
            }

            if (errorMessage.Count > 0)
                uxValidationSummery.Show(errorMessage.ToArray());
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.Updating);
                // The window stays open with the busy indicator shown until the completion handler
                // runs. The user's token, the old and new password and the user ID are passed in
                // that order.
                prvUserClient.UpdatePasswordAsync(GlobalData.CurrentUser.Token, prvViewModel.OldPassword, prvViewModel.NewPassword, GlobalData.CurrentUser.UserID);

            }
        }
        #endregion ------------------ Event Handlers ------------------
    }

    public class ChangePassViewModel
    {
        public byte[] OldPassword { get; set; }
        public byte[] NewPassword { get; set; }
        public byte[] NewPasswordRepeate { get; set; }
    }
}
