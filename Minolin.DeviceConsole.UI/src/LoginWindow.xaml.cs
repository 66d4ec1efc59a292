/*
 * Runs the login dialog that Program.Main shows before the main window. A click validates the user
 * name, disables entry and sends the user name, password and UI culture asynchronously. The
 * completion handler re-enables entry and reports any error or non-Succeed result. On success it
 * stores the token, operator and user name on App, remembers the user name, and sets DialogResult
 * to true, which closes the window.
 */
using System.Threading;
using System.Windows;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Logs the operator in to the service; on success App.Token and App.CurrentOperator hold the
    /// session and the dialog returns true.
    /// </summary>
    public partial class LoginWindow : Window
    {
        private readonly ClientSocketClass prvClientSocket;
        private readonly LoginViewModel prvViewModel;

        public LoginWindow()
        {
            InitializeComponent();
            // IsEnterEnable is cleared while a login request is pending and set again when it
            // completes.
            prvViewModel = new LoginViewModel { FlowDirectionTab = App.FlowDirection, IsEnterEnable = true };
            DataContext = prvViewModel;
            // Prefills the user name saved after the last successful login.
            uxUserName.Text = ApplicationSettings.Instance.LastUserName;
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.LoginCompleted += prvClientSocket_LoginCompleted;
        }

        private void uxEnterButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty user name is rejected; an empty password is still sent.
            if (string.IsNullOrEmpty(uxUserName.Text))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_InvalidUserName, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
            }
            prvViewModel.IsEnterEnable = false;
            uxBusyIndicator.Show();
            // The culture name sent is the UI thread's current culture, such as "en-US".
            prvClientSocket.LoginAsync(uxUserName.Text, uxPassword.Password, Thread.CurrentThread.CurrentUICulture.Name, null);
        }

        private void prvClientSocket_LoginCompleted(object sender, ClientSocketClass.LoginCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // Entry is re-enabled before the outcome is checked, so the operator can retry after
            // any failure.
            prvViewModel.IsEnterEnable = true;
            if (e.Error != null)
            {
                Program.Logger.AddLog("Login", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConnectinonError, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
            }
            if (e.Result != Result.Succeed)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
            }
            // The session is stored only after Succeed. The user name is saved here so the next
            // start prefills it, and setting DialogResult ends ShowDialog with true.
            App.Token = e.NewToken;
            App.CurrentOperator = e.Operator;
            App.UserName = uxUserName.Text;
            ApplicationSettings.Instance.LastUserName = uxUserName.Text;
            ApplicationSettings.Instance.SaveData();
            DialogResult = true;
        }
    }
}
