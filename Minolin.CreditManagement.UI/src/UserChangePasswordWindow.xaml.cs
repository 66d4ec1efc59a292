/*
 * Password change dialog: OK validates the three password boxes, then sends the session token with
 * hashed old and new passwords through an asynchronous socket call while a busy indicator shows.
 * The completion handler hides the indicator and closes the dialog with true when the server
 * returns 0. Any other result, or a transport error, keeps the dialog open with an error message.
 * Enter on OK and Escape on Cancel act like clicks.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for UserChangePasswordWindow.xaml
    /// </summary>
    public partial class UserChangePasswordWindow
    {
        ClientSocketClass prvClientSocket;
        public UserChangePasswordWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            // Subscribed before any request can be sent, so every completion reaches the handler
            // below.
            prvClientSocket.UserChangePasswordCompleted += prvClientSocket_UserChangePasswordCompleted;
        }
        void prvClientSocket_UserChangePasswordCompleted(object sender, ClientSocketClass.UserChangePasswordCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == 0)
                {
                    DialogResult = true;
                }
                else
                {
                    // A non-zero result is passed to App.GetMessage to pick the text shown.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                // Transport errors are logged and then shown with the message App.GetMessage
                // returns for null.
                Program.Logger.AddLog("Error in prvClientSocket_UserChangePassword", e.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order and stop at the first failure, and a box holding only spaces
            // counts as empty. The match test compares untrimmed text, so abc with a trailing
            // space differs from abc.
            if (uxOldPasswordBox.Password == null || uxOldPasswordBox.Password.Trim() == string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا رمز فعلی خود را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
            else if (uxNewPasswordBox.Password == null || uxNewPasswordBox.Password.Trim() == string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا رمز جدید خود را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
            else if (uxRepeatPasswordBox.Password == null || uxRepeatPasswordBox.Password.Trim() == string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا رمز جدید خود را تکرار نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
            else if (uxNewPasswordBox.Password != uxRepeatPasswordBox.Password)
            {
                ExMessageBoxWpf.Show("رمز عبور جدید و تکرار آن با یکدیگر مطابقت ندارند", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
            else
            {
                uxBusyIndicator.Show();
                // Only hashes leave the dialog, and the repeat box is not sent; the indicator
                // stays up until the completion handler hides it.
                prvClientSocket.UserChangePasswordAsync(App.Token, App.HashPassword(uxOldPasswordBox.Password), App.HashPassword(uxNewPasswordBox.Password));
            }
        }
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        private void uxOKButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // The click handler reads neither argument, so nulls are passed.
                uxOKButton_Click(null, null);
            }
        }
        private void uxCancelButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                uxCancelButton_Click(null, null);
            }
        }
    }
}
