/*
 * Lets the user pick someone in the search control and sends a request, with a false flag, to
 * update that user's deleted state. OK starts the asynchronous call. The handler wired in the
 * constructor closes the dialog with true only when the call has no error and reports success.
 * Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Controls;
namespace Minolin.Time.Silverlight.User
{
    public partial class RestoreEmployee : ChildWindow
    {
        /// <summary>
        /// The completion handler attached in the constructor is on this client, so it receives
        /// this window's request.
        /// </summary>
        General.UserServiceReference.UserServiceClient prvUserService = new General.UserServiceReference.UserServiceClient();
       
        public RestoreEmployee()
        {
            InitializeComponent();
            prvUserService.EditUserDeletedCompleted += new EventHandler<General.UserServiceReference.EditUserDeletedCompletedEventArgs>(prvUserService_EditUserDeletedCompleted);
        }

        void prvUserService_EditUserDeletedCompleted(object sender, General.UserServiceReference.EditUserDeletedCompletedEventArgs e)
        {
            // On an error or a failed result the dialog stays open and no message is shown.
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.DialogResult = true;
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {

            // With no user selected, nothing is sent and the dialog stays open.
            if (uxSearchUser.UserID.HasValue)
            {
                prvUserService.EditUserDeletedAsync(GlobalData.CurrentUser.Token, uxSearchUser.UserID.Value, false);
            }
            
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxSearchUser_UserIDChanged(object sender, ResultEventArgs e)
        {
            if (e.UserInfo != null)
            {
               
            }
        }
    }
}
