/*
 * Dialog that lets the signed-in operator change their password through ClientSocketClass. The
 * constructor shows the operator's name from App.CurrentOperator. The save button checks the three
 * password boxes locally and starts an asynchronous ChangePassword call. The completed handler
 * closes the dialog on success, or reports the error and keeps it open.
 */
using System.Windows;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ChangePasswordWindow.xaml
    /// </summary>
    public partial class ChangePasswordWindow
    {
        private readonly ClientSocketClass prvClientSocket;
        private readonly ChangePasswordViewModel prvViewModel;
        public ChangePasswordWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            // App.CurrentOperator must be set before this window is created, because its FirstName
            // and LastName are read here without a null check.
            prvViewModel = new ChangePasswordViewModel
                        {
                            NameAndFamily = string.Format("{0} {1}", App.CurrentOperator.FirstName,
                                                          App.CurrentOperator.LastName)
                        };
            DataContext = prvViewModel;
            prvClientSocket.ChangePasswordCompleted += prvClientSocket_ChangePasswordCompleted;
        }

        void prvClientSocket_ChangePasswordCompleted(object sender, ClientSocketClass.ChangePasswordCompletedEventArgs e)
        {
            uxBusyIndecator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    try
                    {
                        // The same guarded DialogResult set as in the other dialogs: the exception
                        // thrown when the window was not shown modally is ignored.
                        DialogResult = true;
                    }
                    catch { }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void uxSavebutton_Click(object sender, RoutedEventArgs e)
        {
            // A null operator, an empty current or new password, and a mismatched confirmation all
            // lead to the same mismatch message below.
            if (App.CurrentOperator != null && !string.IsNullOrEmpty(uxCurrentPassword.Password) &&
                !string.IsNullOrEmpty(uxNewPassword.Password) && uxNewPassword.Password == uxConfirmPassword.Password)
            {
                // The operator's Timestamp is sent with the request, and null is passed as user
                // state because the completed handler does not read it.
                prvClientSocket.ChangePasswordAsync(App.Token, App.CurrentOperator.ID, uxCurrentPassword.Password,uxNewPassword.Password, App.CurrentOperator.Timestamp, null);
                uxBusyIndecator.Show();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_RepeatlyPasswordIsDifference, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch { }
        }
    }
}
