/*
 * Shows the license records fetched from the service. The constructor creates the view model and a
 * socket client. It subscribes to the client's completion event, starts the asynchronous request
 * with the application token, and binds the view model. When the request finishes, the handler
 * either fills the list or logs the error and shows a connection error box owned by this window.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for LicenseInfoWindow.xaml
    /// </summary>
    public partial class LicenseInfoWindow : Window
    {
        #region Fields

        private ClientSocketClass prvClientSocketClass;
        private LicenseInfoViewModel prvLicenseInfoViewModel;

        #endregion Fields

        #region Constructors

        public LicenseInfoWindow()
        {
            InitializeComponent();

            prvLicenseInfoViewModel = new LicenseInfoViewModel();

            prvClientSocketClass = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            // The handler is attached before the request starts, so the completion cannot arrive
            // before anything is listening.
            prvClientSocketClass.GetLicenseInfosCompleted += PrvClientSocketClass_GetLicenseInfosCompleted;
            prvClientSocketClass.GetLicenseInfosAsync(App.Token);

            DataContext = prvLicenseInfoViewModel;
        }

        #endregion Constructors

        #region Methods

        private void PrvClientSocketClass_GetLicenseInfosCompleted(object sender, ClientSocketClass.GetLicenseInfosCompletedEventArgs e)
        {
            // On success the whole list is replaced in one assignment. On error LicenseInfos keeps
            // whatever value it had before.
            if (e.Error == null)
            {
                prvLicenseInfoViewModel.LicenseInfos = e.LicenseInfos;
            }
            else
            {
                Program.Logger.AddLog("LicenseInfo", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        #endregion Methods
    }
}
