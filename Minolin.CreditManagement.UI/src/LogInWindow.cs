/*
 * Runs the login flow: it validates the user name and password, sends a login request with a
 * hashed password, and on success stores the token, user and access rights in application state.
 * When a default reader ID is saved locally, a callback registration is sent next, and its result
 * decides whether the saved reader is cleared before the main window opens. Without a saved reader
 * the main window opens directly. Both replies arrive on handlers attached in the constructor, and
 * each failure path hides the busy indicator and shows a message instead of proceeding.
 */
using Minolin.Presentation.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for LogInWindow.xaml
    /// </summary>
    public partial class LogInWindow : Window
    {
        /// <summary>
        /// One client per login window, reused for the login request and the follow-up callback
        /// registration.
        /// </summary>
        private ClientSocket.ClientSocketClass prvClientSocket;

        public LogInWindow()
        {

            InitializeComponent();

            prvClientSocket = new ClientSocket.ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);


            prvClientSocket.LoginCompleted += prvClientSocket_LoginCompleted;
            prvClientSocket.SetCallBackCompleted += prvClientSocket_SetCallBackCompleted;
        }

        /// <summary>
        /// Second step of a successful login. Only ProductNotActivated stops here; every other
        /// result, including the two reader conflicts, goes on to open MainWindow.
        /// </summary>
        private void prvClientSocket_SetCallBackCompleted(object sender, ClientSocket.ClientSocketClass.SetCallBackCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if(e.Result == ClientSocket.Result.ProductNotActivated)
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.Show("برنامه فعالسازی نشده است.");
                }
                else
                {
                    // In both conflict cases the saved reader ID is cleared and persisted, so the
                    // next login skips callback registration.
                    if (e.Result == ClientSocket.Result.ReaderAlreadyAttached)
                    {
                        ExMessageBoxWpf.Show("دستگاه انتخاب شده شما توسط فرد دیگری قبلا  به عنوان دستگاه محلی انتخاب شده است");
                        LocalSetting.Instance.DefaultReaderID = null;
                        LocalSetting.Instance.SaveData();
                    }
                    else if (e.Result == ClientSocket.Result.DefaultReaderChanged)
                    {
                        ExMessageBoxWpf.Show("دستگاه انتخاب شده شما دیگر محلی نمی باشد، لطفا دستگاه دیگری را به عنوان محلی انتخاب نمایید");
                        LocalSetting.Instance.DefaultReaderID = null;
                        LocalSetting.Instance.SaveData();
                    }


                    // Opening the main window before Close means the application still has an open
                    // window while this one closes.
                    new MainWindow().Show();
                    Close();
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                Program.Logger.AddLog("Error in prvClientSocket_SetCallBackCompleted", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(
                            App.GetMessage(),
                            "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// The login button is re-enabled first so the user can retry after any failure; on success
        /// the window closes anyway.
        /// </summary>
        private void prvClientSocket_LoginCompleted(object sender, ClientSocket.ClientSocketClass.LoginCompletedEventArgs e)
        {
            uxLoginButton.IsEnabled = true;

            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.ProductNotActivated)
                {
                    ExMessageBoxWpf.Show(
                                                App.GetMessage(e.Result),
                                                "خطا",
                                                MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    uxBusyIndicator.Hide();
                }

                else if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Done)
                {
                    // These values must be stored before MainWindow opens, since they are taken
                    // from the reply here and nowhere else in this window.
                    App.Token = e.Token;
                    App.CurrentUser = e.User;

                    Solmevel.Presentation.Markup.AccessControl.Accesses = e.User.AccessTemplate.AccessTemplateDetails;
                    // The cast to int? is passed as is, and SetCallBackCompleted decides what
                    // happens next.
                    if (LocalSetting.Instance.DefaultReaderID != null)
                    {
                        prvClientSocket.SetCallBackAsync((int?)LocalSetting.Instance.DefaultReaderID, LocalSetting.Instance.CallBackAddress);
                    }
                    else
                    {
                        uxBusyIndicator.Hide();
                        new MainWindow().Show();
                        Close();
                    }

                }
                else
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.Show(
                                                App.GetMessage(e.Result),
                                                "خطا",
                                                MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                Program.Logger.AddLog("Error in prvClientSocket_LoginCompleted", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(
                        App.GetMessage(),
                        "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Enter in the user name field moves focus to the password box rather than submitting.
        /// </summary>
        private void uxUserNameTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                uxPasswordBox.Focus();
            }
        }

        private void uxLoginButton_Click(object sender, RoutedEventArgs e)
        {

                // The user name is checked after trimming, so whitespace-only input is rejected;
                // the password is only checked for being empty.
                if (uxUserNameTextBox.Text == null || uxUserNameTextBox.Text.Trim() == string.Empty)
                {
                    ExMessageBoxWpf.Show(
                        "لطفا نام کاربری را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    uxUserNameTextBox.Focus();
                }
                else if (uxPasswordBox.Password == null || uxPasswordBox.Password.Length == 0)
                {
                    ExMessageBoxWpf.Show("لطفا رمز عبور را وارد نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    uxPasswordBox.Focus();
                }

                else
                {

                    uxBusyIndicator.Show();
                    // The trimmed user name is sent, while the password is hashed untrimmed; the
                    // button is disabled until LoginCompleted re-enables it, blocking duplicate
                    // requests.
                    prvClientSocket.LoginAsync(uxUserNameTextBox.Text.Trim(), App.HashPassword(uxPasswordBox.Password));
                    uxLoginButton.IsEnabled = false;
                }
        }

        /// <summary>
        /// Enter reuses the click handler with null arguments, which is fine because
        /// uxLoginButton_Click reads neither argument.
        /// </summary>
        private void uxPasswordBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && uxPasswordBox.IsFocused)
                uxLoginButton_Click(null, null);
        }
    }
}
