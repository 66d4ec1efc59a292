/*
 * Shows the buffet tab as a user control bound to a BuffetDesktopViewModel that shares this
 * control's client socket. When the control loads, it checks the buffet license with the server.
 * It closes its own tab if the license lacks buffet access, if the server returns any other
 * non-success result, or if the check throws.
 */
using Solmevel;
using Minolin.Presentation.Controls;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Minolin.CreditManagement.UI
{
    /// <summary>Buffet desktop tab of the application.</summary>
    public partial class BuffetDesktopWindow : UserControl
    {
        public static System.IO.Ports.SerialPort ComPort;

        /// <summary>
        /// Gets a ClientSocket instance.
        /// </summary>
        private ClientSocket.ClientSocketClass prvClientSocket;

        private BuffetDesktopViewModel prvViewModel;

        /// <summary>Initializes a new instance of the BuffetDesktopWindow class.</summary>
        public BuffetDesktopWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocket.ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.Loaded += BuffetDesktopWindow_Loaded;
            // The view model receives the same socket instance and a reference to this control.
            prvViewModel = new BuffetDesktopViewModel(prvClientSocket, this);
            DataContext = prvViewModel;
            
        }

        private void BuffetDesktopWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A synchronous server call on the UI thread, made each time Loaded is raised.
                var result = prvClientSocket.CheckBuffetLicense(App.Token);
                if (result == ClientSocket.Result.LicenseHasNotBuffetAccess)
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(
                        this,
                        "شما مجوز استفاده از بوفه را خریداری نکرده اید.",
                        "آگاهی",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Warning);
                    // The tab closes only after the message box is dismissed, so the user sees
                    // why.
                    TabControlHelper.CloseTab(this);
                }
                else if (result != ClientSocket.Result.SuccessFul)
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(
                       this,
                       App.GetMessage(result),
                       "خطا",
                       MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
                    TabControlHelper.CloseTab(this);
                }

            }
            catch (Exception ex)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(
                       this,
                       "خطا در کنترل مجوز استفاده از بوفه رخ داده است.",
                       "خطا",
                       MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
                // The full exception text goes to the log, while the user sees only a generic
                // message.
                Program.Logger.AddLog($"BuffetDesktopWindow_Loaded-CheckBuffetLicense- {ex}");
                TabControlHelper.CloseTab(this);
            }
        }
    }

}
